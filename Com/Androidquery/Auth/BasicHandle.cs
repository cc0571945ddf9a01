/*
 * Binds the Java class com/androidquery/auth/BasicHandle to a managed type in both directions.
 * Calls from managed code go out through JNI, and each method caches its method ID on first use.
 * Calls from Java come back through the static n_ methods. Their delegates come from the
 * Get...Handler methods named in each Register attribute and are built once. Each outgoing call is
 * virtual when the object is exactly BasicHandle and non-virtual on ThresholdClass for managed
 * subclasses. The non-virtual path keeps a subclass's base call from looping back into its own
 * override through the n_ callback.
 */
using System;
using Android.Runtime;

namespace Com.Androidquery.Auth
{
	[Register ("com/androidquery/auth/BasicHandle", DoNotGenerateAcw = true)]
	public partial class BasicHandle : AccountHandle
	{
		/// <summary>
		/// Filled through the ref argument on the first class_ref access, then reused by later
		/// lookups.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// The cb_ fields hold delegates that are created once and kept alive, so JNI can keep
		/// calling them. The id_ fields hold method IDs, which are zero until first use.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_auth;
		static IntPtr id_auth;
		static Delegate cb_authenticated;
		static IntPtr id_authenticated;
		static Delegate cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		static IntPtr id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		static Delegate cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		static IntPtr id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/androidquery/auth/BasicHandle", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (BasicHandle); }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java instance instead of creating one.
		/// </summary>
		protected BasicHandle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public BasicHandle (string p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early if a handle already exists, so an existing Java peer is not replaced
			// by a second instance.
			if (Handle != IntPtr.Zero)
				return;

			const string signature = "(Ljava/lang/String;Ljava/lang/String;)V";
			// Both strings become JNI local references, and each branch deletes them once the
			// instance is finished.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);

			// A managed subclass has its own Java type, so the instance is created from GetType()
			// and the signature rather than from BasicHandle's cached constructor ID.
			if (GetType () != typeof (BasicHandle)) {
				// Allocation and construction are split so that Handle is set before the Java
				// constructor runs, which lets callbacks made during construction find this
				// wrapper.
				SetHandle (JNIEnv.StartCreateInstance (GetType (), signature, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, signature, new JValue (native_p0), new JValue (native_p1));
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				return;
			}

			if (id_ctor_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", signature);
			// For the exact type, the constructor ID is looked up once and reused on later
			// constructions.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate GetAuthHandler ()
		{
			if (cb_auth == null)
				cb_auth = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Auth);
			return cb_auth;
		}

		static void n_Auth (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed wrapper for the Java object without taking ownership of the
			// reference, then calls the virtual Auth so any managed override runs.
			BasicHandle self = Java.Lang.Object.GetObject<BasicHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			self.Auth ();
		}

		[Register ("auth", "()V", "GetAuthHandler")]
		protected override void Auth ()
		{
			if (id_auth == IntPtr.Zero)
				id_auth = JNIEnv.GetMethodID (class_ref, "auth", "()V");

			// Virtual when the runtime type is exactly BasicHandle. Otherwise a managed subclass's
			// base.Auth() would reach Java virtually and come straight back into the subclass
			// override, so the call goes non-virtually to BasicHandle's Java method.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_auth);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_auth);
		}

		static Delegate GetAuthenticatedHandler ()
		{
			if (cb_authenticated == null)
				cb_authenticated = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Authenticated);
			return cb_authenticated;
		}

		static bool n_Authenticated (IntPtr jnienv, IntPtr native__this)
		{
			BasicHandle self = Java.Lang.Object.GetObject<BasicHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return self.Authenticated ();
		}

		[Register ("authenticated", "()Z", "GetAuthenticatedHandler")]
		public override bool Authenticated ()
		{
			if (id_authenticated == IntPtr.Zero)
				id_authenticated = JNIEnv.GetMethodID (class_ref, "authenticated", "()Z");

			// Same dispatch rule as Auth: virtual for BasicHandle itself, non-virtual on
			// ThresholdClass for subclasses.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_authenticated);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_authenticated);
		}

		static Delegate GetExpired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_Handler ()
		{
			if (cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ == null)
				cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_Expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_);
			return cb_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		}

		static bool n_Expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			BasicHandle self = Java.Lang.Object.GetObject<BasicHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument references belong to the calling Java frame, so the wrappers are
			// obtained with DoNotTransfer and nothing is released here.
			Com.Androidquery.Callback.AbstractAjaxCallback callback = Java.Lang.Object.GetObject<Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			Com.Androidquery.Callback.AjaxStatus status = Java.Lang.Object.GetObject<Com.Androidquery.Callback.AjaxStatus> (native_p1, JniHandleOwnership.DoNotTransfer);
			return self.Expired (callback, status);
		}

		[Register ("expired", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lcom/androidquery/callback/AjaxStatus;)Z", "GetExpired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_Handler")]
		public override bool Expired (Com.Androidquery.Callback.AbstractAjaxCallback p0, Com.Androidquery.Callback.AjaxStatus p1)
		{
			if (id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (class_ref, "expired", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lcom/androidquery/callback/AjaxStatus;)Z");

			// Arguments are packed in signature order before the dispatch choice, so both call
			// paths see the same array.
			JValue[] args = new JValue [2];
			args [0] = new JValue (p0);
			args [1] = new JValue (p1);
			bool result;
			if (GetType () == ThresholdType)
				result = JNIEnv.CallBooleanMethod (Handle, id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_, args);
			else
				result = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_, args);
			// Keeps the callback and status wrappers alive until the Java call has returned.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			return result;
		}

		static Delegate GetReauth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler ()
		{
			if (cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ == null)
				cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Reauth_Lcom_androidquery_callback_AbstractAjaxCallback_);
			return cb_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;
		}

		static bool n_Reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			BasicHandle self = Java.Lang.Object.GetObject<BasicHandle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming callback reference without taking ownership, then calls the
			// virtual Reauth so a managed override can answer.
			Com.Androidquery.Callback.AbstractAjaxCallback callback = Java.Lang.Object.GetObject<Com.Androidquery.Callback.AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			return self.Reauth (callback);
		}

		[Register ("reauth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Z", "GetReauth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler")]
		public override bool Reauth (Com.Androidquery.Callback.AbstractAjaxCallback p0)
		{
			if (id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ == IntPtr.Zero)
				id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNIEnv.GetMethodID (class_ref, "reauth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Z");

			JValue[] args = new JValue [1];
			args [0] = new JValue (p0);
			bool result;
			// Same virtual-versus-non-virtual choice as the other overrides, based on whether this
			// object is exactly BasicHandle.
			if (GetType () == ThresholdType)
				result = JNIEnv.CallBooleanMethod (Handle, id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_, args);
			else
				result = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_, args);
			// Keeps p0 reachable until the Java call has finished with its reference.
			GC.KeepAlive (p0);
			return result;
		}
	}
}
