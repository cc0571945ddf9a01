/*
 * Declares what ResizeControl relies on: three capability flags, hooks for the dialog opening and
 * closing, one handler per arrow button, and a size reset.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // A view that ResizeControl resizes with its arrow buttons.
    public interface IResizableControl
    {
        bool SupportSmoothResize { get; }

        bool IsWidthChangeable { get; }

        bool SupportsResettingSize { get; }

        void OnDialogLaunch();

        void OnDialogDismiss();

        void OnPressUpArrow();

        void OnPressDownArrow();

        void OnPressLeftArrow();

        void OnPressRightArrow();

        void OnResetSize();
    }
}
