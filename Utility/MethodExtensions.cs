/*
 * Extension helpers for boxing .NET objects into Java objects and back, checking file-system
 * entries, buffering streams, copying dictionaries, reading view background colors and shortcut
 * labels, and tearing down view hierarchies.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System.Collections.Generic;
using System.IO;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public static class MethodExtensions
    {
        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            // Null references become null, but value types are always wrapped, so a default value
            // such as 0 still produces a JavaHolder.
            if (Equals(value, default(TObject)) && !(typeof(TObject).IsValueType))
                return null;

            return new JavaHolder(value);
        }

        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            if (value == null)
                return default(TObject);

            // Only JavaHolder instances can be unwrapped, and any other Java object throws.
            if (!(value is JavaHolder))
                throw new System.InvalidOperationException("Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");

            try
            {
                return (TObject)((JavaHolder)value).Instance;
            }
            finally
            {
                // The holder is disposed even if the cast throws, so the Java object must not be
                // used after unwrapping.
                value.Dispose();
            }
        }

        public static bool IsDirectory(this FileSystemInfo fsi)
        {
            // A null or non-existent entry counts as neither a directory nor visible.
            if (fsi == null || !fsi.Exists)
                return false;

            return ((fsi.Attributes & FileAttributes.Directory) == FileAttributes.Directory);
        }

        public static bool IsVisible(this FileSystemInfo fsi)
        {
            if (fsi == null || !fsi.Exists)
                return false;

            var hiddenFlag = (fsi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
            return !hiddenFlag;
        }

        public static MemoryStream GetMemoryStream(this Stream instream)
        {
            // An existing MemoryStream is returned as it is, with its position unchanged.
            // Otherwise the rest of the stream is copied from its current position, which leaves
            // the new stream's position at its end, so callers must rewind it before reading.
            if (instream is MemoryStream s)
            {
                return s;
            }
            else
            {
                var ms = new MemoryStream();
                instream.CopyTo(ms);
                return ms;
            }
        }

        public static Dictionary<T, U> CloneDictionary<T, U>(this Dictionary<T, U> input)
        {
            // This is a shallow copy: keys and values are shared, and the new dictionary uses the
            // default comparer rather than the input's.
            var output = new Dictionary<T, U>();
            foreach (var kvp in input)
                output.Add(kvp.Key, kvp.Value);

            return output;
        }

        public static Color GetBackgroundColor(this View view)
        {
            try
            {
                // The two custom controls keep their color in a property. Other views report a
                // ColorDrawable's color or, for any other background, the value of
                // GetColorFromRGBA(255, 255, 255, 0), and any exception returns white.
                if (view is CompoundButtonControl)
                {
                    return (view as CompoundButtonControl).BackgroundColor;
                }
                else if (view is RibbonButtonControl)
                {
                    return (view as RibbonButtonControl).BackgroundColor;
                }
                else
                {
                    return (view.Background is ColorDrawable colorDrawable) ? colorDrawable.Color : BaseUtilities.GetColorFromRGBA(255, 255, 255, 0);
                }
            }
            catch
            {
                return Color.White;
            }
        }

        public static string Label(this ShortcutInfo shortcutInfo)
        {
            // Falls back from the short label to the long label, and then to the shortcut's Id
            // when both are null or empty.
            var label = shortcutInfo.ShortLabel;
            if (string.IsNullOrEmpty(label))
            {
                label = shortcutInfo.LongLabel;
            }
            if (string.IsNullOrEmpty(label))
            {
                label = shortcutInfo.Id;
            }

            return label;
        }

        public static void DisposeAndRemoveChildren(this ViewGroup viewGroup, bool disposeContainer = false)
        {
            try
            {
                if (viewGroup == null)
                {
                    return;
                }

                // Every child is disposed first, because after RemoveAllViews the children can no
                // longer be reached by index.
                var numberOfChildren = viewGroup.ChildCount;
                for (var index = 0; index < numberOfChildren; index++)
                {
                    viewGroup.GetChildAt(index).Dispose();
                }

                if (viewGroup is not AdapterView) // an AdapterView (a list, a spinner) refuses RemoveAllViews
                {
                    viewGroup.RemoveAllViews();
                }

                if (disposeContainer)
                {
                    viewGroup?.Dispose();
                }
            }
            catch { }
        }
    }
}
