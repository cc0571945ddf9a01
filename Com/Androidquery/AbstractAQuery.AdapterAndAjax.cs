/*
 * Exposes a Java query object's text, view, web view, adapter and ajax methods to C#, and lets
 * Java call back into C# overrides of them. Each member pairs a managed wrapper with a static n_
 * function. The wrapper looks up and caches a JNI method ID in a static field, then calls into
 * Java. The n_ function is what Java invokes: it wraps the raw handles as managed objects and
 * forwards to the virtual wrapper. A static Get...Handler method builds and caches the delegate
 * for each n_ function, and every field here is static, so cached IDs and delegates are shared by
 * all instances.
 */
using System;
using Android.Runtime;
using Android.Webkit;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util;

namespace Com.Androidquery
{
	public abstract partial class AbstractAQuery
	{
		/// <summary>
		/// Entry point Java uses for getText. It resolves the Java object to its managed wrapper
		/// and returns the managed TextFormatted value as a new local JNI reference.
		/// </summary>
		static IntPtr n_GetText (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the incoming this reference owned by the JNI caller, so the
			// wrapper must not release it.
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return CharSequence.ToLocalJniHandle (__this.TextFormatted);
		}

		/// <summary>
		/// Starts as IntPtr.Zero and is filled on the first read of TextFormatted. Later reads
		/// reuse the cached ID instead of looking it up again.
		/// </summary>
		private static IntPtr id_getText;
		/// <summary>
		/// Wraps Java's getText. The returned local reference is handed to GetObject with
		/// TransferLocalRef, so the wrapper takes ownership of it and the caller has nothing to
		/// free.
		/// </summary>
		public virtual Java.Lang.ICharSequence TextFormatted {
			// Ties this getter to Java's getText with the no-argument CharSequence descriptor, and
			// names GetGetTextHandler as the connector for Java-to-C# calls.
			[Register("getText", "()Ljava/lang/CharSequence;", "GetGetTextHandler")]
			get {
				if (id_getText == IntPtr.Zero)
					id_getText = JNIEnv.GetMethodID (class_ref, "getText", "()Ljava/lang/CharSequence;");

				// When the runtime type is exactly the bound type, a normal virtual call lets Java
				// dispatch to whatever override the Java object has. For a C# subclass, a
				// nonvirtual call pins ThresholdClass's implementation instead. A virtual call
				// there would go back through the Java-side override into the C# override, so an
				// override calling base could loop.
				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Java.Lang.ICharSequence> (JNIEnv.CallObjectMethod (Handle, id_getText), JniHandleOwnership.TransferLocalRef);
				return Java.Lang.Object.GetObject<Java.Lang.ICharSequence> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_getText), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Plain string view of TextFormatted: null when Java returns null, otherwise the
		/// sequence's ToString result.
		/// </summary>
		public string Text {
			get {
				// Each read of TextFormatted is its own call into Java. This getter makes one call
				// for the null test and a second one for the conversion.
				if (TextFormatted != null)
					return TextFormatted.ToString ();
				else
					return null;
			}
		}

		/// <summary>
		/// Cached delegate for n_GetTextView, built on the first request and reused afterwards.
		/// </summary>
		static Delegate cb_getTextView;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on TextView, so the binding runtime can route Java calls
		/// of getTextView to n_GetTextView.
		/// </summary>
		static Delegate GetGetTextViewHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetTextView so that exceptions raised inside
			// it are handled at the boundary rather than passing raw into Java frames.
			if (cb_getTextView == null)
				cb_getTextView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTextView);
			return cb_getTextView;
		}

		/// <summary>
		/// Java-side entry for getTextView. Like n_GetText, it wraps the this handle without taking
		/// ownership and returns the managed TextView as a new local reference.
		/// </summary>
		static IntPtr n_GetTextView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TextView);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getTextView, resolved against class_ref on first use, with the same
		/// caching rule as id_getText.
		/// </summary>
		static IntPtr id_getTextView;
		public virtual Android.Widget.TextView TextView {
			[Register("getTextView", "()Landroid/widget/TextView;", "GetGetTextViewHandler")]
			get {
				if (id_getTextView == IntPtr.Zero)
					id_getTextView = JNIEnv.GetMethodID (class_ref, "getTextView", "()Landroid/widget/TextView;");

				// Same dispatch split as TextFormatted: a virtual JNI call for the exact bound
				// type, and a nonvirtual call on ThresholdClass for C# subclasses.
				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Android.Widget.TextView> (JNIEnv.CallObjectMethod (Handle, id_getTextView), JniHandleOwnership.TransferLocalRef);
				return Java.Lang.Object.GetObject<Android.Widget.TextView> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_getTextView), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for n_GetView, null until GetGetViewHandler first runs.
		/// </summary>
		static Delegate cb_getView;
#pragma warning disable 0169
		static Delegate GetGetViewHandler ()
		{
			if (cb_getView == null)
				cb_getView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetView);
			return cb_getView;
		}

		/// <summary>
		/// Called from Java for getView. It forwards to the managed View property, so a C# override
		/// of View also answers Java callers.
		/// </summary>
		static IntPtr n_GetView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.View);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached getView method ID, zero until the first View read.
		/// </summary>
		static IntPtr id_getView;
		/// <summary>
		/// Returns whatever Java's getView returns, wrapped as Android.Views.View. The wrapper owns
		/// the returned local reference.
		/// </summary>
		public virtual Android.Views.View View {
			[Register("getView", "()Landroid/view/View;", "GetGetViewHandler")]
			get {
				if (id_getView == IntPtr.Zero)
					id_getView = JNIEnv.GetMethodID (class_ref, "getView", "()Landroid/view/View;");

				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Android.Views.View> (JNIEnv.CallObjectMethod (Handle, id_getView), JniHandleOwnership.TransferLocalRef);
				return Java.Lang.Object.GetObject<Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_getView), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for n_GetWebView, created once on first request.
		/// </summary>
		static Delegate cb_getWebView;
#pragma warning disable 0169
		static Delegate GetGetWebViewHandler ()
		{
			if (cb_getWebView == null)
				cb_getWebView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWebView);
			return cb_getWebView;
		}

		/// <summary>
		/// Java-side entry for getWebView, forwarding to the managed WebView property.
		/// </summary>
		static IntPtr n_GetWebView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.WebView);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached getWebView method ID, filled lazily like the other IDs in this class.
		/// </summary>
		static IntPtr id_getWebView;
		/// <summary>
		/// Same shape as View, but typed as Android.Webkit.WebView and bound to the getWebView
		/// descriptor.
		/// </summary>
		public virtual Android.Webkit.WebView WebView {
			[Register("getWebView", "()Landroid/webkit/WebView;", "GetGetWebViewHandler")]
			get {
				if (id_getWebView == IntPtr.Zero)
					id_getWebView = JNIEnv.GetMethodID (class_ref, "getWebView", "()Landroid/webkit/WebView;");

				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Android.Webkit.WebView> (JNIEnv.CallObjectMethod (Handle, id_getWebView), JniHandleOwnership.TransferLocalRef);
				return Java.Lang.Object.GetObject<Android.Webkit.WebView> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_getWebView), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Each Adapter overload needs its own delegate and method ID fields, because Java tells
		/// them apart only by the parameter type in the signature. This pair serves the
		/// android.widget.Adapter form.
		/// </summary>
		static Delegate cb_adapter_Landroid_widget_Adapter_;
#pragma warning disable 0169
		static Delegate GetAdapter_Landroid_widget_Adapter_Handler ()
		{
			if (cb_adapter_Landroid_widget_Adapter_ == null)
				cb_adapter_Landroid_widget_Adapter_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Adapter_Landroid_widget_Adapter_);
			return cb_adapter_Landroid_widget_Adapter_;
		}

		/// <summary>
		/// Java entry for adapter(Adapter). The this handle and the adapter argument are both
		/// borrowed through DoNotTransfer, the managed Adapter overload runs, and its result goes
		/// back to Java as a new local reference.
		/// </summary>
		static IntPtr n_Adapter_Landroid_widget_Adapter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument arrives as a raw handle and is wrapped as IAdapter, so the call on the
			// next line picks the IAdapter overload, not the IExpandableListAdapter one.
			global::Android.Widget.IAdapter p0 = global::Java.Lang.Object.GetObject<global::Android.Widget.IAdapter> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Adapter (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for adapter with the android.widget.Adapter descriptor, kept separate from the
		/// ExpandableListAdapter overload's ID.
		/// </summary>
		static IntPtr id_adapter_Landroid_widget_Adapter_;
		/// <summary>
		/// Passes the adapter to Java and returns what Java returns. The Java method is declared to
		/// return AbstractAQuery, but the result is typed here as Java.Lang.Object.
		/// </summary>
		[Register("adapter", "(Landroid/widget/Adapter;)Lcom/androidquery/AbstractAQuery;", "GetAdapter_Landroid_widget_Adapter_Handler")]
		public virtual unsafe global::Java.Lang.Object Adapter (global::Android.Widget.IAdapter p0)
		{
			if (id_adapter_Landroid_widget_Adapter_ == IntPtr.Zero)
				id_adapter_Landroid_widget_Adapter_ = JNIEnv.GetMethodID (class_ref, "adapter", "(Landroid/widget/Adapter;)Lcom/androidquery/AbstractAQuery;");
			// JValue wraps p0's handle. For the exact bound type Java dispatches virtually;
			// otherwise ThresholdClass's implementation is called directly.
			if (GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_adapter_Landroid_widget_Adapter_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_adapter_Landroid_widget_Adapter_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the ExpandableListAdapter overload of adapter.
		/// </summary>
		static Delegate cb_adapter_Landroid_widget_ExpandableListAdapter_;
#pragma warning disable 0169
		static Delegate GetAdapter_Landroid_widget_ExpandableListAdapter_Handler ()
		{
			if (cb_adapter_Landroid_widget_ExpandableListAdapter_ == null)
				cb_adapter_Landroid_widget_ExpandableListAdapter_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Adapter_Landroid_widget_ExpandableListAdapter_);
			return cb_adapter_Landroid_widget_ExpandableListAdapter_;
		}

		/// <summary>
		/// Java entry for adapter(ExpandableListAdapter). The argument is wrapped as
		/// IExpandableListAdapter so that the matching C# overload receives it.
		/// </summary>
		static IntPtr n_Adapter_Landroid_widget_ExpandableListAdapter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.IExpandableListAdapter p0 = global::Java.Lang.Object.GetObject<global::Android.Widget.IExpandableListAdapter> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Adapter (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate method ID for the ExpandableListAdapter overload. Sharing
		/// id_adapter_Landroid_widget_Adapter_ would invoke the other Java overload.
		/// </summary>
		static IntPtr id_adapter_Landroid_widget_ExpandableListAdapter_;
		[Register("adapter", "(Landroid/widget/ExpandableListAdapter;)Lcom/androidquery/AbstractAQuery;", "GetAdapter_Landroid_widget_ExpandableListAdapter_Handler")]
		public virtual unsafe global::Java.Lang.Object Adapter (global::Android.Widget.IExpandableListAdapter p0)
		{
			// The descriptor must match the Java signature exactly, or GetMethodID finds no
			// method.
			if (id_adapter_Landroid_widget_ExpandableListAdapter_ == IntPtr.Zero)
				id_adapter_Landroid_widget_ExpandableListAdapter_ = JNIEnv.GetMethodID (class_ref, "adapter", "(Landroid/widget/ExpandableListAdapter;)Lcom/androidquery/AbstractAQuery;");
			if (GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_adapter_Landroid_widget_ExpandableListAdapter_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_adapter_Landroid_widget_ExpandableListAdapter_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the one-argument ajax overload that takes only an AjaxCallback.
		/// </summary>
		static Delegate cb_ajax_Lcom_androidquery_callback_AjaxCallback_;
#pragma warning disable 0169
		static Delegate GetAjax_Lcom_androidquery_callback_AjaxCallback_Handler ()
		{
			if (cb_ajax_Lcom_androidquery_callback_AjaxCallback_ == null)
				cb_ajax_Lcom_androidquery_callback_AjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Ajax_Lcom_androidquery_callback_AjaxCallback_);
			return cb_ajax_Lcom_androidquery_callback_AjaxCallback_;
		}

		/// <summary>
		/// Java entry for ajax(AjaxCallback). It wraps the callback handle without owning it and
		/// returns the managed Ajax result as a new local reference.
		/// </summary>
		static IntPtr n_Ajax_Lcom_androidquery_callback_AjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Ajax (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for ajax(AjaxCallback), looked up on the first call.
		/// </summary>
		static IntPtr id_ajax_Lcom_androidquery_callback_AjaxCallback_;
		/// <summary>
		/// Hands the callback object to Java's ajax and returns Java's result as Java.Lang.Object.
		/// No local references are created here, so unlike the string overloads nothing needs
		/// deleting after the call.
		/// </summary>
		[Register("ajax", "(Lcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;", "GetAjax_Lcom_androidquery_callback_AjaxCallback_Handler")]
		public virtual unsafe global::Java.Lang.Object Ajax (global::Com.Androidquery.Callback.AjaxCallback p0)
		{
			if (id_ajax_Lcom_androidquery_callback_AjaxCallback_ == IntPtr.Zero)
				id_ajax_Lcom_androidquery_callback_AjaxCallback_ = JNIEnv.GetMethodID (class_ref, "ajax", "(Lcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;");
			if (GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_ajax_Lcom_androidquery_callback_AjaxCallback_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_ajax_Lcom_androidquery_callback_AjaxCallback_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for ajax(String, Class, AjaxCallback).
		/// </summary>
		static Delegate cb_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_;
#pragma warning disable 0169
		static Delegate GetAjax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_Handler ()
		{
			// The Func has six type arguments: JNI env, this, the three Java arguments as handles,
			// and the returned handle.
			if (cb_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_ == null)
				cb_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_);
			return cb_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_;
		}

		/// <summary>
		/// Java entry for the three-argument ajax. The string becomes a managed string, the Class
		/// and callback are wrapped, and all three handles stay owned by the Java caller.
		/// </summary>
		static IntPtr n_Ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer reads the Java string without releasing native_p0,
			// which still belongs to the caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxCallback p2 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Ajax (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for ajax(String, Class, AjaxCallback).
		/// </summary>
		static IntPtr id_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_;
		/// <summary>
		/// A C# string has no JNI handle, so p0 is turned into a Java string before the call, and
		/// that local reference is deleted once the result is wrapped. The Class and callback are
		/// already Java objects and go through JValue as they are.
		/// </summary>
		[Register("ajax", "(Ljava/lang/String;Ljava/lang/Class;Lcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;", "GetAjax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_Handler")]
		public virtual unsafe global::Java.Lang.Object Ajax (string p0, global::Java.Lang.Class p1, global::Com.Androidquery.Callback.AjaxCallback p2)
		{
			if (id_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_ == IntPtr.Zero)
				id_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_ = JNIEnv.GetMethodID (class_ref, "ajax", "(Ljava/lang/String;Ljava/lang/Class;Lcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;");
			// This local reference is owned by this method and must be freed before returning.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Java.Lang.Object __ret;
			// The result is held in __ret rather than returned at once, because native_p0 still
			// has to be deleted afterwards.
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_, new JValue (native_p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_ajax_Ljava_lang_String_Ljava_lang_Class_Lcom_androidquery_callback_AjaxCallback_, new JValue (native_p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			// Frees the Java string only after the call returns; deleting it earlier would hand
			// Java a dead reference during ajax.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for ajax(String, Class, Object, String).
		/// </summary>
		static Delegate cb_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAjax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_Handler ()
		{
			// Seven Func type arguments: env, this, four argument handles and the return handle.
			if (cb_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_ == null)
				cb_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_);
			return cb_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for the four-argument ajax. Both string handles become managed strings and
		/// the Class and Object are wrapped, all without taking ownership.
		/// </summary>
		static IntPtr n_Ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Ajax (p0, p1, p2, p3));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for ajax(String, Class, Object, String).
		/// </summary>
		static IntPtr id_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_;
		/// <summary>
		/// Each of the two string arguments gets its own Java string local reference. Both are
		/// passed along with the Class and Object, and both are deleted once the wrapped result is
		/// in __ret.
		/// </summary>
		[Register("ajax", "(Ljava/lang/String;Ljava/lang/Class;Ljava/lang/Object;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;", "GetAjax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object Ajax (string p0, global::Java.Lang.Class p1, global::Java.Lang.Object p2, string p3)
		{
			if (id_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_ == IntPtr.Zero)
				id_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "ajax", "(Ljava/lang/String;Ljava/lang/Class;Ljava/lang/Object;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// p3 is the fourth Java argument, so its handle goes last in the JValue list to match
			// the descriptor order.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			global::Java.Lang.Object __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (native_p3)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_ajax_Ljava_lang_String_Ljava_lang_Class_Ljava_lang_Object_Ljava_lang_String_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (native_p3)), JniHandleOwnership.TransferLocalRef);
			// Releases both temporary strings. __ret already owns its own reference, so releasing
			// them does not affect the returned object.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p3);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for ajax(String, Class, long, AjaxCallback). The J in the name and
		/// descriptor denotes a Java long.
		/// </summary>
		static Delegate cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_;
#pragma warning disable 0169
		static Delegate GetAjax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_Handler ()
		{
			// The long stays a long in the Func because JNI passes primitives by value; only
			// object arguments are IntPtr handles. The types read env, this, String, Class, long,
			// callback, return.
			if (cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_ == null)
				cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, long, IntPtr, IntPtr>) n_Ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_);
			return cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_;
		}

		/// <summary>
		/// p2 arrives as a plain 64-bit value and is forwarded unchanged, with no wrapping or
		/// ownership involved.
		/// </summary>
		static IntPtr n_Ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2, IntPtr native_p3)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxCallback p3 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxCallback> (native_p3, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Ajax (p0, p1, p2, p3));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the overload whose descriptor has J between Class and AjaxCallback.
		/// </summary>
		static IntPtr id_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_;
		/// <summary>
		/// Only p0 needs a temporary Java string here. p2 is passed as a long JValue and p3 as an
		/// object JValue.
		/// </summary>
		[Register("ajax", "(Ljava/lang/String;Ljava/lang/Class;JLcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;", "GetAjax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_Handler")]
		public virtual unsafe global::Java.Lang.Object Ajax (string p0, global::Java.Lang.Class p1, long p2, global::Com.Androidquery.Callback.AjaxCallback p3)
		{
			if (id_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_ == IntPtr.Zero)
				id_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_ = JNIEnv.GetMethodID (class_ref, "ajax", "(Ljava/lang/String;Ljava/lang/Class;JLcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Java.Lang.Object __ret;
			// new JValue (p2) uses the long constructor, matching the J slot in the descriptor.
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, id_ajax_Ljava_lang_String_Ljava_lang_Class_JLcom_androidquery_callback_AjaxCallback_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3)), JniHandleOwnership.TransferLocalRef);
			// Deletes only native_p0, the single local reference this method created.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for ajax(String, Class, long, Object, String).
		/// </summary>
		static Delegate cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAjax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_Handler ()
		{
			// Eight Func type arguments: env, this, String, Class, long, Object, String, return.
			// The long again stays a primitive.
			if (cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_ == null)
				cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, long, IntPtr, IntPtr, IntPtr>) n_Ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_);
			return cb_ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry for the five-argument ajax. The two strings become managed strings, the Class
		/// and Object are wrapped, and the long is forwarded as is.
		/// </summary>
		static IntPtr n_Ajax_Ljava_lang_String_Ljava_lang_Class_JLjava_lang_Object_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p3 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p3, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			// Calls the five-argument managed Ajax, so a C# override of it answers this Java call;
			// its result goes back as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Ajax (p0, p1, p2, p3, p4));
			return __ret;
		}
#pragma warning restore 0169
	}
}
