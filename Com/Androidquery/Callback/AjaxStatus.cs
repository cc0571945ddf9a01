/*
 * Wraps a Java AjaxStatus object for C#: each instance holds a JNI handle to its Java peer, and
 * every property read and method call is forwarded through a JNI method ID cached in a static
 * field. Each Java method gets three pieces: an id_ field caching its method ID, a managed member
 * that calls into Java, and a cb_ delegate field with a Get…Handler and an n_ callback that let
 * Java reach a managed subclass override. Managed members compare the runtime type with
 * ThresholdType to choose virtual or nonvirtual JNI calls. Arguments become JNI local references
 * before each call and are released or copied back afterwards, and returned references are wrapped
 * with ownership passed to the wrapper.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Androidquery.Callback
{
	/// <summary>
	/// Binds this managed type to the named Java class. DoNotGenerateAcw stops the build from
	/// emitting a Java callable wrapper for the type itself, because the named Java class already
	/// exists and acts as the peer; managed subclasses still get their own wrappers.
	/// </summary>
	[global::Android.Runtime.Register ("com/androidquery/callback/AjaxStatus", DoNotGenerateAcw=true)]
	public class AjaxStatus : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference once it has been looked up; it stays IntPtr.Zero until
		/// class_ref is first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method ID lookup and nonvirtual call in this class goes through this property, so
		/// the class is resolved lazily on first use rather than at type load.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// Passes the cache field by ref so FindClass can store the reference it finds
				// there, and later reads reuse the stored handle instead of searching again.
				return JNIEnv.FindClass ("com/androidquery/callback/AjaxStatus", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// Gives the Java class whose implementation the nonvirtual call paths below invoke when
		/// this object is a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Every member compares GetType() with this value; only an instance whose runtime type is
		/// exactly AjaxStatus takes the plain virtual JNI call path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AjaxStatus); }
		}

		/// <summary>
		/// Used when an existing Java reference has to be surfaced as a managed object, for example
		/// by the GetObject calls in this class; transfer states whether the wrapper takes over the
		/// reference or only borrows it.
		/// </summary>
		protected AjaxStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Caches the method ID of the Java (int, String) constructor; it is filled only on the
		/// path where the runtime type is exactly AjaxStatus.
		/// </summary>
		static IntPtr id_ctor_ILjava_lang_String_;
		/// <summary>
		/// Register ties this constructor to the Java constructor signature (int, java.lang.String)
		/// returning void, so the Java side can be matched to it.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(ILjava/lang/String;)V", "")]
		public AjaxStatus (int p0, string p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle may already be set before this body runs, for example when the object is
			// being built around an existing Java instance; creating a second Java object would
			// then orphan that one, so the constructor returns at once.
			if (Handle != IntPtr.Zero)
				return;

			// The managed string becomes a JNI local reference here; both creation paths below
			// pass it to the Java constructor and then delete it, so each return point must keep
			// its DeleteLocalRef.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// A managed subclass has its own Java wrapper class, so the Java object must be
			// created from GetType() by signature rather than from class_ref; using class_ref
			// would create a plain AjaxStatus with no link to the subclass's overrides.
			if (GetType () != typeof (AjaxStatus)) {
				// Creation is split in two: StartCreateInstance allocates the Java object and
				// SetHandle records it with TransferLocalRef, so the wrapper owns the local
				// reference before the Java constructor body runs in FinishCreateInstance.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), 
							"(ILjava/lang/String;)V", 
							new JValue (p0), new JValue (native_p1)),
						JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same two arguments only after the handle is
				// set, so any callback into managed code during construction already finds this
				// wrapper.
				JNIEnv.FinishCreateInstance (Handle,
					"(ILjava/lang/String;)V", 
					new JValue (p0), new JValue (native_p1));
				// The Java constructor has finished with the string by now, so its local reference
				// can be released before returning.
				JNIEnv.DeleteLocalRef (native_p1);
				return;
			}

			// The constructor ID is looked up once and then reused; a zero value marks that no
			// lookup has happened yet.
			if (id_ctor_ILjava_lang_String_ == IntPtr.Zero)
				id_ctor_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(ILjava/lang/String;)V");
			// Same two-step creation as the subclass path, but against the fixed class reference
			// and cached constructor ID, which saves a lookup by signature on every construction.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_ILjava_lang_String_, new JValue (p0), new JValue (native_p1)),
					JniHandleOwnership.TransferLocalRef);
			// Runs the Java (int, String) constructor on the object allocated just above.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_ILjava_lang_String_, new JValue (p0), new JValue (native_p1));
			// Releases the string's local reference on this path too; without it each construction
			// would leave one local reference alive until the native frame returns.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Caches the method ID of the Java no-argument constructor, looked up only on the
		/// exact-type path.
		/// </summary>
		static IntPtr id_ctor;
		/// <summary>
		/// Register ties this constructor to the Java no-argument constructor.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public AjaxStatus ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns when a Java peer is already attached, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// As in the other constructor, a managed subclass must create an instance of its own
			// Java wrapper class, found through GetType(), or Java-side calls would never reach
			// its overrides.
			if (GetType () != typeof (AjaxStatus)) {
				// No arguments need conversion here, so there is no local reference to release
				// afterwards; SetHandle takes ownership of the new object's reference.
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Looked up once; later constructions reuse the stored ID.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Allocates the Java object from the cached class and constructor ID, then the next
			// line runs its constructor.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Caches the delegate that Java uses to call n_GetCode; built on first request by
		/// GetGetCodeHandler.
		/// </summary>
		static Delegate cb_getCode;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given in the Register attribute on Code and
		/// calls it when registering a Java override of getCode for a managed subclass; the
		/// delegate is built once and reused.
		/// </summary>
		static Delegate GetGetCodeHandler ()
		{
			if (cb_getCode == null)
				cb_getCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCode);
			return cb_getCode;
		}

		/// <summary>
		/// Entry point for Java calls to getCode on an object whose managed type overrides Code; it
		/// looks up the managed wrapper for the Java reference and returns the managed property's
		/// value.
		/// </summary>
		static int n_GetCode (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the calling Java frame; the wrapper
			// only borrows it and must not release it.
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Code;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getCode, looked up on the first read of Code.
		/// </summary>
		static IntPtr id_getCode;
		/// <summary>
		/// Reads the integer from the Java object. Being virtual, a subclass may override it, and
		/// Java calls then route to the override through n_GetCode.
		/// </summary>
		public virtual unsafe int Code {
			[Register ("getCode", "()I", "GetGetCodeHandler")]
			get {
				if (id_getCode == IntPtr.Zero)
					id_getCode = JNIEnv.GetMethodID (class_ref, "getCode", "()I");
				// Worked case: for a plain AjaxStatus, GetType() equals ThresholdType and
				// CallIntMethod dispatches virtually in Java. For a subclass whose override calls
				// base.Code, the virtual call would reach the subclass's Java override, which
				// calls back into managed code and loops, so the nonvirtual call fixes the target
				// to the AjaxStatus implementation in ThresholdClass.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getCode);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_getCode);
			}
		}

		/// <summary>
		/// Caches the delegate that lets Java call the managed Cookies getter.
		/// </summary>
		static Delegate cb_getCookies;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the Register attribute on Cookies and built on first request.
		/// </summary>
		static Delegate GetGetCookiesHandler ()
		{
			if (cb_getCookies == null)
				cb_getCookies = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCookies);
			return cb_getCookies;
		}

		/// <summary>
		/// Returns the managed Cookies list to Java as a new local reference; the Java caller then
		/// owns it.
		/// </summary>
		static IntPtr n_GetCookies (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed IList back to a java.util.List handle so the Java caller
			// receives a Java object and not a managed one.
			return JavaList<global::Org.Apache.Http.Cookies.ICookie>.ToLocalJniHandle (__this.Cookies);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getCookies, filled on first read.
		/// </summary>
		static IntPtr id_getCookies;
		/// <summary>
		/// Returns the Java list of cookies as a managed IList whose elements are ICookie wrappers.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Org.Apache.Http.Cookies.ICookie> Cookies {
			[Register ("getCookies", "()Ljava/util/List;", "GetGetCookiesHandler")]
			get {
				if (id_getCookies == IntPtr.Zero)
					id_getCookies = JNIEnv.GetMethodID (class_ref, "getCookies", "()Ljava/util/List;");
				// Same virtual or nonvirtual choice as Code; FromJniHandle with TransferLocalRef
				// wraps the returned list and takes over its local reference so it is released
				// with the wrapper.
				if (GetType () == ThresholdType)
					return JavaList<global::Org.Apache.Http.Cookies.ICookie>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getCookies), JniHandleOwnership.TransferLocalRef);
				else
					return JavaList<global::Org.Apache.Http.Cookies.ICookie>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getCookies), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getDone.
		/// </summary>
		static Delegate cb_getDone;
#pragma warning disable 0169
		/// <summary>
		/// Located through the Register attribute on Done; the delegate is created once.
		/// </summary>
		static Delegate GetGetDoneHandler ()
		{
			if (cb_getDone == null)
				cb_getDone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDone);
			return cb_getDone;
		}

		/// <summary>
		/// Returns the managed Done value when Java invokes getDone on an object with a managed
		/// override.
		/// </summary>
		static bool n_GetDone (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Done;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getDone.
		/// </summary>
		static IntPtr id_getDone;
		/// <summary>
		/// Exposed as protected, so from C# only subclasses can read it, while Java callers still
		/// reach overrides through the registered handler.
		/// </summary>
		protected virtual unsafe bool Done {
			[Register ("getDone", "()Z", "GetGetDoneHandler")]
			get {
				if (id_getDone == IntPtr.Zero)
					id_getDone = JNIEnv.GetMethodID (class_ref, "getDone", "()Z");
				// A Java boolean comes back as a C# bool; the dispatch choice is the same as in
				// Code.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getDone);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_getDone);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getDuration.
		/// </summary>
		static Delegate cb_getDuration;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Duration.
		/// </summary>
		static Delegate GetGetDurationHandler ()
		{
			if (cb_getDuration == null)
				cb_getDuration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetDuration);
			return cb_getDuration;
		}

		/// <summary>
		/// Hands the 64-bit managed Duration value back to Java.
		/// </summary>
		static long n_GetDuration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Duration;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getDuration.
		/// </summary>
		static IntPtr id_getDuration;
		/// <summary>
		/// The J in the signature is a Java long, which maps to a 64-bit C# long, so no narrowing
		/// happens.
		/// </summary>
		public virtual unsafe long Duration {
			[Register ("getDuration", "()J", "GetGetDurationHandler")]
			get {
				if (id_getDuration == IntPtr.Zero)
					id_getDuration = JNIEnv.GetMethodID (class_ref, "getDuration", "()J");
				// Picks CallLongMethod or its nonvirtual form by the same runtime type test as
				// Code.
				if (GetType () == ThresholdType)
					return JNIEnv.CallLongMethod  (Handle, id_getDuration);
				else
					return JNIEnv.CallNonvirtualLongMethod  (Handle, ThresholdClass, id_getDuration);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getError.
		/// </summary>
		static Delegate cb_getError;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Error.
		/// </summary>
		static Delegate GetGetErrorHandler ()
		{
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Returns the managed Error string to Java as a new Java string reference.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates the Java string for the return value; its local reference passes
			// to the Java caller, so it is not deleted here.
			return JNIEnv.NewString (__this.Error);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getError.
		/// </summary>
		static IntPtr id_getError;
		/// <summary>
		/// Reads the Java string and converts it to a managed string.
		/// </summary>
		public virtual unsafe string Error {
			[Register ("getError", "()Ljava/lang/String;", "GetGetErrorHandler")]
			get {
				if (id_getError == IntPtr.Zero)
					id_getError = JNIEnv.GetMethodID (class_ref, "getError", "()Ljava/lang/String;");
				// GetString with TransferLocalRef copies the characters into a managed string and
				// releases the returned local reference, so only the managed copy remains.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getError), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getError), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getFile.
		/// </summary>
		static Delegate cb_getFile;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on File.
		/// </summary>
		static Delegate GetGetFileHandler ()
		{
			if (cb_getFile == null)
				cb_getFile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFile);
			return cb_getFile;
		}

		/// <summary>
		/// Converts the managed File wrapper back into a local JNI reference for the Java caller.
		/// </summary>
		static IntPtr n_GetFile (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns a new local reference to the Java peer behind the managed
			// File object.
			return JNIEnv.ToLocalJniHandle (__this.File);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getFile.
		/// </summary>
		static IntPtr id_getFile;
		/// <summary>
		/// Protected, like Done; returns a managed wrapper around the java.io.File the Java object
		/// returns.
		/// </summary>
		protected virtual unsafe global::Java.IO.File File {
			[Register ("getFile", "()Ljava/io/File;", "GetGetFileHandler")]
			get {
				if (id_getFile == IntPtr.Zero)
					id_getFile = JNIEnv.GetMethodID (class_ref, "getFile", "()Ljava/io/File;");
				// GetObject wraps the returned reference as a Java.IO.File and, with
				// TransferLocalRef, takes over releasing it.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.IO.File> (JNIEnv.CallObjectMethod  (Handle, id_getFile), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.IO.File> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getFile), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getHeaders.
		/// </summary>
		static Delegate cb_getHeaders;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Headers.
		/// </summary>
		static Delegate GetGetHeadersHandler ()
		{
			if (cb_getHeaders == null)
				cb_getHeaders = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHeaders);
			return cb_getHeaders;
		}

		/// <summary>
		/// Converts the managed Headers list back into a java.util.List handle for Java.
		/// </summary>
		static IntPtr n_GetHeaders (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Produces a Java list reference from the managed IList of IHeader.
			return JavaList<global::Org.Apache.Http.IHeader>.ToLocalJniHandle (__this.Headers);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getHeaders.
		/// </summary>
		static IntPtr id_getHeaders;
		/// <summary>
		/// Wraps the Java list of headers as a managed IList of IHeader.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Org.Apache.Http.IHeader> Headers {
			[Register ("getHeaders", "()Ljava/util/List;", "GetGetHeadersHandler")]
			get {
				if (id_getHeaders == IntPtr.Zero)
					id_getHeaders = JNIEnv.GetMethodID (class_ref, "getHeaders", "()Ljava/util/List;");
				// Same conversion as Cookies: the list wrapper owns the returned local reference.
				if (GetType () == ThresholdType)
					return JavaList<global::Org.Apache.Http.IHeader>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getHeaders), JniHandleOwnership.TransferLocalRef);
				else
					return JavaList<global::Org.Apache.Http.IHeader>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getHeaders), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getInvalid.
		/// </summary>
		static Delegate cb_getInvalid;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Invalid.
		/// </summary>
		static Delegate GetGetInvalidHandler ()
		{
			if (cb_getInvalid == null)
				cb_getInvalid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetInvalid);
			return cb_getInvalid;
		}

		/// <summary>
		/// Returns the managed Invalid value to a Java caller.
		/// </summary>
		static bool n_GetInvalid (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Invalid;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getInvalid.
		/// </summary>
		static IntPtr id_getInvalid;
		/// <summary>
		/// Protected boolean getter; only subclasses can read it from C#.
		/// </summary>
		protected virtual unsafe bool Invalid {
			[Register ("getInvalid", "()Z", "GetGetInvalidHandler")]
			get {
				if (id_getInvalid == IntPtr.Zero)
					id_getInvalid = JNIEnv.GetMethodID (class_ref, "getInvalid", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getInvalid);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_getInvalid);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getMessage.
		/// </summary>
		static Delegate cb_getMessage;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Message.
		/// </summary>
		static Delegate GetGetMessageHandler ()
		{
			if (cb_getMessage == null)
				cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
			return cb_getMessage;
		}

		/// <summary>
		/// Returns the managed Message string to Java as a new Java string.
		/// </summary>
		static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The new string's local reference is handed to the Java caller, not deleted here.
			return JNIEnv.NewString (__this.Message);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getMessage.
		/// </summary>
		static IntPtr id_getMessage;
		/// <summary>
		/// Reads the Java string and returns it as a managed string.
		/// </summary>
		public virtual unsafe string Message {
			[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
			get {
				if (id_getMessage == IntPtr.Zero)
					id_getMessage = JNIEnv.GetMethodID (class_ref, "getMessage", "()Ljava/lang/String;");
				// GetString copies the result into managed memory and frees the returned local
				// reference.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMessage), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getMessage), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getReauth.
		/// </summary>
		static Delegate cb_getReauth;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Reauth.
		/// </summary>
		static Delegate GetGetReauthHandler ()
		{
			if (cb_getReauth == null)
				cb_getReauth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetReauth);
			return cb_getReauth;
		}

		/// <summary>
		/// Returns the managed Reauth value to Java.
		/// </summary>
		static bool n_GetReauth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Reauth;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getReauth.
		/// </summary>
		static IntPtr id_getReauth;
		/// <summary>
		/// Protected boolean getter; subclasses can read or override it.
		/// </summary>
		protected virtual unsafe bool Reauth {
			[Register ("getReauth", "()Z", "GetGetReauthHandler")]
			get {
				if (id_getReauth == IntPtr.Zero)
					id_getReauth = JNIEnv.GetMethodID (class_ref, "getReauth", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getReauth);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_getReauth);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getRedirect.
		/// </summary>
		static Delegate cb_getRedirect;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Redirect.
		/// </summary>
		static Delegate GetGetRedirectHandler ()
		{
			if (cb_getRedirect == null)
				cb_getRedirect = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRedirect);
			return cb_getRedirect;
		}

		/// <summary>
		/// Returns the managed Redirect string to Java.
		/// </summary>
		static IntPtr n_GetRedirect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The new Java string's local reference goes to the caller.
			return JNIEnv.NewString (__this.Redirect);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getRedirect.
		/// </summary>
		static IntPtr id_getRedirect;
		/// <summary>
		/// Reads the Java string and converts it to a managed string.
		/// </summary>
		public virtual unsafe string Redirect {
			[Register ("getRedirect", "()Ljava/lang/String;", "GetGetRedirectHandler")]
			get {
				if (id_getRedirect == IntPtr.Zero)
					id_getRedirect = JNIEnv.GetMethodID (class_ref, "getRedirect", "()Ljava/lang/String;");
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getRedirect), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getRedirect), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getRefresh.
		/// </summary>
		static Delegate cb_getRefresh;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Refresh.
		/// </summary>
		static Delegate GetGetRefreshHandler ()
		{
			if (cb_getRefresh == null)
				cb_getRefresh = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetRefresh);
			return cb_getRefresh;
		}

		/// <summary>
		/// Returns the managed Refresh value to Java.
		/// </summary>
		static bool n_GetRefresh (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Refresh;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getRefresh.
		/// </summary>
		static IntPtr id_getRefresh;
		/// <summary>
		/// Public boolean getter, unlike the protected Done, Invalid and Reauth.
		/// </summary>
		public virtual unsafe bool Refresh {
			[Register ("getRefresh", "()Z", "GetGetRefreshHandler")]
			get {
				if (id_getRefresh == IntPtr.Zero)
					id_getRefresh = JNIEnv.GetMethodID (class_ref, "getRefresh", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getRefresh);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_getRefresh);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getSource.
		/// </summary>
		static Delegate cb_getSource;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Source.
		/// </summary>
		static Delegate GetGetSourceHandler ()
		{
			if (cb_getSource == null)
				cb_getSource = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSource);
			return cb_getSource;
		}

		/// <summary>
		/// Returns the managed Source integer to Java.
		/// </summary>
		static int n_GetSource (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Source;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getSource.
		/// </summary>
		static IntPtr id_getSource;
		/// <summary>
		/// Returns the Java int unchanged as a C# int.
		/// </summary>
		public virtual unsafe int Source {
			[Register ("getSource", "()I", "GetGetSourceHandler")]
			get {
				if (id_getSource == IntPtr.Zero)
					id_getSource = JNIEnv.GetMethodID (class_ref, "getSource", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getSource);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, id_getSource);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getTime.
		/// </summary>
		static Delegate cb_getTime;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Time.
		/// </summary>
		static Delegate GetGetTimeHandler ()
		{
			if (cb_getTime == null)
				cb_getTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTime);
			return cb_getTime;
		}

		/// <summary>
		/// Converts the managed Date wrapper back into a Java reference for the caller.
		/// </summary>
		static IntPtr n_GetTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Time);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getTime.
		/// </summary>
		static IntPtr id_getTime;
		/// <summary>
		/// Returns the Java java.util.Date as a managed wrapper, not as a System.DateTime.
		/// </summary>
		public virtual unsafe global::Java.Util.Date Time {
			[Register ("getTime", "()Ljava/util/Date;", "GetGetTimeHandler")]
			get {
				if (id_getTime == IntPtr.Zero)
					id_getTime = JNIEnv.GetMethodID (class_ref, "getTime", "()Ljava/util/Date;");
				// GetObject with TransferLocalRef wraps the returned Date and takes over its local
				// reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (JNIEnv.CallObjectMethod  (Handle, id_getTime), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getTime), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to close.
		/// </summary>
		static Delegate cb_close;
#pragma warning disable 0169
		/// <summary>
		/// An Action delegate, since close returns nothing; found through the Register attribute on
		/// Close.
		/// </summary>
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Close);
			return cb_close;
		}

		/// <summary>
		/// Forwards a Java close call to the managed Close, so a subclass override runs.
		/// </summary>
		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Close ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java close.
		/// </summary>
		static IntPtr id_close;
		/// <summary>
		/// Maps to Java close with no arguments and a void result.
		/// </summary>
		[Register ("close", "()V", "GetCloseHandler")]
		public virtual unsafe void Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
			// Calls close virtually on a plain AjaxStatus, and nonvirtually on the ThresholdClass
			// implementation for a subclass so base calls do not loop.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_close);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_close);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to code(int).
		/// </summary>
		static Delegate cb_code_I;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeCode.
		/// </summary>
		static Delegate GetInvokeCode_IHandler ()
		{
			if (cb_code_I == null)
				cb_code_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_InvokeCode_I);
			return cb_code_I;
		}

		/// <summary>
		/// Passes the int straight through, calls the managed InvokeCode, and converts the returned
		/// wrapper to a local JNI reference.
		/// </summary>
		static IntPtr n_InvokeCode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InvokeCode (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java code(int).
		/// </summary>
		static IntPtr id_code_I;
		/// <summary>
		/// Named InvokeCode because a C# class cannot hold both a property and a method named Code;
		/// the Java name is still code.
		/// </summary>
		[Register ("code", "(I)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeCode_IHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeCode (int p0)
		{
			if (id_code_I == IntPtr.Zero)
				id_code_I = JNIEnv.GetMethodID (class_ref, "code", "(I)Lcom/androidquery/callback/AjaxStatus;");
			// The int travels in a JValue; the returned AjaxStatus reference is wrapped with
			// ownership transferred.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_code_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_code_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to context(HttpContext).
		/// </summary>
		static Delegate cb_context_Lorg_apache_http_protocol_HttpContext_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Context.
		/// </summary>
		static Delegate GetContext_Lorg_apache_http_protocol_HttpContext_Handler ()
		{
			if (cb_context_Lorg_apache_http_protocol_HttpContext_ == null)
				cb_context_Lorg_apache_http_protocol_HttpContext_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Context_Lorg_apache_http_protocol_HttpContext_);
			return cb_context_Lorg_apache_http_protocol_HttpContext_;
		}

		/// <summary>
		/// Wraps both Java references with DoNotTransfer, since the Java frame still owns them,
		/// then calls the managed Context.
		/// </summary>
		static IntPtr n_Context_Lorg_apache_http_protocol_HttpContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The context argument becomes a managed IHttpContext wrapper that borrows the
			// caller's reference.
			global::Org.Apache.Http.Protocol.IHttpContext p0 = global::Java.Lang.Object.GetObject<global::Org.Apache.Http.Protocol.IHttpContext> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Returns the managed result to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Context (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java context(HttpContext).
		/// </summary>
		static IntPtr id_context_Lorg_apache_http_protocol_HttpContext_;
		/// <summary>
		/// Protected; passes an Apache HttpContext to Java and returns the AjaxStatus the Java
		/// method returns.
		/// </summary>
		[Register ("context", "(Lorg/apache/http/protocol/HttpContext;)Lcom/androidquery/callback/AjaxStatus;", "GetContext_Lorg_apache_http_protocol_HttpContext_Handler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus Context (global::Org.Apache.Http.Protocol.IHttpContext p0)
		{
			if (id_context_Lorg_apache_http_protocol_HttpContext_ == IntPtr.Zero)
				id_context_Lorg_apache_http_protocol_HttpContext_ = JNIEnv.GetMethodID (class_ref, "context", "(Lorg/apache/http/protocol/HttpContext;)Lcom/androidquery/callback/AjaxStatus;");
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			// The IHttpContext is packed into a JValue by its handle, so no separate local
			// reference is created or freed.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_context_Lorg_apache_http_protocol_HttpContext_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_context_Lorg_apache_http_protocol_HttpContext_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			// Keeps p0 reachable until the JNI call has returned; otherwise the wrapper could be
			// collected and its handle released while Java is still using it.
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to data(byte[]).
		/// </summary>
		static Delegate cb_data_arrayB;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Data.
		/// </summary>
		static Delegate GetData_arrayBHandler ()
		{
			if (cb_data_arrayB == null)
				cb_data_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Data_arrayB);
			return cb_data_arrayB;
		}

		/// <summary>
		/// Copies the Java byte array into a new managed array, calls the managed Data, then writes
		/// the array back so Java sees any changes the override made.
		/// </summary>
		static IntPtr n_Data_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray with DoNotTransfer copies the elements but leaves the Java array reference
			// with its owner.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Data (p0));
			// A null Java array gives a null managed array, and then there is nothing to copy
			// back.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java data(byte[]).
		/// </summary>
		static IntPtr id_data_arrayB;
		/// <summary>
		/// Protected; sends a managed byte array to Java and returns an AjaxStatus.
		/// </summary>
		[Register ("data", "([B)Lcom/androidquery/callback/AjaxStatus;", "GetData_arrayBHandler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus Data (byte[] p0)
		{
			if (id_data_arrayB == IntPtr.Zero)
				id_data_arrayB = JNIEnv.GetMethodID (class_ref, "data", "([B)Lcom/androidquery/callback/AjaxStatus;");
			// NewArray copies the managed bytes into a new Java array; example: a 3-byte array
			// becomes a Java byte[3] holding the same values.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_data_arrayB, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_data_arrayB, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// After the call the Java array is copied back into p0, so edits Java made to the
			// elements show up in the caller's managed array; the local reference is then freed.
			// When p0 is null there is no array to copy or delete.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			// Keeps the managed array alive until the copy-back above is complete.
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to done().
		/// </summary>
		static Delegate cb_done;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeDone.
		/// </summary>
		static Delegate GetInvokeDoneHandler ()
		{
			if (cb_done == null)
				cb_done = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_InvokeDone);
			return cb_done;
		}

		/// <summary>
		/// Calls the managed InvokeDone and returns its result as a local JNI reference.
		/// </summary>
		static IntPtr n_InvokeDone (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InvokeDone ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java done().
		/// </summary>
		static IntPtr id_done;
		/// <summary>
		/// Called InvokeDone because the name Done is already taken by the boolean property; the
		/// Java method is done().
		/// </summary>
		[Register ("done", "()Lcom/androidquery/callback/AjaxStatus;", "GetInvokeDoneHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeDone ()
		{
			if (id_done == IntPtr.Zero)
				id_done = JNIEnv.GetMethodID (class_ref, "done", "()Lcom/androidquery/callback/AjaxStatus;");
			// Wraps the AjaxStatus returned by Java and takes over its local reference.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_done), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_done), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to error(String).
		/// </summary>
		static Delegate cb_error_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeError.
		/// </summary>
		static Delegate GetInvokeError_Ljava_lang_String_Handler ()
		{
			if (cb_error_Ljava_lang_String_ == null)
				cb_error_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeError_Ljava_lang_String_);
			return cb_error_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string into a managed string, calls InvokeError, and returns the result
		/// to Java.
		/// </summary>
		static IntPtr n_InvokeError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the argument's reference with the Java caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeError (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java error(String).
		/// </summary>
		static IntPtr id_error_Ljava_lang_String_;
		/// <summary>
		/// Protected; the name InvokeError avoids clashing with the Error property.
		/// </summary>
		[Register ("error", "(Ljava/lang/String;)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeError_Ljava_lang_String_Handler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeError (string p0)
		{
			if (id_error_Ljava_lang_String_ == IntPtr.Zero)
				id_error_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "error", "(Ljava/lang/String;)Lcom/androidquery/callback/AjaxStatus;");
			// The string argument becomes a local reference that is deleted after the call
			// returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_error_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_error_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Releases the argument string; the result was already wrapped, so it does not depend
			// on this reference.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to expired(long).
		/// </summary>
		static Delegate cb_expired_J;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Expired.
		/// </summary>
		static Delegate GetExpired_JHandler ()
		{
			if (cb_expired_J == null)
				cb_expired_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, bool>) n_Expired_J);
			return cb_expired_J;
		}

		/// <summary>
		/// Passes the 64-bit argument to the managed Expired and returns its boolean.
		/// </summary>
		static bool n_Expired_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Expired (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java expired(long).
		/// </summary>
		static IntPtr id_expired_J;
		/// <summary>
		/// Passes a 64-bit value to Java and returns the Java boolean result.
		/// </summary>
		[Register ("expired", "(J)Z", "GetExpired_JHandler")]
		public virtual unsafe bool Expired (long p0)
		{
			if (id_expired_J == IntPtr.Zero)
				id_expired_J = JNIEnv.GetMethodID (class_ref, "expired", "(J)Z");
			// The long travels in a JValue with no conversion; the dispatch choice is the same as
			// the other members.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_expired_J, new JValue (p0));
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, id_expired_J, new JValue (p0));
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to file(File).
		/// </summary>
		static Delegate cb_file_Ljava_io_File_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeFile.
		/// </summary>
		static Delegate GetInvokeFile_Ljava_io_File_Handler ()
		{
			if (cb_file_Ljava_io_File_ == null)
				cb_file_Ljava_io_File_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeFile_Ljava_io_File_);
			return cb_file_Ljava_io_File_;
		}

		/// <summary>
		/// Wraps the File argument without taking ownership, calls InvokeFile, and returns the
		/// result reference.
		/// </summary>
		static IntPtr n_InvokeFile_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.File p0 = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeFile (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java file(File).
		/// </summary>
		static IntPtr id_file_Ljava_io_File_;
		/// <summary>
		/// Protected; InvokeFile avoids clashing with the File property.
		/// </summary>
		[Register ("file", "(Ljava/io/File;)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeFile_Ljava_io_File_Handler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeFile (global::Java.IO.File p0)
		{
			if (id_file_Ljava_io_File_ == IntPtr.Zero)
				id_file_Ljava_io_File_ = JNIEnv.GetMethodID (class_ref, "file", "(Ljava/io/File;)Lcom/androidquery/callback/AjaxStatus;");
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			// The File is passed by its handle inside the JValue.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_file_Ljava_io_File_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_file_Ljava_io_File_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			// Keeps the File wrapper alive through the JNI call, so its handle stays valid.
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getData().
		/// </summary>
		static Delegate cb_getData;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on GetData.
		/// </summary>
		static Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetData);
			return cb_getData;
		}

		/// <summary>
		/// Copies the managed byte array returned by GetData into a new Java array for the caller.
		/// </summary>
		static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray creates the Java copy; later changes to the managed array do not reach it.
			return JNIEnv.NewArray (__this.GetData ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getData().
		/// </summary>
		static IntPtr id_getData;
		/// <summary>
		/// Kept as a method rather than a property; returns the bytes as a managed array.
		/// </summary>
		[Register ("getData", "()[B", "GetGetDataHandler")]
		protected virtual unsafe byte[] GetData ()
		{
			if (id_getData == IntPtr.Zero)
				id_getData = JNIEnv.GetMethodID (class_ref, "getData", "()[B");
			// GetArray copies the Java bytes into a new managed array and, with TransferLocalRef,
			// frees the Java reference, so the caller gets a detached copy.
			if (GetType () == ThresholdType)
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getData), JniHandleOwnership.TransferLocalRef, typeof (byte));
			else
				return (byte[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getData), JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to getHeader(String).
		/// </summary>
		static Delegate cb_getHeader_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on GetHeader.
		/// </summary>
		static Delegate GetGetHeader_Ljava_lang_String_Handler ()
		{
			if (cb_getHeader_Ljava_lang_String_ == null)
				cb_getHeader_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetHeader_Ljava_lang_String_);
			return cb_getHeader_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the name argument to a managed string, calls GetHeader, and returns the result
		/// as a new Java string.
		/// </summary>
		static IntPtr n_GetHeader_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The returned string's local reference passes to the Java caller.
			IntPtr __ret = JNIEnv.NewString (__this.GetHeader (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java getHeader(String).
		/// </summary>
		static IntPtr id_getHeader_Ljava_lang_String_;
		/// <summary>
		/// Sends a string to Java and returns the string Java gives back.
		/// </summary>
		[Register ("getHeader", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetHeader_Ljava_lang_String_Handler")]
		public virtual unsafe string GetHeader (string p0)
		{
			if (id_getHeader_Ljava_lang_String_ == IntPtr.Zero)
				id_getHeader_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getHeader", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument becomes a local reference, released once the call has returned and the
			// result has been copied.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getHeader_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getHeader_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Frees the argument string after the result has been converted to managed form.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to headers(Header[]).
		/// </summary>
		static Delegate cb_headers_arrayLorg_apache_http_Header_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeHeaders.
		/// </summary>
		static Delegate GetInvokeHeaders_arrayLorg_apache_http_Header_Handler ()
		{
			if (cb_headers_arrayLorg_apache_http_Header_ == null)
				cb_headers_arrayLorg_apache_http_Header_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeHeaders_arrayLorg_apache_http_Header_);
			return cb_headers_arrayLorg_apache_http_Header_;
		}

		/// <summary>
		/// Copies the Java Header array into a managed IHeader array, calls InvokeHeaders, and
		/// writes the array back so Java sees replaced elements.
		/// </summary>
		static IntPtr n_InvokeHeaders_arrayLorg_apache_http_Header_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each element is wrapped as an IHeader; DoNotTransfer leaves the array reference with
			// the Java caller.
			global::Org.Apache.Http.IHeader[] p0 = (global::Org.Apache.Http.IHeader[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Org.Apache.Http.IHeader));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeHeaders (p0));
			// Copy-back is skipped when the Java side passed null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java headers(Header[]).
		/// </summary>
		static IntPtr id_headers_arrayLorg_apache_http_Header_;
		/// <summary>
		/// Protected; InvokeHeaders avoids clashing with the Headers property.
		/// </summary>
		[Register ("headers", "([Lorg/apache/http/Header;)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeHeaders_arrayLorg_apache_http_Header_Handler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeHeaders (global::Org.Apache.Http.IHeader[] p0)
		{
			if (id_headers_arrayLorg_apache_http_Header_ == IntPtr.Zero)
				id_headers_arrayLorg_apache_http_Header_ = JNIEnv.GetMethodID (class_ref, "headers", "([Lorg/apache/http/Header;)Lcom/androidquery/callback/AjaxStatus;");
			// NewArray builds a Java Header array holding the peers of the managed elements.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_headers_arrayLorg_apache_http_Header_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_headers_arrayLorg_apache_http_Header_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Copies the Java array back into p0 so element changes made by Java reach the caller,
			// then frees the local reference; both steps are skipped for null.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			// Keeps the managed array, and with it its element wrappers, alive until Java and the
			// copy-back are done with them.
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to invalidate().
		/// </summary>
		static Delegate cb_invalidate;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Invalidate.
		/// </summary>
		static Delegate GetInvalidateHandler ()
		{
			if (cb_invalidate == null)
				cb_invalidate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Invalidate);
			return cb_invalidate;
		}

		/// <summary>
		/// Calls the managed Invalidate and returns its result as a local JNI reference.
		/// </summary>
		static IntPtr n_Invalidate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Invalidate ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java invalidate().
		/// </summary>
		static IntPtr id_invalidate;
		/// <summary>
		/// Public; takes no arguments and returns the AjaxStatus that Java returns.
		/// </summary>
		[Register ("invalidate", "()Lcom/androidquery/callback/AjaxStatus;", "GetInvalidateHandler")]
		public virtual unsafe global::Com.Androidquery.Callback.AjaxStatus Invalidate ()
		{
			if (id_invalidate == IntPtr.Zero)
				id_invalidate = JNIEnv.GetMethodID (class_ref, "invalidate", "()Lcom/androidquery/callback/AjaxStatus;");
			// Wraps the returned reference with ownership transferred.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_invalidate), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_invalidate), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to message(String).
		/// </summary>
		static Delegate cb_message_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeMessage.
		/// </summary>
		static Delegate GetInvokeMessage_Ljava_lang_String_Handler ()
		{
			if (cb_message_Ljava_lang_String_ == null)
				cb_message_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeMessage_Ljava_lang_String_);
			return cb_message_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string argument, calls InvokeMessage, and returns the result
		/// reference.
		/// </summary>
		static IntPtr n_InvokeMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeMessage (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java message(String).
		/// </summary>
		static IntPtr id_message_Ljava_lang_String_;
		/// <summary>
		/// Public, unlike the other string-taking calls; InvokeMessage avoids clashing with the
		/// Message property.
		/// </summary>
		[Register ("message", "(Ljava/lang/String;)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeMessage_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeMessage (string p0)
		{
			if (id_message_Ljava_lang_String_ == IntPtr.Zero)
				id_message_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "message", "(Ljava/lang/String;)Lcom/androidquery/callback/AjaxStatus;");
			// Local reference for the argument, deleted after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_message_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_message_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Releases the argument string once the result has been wrapped.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to reauth(boolean).
		/// </summary>
		static Delegate cb_reauth_Z;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeReauth.
		/// </summary>
		static Delegate GetInvokeReauth_ZHandler ()
		{
			if (cb_reauth_Z == null)
				cb_reauth_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_InvokeReauth_Z);
			return cb_reauth_Z;
		}

		/// <summary>
		/// The Java boolean arrives as a C# bool and is passed on to InvokeReauth.
		/// </summary>
		static IntPtr n_InvokeReauth_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InvokeReauth (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java reauth(boolean).
		/// </summary>
		static IntPtr id_reauth_Z;
		/// <summary>
		/// Protected; InvokeReauth avoids clashing with the Reauth property.
		/// </summary>
		[Register ("reauth", "(Z)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeReauth_ZHandler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeReauth (bool p0)
		{
			if (id_reauth_Z == IntPtr.Zero)
				id_reauth_Z = JNIEnv.GetMethodID (class_ref, "reauth", "(Z)Lcom/androidquery/callback/AjaxStatus;");
			// The bool is packed in a JValue; there is no reference to release.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_reauth_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_reauth_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to redirect(String).
		/// </summary>
		static Delegate cb_redirect_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeRedirect.
		/// </summary>
		static Delegate GetInvokeRedirect_Ljava_lang_String_Handler ()
		{
			if (cb_redirect_Ljava_lang_String_ == null)
				cb_redirect_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeRedirect_Ljava_lang_String_);
			return cb_redirect_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the argument, calls InvokeRedirect, and returns the result reference to Java.
		/// </summary>
		static IntPtr n_InvokeRedirect_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeRedirect (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java redirect(String).
		/// </summary>
		static IntPtr id_redirect_Ljava_lang_String_;
		/// <summary>
		/// Protected; InvokeRedirect avoids clashing with the Redirect property.
		/// </summary>
		[Register ("redirect", "(Ljava/lang/String;)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeRedirect_Ljava_lang_String_Handler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeRedirect (string p0)
		{
			if (id_redirect_Ljava_lang_String_ == IntPtr.Zero)
				id_redirect_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "redirect", "(Ljava/lang/String;)Lcom/androidquery/callback/AjaxStatus;");
			// Local reference for the argument, freed after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_redirect_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_redirect_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Releases the argument string before returning the wrapped result.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to refresh(boolean).
		/// </summary>
		static Delegate cb_refresh_Z;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeRefresh.
		/// </summary>
		static Delegate GetInvokeRefresh_ZHandler ()
		{
			if (cb_refresh_Z == null)
				cb_refresh_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_InvokeRefresh_Z);
			return cb_refresh_Z;
		}

		/// <summary>
		/// Passes the boolean to InvokeRefresh and returns its result as a local reference.
		/// </summary>
		static IntPtr n_InvokeRefresh_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InvokeRefresh (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java refresh(boolean).
		/// </summary>
		static IntPtr id_refresh_Z;
		/// <summary>
		/// Protected; InvokeRefresh avoids clashing with the public Refresh property.
		/// </summary>
		[Register ("refresh", "(Z)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeRefresh_ZHandler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeRefresh (bool p0)
		{
			if (id_refresh_Z == IntPtr.Zero)
				id_refresh_Z = JNIEnv.GetMethodID (class_ref, "refresh", "(Z)Lcom/androidquery/callback/AjaxStatus;");
			// Same dispatch choice as the other members; the bool needs no cleanup.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_refresh_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_refresh_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to reset().
		/// </summary>
		static Delegate cb_reset;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on Reset.
		/// </summary>
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Calls the managed Reset and returns its result to Java.
		/// </summary>
		static IntPtr n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Reset ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java reset().
		/// </summary>
		static IntPtr id_reset;
		/// <summary>
		/// Protected; takes no arguments and returns the AjaxStatus that Java returns.
		/// </summary>
		[Register ("reset", "()Lcom/androidquery/callback/AjaxStatus;", "GetResetHandler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()Lcom/androidquery/callback/AjaxStatus;");
			// Wraps the returned reference and takes over its release.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_reset), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_reset), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to source(int).
		/// </summary>
		static Delegate cb_source_I;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeSource.
		/// </summary>
		static Delegate GetInvokeSource_IHandler ()
		{
			if (cb_source_I == null)
				cb_source_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_InvokeSource_I);
			return cb_source_I;
		}

		/// <summary>
		/// Passes the int to InvokeSource and returns the result reference.
		/// </summary>
		static IntPtr n_InvokeSource_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InvokeSource (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java source(int).
		/// </summary>
		static IntPtr id_source_I;
		/// <summary>
		/// Protected; InvokeSource avoids clashing with the Source property.
		/// </summary>
		[Register ("source", "(I)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeSource_IHandler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeSource (int p0)
		{
			if (id_source_I == IntPtr.Zero)
				id_source_I = JNIEnv.GetMethodID (class_ref, "source", "(I)Lcom/androidquery/callback/AjaxStatus;");
			// The int goes in a JValue; nothing needs freeing afterwards.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_source_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_source_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for Java calls to time(Date).
		/// </summary>
		static Delegate cb_time_Ljava_util_Date_;
#pragma warning disable 0169
		/// <summary>
		/// Found by the handler name in the Register attribute on InvokeTime.
		/// </summary>
		static Delegate GetInvokeTime_Ljava_util_Date_Handler ()
		{
			if (cb_time_Ljava_util_Date_ == null)
				cb_time_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeTime_Ljava_util_Date_);
			return cb_time_Ljava_util_Date_;
		}

		/// <summary>
		/// Wraps the Date argument without taking ownership, calls InvokeTime, and returns the
		/// result reference.
		/// </summary>
		static IntPtr n_InvokeTime_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Callback.AjaxStatus __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Date p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeTime (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of Java time(Date).
		/// </summary>
		static IntPtr id_time_Ljava_util_Date_;
		/// <summary>
		/// Protected; InvokeTime avoids clashing with the Time property.
		/// </summary>
		[Register ("time", "(Ljava/util/Date;)Lcom/androidquery/callback/AjaxStatus;", "GetInvokeTime_Ljava_util_Date_Handler")]
		protected virtual unsafe global::Com.Androidquery.Callback.AjaxStatus InvokeTime (global::Java.Util.Date p0)
		{
			if (id_time_Ljava_util_Date_ == IntPtr.Zero)
				id_time_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "time", "(Ljava/util/Date;)Lcom/androidquery/callback/AjaxStatus;");
			global::Com.Androidquery.Callback.AjaxStatus __ret;
			// The Date is passed by its handle inside the JValue.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallObjectMethod  (Handle, id_time_Ljava_util_Date_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.AjaxStatus> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_time_Ljava_util_Date_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			// Keeps the Date wrapper alive until the JNI call returns, so its handle is not
			// released mid-call.
			GC.KeepAlive (p0);
			return __ret;
		}

		// ---------------------------------------------------------------------
		// Java Fields
		// ---------------------------------------------------------------------

		[Register ("AUTH_ERROR")]
		public const int AuthError = -102;
		/// <summary>
		/// Each Register names the Java static field that a constant mirrors. Because these are C#
		/// const values, callers compile the numbers into their own code, so a change on the Java
		/// side only takes effect once both are rebuilt.
		/// </summary>
		[Register ("DATASTORE")]
		public const int Datastore = 2;
		[Register ("DEVICE")]
		public const int Device = 5;
		[Register ("MEMORY")]
		public const int Memory = 4;
		[Register ("NETWORK")]
		public const int Network = 1;
		/// <summary>
		/// Negative, like AuthError and TransformError, while the other constants here are
		/// positive.
		/// </summary>
		[Register ("NETWORK_ERROR")]
		public const int NetworkError = -101;
		[Register ("TRANSFORM_ERROR")]
		public const int TransformError = -103;
	}
}
