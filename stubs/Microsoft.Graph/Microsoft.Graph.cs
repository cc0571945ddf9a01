// Stands in for the Microsoft.Graph v4 client over a folder-backed OneDrive stand-in: the drive is
// the folder GraphServiceClient.DriveRoot (unset: the service is unreachable), its items are the
// files and folders there (Id = path relative to the drive root). Every request is first passed to
// the authentication provider as a real HttpRequestMessage aimed at the base URL, as v4 does, and
// is then answered from the folder; nothing is sent over the network. A request without a token
// of the Microsoft.Identity.Client stand-in (a JWT for Graph, not expired, granting a Files scope)
// is refused with 401, as Graph refuses it.
using System.Net;

namespace Microsoft.Graph
{
    public interface IAuthenticationProvider
    {
        Task AuthenticateRequestAsync(HttpRequestMessage request);
    }

    public delegate Task AuthenticateRequestDelegate(HttpRequestMessage request);

    public partial class DelegateAuthenticationProvider : IAuthenticationProvider
    {
        public DelegateAuthenticationProvider(AuthenticateRequestDelegate authenticateRequestAsyncDelegate) => AuthenticateRequestAsyncDelegate = authenticateRequestAsyncDelegate;

        public AuthenticateRequestDelegate AuthenticateRequestAsyncDelegate { get; set; }

        public Task AuthenticateRequestAsync(HttpRequestMessage request) => AuthenticateRequestAsyncDelegate?.Invoke(request) ?? Task.CompletedTask;
    }

    public partial class GraphServiceClient
    {
        // Settings of the stand-in service: the folder that is the drive, and the drive's total size.
        public static string DriveRoot { get; set; }

        public static long QuotaTotal { get; set; } = 5L << 30;

        public GraphServiceClient(string baseUrl, IAuthenticationProvider authenticationProvider)
        {
            BaseUrl = baseUrl;
            AuthenticationProvider = authenticationProvider;
        }

        public string BaseUrl { get; set; }

        public IAuthenticationProvider AuthenticationProvider { get; set; }

        public UserRequestBuilder Me => new(this, BaseUrl + "/me");

        // One request: authenticated, then answered from the drive folder (its full path is passed on).
        internal async Task<T> SendAsync<T>(HttpMethod method, string url, CancellationToken ct, Func<string, T> answer)
        {
            string token;
            using (var request = new HttpRequestMessage(method, url))
            {
                if (AuthenticationProvider != null)
                {
                    await AuthenticationProvider.AuthenticateRequestAsync(request);
                }
                token = string.Equals(request.Headers.Authorization?.Scheme, "bearer", StringComparison.OrdinalIgnoreCase) ? request.Headers.Authorization.Parameter : null;
            }
            ct.ThrowIfCancellationRequested();
            string root = DriveRoot;
            if (string.IsNullOrEmpty(root))
            {
                throw new ServiceException(new Error { Code = "generalException", Message = "An error occurred sending the request." },
                    new HttpRequestException("The OneDrive service cannot be reached."));
            }
            if (string.IsNullOrEmpty(token))
            {
                throw OneDriveFolder.Fail(HttpStatusCode.Unauthorized, "InvalidAuthenticationToken", "Access token is empty.");
            }
            if (!Accepts(token))
            {
                throw OneDriveFolder.Fail(HttpStatusCode.Unauthorized, "InvalidAuthenticationToken", "Access token validation failure.");
            }
            return answer(Directory.CreateDirectory(root).FullName);
        }

        // A token of the Microsoft.Identity.Client stand-in: a JWT for Microsoft Graph, not expired, granting the drive's scope.
        private static bool Accepts(string token)
        {
            string[] parts = token.Split('.');
            if (parts.Length != 3)
            {
                return false;
            }
            try
            {
                string payload = parts[1].Replace('-', '+').Replace('_', '/');
                var claims = System.Text.Json.Nodes.JsonNode.Parse(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=')));
                return (string)claims["aud"] == "https://graph.microsoft.com" && (long)claims["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds()
                    && ((string)claims["scp"]).Split(' ').Any(s => s.StartsWith("Files.", StringComparison.Ordinal));
            }
            catch (Exception e) when (e is FormatException or System.Text.Json.JsonException or InvalidOperationException or NullReferenceException)
            {
                return false;
            }
        }
    }

    public partial class UserRequestBuilder(GraphServiceClient client, string url)
    {
        public DriveRequestBuilder Drive => new(client, url + "/drive");
    }

    public partial class DriveRequestBuilder(GraphServiceClient client, string url)
    {
        public IDriveItemRequestBuilder Root => new DriveItemRequestBuilder(client, url, "");

        public GetRequest<Drive> Request() => new(client, url, root => new Drive
        {
            Id = Path.GetFileName(root.TrimEnd('/')),
            Quota = new Quota { Total = GraphServiceClient.QuotaTotal, Remaining = Math.Max(0, GraphServiceClient.QuotaTotal - OneDriveFolder.Used(root)) },
        });
    }

    public interface IDriveItemRequestBuilder
    {
        IDriveItemRequestBuilder ItemWithPath(string path);

        DriveItemRequest Request();

        DriveItemChildrenRequest Children { get; }

        GetRequest<CollectionPage<ThumbnailSet>> Thumbnails { get; }

        PostRequest<Permission> CreateLink(string type, string scope = null, string password = null);

        PostRequest<DriveItem> Copy(string name = null, ItemReference parentReference = null);

        PostRequest<UploadSession> CreateUploadSession(DriveItemUploadableProperties item = null);
    }

    public partial class DriveItemRequestBuilder(GraphServiceClient client, string driveUrl, string itemPath) : IDriveItemRequestBuilder
    {
        private string Url(string suffix) => driveUrl + (itemPath.Trim('/').Length == 0 ? "/root" : "/root:/" + string.Join("/", itemPath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.EscapeDataString)) + ":") + suffix;

        public IDriveItemRequestBuilder ItemWithPath(string path) => new DriveItemRequestBuilder(client, driveUrl, itemPath + "/" + path);

        public DriveItemRequest Request() => new(client, Url(""), itemPath);

        public DriveItemChildrenRequest Children => new(client, Url("/children"), itemPath);

        public GetRequest<CollectionPage<ThumbnailSet>> Thumbnails => new(client, Url("/thumbnails"), root =>
        {
            string full = OneDriveFolder.Full(root, OneDriveFolder.Rel(itemPath));
            var page = new CollectionPage<ThumbnailSet>();
            if (OneDriveFolder.Item(root, OneDriveFolder.Rel(itemPath)).Folder == null && OneDriveFolder.Images.Contains(Path.GetExtension(full).ToLowerInvariant()))
            {
                // Graph serves thumbnails as scaled images at its own URLs, and for more kinds of
                // file than pictures. Here every size is the file URI of the image itself, and any
                // other item, a folder included, gets an empty set.
                var thumbnail = new Thumbnail { Url = new Uri(full).AbsoluteUri };
                page.Add(new ThumbnailSet { Large = thumbnail, Medium = thumbnail, Small = thumbnail });
            }
            return page;
        });

        public PostRequest<Permission> CreateLink(string type, string scope = null, string password = null) => new(client, Url("/createLink"), root =>
            new Permission { Link = new SharingLink { WebUrl = new Uri(OneDriveFolder.Full(root, OneDriveFolder.Item(root, OneDriveFolder.Rel(itemPath)).Id)).AbsoluteUri } });

        /// <summary>
        /// Graph runs a copy in the background and answers with a monitor URL, not the new item.
        /// Here the copy is finished before PostAsync returns, and the copied item is the result.
        /// </summary>
        public PostRequest<DriveItem> Copy(string name = null, ItemReference parentReference = null) => new(client, Url("/copy"), root =>
        {
            string rel = OneDriveFolder.Rel(itemPath), source = OneDriveFolder.Full(root, OneDriveFolder.Item(root, rel).Id);
            if (parentReference?.DriveId != null && parentReference.DriveId != Path.GetFileName(root.TrimEnd('/')))
            {
                throw OneDriveFolder.Fail(HttpStatusCode.BadRequest, "invalidRequest", "The destination drive is not this drive.");
            }
            string parent = OneDriveFolder.Rel(parentReference?.Id ?? Path.GetDirectoryName(rel));
            if (OneDriveFolder.Item(root, parent).Folder == null)
            {
                throw OneDriveFolder.Fail(HttpStatusCode.BadRequest, "invalidRequest", "The destination is not a folder.");
            }
            string target = OneDriveFolder.Rel(parent + "/" + (name ?? Path.GetFileName(source))), full = OneDriveFolder.Full(root, target);
            OneDriveFolder.CheckFree(root, full);
            OneDriveFolder.CheckQuota(root, OneDriveFolder.Item(root, rel).Size ?? 0);
            if (File.Exists(source))
            {
                File.Copy(source, full);
            }
            else
            {
                var dirs = Directory.GetDirectories(source, "*", SearchOption.AllDirectories);
                var files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
                Directory.CreateDirectory(full);
                foreach (string dir in dirs)
                {
                    Directory.CreateDirectory(Path.Combine(full, Path.GetRelativePath(source, dir)));
                }
                foreach (string file in files)
                {
                    File.Copy(file, Path.Combine(full, Path.GetRelativePath(source, file)));
                }
            }
            return OneDriveFolder.Item(root, target);
        });

        public PostRequest<UploadSession> CreateUploadSession(DriveItemUploadableProperties item = null) => new(client, Url("/createUploadSession"), root =>
        {
            string rel = OneDriveFolder.Rel(itemPath), full = OneDriveFolder.Full(root, rel);
            if (rel.Length == 0 || Directory.Exists(full) || (File.Exists(full) && OneDriveFolder.Behavior(item?.AdditionalData, "replace") != "replace"))
            {
                OneDriveFolder.CheckFree(root, full);
            }
            return new UploadSession { Root = root, Path = rel };
        });
    }

    public partial class DriveItemRequest(GraphServiceClient client, string url, string path)
    {
        public Task<DriveItem> GetAsync(CancellationToken cancellationToken = default) =>
            client.SendAsync(HttpMethod.Get, url, cancellationToken, root => OneDriveFolder.Item(root, OneDriveFolder.Rel(path)));

        public Task DeleteAsync(CancellationToken cancellationToken = default) => client.SendAsync(HttpMethod.Delete, url, cancellationToken, root =>
        {
            string rel = OneDriveFolder.Rel(path), full = OneDriveFolder.Full(root, rel);
            if (OneDriveFolder.Item(root, rel).Folder == null)
            {
                File.Delete(full);
            }
            else if (rel.Length == 0)
            {
                throw OneDriveFolder.Fail(HttpStatusCode.BadRequest, "invalidRequest", "The root cannot be deleted.");
            }
            else
            {
                Directory.Delete(full, true);
            }
            return true;
        });

        public Task<DriveItem> UpdateAsync(DriveItem driveItem, CancellationToken cancellationToken = default) => client.SendAsync(HttpMethod.Patch, url, cancellationToken, root =>
        {
            string rel = OneDriveFolder.Rel(path), full = OneDriveFolder.Full(root, OneDriveFolder.Item(root, rel).Id);
            // Only a new Name is applied. Graph's PATCH also updates other properties, such as a
            // parent reference that moves the item, but this DriveItem has no such property.
            if (driveItem.Name == null || driveItem.Name == Path.GetFileName(full))
            {
                return OneDriveFolder.Item(root, rel);
            }
            if (rel.Length == 0)
            {
                throw OneDriveFolder.Fail(HttpStatusCode.BadRequest, "invalidRequest", "The root cannot be renamed.");
            }
            string target = OneDriveFolder.Rel(Path.GetDirectoryName(rel) + "/" + driveItem.Name), newFull = OneDriveFolder.Full(root, target);
            OneDriveFolder.CheckFree(root, newFull);
            if (File.Exists(full))
            {
                File.Move(full, newFull);
            }
            else
            {
                Directory.Move(full, newFull);
            }
            return OneDriveFolder.Item(root, target);
        });
    }

    public partial class DriveItemChildrenRequest(GraphServiceClient client, string url, string path)
    {
        public DriveItemChildrenRequest Request() => this;

        public Task<CollectionPage<DriveItem>> GetAsync(CancellationToken cancellationToken = default) => client.SendAsync(HttpMethod.Get, url, cancellationToken, root =>
        {
            string rel = OneDriveFolder.Rel(path);
            var page = new CollectionPage<DriveItem>();
            if (OneDriveFolder.Item(root, rel).Folder != null)
            {
                page.AddRange(Directory.EnumerateFileSystemEntries(OneDriveFolder.Full(root, rel)).Select(Path.GetFileName)
                    .Order(StringComparer.OrdinalIgnoreCase).Select(name => OneDriveFolder.Item(root, OneDriveFolder.Rel(rel + "/" + name))));
            }
            return page;
        });

        public Task<DriveItem> AddAsync(DriveItem driveItem, CancellationToken cancellationToken = default) => client.SendAsync(HttpMethod.Post, url, cancellationToken, root =>
        {
            string parent = OneDriveFolder.Rel(path);
            if (driveItem.Folder == null || OneDriveFolder.Item(root, parent).Folder == null)
            {
                throw OneDriveFolder.Fail(HttpStatusCode.BadRequest, "invalidRequest", "Only a folder can be created in a folder.");
            }
            string target = OneDriveFolder.Rel(parent + "/" + driveItem.Name), full = OneDriveFolder.Full(root, target);
            // A "rename" conflict behavior is treated like "fail" here and gives 409, where Graph
            // would create the folder under a free name. CreateUploadSession above handles
            // "rename" the same way.
            if (OneDriveFolder.Behavior(driveItem.AdditionalData, "fail") != "replace" || File.Exists(full))
            {
                OneDriveFolder.CheckFree(root, full);
            }
            Directory.CreateDirectory(full);
            return OneDriveFolder.Item(root, target);
        });
    }

    public partial class GetRequest<T>(GraphServiceClient client, string url, Func<string, T> answer)
    {
        public GetRequest<T> Request() => this;

        public Task<T> GetAsync(CancellationToken cancellationToken = default) => client.SendAsync(HttpMethod.Get, url, cancellationToken, answer);
    }

    public partial class PostRequest<T>(GraphServiceClient client, string url, Func<string, T> answer)
    {
        public PostRequest<T> Request() => this;

        public Task<T> PostAsync(CancellationToken cancellationToken = default) => client.SendAsync(HttpMethod.Post, url, cancellationToken, answer);
    }

    public partial class CollectionPage<T> : List<T>
    {
        /// <summary>
        /// Every entry comes back in this one page, with no request for a next page, whereas Graph
        /// can split a long listing across pages.
        /// </summary>
        public IList<T> CurrentPage => this;
    }

    // Uploads the stream's bytes slice by slice to the session's item, as the upload URL would.
    public partial class LargeFileUploadTask<T>(UploadSession uploadSession, Stream uploadStream, int maxSliceSize = 5 << 20) where T : class
    {
        public async Task<UploadResult<T>> UploadAsync(IProgress<long> progress = null)
        {
            string temp = Path.GetTempFileName(), full = OneDriveFolder.Full(uploadSession.Root, uploadSession.Path);
            try
            {
                if (uploadStream.CanSeek)
                {
                    uploadStream.Position = 0;
                }
                using (var file = File.Create(temp))
                {
                    var slice = new byte[maxSliceSize];
                    long done = 0;
                    for (int read; (read = await uploadStream.ReadAsync(slice)) > 0;)
                    {
                        await file.WriteAsync(slice.AsMemory(0, read));
                        progress?.Report(done += read);
                    }
                }
                OneDriveFolder.CheckQuota(uploadSession.Root, new FileInfo(temp).Length - (File.Exists(full) ? new FileInfo(full).Length : 0));
                Directory.CreateDirectory(Path.GetDirectoryName(full));
                File.Move(temp, full, true);
                return new UploadResult<T> { ItemResponse = OneDriveFolder.Item(uploadSession.Root, uploadSession.Path) as T };
            }
            finally
            {
                File.Delete(temp);
            }
        }
    }

    public partial class UploadResult<T>
    {
        public T ItemResponse { get; set; }

        public bool UploadSucceeded => ItemResponse != null;
    }

    public partial class Drive
    {
        public string Id { get; set; }

        public Quota Quota { get; set; }
    }

    public partial class Quota
    {
        public long? Total { get; set; }

        public long? Remaining { get; set; }
    }

    public partial class DriveItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public long? Size { get; set; }

        public Folder Folder { get; set; }

        public DateTimeOffset? LastModifiedDateTime { get; set; }

        public IDictionary<string, object> AdditionalData { get; set; }
    }

    public partial class Folder
    {
        public int? ChildCount { get; set; }
    }

    public partial class ItemReference
    {
        public string DriveId { get; set; }

        public string Id { get; set; }
    }

    public partial class DriveItemUploadableProperties
    {
        public string ODataType { get; set; }

        public IDictionary<string, object> AdditionalData { get; set; }
    }

    public partial class UploadSession
    {
        /// <summary>
        /// Graph's session carries an upload URL and an expiry instead. This one keeps only the
        /// drive folder and the item's Id, and LargeFileUploadTask writes straight to that path.
        /// </summary>
        internal string Root, Path;
    }

    public partial class ThumbnailSet
    {
        public Thumbnail Large { get; set; }

        public Thumbnail Medium { get; set; }

        public Thumbnail Small { get; set; }
    }

    public partial class Thumbnail
    {
        public string Url { get; set; }
    }

    public partial class Permission
    {
        public SharingLink Link { get; set; }
    }

    public partial class SharingLink
    {
        public string WebUrl { get; set; }
    }

    public partial class Error
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }

    public partial class ServiceException(Error error, Exception innerException = null, HttpStatusCode statusCode = default)
        : Exception($"Code: {error?.Code}\nMessage: {error?.Message}", innerException)
    {
        public Error Error { get; } = error;

        public HttpStatusCode StatusCode { get; } = statusCode;
    }

    // The drive folder: paths, items and the service's answers to requests it refuses.
    internal static class OneDriveFolder
    {
        internal static readonly string[] Images = [".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp"];

        internal static ServiceException Fail(HttpStatusCode status, string code, string message) => new(new Error { Code = code, Message = message }, null, status);

        // A drive path ("a//b/", "/a/b") as the item's Id "a/b"; names OneDrive refuses give 400.
        internal static string Rel(string path)
        {
            var names = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
            foreach (string name in names)
            {
                if (string.IsNullOrWhiteSpace(name) || name is "." or ".." || name.IndexOfAny("\"*:<>?\\|".ToCharArray()) >= 0)
                {
                    throw Fail(HttpStatusCode.BadRequest, "invalidRequest", "Invalid name: " + name);
                }
            }
            return string.Join("/", names);
        }

        internal static string Full(string root, string rel) => rel.Length == 0 ? root : Path.Combine(root, rel);

        internal static long Used(string dir) => new DirectoryInfo(dir).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);

        internal static string Behavior(IDictionary<string, object> data, string fallback) =>
            data != null && data.TryGetValue("@microsoft.graph.conflictBehavior", out var behavior) ? behavior?.ToString() : fallback;

        internal static void CheckFree(string root, string full)
        {
            if (full == root || File.Exists(full) || Directory.Exists(full))
            {
                throw Fail(HttpStatusCode.Conflict, "nameAlreadyExists", "An item with this name already exists.");
            }
        }

        internal static void CheckQuota(string root, long added)
        {
            if (Used(root) + added > GraphServiceClient.QuotaTotal)
            {
                throw Fail(HttpStatusCode.InsufficientStorage, "quotaLimitReached", "Insufficient space available.");
            }
        }

        internal static DriveItem Item(string root, string rel)
        {
            string full = Full(root, rel);
            var item = new DriveItem { Id = rel, Name = rel.Length == 0 ? "root" : Path.GetFileName(full), AdditionalData = new Dictionary<string, object>() };
            if (Directory.Exists(full))
            {
                item.Folder = new Folder { ChildCount = Directory.EnumerateFileSystemEntries(full).Count() };
                item.Size = Used(full);
                item.LastModifiedDateTime = Directory.GetLastWriteTimeUtc(full);
            }
            else if (File.Exists(full))
            {
                item.Size = new FileInfo(full).Length;
                item.LastModifiedDateTime = File.GetLastWriteTimeUtc(full);
                // Graph gives a short-lived https download URL here; the stub gives the file's own
                // file URI.
                item.AdditionalData["@microsoft.graph.downloadUrl"] = new Uri(full).AbsoluteUri;
            }
            else
            {
                throw Fail(HttpStatusCode.NotFound, "itemNotFound", "The resource could not be found.");
            }
            return item;
        }
    }
}
