/*
 * Lets managed code call methods on a Java object known only as AccountHandle. Each override looks
 * up its Java method ID on first use, caches it in a static field and then calls through Handle.
 * Every call is virtual, so the override in the Java object's real class runs. IDs are looked up
 * on AccountHandle.class_ref, so one cached ID serves any subclass instance the invoker wraps.
 */
using System;
using Android.Runtime;

namespace Com.Androidquery.Auth
{
	[Register ("com/androidquery/auth/AccountHandle", DoNotGenerateAcw = true)]
	internal partial class AccountHandleInvoker : AccountHandle
	{
		/// <summary>
		/// Each ID stays zero until its method's first call. The check-then-assign has no lock, so
		/// two threads may both do the lookup, which only repeats the work.
		/// </summary>
		static IntPtr id_auth;
		static IntPtr id_authenticated;
		static IntPtr id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_;
		static IntPtr id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_;

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over that
		/// reference.
		/// </summary>
		public AccountHandleInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override Type ThresholdType {
			get { return typeof (AccountHandleInvoker); }
		}

		[Register ("auth", "()V", "GetAuthHandler")]
		protected override void Auth ()
		{
			if (id_auth == IntPtr.Zero)
				id_auth = JNIEnv.GetMethodID (AccountHandle.class_ref, "auth", "()V");
			// There is no non-virtual branch, so the call always reaches the Java object's own
			// override.
			JNIEnv.CallVoidMethod (Handle, id_auth);
		}

		[Register ("authenticated", "()Z", "GetAuthenticatedHandler")]
		public override bool Authenticated ()
		{
			if (id_authenticated == IntPtr.Zero)
				id_authenticated = JNIEnv.GetMethodID (AccountHandle.class_ref, "authenticated", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_authenticated);
		}

		[Register ("expired", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lcom/androidquery/callback/AjaxStatus;)Z", "GetExpired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_Handler")]
		public override bool Expired (Com.Androidquery.Callback.AbstractAjaxCallback p0, Com.Androidquery.Callback.AjaxStatus p1)
		{
			if (id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ == IntPtr.Zero)
				id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_ = JNIEnv.GetMethodID (AccountHandle.class_ref, "expired", "(Lcom/androidquery/callback/AbstractAjaxCallback;Lcom/androidquery/callback/AjaxStatus;)Z");
			// The slots must follow the JNI signature order: the callback first, then the status.
			JValue[] args = new JValue [2];
			args [0] = new JValue (p0);
			args [1] = new JValue (p1);
			bool result = JNIEnv.CallBooleanMethod (Handle, id_expired_Lcom_androidquery_callback_AbstractAjaxCallback_Lcom_androidquery_callback_AjaxStatus_, args);
			// Keeps both wrappers reachable until the Java call returns, so neither is finalized
			// while args still holds their references.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			return result;
		}

		[Register ("reauth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Z", "GetReauth_Lcom_androidquery_callback_AbstractAjaxCallback_Handler")]
		public override bool Reauth (Com.Androidquery.Callback.AbstractAjaxCallback p0)
		{
			if (id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ == IntPtr.Zero)
				id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNIEnv.GetMethodID (AccountHandle.class_ref, "reauth", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Z");
			// The single slot carries the callback, which is the signature's only argument.
			JValue[] args = new JValue [1];
			args [0] = new JValue (p0);
			bool result = JNIEnv.CallBooleanMethod (Handle, id_reauth_Lcom_androidquery_callback_AbstractAjaxCallback_, args);
			// Keeps p0 alive until the call returns.
			GC.KeepAlive (p0);
			return result;
		}
	}
}
