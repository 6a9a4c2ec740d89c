/*
 * Holds the state and construction of a drawing view control built on UserControl. The fields
 * cover zoom, scrolling, mouse dragging, the item collections, command history and the _pentab
 * object, plus private delegate fields behind the public events. InitializeComponent creates the
 * scroll bars, the two corner labels, an inline text editor and a context menu. It lays them out
 * for a 242 by 242 control and wires their events to handler methods of this class. Dispose
 * releases the designer container, _pentab, the screen buffer and both history objects, then calls
 * the base control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;

using JsDrawControl.ShortCut;
using JsDrawControl.Item;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.Util;
using JsDrawControl.Buffer;
using JsDrawControl.DataSet;
using JsDrawControl.Panel;
using JsDrawControl.History;

namespace JsDrawControl
{
    /// <summary>
    /// DrawItemを表示するコンポーネント。
    /// </summary>
    [ToolboxBitmap(typeof(JsDrawView), "JsDrawView.bmp")]
    public partial class JsDrawView : UserControl, ISupportInitialize
    {
        //--------------------private---------------------
        private const string PROGRAM_NAME = "J.S Draw Control";
        private const string DOC_VERSION = "JS010000";

        private ShortCutManager _shortCut;
        private ClipBoardManager _clipBoard;
        /// <summary>
        /// The control owns the screen buffer, and Dispose releases it without a null check, so it
        /// must be assigned before the control is disposed.
        /// </summary>
        private ScreenBuffer _screenBuffer;
        private ControlMode _controlMode;
        private DrawPanel _panel;
        private Point _panelOffset;
        /// <summary>
        /// These two values have the types that Graphics.InterpolationMode and
        /// Graphics.SmoothingMode take for GDI+ rendering quality.
        /// </summary>
        private InterpolationMode _imageQuarity;
        private SmoothingMode _smoothingMode;
        private UnitType _scaleUnit;
        private int _screenBufferSize;
        private bool _isChanged;
        private bool _showRuler;
        private string _cornerText;
        private bool _waitCursorFlag;
        private bool _multiSelect;
        private bool _lockItemSelect;
        private float _zoom;
        private float _maxZoom;
        private float _minZoom;
        private ShowType _showVScrollBar;
        private ShowType _showHScrollBar;
        private Point _scrollPos;
        private bool _canVScroll;
        private bool _canHScroll;
        private int _vScrollMax;
        private int _hScrollMax;

        #region mouse proc
        private bool _mouseDown;
        private Point _mouseDownPoint;
        private Point _mouseMovePoint;
        private Point _mouseDownScrollPoint;
        private RectangleF _mouseDrawBounds;
        private RectangleF _mouseFrameRect;  //編集中アイテムが無い時の囲み範囲
        private RectangleF _selectedItemBounds;
        private List<PointF> _placePoints;
        private List<PointF[]> _placePointsList;    //フリーラインのブロック毎の配置点
        private DateTime _mouseDownTime;
        private bool _drawAdjusterFraemFlag;
        private bool _mouseItemMoveFlag;
        private bool _mouseItemCopyFlag;
        private bool _mouseItemSelectFlag;
        private ContextMenu _contextMenu;
        private bool _showContextMenu;

        /// <summary>
        /// A System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread,
        /// so any control access from that callback has to be marshalled back to the control's
        /// thread.
        /// </summary>
        private System.Threading.Timer _autoScrollTimer;
        private delegate_MouseMove _mouseMoveCallback;
        private bool _autoScrollProcFlag;
        #endregion
        /// <summary>
        /// Each backing delegate stays null until the first handler is added, so code that raises
        /// one of these events has to check for null before invoking it.
        /// </summary>
        private ControlModeChanged_EventHandler _controlModeChangedHandler;
        /// <summary>ズーム率の変更時に呼ばれるイベントハンドラ</summary>
        private ZoomChanged_EventHandler _zoomChangedHandler;

        /// <summary>DrawItemの選択が変更された時に呼ばれるイベントハンドラ</summary>
        private DrawItemSelectedChanged_EventHandler _drawItemSelectedChangedHandler;
        private DrawItemInsert_EventHandler _drawItemInsertHandler;
        private DrawItemChanged_EventHandler _drawItemChangedHandler;
        private DrawItemChangeOrder_EventHandler _drawItemChangeOrderHandler;
        private DrawItemRemove_EventHandler _drawItemRemoveHandler;
        private BeforeDrawItemInsert_EventHandler _beforeDrawItemInsertHandler;
        private CancelDrawItemInsert_EventHandler _cancelDrawItemInsertHandler;
        private PanelItemChanged_EventHandler _panelItemChangedHandler;
        private UnDoing_EventHandler _unDoingHandler;
        private ReDoing_EventHandler _reDoingHandler;
        private ClearCommandHistory_EventHandler _clearCommandHistoryHandler;

        #region item var
        private long _itemIDCounter;
        private DrawItemCollection _items;
        private DrawItemCollection _selectedItems;
        private DrawItemBase _addedItem;
        private DrawItemBase _editItem;
        private DrawItemBase _textEditItem;
        private RectangleF _textEditItemRect;
        private DrawItemIndex _lastSelectedItemIndex;
        private AdjusterBase _targetAdjuster;
        private IDrawItem[] _adjusterMoveItems;
        private DrawDataSet _mouseFrameDrawDataSet;
        private DrawDataSet _itemFrameDrawDataSet;
        #endregion
        #region command history
        private int _commandHistoryCount;
        private CommandHistoryData _commandHistoryData;
        /// <summary>
        /// Dispose releases both history objects on every call, so they must be assigned before the
        /// control is disposed.
        /// </summary>
        private CommnadHistory _commnadHistory;
        /// <summary>処理を記録するかを示す値</summary>
        private bool _commandStockFlag;
        private bool _unDoingFlag;
        private bool _reDoingFlag;
        private bool _recordingFlag;
        private long[] _beginCmdSelectedItemList;
        private bool _sendEventFlag;
        private int _eventFlag;
        private string _histCmndName;
        private bool _itemClearFlag;
        #endregion
        /// <summary>
        /// Each flag is a distinct power of two, so several can be combined in one int and tested
        /// one by one with a bitwise AND. For example, EVENT_ITEM_INSERT | EVENT_ITEM_REMOVE gives
        /// 2 | 8 = 10, and 10 &amp; EVENT_ITEM_CHANGED is 0.
        /// </summary>
        private const int EVENT_ITEM_SELECTED_CHANGED = 1;
        private const int EVENT_ITEM_INSERT = 2;
        private const int EVENT_ITEM_CHANGED = 4;
        private const int EVENT_ITEM_REMOVE = 8;
        private const int EVENT_CHANGE_ORDER = 16;
        private const int EVENT_PANEL_CHANGED = 32;

        /// <summary>
        /// There is one pending-item list for each of four event kinds. The selection-changed and
        /// panel-changed flags have no matching list here.
        /// </summary>
        private List<IDrawItem> _drawItemInsertEventItems;
        private List<IDrawItem> _drawItemChangedEventItems;
        private List<IDrawItem> _drawItemRemoveEventItems;
        private List<IDrawItem> _drawItemChangeOrderEventItems;

        //--------------PenTab-code---------------------
        private bool _usePentab;
        private JsPenTab _pentab;
        private bool _penErase;
        private const int FREE_LINE_TIMER_INTERVAL = 200;
        private bool _freeLineTimerStartFlag;
        /// <summary>
        /// Like _autoScrollTimer, this timer calls back on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer _freeLineTimer;
        private DateTime _lastPlacePointAddTime;
        private int _freeLineAutoPlaceTime;
        private FillDataSet _eraserFillSet;
        private const int ERASER_SIZE = 5;
        private int _eraserSize;
        //----------------------------------------------

        #region イベント
        public event ControlModeChanged_EventHandler ControlModeChanged
        {
            // The add and remove accessors store subscribers in a private delegate field, so the
            // class can invoke that field directly. Removing a handler that was never added leaves
            // the delegate unchanged.
            add { _controlModeChangedHandler += value; }
            remove { _controlModeChangedHandler -= value; }
        }

        public event ZoomChanged_EventHandler ZoomChanged
        {
            add { _zoomChangedHandler += value; }
            remove { _zoomChangedHandler -= value; }
        }

        public event DrawItemSelectedChanged_EventHandler DrawItemSelectedChanged
        {
            add { _drawItemSelectedChangedHandler += value; }
            remove { _drawItemSelectedChangedHandler -= value; }
        }

        public event DrawItemInsert_EventHandler DrawItemInsert
        {
            add { _drawItemInsertHandler += value; }
            remove { _drawItemInsertHandler -= value; }
        }

        public event DrawItemChanged_EventHandler DrawItemChanged
        {
            add { _drawItemChangedHandler += value; }
            remove { _drawItemChangedHandler -= value; }
        }

        public event DrawItemChangeOrder_EventHandler DrawItemChangeOrder
        {
            add { _drawItemChangeOrderHandler += value; }
            remove { _drawItemChangeOrderHandler -= value; }
        }
        #endregion

        #region Disposeメソッド
        /// <summary>
        /// The designer container and _pentab are released only when disposing is true, and each
        /// only if it is not null. The screen buffer and the two history objects are disposed on
        /// every call before base.Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && _pentab != null)
            {
                _pentab.Dispose();
            }
            _screenBuffer.Dispose();
            _commandHistoryData.Dispose();
            _commnadHistory.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        private RulerControl vRuler;
        private RulerControl hRuler;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Label scrollBarCorner;
        private System.Windows.Forms.Label rulerCorner;
        private System.Windows.Forms.ContextMenuStrip menuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuOrderUp;
        private System.Windows.Forms.ToolStripMenuItem mnuOrderDown;
        private System.Windows.Forms.ToolStripMenuItem mnuAddText;
        private System.Windows.Forms.ToolStripMenuItem mnuEditText;
        private System.Windows.Forms.ToolStripMenuItem mnuEditItem;
        private System.Windows.Forms.ToolStripMenuItem mnuEditItemEnd;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator1;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuGrouping;
        private System.Windows.Forms.ToolStripMenuItem mnuUnGrouping;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuCut;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuPaste;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuRedo;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        private System.Windows.Forms.ToolStripMenuItem mnuOrderTop;
        private System.Windows.Forms.ToolStripMenuItem mnuOrderBottom;
        private TextEditor textEditor;

        /// <summary>
        /// This field stays null until InitializeComponent assigns a Container. The context menu
        /// strip is created with this container, so disposing the container also releases the menu.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The menu and the control suspend layout while their properties are set and resume it at
        /// the end. The fixed pixel positions tile the 242 by 242 area: the vertical bar at x 227
        /// plus width 15 reaches 242, the horizontal bar at y 225 plus height 17 reaches 242, and
        /// the 17 by 17 corner label at (225, 225) fills the gap. The scroll bars, both corner
        /// labels and the text editor all start hidden. AutoScaleMode None keeps these pixel values
        /// unscaled. The Delete item uses a lambda that calls RemoveSelectedItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(JsDrawView));
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.scrollBarCorner = new System.Windows.Forms.Label();
            this.rulerCorner = new System.Windows.Forms.Label();
            this.textEditor = new TextEditor();
            this.menuItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuOrderTop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOrderBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOrderUp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOrderDown = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAddText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditItemEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGrouping = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUnGrouping = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // vScrollBar
            // 
            this.vScrollBar.Location = new System.Drawing.Point(227, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(15, 225);
            this.vScrollBar.TabIndex = 1;
            this.vScrollBar.Visible = false;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(0, 225);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(227, 17);
            this.hScrollBar.TabIndex = 2;
            this.hScrollBar.Visible = false;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // scrollBarCorner
            // 
            this.scrollBarCorner.BackColor = System.Drawing.SystemColors.Control;
            this.scrollBarCorner.Location = new System.Drawing.Point(225, 225);
            this.scrollBarCorner.Name = "scrollBarCorner";
            this.scrollBarCorner.Size = new System.Drawing.Size(17, 17);
            this.scrollBarCorner.TabIndex = 3;
            this.scrollBarCorner.Visible = false;
            // 
            // rulerCorner
            // 
            this.rulerCorner.BackColor = System.Drawing.SystemColors.Control;
            this.rulerCorner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rulerCorner.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.rulerCorner.Location = new System.Drawing.Point(0, 0);
            this.rulerCorner.Name = "rulerCorner";
            this.rulerCorner.Size = new System.Drawing.Size(22, 22);
            this.rulerCorner.TabIndex = 3;
            this.rulerCorner.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rulerCorner.Visible = false;
            // 
            // textEditor
            // 
            this.textEditor.BackColor = System.Drawing.Color.Transparent;
            this.textEditor.DrawRect = new System.Drawing.Rectangle(33, 30, 62, 42);
            this.textEditor.Enabled = false;
            this.textEditor.IsDrawRectChenged = false;
            this.textEditor.Location = new System.Drawing.Point(29, 26);
            this.textEditor.Name = "textEditor";
            this.textEditor.Padding = new System.Windows.Forms.Padding(1);
            this.textEditor.Size = new System.Drawing.Size(70, 50);
            this.textEditor.TabIndex = 7;
            this.textEditor.TextAlign = System.Drawing.StringAlignment.Near;
            this.textEditor.TextBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.textEditor.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.textEditor.TextFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textEditor.Visible = false;
            this.textEditor.DrawRectChanged += new TextEditor.TextEditorDrawRectChenged_EventHandler(
                this.textEditBox_TextEditorDrawRectChanged);
            this.textEditor.Leave += new System.EventHandler(this.textEditBox_Leave);
            // 
            // contextMenu
            // 
            this.menuItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOrderTop,
            this.mnuOrderBottom,
            this.mnuOrderUp,
            this.mnuOrderDown,
            this.mnuSeparator1,
            this.mnuAddText,
            this.mnuEditText,
            this.mnuEditItem,
            this.mnuEditItemEnd,
            this.mnuSeparator2,
            this.mnuGrouping,
            this.mnuUnGrouping,
            this.mnuSeparator3,
            this.mnuCut,
            this.mnuCopy,
            this.mnuPaste,
            this.mnuSeparator4,
            this.mnuUndo,
            this.mnuRedo,
            this.mnuSeparator5,
            this.mnuDelete});
            this.menuItem.Name = "menuItem";
            this.menuItem.Size = new System.Drawing.Size(185, 386);
            // 
            // mnuOrderTop
            // 
            this.mnuOrderTop.Image = global::JsDrawControl.Properties.Resources.Top;
            this.mnuOrderTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuOrderTop.Name = "mnuOrderTop";
            this.mnuOrderTop.Size = new System.Drawing.Size(184, 22);
            this.mnuOrderTop.Text = "最前面に移動";
            this.mnuOrderTop.Click += new System.EventHandler(this.mnuOrderTop_Click);
            // 
            // mnuOrderBottom
            // 
            this.mnuOrderBottom.Image = global::JsDrawControl.Properties.Resources.Bottom;
            this.mnuOrderBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuOrderBottom.Name = "mnuOrderBottom";
            this.mnuOrderBottom.Size = new System.Drawing.Size(184, 22);
            this.mnuOrderBottom.Text = "最背面に移動";
            this.mnuOrderBottom.Click += new System.EventHandler(this.mnuOrderBottom_Click);
            // 
            // mnuOrderUp
            // 
            this.mnuOrderUp.Image = global::JsDrawControl.Properties.Resources.Up;
            this.mnuOrderUp.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuOrderUp.Name = "mnuOrderUp";
            this.mnuOrderUp.Size = new System.Drawing.Size(184, 22);
            this.mnuOrderUp.Text = "前面に移動";
            this.mnuOrderUp.Click += new System.EventHandler(this.mnuOrderUp_Click);
            // 
            // mnuOrderDown
            // 
            this.mnuOrderDown.Image = global::JsDrawControl.Properties.Resources.Down;
            this.mnuOrderDown.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuOrderDown.Name = "mnuOrderDown";
            this.mnuOrderDown.Size = new System.Drawing.Size(184, 22);
            this.mnuOrderDown.Text = "背面に移動";
            this.mnuOrderDown.Click += new System.EventHandler(this.mnuOrderDown_Click);
            // 
            // mnuSeparator1
            // 
            this.mnuSeparator1.Name = "mnuSeparator1";
            this.mnuSeparator1.Size = new System.Drawing.Size(181, 6);
            // 
            // mnuAddText
            // 
            this.mnuAddText.Image = global::JsDrawControl.Properties.Resources.Text;
            this.mnuAddText.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuAddText.Name = "mnuAddText";
            this.mnuAddText.Size = new System.Drawing.Size(184, 22);
            this.mnuAddText.Text = "テキストの追加";
            this.mnuAddText.Click += new System.EventHandler(this.mnuAddText_Click);
            // 
            // mnuEditText
            // 
            this.mnuEditText.Image = global::JsDrawControl.Properties.Resources.Text;
            this.mnuEditText.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuEditText.Name = "mnuEditText";
            this.mnuEditText.Size = new System.Drawing.Size(184, 22);
            this.mnuEditText.Text = "テキストの編集";
            this.mnuEditText.Click += new System.EventHandler(this.mnuEditText_Click);
            // 
            // mnuEditItem
            // 
            this.mnuEditItem.Name = "mnuEditItem";
            this.mnuEditItem.Size = new System.Drawing.Size(184, 22);
            this.mnuEditItem.Text = "アイテムの編集";
            this.mnuEditItem.Click += new System.EventHandler(this.mnuEditItem_Click);
            // 
            // mnuEditItemEnd
            // 
            this.mnuEditItemEnd.Name = "mnuEditItemEnd";
            this.mnuEditItemEnd.Size = new System.Drawing.Size(184, 22);
            this.mnuEditItemEnd.Text = "アイテムの編集終了";
            this.mnuEditItemEnd.Click += new System.EventHandler(this.mnuEditItemEnd_Click);
            // 
            // mnuSeparator2
            // 
            this.mnuSeparator2.Name = "mnuSeparator2";
            this.mnuSeparator2.Size = new System.Drawing.Size(181, 6);
            // 
            // mnuGrouping
            // 
            this.mnuGrouping.Image = global::JsDrawControl.Properties.Resources.Grouping;
            this.mnuGrouping.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuGrouping.Name = "mnuGrouping";
            this.mnuGrouping.Size = new System.Drawing.Size(184, 22);
            this.mnuGrouping.Text = "グループ化";
            this.mnuGrouping.Click += new System.EventHandler(this.mnuGrouping_Click);
            // 
            // mnuUnGrouping
            // 
            this.mnuUnGrouping.Image = global::JsDrawControl.Properties.Resources.UnGrouping;
            this.mnuUnGrouping.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuUnGrouping.Name = "mnuUnGrouping";
            this.mnuUnGrouping.Size = new System.Drawing.Size(184, 22);
            this.mnuUnGrouping.Text = "グループ解除";
            this.mnuUnGrouping.Click += new System.EventHandler(this.mnuUnGrouping_Click);
            // 
            // mnuSeparator3
            // 
            this.mnuSeparator3.Name = "mnuSeparator3";
            this.mnuSeparator3.Size = new System.Drawing.Size(181, 6);
            // 
            // mnuCut
            // 
            this.mnuCut.Image = global::JsDrawControl.Properties.Resources.Cut;
            this.mnuCut.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuCut.Name = "mnuCut";
            this.mnuCut.Size = new System.Drawing.Size(184, 22);
            this.mnuCut.Text = "切り取り";
            this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Image = global::JsDrawControl.Properties.Resources.Copy;
            this.mnuCopy.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.Size = new System.Drawing.Size(184, 22);
            this.mnuCopy.Text = "コピー";
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuPaste
            // 
            this.mnuPaste.Image = global::JsDrawControl.Properties.Resources.Paste;
            this.mnuPaste.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuPaste.Name = "mnuPaste";
            this.mnuPaste.Size = new System.Drawing.Size(184, 22);
            this.mnuPaste.Text = "貼り付け";
            this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // mnuSeparator4
            // 
            this.mnuSeparator4.Name = "mnuSeparator4";
            this.mnuSeparator4.Size = new System.Drawing.Size(181, 6);
            // 
            // mnuUndo
            // 
            this.mnuUndo.Image = global::JsDrawControl.Properties.Resources.Undo;
            this.mnuUndo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.Size = new System.Drawing.Size(184, 22);
            this.mnuUndo.Text = "元に戻す";
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            // 
            // mnuRedo
            // 
            this.mnuRedo.Image = global::JsDrawControl.Properties.Resources.Redo;
            this.mnuRedo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuRedo.Name = "mnuRedo";
            this.mnuRedo.Size = new System.Drawing.Size(184, 22);
            this.mnuRedo.Text = "やり直し";
            this.mnuRedo.Click += new System.EventHandler(this.mnuRedo_Click);
            // 
            // mnuSeparator5
            // 
            this.mnuSeparator5.Name = "mnuSeparator5";
            this.mnuSeparator5.Size = new System.Drawing.Size(181, 6);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Image = global::JsDrawControl.Properties.Resources.Batsu;
            this.mnuDelete.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(184, 22);
            this.mnuDelete.Text = "削除";
            this.mnuDelete.Click += new System.EventHandler((sender, e) => this.RemoveSelectedItem());
            // 
            // JsDrawView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.rulerCorner);
            this.Controls.Add(this.textEditor);
            this.Controls.Add(this.scrollBarCorner);
            this.Name = "JsDrawView";
            this.Size = new System.Drawing.Size(242, 242);
            this.menuItem.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
