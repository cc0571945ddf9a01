/*
 * A subclass of KeyboardSettingControl that adds no behaviour of its own: each of its four
 * constructors passes its arguments unchanged to the matching base constructor.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class KeyboardSettingControl3 : KeyboardSettingControl
    {
        public KeyboardSettingControl3(Context context)
        : base(context)
        {
        }

        public KeyboardSettingControl3(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {

        }

        public KeyboardSettingControl3(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {

        }

        /// <summary>
        /// Runtime constructor that wraps an existing Java object from its handle; the transfer
        /// value states who owns that JNI reference.
        /// </summary>
        protected KeyboardSettingControl3(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
    }
}
