/*
 * Event data carrying the GestureMotion of a swipe, fixed at construction.
 */
using Com.TalmeRex.Launcher.WinX.Utility;
using System;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public class SwipeEventArgs : EventArgs
    {
        public GestureMotion GestureMotion { get; private set; }
        public SwipeEventArgs(GestureMotion gestureMotion)
        {
            GestureMotion = gestureMotion;
        }
    }
}
