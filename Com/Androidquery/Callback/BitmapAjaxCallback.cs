/*
 * Exposes a Java bitmap-loading callback class to .NET through JNI. Each managed member looks up a
 * Java method ID once against the class reference from class_ref, packs its arguments into a
 * stack-allocated JValue array, calls into Java and wraps any returned object in a managed peer.
 * Instance calls use ordinary virtual dispatch when the runtime type is exactly
 * BitmapAjaxCallback, and a nonvirtual call against ThresholdClass when it is a managed subclass.
 * For overridable members, the paired Get…Handler and n_… statics work the other way: Java calls
 * them, they rebuild managed arguments from raw handles and run the virtual member, so managed
 * overrides take effect. Strings and byte arrays become Java local references that are released
 * after the call, and GC.KeepAlive holds argument wrappers until Java has returned.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace Com.Androidquery.Callback
{
	/// <summary>
	/// <para><c>com.androidquery.callback.BitmapAjaxCallback</c> </para><para>A callback class for bitmap loading. </para><para></para>
	/// </summary>
	/// <java-name>
	/// com/androidquery/callback/BitmapAjaxCallback
	/// </java-name>
	[global::Android.Runtime.Register ("com/androidquery/callback/BitmapAjaxCallback", DoNotGenerateAcw=true)]
	public class BitmapAjaxCallback : global::Com.Androidquery.Callback.AbstractAjaxCallback {

		/// <summary>
		/// Cached JNI class reference, filled by JNIEnv.FindClass the first time class_ref is read.
		/// The new modifier hides the base class's field of the same name, so this class resolves
		/// and keeps its own Java class rather than the base one.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Every method ID lookup and static call in this class goes through this property. The
		/// class is looked up once and reused from java_class_handle after that, so callers pay the
		/// FindClass cost only on the first access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/callback/BitmapAjaxCallback", ref java_class_handle);
			}
		}
		/// <summary>
		/// Java class used as the target of nonvirtual calls when the managed object is a subclass.
		/// Together with ThresholdType it lets each instance method decide whether plain Java
		/// virtual dispatch can be used without looping back into managed code.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every instance call. Equality means the object is exactly
		/// BitmapAjaxCallback and no managed override can exist, so a plain virtual JNI call is
		/// used.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (BitmapAjaxCallback); }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value decides whether the new
		/// wrapper takes over releasing javaReference or leaves it to its current owner.
		/// </summary>
		protected BitmapAjaxCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <summary>
		/// Method ID of the Java no-argument constructor. It is looked up lazily, only on the path
		/// that constructs an exact BitmapAjaxCallback.
		/// </summary>
		static IntPtr id_ctor;
		[Register (".ctor", "()V", "")]
		public BitmapAjaxCallback () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java peer exists for this instance. Returning
			// here avoids creating a second Java object that nothing would reference.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass the Java object is created from the subclass's own type, not
			// from class_ref. Java calls to its overridden methods can then reach the managed
			// overrides. The handle is taken with TransferLocalRef, so the wrapper owns the local
			// reference.
			if (GetType () != typeof (BitmapAjaxCallback)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Exact-type path: the <init> ID is cached once, and then the plain Java class is
			// constructed directly from class_ref.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Cached static method ID for getEmptyBitmap, looked up on the first read of EmptyBitmap.
		/// </summary>
		static IntPtr id_getEmptyBitmap;
		/// <summary>
		/// Every read makes a fresh static JNI call and wraps the returned reference with
		/// TransferLocalRef. No Bitmap is cached on the managed side, so repeated reads each cross
		/// into Java.
		/// </summary>
		public static global::Android.Graphics.Bitmap EmptyBitmap {
			[Register ("getEmptyBitmap", "()Landroid/graphics/Bitmap;", "GetGetEmptyBitmapHandler")]
			get {
				if (id_getEmptyBitmap == IntPtr.Zero)
					id_getEmptyBitmap = JNIEnv.GetStaticMethodID (class_ref, "getEmptyBitmap", "()Landroid/graphics/Bitmap;");
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getEmptyBitmap), JniHandleOwnership.TransferLocalRef);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on Anchor. It builds the native-callable
		/// delegate around n_Anchor_F on first use and reuses it from cb_anchor_F, so only one
		/// delegate ever exists.
		/// </summary>
		static Delegate GetAnchor_FHandler ()
		{
			if (cb_anchor_F == null)
				cb_anchor_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_Anchor_F);
			return cb_anchor_F;
		}

		/// <summary>
		/// Java calls this when anchor runs on an object whose managed type overrides Anchor. The
		/// receiver is looked up with DoNotTransfer because Java still owns native__this. The
		/// virtual Anchor then runs, and the result goes back as a new local reference that Java
		/// will own.
		/// </summary>
		static IntPtr n_Anchor_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Anchor (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for GetAnchor_FHandler. It stays null until the runtime first asks for
		/// the connector.
		/// </summary>
		static Delegate cb_anchor_F;
		static IntPtr id_anchor_F;
		[Register ("anchor", "(F)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetAnchor_FHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Anchor (float p0)
		{
			// The float travels in one JValue slot. The Java result is wrapped as a
			// BitmapAjaxCallback with TransferLocalRef, so the wrapper releases that local
			// reference.
			if (id_anchor_F == IntPtr.Zero)
				id_anchor_F = JNIEnv.GetMethodID (class_ref, "anchor", "(F)Lcom/androidquery/callback/BitmapAjaxCallback;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Example: for class MyCallback : BitmapAjaxCallback, GetType() is MyCallback, not
				// ThresholdType, so the nonvirtual branch runs. A virtual call there would
				// dispatch through the subclass's Java type back into the managed override, which
				// may be the caller itself, and recurse.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_anchor_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_anchor_F, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Animation. It creates the delegate around n_Animation_I once and keeps it
		/// in cb_animation_I.
		/// </summary>
		static Delegate GetAnimation_IHandler ()
		{
			if (cb_animation_I == null)
				cb_animation_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Animation_I);
			return cb_animation_I;
		}

		/// <summary>
		/// Java-to-managed bridge for animation with an int argument. The primitive arrives as a
		/// value and needs no handle lookup; only the receiver is resolved, without taking
		/// ownership.
		/// </summary>
		static IntPtr n_Animation_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Animation (p0));
		}
#pragma warning restore 0169

		static Delegate cb_animation_I;
		static IntPtr id_animation_I;
		/// <summary>
		/// The empty finally block means this method holds no local references or wrappers that
		/// need releasing. The int is a plain value.
		/// </summary>
		[Register ("animation", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetAnimation_IHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Animation (int p0)
		{
			// The method ID is looked up once. The int then goes in as the only JValue, and the
			// same threshold test as Anchor picks virtual or nonvirtual dispatch.
			if (id_animation_I == IntPtr.Zero)
				id_animation_I = JNIEnv.GetMethodID (class_ref, "animation", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_animation_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_animation_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for the static nine-parameter async method. The field name spells out the
		/// whole JNI signature, so each overload gets its own cache.
		/// </summary>
		static IntPtr id_async_Landroid_app_Activity_Landroid_content_Context_Landroid_widget_ImageView_Ljava_lang_String_Ljava_lang_Object_Lcom_androidquery_auth_AccountHandle_Lcom_androidquery_callback_ImageOptions_Lorg_apache_http_HttpHost_Ljava_lang_String_;
		[Register ("async", "(Landroid/app/Activity;Landroid/content/Context;Landroid/widget/ImageView;Ljava/lang/String;Ljava/lang/Object;Lcom/androidquery/auth/AccountHandle;Lcom/androidquery/callback/ImageOptions;Lorg/apache/http/HttpHost;Ljava/lang/String;)V", "")]
		public static unsafe void Async (global::Android.App.Activity p0, global::Android.Content.Context p1, global::Android.Widget.ImageView p2, string p3, global::Java.Lang.Object p4, global::Com.Androidquery.Auth.AccountHandle p5, global::Com.Androidquery.Callback.ImageOptions p6, global::Org.Apache.Http.HttpHost p7, string p8)
		{
			// Static calls have no receiver to dispatch on, so there is no ThresholdType check.
			// The ID is resolved once against class_ref.
			if (id_async_Landroid_app_Activity_Landroid_content_Context_Landroid_widget_ImageView_Ljava_lang_String_Ljava_lang_Object_Lcom_androidquery_auth_AccountHandle_Lcom_androidquery_callback_ImageOptions_Lorg_apache_http_HttpHost_Ljava_lang_String_ == IntPtr.Zero)
				id_async_Landroid_app_Activity_Landroid_content_Context_Landroid_widget_ImageView_Ljava_lang_String_Ljava_lang_Object_Lcom_androidquery_auth_AccountHandle_Lcom_androidquery_callback_ImageOptions_Lorg_apache_http_HttpHost_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "async", "(Landroid/app/Activity;Landroid/content/Context;Landroid/widget/ImageView;Ljava/lang/String;Ljava/lang/Object;Lcom/androidquery/auth/AccountHandle;Lcom/androidquery/callback/ImageOptions;Lorg/apache/http/HttpHost;Ljava/lang/String;)V");
			// Only the two strings need converting. p3 and p8 become new Java string local
			// references, while the seven Java.Lang.Object arguments are passed by their existing
			// handles.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p8 = JNIEnv.NewString (p8);
			// Nine slots, each matching its parameter position: p0 to p8 map to __args[0] to
			// __args[8], with the converted strings sitting at indices 3 and 8.
			JValue* __args = stackalloc JValue [9];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (native_p3);
			__args [4] = new JValue (p4);
			__args [5] = new JValue (p5);
			__args [6] = new JValue (p6);
			__args [7] = new JValue (p7);
			__args [8] = new JValue (native_p8);
			JNIEnv.CallStaticVoidMethod (class_ref, id_async_Landroid_app_Activity_Landroid_content_Context_Landroid_widget_ImageView_Ljava_lang_String_Ljava_lang_Object_Lcom_androidquery_auth_AccountHandle_Lcom_androidquery_callback_ImageOptions_Lorg_apache_http_HttpHost_Ljava_lang_String_, __args);
			// Releases the two string local references created above. This method created them, so
			// nothing else will delete them.
			JNIEnv.DeleteLocalRef (native_p3);
			JNIEnv.DeleteLocalRef (native_p8);
			// Keeps the seven wrapper arguments reachable until the Java call has returned, so a
			// collection cannot release their handles while Java is using them. The strings p3 and
			// p8 were replaced by their own Java copies and need no KeepAlive.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
			GC.KeepAlive (p4);
			GC.KeepAlive (p5);
			GC.KeepAlive (p6);
			GC.KeepAlive (p7);
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Bitmap. The delegate wrapping n_Bitmap_Landroid_graphics_Bitmap_ is built
		/// on first use and cached.
		/// </summary>
		static Delegate GetBitmap_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_bitmap_Landroid_graphics_Bitmap_ == null)
				cb_bitmap_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Bitmap_Landroid_graphics_Bitmap_);
			return cb_bitmap_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Bridge for bitmap. Both the receiver and the Bitmap argument are looked up with
		/// DoNotTransfer, since Java still owns those references. The managed result is returned as
		/// a fresh local reference.
		/// </summary>
		static IntPtr n_Bitmap_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret = __this.Bitmap (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static Delegate cb_bitmap_Landroid_graphics_Bitmap_;
		static IntPtr id_bitmap_Landroid_graphics_Bitmap_;
		[Register ("bitmap", "(Landroid/graphics/Bitmap;)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetBitmap_Landroid_graphics_Bitmap_Handler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Bitmap (global::Android.Graphics.Bitmap p0)
		{
			// Unlike Anchor, the result is stored in __ret before returning. The finally block can
			// then keep the Bitmap argument alive until the JNI call is complete.
			if (id_bitmap_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_bitmap_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "bitmap", "(Landroid/graphics/Bitmap;)Lcom/androidquery/callback/BitmapAjaxCallback;");
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret;
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_bitmap_Landroid_graphics_Bitmap_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_bitmap_Landroid_graphics_Bitmap_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether the JNI call returns or throws, so p0 stays reachable for the whole
				// call in both cases.
				GC.KeepAlive (p0);
			}
			return __ret;
		}

		/// <summary>
		/// Method ID for the three-argument public callback. Its Register connector is empty and
		/// the method is not virtual, so managed code cannot override it and Java never routes it
		/// through a bridge.
		/// </summary>
		static IntPtr id_callback_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.callback']/class[@name='BitmapAjaxCallback']/method[@name='callback' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.androidquery.callback.AjaxStatus']]"
		[Register ("callback", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/androidquery/callback/AjaxStatus;)V", "")]
		public unsafe void InvokeCallback (string p0, global::Android.Graphics.Bitmap p1, global::Com.Androidquery.Callback.AjaxStatus p2)
		{
			if (id_callback_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_callback_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "callback", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/androidquery/callback/AjaxStatus;)V");
			// p0 becomes a Java string at __args[0], while the Bitmap and AjaxStatus go in by
			// handle at indices 1 and 2.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// Always a virtual JNI call on Handle, whatever the managed type. No threshold branch
			// is taken here.
			JNIEnv.CallVoidMethod  (Handle, id_callback_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_, __args);
			// Releases the string this method created and keeps p1 and p2 alive until after the
			// call.
			JNIEnv.DeleteLocalRef (native_p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
		}

		/// <summary>
		/// Delegate and method ID caches for the four-argument protected callback, which also
		/// receives the ImageView.
		/// </summary>
		static Delegate cb_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_;
		static IntPtr id_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the four-argument callback. It builds the Action delegate over the six raw
		/// pointers once.
		/// </summary>
		static Delegate GetInvokeCallback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_Handler ()
		{
			if (cb_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ == null)
				cb_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeCallback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_);
			return cb_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_;
		}

		/// <summary>
		/// Java calls this when the four-argument callback runs on an object with a managed
		/// override. The Java string is copied into a managed string, and the ImageView, Bitmap and
		/// AjaxStatus handles are resolved as peers without taking ownership. The result is void,
		/// so nothing goes back.
		/// </summary>
		static void n_InvokeCallback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.ImageView p1 = global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap p2 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxStatus p3 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.InvokeCallback (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.callback']/class[@name='BitmapAjaxCallback']/method[@name='callback' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.widget.ImageView'] and parameter[3][@type='android.graphics.Bitmap'] and parameter[4][@type='com.androidquery.callback.AjaxStatus']]"
		[Register ("callback", "(Ljava/lang/String;Landroid/widget/ImageView;Landroid/graphics/Bitmap;Lcom/androidquery/callback/AjaxStatus;)V", "GetInvokeCallback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_Handler")]
		protected virtual unsafe void InvokeCallback (string p0, global::Android.Widget.ImageView p1, global::Android.Graphics.Bitmap p2, global::Com.Androidquery.Callback.AjaxStatus p3)
		{
			// Protected and virtual so subclasses can override it. A base call from such an
			// override reaches the Java implementation through the nonvirtual branch below instead
			// of looping back.
			if (id_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "callback", "(Ljava/lang/String;Landroid/widget/ImageView;Landroid/graphics/Bitmap;Lcom/androidquery/callback/AjaxStatus;)V");
			// The Java string is created before the try, so the finally can always delete it, even
			// when the JNI call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// Exact type calls Java virtually. A subclass calls the BitmapAjaxCallback Java
				// implementation directly through ThresholdClass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_callback_Ljava_lang_String_Landroid_widget_ImageView_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_, __args);
			} finally {
				// Releases the string reference and then keeps the three wrapper arguments alive
				// until after the call, on both the normal and the exceptional path.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
				GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// clearCache takes no arguments and returns nothing. Its one cached ID is called against
		/// class_ref with no argument array.
		/// </summary>
		static IntPtr id_clearCache;
		[Register ("clearCache", "()V", "")]
		public static void ClearCache ()
		{
			if (id_clearCache == IntPtr.Zero)
				id_clearCache = JNIEnv.GetStaticMethodID (class_ref, "clearCache", "()V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_clearCache);
		}

		/// <summary>
		/// Static but protected, so from managed code only subclasses can call clearTasks. As in
		/// ClearCache, the ID is cached once and the call has no arguments.
		/// </summary>
		static IntPtr id_clearTasks;
		[Register ("clearTasks", "()V", "")]
		protected static void ClearTasks ()
		{
			if (id_clearTasks == IntPtr.Zero)
				id_clearTasks = JNIEnv.GetStaticMethodID (class_ref, "clearTasks", "()V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_clearTasks);
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Fallback. It caches the delegate around n_Fallback_I in cb_fallback_I.
		/// </summary>
		static Delegate GetFallback_IHandler ()
		{
			if (cb_fallback_I == null)
				cb_fallback_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Fallback_I);
			return cb_fallback_I;
		}

		/// <summary>
		/// Bridge for fallback(int). It resolves the receiver, runs the possibly overridden
		/// Fallback, and returns its result as a new local reference.
		/// </summary>
		static IntPtr n_Fallback_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Fallback (p0));
		}
#pragma warning restore 0169

		static Delegate cb_fallback_I;
		static IntPtr id_fallback_I;
		[Register ("fallback", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetFallback_IHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Fallback (int p0)
		{
			// The int is forwarded in one JValue. The returned Java object is wrapped as a
			// BitmapAjaxCallback with TransferLocalRef.
			if (id_fallback_I == IntPtr.Zero)
				id_fallback_I = JNIEnv.GetMethodID (class_ref, "fallback", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_fallback_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_fallback_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for File. It creates the delegate around n_File_Ljava_io_File_ once.
		/// </summary>
		static Delegate GetFile_Ljava_io_File_Handler ()
		{
			if (cb_file_Ljava_io_File_ == null)
				cb_file_Ljava_io_File_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_File_Ljava_io_File_);
			return cb_file_Ljava_io_File_;
		}

		/// <summary>
		/// Bridge for file: the java.io.File handle is wrapped without taking ownership and passed
		/// to the virtual File, so a managed override sees a usable Java.IO.File.
		/// </summary>
		static IntPtr n_File_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.File p0 = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret = __this.File (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static Delegate cb_file_Ljava_io_File_;
		static IntPtr id_file_Ljava_io_File_;
		[Register ("file", "(Ljava/io/File;)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetFile_Ljava_io_File_Handler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback File (global::Java.IO.File p0)
		{
			// The result is kept in __ret so the finally block can keep the File argument alive
			// before returning.
			if (id_file_Ljava_io_File_ == IntPtr.Zero)
				id_file_Ljava_io_File_ = JNIEnv.GetMethodID (class_ref, "file", "(Ljava/io/File;)Lcom/androidquery/callback/BitmapAjaxCallback;");
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret;
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_file_Ljava_io_File_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_file_Ljava_io_File_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
			return __ret;
		}

		/// <summary>
		/// Cached ID for getMemoryCached(Context, int). It is kept apart from the String overload's
		/// ID because JNI identifies each overload by its full signature.
		/// </summary>
		static IntPtr id_getMemoryCached_Landroid_content_Context_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.callback']/class[@name='BitmapAjaxCallback']/method[@name='getMemoryCached' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("getMemoryCached", "(Landroid/content/Context;I)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap GetMemoryCached (global::Android.Content.Context p0, int p1)
		{
			// The Context goes in by handle and the int by value. The Bitmap result is wrapped
			// with TransferLocalRef, and the Context wrapper is kept alive until after the call.
			if (id_getMemoryCached_Landroid_content_Context_I == IntPtr.Zero)
				id_getMemoryCached_Landroid_content_Context_I = JNIEnv.GetStaticMethodID (class_ref, "getMemoryCached", "(Landroid/content/Context;I)Landroid/graphics/Bitmap;");
			global::Android.Graphics.Bitmap __ret;
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getMemoryCached_Landroid_content_Context_I, __args), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Cached ID for the getMemoryCached overload that takes a String key and an int.
		/// </summary>
		static IntPtr id_getMemoryCached_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.callback']/class[@name='BitmapAjaxCallback']/method[@name='getMemoryCached' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("getMemoryCached", "(Ljava/lang/String;I)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap GetMemoryCached (string p0, int p1)
		{
			if (id_getMemoryCached_Ljava_lang_String_I == IntPtr.Zero)
				id_getMemoryCached_Ljava_lang_String_I = JNIEnv.GetStaticMethodID (class_ref, "getMemoryCached", "(Ljava/lang/String;I)Landroid/graphics/Bitmap;");
			// Only the String is converted. The local string reference is deleted once the
			// returned Bitmap has been wrapped, and the int needs no cleanup.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Android.Graphics.Bitmap __ret;
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getMemoryCached_Ljava_lang_String_I, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached ID for the five-argument getResizedImage, whose signature [BIZI reads as byte
		/// array, int, boolean, int after the leading String.
		/// </summary>
		static IntPtr id_getResizedImage_Ljava_lang_String_arrayBIZI;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.callback']/class[@name='BitmapAjaxCallback']/method[@name='getResizedImage' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='int']]"
		[Register ("getResizedImage", "(Ljava/lang/String;[BIZI)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap GetResizedImage (string p0, byte[] p1, int p2, bool p3, int p4)
		{
			if (id_getResizedImage_Ljava_lang_String_arrayBIZI == IntPtr.Zero)
				id_getResizedImage_Ljava_lang_String_arrayBIZI = JNIEnv.GetStaticMethodID (class_ref, "getResizedImage", "(Ljava/lang/String;[BIZI)Landroid/graphics/Bitmap;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The managed byte array is copied into a new Java byte array, so Java reads and
			// writes that copy rather than p1 itself.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			global::Android.Graphics.Bitmap __ret;
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			__args [4] = new JValue (p4);
			__ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getResizedImage_Ljava_lang_String_arrayBIZI, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			// After the call the Java array is copied back into p1, so any bytes Java changed show
			// up in the caller's array. The local array reference is deleted only in this non-null
			// branch.
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			// Keeps p1 reachable through the copy-back. The returned Bitmap was already wrapped
			// above with TransferLocalRef.
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// Cached ID for the six-argument getResizedImage. [BIZIZ adds a trailing boolean to the
		/// five-argument form, so it needs its own ID.
		/// </summary>
		static IntPtr id_getResizedImage_Ljava_lang_String_arrayBIZIZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.callback']/class[@name='BitmapAjaxCallback']/method[@name='getResizedImage' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='int'] and parameter[6][@type='boolean']]"
		[Register ("getResizedImage", "(Ljava/lang/String;[BIZIZ)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap GetResizedImage (string p0, byte[] p1, int p2, bool p3, int p4, bool p5)
		{
			if (id_getResizedImage_Ljava_lang_String_arrayBIZIZ == IntPtr.Zero)
				id_getResizedImage_Ljava_lang_String_arrayBIZIZ = JNIEnv.GetStaticMethodID (class_ref, "getResizedImage", "(Ljava/lang/String;[BIZIZ)Landroid/graphics/Bitmap;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Same conversion as the five-argument overload: a Java string for p0 and a Java copy
			// of the byte array for p1, with the three primitives and the extra boolean in slots 2
			// to 5.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			global::Android.Graphics.Bitmap __ret;
			JValue* __args = stackalloc JValue [6];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			__args [4] = new JValue (p4);
			__args [5] = new JValue (p5);
			__ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getResizedImage_Ljava_lang_String_arrayBIZIZ, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			// Copies the Java buffer back into p1 and then releases it. A null p1 skips both
			// steps.
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			GC.KeepAlive (p1);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for ImageView. It caches the delegate around
		/// n_ImageView_Landroid_widget_ImageView_.
		/// </summary>
		static Delegate GetImageView_Landroid_widget_ImageView_Handler ()
		{
			if (cb_imageView_Landroid_widget_ImageView_ == null)
				cb_imageView_Landroid_widget_ImageView_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ImageView_Landroid_widget_ImageView_);
			return cb_imageView_Landroid_widget_ImageView_;
		}

		/// <summary>
		/// Bridge for imageView: the ImageView handle is wrapped without ownership, the virtual
		/// ImageView runs, and its result goes back as a new local reference.
		/// </summary>
		static IntPtr n_ImageView_Landroid_widget_ImageView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.ImageView p0 = global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret = __this.ImageView (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static Delegate cb_imageView_Landroid_widget_ImageView_;
		static IntPtr id_imageView_Landroid_widget_ImageView_;
		[Register ("imageView", "(Landroid/widget/ImageView;)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetImageView_Landroid_widget_ImageView_Handler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback ImageView (global::Android.Widget.ImageView p0)
		{
			// The ImageView goes in by handle. The result is held in __ret so the finally block
			// can keep p0 alive past the JNI call.
			if (id_imageView_Landroid_widget_ImageView_ == IntPtr.Zero)
				id_imageView_Landroid_widget_ImageView_ = JNIEnv.GetMethodID (class_ref, "imageView", "(Landroid/widget/ImageView;)Lcom/androidquery/callback/BitmapAjaxCallback;");
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret;
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_imageView_Landroid_widget_ImageView_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_imageView_Landroid_widget_ImageView_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
			return __ret;
		}

		/// <summary>
		/// Cached ID for the static isMemoryCached(String) method.
		/// </summary>
		static IntPtr id_isMemoryCached_Ljava_lang_String_;
		[Register ("isMemoryCached", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsMemoryCached (string p0)
		{
			if (id_isMemoryCached_Ljava_lang_String_ == IntPtr.Zero)
				id_isMemoryCached_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "isMemoryCached", "(Ljava/lang/String;)Z");
			// The key becomes a Java string. The boolean result is a primitive, so it needs no
			// wrapping or ownership handling, and only the string reference is released.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret;
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			__ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_isMemoryCached_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for MemPut. It builds the void Action delegate around
		/// n_MemPut_Ljava_lang_String_Landroid_graphics_Bitmap_ once.
		/// </summary>
		static Delegate GetMemPut_Ljava_lang_String_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_ == null)
				cb_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_MemPut_Ljava_lang_String_Landroid_graphics_Bitmap_);
			return cb_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Bridge for memPut: the string is copied out of the Java reference, the Bitmap is wrapped
		/// without ownership, and the virtual MemPut runs. Nothing is returned to Java.
		/// </summary>
		static void n_MemPut_Ljava_lang_String_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.MemPut (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_;
		static IntPtr id_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_;
		[Register ("memPut", "(Ljava/lang/String;Landroid/graphics/Bitmap;)V", "GetMemPut_Ljava_lang_String_Landroid_graphics_Bitmap_Handler")]
		protected virtual unsafe void MemPut (string p0, global::Android.Graphics.Bitmap p1)
		{
			// Protected and virtual. Subclass base calls reach the Java memPut through the
			// nonvirtual branch.
			if (id_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "memPut", "(Ljava/lang/String;Landroid/graphics/Bitmap;)V");
			// The string is created before the try so the finally releases it on every path, and
			// the Bitmap wrapper is kept alive there too.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_memPut_Ljava_lang_String_Landroid_graphics_Bitmap_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Preset. It caches the delegate around n_Preset_Landroid_graphics_Bitmap_.
		/// </summary>
		static Delegate GetPreset_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_preset_Landroid_graphics_Bitmap_ == null)
				cb_preset_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Preset_Landroid_graphics_Bitmap_);
			return cb_preset_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Bridge for preset: the Bitmap handle is wrapped without ownership and handed to the
		/// virtual Preset.
		/// </summary>
		static IntPtr n_Preset_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret = __this.Preset (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static Delegate cb_preset_Landroid_graphics_Bitmap_;
		static IntPtr id_preset_Landroid_graphics_Bitmap_;
		[Register ("preset", "(Landroid/graphics/Bitmap;)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetPreset_Landroid_graphics_Bitmap_Handler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Preset (global::Android.Graphics.Bitmap p0)
		{
			// The Bitmap is passed by handle. The result is stored in __ret so GC.KeepAlive on p0
			// runs before the method returns.
			if (id_preset_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_preset_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "preset", "(Landroid/graphics/Bitmap;)Lcom/androidquery/callback/BitmapAjaxCallback;");
			global::Com.Androidquery.Callback.BitmapAjaxCallback __ret;
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_preset_Landroid_graphics_Bitmap_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_preset_Landroid_graphics_Bitmap_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Ratio. It caches the delegate around n_Ratio_F.
		/// </summary>
		static Delegate GetRatio_FHandler ()
		{
			if (cb_ratio_F == null)
				cb_ratio_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_Ratio_F);
			return cb_ratio_F;
		}

		/// <summary>
		/// Bridge for ratio(float): the value arrives directly, only the receiver is resolved, and
		/// the result returns as a new local reference.
		/// </summary>
		static IntPtr n_Ratio_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Ratio (p0));
		}
#pragma warning restore 0169

		static Delegate cb_ratio_F;
		static IntPtr id_ratio_F;
		[Register ("ratio", "(F)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetRatio_FHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Ratio (float p0)
		{
			// The float goes in one JValue, and the threshold test picks virtual or nonvirtual
			// dispatch as in Anchor.
			if (id_ratio_F == IntPtr.Zero)
				id_ratio_F = JNIEnv.GetMethodID (class_ref, "ratio", "(F)Lcom/androidquery/callback/BitmapAjaxCallback;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_ratio_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_ratio_F, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Rotate. The delegate signature takes a bool for the JNI boolean argument.
		/// </summary>
		static Delegate GetRotate_ZHandler ()
		{
			if (cb_rotate_Z == null)
				cb_rotate_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_Rotate_Z);
			return cb_rotate_Z;
		}

		/// <summary>
		/// Bridge for rotate(boolean): the receiver is resolved without ownership, and the virtual
		/// Rotate's result returns as a new local reference.
		/// </summary>
		static IntPtr n_Rotate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Rotate (p0));
		}
#pragma warning restore 0169

		static Delegate cb_rotate_Z;
		static IntPtr id_rotate_Z;
		[Register ("rotate", "(Z)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetRotate_ZHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Rotate (bool p0)
		{
			// The bool is carried to Java as a JNI boolean through JValue. Example: for a subclass
			// instance, Rotate(true) takes the nonvirtual branch.
			if (id_rotate_Z == IntPtr.Zero)
				id_rotate_Z = JNIEnv.GetMethodID (class_ref, "rotate", "(Z)Lcom/androidquery/callback/BitmapAjaxCallback;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_rotate_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_rotate_Z, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Round. It caches the delegate around n_Round_I.
		/// </summary>
		static Delegate GetRound_IHandler ()
		{
			if (cb_round_I == null)
				cb_round_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Round_I);
			return cb_round_I;
		}

		/// <summary>
		/// Bridge for round(int): it resolves the receiver and returns the result of the virtual
		/// Round as a new local reference.
		/// </summary>
		static IntPtr n_Round_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Round (p0));
		}
#pragma warning restore 0169

		static Delegate cb_round_I;
		static IntPtr id_round_I;
		[Register ("round", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetRound_IHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback Round (int p0)
		{
			// The int goes in as the single JValue, and the wrapped result uses TransferLocalRef.
			if (id_round_I == IntPtr.Zero)
				id_round_I = JNIEnv.GetMethodID (class_ref, "round", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_round_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_round_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Six static setters follow: setCacheLimit, setDelayWrite, setIconCacheLimit,
		/// setMaxPixelLimit, setPixelLimit and setSmallPixel. Each passes one primitive to a static
		/// void Java method and keeps no managed copy, so the value lives only on the Java side.
		/// </summary>
		static IntPtr id_setCacheLimit_I;
		[Register ("setCacheLimit", "(I)V", "")]
		public static unsafe void SetCacheLimit (int p0)
		{
			if (id_setCacheLimit_I == IntPtr.Zero)
				id_setCacheLimit_I = JNIEnv.GetStaticMethodID (class_ref, "setCacheLimit", "(I)V");
			// One slot: the int is passed unchanged. There is no range check on the managed side.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setCacheLimit_I, __args);
		}

		/// <summary>
		/// Cached ID for setDelayWrite, the only one of these setters that takes a boolean.
		/// </summary>
		static IntPtr id_setDelayWrite_Z;
		[Register ("setDelayWrite", "(Z)V", "")]
		public static unsafe void SetDelayWrite (bool p0)
		{
			if (id_setDelayWrite_Z == IntPtr.Zero)
				id_setDelayWrite_Z = JNIEnv.GetStaticMethodID (class_ref, "setDelayWrite", "(Z)V");
			// The bool is sent as a JNI boolean in one JValue, and nothing is returned.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setDelayWrite_Z, __args);
		}

		/// <summary>
		/// Cached ID for setIconCacheLimit(int).
		/// </summary>
		static IntPtr id_setIconCacheLimit_I;
		[Register ("setIconCacheLimit", "(I)V", "")]
		public static unsafe void SetIconCacheLimit (int p0)
		{
			if (id_setIconCacheLimit_I == IntPtr.Zero)
				id_setIconCacheLimit_I = JNIEnv.GetStaticMethodID (class_ref, "setIconCacheLimit", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setIconCacheLimit_I, __args);
		}

		/// <summary>
		/// Cached ID for setMaxPixelLimit(int).
		/// </summary>
		static IntPtr id_setMaxPixelLimit_I;
		[Register ("setMaxPixelLimit", "(I)V", "")]
		public static unsafe void SetMaxPixelLimit (int p0)
		{
			if (id_setMaxPixelLimit_I == IntPtr.Zero)
				id_setMaxPixelLimit_I = JNIEnv.GetStaticMethodID (class_ref, "setMaxPixelLimit", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setMaxPixelLimit_I, __args);
		}

		/// <summary>
		/// Cached ID for setPixelLimit(int), separate from setMaxPixelLimit because the Java
		/// methods have different names.
		/// </summary>
		static IntPtr id_setPixelLimit_I;
		[Register ("setPixelLimit", "(I)V", "")]
		public static unsafe void SetPixelLimit (int p0)
		{
			if (id_setPixelLimit_I == IntPtr.Zero)
				id_setPixelLimit_I = JNIEnv.GetStaticMethodID (class_ref, "setPixelLimit", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setPixelLimit_I, __args);
		}

		/// <summary>
		/// Cached ID for setSmallPixel(int). The value is forwarded like the other int setters.
		/// </summary>
		static IntPtr id_setSmallPixel_I;
		[Register ("setSmallPixel", "(I)V", "")]
		public static unsafe void SetSmallPixel (int p0)
		{
			if (id_setSmallPixel_I == IntPtr.Zero)
				id_setSmallPixel_I = JNIEnv.GetStaticMethodID (class_ref, "setSmallPixel", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setSmallPixel_I, __args);
		}

		/// <summary>
		/// Delegate and method ID caches for Skip, the protected three-argument void hook.
		/// </summary>
		static Delegate cb_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_;
		static IntPtr id_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Skip. It builds the Action delegate over five raw pointers once.
		/// </summary>
		static Delegate GetSkip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_Handler ()
		{
			if (cb_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ == null)
				cb_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_);
			return cb_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_;
		}

		/// <summary>
		/// Bridge for skip: the string is copied out, the Bitmap and AjaxStatus are wrapped without
		/// ownership, and the virtual Skip runs so a managed override receives them.
		/// </summary>
		static void n_Skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxStatus p2 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.Skip (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.callback']/class[@name='BitmapAjaxCallback']/method[@name='skip' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.androidquery.callback.AjaxStatus']]"
		[Register ("skip", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/androidquery/callback/AjaxStatus;)V", "GetSkip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_Handler")]
		protected virtual unsafe void Skip (string p0, global::Android.Graphics.Bitmap p1, global::Com.Androidquery.Callback.AjaxStatus p2)
		{
			// Protected and virtual. A base call from a subclass override takes the nonvirtual
			// branch to the Java skip.
			if (id_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "skip", "(Ljava/lang/String;Landroid/graphics/Bitmap;Lcom/androidquery/callback/AjaxStatus;)V");
			// The string is created before the try so the finally can delete it and keep p1 and p2
			// alive on every path.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_skip_Ljava_lang_String_Landroid_graphics_Bitmap_Lcom_androidquery_callback_AjaxStatus_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for TargetWidth. It caches the delegate around n_TargetWidth_I.
		/// </summary>
		static Delegate GetTargetWidth_IHandler ()
		{
			if (cb_targetWidth_I == null)
				cb_targetWidth_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_TargetWidth_I);
			return cb_targetWidth_I;
		}

		/// <summary>
		/// Bridge for targetWidth(int): it resolves the receiver and returns the virtual
		/// TargetWidth's result as a new local reference.
		/// </summary>
		static IntPtr n_TargetWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TargetWidth (p0));
		}
#pragma warning restore 0169

		static Delegate cb_targetWidth_I;
		static IntPtr id_targetWidth_I;
		[Register ("targetWidth", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;", "GetTargetWidth_IHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.BitmapAjaxCallback TargetWidth (int p0)
		{
			// The int goes in one JValue, and the result is wrapped with TransferLocalRef. The
			// empty finally holds nothing to release.
			if (id_targetWidth_I == IntPtr.Zero)
				id_targetWidth_I = JNIEnv.GetMethodID (class_ref, "targetWidth", "(I)Lcom/androidquery/callback/BitmapAjaxCallback;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallObjectMethod  (Handle, id_targetWidth_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_targetWidth_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate and method ID caches for Transform, which turns a key, a byte array and a
		/// status into a Bitmap.
		/// </summary>
		static Delegate cb_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_;
		static IntPtr id_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Transform. The Func delegate takes the receiver, string, array and status
		/// handles and returns a handle.
		/// </summary>
		static Delegate GetTransform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_Handler ()
		{
			if (cb_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_ == null)
				cb_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_);
			return cb_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_;
		}

		/// <summary>
		/// Bridge for transform: the Java byte array is copied into a new managed array p1, which
		/// the override may read and change. The string and status are resolved without ownership.
		/// </summary>
		static IntPtr n_Transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Androidquery.Callback.BitmapAjaxCallback __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.BitmapAjaxCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Com.Androidquery.Callback.AjaxStatus p2 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (native_p2, JniHandleOwnership.DoNotTransfer);
			// The override's Bitmap is converted to a local reference for Java before the array is
			// copied back.
			global::Android.Graphics.Bitmap __ret = __this.Transform (p0, p1, p2);
			IntPtr __java_ret = JNIEnv.ToLocalJniHandle (__ret);
			// Copies p1 back into the Java array, so byte changes made by managed code are seen by
			// the Java caller. A null array skips the copy.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __java_ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Public and virtual, so managed code can both call and override transform. Java reaches
		/// an override through the connector named here.
		/// </summary>
		[Register ("transform", "(Ljava/lang/String;[BLcom/androidquery/callback/AjaxStatus;)Landroid/graphics/Bitmap;", "GetTransform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_Handler")]
		public virtual unsafe global::Android.Graphics.Bitmap Transform (string p0, byte[] p1, global::Com.Androidquery.Callback.AjaxStatus p2)
		{
			// The ID is cached once. Both the Java string and the Java copy of the byte array are
			// then created before the try, so the finally can release them however the call ends.
			if (id_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "transform", "(Ljava/lang/String;[BLcom/androidquery/callback/AjaxStatus;)Landroid/graphics/Bitmap;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			global::Android.Graphics.Bitmap __ret;
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				// Exact type calls Java virtually. A subclass instance calls the
				// BitmapAjaxCallback Java transform directly to avoid looping back into its own
				// override.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallObjectMethod  (Handle, id_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_transform_Ljava_lang_String_arrayBLcom_androidquery_callback_AjaxStatus_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies the Java array back into p1 before deleting it, so any bytes changed on
				// the Java side land in the caller's array. A null p1 skips both steps.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
			// Returns the wrapped Bitmap, which is null when the Java method returned a null
			// reference.
			return __ret;
		}

	}
}
