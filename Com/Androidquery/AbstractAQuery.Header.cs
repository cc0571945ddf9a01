// The binding generator's header of com.androidquery.AbstractAQuery: the class handle, the threshold
// overrides, the JNI constructor, the method ids and callbacks that the four partial pieces use, and the
// methods their JNI callbacks call but no piece declares (ajax with an expiry and a type, invoke, visibility).
using System;
using Android.Runtime;

namespace Com.Androidquery {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']"
	[global::Android.Runtime.Register ("com/androidquery/AbstractAQuery", DoNotGenerateAcw=true)]
	public abstract partial class AbstractAQuery : global::Java.Lang.Object {

		/// <summary>
		/// Cached class handle; FindClass takes it by ref, so the lookup happens only while the
		/// handle is still zero.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/AbstractAQuery", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used with ThresholdType to choose between a virtual and a nonvirtual JNI call in the
		/// bound methods below.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AbstractAQuery); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says who owns it.
		/// </summary>
		protected AbstractAQuery (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// shouldDelay, show, sync, tag (AndroidQuery.Binding/Jars/Additions/Partials.g.cs)
		static Delegate cb_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
		static Delegate cb_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
		static Delegate cb_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
		static Delegate cb_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ;
		static Delegate cb_show_Landroid_app_Dialog_;
		static Delegate cb_sync_Lcom_androidquery_callback_AjaxCallback_;
		static Delegate cb_tag_ILjava_lang_Object_;
		static Delegate cb_tag_Ljava_lang_Object_;
		static Delegate cb_text_Landroid_text_Spanned_;
		/// <summary>
		/// JNI method ids, one per Java overload, named by the same signature scheme; each stays
		/// zero until it is looked up.
		/// </summary>
		static IntPtr id_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
		static IntPtr id_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
		static IntPtr id_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
		static IntPtr id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_F;
		static IntPtr id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ;
		static IntPtr id_show_Landroid_app_Dialog_;
		static IntPtr id_sync_Lcom_androidquery_callback_AjaxCallback_;
		static IntPtr id_tag_ILjava_lang_Object_;
		static IntPtr id_tag_Ljava_lang_Object_;

		// image, inflate, invalidate, invisible, invoke (AndroidQuery/AbstractAQuery.cs)
		static Delegate cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_;
		static Delegate cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_;
		static Delegate cb_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_;
		static Delegate cb_inflate_Landroid_view_View_ILandroid_view_ViewGroup_;
		static Delegate cb_invalidate_Ljava_lang_String_;
		static Delegate cb_invisible;
		static Delegate cb_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_;
		static Delegate cb_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_;
		static IntPtr id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_;
		static IntPtr id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_;
		static IntPtr id_image_Ljava_lang_String_ZZIILandroid_graphics_Bitmap_IFILjava_lang_String_;
		static IntPtr id_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_;
		static IntPtr id_inflate_Landroid_view_View_ILandroid_view_ViewGroup_;
		static IntPtr id_invalidate_Ljava_lang_String_;
		static IntPtr id_invisible;
		static IntPtr id_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_;

		// text, textChanged, textColor, textSize, transformer, transparent, typeface, visibility (AndroidQuery/Source/com/androidquery/AbstractAQuery.cs)
		static Delegate cb_textChanged_Ljava_lang_Object_Ljava_lang_String_;
		static Delegate cb_textColorId_I;
		static Delegate cb_textColor_I;
		static Delegate cb_textSize_F;
		static Delegate cb_text_I;
		static Delegate cb_text_IarrayLjava_lang_Object_;
		static Delegate cb_text_Ljava_lang_CharSequence_;
		static Delegate cb_text_Ljava_lang_CharSequence_Z;
		static Delegate cb_transformer_Lcom_androidquery_callback_Transformer_;
		static Delegate cb_transparent_Z;
		static Delegate cb_typeface_Landroid_graphics_Typeface_;
		static Delegate cb_visibility_I;
		static IntPtr id_textChanged_Ljava_lang_Object_Ljava_lang_String_;
		static IntPtr id_textColorId_I;
		static IntPtr id_textColor_I;
		static IntPtr id_textSize_F;
		static IntPtr id_text_I;
		static IntPtr id_text_IarrayLjava_lang_Object_;
		static IntPtr id_text_Landroid_text_Spanned_;
		static IntPtr id_text_Ljava_lang_CharSequence_;
		static IntPtr id_text_Ljava_lang_CharSequence_Z;
		static IntPtr id_transformer_Lcom_androidquery_callback_Transformer_;
		static IntPtr id_transparent_Z;
		static IntPtr id_typeface_Landroid_graphics_Typeface_;

		/// <summary>
		/// Cached id of the ajax overload taking (String, Class, long, Object, String). The J in
		/// its name is the long parameter p2.
		/// </summary>
		static IntPtr id_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_;
		[Register("ajax", "(Ljava/lang/String;Ljava/lang/Class;JLjava/lang/Object;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;", "GetAjax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_Handler")]
		public virtual global::Java.Lang.Object Ajax (string p0, global::Java.Lang.Class p1, long p2, global::Java.Lang.Object p3, string p4)
		{
			// The method id is resolved on the first call only and then reused.
			if (id_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_ == IntPtr.Zero)
				id_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "ajax", "(Ljava/lang/String;Ljava/lang/Class;JLjava/lang/Object;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;");
			// Java strings are made for the two string arguments. They are local references, freed
			// right after the call below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			global::Java.Lang.Object __ret;
			// When the object is exactly this binding type, a virtual call lets Java dispatch
			// normally. For a managed subclass, a nonvirtual call through ThresholdClass runs the
			// Java implementation directly, so a managed override that calls base does not call
			// back into itself.
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4)), JniHandleOwnership.TransferLocalRef);
			// Frees the local string references; without this each call leaves entries in the JNI
			// local reference table until control returns to Java.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p4);
			// GetObject took ownership of the returned local reference through TransferLocalRef,
			// so nothing else needs freeing.
			return __ret;
		}

		static IntPtr id_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_;
		[Register ("invoke", "(Ljava/lang/String;[Ljava/lang/Class;[Ljava/lang/Object;)Ljava/lang/Object;", "GetInvoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_Handler")]
		public virtual global::Java.Lang.Object Invoke (string p0, global::Java.Lang.Class[] p1, params global::Java.Lang.Object[] p2)
		{
			// Lazily resolves and caches the id of invoke(String, Class[], Object[]).
			if (id_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_ == IntPtr.Zero)
				id_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "invoke", "(Ljava/lang/String;[Ljava/lang/Class;[Ljava/lang/Object;)Ljava/lang/Object;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The managed arrays are copied into new Java arrays, which are passed as local
			// references.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			global::Java.Lang.Object __ret;
			// Same dispatch rule as in Ajax: a virtual call for this exact type, a nonvirtual call
			// through ThresholdClass for a subclass.
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			// After the call, any element changes made on the Java side are copied back into the
			// managed array, and then the Java array is freed. A null array skips both steps.
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			if (p2 != null) {
				JNIEnv.CopyArray (native_p2, p2);
				JNIEnv.DeleteLocalRef (native_p2);
			}
			return __ret;
		}

		/// <summary>
		/// Cached id of visibility(int), looked up on the first call.
		/// </summary>
		static IntPtr id_visibility_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='visibility' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("visibility", "(I)Lcom/androidquery/AbstractAQuery;", "GetVisibility_IHandler")]
		public virtual global::Com.Androidquery.AbstractAQuery Visibility (int p0)
		{
			if (id_visibility_I == IntPtr.Zero)
				id_visibility_I = JNIEnv.GetMethodID (class_ref, "visibility", "(I)Lcom/androidquery/AbstractAQuery;");
			// The Java method returns an AbstractAQuery. It is wrapped as the managed type, taking
			// ownership of the local reference.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (JNIEnv.CallObjectMethod  (Handle, id_visibility_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_visibility_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}
	}
}
