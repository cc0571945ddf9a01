// The binding generator's class com.androidquery.callback.AjaxCallback (the callback of an ajax request).
using System;
using Android.Runtime;

namespace Com.Androidquery.Callback {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery.callback']/class[@name='AjaxCallback']"
	[global::Android.Runtime.Register ("com/androidquery/callback/AjaxCallback", DoNotGenerateAcw=true)]
	public partial class AjaxCallback : global::Com.Androidquery.Callback.AbstractAjaxCallback {

		/// <summary>
		/// The new modifier hides AbstractAjaxCallback's field, so this class caches its own Java
		/// class handle.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/callback/AjaxCallback", ref java_class_handle);
			}
		}

		/// <summary>
		/// Bound calls compare GetType() with ThresholdType to pick virtual or nonvirtual dispatch
		/// through this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AjaxCallback); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer sets ownership.
		/// </summary>
		protected AjaxCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
