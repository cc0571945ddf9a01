/*
 * Exposes the Java class com/androidquery/auth/FacebookHandle to managed code through JNI, and
 * routes Java calls back into managed overrides. Each instance member resolves its JNI method ID
 * on first use and caches it in a static field. It then calls virtually when the runtime type is
 * exactly FacebookHandle, or non-virtually against the Java class when a managed subclass is in
 * play, so the Java implementation runs instead of re-entering the managed override. For
 * overridable members, a static Get…Handler supplies a cached delegate to an n_ method, named in
 * the Register attribute, which finds the managed peer for the Java `this` and invokes the managed
 * member. Temporary Java strings are deleted after each call, and GC.KeepAlive holds managed
 * arguments until the JNI call returns.
 */
using System;
using Android.Runtime;
using Com.Androidquery.Callback;
using Android.Content;
using Android.Webkit;
using Java.Lang;
using Android.Content.PM;
using Android.Views;

namespace Com.Androidquery.Auth
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']"
	[global::Android.Runtime.Register ("com/androidquery/auth/FacebookHandle", DoNotGenerateAcw=true)]
	public class FacebookHandle : global::Com.Androidquery.Auth.AccountHandle {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/field[@name='FB_APP_SIGNATURE']"
		[Register ("FB_APP_SIGNATURE")]
		public const string FbAppSignature = "30820268308201d102044a9c4610300d06092a864886f70d0101040500307a310b3009060355040613025553310b3009060355040813024341311230100603550407130950616c6f20416c746f31183016060355040a130f46616365626f6f6b204d6f62696c653111300f060355040b130846616365626f6f6b311d301b0603550403131446616365626f6f6b20436f72706f726174696f6e3020170d3039303833313231353231365a180f32303530303932353231353231365a307a310b3009060355040613025553310b3009060355040813024341311230100603550407130950616c6f20416c746f31183016060355040a130f46616365626f6f6b204d6f62696c653111300f060355040b130846616365626f6f6b311d301b0603550403131446616365626f6f6b20436f72706f726174696f6e30819f300d06092a864886f70d010101050003818d0030818902818100c207d51df8eb8c97d93ba0c8c1002c928fab00dc1b42fca5e66e99cc3023ed2d214d822bc59e8e35ddcf5f44c7ae8ade50d7e0c434f500e6c131f4a2834f987fc46406115de2018ebbb0d5a3c261bd97581ccfef76afc7135a6d59e8855ecd7eacc8f8737e794c60a761c536b72b11fac8e603f5da1a2d54aa103b8a13c0dbc10203010001300d06092a864886f70d0101040500038181005ee9be8bcbb250648d3b741290a82a1c9dc2e76a0af2f2228f1d9f9c4007529c446a70175c5a900d5141812866db46be6559e2141616483998211f4a673149fb2232a10d247663b26a9031e15f84bc1c74d141ff98a02d76f85b2c8ab2571b6469b232d8e768a7f7ca04f7abe4a775615916c07940656b58717457b42bd928a2";

		/// <summary>
		/// Global reference to the Java class, zero until class_ref is first read; FindClass fills
		/// it through the ref parameter and later reads reuse the stored value instead of looking
		/// the class up again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method-ID lookup and every non-virtual or static call in this class goes through
		/// this property, so it must be usable before any instance exists.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/auth/FacebookHandle", ref java_class_handle);
			}
		}

		/// <summary>
		/// The class used for non-virtual calls when a managed subclass invokes a base member, so
		/// the call lands on FacebookHandle's Java implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every member: equal means call virtually through the object;
		/// different means a managed subclass is calling, so call non-virtually against
		/// ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookHandle); }
		}

		/// <summary>
		/// Used when wrapping an existing Java object rather than creating one; transfer states
		/// whether this wrapper takes ownership of javaReference or leaves it with the caller.
		/// </summary>
		protected FacebookHandle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached JNI method ID for the four-argument Java constructor, resolved on the first
		/// exact-type construction and reused afterwards.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/constructor[@name='FacebookHandle' and count(parameter)=4 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register (".ctor", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe FacebookHandle (global::Android.App.Activity p0, string p1, string p2, string p3)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached to this wrapper, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// Each string becomes a Java local reference that must be deleted after construction;
			// both paths below delete all three.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			// A managed subclass needs a Java object of its own Java type, so this path builds it
			// from GetType() and the signature string rather than from the method ID cached for
			// FacebookHandle's class.
			if (GetType () != typeof (FacebookHandle)) {
				// StartCreateInstance allocates the Java object and SetHandle takes over its local
				// reference; FinishCreateInstance then runs the Java constructor, so the wrapper
				// already holds the handle while that constructor body executes.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3)),
						JniHandleOwnership.TransferLocalRef);
				// The same four arguments must be passed again here, since this step is where the
				// Java constructor actually receives them.
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3));
				// The string references are only needed for the constructor call and are released
				// here, before returning early past the exact-type path.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				return;
			}

			// Resolved lazily against class_ref; later constructions of the exact type reuse the
			// ID.
			if (id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			// Same two-step allocate-then-construct sequence as the subclass path, but using the
			// class reference and cached constructor ID.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3));
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			JNIEnv.DeleteLocalRef (native_p3);
			// Keeps the managed Activity wrapper reachable until the Java constructor has finished
			// using its reference.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached JNI method ID for the three-argument Java constructor, filled on first exact-type
		/// use.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/constructor[@name='FacebookHandle' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register (".ctor", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe FacebookHandle (global::Android.App.Activity p0, string p1, string p2)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once when a Java peer is already attached, so no duplicate Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// Two Java local string references, released on both construction paths below.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// A subclass takes the type-based path so the Java object created matches the
			// subclass's Java type, as in the four-argument constructor.
			if (GetType () != typeof (FacebookHandle)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1), new JValue (native_p2)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1), new JValue (native_p2));
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				return;
			}

			if (id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;)V");
			// Allocates the Java object, hands its local reference to this wrapper, then runs the
			// three-argument Java constructor.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (native_p1), new JValue (native_p2)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_Ljava_lang_String_, new JValue (p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			// Holds the Activity wrapper alive until the JNI constructor call completes.
			GC.KeepAlive (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate Java uses to reach a managed override of IsSSOAvailable, creating
		/// it on the first request and returning the same instance afterwards.
		/// </summary>
		static Delegate GetIsSSOAvailableHandler ()
		{
			if (cb_isSSOAvailable == null)
				cb_isSSOAvailable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSSOAvailable);
			return cb_isSSOAvailable;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peer for the Java object without taking
		/// ownership of its reference, then reads the managed property so an override in a subclass
		/// is honored.
		/// </summary>
		static bool n_IsSSOAvailable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSSOAvailable;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for isSSOAvailable, both filled lazily and
		/// shared by all instances.
		/// </summary>
		static Delegate cb_isSSOAvailable;
		static IntPtr id_isSSOAvailable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='isSSOAvailable' and count(parameter)=0]"
		public virtual bool IsSSOAvailable {
			// Binds this getter to the Java method isSSOAvailable, signature ()Z, with
			// GetIsSSOAvailableHandler as the route for Java callers into managed overrides.
			[Register ("isSSOAvailable", "()Z", "GetIsSSOAvailableHandler")]
			get {
				// The ID is looked up on class_ref once; every later read reuses it.
				if (id_isSSOAvailable == IntPtr.Zero)
					id_isSSOAvailable = JNIEnv.GetMethodID (class_ref, "isSSOAvailable", "()Z");
				// For example, on a managed subclass GetType() differs from ThresholdType, so the
				// non-virtual call runs the Java isSSOAvailable instead of dispatching back into
				// the subclass's override.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isSSOAvailable);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_isSSOAvailable);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate that lets Java call a managed override of Token.
		/// </summary>
		static Delegate GetGetTokenHandler ()
		{
			if (cb_getToken == null)
				cb_getToken = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetToken);
			return cb_getToken;
		}

		/// <summary>
		/// Reads the managed Token and returns it to Java as a new Java string reference.
		/// </summary>
		static IntPtr n_GetToken (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Token);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for the no-argument getToken.
		/// </summary>
		static Delegate cb_getToken;
		static IntPtr id_getToken;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='getToken' and count(parameter)=0]"
		public virtual string Token {
			// Binds this getter to the instance Java method getToken, signature
			// ()Ljava/lang/String;, distinct from the static getToken(Context) further down.
			[Register ("getToken", "()Ljava/lang/String;", "GetGetTokenHandler")]
			get {
				// Resolved once on class_ref and then reused.
				if (id_getToken == IntPtr.Zero)
					id_getToken = JNIEnv.GetMethodID (class_ref, "getToken", "()Ljava/lang/String;");
				// GetString converts the returned Java string and, because ownership is
				// TransferLocalRef, releases the local reference the call produced.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getToken), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getToken), JniHandleOwnership.TransferLocalRef);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of the
		/// one-argument AjaxProfile.
		/// </summary>
		static Delegate GetAjaxProfile_Lcom_androidquery_callback_AjaxCallback_Handler ()
		{
			if (cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_ == null)
				cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AjaxProfile_Lcom_androidquery_callback_AjaxCallback_);
			return cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_;
		}

		/// <summary>
		/// Wraps the Java `this` and the callback argument without taking ownership of either
		/// reference, then calls the managed overload.
		/// </summary>
		static void n_AjaxProfile_Lcom_androidquery_callback_AjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AjaxProfile (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for ajaxProfile(AjaxCallback).
		/// </summary>
		static Delegate cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_;
		static IntPtr id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='ajaxProfile' and count(parameter)=1 and parameter[1][@type='com.androidquery.callback.AjaxCallback']]"
		[Register ("ajaxProfile", "(Lcom/androidquery/callback/AjaxCallback;)V", "GetAjaxProfile_Lcom_androidquery_callback_AjaxCallback_Handler")]
		public virtual void AjaxProfile (global::Com.Androidquery.Callback.AjaxCallback p0)
		{
			// Resolved by name and full signature, which keeps it separate from the two-argument
			// overload's ID.
			if (id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_ == IntPtr.Zero)
				id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_ = JNIEnv.GetMethodID (class_ref, "ajaxProfile", "(Lcom/androidquery/callback/AjaxCallback;)V");
			// Chooses virtual or non-virtual dispatch the same way as every other instance member
			// here.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_, new JValue (p0));
			// Keeps the callback wrapper alive until Java has received the reference.
			GC.KeepAlive (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of the
		/// two-argument AjaxProfile.
		/// </summary>
		static Delegate GetAjaxProfile_Lcom_androidquery_callback_AjaxCallback_JHandler ()
		{
			if (cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J == null)
				cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long>) n_AjaxProfile_Lcom_androidquery_callback_AjaxCallback_J);
			return cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J;
		}

		/// <summary>
		/// The long arrives as a plain value, so only the Java `this` and the callback need
		/// wrapping.
		/// </summary>
		static void n_AjaxProfile_Lcom_androidquery_callback_AjaxCallback_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AjaxProfile (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for ajaxProfile(AjaxCallback, long); the J in
		/// the names is the JNI code for long.
		/// </summary>
		static Delegate cb_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J;
		static IntPtr id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='ajaxProfile' and count(parameter)=2 and parameter[1][@type='com.androidquery.callback.AjaxCallback'] and parameter[2][@type='long']]"
		[Register ("ajaxProfile", "(Lcom/androidquery/callback/AjaxCallback;J)V", "GetAjaxProfile_Lcom_androidquery_callback_AjaxCallback_JHandler")]
		public virtual void AjaxProfile (global::Com.Androidquery.Callback.AjaxCallback p0, long p1)
		{
			// The ...J)V signature selects the overload whose second parameter is a Java long.
			if (id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J == IntPtr.Zero)
				id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J = JNIEnv.GetMethodID (class_ref, "ajaxProfile", "(Lcom/androidquery/callback/AjaxCallback;J)V");
			// The long is passed straight through as a JValue; only the callback is a reference.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_ajaxProfile_Lcom_androidquery_callback_AjaxCallback_J, new JValue (p0), new JValue (p1));
			// Only the callback needs keeping alive; the long was copied into the JValue.
			GC.KeepAlive (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of Auth.
		/// </summary>
		static Delegate GetAuthHandler ()
		{
			if (cb_auth == null)
				cb_auth = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Auth);
			return cb_auth;
		}

		/// <summary>
		/// Finds the managed peer for the Java object and runs its Auth, reaching any subclass
		/// override.
		/// </summary>
		static void n_Auth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Auth ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for the no-argument auth.
		/// </summary>
		static Delegate cb_auth;
		static IntPtr id_auth;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='auth' and count(parameter)=0]"
		[Register ("auth", "()V", "GetAuthHandler")]
		protected override void Auth ()
		{
			// Looked up once; with no reference arguments, no KeepAlive is needed after the call.
			if (id_auth == IntPtr.Zero)
				id_auth = JNIEnv.GetMethodID (class_ref, "auth", "()V");
			// A managed subclass calling base.Auth reaches the Java implementation through the
			// non-virtual branch.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_auth);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_auth);
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of the
		/// no-argument Authenticated.
		/// </summary>
		static Delegate GetAuthenticatedHandler ()
		{
			if (cb_authenticated == null)
				cb_authenticated = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Authenticated);
			return cb_authenticated;
		}

		/// <summary>
		/// Returns the managed peer's Authenticated result to Java as a jboolean.
		/// </summary>
		static bool n_Authenticated (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Authenticated ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for authenticated()Z.
		/// </summary>
		static Delegate cb_authenticated;
		static IntPtr id_authenticated;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='authenticated' and count(parameter)=0]"
		[Register ("authenticated", "()Z", "GetAuthenticatedHandler")]
		public override bool Authenticated ()
		{
			// The ()Z signature keeps this ID separate from the authenticated(String) overload's
			// ID.
			if (id_authenticated == IntPtr.Zero)
				id_authenticated = JNIEnv.GetMethodID (class_ref, "authenticated", "()Z");
			// Returns the Java boolean through virtual or non-virtual dispatch, chosen by the
			// runtime type.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_authenticated);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_authenticated);
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of
		/// Authenticated(string).
		/// </summary>
		static Delegate GetAuthenticated_Ljava_lang_String_Handler ()
		{
			if (cb_authenticated_Ljava_lang_String_ == null)
				cb_authenticated_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Authenticated_Ljava_lang_String_);
			return cb_authenticated_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string to managed without releasing it, because Java still owns the
		/// argument reference, then calls the managed overload.
		/// </summary>
		static void n_Authenticated_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer here means the incoming string reference is left for Java to release.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Authenticated (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for authenticated(String)V.
		/// </summary>
		static Delegate cb_authenticated_Ljava_lang_String_;
		static IntPtr id_authenticated_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='authenticated' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("authenticated", "(Ljava/lang/String;)V", "GetAuthenticated_Ljava_lang_String_Handler")]
		protected virtual void Authenticated (string p0)
		{
			// Resolved by the (Ljava/lang/String;)V signature, separate from the boolean-returning
			// overload.
			if (id_authenticated_Ljava_lang_String_ == IntPtr.Zero)
				id_authenticated_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "authenticated", "(Ljava/lang/String;)V");
			// The managed string becomes a Java local reference, deleted once the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_authenticated_Ljava_lang_String_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_authenticated_Ljava_lang_String_, new JValue (native_p0));
			// Releases the temporary string reference; without it, repeated calls would build up
			// local references until the JNI frame ends.
			JNIEnv.DeleteLocalRef (native_p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of
		/// Expired.
		/// </summary>
		static Delegate GetExpired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_Handler ()
		{
			if (cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ == null)
				cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_Expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_);
			return cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		}

		/// <summary>
		/// Wraps the callback and the status without taking ownership, then returns the managed
		/// override's answer to Java.
		/// </summary>
		static bool n_Expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AbstractAjaxCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxStatus p1 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Expired (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for expired(AbstractAjaxCallback,
		/// AjaxStatus)Z.
		/// </summary>
		static Delegate cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		static IntPtr id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='expired' and count(parameter)=2 and parameter[1][@type='com.androidquery.callback.AbstractAjaxCallback'] and parameter[2][@type='com.androidquery.callback.AjaxStatus']]"
		[Register ("expired", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lcom/androidquery/callback/AjaxStatus;)Z", "GetExpired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_Handler")]
		public override bool Expired (global::Com.Androidquery.Callback.AbstractAjaxCallback p0, global::Com.Androidquery.Callback.AjaxStatus p1)
		{
			// Looked up once by name and full two-argument signature.
			if (id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "expired", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lcom/androidquery/callback/AjaxStatus;)Z");
			// The result is stored first so both wrappers can be kept alive before returning.
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_, new JValue (p0), new JValue (p1));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_, new JValue (p0), new JValue (p1));
			// Both argument wrappers stay reachable until the JNI call has finished with their
			// references.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// Cached JNI method ID for the static getToken(Context); as a static member it cannot be
		/// overridden, so it has no callback delegate and no dispatch choice.
		/// </summary>
		static IntPtr id_getToken_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='getToken' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getToken", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetToken (global::Android.Content.Context p0)
		{
			// GetStaticMethodID is required here because the Java method is static; the instance
			// lookup would not find it.
			if (id_getToken_Landroid_content_Context_ == IntPtr.Zero)
				id_getToken_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getToken", "(Landroid/content/Context;)Ljava/lang/String;");
			// Calls the static method on the class itself, then converts the returned Java string
			// and releases its local reference.
			string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getToken_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of
		/// Message.
		/// </summary>
		static Delegate GetMessage_Ljava_lang_String_Handler ()
		{
			if (cb_message_Ljava_lang_String_ == null)
				cb_message_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Message_Ljava_lang_String_);
			return cb_message_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs the managed Message and returns its FacebookHandle result to Java.
		/// </summary>
		static IntPtr n_Message_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the returned managed wrapper into a local reference Java can
			// use as the method's return value.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Message (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for message(String), which returns a
		/// FacebookHandle.
		/// </summary>
		static Delegate cb_message_Ljava_lang_String_;
		static IntPtr id_message_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='message' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("message", "(Ljava/lang/String;)Lcom/androidquery/auth/FacebookHandle;", "GetMessage_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Androidquery.Auth.FacebookHandle Message (string p0)
		{
			// Resolved once; the signature's return type is a FacebookHandle object.
			if (id_message_Ljava_lang_String_ == IntPtr.Zero)
				id_message_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "message", "(Ljava/lang/String;)Lcom/androidquery/auth/FacebookHandle;");
			// Temporary Java string for the argument, released after the call below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Auth.FacebookHandle __ret;
			// GetObject takes over the returned local reference and yields the managed wrapper for
			// the FacebookHandle the Java method returns.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (JNIEnv.CallObjectMethod  (Handle, id_message_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_message_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Deleted only after the call, since Java reads the string during it.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of
		/// OnActivityResult.
		/// </summary>
		static Delegate GetOnActivityResult_IILandroid_content_Intent_Handler ()
		{
			if (cb_onActivityResult_IILandroid_content_Intent_ == null)
				cb_onActivityResult_IILandroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, IntPtr>) n_OnActivityResult_IILandroid_content_Intent_);
			return cb_onActivityResult_IILandroid_content_Intent_;
		}

		/// <summary>
		/// The two ints arrive as values; only the Intent needs a managed wrapper before the
		/// managed method is called.
		/// </summary>
		static void n_OnActivityResult_IILandroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent p2 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnActivityResult (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for onActivityResult(int, int, Intent).
		/// </summary>
		static Delegate cb_onActivityResult_IILandroid_content_Intent_;
		static IntPtr id_onActivityResult_IILandroid_content_Intent_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='onActivityResult' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.content.Intent']]"
		[Register ("onActivityResult", "(IILandroid/content/Intent;)V", "GetOnActivityResult_IILandroid_content_Intent_Handler")]
		public virtual void OnActivityResult (int p0, int p1, global::Android.Content.Intent p2)
		{
			// Resolved by the (IILandroid/content/Intent;)V signature on first use.
			if (id_onActivityResult_IILandroid_content_Intent_ == IntPtr.Zero)
				id_onActivityResult_IILandroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "onActivityResult", "(IILandroid/content/Intent;)V");
			// The two ints are copied into JValues; the Intent is passed as a reference.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onActivityResult_IILandroid_content_Intent_, new JValue (p0), new JValue (p1), new JValue (p2));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_onActivityResult_IILandroid_content_Intent_, new JValue (p0), new JValue (p1), new JValue (p2));
			// Only the Intent is a managed reference, so it is the only argument kept alive.
			GC.KeepAlive (p2);
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of Reauth.
		/// </summary>
		static Delegate GetReauth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler ()
		{
			if (cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ == null)
				cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Reauth_Lcom_androidquery_callback_AbstractAjaxCallback_);
			return cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		}

		/// <summary>
		/// Wraps the callback without taking ownership and returns the managed override's boolean
		/// to Java.
		/// </summary>
		static bool n_Reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AbstractAjaxCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Reauth (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for reauth(AbstractAjaxCallback)Z.
		/// </summary>
		static Delegate cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		static IntPtr id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='reauth' and count(parameter)=1 and parameter[1][@type='com.androidquery.callback.AbstractAjaxCallback']]"
		[Register ("reauth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Z", "GetReauth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler")]
		public override bool Reauth (global::Com.Androidquery.Callback.AbstractAjaxCallback p0)
		{
			// Looked up once by name and signature.
			if (id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ == IntPtr.Zero)
				id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNIEnv.GetMethodID (class_ref, "reauth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Z");
			// Held in a local so the callback can be kept alive before returning.
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_, new JValue (p0));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_, new JValue (p0));
			// Keeps the callback wrapper reachable until the JNI call has returned.
			GC.KeepAlive (p0);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of
		/// SetLoadingMessage.
		/// </summary>
		static Delegate GetSetLoadingMessage_IHandler ()
		{
			if (cb_setLoadingMessage_I == null)
				cb_setLoadingMessage_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetLoadingMessage_I);
			return cb_setLoadingMessage_I;
		}

		/// <summary>
		/// Returns the managed result to Java as a new local reference.
		/// </summary>
		static IntPtr n_SetLoadingMessage_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetLoadingMessage (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for setLoadingMessage(int).
		/// </summary>
		static Delegate cb_setLoadingMessage_I;
		static IntPtr id_setLoadingMessage_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='setLoadingMessage' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setLoadingMessage", "(I)Lcom/androidquery/auth/FacebookHandle;", "GetSetLoadingMessage_IHandler")]
		public virtual unsafe global::Com.Androidquery.Auth.FacebookHandle SetLoadingMessage (int p0)
		{
			// Resolved once; the signature returns a FacebookHandle.
			if (id_setLoadingMessage_I == IntPtr.Zero)
				id_setLoadingMessage_I = JNIEnv.GetMethodID (class_ref, "setLoadingMessage", "(I)Lcom/androidquery/auth/FacebookHandle;");
			// The int is passed by value; GetObject takes over the returned reference and yields
			// its managed wrapper.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (JNIEnv.CallObjectMethod  (Handle, id_setLoadingMessage_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_setLoadingMessage_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for Java calls into a managed override of Sso.
		/// </summary>
		static Delegate GetSso_IHandler ()
		{
			if (cb_sso_I == null)
				cb_sso_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Sso_I);
			return cb_sso_I;
		}

		/// <summary>
		/// Runs the managed Sso and hands its FacebookHandle result back to Java as a local
		/// reference.
		/// </summary>
		static IntPtr n_Sso_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Auth.FacebookHandle __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Sso (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate and JNI method ID for sso(int).
		/// </summary>
		static Delegate cb_sso_I;
		static IntPtr id_sso_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle']/method[@name='sso' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("sso", "(I)Lcom/androidquery/auth/FacebookHandle;", "GetSso_IHandler")]
		public virtual unsafe global::Com.Androidquery.Auth.FacebookHandle Sso (int p0)
		{
			// Resolved once against the outer class's class_ref.
			if (id_sso_I == IntPtr.Zero)
				id_sso_I = JNIEnv.GetMethodID (class_ref, "sso", "(I)Lcom/androidquery/auth/FacebookHandle;");
			// Same dispatch choice as the other members; the returned local reference is handed to
			// GetObject for wrapping.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (JNIEnv.CallObjectMethod  (Handle, id_sso_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_sso_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery.auth']/class[@name='FacebookHandle.FbWebViewClient']"
		[global::Android.Runtime.Register ("com/androidquery/auth/FacebookHandle$FbWebViewClient", DoNotGenerateAcw=true)]
		public class FbWebViewClient : global::Android.Webkit.WebViewClient, global::Android.Content.IDialogInterfaceOnCancelListener {
			/// <summary>
			/// Declared new so this nested class keeps its own cached class reference, separate
			/// from any same-named static member in its hierarchy.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Resolves the nested Java class under its JNI name, in which a $ separates the outer
			/// and inner class names.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/androidquery/auth/FacebookHandle$FbWebViewClient", ref java_class_handle);
				}
			}

			/// <summary>
			/// The nested Java class, used for non-virtual calls from managed subclasses of
			/// FbWebViewClient.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Compared with GetType() in OnCancel to pick virtual or non-virtual dispatch.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (FacebookHandle.FbWebViewClient); }
			}

			/// <summary>
			/// Wraps an existing Java FbWebViewClient; transfer decides whether this wrapper owns
			/// javaReference.
			/// </summary>
			protected FbWebViewClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

#pragma warning disable 0169
			/// <summary>
			/// Lazily creates and caches the delegate that lets Java reach a managed override of
			/// OnCancel.
			/// </summary>
			static Delegate GetOnCancel_Landroid_content_DialogInterface_Handler ()
			{
				if (cb_onCancel_Landroid_content_DialogInterface_ == null)
					cb_onCancel_Landroid_content_DialogInterface_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCancel_Landroid_content_DialogInterface_);
				return cb_onCancel_Landroid_content_DialogInterface_;
			}

			/// <summary>
			/// Entry point from Java: wraps the client and the dialog without taking ownership,
			/// then calls the managed OnCancel.
			/// </summary>
			static void n_OnCancel_Landroid_content_DialogInterface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Androidquery.Auth.FacebookHandle.FbWebViewClient __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Auth.FacebookHandle.FbWebViewClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The dialog is wrapped through the IDialogInterface interface type, since the
				// argument is declared as that interface.
				global::Android.Content.IDialogInterface p0 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnCancel (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached callback delegate for onCancel, shared by all FbWebViewClient instances.
			/// </summary>
			static Delegate cb_onCancel_Landroid_content_DialogInterface_;
#pragma warning disable 0649
			/// <summary>
			/// JNI method ID for onCancel, filled on the first call below.
			/// </summary>
			static IntPtr id_onCancel_Landroid_content_DialogInterface_;
#pragma warning restore 0649
			/// <summary>
			/// Binds this method to the Java onCancel(DialogInterface) that the nested class
			/// implements as a cancel listener.
			/// </summary>
			[global::Android.Runtime.Register ("onCancel", "(Landroid/content/DialogInterface;)V", "GetOnCancel_Landroid_content_DialogInterface_Handler")]
			public virtual unsafe void OnCancel (global::Android.Content.IDialogInterface p0)
			{
				// Resolved against the nested class's own class_ref, not the outer class's.
				if (id_onCancel_Landroid_content_DialogInterface_ == IntPtr.Zero)
					id_onCancel_Landroid_content_DialogInterface_ = JNIEnv.GetMethodID (class_ref, "onCancel", "(Landroid/content/DialogInterface;)V");
				// A managed subclass reaches the Java onCancel through the non-virtual branch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onCancel_Landroid_content_DialogInterface_, new JValue (p0));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_onCancel_Landroid_content_DialogInterface_, new JValue (p0));
				// Keeps the dialog wrapper reachable until the JNI call is done with its
				// reference.
				GC.KeepAlive (p0);
			}

		}
	}
}
