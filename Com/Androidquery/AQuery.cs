// The binding generator's class com.androidquery.AQuery, the concrete AbstractAQuery.
using System;
using Android.Runtime;

namespace Com.Androidquery {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery']/class[@name='AQuery']"
	[global::Android.Runtime.Register ("com/androidquery/AQuery", DoNotGenerateAcw=true)]
	public partial class AQuery : global::Com.Androidquery.AbstractAQuery {

		/// <summary>
		/// Cached JNI class handle that class_ref fills on first use. The new modifier hides the
		/// base class's field, so AQuery caches its own class rather than AbstractAQuery's.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/AQuery", ref java_class_handle);
			}
		}

		/// <summary>
		/// Inherited bound methods compare GetType() with ThresholdType. For a managed subclass
		/// they call the Java method nonvirtually through this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AQuery); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether the wrapper takes ownership of
		/// that reference.
		/// </summary>
		protected AQuery (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_view_View_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.androidquery']/class[@name='AQuery']/constructor[@name='AQuery' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register (".ctor", "(Landroid/view/View;)V", "")]
		public AQuery (global::Android.Views.View p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already attached, so no new Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass is created through its own type, so that its Java peer is built
			// for that type. The cached constructor id below applies only to AQuery itself.
			if (GetType () != typeof (AQuery)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/view/View;)V", new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/view/View;)V", new JValue (p0));
				return;
			}

			// The constructor id is looked up once and then reused from the static field.
			if (id_ctor_Landroid_view_View_ == IntPtr.Zero)
				id_ctor_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/view/View;)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_view_View_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_view_View_, new JValue (p0));
		}
	}
}
