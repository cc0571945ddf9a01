// The binding generator's class com.androidquery.callback.AbstractAjaxCallback (the base of the ajax callbacks, BitmapAjaxCallback among them).
using System;
using Android.Runtime;

namespace Com.Androidquery.Callback {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery.callback']/class[@name='AbstractAjaxCallback']"
	[global::Android.Runtime.Register ("com/androidquery/callback/AbstractAjaxCallback", DoNotGenerateAcw=true)]
	public abstract partial class AbstractAjaxCallback : global::Java.Lang.Object {

		/// <summary>
		/// Cached Java class handle, resolved once through FindClass by ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/callback/AbstractAjaxCallback", ref java_class_handle);
			}
		}

		/// <summary>
		/// With ThresholdType, decides whether bound calls on a managed subclass go nonvirtually
		/// through this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AbstractAjaxCallback); }
		}

		/// <summary>
		/// Wraps an existing Java reference with the ownership that transfer gives.
		/// </summary>
		protected AbstractAjaxCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
