/*
 * Wraps the Java class com/androidquery/util/XmlDom as a managed peer, so C# code can build one
 * from a stream, a string, a byte array or a DOM Element and call its getElement, attr, child,
 * children, tag, tags, text and toString(int) members through JNI. Each constructor either creates
 * the Java object itself or, for a managed subclass, creates the subclass's registered Java type,
 * and then binds the resulting handle to this object. Each member looks up its Java method ID once
 * into a static field, turns any string arguments into local JNI references, calls through the
 * handle and then releases those references. Each member also has a static n_ callback and a
 * cached delegate that let Java invoke a managed override of that member.
 */
using System;
using System.IO;
using Android.Runtime;
using System.Collections.Generic;
using Org.W3c.Dom;
using Java.Lang;

namespace Com.Androidquery.Util
{
	/// <summary>
	/// Binds this class to the Java class com/androidquery/util/XmlDom; DoNotGenerateAcw tells the
	/// build not to emit a Java wrapper for it, because the Java class already supplies the
	/// implementation.
	/// </summary>
	[global::Android.Runtime.Register ("com/androidquery/util/XmlDom", DoNotGenerateAcw=true)]
	public class XmlDom : Java.Lang.Object
	{
		/// <summary>
		/// Wraps an existing Java reference instead of creating a Java object; transfer says
		/// whether this peer takes ownership of javaReference or only borrows it.
		/// </summary>
		protected XmlDom (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the Java object from a managed Stream, which the Java constructor receives as a
		/// java.io.InputStream.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/io/InputStream;)V", "")]
		public XmlDom (Stream p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle here means a Java instance is already attached to this peer, so the
			// constructor returns without creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// InputStreamAdapter yields a local reference to a Java InputStream that reads from
			// p0; the finally block below deletes it on every exit path.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			const string __id = "(Ljava/io/InputStream;)V";
			try {

				// For a managed subclass, StartCreateInstance is given the subclass's own type, so
				// the Java object created is that subclass's registered Java type; the constructor
				// is resolved from the signature string __id rather than from the cached ID, which
				// belongs to this class only.
				if (GetType () != typeof (XmlDom)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, new JValue (native_p0)),
							JniHandleOwnership.TransferLocalRef);
					// Creation is split in two: SetHandle binds the allocated object to this peer
					// first, and FinishCreateInstance then runs the Java constructor, so any call
					// the constructor makes back into managed code already finds this peer.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id, new JValue (native_p0));
					return;
				}

				// The constructor ID is looked up once and kept in a static field; zero means it
				// has not been looked up yet.
				if (id_ctor_Ljava_io_InputStream_ == IntPtr.Zero)
					id_ctor_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/io/InputStream;)V");
				// SetHandle takes over the local reference returned by StartCreateInstance through
				// TransferLocalRef, so that reference is not deleted here.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_io_InputStream_, new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_io_InputStream_, new JValue (native_p0));
			} finally {
				// Deleting the argument's local reference in finally releases it on the early
				// subclass return and when creation throws, as well as on the normal path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}



			// Keeps p0 reachable until the Java constructor has returned, so the managed stream
			// behind the adapter is not collected while Java may still be reading it during
			// construction.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Creates the Java object from a string; the Java constructor receives a new
		/// java.lang.String built from p0.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public XmlDom (string p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// NewString copies p0 into a new Java string held as a local reference, which the
			// finally block deletes; Java keeps no link to the managed string, so no GC.KeepAlive
			// follows.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			const string __id = "(Ljava/lang/String;)V";
			try {

				// Same subclass path as the stream constructor: the subclass's Java type is
				// created from the signature, and the method returns early.
				if (GetType () != typeof (XmlDom)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, new JValue (native_p0)),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id, new JValue (native_p0));
					return;
				}

				if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, new JValue (native_p0));
			} finally {
				// Releases the Java string on every exit path, including the early subclass return
				// and a throwing constructor.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Creates the Java object from a byte array, which the Java constructor receives as
		/// byte[].
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "([B)V", "")]
		public XmlDom (byte[] p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// NewArray copies p0 into a new Java byte array held as a local reference.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			const string __id = "([B)V";

			// For a subclass, the subclass's Java type is created, and the copy back and release
			// run on this path before the early return.
			if (GetType () != typeof (XmlDom)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id, new JValue (native_p0));
				// The Java array is copied back into p0, so any change the Java constructor made
				// to the bytes is visible to the caller, and its local reference is released
				// afterwards; both steps are skipped when p0 is null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				return;
			}

			if (id_ctor_arrayB == IntPtr.Zero)
				id_ctor_arrayB = JNIEnv.GetMethodID (class_ref, "<init>", "([B)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_arrayB, new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_arrayB, new JValue (native_p0));
			// Same copy back and release as the subclass path: after construction p0 holds the
			// Java array's current contents.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}



			// Keeps p0 reachable until the constructor and the copy back have finished.
			if (p0 != null)
				GC.KeepAlive (p0);
		}

		/// <summary>
		/// Builds the Java object around an existing DOM Element; the Java constructor receives
		/// p0's own Java handle.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lorg/w3c/dom/Element;)V", "")]
		public XmlDom (IElement p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// No conversion and no local reference are made here, because JValue takes p0's handle
			// directly, so nothing has to be released afterwards.
			const string __id = "(Lorg/w3c/dom/Element;)V";

			if (GetType () != typeof (XmlDom)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id, new JValue (p0));
				return;
			}

			if (id_ctor_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_ctor_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lorg/w3c/dom/Element;)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lorg_w3c_dom_Element_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lorg_w3c_dom_Element_, new JValue (p0));



			// Keeps p0's peer reachable until the Java constructor has returned, so its handle
			// stays valid for the call.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached delegate for n_GetElement; null until GetGetElementHandler first runs.
		/// </summary>
		static Delegate cb_getElement;

		/// <summary>
		/// The Register attribute on Element names this method, so the runtime calls it to get the
		/// callback when a managed subclass overrides Element. The delegate is created once and
		/// reused, wrapped by JNINativeWrapper for calls arriving from Java.
		/// </summary>
		static Delegate GetGetElementHandler ()
		{
			if (cb_getElement == null)
				cb_getElement = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetElement);
			return cb_getElement;
		}

		/// <summary>
		/// Entry point when Java calls getElement on an object whose managed type overrides
		/// Element: it finds the managed peer for native__this without taking ownership, reads the
		/// property and returns a new local reference for the Java caller.
		/// </summary>
		static IntPtr
		n_GetElement (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Element);
		}

		/// <summary>
		/// Returns the org.w3c.dom Element reported by the Java object, wrapped as a managed
		/// IElement that takes ownership of the returned local reference.
		/// </summary>
		public virtual IElement Element {
			[global::Android.Runtime.Register ("getElement", "()Lorg/w3c/dom/Element;", "GetGetElementHandler")]
			get {
				if (id_getElement == IntPtr.Zero)
					id_getElement = JNIEnv.GetMethodID (class_ref, "getElement", "()Lorg/w3c/dom/Element;");

				// When this object's type is exactly XmlDom, a normal virtual call is made. For a
				// managed subclass the call is nonvirtual against the Java class, so it runs
				// XmlDom's own Java method instead of dispatching back to a managed override,
				// which would recurse when that override calls base.
				if (GetType () == ThresholdType)
					return GetObject<global::Org.W3c.Dom.IElement> (JNIEnv.CallObjectMethod (Handle, id_getElement), JniHandleOwnership.TransferLocalRef);
				else
					return GetObject<global::Org.W3c.Dom.IElement> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getElement), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for attr, built on first request by the handler below.
		/// </summary>
		static Delegate cb_attr_Ljava_lang_String_;

		/// <summary>
		/// Connector named by the Register attribute on Attr; it creates the delegate once and
		/// returns the same one afterwards.
		/// </summary>
		static Delegate GetAttr_Ljava_lang_String_Handler ()
		{
			if (cb_attr_Ljava_lang_String_ == null)
				cb_attr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Attr_Ljava_lang_String_);
			return cb_attr_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java when a subclass overrides Attr: the Java string argument is read
		/// without taking ownership, and the managed result is copied into a new Java string for
		/// the caller.
		/// </summary>
		static IntPtr
		n_Attr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.Attr (p0));
			return __ret;
		}

		/// <summary>
		/// Forwards to the Java attr(String) and returns its String result as a managed string.
		/// </summary>
		[global::Android.Runtime.Register ("attr", "(Ljava/lang/String;)Ljava/lang/String;", "GetAttr_Ljava_lang_String_Handler")]
		public virtual string Attr (string p0)
		{
			if (id_attr_Ljava_lang_String_ == IntPtr.Zero)
				id_attr_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "attr", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument is copied into a Java string whose local reference is deleted after the
			// call; the result reference is handed to GetString through TransferLocalRef, which
			// releases it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_attr_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_attr_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the one-argument child callback.
		/// </summary>
		static Delegate cb_child_Ljava_lang_String_;

		static Delegate GetChild_Ljava_lang_String_Handler ()
		{
			if (cb_child_Ljava_lang_String_ == null)
				cb_child_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Child_Ljava_lang_String_);
			return cb_child_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs when Java calls child(String) on a managed subclass that overrides Child; the
		/// managed XmlDom result goes back to Java as a local reference to its Java object.
		/// </summary>
		static IntPtr
		n_Child_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Child (p0));
			return __ret;
		}

		/// <summary>
		/// Forwards to the Java child(String) and surfaces the returned Java object as a managed
		/// XmlDom.
		/// </summary>
		[global::Android.Runtime.Register ("child", "(Ljava/lang/String;)Lcom/androidquery/util/XmlDom;", "GetChild_Ljava_lang_String_Handler")]
		public virtual global::Com.Androidquery.Util.XmlDom Child (string p0)
		{
			if (id_child_Ljava_lang_String_ == IntPtr.Zero)
				id_child_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "child", "(Ljava/lang/String;)Lcom/androidquery/util/XmlDom;");
			// The argument string is created before the dispatch choice, so both branches pass the
			// same reference, and it is released once after whichever branch ran.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Util.XmlDom __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallObjectMethod (Handle, id_child_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_child_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the three-argument child callback.
		/// </summary>
		static Delegate cb_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;

		static Delegate GetChild_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for child(String, String, String): the three Java strings are read into
		/// managed strings in order p0, p1, p2 and passed unchanged to the managed override.
		/// </summary>
		static IntPtr
		n_Child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = global::Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Child (p0, p1, p2));
			return __ret;
		}

		/// <summary>
		/// Forwards to the Java child overload with three strings, in the same order, and returns
		/// its result as a managed XmlDom.
		/// </summary>
		[global::Android.Runtime.Register ("child", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/androidquery/util/XmlDom;", "GetChild_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual global::Com.Androidquery.Util.XmlDom Child (string p0, string p1, string p2)
		{
			if (id_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "child", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/androidquery/util/XmlDom;");
			// Three separate local references are created here, and all three are deleted after
			// the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			global::Com.Androidquery.Util.XmlDom __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallObjectMethod (Handle, id_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the children(String) callback.
		/// </summary>
		static Delegate cb_children_Ljava_lang_String_;

		static Delegate GetChildren_Ljava_lang_String_Handler ()
		{
			if (cb_children_Ljava_lang_String_ == null)
				cb_children_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Children_Ljava_lang_String_);
			return cb_children_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for children(String): the managed list the override returns is converted
		/// into a Java List handle through JavaList.
		/// </summary>
		static IntPtr
		n_Children_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JavaList<global::Com.Androidquery.Util.XmlDom>.ToLocalJniHandle (__this.Children (p0));
			return __ret;
		}

		/// <summary>
		/// Forwards to the Java children(String), which returns a java.util.List; JavaList wraps it
		/// as a managed IList of XmlDom.
		/// </summary>
		[global::Android.Runtime.Register ("children", "(Ljava/lang/String;)Ljava/util/List;", "GetChildren_Ljava_lang_String_Handler")]
		public virtual IList<global::Com.Androidquery.Util.XmlDom> Children (string p0)
		{
			if (id_children_Ljava_lang_String_ == IntPtr.Zero)
				id_children_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "children", "(Ljava/lang/String;)Ljava/util/List;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IList<global::Com.Androidquery.Util.XmlDom> __ret;
			// FromJniHandle takes ownership of the returned local reference through
			// TransferLocalRef, so that reference is not deleted here.
			if (GetType () == ThresholdType)
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_children_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_children_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the three-argument children callback.
		/// </summary>
		static Delegate cb_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;

		static Delegate GetChildren_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for the three-string children overload; the strings keep their order, and
		/// the managed list is converted back for Java.
		/// </summary>
		static IntPtr
		n_Children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = global::Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JavaList<global::Com.Androidquery.Util.XmlDom>.ToLocalJniHandle (__this.Children (p0, p1, p2));
			return __ret;
		}

		/// <summary>
		/// Three-string children overload that wraps the returned list the same way as the
		/// one-argument form.
		/// </summary>
		[global::Android.Runtime.Register ("children", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;", "GetChildren_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual IList<global::Com.Androidquery.Util.XmlDom> Children (string p0, string p1, string p2)
		{
			if (id_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "children", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;");
			// All three argument references are released together after the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IList<global::Com.Androidquery.Util.XmlDom> __ret;
			if (GetType () == ThresholdType)
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the tag(String) callback.
		/// </summary>
		static Delegate cb_tag_Ljava_lang_String_;

		static Delegate GetTag_Ljava_lang_String_Handler ()
		{
			if (cb_tag_Ljava_lang_String_ == null)
				cb_tag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Tag_Ljava_lang_String_);
			return cb_tag_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for tag(String); the managed override's XmlDom result goes back to Java as
		/// a local reference.
		/// </summary>
		static IntPtr
		n_Tag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Tag (p0));
			return __ret;
		}

		/// <summary>
		/// Forwards to the Java tag(String), which returns an XmlDom; the result is surfaced as a
		/// managed peer, as Child's result is.
		/// </summary>
		[global::Android.Runtime.Register ("tag", "(Ljava/lang/String;)Lcom/androidquery/util/XmlDom;", "GetTag_Ljava_lang_String_Handler")]
		public virtual global::Com.Androidquery.Util.XmlDom Tag (string p0)
		{
			if (id_tag_Ljava_lang_String_ == IntPtr.Zero)
				id_tag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "tag", "(Ljava/lang/String;)Lcom/androidquery/util/XmlDom;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Androidquery.Util.XmlDom __ret;
			// Same dispatch rule as the other members: a virtual call for exactly XmlDom, and a
			// nonvirtual call on the Java class for subclasses.
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallObjectMethod (Handle, id_tag_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_tag_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the three-argument tag callback.
		/// </summary>
		static Delegate cb_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;

		static Delegate GetTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for the three-string tag overload, reading the arguments in order p0, p1,
		/// p2.
		/// </summary>
		static IntPtr
		n_Tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = global::Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Tag (p0, p1, p2));
			return __ret;
		}

		/// <summary>
		/// Three-string tag overload; each string is converted and released like the other
		/// three-argument forms.
		/// </summary>
		[global::Android.Runtime.Register ("tag", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/androidquery/util/XmlDom;", "GetTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual global::Com.Androidquery.Util.XmlDom Tag (string p0, string p1, string p2)
		{
			if (id_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "tag", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/androidquery/util/XmlDom;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			global::Com.Androidquery.Util.XmlDom __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallObjectMethod (Handle, id_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the tags(String) callback.
		/// </summary>
		static Delegate cb_tags_Ljava_lang_String_;

		static Delegate GetTags_Ljava_lang_String_Handler ()
		{
			if (cb_tags_Ljava_lang_String_ == null)
				cb_tags_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Tags_Ljava_lang_String_);
			return cb_tags_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for tags(String); the override's managed list is turned into a Java List
		/// handle for the caller.
		/// </summary>
		static IntPtr
		n_Tags_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JavaList<global::Com.Androidquery.Util.XmlDom>.ToLocalJniHandle (__this.Tags (p0));
			return __ret;
		}

		/// <summary>
		/// Forwards to the Java tags(String) and wraps the returned java.util.List as an IList of
		/// XmlDom.
		/// </summary>
		[global::Android.Runtime.Register ("tags", "(Ljava/lang/String;)Ljava/util/List;", "GetTags_Ljava_lang_String_Handler")]
		public virtual IList<global::Com.Androidquery.Util.XmlDom> Tags (string p0)
		{
			if (id_tags_Ljava_lang_String_ == IntPtr.Zero)
				id_tags_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "tags", "(Ljava/lang/String;)Ljava/util/List;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IList<global::Com.Androidquery.Util.XmlDom> __ret;
			if (GetType () == ThresholdType)
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_tags_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_tags_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the three-argument tags callback.
		/// </summary>
		static Delegate cb_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;

		static Delegate GetTags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for the three-string tags overload, passing the converted strings in their
		/// original order.
		/// </summary>
		static IntPtr
		n_Tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = global::Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JavaList<global::Com.Androidquery.Util.XmlDom>.ToLocalJniHandle (__this.Tags (p0, p1, p2));
			return __ret;
		}

		/// <summary>
		/// Three-string tags overload with the same conversion, dispatch and release steps as
		/// Tags(string).
		/// </summary>
		[global::Android.Runtime.Register ("tags", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;", "GetTags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual IList<global::Com.Androidquery.Util.XmlDom> Tags (string p0, string p1, string p2)
		{
			if (id_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "tags", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Ljava/util/List;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IList<global::Com.Androidquery.Util.XmlDom> __ret;
			if (GetType () == ThresholdType)
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JavaList<global::Com.Androidquery.Util.XmlDom>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the parameterless text callback.
		/// </summary>
		static Delegate cb_text;

		static Delegate GetTextHandler ()
		{
			if (cb_text == null)
				cb_text = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Text);
			return cb_text;
		}

		/// <summary>
		/// Reverse call for text(): it takes no argument besides the receiver and returns the
		/// managed override's string as a new Java string.
		/// </summary>
		static IntPtr
		n_Text (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Text ());
		}

		/// <summary>
		/// Forwards to the Java text() with no arguments, so no argument reference is made and
		/// nothing has to be released afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("text", "()Ljava/lang/String;", "GetTextHandler")]
		public virtual string Text ()
		{
			if (id_text == IntPtr.Zero)
				id_text = JNIEnv.GetMethodID (class_ref, "text", "()Ljava/lang/String;");
			// GetString reads the returned Java string and, through TransferLocalRef, releases its
			// local reference.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_text), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_text), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the text(String) callback.
		/// </summary>
		static Delegate cb_text_Ljava_lang_String_;

		static Delegate GetText_Ljava_lang_String_Handler ()
		{
			if (cb_text_Ljava_lang_String_ == null)
				cb_text_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Text_Ljava_lang_String_);
			return cb_text_Ljava_lang_String_;
		}

		/// <summary>
		/// Reverse call for text(String); the argument is read without taking ownership, and the
		/// override's result is copied into a new Java string.
		/// </summary>
		static IntPtr
		n_Text_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.Text (p0));
			return __ret;
		}

		/// <summary>
		/// Overload of Text that takes one string and forwards it to the Java text(String).
		/// </summary>
		[global::Android.Runtime.Register ("text", "(Ljava/lang/String;)Ljava/lang/String;", "GetText_Ljava_lang_String_Handler")]
		public virtual string Text (string p0)
		{
			if (id_text_Ljava_lang_String_ == IntPtr.Zero)
				id_text_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "text", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_text_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_text_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the toString(int) callback.
		/// </summary>
		static Delegate cb_toString_I;

		static Delegate GetToString_IHandler ()
		{
			if (cb_toString_I == null)
				cb_toString_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_ToString_I);
			return cb_toString_I;
		}

		/// <summary>
		/// Reverse call for toString(int): the int arrives as a plain value, so unlike in the
		/// string callbacks no conversion is needed before the override runs.
		/// </summary>
		static IntPtr
		n_ToString_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Androidquery.Util.XmlDom __this = global::Java.Lang.Object.GetObject<global::Com.Androidquery.Util.XmlDom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ToString (p0));
		}

		/// <summary>
		/// Forwards to the Java toString(int); the int goes directly into a JValue, so no local
		/// reference is made for it. This overload sits beside the inherited parameterless
		/// ToString.
		/// </summary>
		[global::Android.Runtime.Register ("toString", "(I)Ljava/lang/String;", "GetToString_IHandler")]
		public virtual string ToString (int p0)
		{
			if (id_toString_I == IntPtr.Zero)
				id_toString_I = JNIEnv.GetMethodID (class_ref, "toString", "(I)Ljava/lang/String;");
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_toString_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Java class reference that FindClass fills in on the first read of class_ref; zero until
		/// then.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method-ID lookup and nonvirtual call in this class goes through class_ref;
		/// FindClass resolves the class by name once and afterwards returns the reference stored in
		/// java_class_handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/androidquery/util/XmlDom", ref java_class_handle);
			}
		}

		/// <summary>
		/// Java class that the nonvirtual calls in each member's subclass path target.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Managed type that each member compares with GetType() to choose between the virtual and
		/// the nonvirtual call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (XmlDom); }
		}

		/// <summary>
		/// Cached JNI method IDs, one per Java constructor or method; each starts at zero, is set
		/// by its member on first use and is then reused for every later call.
		/// </summary>
		static IntPtr id_ctor_Ljava_io_InputStream_;
		static IntPtr id_ctor_Ljava_lang_String_;
		static IntPtr id_ctor_arrayB;
		static IntPtr id_ctor_Lorg_w3c_dom_Element_;
		static IntPtr id_getElement;
		static IntPtr id_attr_Ljava_lang_String_;
		static IntPtr id_child_Ljava_lang_String_;
		static IntPtr id_child_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_children_Ljava_lang_String_;
		static IntPtr id_children_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_tag_Ljava_lang_String_;
		static IntPtr id_tag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_tags_Ljava_lang_String_;
		static IntPtr id_tags_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_text;
		static IntPtr id_text_Ljava_lang_String_;
		static IntPtr id_toString_I;
	}
}
