/*
 * Connects the Java text, textChanged, textColor, textColorId, textSize, transformer, transparent,
 * typeface and visibility methods of com.androidquery.AbstractAQuery to managed code through JNI,
 * in both directions. Each public managed method resolves and caches its Java method ID on first
 * use, turns its arguments into JNI values, calls into Java, and wraps the returned local
 * reference as a Java.Lang.Object; per the JNI signatures, that object is the AbstractAQuery the
 * Java method returns for chaining. Each private static n_ method runs the other way: when Java
 * calls one of these methods on an object with a managed peer, it rebuilds managed values from raw
 * handles, calls the virtual managed method, and returns a new local reference. The Get...Handler
 * methods create and cache the delegates for the n_ methods. The Register attributes name those
 * getters so the runtime can find them.
 */
using System;
using Android.Runtime;

using Android.Graphics;
using Android.Text;
using Java.Lang;
using Com.Androidquery.Callback;

namespace Com.Androidquery {

	public abstract partial class AbstractAQuery {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='text' and count(parameter)=1 and parameter[1][@type='android.text.Spanned']]"
		[global::Android.Runtime.Register ("text", "(Landroid/text/Spanned;)Lcom/androidquery/AbstractAQuery;", "GetInvokeText_Landroid_text_Spanned_Handler")]
		public virtual unsafe global::Java.Lang.Object InvokeText (global::Android.Text.ISpanned p0)
		{
			// The method ID is looked up against class_ref only while the cached static is
			// IntPtr.Zero, so the JNI lookup runs on the first call and later calls reuse the ID.
			if (id_text_Landroid_text_Spanned_ == IntPtr.Zero)
				id_text_Landroid_text_Spanned_ = JNIEnv.GetMethodID (class_ref, "text", "(Landroid/text/Spanned;)Lcom/androidquery/AbstractAQuery;");
			global::Java.Lang.Object __result;
			// When the runtime type is exactly ThresholdType, a normal virtual JNI call is used.
			// For a managed subclass, CallNonvirtualObjectMethod against ThresholdClass runs that
			// Java class's own implementation, so a managed override that calls base does not come
			// back into itself through Java dispatch. TransferLocalRef hands the returned local
			// reference to the wrapper.
			if (GetType () == ThresholdType)
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_text_Landroid_text_Spanned_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_text_Landroid_text_Spanned_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			return __result;
		}

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for n_InvokeText_I only once and keeps it in cb_text_I, so every
		/// later request returns the same instance.
		/// </summary>
		private static Delegate GetInvokeText_IHandler ()
		{
			if (cb_text_I == null)
				cb_text_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_InvokeText_I);
			return cb_text_I;
		}

		private static IntPtr n_InvokeText_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// native__this is borrowed from the Java caller, so DoNotTransfer only finds or
			// creates the managed peer and leaves the JNI reference to Java.
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed override of InvokeText(int) runs; its result goes
			// back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.InvokeText (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='text' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("text", "(I)Lcom/androidquery/AbstractAQuery;", "GetInvokeText_IHandler")]
		public virtual unsafe global::Java.Lang.Object InvokeText (int p0)
		{
			if (id_text_I == IntPtr.Zero)
				id_text_I = JNIEnv.GetMethodID (class_ref, "text", "(I)Lcom/androidquery/AbstractAQuery;");
			// Uses the same ThresholdType check as the Spanned overload; the int is passed
			// directly as a JValue with no conversion or cleanup.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_text_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_text_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the (int, Object[]) overload in
		/// cb_text_IarrayLjava_lang_Object_, building it on the first request only.
		/// </summary>
		private static Delegate GetInvokeText_IarrayLjava_lang_Object_Handler ()
		{
			if (cb_text_IarrayLjava_lang_Object_ == null)
				cb_text_IarrayLjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_InvokeText_IarrayLjava_lang_Object_);
			return cb_text_IarrayLjava_lang_Object_;
		}

		private static IntPtr n_InvokeText_IarrayLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java array into a managed Java.Lang.Object[] so the managed override can
			// read and replace its elements.
			global::Java.Lang.Object[] p1 = (global::Java.Lang.Object[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Object));
			// Gets the return handle before any copy-back, so the result is fixed even if the
			// override changes p1.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeText (p0, p1));
			// Writes the managed array back into the Java array, so element changes made by the
			// override are visible to the Java caller. For example, if the override sets p1[1] to
			// a new object, slot 1 of native_p1 points to it afterwards.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='text' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.Object...']]"
		[global::Android.Runtime.Register ("text", "(I[Ljava/lang/Object;)Lcom/androidquery/AbstractAQuery;", "GetInvokeText_IarrayLjava_lang_Object_Handler")]
		public unsafe virtual global::Java.Lang.Object InvokeText (int p0, params global::Java.Lang.Object[] p1)
		{
			// Resolves the text(int, Object[]) method ID once; its JNI signature takes an int and
			// a Java Object array.
			if (id_text_IarrayLjava_lang_Object_ == IntPtr.Zero)
				id_text_IarrayLjava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "text", "(I[Ljava/lang/Object;)Lcom/androidquery/AbstractAQuery;");
			// Builds a Java array holding the params elements. With InvokeText(5, a, b), native_p1
			// is a two-element Object[] containing a and b.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			global::Java.Lang.Object __result;
			// Both branches pass the int directly and the array handle inside a JValue; the choice
			// between virtual and non-virtual dispatch follows the same ThresholdType rule as the
			// other overloads.
			if (GetType () == ThresholdType)
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_text_IarrayLjava_lang_Object_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			else
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_text_IarrayLjava_lang_Object_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			// Copy-back and release run only when a managed array was supplied; with a null p1
			// there is nothing to copy into.
			if (p1 != null) {
				// Copies the Java array's elements back into p1, so replacements made on the Java
				// side appear in the caller's managed array.
				JNIEnv.CopyArray (native_p1, p1);
				// Deletes the array's local reference only after the copy-back; deleting it first
				// would leave CopyArray with a dead handle.
				JNIEnv.DeleteLocalRef (native_p1);
			}
			return __result;
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for n_InvokeText_Ljava_lang_CharSequence_ in
		/// cb_text_Ljava_lang_CharSequence_, so repeated registrations share one instance.
		/// </summary>
		private static Delegate GetInvokeText_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_text_Ljava_lang_CharSequence_ == null)
				cb_text_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_InvokeText_Ljava_lang_CharSequence_);
			return cb_text_Ljava_lang_CharSequence_;
		}

		private static IntPtr n_InvokeText_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed CharSequence handle as ICharSequence without taking ownership,
			// because the reference belongs to the Java caller.
			global::Java.Lang.ICharSequence p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual CharSequence overload, so a managed override runs and its result
			// goes back as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeText (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='text' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[global::Android.Runtime.Register ("text", "(Ljava/lang/CharSequence;)Lcom/androidquery/AbstractAQuery;", "GetInvokeText_Ljava_lang_CharSequence_Handler")]
		public virtual unsafe global::Java.Lang.Object InvokeText (global::Java.Lang.ICharSequence p0)
		{
			// Caches the text(CharSequence) method ID; the string overload below also relies on
			// it, because it forwards here.
			if (id_text_Ljava_lang_CharSequence_ == IntPtr.Zero)
				id_text_Ljava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "text", "(Ljava/lang/CharSequence;)Lcom/androidquery/AbstractAQuery;");
			// Makes a local JNI reference for the CharSequence. This method owns that reference
			// and must release it after the call.
			IntPtr native_p0 = CharSequence.ToLocalJniHandle (p0);
			global::Java.Lang.Object __result;
			// Passes native_p0 rather than p0, because JNI needs the raw handle that was just
			// created.
			if (GetType () == ThresholdType)
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_text_Ljava_lang_CharSequence_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_text_Ljava_lang_CharSequence_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Releases the argument's local reference after the Java call returns. Without this,
			// each call would leave a local reference behind until the native frame ends.
			JNIEnv.DeleteLocalRef (native_p0);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='text' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		public global::Java.Lang.Object InvokeText (string p0)
		{
			// A managed string is wrapped in a Java.Lang.String only when it is non-null; a null
			// string stays null and is passed on as null.
			global::Java.Lang.String native_p0 = p0 == null ? null : new global::Java.Lang.String (p0);
			// The cast to ICharSequence routes the call through the CharSequence overload, which
			// does the JNI marshalling and virtual dispatch.
			global::Java.Lang.Object __result = InvokeText((global::Java.Lang.ICharSequence) native_p0);
			// Disposes the temporary Java string right after use, so its peer reference is not
			// held until garbage collection; it is skipped when nothing was created.
			if (native_p0 != null)
				native_p0.Dispose ();
			return __result;
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the (CharSequence, boolean) callback in
		/// cb_text_Ljava_lang_CharSequence_Z and builds it only on the first request.
		/// </summary>
		private static Delegate GetInvokeText_Ljava_lang_CharSequence_ZHandler ()
		{
			if (cb_text_Ljava_lang_CharSequence_Z == null)
				cb_text_Ljava_lang_CharSequence_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_InvokeText_Ljava_lang_CharSequence_Z);
			return cb_text_Ljava_lang_CharSequence_Z;
		}

		private static IntPtr n_InvokeText_Ljava_lang_CharSequence_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The text argument is borrowed with DoNotTransfer, while the boolean arrives as a
			// plain value that needs no conversion.
			global::Java.Lang.ICharSequence p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual two-argument overload so a managed override handles the
			// call from Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeText (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='text' and count(parameter)=2 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("text", "(Ljava/lang/CharSequence;Z)Lcom/androidquery/AbstractAQuery;", "GetInvokeText_Ljava_lang_CharSequence_ZHandler")]
		public virtual unsafe global::Java.Lang.Object InvokeText (global::Java.Lang.ICharSequence p0, bool p1)
		{
			// Caches the text(CharSequence, boolean) method ID after the first lookup.
			if (id_text_Ljava_lang_CharSequence_Z == IntPtr.Zero)
				id_text_Ljava_lang_CharSequence_Z = JNIEnv.GetMethodID (class_ref, "text", "(Ljava/lang/CharSequence;Z)Lcom/androidquery/AbstractAQuery;");
			// Creates a local reference for the text. The boolean p1 needs none and goes straight
			// into a JValue.
			IntPtr native_p0 = CharSequence.ToLocalJniHandle (p0);
			global::Java.Lang.Object __result;
			if (GetType () == ThresholdType)
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_text_Ljava_lang_CharSequence_Z, new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			else
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_text_Ljava_lang_CharSequence_Z, new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			// Releases the text's local reference once the Java call has returned, and before the
			// wrapped result is handed back.
			JNIEnv.DeleteLocalRef (native_p0);
			return __result;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='text' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		public global::Java.Lang.Object InvokeText (string p0, bool p1)
		{
			// Same wrapping as the single-argument string overload: a null string passes through
			// as null, and anything else becomes a temporary Java.Lang.String.
			global::Java.Lang.String native_p0 = p0 == null ? null : new global::Java.Lang.String (p0);
			// Forwards to the (ICharSequence, bool) overload, which does the marshalling and
			// dispatch; the flag is passed unchanged.
			global::Java.Lang.Object __result = InvokeText((global::Java.Lang.ICharSequence) native_p0, p1);
			// Disposes the temporary Java string only if one was created.
			if (native_p0 != null)
				native_p0.Dispose ();
			return __result;
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the textChanged callback in
		/// cb_textChanged_Ljava_lang_Object_Ljava_lang_String_.
		/// </summary>
		private static Delegate GetTextChanged_Ljava_lang_Object_Ljava_lang_String_Handler ()
		{
			if (cb_textChanged_Ljava_lang_Object_Ljava_lang_String_ == null)
				cb_textChanged_Ljava_lang_Object_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_TextChanged_Ljava_lang_Object_Ljava_lang_String_);
			return cb_textChanged_Ljava_lang_Object_Ljava_lang_String_;
		}

		private static IntPtr n_TextChanged_Ljava_lang_Object_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The first argument is kept as a general Java.Lang.Object, matching the Java
			// parameter type, and is borrowed rather than owned.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string handle into a managed string, leaving the caller's
			// reference alone.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual TextChanged with the converted values and returns its result as a
			// new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.TextChanged (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='textChanged' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("textChanged", "(Ljava/lang/Object;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;", "GetTextChanged_Ljava_lang_Object_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object TextChanged (global::Java.Lang.Object p0, string p1)
		{
			// Resolves the textChanged method ID on first use; its JNI signature takes an Object
			// and a String.
			if (id_textChanged_Ljava_lang_Object_Ljava_lang_String_ == IntPtr.Zero)
				id_textChanged_Ljava_lang_Object_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "textChanged", "(Ljava/lang/Object;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;");
			// Converts the managed string into a new Java string local reference, which this
			// method must delete.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			global::Java.Lang.Object __result;
			// p0 is already a Java.Lang.Object, so it goes into a JValue directly, without a
			// temporary reference; only the string needed conversion.
			if (GetType () == ThresholdType)
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_textChanged_Ljava_lang_Object_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			else
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_textChanged_Ljava_lang_Object_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			// Deletes only the string reference that this method created; p0's reference belongs
			// to the managed wrapper and is left alone.
			JNIEnv.DeleteLocalRef (native_p1);
			return __result;
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the textColor(int) callback delegate in cb_textColor_I, creating it once.
		/// </summary>
		private static Delegate GetTextColor_IHandler ()
		{
			if (cb_textColor_I == null)
				cb_textColor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_TextColor_I);
			return cb_textColor_I;
		}

		private static IntPtr n_TextColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Borrows the Java receiver without taking ownership; the int color argument arrives
			// as a plain value.
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TextColor (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='textColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("textColor", "(I)Lcom/androidquery/AbstractAQuery;", "GetTextColor_IHandler")]
		public virtual unsafe global::Java.Lang.Object TextColor (int p0)
		{
			// Resolves textColor(int) once. The int goes straight into a JValue, so this method
			// has no argument references to clean up.
			if (id_textColor_I == IntPtr.Zero)
				id_textColor_I = JNIEnv.GetMethodID (class_ref, "textColor", "(I)Lcom/androidquery/AbstractAQuery;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_textColor_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_textColor_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the textColorId(int) callback delegate in cb_textColorId_I, creating it once.
		/// </summary>
		private static Delegate GetTextColorId_IHandler ()
		{
			if (cb_textColorId_I == null)
				cb_textColorId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_TextColorId_I);
			return cb_textColorId_I;
		}

		private static IntPtr n_TextColorId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Finds or creates the managed peer for the receiver, then dispatches to the virtual
			// TextColorId.
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TextColorId (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='textColorId' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("textColorId", "(I)Lcom/androidquery/AbstractAQuery;", "GetTextColorId_IHandler")]
		public virtual unsafe global::Java.Lang.Object TextColorId (int p0)
		{
			// Resolves textColorId(int) once. Like TextColor, it passes a single int and returns
			// the wrapped Java result directly, with no temporary references.
			if (id_textColorId_I == IntPtr.Zero)
				id_textColorId_I = JNIEnv.GetMethodID (class_ref, "textColorId", "(I)Lcom/androidquery/AbstractAQuery;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_textColorId_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_textColorId_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the textSize(float) callback delegate in cb_textSize_F, creating it once.
		/// </summary>
		private static Delegate GetTextSize_FHandler ()
		{
			if (cb_textSize_F == null)
				cb_textSize_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_TextSize_F);
			return cb_textSize_F;
		}

		private static IntPtr n_TextSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			// Borrows the receiver; the float size is passed through unchanged to the managed
			// override.
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TextSize (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='textSize' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("textSize", "(F)Lcom/androidquery/AbstractAQuery;", "GetTextSize_FHandler")]
		public virtual unsafe global::Java.Lang.Object TextSize (float p0)
		{
			// Resolves textSize(float) once, matching the (F) JNI signature, and passes the float
			// in a JValue in either dispatch branch.
			if (id_textSize_F == IntPtr.Zero)
				id_textSize_F = JNIEnv.GetMethodID (class_ref, "textSize", "(F)Lcom/androidquery/AbstractAQuery;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_textSize_F, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_textSize_F, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the transformer callback delegate in
		/// cb_transformer_Lcom_androidquery_callback_Transformer_, creating it once.
		/// </summary>
		private static Delegate GetTransformer_Lcom_androidquery_callback_Transformer_Handler ()
		{
			if (cb_transformer_Lcom_androidquery_callback_Transformer_ == null)
				cb_transformer_Lcom_androidquery_callback_Transformer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Transformer_Lcom_androidquery_callback_Transformer_);
			return cb_transformer_Lcom_androidquery_callback_Transformer_;
		}

		private static IntPtr n_Transformer_Lcom_androidquery_callback_Transformer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java Transformer handle as the managed ITransformer interface, borrowing
			// the reference from the Java caller.
			global::Com.Androidquery.Callback.ITransformer p0 = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Callback.ITransformer> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual Transformer method and returns its result as a new local
			// reference for Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Transformer (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='transformer' and count(parameter)=1 and parameter[1][@type='com.androidquery.callback.Transformer']]"
		[global::Android.Runtime.Register ("transformer", "(Lcom/androidquery/callback/Transformer;)Lcom/androidquery/AbstractAQuery;", "GetTransformer_Lcom_androidquery_callback_Transformer_Handler")]
		public virtual unsafe global::Java.Lang.Object Transformer (global::Com.Androidquery.Callback.ITransformer p0)
		{
			// Resolves transformer(Transformer) once; the interface argument is passed as a
			// JValue, with no local reference made or released here.
			if (id_transformer_Lcom_androidquery_callback_Transformer_ == IntPtr.Zero)
				id_transformer_Lcom_androidquery_callback_Transformer_ = JNIEnv.GetMethodID (class_ref, "transformer", "(Lcom/androidquery/callback/Transformer;)Lcom/androidquery/AbstractAQuery;");
			global::Java.Lang.Object __result;
			if (GetType () == ThresholdType)
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_transformer_Lcom_androidquery_callback_Transformer_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_transformer_Lcom_androidquery_callback_Transformer_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			return __result;
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the transparent(boolean) callback delegate in cb_transparent_Z, creating it once.
		/// </summary>
		private static Delegate GetTransparent_ZHandler ()
		{
			if (cb_transparent_Z == null)
				cb_transparent_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_Transparent_Z);
			return cb_transparent_Z;
		}

		private static IntPtr n_Transparent_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Borrows the receiver and passes the boolean flag straight to the virtual managed
			// method.
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Transparent (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='transparent' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("transparent", "(Z)Lcom/androidquery/AbstractAQuery;", "GetTransparent_ZHandler")]
		public virtual unsafe global::Java.Lang.Object Transparent (bool p0)
		{
			// Resolves transparent(boolean) once; the flag is passed in a JValue and the Java
			// result is wrapped directly.
			if (id_transparent_Z == IntPtr.Zero)
				id_transparent_Z = JNIEnv.GetMethodID (class_ref, "transparent", "(Z)Lcom/androidquery/AbstractAQuery;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_transparent_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_transparent_Z, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the typeface callback delegate in cb_typeface_Landroid_graphics_Typeface_,
		/// creating it once.
		/// </summary>
		private static Delegate GetTypeface_Landroid_graphics_Typeface_Handler ()
		{
			if (cb_typeface_Landroid_graphics_Typeface_ == null)
				cb_typeface_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Typeface_Landroid_graphics_Typeface_);
			return cb_typeface_Landroid_graphics_Typeface_;
		}

		private static IntPtr n_Typeface_Landroid_graphics_Typeface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed Typeface handle as the managed Android.Graphics.Typeface, without
			// taking ownership of the reference.
			global::Android.Graphics.Typeface p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual Typeface method, so a managed override receives the
			// wrapped argument.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Typeface (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.androidquery']/class[@name='AbstractAQuery']/method[@name='typeface' and count(parameter)=1 and parameter[1][@type='android.graphics.Typeface']]"
		[global::Android.Runtime.Register ("typeface", "(Landroid/graphics/Typeface;)Lcom/androidquery/AbstractAQuery;", "GetTypeface_Landroid_graphics_Typeface_Handler")]
		public virtual unsafe global::Java.Lang.Object Typeface (global::Android.Graphics.Typeface p0)
		{
			// Resolves typeface(Typeface) once; the Typeface wrapper is passed in a JValue, so no
			// temporary reference needs deleting.
			if (id_typeface_Landroid_graphics_Typeface_ == IntPtr.Zero)
				id_typeface_Landroid_graphics_Typeface_ = JNIEnv.GetMethodID (class_ref, "typeface", "(Landroid/graphics/Typeface;)Lcom/androidquery/AbstractAQuery;");
			global::Java.Lang.Object __result;
			if (GetType () == ThresholdType)
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_typeface_Landroid_graphics_Typeface_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				__result = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_typeface_Landroid_graphics_Typeface_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			return __result;
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the visibility(int) callback delegate in cb_visibility_I, creating it on the
		/// first request only.
		/// </summary>
		private static Delegate GetVisibility_IHandler ()
		{
			if (cb_visibility_I == null)
				cb_visibility_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_Visibility_I);
			return cb_visibility_I;
		}

		private static IntPtr n_Visibility_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Borrows the receiver reference from Java and finds or creates its managed peer
			// before dispatching.
			Com.Androidquery.AbstractAQuery __this = global::Java.Lang.Object.GetObject<Com.Androidquery.AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual Visibility with the int unchanged and returns its result to Java
			// as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.Visibility (p0));
		}
#pragma warning restore 0169

	}
}
