// The binding generator's class com.androidquery.callback.ImageOptions (the options of an image load).
using System;
using Android.Runtime;

namespace Com.Androidquery.Callback {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery.callback']/class[@name='ImageOptions']"
	[global::Android.Runtime.Register ("com/androidquery/callback/ImageOptions", DoNotGenerateAcw=true)]
	public partial class ImageOptions : global::Java.Lang.Object {

		/// <summary>
		/// Cached Java class handle, filled by FindClass on first use.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/callback/ImageOptions", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used with ThresholdType to route bound calls from managed subclasses nonvirtually
		/// through this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ImageOptions); }
		}

		/// <summary>
		/// Wraps an existing Java reference under the ownership that transfer gives.
		/// </summary>
		protected ImageOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
