/*
 * Binds the Java class com/androidquery/service/MarketService and its nested Handler class so
 * managed code can call their Java methods through JNI, and so Java can call back into managed
 * overrides. Each Java method has three parts. A cached method ID and a public or protected
 * virtual wrapper carry calls from C# to Java. A static n_ function, reached through a lazily
 * created delegate, carries calls from Java back to the C# virtual. All caches are static, filled
 * on first use and then reused. class_ref must resolve before any method ID lookup, and a wrapper
 * needs a live Handle before any instance call.
 */
using System;
using Android.Runtime;

namespace Com.Androidquery.Service {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']"
	[global::Android.Runtime.Register ("com/androidquery/service/MarketService", DoNotGenerateAcw=true)]
	public class MarketService : global::Java.Lang.Object {
		/// <java-name>
		/// MAJOR
		/// </java-name>
		[global::Android.Runtime.Register ("MAJOR")]
		public const int Major = (int) 2;

		/// <java-name>
		/// MINOR
		/// </java-name>
		[global::Android.Runtime.Register ("MINOR")]
		public const int Minor = (int) 1;

		/// <java-name>
		/// REVISION
		/// </java-name>
		[global::Android.Runtime.Register ("REVISION")]
		public const int Revision = (int) 0;

		/// <summary>
		/// Holds the JNI class reference for MarketService once FindClass has resolved it; it stays
		/// zero until the first use of class_ref.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class lazily. Because the cache is passed by ref, only the first read
		/// does a lookup and later reads return the stored handle. The `new` modifier hides the
		/// base class member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The slash-separated name is the JNI form of the Java class name, and it must
				// match the name given in the Register attribute on the class.
				return global::Android.Runtime.JNIEnv.FindClass ("com/androidquery/service/MarketService", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the Java class whose own implementation is reached when a call must skip virtual
		/// dispatch. The wrappers below use it in their nonvirtual branch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The wrappers compare the runtime type against this value. Only an object whose type is
		/// exactly MarketService takes the plain virtual JNI call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MarketService); }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating a new one. The transfer
		/// argument decides whether this wrapper takes ownership of the given JNI reference.
		/// </summary>
		protected MarketService (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <summary>
		/// Cached JNI method ID of the Java constructor that takes an Activity; zero means it has
		/// not been looked up yet.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/constructor[@name='MarketService' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;)V", "")]
		public unsafe MarketService (global::Android.App.Activity p0)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle at zero. If Handle is already set by the time this runs,
			// this wrapper is already attached to a Java object, so no second Java instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java peer of its own type rather than a plain
			// MarketService, so creation goes through GetType() and the JNI signature instead of
			// the cached constructor ID.
			if (GetType () != typeof (MarketService)) {
				// StartCreateInstance allocates the Java object and returns a local reference.
				// TransferLocalRef makes this wrapper own that reference, which it turns into its
				// Handle.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;)V", new global::Android.Runtime.JValue (p0)),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance runs the Java constructor on the object that was just
				// allocated, passing the Activity under the same signature string that was used to
				// allocate it.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;)V", new global::Android.Runtime.JValue (p0));
				return;
			}

			// Looks up the constructor ID once and reuses it for every later construction of an
			// exact MarketService.
			if (id_ctor_Landroid_app_Activity_ == IntPtr.Zero)
				id_ctor_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;)V");
			// Same two-step creation as the subclass branch, but it targets class_ref and the
			// cached constructor ID directly.
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_, new global::Android.Runtime.JValue (p0)),
					global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Finishing must come after SetHandle, because it runs the constructor on the object
			// that Handle now refers to.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_, new JValue (p0));
			// Keeps the managed Activity wrapper reachable until the JNI calls that use its handle
			// have returned.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Caches the delegate that Java uses to reach the managed Callback. It is created at most
		/// once, and the Register attribute on Callback names the getter below.
		/// </summary>
		static Delegate cb_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the callback delegate, creating it on first request.
		/// JNINativeWrapper.CreateDelegate wraps n_Callback so Java can invoke it as a native
		/// method.
		/// </summary>
		static Delegate GetCallback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_Handler ()
		{
			// The Action has five IntPtr parameters because JNI passes the environment, the
			// receiver and the three arguments, and Callback returns void.
			if (cb_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ == null)
				cb_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_);
			return cb_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_;
		}

		/// <summary>
		/// Entry point from Java into managed code. It turns raw JNI handles into managed objects,
		/// then makes a virtual call so a managed override of Callback runs.
		/// </summary>
		static void n_Callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// DoNotTransfer means the wrapper does not take ownership of the receiver reference,
			// which is only borrowed for the length of this call.
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership of the JNI
			// reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Androidquery.Callback.AjaxStatus p2 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (native_p2, JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so a subclass override runs. An override that calls base
			// reaches Java through the nonvirtual branch of Callback, not this function again.
			__this.Callback (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI method ID for Java callback(String, JSONObject, AjaxStatus), looked up on
		/// first call.
		/// </summary>
		static IntPtr id_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='callback' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.androidquery.callback.AjaxStatus']]"
		[global::Android.Runtime.Register ("callback", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/androidquery/callback/AjaxStatus;)V", "GetCallback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_Handler")]
		protected virtual unsafe void Callback (string p0, global::Org.Json.JSONObject p1, global::Com.Androidquery.Callback.AjaxStatus p2)
		{
			// The JNI descriptor lists the three parameter types and a void return (V). It must
			// match the Java method exactly or the lookup fails.
			if (id_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "callback", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/androidquery/callback/AjaxStatus;)V");
			// Java needs a Java string, so this creates a JNI local reference that has to be
			// released after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// For an exact MarketService the call is dispatched virtually on the Java side. For a
			// managed subclass it is nonvirtual on ThresholdClass, so base.Callback from an
			// override reaches the Java implementation instead of looping back into the override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_, new JValue (native_p0), new JValue (p1), new JValue (p2));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_callback_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_, new JValue (native_p0), new JValue (p1), new JValue (p2));
			// Frees the temporary string reference after the call, so repeated calls do not build
			// up JNI local references.
			JNIEnv.DeleteLocalRef (native_p0);
			// p1 and p2 were passed by handle, so their managed wrappers are kept reachable until
			// the call has returned.
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
		}

		/// <summary>
		/// Cached delegate that routes a Java call of checkVersion() into the managed CheckVersion;
		/// null until first requested.
		/// </summary>
		static Delegate cb_checkVersion;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CheckVersion; builds the delegate once and returns
		/// the same instance afterwards.
		/// </summary>
		static Delegate GetCheckVersionHandler ()
		{
			if (cb_checkVersion == null)
				cb_checkVersion = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CheckVersion);
			return cb_checkVersion;
		}

		/// <summary>
		/// Only the environment and receiver are passed, because checkVersion takes no arguments.
		/// </summary>
		static void n_CheckVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The virtual call lets a managed override of CheckVersion handle the Java-side
			// invocation.
			__this.CheckVersion ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI method ID for checkVersion with the descriptor ()V, meaning no parameters and
		/// a void return.
		/// </summary>
		static IntPtr id_checkVersion;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='checkVersion' and count(parameter)=0]"
		[global::Android.Runtime.Register ("checkVersion", "()V", "GetCheckVersionHandler")]
		public virtual unsafe void CheckVersion ()
		{
			// The lookup uses class_ref, so the first call here also resolves the Java class if
			// nothing has done so yet.
			if (id_checkVersion == IntPtr.Zero)
				id_checkVersion = JNIEnv.GetMethodID (class_ref, "checkVersion", "()V");
			// Same dispatch choice as in Callback: virtual for the exact type, nonvirtual through
			// ThresholdClass for subclasses. No arguments need converting or releasing.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_checkVersion);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_checkVersion);
		}

		/// <summary>
		/// Cached delegate for Java expire(long); the J in its name is the JNI code for long.
		/// </summary>
		static Delegate cb_expire_J;
#pragma warning disable 0169
		static Delegate GetExpire_JHandler ()
		{
			if (cb_expire_J == null)
				cb_expire_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_Expire_J);
			return cb_expire_J;
		}

		/// <summary>
		/// Returns an IntPtr because Java expects an object reference back, and a MarketService
		/// wrapper cannot cross JNI directly.
		/// </summary>
		static IntPtr n_Expire_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a new local reference to the object that Expire
			// returned.
			return JNIEnv.ToLocalJniHandle (__this.Expire (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for expire. The descriptor (J)Lcom/androidquery/service/MarketService;
		/// takes a long and returns a MarketService, so calls can be chained.
		/// </summary>
		static IntPtr id_expire_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='expire' and count(parameter)=1 and parameter[1][@type='long']]"
		[global::Android.Runtime.Register ("expire", "(J)Lcom/androidquery/service/MarketService;", "GetExpire_JHandler")]
		public virtual unsafe global::Com.Androidquery.Service.MarketService Expire (long p0)
		{
			// Looked up once per process and shared by all instances.
			if (id_expire_J == IntPtr.Zero)
				id_expire_J = JNIEnv.GetMethodID (class_ref, "expire", "(J)Lcom/androidquery/service/MarketService;");
			// The returned local reference is wrapped with TransferLocalRef, so the managed result
			// owns it and no explicit DeleteLocalRef is needed here.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallObjectMethod  (Handle, id_expire_J, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_expire_J, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java force(boolean); Z is the JNI code for boolean.
		/// </summary>
		static Delegate cb_force_Z;
#pragma warning disable 0169
		static Delegate GetForce_ZHandler ()
		{
			if (cb_force_Z == null)
				cb_force_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_Force_Z);
			return cb_force_Z;
		}

		/// <summary>
		/// The boolean arrives as a managed bool, so it needs no conversion before the virtual
		/// call.
		/// </summary>
		static IntPtr n_Force_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Force (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for force, which takes a boolean and returns a MarketService.
		/// </summary>
		static IntPtr id_force_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='force' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("force", "(Z)Lcom/androidquery/service/MarketService;", "GetForce_ZHandler")]
		public virtual unsafe global::Com.Androidquery.Service.MarketService Force (bool p0)
		{
			// Resolved lazily on first call, like every other method ID in this class.
			if (id_force_Z == IntPtr.Zero)
				id_force_Z = JNIEnv.GetMethodID (class_ref, "force", "(Z)Lcom/androidquery/service/MarketService;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallObjectMethod  (Handle, id_force_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_force_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_level_I;
#pragma warning disable 0169
		static Delegate GetLevel_IHandler ()
		{
			if (cb_level_I == null)
				cb_level_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Level_I);
			return cb_level_I;
		}

		/// <summary>
		/// Passes the int straight through to the virtual Level, then converts the result to a
		/// local reference for Java.
		/// </summary>
		static IntPtr n_Level_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Level (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for level, which takes an int and returns a MarketService.
		/// </summary>
		static IntPtr id_level_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='level' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("level", "(I)Lcom/androidquery/service/MarketService;", "GetLevel_IHandler")]
		public virtual unsafe global::Com.Androidquery.Service.MarketService Level (int p0)
		{
			// A failed lookup would leave the field at zero, so the lookup would run again on the
			// next call.
			if (id_level_I == IntPtr.Zero)
				id_level_I = JNIEnv.GetMethodID (class_ref, "level", "(I)Lcom/androidquery/service/MarketService;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallObjectMethod  (Handle, id_level_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_level_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java locale(String).
		/// </summary>
		static Delegate cb_locale_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetLocale_Ljava_lang_String_Handler ()
		{
			if (cb_locale_Ljava_lang_String_ == null)
				cb_locale_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Locale_Ljava_lang_String_);
			return cb_locale_Ljava_lang_String_;
		}

		/// <summary>
		/// The string argument arrives as a JNI handle and has to be copied to a managed string
		/// before Locale can be called.
		/// </summary>
		static IntPtr n_Locale_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The result is converted to a local reference and stored in __ret, which is then
			// returned to Java.
			IntPtr __ret =  JNIEnv.ToLocalJniHandle (__this.Locale (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for locale, which takes a String and returns a MarketService.
		/// </summary>
		static IntPtr id_locale_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='locale' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("locale", "(Ljava/lang/String;)Lcom/androidquery/service/MarketService;", "GetLocale_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Androidquery.Service.MarketService Locale (string p0)
		{
			if (id_locale_Ljava_lang_String_ == IntPtr.Zero)
				id_locale_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "locale", "(Ljava/lang/String;)Lcom/androidquery/service/MarketService;");
			// A temporary Java string is created for the argument. It is released only after the
			// call, so the result is held in __ret rather than returned at once.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The result is held here so DeleteLocalRef can run before the method returns.
			global::Com.Androidquery.Service.MarketService __ret;
			if (GetType () == ThresholdType)
				__ret =  global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallObjectMethod  (Handle, id_locale_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret =  global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_locale_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Released after the call in both dispatch branches, because neither branch returns
			// early.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java progress(int).
		/// </summary>
		static Delegate cb_progress_I;
#pragma warning disable 0169
		static Delegate GetProgress_IHandler ()
		{
			if (cb_progress_I == null)
				cb_progress_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Progress_I);
			return cb_progress_I;
		}

		/// <summary>
		/// Same shape as n_Level_I: it passes the int through and converts the returned wrapper to
		/// a local reference.
		/// </summary>
		static IntPtr n_Progress_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Progress (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for progress, which takes an int and returns a MarketService.
		/// </summary>
		static IntPtr id_progress_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='progress' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("progress", "(I)Lcom/androidquery/service/MarketService;", "GetProgress_IHandler")]
		public virtual unsafe global::Com.Androidquery.Service.MarketService Progress (int p0)
		{
			if (id_progress_I == IntPtr.Zero)
				id_progress_I = JNIEnv.GetMethodID (class_ref, "progress", "(I)Lcom/androidquery/service/MarketService;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallObjectMethod  (Handle, id_progress_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_progress_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java rateUrl(String).
		/// </summary>
		static Delegate cb_rateUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRateUrl_Ljava_lang_String_Handler ()
		{
			if (cb_rateUrl_Ljava_lang_String_ == null)
				cb_rateUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RateUrl_Ljava_lang_String_);
			return cb_rateUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming JNI string, calls the virtual RateUrl, and returns its result to
		/// Java as a new local reference.
		/// </summary>
		static IntPtr n_RateUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret =  JNIEnv.ToLocalJniHandle (__this.RateUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for rateUrl, which takes a String and returns a MarketService.
		/// </summary>
		static IntPtr id_rateUrl_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='rateUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("rateUrl", "(Ljava/lang/String;)Lcom/androidquery/service/MarketService;", "GetRateUrl_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Androidquery.Service.MarketService RateUrl (string p0)
		{
			if (id_rateUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_rateUrl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "rateUrl", "(Ljava/lang/String;)Lcom/androidquery/service/MarketService;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Service.MarketService __ret;
			if (GetType () == ThresholdType)
				__ret =  global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallObjectMethod  (Handle, id_rateUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret =  global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_rateUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Deletes the temporary argument reference. The returned wrapper is not affected,
			// because it owns a separate reference.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java showUpdateDialog(JSONObject).
		/// </summary>
		static Delegate cb_showUpdateDialog_Lorg_json_JSONObject_;
#pragma warning disable 0169
		static Delegate GetShowUpdateDialog_Lorg_json_JSONObject_Handler ()
		{
			if (cb_showUpdateDialog_Lorg_json_JSONObject_ == null)
				cb_showUpdateDialog_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ShowUpdateDialog_Lorg_json_JSONObject_);
			return cb_showUpdateDialog_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Wraps the receiver and the JSONObject argument, then calls the protected virtual
		/// ShowUpdateDialog so a subclass can supply its own handling.
		/// </summary>
		static void n_ShowUpdateDialog_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The JSONObject wrapper borrows the caller's reference (DoNotTransfer) rather than
			// owning it.
			global::Org.Json.JSONObject p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ShowUpdateDialog (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for showUpdateDialog with a JSONObject parameter and a void return.
		/// </summary>
		static IntPtr id_showUpdateDialog_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='showUpdateDialog' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("showUpdateDialog", "(Lorg/json/JSONObject;)V", "GetShowUpdateDialog_Lorg_json_JSONObject_Handler")]
		protected virtual unsafe void ShowUpdateDialog (global::Org.Json.JSONObject p0)
		{
			if (id_showUpdateDialog_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_showUpdateDialog_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "showUpdateDialog", "(Lorg/json/JSONObject;)V");
			// The JSONObject is passed by its existing handle, so unlike the string-taking methods
			// no temporary reference is created or deleted.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_showUpdateDialog_Lorg_json_JSONObject_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_showUpdateDialog_Lorg_json_JSONObject_, new JValue (p0));
			// Keeps the JSONObject wrapper alive until Java has finished with its handle.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached delegate for Java updateUrl(String).
		/// </summary>
		static Delegate cb_updateUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUpdateUrl_Ljava_lang_String_Handler ()
		{
			if (cb_updateUrl_Ljava_lang_String_ == null)
				cb_updateUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateUrl_Ljava_lang_String_);
			return cb_updateUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the string, calls the virtual UpdateUrl, and returns the resulting
		/// MarketService to Java as a local reference.
		/// </summary>
		static IntPtr n_UpdateUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Service.MarketService __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret =  JNIEnv.ToLocalJniHandle (__this.UpdateUrl (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for updateUrl, which takes a String and returns a MarketService.
		/// </summary>
		static IntPtr id_updateUrl_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService']/method[@name='updateUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("updateUrl", "(Ljava/lang/String;)Lcom/androidquery/service/MarketService;", "GetUpdateUrl_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Androidquery.Service.MarketService UpdateUrl (string p0)
		{
			if (id_updateUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_updateUrl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "updateUrl", "(Ljava/lang/String;)Lcom/androidquery/service/MarketService;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Service.MarketService __ret;
			if (GetType () == ThresholdType)
				__ret =  global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallObjectMethod  (Handle, id_updateUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret =  global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_updateUrl_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Frees the argument reference once the Java call has produced __ret.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService.Handler']"
		[global::Android.Runtime.Register ("com/androidquery/service/MarketService$Handler", DoNotGenerateAcw=true)]
		public class Handler : global::Java.Lang.Object, global::Android.Content.IDialogInterfaceOnClickListener, global::Android.Text.Html.ITagHandler {
			/// <summary>
			/// JNI class reference for the nested Java class MarketService$Handler. It is kept
			/// separate from the outer class's cache, and the `new` modifier hides the outer member
			/// of the same name.
			/// </summary>
			internal static new IntPtr java_class_handle;
			/// <summary>
			/// The $ in the name is how JNI names a nested Java class; it must match the Register
			/// attribute on Handler.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return global::Android.Runtime.JNIEnv.FindClass ("com/androidquery/service/MarketService$Handler", ref java_class_handle);
				}
			}

			/// <summary>
			/// The nonvirtual branch of each Handler method targets the Handler class, not
			/// MarketService.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Only an object whose runtime type is exactly MarketService.Handler takes the virtual
			/// JNI call in the methods below.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (MarketService.Handler); }
			}

			/// <summary>
			/// This is the only constructor Handler has, so managed code obtains a Handler by
			/// wrapping a Java object that already exists rather than creating a new one.
			/// </summary>
			protected Handler (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached delegate for Java detailCb(String, String, AjaxStatus).
			/// </summary>
			static Delegate cb_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_;
#pragma warning disable 0169
			static Delegate GetDetailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_Handler ()
			{
				if (cb_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_ == null)
					cb_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_DetailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_);
				return cb_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_;
			}

			/// <summary>
			/// Both string arguments are copied to managed strings, and the AjaxStatus handle is
			/// wrapped, before the virtual DetailCb runs.
			/// </summary>
			static void n_DetailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
			{
				global::Com.Androidquery.Service.MarketService.Handler __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService.Handler> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				// The second string is converted the same way as the first, without taking
				// ownership of its JNI reference.
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Com.Androidquery.Callback.AjaxStatus p2 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (native_p2, JniHandleOwnership.DoNotTransfer);
				__this.DetailCb (p0, p1, p2);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for detailCb with two String parameters, an AjaxStatus and a void
			/// return.
			/// </summary>
			static IntPtr id_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService.Handler']/method[@name='detailCb' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.androidquery.callback.AjaxStatus']]"
			[global::Android.Runtime.Register ("detailCb", "(Ljava/lang/String;Ljava/lang/String;Lcom/androidquery/callback/AjaxStatus;)V", "GetDetailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_Handler")]
			public virtual unsafe void DetailCb (string p0, string p1, global::Com.Androidquery.Callback.AjaxStatus p2)
			{
				if (id_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
					id_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "detailCb", "(Ljava/lang/String;Ljava/lang/String;Lcom/androidquery/callback/AjaxStatus;)V");
				// Two temporary Java strings are created, one per string argument, and both are
				// deleted after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_, new JValue (native_p0), new JValue (native_p1), new JValue (p2));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_detailCb_Ljava_lang_String_Ljava_lang_String_Lcom_androidquery_callback_AjaxStatus_, new JValue (native_p0), new JValue (native_p1), new JValue (p2));
				// Deletes both argument references. Neither may be used after this point.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p2);
			}

			/// <summary>
			/// Cached delegate for Java handleTag, the Html.ITagHandler callback, taking a boolean,
			/// a String, an Editable and an XMLReader.
			/// </summary>
			static Delegate cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_;
#pragma warning disable 0169
			static Delegate GetHandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_Handler ()
			{
				if (cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ == null)
					cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, IntPtr, IntPtr>) n_HandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_);
				return cb_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_;
			}

			/// <summary>
			/// The bool arrives as a value; the tag string, the Editable and the XMLReader arrive
			/// as JNI handles that are converted below.
			/// </summary>
			static void n_HandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
			{
				global::Com.Androidquery.Service.MarketService.Handler __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService.Handler> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				// The Editable and the XMLReader are obtained as interface wrappers, borrowing the
				// caller's references.
				global::Android.Text.IEditable p2 = global::Java.Lang.Object.GetObject<global::Android.Text.IEditable> (native_p2, JniHandleOwnership.DoNotTransfer);
				global::Org.Xml.Sax.IXMLReader p3 = global::Java.Lang.Object.GetObject<global::Org.Xml.Sax.IXMLReader> (native_p3, JniHandleOwnership.DoNotTransfer);
				__this.HandleTag (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for handleTag. The descriptor starts with Z for the boolean
			/// parameter and ends with V for void.
			/// </summary>
			static IntPtr id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService.Handler']/method[@name='handleTag' and count(parameter)=4 and parameter[1][@type='boolean'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.text.Editable'] and parameter[4][@type='org.xml.sax.XMLReader']]"
			[global::Android.Runtime.Register ("handleTag", "(ZLjava/lang/String;Landroid/text/Editable;Lorg/xml/sax/XMLReader;)V", "GetHandleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_Handler")]
			public virtual unsafe void HandleTag (bool p0, string p1, global::Android.Text.IEditable p2, global::Org.Xml.Sax.IXMLReader p3)
			{
				if (id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ == IntPtr.Zero)
					id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_ = JNIEnv.GetMethodID (class_ref, "handleTag", "(ZLjava/lang/String;Landroid/text/Editable;Lorg/xml/sax/XMLReader;)V");
				// Only the String needs a temporary Java copy. The boolean goes by value, and the
				// Editable and XMLReader go by their existing handles.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				// Same dispatch rule as the outer class, but ThresholdClass here is the Handler
				// class.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_, new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_handleTag_ZLjava_lang_String_Landroid_text_Editable_Lorg_xml_sax_XMLReader_, new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3));
				// Frees the tag-name string and then keeps the two interface wrappers alive until
				// the call has finished.
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p2);
				GC.KeepAlive (p3);
			}

			/// <summary>
			/// Cached delegate for Java marketCb(String, JSONObject, AjaxStatus). It has the same
			/// parameter types as the outer Callback but is a separate Java method on Handler.
			/// </summary>
			static Delegate cb_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_;
#pragma warning disable 0169
			static Delegate GetMarketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_Handler ()
			{
				if (cb_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ == null)
					cb_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_MarketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_);
				return cb_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_;
			}

			/// <summary>
			/// Wraps the three arguments and the Handler receiver, then calls the virtual MarketCb.
			/// </summary>
			static void n_MarketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
			{
				global::Com.Androidquery.Service.MarketService.Handler __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService.Handler> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Com.Androidquery.Callback.AjaxStatus p2 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (native_p2, JniHandleOwnership.DoNotTransfer);
				__this.MarketCb (p0, p1, p2);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for marketCb on the Handler class. It is resolved against Handler's
			/// class_ref, not MarketService's.
			/// </summary>
			static IntPtr id_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService.Handler']/method[@name='marketCb' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='com.androidquery.callback.AjaxStatus']]"
			[global::Android.Runtime.Register ("marketCb", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/androidquery/callback/AjaxStatus;)V", "GetMarketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_Handler")]
			public virtual unsafe void MarketCb (string p0, global::Org.Json.JSONObject p1, global::Com.Androidquery.Callback.AjaxStatus p2)
			{
				if (id_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
					id_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "marketCb", "(Ljava/lang/String;Lorg/json/JSONObject;Lcom/androidquery/callback/AjaxStatus;)V");
				// The string argument needs a temporary Java copy; the JSONObject and AjaxStatus
				// are passed by handle.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_, new JValue (native_p0), new JValue (p1), new JValue (p2));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_marketCb_Ljava_lang_String_Lorg_json_JSONObject_Lcom_androidquery_callback_AjaxStatus_, new JValue (native_p0), new JValue (p1), new JValue (p2));
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}

			/// <summary>
			/// Cached delegate for Java onClick(DialogInterface, int), which implements
			/// IDialogInterfaceOnClickListener.
			/// </summary>
			static Delegate cb_onClick_Landroid_content_DialogInterface_I;
#pragma warning disable 0169
			static Delegate GetOnClick_Landroid_content_DialogInterface_IHandler ()
			{
				if (cb_onClick_Landroid_content_DialogInterface_I == null)
					cb_onClick_Landroid_content_DialogInterface_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnClick_Landroid_content_DialogInterface_I);
				return cb_onClick_Landroid_content_DialogInterface_I;
			}

			/// <summary>
			/// The dialog arrives as a handle and the int argument as a plain value.
			/// </summary>
			static void n_OnClick_Landroid_content_DialogInterface_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Com.Androidquery.Service.MarketService.Handler __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Service.MarketService.Handler> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				// Wraps the dialog as an IDialogInterface without taking ownership of the JNI
				// reference.
				global::Android.Content.IDialogInterface p0 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnClick (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for onClick with the descriptor
			/// (Landroid/content/DialogInterface;I)V.
			/// </summary>
			static IntPtr id_onClick_Landroid_content_DialogInterface_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery.service']/class[@name='MarketService.Handler']/method[@name='onClick' and count(parameter)=2 and parameter[1][@type='android.content.DialogInterface'] and parameter[2][@type='int']]"
			[global::Android.Runtime.Register ("onClick", "(Landroid/content/DialogInterface;I)V", "GetOnClick_Landroid_content_DialogInterface_IHandler")]
			public virtual unsafe void OnClick (global::Android.Content.IDialogInterface p0, int p1)
			{
				// The descriptor must match the Java interface method exactly, or GetMethodID will
				// not find it.
				if (id_onClick_Landroid_content_DialogInterface_I == IntPtr.Zero)
					id_onClick_Landroid_content_DialogInterface_I = JNIEnv.GetMethodID (class_ref, "onClick", "(Landroid/content/DialogInterface;I)V");
				// The dialog is passed by handle and the int by value, so nothing here needs a
				// temporary reference or a release.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onClick_Landroid_content_DialogInterface_I, new JValue (p0), new JValue (p1));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_onClick_Landroid_content_DialogInterface_I, new JValue (p0), new JValue (p1));
				// Keeps the dialog wrapper reachable until the Java call that uses its handle has
				// returned.
				GC.KeepAlive (p0);
			}

		}
	}
}
