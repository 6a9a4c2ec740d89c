/*
 * Commands that shortcut keys and mouse actions are bound to, numbered from 0 with None as the
 * default value. They group by purpose: clipboard and undo, scrolling and zoom, moving, expanding
 * and turning items, mouse modifiers, then point editing.
 */
namespace JsDrawControl
{
    /// <summary>
    /// ショートカットコマンドの列挙体
    /// </summary>
    public enum ShortCutCommand
    {
        None = 0,
        Copy = 1,
        Cut = 2,
        Paste = 3,
        SelectAll = 4,
        Delete = 5,
        UnDo = 6,
        ReDo = 7,
        ItemEdit = 8,
        ScrollUp = 9,
        ScrollDown = 10,
        ScrollLeft = 11,
        ScrollRight = 12,
        /// <summary>
        /// The L-suffixed commands pair with the plain ones above them, scroll and zoom each having
        /// both.
        /// </summary>
        ScrollUpL = 13,
        ScrollDownL = 14,
        ScrollLeftL = 15,
        ScrollRightL = 16,
        ZoomIn = 17,
        ZoomOut = 18,
        ZoomInL = 19,
        ZoomOutL = 20,
        ItemMoveUp = 21,
        ItemMoveDown = 22,
        ItemMoveLeft = 23,
        ItemMoveRight = 24,
        ExpandTop = 25,
        ExpandDown = 26,
        ExpandLeft = 27,
        ExpandRight = 28,
        ExpandTopKeepRatio = 29,
        ExpandDownKeepRatio = 30,
        ExpandLeftKeepRatio = 31,
        ExpandRightKeepRatio = 32,
        TurnLeftL = 33,
        TurnRightL = 34,
        TurnLeft = 35,
        TurnRight = 36,
        /// <summary>
        /// The Mouse-prefixed commands from here are numbered 37 to 43, with more at 52 to 55.
        /// </summary>
        MouseScroll = 37,
        MouseMoveCancel = 38,
        MouseParallelMove = 39,
        MouseFixedResize = 40,
        MouseWheelZoom = 41,
        MouseMultiSelect = 42,
        MouseSpinStartPointSet = 43,
        ItemAddCancel = 44,
        PointMoveUp = 45,
        PointMoveDown = 46,
        PointMoveLeft = 47,
        PointMoveRight = 48,
        EditEnd = 49,
        /// <summary>
        /// Numbering skips 50, so no command has that value.
        /// </summary>
        RemovePoint = 51,
        MouseAddPoint = 52,
        MouseBeziePoint = 53,
        MouseBezieLPoint = 54,
        MouseItemCopy = 55,
        TextEditCancel = 56
    }
}
