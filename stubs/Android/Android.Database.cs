// Stand-in for Android.Database of Mono.Android: the cursor over a query's result, here a table
// held in memory (the content providers build it from the device's state).
using Android.Runtime;

namespace Android.Database
{
    public partial interface ICursor : IJavaObject
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        void Close();
    }

    /// <summary>A cursor over rows in memory; values are converted on reading as SQLite does.</summary>
    internal sealed partial class TableCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] columns;
        private readonly List<object[]> rows;
        private int position = -1;
        private bool closed;

        public TableCursor(string[] columns, List<object[]> rows)
        {
            this.columns = columns;
            this.rows = rows;
        }

        public int Count => rows.Count;

        public bool MoveToFirst() => Move(0);

        public bool MoveToNext() => Move(position + 1);

        private bool Move(int to)
        {
            if (closed)
            {
                throw new Java.Lang.IllegalStateException("The cursor is closed");
            }
            position = Math.Clamp(to, -1, rows.Count);
            return position >= 0 && position < rows.Count;
        }

        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);

        /// <summary>
        /// A row outside the cursor gives IllegalStateException in this stub, unlike Android, which
        /// throws CursorIndexOutOfBoundsException.
        /// </summary>
        private object Value(int column) => position >= 0 && position < rows.Count && column >= 0 && column < columns.Length
            ? rows[position][column]
            : throw new Java.Lang.IllegalStateException($"No row {position} or column {column} in the cursor");

        public string GetString(int columnIndex) => Value(columnIndex) switch
        {
            null => null,
            bool b => b ? "1" : "0",
            object v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture),
        };

        /// <summary>
        /// Text that is not a whole number gives 0 here, while SQLite converts the leading numeric
        /// prefix, so "12abc" or "1.5" would give 12 or 1 on Android.
        /// </summary>
        public long GetLong(int columnIndex) => Value(columnIndex) switch
        {
            null => 0,
            bool b => b ? 1 : 0,
            string s => long.TryParse(s, out long n) ? n : 0,
            object v => Convert.ToInt64(v),
        };

        public int GetInt(int columnIndex) => unchecked((int)GetLong(columnIndex));

        public void Close() => closed = true;

        protected override void Dispose(bool disposing) => Close();
    }
}
