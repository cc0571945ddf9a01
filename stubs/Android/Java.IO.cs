// Stand-in for Java.IO of Mono.Android: java.io.File over System.IO (paths on the stand-in device
// are real paths under its data folder).
namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string pathname) => Path = pathname ?? throw new Java.Lang.NullPointerException();

        public File(string parent, string child) : this(parent == null ? child : System.IO.Path.Combine(parent, child)) { }

        public File(File parent, string child) : this(parent?.Path, child) { }

        public const string Separator = "/";

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path.TrimEnd('/'));

        /// <summary>
        /// For a bare name such as "notes.txt", System.IO.Path.GetDirectoryName gives an empty
        /// string. Parent is then "" and ParentFile is a File of "", where java.io.File gives null
        /// for both.
        /// </summary>
        public string Parent => System.IO.Path.GetDirectoryName(Path.TrimEnd('/'));

        public File ParentFile => Parent == null ? null : new File(Parent);

        public bool IsDirectory => Directory.Exists(Path);

        public bool IsFile => System.IO.File.Exists(Path);

        public bool Exists() => IsFile || IsDirectory;

        public bool CanWrite() => Exists() && (IsDirectory || !new FileInfo(Path).IsReadOnly);

        public long Length() => IsFile ? new FileInfo(Path).Length : 0;

        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(Path)).ToUnixTimeMilliseconds() : 0;

        public bool Mkdir()
        {
            // For a bare relative name, Parent is "" and Directory.Exists("") is false, so Mkdir
            // returns false and creates nothing. Java instead makes such a directory in the
            // working directory.
            if (Exists() || !Directory.Exists(Parent ?? "."))
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool CreateNewFile()
        {
            if (Exists())
            {
                return false;
            }
            System.IO.File.Create(Path).Dispose();
            return true;
        }

        public bool Delete()
        {
            if (IsFile)
            {
                System.IO.File.Delete(Path);
                return true;
            }
            if (IsDirectory && !Directory.EnumerateFileSystemEntries(Path).Any())
            {
                Directory.Delete(Path);
                return true;
            }
            return false;
        }

        public bool RenameTo(File dest)
        {
            try
            {
                if (IsDirectory)
                {
                    Directory.Move(Path, dest.Path);
                }
                else
                {
                    System.IO.File.Move(Path, dest.Path);
                }
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        }

        public string[] List() => IsDirectory ? Directory.EnumerateFileSystemEntries(Path).Select(System.IO.Path.GetFileName).ToArray() : null;

        public Task<File[]> ListFilesAsync() => Task.Run(ListFiles);

        public File[] ListFiles() => IsDirectory ? Directory.EnumerateFileSystemEntries(Path).Select(p => new File(p)).ToArray() : null;

        public override bool Equals(object obj) => obj is File f && f.Path == Path;

        public override int GetHashCode() => Path.GetHashCode();

        public override string ToString() => Path;
    }
}

namespace Java.IO
{
    /// <summary>Writes characters to a file, replacing what it held.</summary>
    public partial class FileWriter : Java.Lang.Object
    {
        private readonly StreamWriter writer;

        public FileWriter(File file) => writer = new StreamWriter(file.Path, false);

        public Task WriteAsync(string str) => writer.WriteAsync(str);

        public void Flush() => writer.Flush();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                writer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
