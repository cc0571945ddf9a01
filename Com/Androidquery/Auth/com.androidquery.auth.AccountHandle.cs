/*
 * Exposes a Java abstract class to C# through JNI so that C# subclasses can take part in its
 * authentication flow around Ajax callbacks and HTTP requests. When C# code calls a non-abstract
 * member, the member looks up the Java method ID once, caches it in a static field, and then
 * invokes the Java method on Handle. When Java calls in, each call goes through a static handler
 * named in that member's Register attribute. The handler builds a delegate once and forwards the
 * call to the C# virtual or abstract member. Four members (Auth(), Authenticated, Expired, Reauth)
 * are abstract, so they only have the Java-to-C# path and a subclass must supply them. All
 * wrappers share class_ref and the ThresholdType check, which together choose between virtual and
 * non-virtual Java dispatch.
 */
using System;
using System.Text;
using Android.Runtime;
using Android.Views;
using Android.App;
using Android.Preferences;
using Android.Content;
using Android.Graphics;
using Android.Database;
using Java.Util;
using Com.Androidquery.Callback;
using Java.IO;
using Android.Provider;
using Android.Net;
using Android.Telephony;
using Org.Apache.Http;
using Java.Security;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Java.Net;
using Org.Apache.Http.Message;
using Org.Apache.Http.Client.Entity;
using Java.Lang;
using Org.Apache.Http.Client.Methods;
using Java.Nio.Charset;
using Org.Json;
using Java.Lang.Reflect;
using Javax.Crypto;
using Org.Apache.Http.Client;
using Org.Apache.Http.Impl.Client;
namespace Com.Androidquery.Auth
{
	/// <summary>
	/// DoNotGenerateAcw=true tells the Android build not to emit a Java callable wrapper for this
	/// type, because the Java class named here already exists and is bound as it stands.
	/// </summary>
	[global::Android.Runtime.Register ("com/androidquery/auth/AccountHandle", DoNotGenerateAcw=true)]
	public abstract class AccountHandle : Java.Lang.Object {
		
		/// <summary>
		/// Holds the JNI class reference once FindClass has filled it through the ref parameter; it
		/// stays IntPtr.Zero until class_ref is first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class lazily on first access and then returns the cached reference, so
		/// every wrapper below can use it without repeating the lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/auth/AccountHandle", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the class used for non-virtual calls: when a C# subclass calls a base wrapper, the
		/// Java implementation on this class runs rather than the subclass's override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each wrapper compares GetType() with this value: an exact match means no C# subclass is
		/// involved and a normal virtual Java call is used.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AccountHandle); }
		}

		/// <summary>
		/// The runtime uses this constructor when it wraps a Java instance that already exists;
		/// transfer says whether the wrapper takes over the JNI reference or leaves it with the
		/// caller.
		/// </summary>
		protected AccountHandle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Caches the method ID of the Java no-argument constructor after its first lookup.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/constructor[@name='AccountHandle' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public AccountHandle () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be set when this Java object was created first and the C# peer
			// is being attached to it; creating a second Java instance here would split the pair.
			if (Handle != IntPtr.Zero)
				return;

			// For a C# subclass, the Java object is created from the subclass's own Java type, so
			// that Java calls reach the subclass's overrides. Because the class is abstract, any
			// instance's runtime type is a subclass.
			if (GetType () != typeof (AccountHandle)) {
				// StartCreateInstance allocates the Java object and hands over its local
				// reference, which SetHandle takes ownership of. FinishCreateInstance then runs
				// the "()V" constructor on it.
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Reached only when the runtime type is this class itself: it resolves the constructor
			// ID once and then reuses it.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Allocation and the constructor call are two separate steps, so Handle is already set
			// before the Java constructor runs and any callbacks it makes can find this object.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Caches the delegate that Java uses to call the C# ApplyToken overload that takes an
		/// HttpURLConnection.
		/// </summary>
		static Delegate cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute names this handler, which the runtime calls when it binds the
		/// Java method. It builds the delegate only on the first request and returns the same one
		/// each time after that.
		/// </summary>
		static Delegate GetApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_Handler ()
		{
			if (cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_ == null)
				cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_);
			return cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_;
		}

		/// <summary>
		/// Turns the raw JNI handles into C# wrappers with DoNotTransfer, since the references
		/// still belong to the Java caller. It then calls the virtual ApplyToken so that a subclass
		/// override gets the call.
		/// </summary>
		static void n_ApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Androidquery.Callback.AbstractAjaxCallback p0 = global::Java.Lang.Object.GetObject<Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			Java.Net.HttpURLConnection p1 = global::Java.Lang.Object.GetObject<Java.Net.HttpURLConnection> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ApplyToken (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the Java method ID for applyToken with the HttpURLConnection signature; its
		/// sibling overload below keeps a separate ID.
		/// </summary>
		static IntPtr id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='applyToken' and count(parameter)=2 and parameter[1][@type='com.androidquery.callback.AbstractAjaxCallback'] and parameter[2][@type='java.net.HttpURLConnection']]"
		[Register ("applyToken", "(Lcom/androidquery/callback/AbstractAjaxCallback;Ljava/net/HttpURLConnection;)V", "GetApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_Handler")]
		public virtual void ApplyToken (Com.Androidquery.Callback.AbstractAjaxCallback p0, Java.Net.HttpURLConnection p1)
		{
			// The method ID is looked up on the first call only; each later call reuses the static
			// field.
			if (id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_ == IntPtr.Zero)
				id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_ = JNIEnv.GetMethodID (class_ref, "applyToken", "(Lcom/androidquery/callback/AbstractAjaxCallback;Ljava/net/HttpURLConnection;)V");
			// A C# subclass that overrides ApplyToken and calls base would come back into its own
			// override through a virtual Java call. The non-virtual branch avoids this by pinning
			// the call to the Java implementation on ThresholdClass.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Ljava_net_HttpURLConnection_, new JValue (p0), new JValue (p1));
		}

		/// <summary>
		/// Delegate cache for the ApplyToken overload whose second argument is an Apache
		/// HttpRequest instead of an HttpURLConnection.
		/// </summary>
		static Delegate cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy, build-once pattern as the HttpURLConnection handler, but bound to the
		/// HttpRequest signature.
		/// </summary>
		static Delegate GetApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_Handler ()
		{
			if (cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_ == null)
				cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_);
			return cb_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_;
		}

		/// <summary>
		/// The second argument comes back as the IHttpRequest interface wrapper, matching the
		/// managed overload that C# resolves to.
		/// </summary>
		static void n_ApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Androidquery.Callback.AbstractAjaxCallback p0 = global::Java.Lang.Object.GetObject<Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			Org.Apache.Http.IHttpRequest p1 = global::Java.Lang.Object.GetObject<Org.Apache.Http.IHttpRequest> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ApplyToken (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Kept separate from the HttpURLConnection ID because JNI identifies a method by both its
		/// name and its full signature.
		/// </summary>
		static IntPtr id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='applyToken' and count(parameter)=2 and parameter[1][@type='com.androidquery.callback.AbstractAjaxCallback'] and parameter[2][@type='org.apache.http.HttpRequest']]"
		[Register ("applyToken", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lorg/apache/http/HttpRequest;)V", "GetApplyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_Handler")]
		public virtual void ApplyToken (Com.Androidquery.Callback.AbstractAjaxCallback p0, Org.Apache.Http.IHttpRequest p1)
		{
			// The signature string here must match the Register attribute exactly, or GetMethodID
			// finds no method.
			if (id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_ == IntPtr.Zero)
				id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_ = JNIEnv.GetMethodID (class_ref, "applyToken", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lorg/apache/http/HttpRequest;)V");
			// The choice between virtual and non-virtual dispatch follows the same rule as the
			// other overload.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_applyToken_Lcom_androidquery_callback_AbstractAjaxCallback_Lorg_apache_http_HttpRequest_, new JValue (p0), new JValue (p1));
		}

		/// <summary>
		/// Auth() is abstract, so this delegate and its handler are the only link; there is no
		/// method ID or C#-to-Java wrapper for it.
		/// </summary>
		static Delegate cb_auth;
#pragma warning disable 0169
		static Delegate GetAuthHandler ()
		{
			if (cb_auth == null)
				cb_auth = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Auth);
			return cb_auth;
		}

		/// <summary>
		/// Forwards Java's no-argument auth call to the subclass's Auth() implementation.
		/// </summary>
		static void n_Auth (IntPtr jnienv, IntPtr native__this)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Auth ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='auth' and count(parameter)=0]"
		[Register ("auth", "()V", "GetAuthHandler")]
		protected abstract void Auth ();


		/// <summary>
		/// The one-argument auth is virtual rather than abstract, so unlike Auth() it has both a
		/// callback path and a C#-to-Java wrapper.
		/// </summary>
		static Delegate cb_auth_Lcom_androidquery_callback_AbstractAjaxCallback_;
#pragma warning disable 0169
		static Delegate GetAuth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler ()
		{
			if (cb_auth_Lcom_androidquery_callback_AbstractAjaxCallback_ == null)
				cb_auth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Auth_Lcom_androidquery_callback_AbstractAjaxCallback_);
			return cb_auth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		}

		/// <summary>
		/// Wraps the callback handle without taking ownership and passes it to the C# Auth
		/// overload.
		/// </summary>
		static void n_Auth_Lcom_androidquery_callback_AbstractAjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Androidquery.Callback.AbstractAjaxCallback p0 = global::Java.Lang.Object.GetObject<Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Auth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the method ID for auth with its one callback argument.
		/// </summary>
		static IntPtr id_auth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='auth' and count(parameter)=1 and parameter[1][@type='com.androidquery.callback.AbstractAjaxCallback']]"
		[Register ("auth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)V", "GetAuth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler")]
		public virtual void Auth (Com.Androidquery.Callback.AbstractAjaxCallback p0)
		{
			if (id_auth_Lcom_androidquery_callback_AbstractAjaxCallback_ == IntPtr.Zero)
				id_auth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNIEnv.GetMethodID (class_ref, "auth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)V");
			// Dispatches virtually or non-virtually according to the same ThresholdType test as
			// the other wrappers.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_auth_Lcom_androidquery_callback_AbstractAjaxCallback_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_auth_Lcom_androidquery_callback_AbstractAjaxCallback_, new JValue (p0));
		}

		/// <summary>
		/// The delegate here returns bool, which matches the Java "()Z" return that JNI carries
		/// back to the caller.
		/// </summary>
		static Delegate cb_authenticated;
#pragma warning disable 0169
		static Delegate GetAuthenticatedHandler ()
		{
			if (cb_authenticated == null)
				cb_authenticated = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Authenticated);
			return cb_authenticated;
		}

		/// <summary>
		/// The bool from the subclass's Authenticated is handed straight back to Java as the
		/// method's result.
		/// </summary>
		static bool n_Authenticated (IntPtr jnienv, IntPtr native__this)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Authenticated ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='authenticated' and count(parameter)=0]"
		[Register ("authenticated", "()Z", "GetAuthenticatedHandler")]
		public abstract bool Authenticated ();

		/// <summary>
		/// Delegate for Java calls to expired, which takes the callback and its AjaxStatus and
		/// returns a boolean.
		/// </summary>
		static Delegate cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
#pragma warning disable 0169
		static Delegate GetExpired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_Handler ()
		{
			if (cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ == null)
				cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_Expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_);
			return cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		}

		/// <summary>
		/// Wraps both arguments without taking ownership, asks the subclass's Expired, and returns
		/// its answer to Java.
		/// </summary>
		static bool n_Expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Androidquery.Callback.AbstractAjaxCallback p0 = global::Java.Lang.Object.GetObject<Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			Com.Androidquery.Callback.AjaxStatus p1 = global::Java.Lang.Object.GetObject<Com.Androidquery.Callback.AjaxStatus> (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Expired (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='expired' and count(parameter)=2 and parameter[1][@type='com.androidquery.callback.AbstractAjaxCallback'] and parameter[2][@type='com.androidquery.callback.AjaxStatus']]"
		[Register ("expired", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lcom/androidquery/callback/AjaxStatus;)Z", "GetExpired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_Handler")]
		public abstract bool Expired (Com.Androidquery.Callback.AbstractAjaxCallback p0, Com.Androidquery.Callback.AjaxStatus p1);


		/// <summary>
		/// The "I" in the signature is a Java int passed by value, which is why the delegate type
		/// has a plain int between the two handles.
		/// </summary>
		static Delegate cb_failure_Landroid_content_Context_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetFailure_Landroid_content_Context_ILjava_lang_String_Handler ()
		{
			if (cb_failure_Landroid_content_Context_ILjava_lang_String_ == null)
				cb_failure_Landroid_content_Context_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_Failure_Landroid_content_Context_ILjava_lang_String_);
			return cb_failure_Landroid_content_Context_ILjava_lang_String_;
		}

		/// <summary>
		/// The int argument needs no conversion. The Java string is copied into a C# string with
		/// GetString, and the Java caller keeps its reference.
		/// </summary>
		static void n_Failure_Landroid_content_Context_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Content.Context p0 = global::Java.Lang.Object.GetObject<Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.Failure (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the method ID for failure(Context, int, String).
		/// </summary>
		static IntPtr id_failure_Landroid_content_Context_ILjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='failure' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String']]"
		[Register ("failure", "(Landroid/content/Context;ILjava/lang/String;)V", "GetFailure_Landroid_content_Context_ILjava_lang_String_Handler")]
		protected virtual void Failure (Android.Content.Context p0, int p1, string p2)
		{
			// The method ID is resolved once, on the first call.
			if (id_failure_Landroid_content_Context_ILjava_lang_String_ == IntPtr.Zero)
				id_failure_Landroid_content_Context_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "failure", "(Landroid/content/Context;ILjava/lang/String;)V");
			// The C# string is copied into a new Java string whose local reference this method
			// owns until the delete below.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_failure_Landroid_content_Context_ILjava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_failure_Landroid_content_Context_ILjava_lang_String_, new JValue (p0), new JValue (p1), new JValue (native_p2));
			// Freeing the local reference right after the call keeps repeated calls from filling
			// the JNI local reference table.
			JNIEnv.DeleteLocalRef (native_p2);
		}

		/// <summary>
		/// Delegate for Java calls to getCacheUrl; this callback returns a Java string handle.
		/// </summary>
		static Delegate cb_getCacheUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetCacheUrl_Ljava_lang_String_Handler ()
		{
			if (cb_getCacheUrl_Ljava_lang_String_ == null)
				cb_getCacheUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetCacheUrl_Ljava_lang_String_);
			return cb_getCacheUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// The returned string is created as a new Java string, and that reference is passed back
		/// to the Java caller.
		/// </summary>
		static IntPtr n_GetCacheUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetCacheUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the method ID for getCacheUrl(String).
		/// </summary>
		static IntPtr id_getCacheUrl_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='getCacheUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getCacheUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetCacheUrl_Ljava_lang_String_Handler")]
		public virtual string GetCacheUrl (string p0)
		{
			if (id_getCacheUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_getCacheUrl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getCacheUrl", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument becomes a Java string local reference that must stay alive until the
			// call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			// GetString with TransferLocalRef takes ownership of the returned reference, releases
			// it after copying the text into a C# string, and gives back only the copy.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCacheUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getCacheUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// The argument reference is released only after the result has been read, since the
			// call needed it until then.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate for Java calls to getNetworkUrl; it has the same string-in, string-out shape as
		/// getCacheUrl.
		/// </summary>
		static Delegate cb_getNetworkUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetNetworkUrl_Ljava_lang_String_Handler ()
		{
			if (cb_getNetworkUrl_Ljava_lang_String_ == null)
				cb_getNetworkUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetNetworkUrl_Ljava_lang_String_);
			return cb_getNetworkUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string, asks the C# GetNetworkUrl, and returns the result as a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetNetworkUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetNetworkUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the method ID for getNetworkUrl(String); it is separate from getCacheUrl's
		/// because the method name differs.
		/// </summary>
		static IntPtr id_getNetworkUrl_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='getNetworkUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getNetworkUrl", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetNetworkUrl_Ljava_lang_String_Handler")]
		public virtual string GetNetworkUrl (string p0)
		{
			// The same lookup-once rule applies here.
			if (id_getNetworkUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_getNetworkUrl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getNetworkUrl", "(Ljava/lang/String;)Ljava/lang/String;");
			// This local reference is owned here and deleted once the call has finished.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			// The returned reference is taken over and freed while it is converted, so only the
			// argument needs an explicit delete.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getNetworkUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getNetworkUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Reauth is abstract and returns a boolean, so only this Java-to-C# delegate exists for
		/// it.
		/// </summary>
		static Delegate cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;
#pragma warning disable 0169
		static Delegate GetReauth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler ()
		{
			if (cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ == null)
				cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Reauth_Lcom_androidquery_callback_AbstractAjaxCallback_);
			return cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		}

		/// <summary>
		/// Passes the wrapped callback to the subclass's Reauth and hands its bool result back to
		/// Java.
		/// </summary>
		static bool n_Reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Androidquery.Callback.AbstractAjaxCallback p0 = global::Java.Lang.Object.GetObject<Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Reauth (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='reauth' and count(parameter)=1 and parameter[1][@type='com.androidquery.callback.AbstractAjaxCallback']]"
		[Register ("reauth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Z", "GetReauth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler")]
		public abstract bool Reauth (Com.Androidquery.Callback.AbstractAjaxCallback p0);


		/// <summary>
		/// Delegate for Java calls to the protected success method, which receives an Android
		/// Context.
		/// </summary>
		static Delegate cb_success_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetSuccess_Landroid_content_Context_Handler ()
		{
			if (cb_success_Landroid_content_Context_ == null)
				cb_success_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Success_Landroid_content_Context_);
			return cb_success_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps the Context without taking ownership and passes it to Success, which a subclass
		/// may override.
		/// </summary>
		static void n_Success_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Content.Context p0 = global::Java.Lang.Object.GetObject<Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Success (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the method ID for success(Context).
		/// </summary>
		static IntPtr id_success_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='success' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("success", "(Landroid/content/Context;)V", "GetSuccess_Landroid_content_Context_Handler")]
		protected virtual void Success (Android.Content.Context p0)
		{
			// Looked up once, then reused for all later calls.
			if (id_success_Landroid_content_Context_ == IntPtr.Zero)
				id_success_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "success", "(Landroid/content/Context;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_success_Landroid_content_Context_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_success_Landroid_content_Context_, new JValue (p0));
		}

		/// <summary>
		/// Delegate for Java calls to the no-argument unauth method.
		/// </summary>
		static Delegate cb_unauth;
#pragma warning disable 0169
		static Delegate GetUnauthHandler ()
		{
			if (cb_unauth == null)
				cb_unauth = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Unauth);
			return cb_unauth;
		}

		/// <summary>
		/// Finds the C# peer for the Java object and calls its virtual Unauth.
		/// </summary>
		static void n_Unauth (IntPtr jnienv, IntPtr native__this)
		{
			AccountHandle __this = global::Java.Lang.Object.GetObject<AccountHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Unauth ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the method ID for unauth().
		/// </summary>
		static IntPtr id_unauth;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='AccountHandle']/method[@name='unauth' and count(parameter)=0]"
		[Register ("unauth", "()V", "GetUnauthHandler")]
		public virtual void Unauth ()
		{
			// Unauth has no arguments, so there is nothing to marshal or free after the call,
			// unlike the string wrappers above.
			if (id_unauth == IntPtr.Zero)
				id_unauth = JNIEnv.GetMethodID (class_ref, "unauth", "()V");
			// Dispatches virtually when no C# subclass is involved, and otherwise pins the call to
			// the Java implementation.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_unauth);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_unauth);
		}

	}
}
