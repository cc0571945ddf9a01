/*
 * Carries an activity result to event handlers: the request code the activity was started with,
 * the result code and the returned Intent. All three are set once in the constructor.
 */
using Android.App;
using Android.Content;
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class ActivityResultEventArgs : EventArgs
	{
		public int RequestCode { get; private set; }
		public Result ResultCode { get; private set; }
		public Intent Data { get; private set; }
		public ActivityResultEventArgs(int requestCode, Result resultCode, Intent data)
		{
			this.RequestCode = requestCode;
			this.ResultCode = resultCode;
			this.Data = data;
		}
	}
}
