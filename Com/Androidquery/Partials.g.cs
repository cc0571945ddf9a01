using System;
using Android.Runtime;

namespace Com.Androidquery
{
    public abstract partial class AbstractAQuery : Java.Lang.Object
    {
        [Register ("shouldDelay", "(Landroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;F)Z", "GetShouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FHandler")]
        public virtual bool ShouldDelay (Android.Views.View p0, Android.Views.ViewGroup p1, string p2, float p3)
        {
            if (id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_F == IntPtr.Zero)
                id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_F = JNIEnv.GetMethodID (class_ref, "shouldDelay", "(Landroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;F)Z");
            IntPtr native_p2 = JNIEnv.NewString (p2);
            bool __ret;
            if (GetType () == ThresholdType)
                __ret = JNIEnv.CallBooleanMethod (Handle, id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_F, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3));
            else
                __ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_F, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3));
            JNIEnv.DeleteLocalRef (native_p2);
            return __ret;
        }

        static Delegate GetShouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZHandler ()
        {
            if (cb_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ == null)
                cb_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, float, bool, bool> (n_ShouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ));
            return cb_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ;
        }

        static bool n_ShouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, float p3, bool p4)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Android.Views.View p0 = Java.Lang.Object.GetObject<Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
            Android.Views.ViewGroup p1 = Java.Lang.Object.GetObject<Android.Views.ViewGroup> (native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ShouldDelay (p0, p1, p2, p3, p4);
            return __ret;
        }

        [Register ("shouldDelay", "(Landroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;FZ)Z", "GetShouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZHandler")]
        public virtual bool ShouldDelay (Android.Views.View p0, Android.Views.ViewGroup p1, string p2, float p3, bool p4)
        {
            if (id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ == IntPtr.Zero)
                id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ = JNIEnv.GetMethodID (class_ref, "shouldDelay", "(Landroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;FZ)Z");
            IntPtr native_p2 = JNIEnv.NewString (p2);
            bool __ret;
            if (GetType () == ThresholdType)
                __ret = JNIEnv.CallBooleanMethod (Handle, id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4));
            else
                __ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_shouldDelay_Landroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_FZ, new JValue (p0), new JValue (p1), new JValue (native_p2), new JValue (p3), new JValue (p4));
            JNIEnv.DeleteLocalRef (native_p2);
            return __ret;
        }

        static Delegate GetShouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_Handler ()
        {
            if (cb_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ == null)
                cb_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr, bool> (n_ShouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_));
            return cb_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
        }

        static bool n_ShouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Android.Views.View p1 = Java.Lang.Object.GetObject<Android.Views.View> (native_p1, JniHandleOwnership.DoNotTransfer);
            Android.Views.ViewGroup p2 = Java.Lang.Object.GetObject<Android.Views.ViewGroup> (native_p2, JniHandleOwnership.DoNotTransfer);
            string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ShouldDelay (p0, p1, p2, p3);
            return __ret;
        }

        [Register ("shouldDelay", "(ILandroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;)Z", "GetShouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_Handler")]
        public virtual bool ShouldDelay (int p0, Android.Views.View p1, Android.Views.ViewGroup p2, string p3)
        {
            if (id_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ == IntPtr.Zero)
                id_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "shouldDelay", "(ILandroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;)Z");
            IntPtr native_p3 = JNIEnv.NewString (p3);
            bool __ret;
            if (GetType () == ThresholdType)
                __ret = JNIEnv.CallBooleanMethod (Handle, id_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (native_p3));
            else
                __ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_shouldDelay_ILandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (native_p3));
            JNIEnv.DeleteLocalRef (native_p3);
            return __ret;
        }

        static Delegate GetShouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_Handler ()
        {
            if (cb_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ == null)
                cb_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, bool, IntPtr, IntPtr, IntPtr, bool> (n_ShouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_));
            return cb_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
        }

        static bool n_ShouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, bool p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Android.Views.View p2 = Java.Lang.Object.GetObject<Android.Views.View> (native_p2, JniHandleOwnership.DoNotTransfer);
            Android.Views.ViewGroup p3 = Java.Lang.Object.GetObject<Android.Views.ViewGroup> (native_p3, JniHandleOwnership.DoNotTransfer);
            string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ShouldDelay (p0, p1, p2, p3, p4);
            return __ret;
        }

        [Register ("shouldDelay", "(IZLandroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;)Z", "GetShouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_Handler")]
        public virtual bool ShouldDelay (int p0, bool p1, Android.Views.View p2, Android.Views.ViewGroup p3, string p4)
        {
            if (id_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ == IntPtr.Zero)
                id_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "shouldDelay", "(IZLandroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;)Z");
            IntPtr native_p4 = JNIEnv.NewString (p4);
            bool __ret;
            if (GetType () == ThresholdType)
                __ret = JNIEnv.CallBooleanMethod (Handle, id_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4));
            else
                __ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_shouldDelay_IZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4));
            JNIEnv.DeleteLocalRef (native_p4);
            return __ret;
        }

        static Delegate GetShouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_Handler ()
        {
            if (cb_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ == null)
                cb_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, int, bool, IntPtr, IntPtr, IntPtr, bool> (n_ShouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_));
            return cb_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_;
        }

        static bool n_ShouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Android.Views.View p3 = Java.Lang.Object.GetObject<Android.Views.View> (native_p3, JniHandleOwnership.DoNotTransfer);
            Android.Views.ViewGroup p4 = Java.Lang.Object.GetObject<Android.Views.ViewGroup> (native_p4, JniHandleOwnership.DoNotTransfer);
            string p5 = JNIEnv.GetString (native_p5, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.ShouldDelay (p0, p1, p2, p3, p4, p5);
            return __ret;
        }

        [Register ("shouldDelay", "(IIZLandroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;)Z", "GetShouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_Handler")]
        public virtual bool ShouldDelay (int p0, int p1, bool p2, Android.Views.View p3, Android.Views.ViewGroup p4, string p5)
        {
            if (id_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ == IntPtr.Zero)
                id_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "shouldDelay", "(IIZLandroid/view/View;Landroid/view/ViewGroup;Ljava/lang/String;)Z");
            IntPtr native_p5 = JNIEnv.NewString (p5);
            bool __ret;
            if (GetType () == ThresholdType)
                __ret = JNIEnv.CallBooleanMethod (Handle, id_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (native_p5));
            else
                __ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, id_shouldDelay_IIZLandroid_view_View_Landroid_view_ViewGroup_Ljava_lang_String_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (native_p5));
            JNIEnv.DeleteLocalRef (native_p5);
            return __ret;
        }

        static Delegate GetShow_Landroid_app_Dialog_Handler ()
        {
            if (cb_show_Landroid_app_Dialog_ == null)
                cb_show_Landroid_app_Dialog_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_Show_Landroid_app_Dialog_));
            return cb_show_Landroid_app_Dialog_;
        }

        static IntPtr n_Show_Landroid_app_Dialog_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Android.App.Dialog p0 = Java.Lang.Object.GetObject<Android.App.Dialog> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Show (p0));
            return __ret;
        }

        [Register ("show", "(Landroid/app/Dialog;)Lcom/androidquery/AbstractAQuery;", "GetShow_Landroid_app_Dialog_Handler")]
        public virtual Java.Lang.Object Show (Android.App.Dialog p0)
        {
            if (id_show_Landroid_app_Dialog_ == IntPtr.Zero)
                id_show_Landroid_app_Dialog_ = JNIEnv.GetMethodID (class_ref, "show", "(Landroid/app/Dialog;)Lcom/androidquery/AbstractAQuery;");
            Java.Lang.Object __ret;
            if (GetType () == ThresholdType)
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_show_Landroid_app_Dialog_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_show_Landroid_app_Dialog_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }

        static Delegate GetSync_Lcom_androidquery_callback_AjaxCallback_Handler ()
        {
            if (cb_sync_Lcom_androidquery_callback_AjaxCallback_ == null)
                cb_sync_Lcom_androidquery_callback_AjaxCallback_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_Sync_Lcom_androidquery_callback_AjaxCallback_));
            return cb_sync_Lcom_androidquery_callback_AjaxCallback_;
        }

        static IntPtr n_Sync_Lcom_androidquery_callback_AjaxCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Com.Androidquery.Callback.AjaxCallback p0 = Java.Lang.Object.GetObject<Com.Androidquery.Callback.AjaxCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Sync (p0));
            return __ret;
        }

        [Register ("sync", "(Lcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;", "GetSync_Lcom_androidquery_callback_AjaxCallback_Handler")]
        public virtual Java.Lang.Object Sync (Com.Androidquery.Callback.AjaxCallback p0)
        {
            if (id_sync_Lcom_androidquery_callback_AjaxCallback_ == IntPtr.Zero)
                id_sync_Lcom_androidquery_callback_AjaxCallback_ = JNIEnv.GetMethodID (class_ref, "sync", "(Lcom/androidquery/callback/AjaxCallback;)Lcom/androidquery/AbstractAQuery;");
            Java.Lang.Object __ret;
            if (GetType () == ThresholdType)
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_sync_Lcom_androidquery_callback_AjaxCallback_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_sync_Lcom_androidquery_callback_AjaxCallback_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }

        static Delegate GetInvokeTag_ILjava_lang_Object_Handler ()
        {
            if (cb_tag_ILjava_lang_Object_ == null)
                cb_tag_ILjava_lang_Object_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, IntPtr, IntPtr> (n_InvokeTag_ILjava_lang_Object_));
            return cb_tag_ILjava_lang_Object_;
        }

        static IntPtr n_InvokeTag_ILjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Java.Lang.Object p1 = Java.Lang.Object.GetObject<Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeTag (p0, p1));
            return __ret;
        }

        [Register ("tag", "(ILjava/lang/Object;)Lcom/androidquery/AbstractAQuery;", "GetInvokeTag_ILjava_lang_Object_Handler")]
        public virtual Java.Lang.Object InvokeTag (int p0, Java.Lang.Object p1)
        {
            if (id_tag_ILjava_lang_Object_ == IntPtr.Zero)
                id_tag_ILjava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "tag", "(ILjava/lang/Object;)Lcom/androidquery/AbstractAQuery;");
            Java.Lang.Object __ret;
            if (GetType () == ThresholdType)
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_tag_ILjava_lang_Object_, new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_tag_ILjava_lang_Object_, new JValue (p0), new JValue (p1)), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }

        static Delegate GetInvokeTag_Ljava_lang_Object_Handler ()
        {
            if (cb_tag_Ljava_lang_Object_ == null)
                cb_tag_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_InvokeTag_Ljava_lang_Object_));
            return cb_tag_Ljava_lang_Object_;
        }

        static IntPtr n_InvokeTag_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Java.Lang.Object p0 = Java.Lang.Object.GetObject<Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeTag (p0));
            return __ret;
        }

        [Register ("tag", "(Ljava/lang/Object;)Lcom/androidquery/AbstractAQuery;", "GetInvokeTag_Ljava_lang_Object_Handler")]
        public virtual Java.Lang.Object InvokeTag (Java.Lang.Object p0)
        {
            if (id_tag_Ljava_lang_Object_ == IntPtr.Zero)
                id_tag_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "tag", "(Ljava/lang/Object;)Lcom/androidquery/AbstractAQuery;");
            Java.Lang.Object __ret;
            if (GetType () == ThresholdType)
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_tag_Ljava_lang_Object_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            else
                __ret = Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_tag_Ljava_lang_Object_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }

        static Delegate GetInvokeText_Landroid_text_Spanned_Handler ()
        {
            if (cb_text_Landroid_text_Spanned_ == null)
                cb_text_Landroid_text_Spanned_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_InvokeText_Landroid_text_Spanned_));
            return cb_text_Landroid_text_Spanned_;
        }

        static IntPtr n_InvokeText_Landroid_text_Spanned_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            AbstractAQuery __this = Java.Lang.Object.GetObject<AbstractAQuery> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Android.Text.ISpanned p0 = Java.Lang.Object.GetObject<Android.Text.ISpanned> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InvokeText (p0));
            return __ret;
        }
    }
}
