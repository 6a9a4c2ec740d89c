/*
 * Builds the starting state of the JsDrawView drawing control in its constructor. It first clears
 * the command and event flags and sets zoom limits. It then registers keyboard and mouse bindings
 * for each control mode. Next it creates the draw panel, the screen buffer and the item
 * collections, subscribing to each one's events. Only after InitializeComponent runs are the two
 * rulers built in code and the buffer offset settled, followed by the scroll and ruler setup.
 * Command history is wired at the end, and only then are _commandStockFlag and _sendEventFlag
 * switched on.
 */
namespace JsDrawControl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Threading;
    using System.Windows.Forms;
    using JsDrawControl.Buffer;
    using JsDrawControl.DataSet;
    using JsDrawControl.History;
    using JsDrawControl.Item;
    using JsDrawControl.Panel;
    using JsDrawControl.ShortCut;
    using JsDrawControl.Util;
    using Timer = System.Threading.Timer;

    public partial class JsDrawView : System.Windows.Forms.UserControl, ISupportInitialize
    {
        /// <summary>
        /// Per-instance object kept only for locking. As a field initializer it is created before
        /// the constructor body runs, so it already exists when the free-line timer is created
        /// further down.
        /// </summary>
        private object _freeLineLockObject = new object();

        /// <summary>
        /// Field setup order matters here. Everything the screen buffer and rulers read has to be
        /// assigned before they are created, and the history and event flags are turned on only
        /// once every collaborator exists.
        /// </summary>
        public JsDrawView()
        {
            // These four flags start false. _commandStockFlag and _sendEventFlag stay false
            // through the whole setup, so any handler reached during construction sees them off;
            // they are set to true near the end.
            _commandStockFlag = false;
            _sendEventFlag = false;
            _unDoingFlag = false;
            _reDoingFlag = false;

            // Zoom starts at 1.0 and is bounded by 0.01 and 10.0, a range of 1000 to 1 between the
            // smallest and largest factor.
            _multiSelect = true;
            _zoom = 1.0f;
            _minZoom = 0.01f;
            _maxZoom = 10.0f;

            // Each ShortCutKey pairs a command with a control mode, a modifier (ControlKey) and a
            // key. The Default mode gets the fullest set. Some combinations are registered for
            // more than one command in the same mode: plain Up is both ScrollUp and ItemMoveUp,
            // Control+Up is both ScrollUpL and ExpandTop, and Shift+Up is both ZoomIn and
            // ExpandTopKeepRatio. The key alone therefore doesn't pick between them.
            _shortCut = new ShortCutManager();
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.Copy, ControlMode.Default, ControlKey.Control, Keys.C));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.Cut, ControlMode.Default, ControlKey.Control, Keys.X));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.Paste, ControlMode.Default, ControlKey.Control, Keys.V));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.SelectAll, ControlMode.Default, ControlKey.Control, Keys.A));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.Delete, ControlMode.Default, ControlKey.None, Keys.Delete));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.UnDo, ControlMode.Default, ControlKey.Control, Keys.Z));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ReDo, ControlMode.Default, ControlKey.Control, Keys.Y));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ItemEdit, ControlMode.Default, ControlKey.None, Keys.Enter));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUp, ControlMode.Default, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDown, ControlMode.Default, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeft, ControlMode.Default, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRight, ControlMode.Default, ControlKey.None, Keys.Right));
            // The "L" scroll variants use the same arrows as the plain scroll commands, but with
            // Control held.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUpL, ControlMode.Default, ControlKey.Control, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDownL, ControlMode.Default, ControlKey.Control, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeftL, ControlMode.Default, ControlKey.Control, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRightL, ControlMode.Default, ControlKey.Control, Keys.Right));
            // Shift with Up and Down gives ZoomIn and ZoomOut. Shift with Left and Right gives the
            // "L" zoom variants, with Left mapped to zoom out and Right to zoom in.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomIn, ControlMode.Default, ControlKey.Shift, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOut, ControlMode.Default, ControlKey.Shift, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOutL, ControlMode.Default, ControlKey.Shift, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomInL, ControlMode.Default, ControlKey.Shift, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ItemMoveUp, ControlMode.Default, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ItemMoveDown, ControlMode.Default, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ItemMoveLeft, ControlMode.Default, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ItemMoveRight, ControlMode.Default, ControlKey.None, Keys.Right));
            // Control plus an arrow expands the selection toward that side, and Shift plus an
            // arrow does the same through the KeepRatio variants. Both overlap with the scroll and
            // zoom bindings above.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandTop, ControlMode.Default, ControlKey.Control, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandDown, ControlMode.Default, ControlKey.Control, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandLeft, ControlMode.Default, ControlKey.Control, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandRight, ControlMode.Default, ControlKey.Control, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandTopKeepRatio, ControlMode.Default, ControlKey.Shift, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandDownKeepRatio, ControlMode.Default, ControlKey.Shift, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandLeftKeepRatio, ControlMode.Default, ControlKey.Shift, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ExpandRightKeepRatio, ControlMode.Default, ControlKey.Shift, Keys.Right));
            // Shift together with Control turns the item. Up and Down map to the "L" turn
            // variants, and Left and Right map to the plain ones.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.TurnLeftL, ControlMode.Default, ControlKey.ShiftCtrl, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.TurnRightL, ControlMode.Default, ControlKey.ShiftCtrl, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.TurnLeft, ControlMode.Default, ControlKey.ShiftCtrl, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.TurnRight, ControlMode.Default, ControlKey.ShiftCtrl, Keys.Right));
            // Space starts MouseScroll and Escape cancels a mouse move. Both are registered
            // without a modifier.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseScroll, ControlMode.Default, ControlKey.None, Keys.Space));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseMoveCancel, ControlMode.Default, ControlKey.None, Keys.Escape));
            // Bindings with Keys.None are modifier-only and name behaviour during mouse actions
            // rather than key presses. Shift is shared by parallel move, fixed resize and
            // multi-select. Control is shared by wheel zoom, spin start point and item copy.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseParallelMove, ControlMode.Default, ControlKey.Shift, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseFixedResize, ControlMode.Default, ControlKey.Shift, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseWheelZoom, ControlMode.Default, ControlKey.Control, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseMultiSelect, ControlMode.Default, ControlKey.Shift, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseSpinStartPointSet, ControlMode.Default, ControlKey.Control, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseItemCopy, ControlMode.Default, ControlKey.Control, Keys.None));


            // Hnad, Zoom, Select, ItemAdd and View each receive the same thirteen navigation
            // bindings: four scrolls, four "L" scrolls, four zooms and Control wheel zoom. Hnad
            // gets nothing else, so item editing and clipboard commands are not registered for it.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUp, ControlMode.Hnad, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDown, ControlMode.Hnad, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeft, ControlMode.Hnad, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRight, ControlMode.Hnad, ControlKey.None, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUpL, ControlMode.Hnad, ControlKey.Control, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDownL, ControlMode.Hnad, ControlKey.Control, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeftL, ControlMode.Hnad, ControlKey.Control, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRightL, ControlMode.Hnad, ControlKey.Control, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomIn, ControlMode.Hnad, ControlKey.Shift, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOut, ControlMode.Hnad, ControlKey.Shift, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOutL, ControlMode.Hnad, ControlKey.Shift, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomInL, ControlMode.Hnad, ControlKey.Shift, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseWheelZoom, ControlMode.Hnad, ControlKey.Control, Keys.None));

            // Zoom mode gets exactly the same thirteen navigation bindings as Hnad.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUp, ControlMode.Zoom, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDown, ControlMode.Zoom, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeft, ControlMode.Zoom, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRight, ControlMode.Zoom, ControlKey.None, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUpL, ControlMode.Zoom, ControlKey.Control, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDownL, ControlMode.Zoom, ControlKey.Control, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeftL, ControlMode.Zoom, ControlKey.Control, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRightL, ControlMode.Zoom, ControlKey.Control, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomIn, ControlMode.Zoom, ControlKey.Shift, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOut, ControlMode.Zoom, ControlKey.Shift, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOutL, ControlMode.Zoom, ControlKey.Shift, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomInL, ControlMode.Zoom, ControlKey.Shift, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseWheelZoom, ControlMode.Zoom, ControlKey.Control, Keys.None));

            // Select mode adds Control+A SelectAll to the thirteen navigation bindings, making
            // fourteen in this mode.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.SelectAll, ControlMode.Select, ControlKey.Control, Keys.A));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUp, ControlMode.Select, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDown, ControlMode.Select, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeft, ControlMode.Select, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRight, ControlMode.Select, ControlKey.None, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUpL, ControlMode.Select, ControlKey.Control, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDownL, ControlMode.Select, ControlKey.Control, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeftL, ControlMode.Select, ControlKey.Control, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRightL, ControlMode.Select, ControlKey.Control, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomIn, ControlMode.Select, ControlKey.Shift, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOut, ControlMode.Select, ControlKey.Shift, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOutL, ControlMode.Select, ControlKey.Shift, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomInL, ControlMode.Select, ControlKey.Shift, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseWheelZoom, ControlMode.Select, ControlKey.Control, Keys.None));

            // ItemAdd mode adds Escape as ItemAddCancel. In Default mode Escape is MouseMoveCancel
            // instead.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ItemAddCancel, ControlMode.ItemAdd, ControlKey.None, Keys.Escape));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUp, ControlMode.ItemAdd, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDown, ControlMode.ItemAdd, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeft, ControlMode.ItemAdd, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRight, ControlMode.ItemAdd, ControlKey.None, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUpL, ControlMode.ItemAdd, ControlKey.Control, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDownL, ControlMode.ItemAdd, ControlKey.Control, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeftL, ControlMode.ItemAdd, ControlKey.Control, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRightL, ControlMode.ItemAdd, ControlKey.Control, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomIn, ControlMode.ItemAdd, ControlKey.Shift, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOut, ControlMode.ItemAdd, ControlKey.Shift, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOutL, ControlMode.ItemAdd, ControlKey.Shift, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomInL, ControlMode.ItemAdd, ControlKey.Shift, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseWheelZoom, ControlMode.ItemAdd, ControlKey.Control, Keys.None));

            // ItemEdit has no arrow-key scrolling. The plain arrows move points instead, Enter
            // ends editing and Delete removes a point. Shift together with Control adds a point.
            // Shift and Control alone are Bezier point modifiers, and Control is also shared with
            // wheel zoom here.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.UnDo, ControlMode.ItemEdit, ControlKey.Control, Keys.Z));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ReDo, ControlMode.ItemEdit, ControlKey.Control, Keys.Y));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseScroll, ControlMode.ItemEdit, ControlKey.None, Keys.Space));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.PointMoveUp, ControlMode.ItemEdit, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.PointMoveDown, ControlMode.ItemEdit, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.PointMoveLeft, ControlMode.ItemEdit, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.PointMoveRight, ControlMode.ItemEdit, ControlKey.None, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.EditEnd, ControlMode.ItemEdit, ControlKey.None, Keys.Enter));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.RemovePoint, ControlMode.ItemEdit, ControlKey.None, Keys.Delete));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseAddPoint, ControlMode.ItemEdit, ControlKey.ShiftCtrl, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseBeziePoint, ControlMode.ItemEdit, ControlKey.Shift, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseBezieLPoint, ControlMode.ItemEdit, ControlKey.Control, Keys.None));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseWheelZoom, ControlMode.ItemEdit, ControlKey.Control, Keys.None));

            // View mode gets the thirteen navigation bindings plus Space for MouseScroll, making
            // fourteen.
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUp, ControlMode.View, ControlKey.None, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDown, ControlMode.View, ControlKey.None, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeft, ControlMode.View, ControlKey.None, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRight, ControlMode.View, ControlKey.None, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollUpL, ControlMode.View, ControlKey.Control, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollDownL, ControlMode.View, ControlKey.Control, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollLeftL, ControlMode.View, ControlKey.Control, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ScrollRightL, ControlMode.View, ControlKey.Control, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomIn, ControlMode.View, ControlKey.Shift, Keys.Up));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOut, ControlMode.View, ControlKey.Shift, Keys.Down));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomOutL, ControlMode.View, ControlKey.Shift, Keys.Left));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.ZoomInL, ControlMode.View, ControlKey.Shift, Keys.Right));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseScroll, ControlMode.View, ControlKey.None, Keys.Space));
            _shortCut.AddCommandKey(new ShortCutKey(ShortCutCommand.MouseWheelZoom, ControlMode.View, ControlKey.Control, Keys.None));

            // The control starts in Default mode, which is the mode with the widest binding set
            // above.
            _clipBoard = new ClipBoardManager();
            _controlMode = ControlMode.Default;
            // Panel resize, refresh and property-change events are subscribed before the screen
            // buffer exists. Any panel event raised this early would reach handlers while
            // _screenBuffer is still unset.
            _panel = new DrawPanel();
            _panel.Resize += new PanelResize_EventHandler(panel_Resize);
            _panel.Reflesh += new PanelReflesh_EventHandler(panel_Reflesh);
            _panel.PropertyChanged += new PanelPropertyChanged_EventHandler(panel_PropertyChanged);

            // The panel is inset 5 pixels from the top-left corner. When the ruler is shown,
            // another 22 pixels (the ruler thickness) are added to this.
            _panelOffset = new Point(5, 5);
            _imageQuarity = InterpolationMode.HighQualityBicubic;
            _smoothingMode = SmoothingMode.AntiAlias;
            _scaleUnit = UnitType.Pixel;
            // _showRuler starts true, so the ruler branch of the offset step below is the one
            // taken during construction.
            _screenBufferSize = 2;
            _isChanged = false;
            _showRuler = true;
            _cornerText = string.Empty;
            _waitCursorFlag = false;
            // Both scroll bars start in Auto display mode.
            _lockItemSelect = true;
            _showVScrollBar = ShowType.Auto;
            _showHScrollBar = ShowType.Auto;

            // Scroll state starts at the origin with nothing scrollable and both maximums at 0. It
            // is only refreshed by SetScroll after the buffer offset is settled.
            _scrollPos = new Point(0, 0);
            _canVScroll = false;
            _canHScroll = false;
            _vScrollMax = 0;
            _hScrollMax = 0;
            // The buffer gets the current control size, the panel size, the scale unit, the zoom,
            // and an offset built as _panelOffset.X + 22 for both coordinates. With the default
            // offset of 5 that gives (27, 27). The offset is replaced again once the rulers are
            // set up.
            _screenBuffer = new ScreenBuffer(this.Size, _panel.PanelSize, _scaleUnit, _zoom, 96, new Point(_panelOffset.X + 22, _panelOffset.X + 22), _scrollPos, this.BackColor, _imageQuarity, _smoothingMode, _screenBufferSize);
            // The buffer asks the control for panel, item and screen images through these four
            // events. All of them are subscribed before the first UpdateDrawItemImage call further
            // down.
            _screenBuffer.DrawPanelImageRequest += new ScreenBuffer.delegate_DrawPanelImageRequest(scrBuff_DrawPanelImageRequest);
            _screenBuffer.DrawItemImageRequest += new ScreenBuffer.delegate_DrawItemlmageRequest(scrBuff_DrawItemlmageRequest);
            _screenBuffer.DrawScreenImageRequest += new ScreenBuffer.delegate_DrawScreenImageRequest(scrBuff_DrawScreenImageRequest);
            _screenBuffer.DrawScreenRequest += new ScreenBuffer.delegate_DrawScreenRequest(scrBuff_DrawScreenRequest);

            // Mouse tracking starts empty. _mouseDown false and empty points mean no drag is in
            // progress.
            _mouseDown = false;
            _mouseDownPoint = Point.Empty;
            _mouseMovePoint = Point.Empty;
            _mouseDownScrollPoint = Point.Empty;
            _mouseDrawBounds = Rectangle.Empty;
            _mouseFrameRect = RectangleF.Empty;

            _selectedItemBounds = RectangleF.Empty;
            // _placePoints and _placePointsList start as empty lists rather than null.
            _placePoints = new List<PointF>();
            _placePointsList = new List<PointF[]>();
            // _mouseDownTime starts at the construction time, not at a default DateTime, so a time
            // difference measured against it stays within a real range.
            _mouseDownTime = DateTime.Now;
            _drawAdjusterFraemFlag = false;
            _mouseItemMoveFlag = false;
            _mouseItemCopyFlag = false;
            _mouseItemSelectFlag = false;
            _contextMenu = null;
            _showContextMenu = true;
            // A System.Threading.Timer built with only a callback has infinite due time and
            // period, so it does not fire until Change is called. When it does fire,
            // AutoScroll_TimerProc runs on a thread-pool thread, not the UI thread.
            _autoScrollTimer = new Timer(new TimerCallback(AutoScroll_TimerProc));
            _mouseMoveCallback = null;
            _autoScrollProcFlag = false;

            // The full item list and the selection are separate DrawItemCollection instances, each
            // with its own handlers. Only _items subscribes to ItemOrderChanged.
            _items = new DrawItemCollection();
            _items.ItemInsert += new Item.ItemInsert_EventHandler(items_ItemInsert);
            _items.ItemRemove += new Item.ItemRemove_EventHandler(items_ItemRemove);
            _items.ItemClear += new ItemClear_EventHandler(items_ItemClear);
            _items.ItemOrderChanged += new ItemOrderChanged_EventHandler(items_ItemOrderChanged);
            _selectedItems = new DrawItemCollection();
            _selectedItems.ItemInsert += new ItemInsert_EventHandler(selectedItems_ItemInsert);
            _selectedItems.ItemRemove += new ItemRemove_EventHandler(selectedItems_ItemRemove);
            _selectedItems.ItemClear += new ItemClear_EventHandler(selectedItems_ItemClear);

            // Item IDs count from 0 for each new view.
            _itemIDCounter = 0;

            // No item is being added, edited or text-edited, and no adjuster is targeted. All of
            // these references start null or empty.
            _addedItem = null;
            _lastSelectedItemIndex = null;

            _editItem = null;
            _textEditItem = null;
            _textEditItemRect = RectangleF.Empty;

            _targetAdjuster = null;
            _adjusterMoveItems = null;
            // Style for the rubber-band frame: a 1-pixel line at alpha 150 of 255 and a bluish
            // fill at alpha 100. That makes the fill about 39% opaque, so items stay visible
            // through it.
            _mouseFrameDrawDataSet = new DrawDataSet(new LineDataSet(1.0f, Color.FromArgb(150, 65, 65, 65), PenStyle.Solid, PenCap.Round),
                new FillDataSet(Color.FromArgb(100, 155, 155, 255), Color.Transparent, BrushStyle.Solid));

            // Style for the item frame: the same line settings with a grey fill at alpha 150,
            // about 59% opaque.
            _itemFrameDrawDataSet = new DrawDataSet(new LineDataSet(1.0f, Color.FromArgb(150, 65, 65, 65), PenStyle.Solid, PenCap.Round),
                new FillDataSet(Color.FromArgb(150, 180, 180, 180), Color.Transparent, BrushStyle.Solid));

            // These four empty lists hold the items involved in insert, change, remove and
            // order-change events.
            _drawItemInsertEventItems = new List<IDrawItem>();
            _drawItemChangedEventItems = new List<IDrawItem>();
            _drawItemRemoveEventItems = new List<IDrawItem>();
            _drawItemChangeOrderEventItems = new List<IDrawItem>();

            // InitializeComponent runs after all the fields above, so the designer-built parts can
            // rely on them. The rulers are created after it.
            InitializeComponent();

            // Both rulers are built in code: disabled, invisible and 22 pixels thick. That
            // thickness matches the 22 added to the panel offset.
            vRuler = new RulerControl();
            this.hRuler = new RulerControl();

            this.vRuler.BackColor = SystemColors.Control;
            this.vRuler.Enabled = false;
            this.vRuler.Font = new Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRuler.Location = new Point(0, 0);
            this.vRuler.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.vRuler.Name = "vRuler";
            this.vRuler.Orientation = Orientation.Vertical;
            this.vRuler.Size = new Size(22, 224);
            this.vRuler.TabIndex = 6;
            this.vRuler.Visible = false;

            this.hRuler.BackColor = SystemColors.Control;
            this.hRuler.Enabled = false;
            this.hRuler.Font = new Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hRuler.Location = new Point(0, 0);
            this.hRuler.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.hRuler.Name = "hRuler";
            this.hRuler.Size = new Size(226, 22);
            this.hRuler.TabIndex = 4;
            this.hRuler.Visible = false;

            // Both rulers join the Controls collection. Their final layout is not set here.
            this.Controls.Add(this.vRuler);
            this.Controls.Add(this.hRuler);

            // The buffer offset adds the ruler thickness only when the ruler is shown. With
            // _showRuler true and an offset of (5, 5), it becomes (27, 27).
            if (_showRuler)
            {
                _screenBuffer.Offset = new Point(_panelOffset.X + 22, _panelOffset.Y + 22);
            }
            else
            {
                // Without the ruler, the panel offset is used unchanged, for example (5, 5).
                _screenBuffer.Offset = _panelOffset;
            }
            // The buffer image is updated and the scroll and ruler setup run only after the offset
            // is final.
            _screenBuffer.UpdateDrawItemImage();
            SetScroll();
            SetRuler();
            SetRulerProperty();
            // The ruler corner shows _cornerText, which is empty at this point.
            this.rulerCorner.Text = _cornerText;

            //----------Command--------
            _commandHistoryCount = 100;
            // History is capped at 100 commands. _commandStockFlag is set to true only after the
            // history object and its limit exist.
            _commandHistoryData = new CommandHistoryData();
            _commnadHistory = new CommnadHistory();
            _commnadHistory.MaxHistoryCount = _commandHistoryCount;
            _commandStockFlag = true;
            _histCmndName = string.Empty;
            _recordingFlag = false;
            _beginCmdSelectedItemList = null;

            // Undo, redo and clear events from the history are handled by the view, and they are
            // subscribed before _sendEventFlag is turned on.
            _commnadHistory.ReDoing += new CommnadHistory.ReDoing_EventHandler(commnadHistory_ReDoing);
            _commnadHistory.UnDoing += new CommnadHistory.UnDoing_EventHandler(commnadHistory_UnDoing);
            _commnadHistory.ClearCommandHistory += new CommnadHistory.ClearCommandHistory_EventHandler(commnadHistory_ClearCommandHistory);

            // Events are enabled only here, after every collection, buffer and history object has
            // been created and wired.
            _sendEventFlag = true;

            _eventFlag = 0;
            _itemClearFlag = false;

            // Pen-tablet erase and use start off, and the free-line timer is marked as not yet
            // started.
            _penErase = false;
            _usePentab = false;
            _freeLineTimerStartFlag = false;

            // Like the auto-scroll timer, this one stays inactive until Change is called.
            // FreeLineTimerProc would then run on a thread-pool thread.
            _freeLineTimer = new Timer(new TimerCallback(FreeLineTimerProc));
            _lastPlacePointAddTime = DateTime.Now;
            // _lastPlacePointAddTime starts at the construction time and _freeLineAutoPlaceTime at
            // 1000.
            _freeLineAutoPlaceTime = 1000;

            //----------Eraser--------
            _eraserFillSet = new FillDataSet(Color.White, Color.White, BrushStyle.Solid);
            // The eraser fills with solid white in both colours and starts at size 3.
            _eraserSize = 3;
        }
    }
}
