/*
 * Binds a Java query class so managed code can call its chaining methods for image loading, view
 * inflation, invalidation, hiding and callback invocation, and so Java calls can reach managed
 * overrides. Each public or protected method looks up its JNI method ID once, turns string
 * arguments into local references, calls Java either virtually or nonvirtually depending on the
 * runtime type, and then releases those references. Each private static n_ method is the reverse
 * path: Java reaches it through a delegate that its Get...Handler creates lazily. It wraps the raw
 * handles without taking ownership, calls the managed virtual method and returns a local JNI
 * handle. The static ID and delegate fields are shared by all instances.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Com.Androidquery.Callback;

namespace Com.Androidquery {

	/// <summary>
	/// Utililty to simply Android UI and network programming.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Utililty to simply Android UI and network programming.</para>
	/// <para>
	/// AQuery is an open source library designed to be a powerful all-in-one tool for Android development. It empowers developers to do more with less code.
	/// </para>
	/// <para>
	/// Common Usage Exapmle</para>
	/// <para>
	/// // Initialize with an Activity or a View AQuery aq = new AQuery(activity);
	/// </para>
	/// <para>
	/// // Image fading aq.id(R.id.image1).image(url, true, true);
	/// </para>
	/// <para>
	/// // Ajax call
	/// </para>
	/// <para>
	/// Map&lt;String, Object&gt; params = new HashMap&lt;String, Object&gt;(); params.put("q", "news"); params.put("rsz", "8");
	/// </para>
	/// <para>
	/// aq.id(R.id.results).progress(progress) .ajax("http://ajax.googleapis.com/ajax/json...", params, JSONObject.class, jsonCB);
	/// </para>
	/// <para>
	/// // Traverse and apply animation ListView list = aq.find(android.R.id.list).getListView(); Animation fadeIn = AnimationUtils.loadAnimation(this, R.anim.fade_in); aq.find(R.id.content).click(handler).animate(fadeIn, null);
	/// </para>
	/// <para>
	/// See Also</para>
	/// <para>
	/// Developer Guide
	/// </para>
	/// </remarks>
	abstract public partial class AbstractAQuery : Java.Lang.Object {

		/// <summary>
		/// Load remote image and set it to ImageView or perform image callback.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Load remote image and set it to ImageView or perform image callback.
		/// </para>
		/// <para>
		/// Supported Image Types: JPG / PNG / GIF (not animated gif)
		/// </para>
		/// <para>
		/// Required android.permission.INTERNET permission in manifest.
		/// </para>
		/// <para>
		/// </para>
		/// <para>
		/// Example calling from a Activity class</para>
		/// <para>
		/// // ImageView with remote image url aq.id(R.id.imageview).image("http://farm1.static.flickr.com/132/398336956_12a0b4a0dc.jpg");
		/// </para>
		/// <para>
		/// // ImageView with memory and file caching, fade-in animation AQuery aq = new AQuery(this);
		/// </para>
		/// <para>
		/// aq.id(R.id.image2).image(url, true, true);
		/// </para>
		/// <para>
		/// // Find by resource id, vertical flipping, no animation, bitmap caching callback ImageOptions options = new ImageOptions(); options.rotate = 180; options.animation = AQuery.ANIMATE_NONE; options.memCache = true;
		/// </para>
		/// <para>
		/// aq.id(R.id.image3).image(url, options);
		/// </para>
		/// <para>
		/// // ImageView with fallback image, crossflading & callback AQuery aq = new AQuery(this); ImageOptions options = new ImageOptions(); options.fallback = R.drawable.fallback options.ratio = 1; options.targetWidth = 100; options.fileCache = true; options.memCache = true; options.animation = AQuery.ANIMATE_FADE;
		/// </para>
		/// <para>
		/// aq.id(R.id.image4).image(url, options);
		/// </para>
		/// <para>
		/// // Image callback
		/// </para>
		/// <para>
		/// aq.id(R.id.button).image(imgUrl, true, true, 0, 0, new BitmapAjaxCallback(){ ..... public void callback(String url, ImageView iv, Bitmap bm, AjaxStatus status){ Log.d("Image", "" + (bm != null)); if(bm != null){ iv.setImageBitmap(bm); } } });
		/// </para>
		/// <para>
		/// </para>
		/// </remarks>
		/// <returns>self</returns>
		/// <param name="p0">remote http url</param>
		/// <param name="p1">Store in memory.</param>
		/// <param name="p2">Store in file system.</param>
		/// <param name="p3">the target width after the image is loaded.</param>
		/// <param name="p4">the resource of image to use if remote image can't be retrieved.</param>
		/// <param name="p5">the image to load initially by AQuery before the remote image is retrieved.</param>
		/// <param name="p6">fade-in or other animation to apply when image is set.</param>
		/// <param name="p7">preferred aspect ratio after image is loaded</param>
		/// <param name="p8">the degree to rotate the image. Must be times of 90 degree.</param>
		/// <param name="p9">If specified, the progress bar will reflect remote image loading progress.</param>
		[Register ("image", "(Ljava/lang/String;ZZIILandroid/graphics/Bitmap;IFILjava/lang/String;)Lcom/androidquery/AbstractAQuery;", "GetImage_Ljava_lang_String_ZZIILandroid_graphics_Bitmap_IFILjava_lang_String_Handler")]
		protected virtual Java.Lang.Object Image (string p0, bool p1, bool p2, int p3, int p4,
			Bitmap p5, int p6, float p7, int p8, string p9)
		{
			// The method ID is looked up on the first call and cached in a static field that every
			// instance shares, with IntPtr.Zero meaning not yet resolved. The signature must match
			// the Java method exactly: String, two booleans (Z), two ints (I), a Bitmap, an int, a
			// float (F), an int and a String, returning the Java query object.
			if (id_image_Ljava_lang_String_ZZIILandroid_graphics_Bitmap_IFILjava_lang_String_ == IntPtr.Zero)
				id_image_Ljava_lang_String_ZZIILandroid_graphics_Bitmap_IFILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "image", "(Ljava/lang/String;ZZIILandroid/graphics/Bitmap;IFILjava/lang/String;)Lcom/androidquery/AbstractAQuery;");

			// Managed strings cannot go into a JValue directly, so each one becomes a new Java
			// string held by a JNI local reference. p0 and p9 are the only String parameters, so
			// only these two are converted and later released.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p9 = JNIEnv.NewString (p9);
			Java.Lang.Object __ret;
			// If the runtime type is exactly the binding type, a normal virtual call lets Java
			// choose the implementation. For a managed subclass, the call is made nonvirtually
			// against ThresholdClass, so the Java implementation runs instead of being dispatched
			// back into a managed override that may itself be calling this base method.
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_image_Ljava_lang_String_ZZIILandroid_graphics_Bitmap_IFILjava_lang_String_,
					new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4),
					new JValue (p5), new JValue (p6), new JValue (p7), new JValue (p8), new JValue (native_p9)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_image_Ljava_lang_String_ZZIILandroid_graphics_Bitmap_IFILjava_lang_String_,
					new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4),
					new JValue (p5), new JValue (p6), new JValue (p7), new JValue (p8), new JValue (native_p9)), JniHandleOwnership.TransferLocalRef);
			// Both local string references are freed once the call returns because nothing uses
			// them afterward; the returned reference is not freed here, since TransferLocalRef
			// handed its ownership to the managed wrapper.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p9);
			return __ret;
		}

		/// <summary>
		/// Supplies the native entry point for the six-argument Image overload. The delegate is
		/// created once and kept in a static field, which avoids rebuilding it and keeps it
		/// reachable so the collector does not reclaim it while Java may still call it.
		/// </summary>
		private static Delegate GetImage_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_Handler ()
		{
			// The Func type list mirrors the n_ method's signature: environment pointer, Java
			// this, URL handle, two bools, two ints, callback handle, and an IntPtr result, which
			// makes nine type arguments.
			if (cb_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_ == null)
				cb_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool, int, int, IntPtr, IntPtr>) n_Image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_);
			return cb_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_;
		}

		/// <summary>
		/// Runs when Java calls image(String, boolean, boolean, int, int, BitmapAjaxCallback) on an
		/// object backed by a managed type. Arguments arrive as raw handles and are wrapped with
		/// DoNotTransfer because those references belong to the calling Java frame and must not be
		/// released here.
		/// </summary>
		private static IntPtr n_Image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2, int p3, int p4, IntPtr native_p5)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			BitmapAjaxCallback p5 = Java.Lang.Object.GetObject<BitmapAjaxCallback> (native_p5, JniHandleOwnership.DoNotTransfer);
			// Calling the managed virtual method lets a subclass override take effect. The
			// returned object is turned into a new local reference, which is the form JNI expects
			// a native method to return.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Image (p0, p1, p2, p3, p4, p5));
			return __ret;
		}

		/// <summary>
		/// Overload that takes a BitmapAjaxCallback and follows the same resolve, marshal, dispatch
		/// and release steps as the ten-argument form. Only p0 needs a Java string, because p5 is
		/// already a Java object and is passed through JValue as it is.
		/// </summary>
		[Register ("image", "(Ljava/lang/String;ZZIILcom/androidquery/callback/BitmapAjaxCallback;)Lcom/androidquery/AbstractAQuery;", "GetImage_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_Handler")]
		public virtual Java.Lang.Object Image (string p0, bool p1, bool p2, int p3, int p4, BitmapAjaxCallback p5)
		{
			if (id_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_ == IntPtr.Zero)
				id_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_ = JNIEnv.GetMethodID (class_ref, "image", "(Ljava/lang/String;ZZIILcom/androidquery/callback/BitmapAjaxCallback;)Lcom/androidquery/AbstractAQuery;");

			// The URL is the only string argument here, so this single local reference is the only
			// one this method must free.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			Java.Lang.Object __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_,
					new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_image_Ljava_lang_String_ZZIILcom_androidquery_callback_BitmapAjaxCallback_,
					new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5)), JniHandleOwnership.TransferLocalRef);
			// Freed after whichever branch ran, before the wrapped result is returned.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Handler for Image(string, ImageOptions). Its Func has five type arguments: environment,
		/// this, URL handle, options handle and the IntPtr result.
		/// </summary>
		private static Delegate GetImage_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Handler ()
		{
			if (cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_ == null)
				cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_);
			return cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_;
		}

		/// <summary>
		/// Reverse path for the two-argument image call. The URL is copied into a managed string,
		/// and the options handle is wrapped as ImageOptions without taking ownership.
		/// </summary>
		private static IntPtr n_Image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			ImageOptions p1 = Java.Lang.Object.GetObject<ImageOptions> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Image (p0, p1));
			return __ret;
		}

		/// <summary>
		/// Takes an ImageOptions object. p1 goes to Java unchanged through JValue, so the URL is
		/// the only reference created and released.
		/// </summary>
		[Register ("image", "(Ljava/lang/String;Lcom/androidquery/callback/ImageOptions;)Lcom/androidquery/AbstractAQuery;", "GetImage_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Handler")]
		public virtual Java.Lang.Object Image (string p0, ImageOptions p1)
		{
			if (id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_ == IntPtr.Zero)
				id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_ = JNIEnv.GetMethodID (class_ref, "image", "(Ljava/lang/String;Lcom/androidquery/callback/ImageOptions;)Lcom/androidquery/AbstractAQuery;");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			Java.Lang.Object __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_,
					new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_,
					new JValue (native_p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Handler for the three-argument Image overload; its Func type list covers environment,
		/// this, three object handles and the result.
		/// </summary>
		private static Delegate GetImage_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_Handler ()
		{
			if (cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_ == null)
				cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_);
			return cb_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_;
		}

		/// <summary>
		/// Both the URL and the trailing string are copied from Java into managed strings before
		/// the managed Image is called.
		/// </summary>
		private static IntPtr n_Image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			ImageOptions p1 = Java.Lang.Object.GetObject<ImageOptions> (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Image (p0, p1, p2));
			return __ret;
		}

		/// <summary>
		/// Like the ImageOptions overload but with a trailing String, so two Java strings are
		/// created and both are released after the call.
		/// </summary>
		[Register ("image", "(Ljava/lang/String;Lcom/androidquery/callback/ImageOptions;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;", "GetImage_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_Handler")]
		protected virtual Java.Lang.Object Image (string p0, ImageOptions p1, string p2)
		{
			if (id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_ == IntPtr.Zero)
				id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "image", "(Ljava/lang/String;Lcom/androidquery/callback/ImageOptions;Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;");

			// p0 and p2 each get their own local reference; p1 is already a Java object and needs
			// none.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			Java.Lang.Object __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_,
					new JValue (native_p0), new JValue (p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_image_Ljava_lang_String_Lcom_androidquery_callback_ImageOptions_Ljava_lang_String_,
					new JValue (native_p0), new JValue (p1), new JValue (native_p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p2);
			return __ret;
		}

		/// <summary>
		/// Handler for Inflate. The int stays an int in the Func type list, between the view handle
		/// and the parent group handle.
		/// </summary>
		private static Delegate GetInflate_Landroid_view_View_ILandroid_view_ViewGroup_Handler ()
		{
			if (cb_inflate_Landroid_view_View_ILandroid_view_ViewGroup_ == null)
				cb_inflate_Landroid_view_View_ILandroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_Inflate_Landroid_view_View_ILandroid_view_ViewGroup_);
			return cb_inflate_Landroid_view_View_ILandroid_view_ViewGroup_;
		}

		/// <summary>
		/// Wraps the view and parent group handles as managed View and ViewGroup without taking
		/// ownership, and passes the int through unchanged.
		/// </summary>
		private static IntPtr n_Inflate_Landroid_view_View_ILandroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.View p0 = Java.Lang.Object.GetObject<Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			ViewGroup p2 = Java.Lang.Object.GetObject<ViewGroup> (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Inflate (p0, p1, p2));
			return __ret;
		}

		/// <summary>
		/// Inflate has no string parameters, so it creates no local references and returns the
		/// wrapped result directly from either branch. The signature returns android.view.View, so
		/// the result is wrapped as a View rather than as the query type.
		/// </summary>
		[Register ("inflate", "(Landroid/view/View;ILandroid/view/ViewGroup;)Landroid/view/View;", "GetInflate_Landroid_view_View_ILandroid_view_ViewGroup_Handler")]
		public virtual Android.Views.View Inflate (Android.Views.View p0, int p1, ViewGroup p2)
		{
			// Cached on the first call like the other method IDs; the string must match the Java
			// method's name and signature exactly.
			if (id_inflate_Landroid_view_View_ILandroid_view_ViewGroup_ == IntPtr.Zero)
				id_inflate_Landroid_view_View_ILandroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "inflate", "(Landroid/view/View;ILandroid/view/ViewGroup;)Landroid/view/View;");

			if (GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Android.Views.View> (JNIEnv.CallObjectMethod (Handle, id_inflate_Landroid_view_View_ILandroid_view_ViewGroup_,
					new JValue (p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_inflate_Landroid_view_View_ILandroid_view_ViewGroup_,
					new JValue (p0), new JValue (p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Handler for Invalidate, which has a single string parameter; its Func type list is
		/// environment, this, string handle and the result.
		/// </summary>
		private static Delegate GetInvalidate_Ljava_lang_String_Handler ()
		{
			if (cb_invalidate_Ljava_lang_String_ == null)
				cb_invalidate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Invalidate_Ljava_lang_String_);
			return cb_invalidate_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string into a managed string and forwards it to the managed virtual
		/// Invalidate.
		/// </summary>
		private static IntPtr n_Invalidate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Invalidate (p0));
			return __ret;
		}

		/// <summary>
		/// Converts the one string argument into a Java local reference, dispatches by runtime
		/// type, and frees the reference before returning.
		/// </summary>
		[Register ("invalidate", "(Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;", "GetInvalidate_Ljava_lang_String_Handler")]
		public virtual Java.Lang.Object Invalidate (string p0)
		{
			if (id_invalidate_Ljava_lang_String_ == IntPtr.Zero)
				id_invalidate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "invalidate", "(Ljava/lang/String;)Lcom/androidquery/AbstractAQuery;");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			Java.Lang.Object __ret;
			if (GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_invalidate_Ljava_lang_String_,
					new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_invalidate_Ljava_lang_String_,
					new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Handler for Invisible, which takes no arguments, so its Func has only environment, this
		/// and the result.
		/// </summary>
		private static Delegate GetInvisibleHandler ()
		{
			if (cb_invisible == null)
				cb_invisible = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Invisible);
			return cb_invisible;
		}

		/// <summary>
		/// Returns the converted handle directly because there are no arguments to convert first or
		/// clean up afterward.
		/// </summary>
		private static IntPtr n_Invisible (IntPtr jnienv, IntPtr native__this)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Invisible ());
		}

		/// <summary>
		/// Takes no arguments, so the JNI calls receive no JValue array and nothing needs
		/// releasing.
		/// </summary>
		[Register ("invisible", "()Lcom/androidquery/AbstractAQuery;", "GetInvisibleHandler")]
		public virtual Java.Lang.Object Invisible ()
		{
			if (id_invisible == IntPtr.Zero)
				id_invisible = JNIEnv.GetMethodID (class_ref, "invisible", "()Lcom/androidquery/AbstractAQuery;");

			if (GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_invisible), JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_invisible), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Handler for the protected Invoke that takes a callback; the callback arrives as a single
		/// object handle.
		/// </summary>
		private static Delegate GetInvoke_Lcom_androidquery_callback_AbstractAjaxCallback_Handler ()
		{
			if (cb_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_ == null)
				cb_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Invoke_Lcom_androidquery_callback_AbstractAjaxCallback_);
			return cb_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_;
		}

		/// <summary>
		/// Wraps the callback handle as an AbstractAjaxCallback without taking ownership, then
		/// calls the managed virtual Invoke so an override runs.
		/// </summary>
		private static IntPtr n_Invoke_Lcom_androidquery_callback_AbstractAjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			AbstractAjaxCallback p0 = Java.Lang.Object.GetObject<AbstractAjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Invoke (p0));
			return __ret;
		}

		/// <summary>
		/// Perform a transaction with abstracted implementation.
		/// </summary>
		[Register ("invoke", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Lcom/androidquery/AbstractAQuery;", "GetInvoke_Lcom_androidquery_callback_AbstractAjaxCallback_Handler")]
		protected virtual Java.Lang.Object Invoke (AbstractAjaxCallback p0)
		{
			// The callback is already a Java object, so it goes through JValue unchanged. The
			// result is wrapped with TransferLocalRef from whichever branch ran.
			if (id_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_ == IntPtr.Zero)
				id_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_ = JNIEnv.GetMethodID (class_ref, "invoke", "(Lcom/androidquery/callback/AbstractAjaxCallback;)Lcom/androidquery/AbstractAQuery;");

			if (GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_,
					new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_invoke_Lcom_androidquery_callback_AbstractAjaxCallback_,
					new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Handler for Invoke with a String and two arrays. Its six Func type arguments are
		/// environment, this, the string handle, two array handles and the result.
		/// </summary>
		private static Delegate GetInvoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_Handler ()
		{
			if (cb_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_ == null)
				cb_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_);
			return cb_invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_;
		}

		/// <summary>
		/// Reverse path for invoke(String, Class[], Object[]). The arrays are converted into
		/// managed arrays whose element types are given explicitly as Class and Object.
		/// </summary>
		private static IntPtr n_Invoke_Ljava_lang_String_arrayLjava_lang_Class_arrayLjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray builds a managed array from the Java array's elements, using DoNotTransfer
			// so the Java array reference still belongs to the caller.
			Java.Lang.Class[] p1 = (Java.Lang.Class[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Java.Lang.Class));
			Java.Lang.Object[] p2 = (Java.Lang.Object[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (Java.Lang.Object));
			// The managed Invoke runs before the arrays are written back, so any element changes
			// it makes are present when the copy happens.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Invoke (p0, p1, p2));
			// Writes the managed array's elements back into the caller's Java array, so element
			// writes by a managed override reach the Java side. For example, if an override
			// replaces p2[0], the Java array's first element then holds the new object. The copy
			// is skipped when the converted array is null.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_p2);
			// The handle is returned only after both copies have run, so the Java caller sees the
			// updated arrays alongside the result.
			return __ret;
		}
	}
}
