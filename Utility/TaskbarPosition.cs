namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // values/arrays.xml taskbar_positions lists the first four in this order: a spinner position is cast to TaskbarPosition.
    public enum TaskbarPosition
    {
        Bottom,
        Top,
        LeftVertical,
        RightVertical,
        /// <summary>
        /// 4 and 5 lie outside the spinner's range of 0 to 3.
        /// </summary>
        BottomTemporary,
        RightTemporary,
        /// <summary>
        /// Each alias shares its target's value, so a StickyLeft stored as 2 reads back as
        /// LeftVertical.
        /// </summary>
        Left = LeftVertical,
        Right = RightVertical,
        StickyBottom = Bottom,
        StickyTop = Top,
        StickyLeft = LeftVertical,
        StickyRight = RightVertical
    }
}
