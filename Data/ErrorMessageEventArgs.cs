/*
 * Event payload carrying one error message string, which only the constructor assigns.
 */
using System;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class ErrorMessageEventArgs : EventArgs
    {
        public string ErrorMessage { get; private set; }

        public ErrorMessageEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }
    }
}
