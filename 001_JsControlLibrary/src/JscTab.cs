/*
 * Renders a tab strip user control that hosts JscPanel children and shows only the selected one
 * beneath a hand-drawn 30-pixel strip. Drawing is done off-screen: every tab is painted in five
 * state bands into _tabImage, the close, scroll and drop-down glyphs go into _btnImage, and
 * DrawScreenImage composes the visible strip from both into _screenImage, which RefleshScreen and
 * OnPaint copy to the control. Collection events rebuild widths and bitmaps in the order
 * SetTabWidth, Create*, Draw*, DrawScreenImage, RefleshScreen. DrawScreenImage also leaves behind
 * _tabAreaWidth and the button rectangles that CheckActiveArea, SetLeftTabIndex and TabScroll
 * read. Mouse handlers track hover and press state in shared fields and act on release, while
 * close, move, split, drag and status requests are raised as events for the owner.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;

using JsControlLibrary.Properties;
using JsControlLibrary.EventArgs;
using JsControlLibrary.Exception;

namespace JsControlLibrary
{
    /// <summary>
    /// シンプルなタブ形式のコントロールを表示します。
    /// </summary>
    public partial class JscTab : UserControl
    {
        /// <summary>
        /// タブのデフォルトの最大幅。
        /// </summary>
        protected const int TAB_MAX_WIDTH = 250;

        /// <summary>
        /// タブのデフォルトの最小幅。
        /// </summary>
        protected const int TAB_MIN_WIDTH = 100;

        /// <summary>
        /// タブエリアの高さ
        /// </summary>
        protected const int TAB_HEIGHT = 30;

        /// <summary>
        /// タブの高さ
        /// </summary>
        protected const int TAB_DEF_HEIGHT = 27;

        /// <summary>
        /// 選択されているタブの高さ
        /// </summary>
        protected const int TAB_SEL_HEIGHT = 27;

        /// <summary>
        /// タブの左端の幅
        /// </summary>
        protected const int TAB_LEFT_WIDTH = 32;

        /// <summary>
        /// タブのデフォルト状態のイメージのY位置。
        /// </summary>
        protected const int TAB_DEF_INDEX = 0;

        /// <summary>
        /// タブのアクティブ状態のイメージのY位置。
        /// </summary>
        protected const int TAB_ACT_INDEX = 1;

        /// <summary>
        /// タブのマウスダウン状態のイメージのY位置。
        /// </summary>
        protected const int TAB_DWN_INDEX = 2;

        /// <summary>
        /// 選択されているタブのデフォルト状態のイメージのY位置。
        /// </summary>
        protected const int TAB_SEL_INDEX = 3;

        /// <summary>
        /// 選択されているタブのアクティブ状態のイメージのY位置。
        /// </summary>
        protected const int TAB_ACT_SEL_INDEX = 4;

        /// <summary>
        /// タブボタンのサイズ。
        /// </summary>
        protected const int BUTTON_SIZE = 16;

        /// <summary>
        /// タブボタンのデフォルト状態のイメージのY位置。
        /// </summary>
        protected const int BUTTON_DEF_INDEX = 0;

        /// <summary>
        /// タブボタンのアクティブ状態のイメージのY位置。
        /// </summary>
        protected const int BUTTON_ACT_INDEX = 1;

        /// <summary>
        /// タブボタンのマウスダイン状態のイメージのY位置。
        /// </summary>
        protected const int BUTTON_DOWN_INDEX = 2;

        /// <summary>
        /// 閉じるボタンのイメージのX位置。
        /// </summary>
        protected const int CLOSE_BTN_INDEX = 0;

        /// <summary>
        /// 右ボタンのイメージのX位置。
        /// </summary>
        protected const int RIGHT_BTN_INDEX = 1;

        /// <summary>
        /// 左ボタンのイメージのX位置。
        /// </summary>
        protected const int LEFT_BTN_INDEX = 2;

        /// <summary>
        /// ドロップダウンボタンのイメージのX位置。
        /// </summary>
        protected const int DOWN_BTN_INDEX = 3;

        /// <summary>
        /// ボタンの状態。
        /// </summary>
        protected enum ActiveButton
        {
            /// <summary>
            /// アクティブではない
            /// </summary>
            None,
            /// <summary>
            /// 閉じるボタンがアクティブ
            /// </summary>
            Close,
            /// <summary>
            /// 左ボタンがアクティブ
            /// </summary>
            Left,
            /// <summary>
            /// 右ボタンがアクティブ
            /// </summary>
            Right,
            /// <summary>
            /// ドロップダウンボタンがアクティブ
            /// </summary>
            Down
        }

        /// <summary>
        /// タブスステータスを取得要求を処理します。
        /// </summary>
        [Description("タブスステータスを取得要求を処理します。")]
        [Category("タブイベント")]
        public event GetTabStatus_EventHandler GetTabStatus;

        /// <summary>
        /// パネルが閉じられる前に発生します。
        /// </summary>
        [Description("パネルが閉じられる前に発生します。")]
        [Category("タブイベント")]
        public event ClosePanel_EventHandler ClosePanel;

        /// <summary>
        /// パネルが閉じられた後に発生します。
        /// </summary>
        [Description("パネルが閉じられた後に発生します。")]
        [Category("タブイベント")]
        public event ClosedPanel_EventHandler ClosedPanel;

        /// <summary>
        /// パネルを移動するときに発生します。
        /// </summary>
        [Description("パネルを移動するときに発生します。")]
        [Category("タブイベント")]
        public event MovePanel_EventHandler MovePanel;

        /// <summary>
        /// タブを分割するときに発生します。
        /// </summary>
        [Description("タブを分割するときに発生します。")]
        [Category("タブイベント")]
        public event TabSplit_EventHandler TabSplit;

        /// <summary>
        /// パネルをドラッグした時に発生します。
        /// </summary>
        [Description("パネルをドラッグした時に発生します。")]
        [Category("タブイベント")]
        public event PanelDrag_EventHandler PanelDrag;

        /// <summary>
        /// パネルの選択状態が変更された時に発生します。
        /// </summary>
        [Description("パネルの選択状態が変更された時に発生します。")]
        [Category("タブイベント")]
        public event PanelSelectedChanged_EventHandler PanelSelectedChanged;

        /// <summary>
        /// イメージのロックに使用するオブジェクト
        /// </summary>
        protected object _imgLock = new object();

        /// <summary>
        /// タブに表示するパネル。
        /// </summary>
        protected JscPanelCollection _panels;

        /// <summary>
        /// 選択されているパネルのインデックス
        /// </summary>
        protected int _selectedIndex = -1;

        /// <summary>
        /// TRUEならアクティブ状態
        /// </summary>
        protected bool _activeFlag;

        /// <summary>
        /// 選択状態の変更がユーザーのクリック等に起因するものならTRUE
        /// </summary>
        protected bool _isUserAction;

        /// <summary>
        /// 描画用のイメージ
        /// </summary>
        protected Bitmap _screenImage = null;

        /// <summary>
        /// タブの表示に使用するイメージ
        /// </summary>
        protected Bitmap _tabImage = null;

        /// <summary>
        /// ボタンの表示に使用するイメージ
        /// </summary>
        protected Bitmap _btnImage = null;

        /// <summary>
        /// 現在のタブの幅
        /// </summary>
        protected int _tabWidth = 0;

        /// <summary>
        /// タブを表示できる幅
        /// </summary>
        protected int _tabAreaWidth = 0;

        /// <summary>
        /// コンストラクタが処理を行いたいときにTRUEに設定する
        /// </summary>
        protected bool _initFlag = false;

        /// <summary>
        /// アクティブ状態のタブのインデックス
        /// </summary>
        protected int _activeTabIndex = -1;

        /// <summary>
        /// タブのメニューを開いたタブのインデックス
        /// </summary>
        protected int _menuTabIndex = -1;

        /// <summary>
        /// アクティブ状態のボタン
        /// </summary>
        protected ActiveButton _activeButton = ActiveButton.None;

        /// <summary>
        /// マウスダウンならTRUE
        /// </summary>
        protected bool _mouseDown = false;

        /// <summary>
        /// 左端に表示されているタブのインデックス
        /// </summary>
        protected int _leftTabIndex = 0;

        /// <summary>
        /// パネルがドラッグされていたらTRUE
        /// </summary>
        protected bool _panelDrag = false;

        /// <summary>
        /// マウスダウン時のポイント
        /// </summary>
        protected Point _mouseDownPoint;

        /// <summary>
        /// マウス移動時のポイント
        /// </summary>
        protected Point _mouseMovePoint;

        /// <summary>
        /// ドロップダウンボタンの表示位置
        /// </summary>
        protected Rectangle _downButtonRect = Rectangle.Empty;

        /// <summary>
        /// 左ボタンの表示位置
        /// </summary>
        protected Rectangle _leftButtonRect = Rectangle.Empty;

        /// <summary>
        /// 右ボタンの表示位置
        /// </summary>
        protected Rectangle _rightButtonRect = Rectangle.Empty;

        /// <summary>
        /// タブに表示するパネルを取得、設定します。
        /// </summary>
        [Description("タブに表示するパネルを取得、設定します。")]
        [Category("デザイン")]
        public virtual JscPanelCollection Panels
        {
            // The collection is created once in the constructor and there is no setter, so callers
            // add and remove panels through this one instance and the control reacts through its
            // events.
            get { return _panels; }
        }

        /// <summary>
        /// 選択されているパネルのインデックスを取得、設定します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // Valid range is 0 to Count - 1. With no panels every value throws, so -1 can
                // never be set through this property; only the collection handlers write -1
                // directly.
                if (value < 0 || _panels.Count <= value)
                {
                    throw new OutOfIndexException("指定されたインデックスのパネルは存在しません。");
                }

                // Exactly one panel ends up visible: the target is shown and every other panel is
                // hidden. Visible is only written when it differs, which avoids needless show and
                // hide work on panels already in the right state.
                for (int i = 0; i < _panels.Count; i++)
                {
                    if (value == i)
                    {
                        if (!_panels[i].Visible)
                        {
                            _panels[i].Visible = true;
                        }
                    }
                    else
                    {
                        if (_panels[i].Visible)
                        {
                            _panels[i].Visible = false;
                        }
                    }
                }

                // The index must be stored before SetLeftTabIndex, which scrolls the strip so the
                // newly selected tab fits inside _tabAreaWidth. DrawScreenImage must then run
                // before RefleshScreen, because RefleshScreen only copies the bitmap that
                // DrawScreenImage produced.
                _selectedIndex = value;

                SetLeftTabIndex();
                DrawScreenImage();
                RefleshScreen();

                // The panel is sized before it is made visible, so it appears at the current
                // client size. PanelSelectedChanged fires on every set, even when value equals the
                // old index. It carries _isUserAction, which OnMouseDown raises only around its
                // own assignment.
                JscPanel panel = _panels[_selectedIndex];
                SetPanelSize(panel);
                panel.Visible = true;
                SendPanelSelectedChangedEventArgs(panel);
            }
        }

        /// <summary>
        /// 選択されているパネルを取得、設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual JscPanel SelectedPanel
        {
            get
            {
                JscPanel ret = null;
                // With no selection (-1) this returns null instead of indexing the collection.
                if (0 <= _selectedIndex)
                {
                    ret = _panels[_selectedIndex];
                }
                return ret;
            }
            set
            {
                // A panel that is not in the collection gives a negative index and is rejected
                // with the same exception as an out-of-range SelectedIndex. Otherwise selection
                // goes through the SelectedIndex setter and all of its side effects.
                int index = _panels.IndexOf(value);
                if (index < 0 || _panels.Count <= index)
                {
                    throw new OutOfIndexException("指定されたアイテムは存在しません。");
                }
                SelectedIndex = index;
            }
        }

        /// <summary>
        /// JscTabクラスの新しいインスタンスを初期化します。
        /// </summary>
        public JscTab()
        {
            // InitializeComponent assigns Size, which raises OnResize before any bitmap exists.
            // _initFlag is still false at that point, so OnResize returns at once.
            InitializeComponent();

            // The control keeps its layout in step with the collection only through these four
            // handlers, so changes made by any caller go through them.
            _panels = new JscPanelCollection();

            _panels.PanelInsert += new PanelInsert_EventHandler(panels_PanelInsert);
            _panels.PanelRemove += new PanelRemove_EventHandler(panels_PanelRemove);
            _panels.PanelOrderChanged += new PanelOrderChanged_EventHandler(panels_PanelOrderChanged);
            _panels.PanelClear += new PanelClear_EventHandler(panels_PanelClear);

            //イメージ作成
            _initFlag = true;
            // Order matters here. The tab width must be known before the tab bitmap is sized, both
            // bitmaps must exist before they are drawn, and the tab and button images must be
            // drawn before DrawScreenImage composes them. With no panels yet, _tabImage stays null
            // and only the baseline and drop-down button are drawn.
            SetTabWidth();
            CreateTabImage();
            CreateBtnImage();
            CreateScreenImage();
            DrawTabImage();
            DrawButtonImage();
            DrawScreenImage();
        }

        /// <summary>
        /// Loadイベントを発生させないようにします。
        /// </summary>
        /// <param name="e">空のEventArgsオブジェクト</param>
        protected override void OnLoad(System.EventArgs e)
        {
        }

        /// <summary>
        /// 画面表示用イメージを作成します。
        /// </summary>
        protected virtual void CreateScreenImage()
        {
            // _imgLock stops the bitmap from being disposed and replaced while DrawScreenImage or
            // RefleshScreen is using it.
            lock (_imgLock)
            {
                if (_screenImage != null)
                {
                    _screenImage.Dispose();
                }
                // Width is clamped to at least 10 pixels, so a collapsed control (width 0) still
                // gets a valid Bitmap. Height is always the 30-pixel strip.
                _screenImage = new Bitmap(this.Width <= 10 ? 10 : this.Width, TAB_HEIGHT, PixelFormat.Format32bppArgb);
            }
        }

        /// <summary>
        /// タブイメージを作成します。
        /// </summary>
        protected virtual void CreateTabImage()
        {
            // The strip holds every tab side by side at _tabWidth each, for example 4 panels × 100
            // = 400 pixels. With no panels the width is 0, so _tabImage stays null and the drawing
            // code skips the tabs.
            int wid = _tabWidth * _panels.Count;
            lock (_imgLock)
            {
                if (_tabImage != null)
                {
                    _tabImage.Dispose();
                }
                _tabImage = null;

                if (0 < wid)
                {
                    // Five 30-pixel bands stacked vertically, one per state, picked later by
                    // TAB_HEIGHT × the *_INDEX constants: default, hover, pressed, selected,
                    // selected while focused.
                    _tabImage = new Bitmap(wid, TAB_HEIGHT * 5, PixelFormat.Format32bppArgb);
                }
            }
        }

        /// <summary>
        /// ボタンイメージを作成します。
        /// </summary>
        protected virtual void CreateBtnImage()
        {
            lock (_imgLock)
            {
                if (_btnImage != null)
                {
                    _btnImage.Dispose();
                }
                _btnImage = null;

                // Three 16-pixel columns (default, hover, pressed) by four 16-pixel rows (close ×,
                // left arrow, right arrow, down arrow), which gives a 48 × 64 bitmap.
                _btnImage = new Bitmap(BUTTON_SIZE * 3, BUTTON_SIZE * 4, PixelFormat.Format32bppArgb);
            }
        }

        /// <summary>
        /// 画面表示用イメージを描画します。
        /// </summary>
        protected virtual void DrawScreenImage()
        {
            //ボタンエリア初期化
            _downButtonRect = Rectangle.Empty;
            // The left and right rectangles stay empty unless the overflow branch below fills
            // them. An empty rectangle never matches in CheckActiveArea, so those buttons cannot
            // be hovered or clicked when every tab fits.
            _leftButtonRect = Rectangle.Empty;
            _rightButtonRect = Rectangle.Empty;

            lock (_imgLock)
            {
                using (Graphics g = Graphics.FromImage(_screenImage))
                {
                    g.PageUnit = GraphicsUnit.Pixel;
                    // The whole strip is repainted from scratch each time. The baseline sits at y
                    // = 24 (TAB_DEF_HEIGHT - 3), under the tabs.
                    g.Clear(this.BackColor);

                    //罫線を引く
                    g.DrawLine(Pens.DimGray, new Point(0, TAB_DEF_HEIGHT - 3), new Point(this.Width, TAB_DEF_HEIGHT - 3));

                    //タブを描画
                    if (_tabImage != null && 0 < _panels.Count)
                    {
                        // When the strip is scrolled, drawing starts one tab early so that only
                        // the last TAB_LEFT_WIDTH pixels of the previous tab peek in at the left.
                        // Example: _tabWidth 100, _leftTabIndex 2 gives idx 1, sp = -(99 - 32) =
                        // -67 and gp = 99. Tab 1 is drawn from x -67 so its right end shows at
                        // 0–32, and tab 2 starts at x 32.
                        int idx = 0;
                        int sp = 0;
                        int gp = 0;
                        if (0 < _leftTabIndex)
                        {
                            idx = _leftTabIndex - 1;
                            sp = -(_tabWidth - 1 - TAB_LEFT_WIDTH);
                            gp = idx * (_tabWidth - 1);
                        }
                        for (int i = idx; i < _panels.Count; i++)
                        {
                            // srcRect is the destination on the screen bitmap and gripRect is the
                            // source inside _tabImage (DrawImage takes destination then source).
                            // gp walks the strip horizontally, and the band Y chosen below selects
                            // the state.
                            Rectangle srcRect = new Rectangle(sp, 0, _tabWidth, TAB_DEF_HEIGHT - 4);
                            Rectangle gripRect = new Rectangle(0 + gp, 0, _tabWidth, TAB_DEF_HEIGHT - 4);
                            Rectangle btnRect = new Rectangle(sp + _tabWidth - 19, 6, 16, 16);
                            Rectangle imgRect = new Rectangle(0, 0, BUTTON_SIZE, BUTTON_SIZE);

                            // The selected tab is drawn 2 pixels taller (25 instead of 23), so it
                            // covers the baseline at y 24 and looks joined to the panel below. The
                            // focused or unfocused band depends on _activeFlag, which OnEnter and
                            // OnLeave set.
                            if (i == _selectedIndex)
                            {
                                //選択されているタブのY位置を調整
                                srcRect.Height += 2;
                                gripRect.Height += 2;

                                //選択されてるタブ
                                if (_activeFlag)
                                {
                                    gripRect.Y = TAB_HEIGHT * TAB_ACT_SEL_INDEX;
                                }
                                else
                                {
                                    gripRect.Y = TAB_HEIGHT * TAB_SEL_INDEX;
                                }
                            }
                            else
                            {
                                //選択されていないタブ
                                if (_activeTabIndex == i)
                                {
                                    // An unselected tab under the mouse uses the pressed band
                                    // while the left button is held over the tab body. When the
                                    // pointer is over its close button it stays in the hover band.
                                    if (_mouseDown && _activeButton == ActiveButton.None)
                                    {
                                        gripRect.Y = TAB_HEIGHT * TAB_DWN_INDEX;
                                    }
                                    else
                                    {
                                        gripRect.Y = TAB_HEIGHT * TAB_ACT_INDEX;
                                    }
                                }
                                else
                                {
                                    gripRect.Y = TAB_HEIGHT * TAB_DEF_INDEX;
                                }
                            }

                            // The close glyph uses row 0 of _btnImage. Its column moves to 16 on
                            // hover and to 32 (TAB_LEFT_WIDTH, the same as 2 × BUTTON_SIZE) while
                            // pressed, but only for the tab under the mouse. Every other tab shows
                            // the default gray ×.
                            if (_activeButton == ActiveButton.Close && i == _activeTabIndex)
                            {
                                //閉じるボタン
                                if (_mouseDown)
                                {
                                    imgRect.X = TAB_LEFT_WIDTH;
                                }
                                else
                                {
                                    imgRect.X = BUTTON_SIZE;
                                }
                            }

                            // The tab is drawn first and its close glyph on top, 19 pixels in from
                            // its right edge and 6 pixels down.
                            g.DrawImage(_tabImage, srcRect, gripRect, GraphicsUnit.Pixel);
                            g.DrawImage(_btnImage, btnRect, imgRect, GraphicsUnit.Pixel);

                            // Tabs step by _tabWidth - 1, so neighbours share a one-pixel border.
                            // The same stride is assumed by CheckActiveArea's close-button math
                            // and by GetTabAreas.
                            sp += _tabWidth - 1;
                            gp += _tabWidth - 1;
                        }
                    }

                    //ボタンを描画
                    if (_btnImage != null)
                    {
                        // _tabAreaWidth starts as the space left of the drop-down button, for
                        // example 275 - 16 - 1 = 258. It is shrunk below if scroll buttons are
                        // needed. CheckActiveArea, SetLeftTabIndex and TabScroll all read this
                        // value, so they rely on DrawScreenImage having run since the last size or
                        // count change.
                        Brush brush = new SolidBrush(this.BackColor);
                        _tabAreaWidth = this.Width - BUTTON_SIZE - 1;

                        //ドロップダウンボタン
                        _downButtonRect = new Rectangle(_tabAreaWidth, 6, 16, 16);
                        Rectangle latestBtnRect = new Rectangle(0, BUTTON_SIZE * DOWN_BTN_INDEX, BUTTON_SIZE, BUTTON_SIZE);
                        // The rectangle is filled with the back color first so any tab pixels that
                        // spilled under the button area are hidden.
                        g.FillRectangle(brush, _tabAreaWidth - 2, 0, BUTTON_SIZE + 3, TAB_DEF_HEIGHT - 2);

                        // As with the close glyph, the column moves 16 pixels for hover and 32 for
                        // pressed inside the down-arrow row.
                        if (_activeButton == ActiveButton.Down)
                        {
                            if (_mouseDown)
                            {
                                latestBtnRect.X += TAB_LEFT_WIDTH;
                            }
                            else
                            {
                                latestBtnRect.X += BUTTON_SIZE;
                            }
                        }

                        g.DrawImage(_btnImage, _downButtonRect, latestBtnRect, GraphicsUnit.Pixel);

                        // Scroll buttons appear only when the full strip is wider than the space
                        // left of the drop-down button. Each takes 16 more pixels. With Width 275:
                        // right button at 242, left button at 226, and _tabAreaWidth ends at 226.
                        if (_tabImage != null && _tabAreaWidth < _tabImage.Width)
                        {
                            // The right button reads row 2 of _btnImage (y 32, the right-pointing
                            // triangle). The left button below reads row 1 (y 16, the
                            // left-pointing one).
                            _tabAreaWidth = _tabAreaWidth - BUTTON_SIZE;

                            //右ボタン
                            _rightButtonRect = new Rectangle(_tabAreaWidth, 6, 16, 16);
                            Rectangle rightBtnRect = new Rectangle(0, TAB_LEFT_WIDTH, BUTTON_SIZE, BUTTON_SIZE);
                            g.FillRectangle(brush, _tabAreaWidth - 2, 0, BUTTON_SIZE + 2, TAB_DEF_HEIGHT - 2);

                            if (_activeButton == ActiveButton.Right)
                            {
                                if (_mouseDown)
                                {
                                    rightBtnRect.X += TAB_LEFT_WIDTH;
                                }
                                else
                                {
                                    rightBtnRect.X += BUTTON_SIZE;
                                }
                            }

                            g.DrawImage(_btnImage, _rightButtonRect, rightBtnRect, GraphicsUnit.Pixel);

                            _tabAreaWidth = _tabAreaWidth - BUTTON_SIZE;

                            //左ボタン
                            _leftButtonRect = new Rectangle(_tabAreaWidth, 6, BUTTON_SIZE, BUTTON_SIZE);
                            Rectangle leftBtnRect = new Rectangle(0, BUTTON_SIZE, BUTTON_SIZE, BUTTON_SIZE);
                            g.FillRectangle(brush, _tabAreaWidth - 2, 0, BUTTON_SIZE + 2, TAB_DEF_HEIGHT - 2);

                            if (_activeButton == ActiveButton.Left)
                            {
                                if (_mouseDown)
                                {
                                    leftBtnRect.X += TAB_LEFT_WIDTH;
                                }
                                else
                                {
                                    leftBtnRect.X += BUTTON_SIZE;
                                }
                            }

                            g.DrawImage(_btnImage, _leftButtonRect, leftBtnRect, GraphicsUnit.Pixel);
                        }

                        // The vertical separator marks the final edge of the tab area, whether or
                        // not scroll buttons were added.
                        g.DrawLine(Pens.DimGray, _tabAreaWidth - 2, 0, _tabAreaWidth - 2, TAB_DEF_HEIGHT - 3);
                    }
                }
            }
        }

        /// <summary>
        /// タブイメージを描画します。
        /// </summary>
        protected virtual void DrawTabImage()
        {
            // With no panels there is no tab bitmap and nothing to draw.
            if (_tabImage == null)
            {
                return;
            }

            lock (_imgLock)
            {
                using (Graphics g = Graphics.FromImage(_tabImage))
                {
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.Clear(this.BackColor);

                    // Each call paints every panel's tab into its own band. That is why any title
                    // change, count change or width change redraws the whole bitmap instead of a
                    // single tab.
                    DrawDefaultTabImage(g);
                    DrawActiveTabImage(g);
                    DrawDownTabImage(g);
                    DrawSelectTabImage(g);
                    DrawActiveSelectTabImage(g);
                }
            }
        }

        /// <summary>
        /// デフォルト状態のタブを描画します。
        /// </summary>
        /// <param name="g">タブの描画先</param>
        protected virtual void DrawDefaultTabImage(Graphics g)
        {
            //デフォルト状態のタブを描画
            Rectangle rect = new Rectangle(0, TAB_HEIGHT * TAB_DEF_INDEX + 2, _tabWidth, TAB_DEF_HEIGHT);
            // Default band: tabs filled with the back color, gray title. Each tab is placed at x =
            // i × (_tabWidth - 1), matching the stride used when composing the screen.
            foreach (JscPanel panel in _panels)
            {
                Point[] pts = GetTabDrawPoints(rect);
                // The outline is drawn in dim gray and a white copy inset by one pixel is drawn
                // inside it, giving a highlight edge. The title rectangle later in the loop is 20
                // pixels narrower than the tab to leave room for the close glyph.
                Point[] ptsIn = GetTabDrawPoints(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 1));
                Brush brush = new SolidBrush(this.BackColor);

                GraphicsPath gp = new GraphicsPath();
                gp.AddBeziers(pts);
                gp.CloseFigure();

                g.FillPath(brush, gp);
                g.DrawBeziers(Pens.DimGray, pts);
                g.DrawBeziers(Pens.White, ptsIn);

                //パネルのタイトル
                DrawUtil.DrawStringWithAdjust(g, panel.Title, this.Font, Brushes.Gray, new Rectangle(rect.X + 3, rect.Y + 5, rect.Width - 20, rect.Height - 5), panel.IsChanged);

                rect.X += _tabWidth - 1;
            }
        }

        /// <summary>
        /// アクティブ状態のタブを描画します。
        /// </summary>
        /// <param name="g">タブの描画先</param>
        protected virtual void DrawActiveTabImage(Graphics g)
        {
            //アクティブ状態のタブを描画
            Rectangle rect = new Rectangle(0, TAB_HEIGHT * TAB_ACT_INDEX + 2, _tabWidth, TAB_DEF_HEIGHT);
            // Hover band: a vertical light-blue gradient over the whole tab, with the upper half
            // overpainted in the gradient's lighter color for a two-tone look. Titles are black.
            foreach (JscPanel panel in _panels)
            {
                Point[] pts = GetTabDrawPoints(rect);
                Point[] ptsUp = GetTabDrawPoints(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height / 2 - 2));
                Point[] ptsIn = GetTabDrawPoints(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2));

                LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(255, 225, 243, 252), Color.FromArgb(255, 167, 217, 245), LinearGradientMode.Vertical);

                GraphicsPath gp = new GraphicsPath();
                gp.AddBeziers(pts);
                gp.CloseFigure();

                g.FillPath(brush, gp);
                gp.Reset();
                gp.AddBeziers(ptsUp);
                gp.CloseFigure();

                Brush brush2 = new SolidBrush(Color.FromArgb(255, 225, 243, 252));
                g.FillPath(brush2, gp);
                g.DrawBeziers(Pens.DimGray, pts);
                g.DrawBeziers(Pens.White, ptsIn);

                //パネルのタイトル
                DrawUtil.DrawStringWithAdjust(g, panel.Title, this.Font, Brushes.Black, new Rectangle(rect.X + 3, rect.Y + 5, rect.Width - 20, rect.Height - 5), panel.IsChanged);

                rect.X += _tabWidth - 1;
            }
        }

        /// <summary>
        /// ダウン状態のタブを描画します。
        /// </summary>
        /// <param name="g">タブの描画先</param>
        protected virtual void DrawDownTabImage(Graphics g)
        {
            //ダウン状態のタブを描画
            Rectangle rect = new Rectangle(0, TAB_HEIGHT * TAB_DWN_INDEX + 2, _tabWidth, TAB_DEF_HEIGHT);
            // Pressed band: a flat blue-violet fill with a black title. It is used only while the
            // left button is held on an unselected tab.
            foreach (JscPanel panel in _panels)
            {
                Point[] pts = GetTabDrawPoints(rect);
                Point[] ptsIn = GetTabDrawPoints(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 1));
                Brush brush = new SolidBrush(Color.FromArgb(255, 180, 190, 255)); ;

                GraphicsPath gp = new GraphicsPath();
                gp.AddBeziers(pts);
                gp.CloseFigure();

                g.FillPath(brush, gp);
                g.DrawBeziers(Pens.DimGray, pts);
                g.DrawBeziers(Pens.White, ptsIn);

                //パネルのタイトル
                DrawUtil.DrawStringWithAdjust(g, panel.Title, this.Font, Brushes.Black, new Rectangle(rect.X + 3, rect.Y + 5, rect.Width - 20, rect.Height - 5), panel.IsChanged);

                rect.X += _tabWidth - 1;
            }
        }

        /// <summary>
        /// 選択状態のタブを描画します。
        /// </summary>
        /// <param name="g">タブの描画先</param>
        protected virtual void DrawSelectTabImage(Graphics g)
        {
            //選択状態のタブを描画
            Rectangle rect = new Rectangle(0, TAB_HEIGHT * TAB_SEL_INDEX + 2, _tabWidth, TAB_DEF_HEIGHT);
            // Selected-but-unfocused band. It matches the default band except that the title is
            // black.
            foreach (JscPanel panel in _panels)
            {
                Point[] pts = GetTabDrawPoints(rect);
                Point[] ptsIn = GetTabDrawPoints(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 1));
                Brush brush = new SolidBrush(this.BackColor);

                GraphicsPath gp = new GraphicsPath();
                gp.AddBeziers(pts);
                gp.CloseFigure();

                g.FillPath(brush, gp);
                g.DrawBeziers(Pens.DimGray, pts);
                g.DrawBeziers(Pens.White, ptsIn);

                //パネルのタイトル
                DrawUtil.DrawStringWithAdjust(g, panel.Title, this.Font, Brushes.Black, new Rectangle(rect.X + 3, rect.Y + 5, rect.Width - 20, rect.Height - 5), panel.IsChanged);

                rect.X += _tabWidth - 1;
            }
        }

        /// <summary>
        /// 選択状態かつアクティブ状態のタブを描画します。
        /// </summary>
        /// <param name="g">タブの描画先</param>
        protected virtual void DrawActiveSelectTabImage(Graphics g)
        {
            //選択状態かつアクティブ状態のタブを描画
            Rectangle rect = new Rectangle(0, TAB_HEIGHT * TAB_ACT_SEL_INDEX + 2, _tabWidth, TAB_DEF_HEIGHT);
            // Selected-and-focused band: a white-to-back-color gradient whose upper half is
            // overpainted solid white.
            foreach (JscPanel panel in _panels)
            {
                Point[] pts = GetTabDrawPoints(rect);
                Point[] ptsUp = GetTabDrawPoints(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height / 2 - 2));
                Point[] ptsIn = GetTabDrawPoints(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2));

                LinearGradientBrush brush = new LinearGradientBrush(rect, Color.White, this.BackColor, LinearGradientMode.Vertical);

                GraphicsPath gp = new GraphicsPath();
                gp.AddBeziers(pts);
                gp.CloseFigure();

                g.FillPath(brush, gp);
                gp.Reset();
                gp.AddBeziers(ptsUp);
                gp.CloseFigure();

                Brush brush2 = Brushes.White;
                g.FillPath(brush2, gp);
                g.DrawBeziers(Pens.DimGray, pts);
                g.DrawBeziers(Pens.White, ptsIn);

                //パネルのタイトル
                DrawUtil.DrawStringWithAdjust(g, panel.Title, this.Font, Brushes.Black, new Rectangle(rect.X + 3, rect.Y + 5, rect.Width - 20, rect.Height - 5), panel.IsChanged);

                rect.X += _tabWidth - 1;
            }
        }

        /// <summary>
        /// タブの形状をなす点の配列を取得します。
        /// </summary>
        /// <param name="rect">タブの形状をなす矩形</param>
        /// <returns>タブの形状をなす点の配列</returns>
        protected virtual Point[] GetTabDrawPoints(Rectangle rect)
        {
            // The 16 points form one start point plus five cubic Bézier segments for DrawBeziers.
            // The left edge runs up to Top + 8, then come a rounded top-left corner, the top edge,
            // a rounded top-right corner, and the right edge back down to Bottom. Repeating a
            // control point makes a segment straight. The bottom is left open; CloseFigure closes
            // it when the shape is filled.
            Point[] pts =
            {
                new Point(rect.Left, rect.Bottom),
                new Point(rect.Left, rect.Bottom),

                new Point(rect.Left, rect.Top + 8),
                new Point(rect.Left, rect.Top + 8),

                new Point(rect.Left,  rect.Top + 1),
                new Point(rect.Left + 1, rect.Top),

                new Point(rect.Left + 8, rect.Top),
                new Point(rect.Left + 8, rect.Top),

                new Point(rect.Right - 9,  rect.Top),
                new Point(rect.Right - 9,  rect.Top),

                new Point(rect.Right - 2,  rect.Top),
                new Point(rect.Right - 1,  rect.Top + 1),

                new Point(rect.Right - 1,  rect.Top + 8),
                new Point(rect.Right - 1,  rect.Top + 8),

                new Point(rect.Right - 1, rect.Bottom),
                new Point(rect.Right - 1, rect.Bottom)
            };
            // A new array is returned on each call, so callers may keep or alter it freely.
            return pts;
        }

        /// <summary>
        /// ボタンイメージを描画します。
        /// </summary>
        protected virtual void DrawButtonImage()
        {
            // The bitmap is cleared to black and black is then made transparent, so the glyph
            // background has alpha 0 and the tab underneath shows through when the glyph is drawn
            // onto the strip.
            using (Graphics g = Graphics.FromImage(_btnImage))
            {
                g.Clear(Color.Black);
            }
            _btnImage.MakeTransparent(Color.Black);

            using (Graphics g = Graphics.FromImage(_btnImage))
            {
                g.PageUnit = GraphicsUnit.Pixel;

                // Column x offsets are 0, 16 (TAB_LEFT_WIDTH is 32) for default, hover and
                // pressed. Hover and pressed cells get a filled box with a blue frame, and default
                // cells have only a gray glyph.
                Rectangle closeBtnDef = new Rectangle(0, 0, 15, 15);
                Rectangle closeBtnAct = new Rectangle(16, 0, 15, 15);
                Rectangle closeBtnDwn = new Rectangle(TAB_LEFT_WIDTH, 0, 15, 15);

                Brush overBrush = new SolidBrush(Color.FromArgb(255, 192, 225, 255));
                Brush downBrush = new SolidBrush(Color.FromArgb(255, 167, 217, 245));

                // Row 0 holds the close × drawn as text in a bold 9-point font. The later rows use
                // filled triangles instead. font2 is created but no glyph below draws with it.
                Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Bold, GraphicsUnit.Point);
                g.DrawString("×", font, Brushes.Gray, 0, closeBtnDef.Top + 3);
                g.FillRectangle(overBrush, closeBtnAct);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnAct);
                g.DrawString("×", font, Brushes.Black, closeBtnAct.Left, closeBtnAct.Top + 3);
                g.FillRectangle(downBrush, closeBtnDwn);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnDwn);
                g.DrawString("×", font, Brushes.Black, closeBtnDwn.Left, closeBtnDwn.Top + 3);

                Font font2 = new Font("ＭＳ ゴシック", 12, FontStyle.Regular, GraphicsUnit.Point);

                // Each of the following blocks moves all three cells down 16 pixels to the next
                // row. Row 1 is a left-pointing triangle (apex at Left + 5), used by the left
                // scroll button.
                closeBtnDef.Y += 16;
                g.FillPolygon(Brushes.Gray, new Point[]
                    {
                        new Point(closeBtnDef.Right - 5, closeBtnDef.Top + 2), 
                        new Point(closeBtnDef.Left + 5, closeBtnDef.Top + 8), 
                        new Point(closeBtnDef.Right - 5, closeBtnDef.Bottom - 2)
                    });

                closeBtnAct.Y += 16;
                g.FillRectangle(overBrush, closeBtnAct);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnAct);
                g.FillPolygon(Brushes.Black, new Point[]
                    {
                        new Point(closeBtnAct.Right - 5, closeBtnAct.Top + 2), 
                        new Point(closeBtnAct.Left + 5, closeBtnAct.Top + 8), 
                        new Point(closeBtnAct.Right - 5, closeBtnAct.Bottom - 2)
                    });

                closeBtnDwn.Y += 16;
                g.FillRectangle(downBrush, closeBtnDwn);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnDwn);
                g.FillPolygon(Brushes.Black, new Point[]
                    {
                        new Point(closeBtnDwn.Right - 5, closeBtnDwn.Top + 2), 
                        new Point(closeBtnDwn.Left + 5, closeBtnDwn.Top + 8), 
                        new Point(closeBtnDwn.Right - 5, closeBtnDwn.Bottom - 2)
                    });

                closeBtnDef.Y += 16;
                // Row 2 is a right-pointing triangle (apex at Right - 5), read by the right scroll
                // button at y 32.
                g.FillPolygon(Brushes.Gray, new Point[]
                    {
                        new Point(closeBtnDef.Left + 5, closeBtnDef.Top + 3), 
                        new Point(closeBtnDef.Right - 5, closeBtnDef.Top + 8), 
                        new Point(closeBtnDef.Left + 5, closeBtnDef.Bottom - 2)
                    });

                closeBtnAct.Y += 16;
                g.FillRectangle(overBrush, closeBtnAct);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnAct);
                g.FillPolygon(Brushes.Black, new Point[]
                    {
                        new Point(closeBtnAct.Left + 5, closeBtnAct.Top + 3), 
                        new Point(closeBtnAct.Right - 5, closeBtnAct.Top + 8), 
                        new Point(closeBtnAct.Left + 5, closeBtnAct.Bottom - 2)
                    });

                closeBtnDwn.Y += 16;
                g.FillRectangle(downBrush, closeBtnDwn);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnDwn);
                g.FillPolygon(Brushes.Black, new Point[]
                    {
                        new Point(closeBtnDwn.Left + 5, closeBtnDwn.Top + 3), 
                        new Point(closeBtnDwn.Right - 5, closeBtnDwn.Top + 8), 
                        new Point(closeBtnDwn.Left + 5, closeBtnDwn.Bottom - 2)
                    });

                closeBtnDef.Y += 16;
                // Row 3 is a downward triangle, read by the drop-down button at BUTTON_SIZE ×
                // DOWN_BTN_INDEX = 48.
                g.FillPolygon(Brushes.Gray, new Point[]
                    {
                        new Point(closeBtnDef.Left + 3, closeBtnDef.Top + 6), 
                        new Point(closeBtnDef.Right - 3, closeBtnDef.Top + 6), 
                        new Point(closeBtnDef.Left + 7, closeBtnDef.Bottom - 4)
                    });

                closeBtnAct.Y += 16;
                g.FillRectangle(overBrush, closeBtnAct);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnAct);
                g.FillPolygon(Brushes.Black, new Point[]
                    {
                        new Point(closeBtnAct.Left + 3, closeBtnAct.Top + 6), 
                        new Point(closeBtnAct.Right - 3, closeBtnAct.Top + 6), 
                        new Point(closeBtnAct.Left + 7, closeBtnAct.Bottom - 4)
                    });

                closeBtnDwn.Y += 16;
                g.FillRectangle(downBrush, closeBtnDwn);
                g.DrawRectangle(Pens.DodgerBlue, closeBtnDwn);
                g.FillPolygon(Brushes.Black, new Point[]
                    {
                        new Point(closeBtnDwn.Left + 3, closeBtnDwn.Top + 6), 
                        new Point(closeBtnDwn.Right - 3, closeBtnDwn.Top + 6), 
                        new Point(closeBtnDwn.Left + 7, closeBtnDwn.Bottom - 4)
                    });
            }
        }

        /// <summary>
        /// 表示されている領域を再描画します。
        /// </summary>
        protected virtual void RefleshScreen()
        {
            // CreateGraphics paints straight onto the control outside a Paint cycle, so state
            // changes show at once. A later Paint repaints the same bitmap through the overload
            // below.
            using (Graphics g = this.CreateGraphics())
            {
                RefleshScreen(g);
            }
        }

        /// <summary>
        /// 指定したGraphicsで表示されている領域を再描画します。
        /// </summary>
        protected virtual void RefleshScreen(Graphics g)
        {
            lock (_imgLock)
            {
                // Only the 30-pixel strip is copied. The panel area below is handled by OnPaint
                // and the hosted panel itself.
                g.DrawImage(_screenImage, 0, 0);
            }
        }

        /// <summary>
        /// コントロールのサイズが変更されたときの処理を行います。
        /// </summary>
        /// <param name="e">空のEventArgsオブジェクト</param>
        protected override void OnResize(System.EventArgs e)
        {
            // base.OnResize runs first so Resize subscribers are notified even during
            // InitializeComponent, when the early return below skips the bitmap work.
            base.OnResize(e);

            //処理が早い
            if (!_initFlag)
            {
                return;
            }

            // The tab bitmap is rebuilt only when the computed width actually changes, for example
            // when the width crosses a multiple of 250 × panel count. The screen bitmap is always
            // rebuilt because its width follows the control.
            int bkTabWid = _tabWidth;
            SetTabWidth();
            if (_tabWidth != bkTabWid)
            {
                CreateTabImage();
                DrawTabImage();
            }

            // Scrolling is reset and then recomputed, so after a resize the strip scrolls only as
            // far as needed to keep the selected tab in view. SetLeftTabIndex here still uses the
            // _tabAreaWidth from the previous DrawScreenImage.
            _leftTabIndex = 0;
            SetLeftTabIndex();

            CreateScreenImage();
            DrawScreenImage();
            RefleshScreen();

            // The selected panel is resized to fill the new client area below the strip.
            if (0 <= _selectedIndex)
            {
                SetPanelSize(_panels[_selectedIndex]);
            }
        }

        /// <summary>
        /// Paintイベントを発生させます。
        /// </summary>
        /// <param name="e">描画先となるGraphicsが含まれているPaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // OnPaintBackground is suppressed, so this handler paints everything the control owns:
            // the cached strip, then the area under it in the back color.
            base.OnPaint(e);

            RefleshScreen(e.Graphics);

            //パネル部分だけこのタイミングで描画

            if (TAB_DEF_HEIGHT < e.ClipRectangle.Bottom)
            {
                // Filling is skipped when the invalidated region lies entirely within the strip,
                // which saves a redraw of the panel area during strip-only updates.
                Brush brush = new SolidBrush(this.BackColor);
                e.Graphics.FillRectangle(brush, new Rectangle(0, TAB_HEIGHT, this.Width, this.Height - TAB_HEIGHT));
            }
        }

        /// <summary>
        /// Enterイベントを発生させます。
        /// </summary>
        /// <param name="e">空のEventArgsオブジェクト</param>
        protected override void OnEnter(System.EventArgs e)
        {
            // Focus entering the control switches the selected tab to the focused band. The flag
            // must be set before redrawing because DrawScreenImage reads it.
            _activeFlag = true;

            DrawScreenImage();
            RefleshScreen();

            base.OnEnter(e);
        }

        /// <summary>
        /// Leaveイベントを発生さます。
        /// </summary>
        /// <param name="e">空のEventArgsオブジェクト</param>
        protected override void OnLeave(System.EventArgs e)
        {
            // Losing focus returns the selected tab to the unfocused band.
            _activeFlag = false;

            DrawScreenImage();
            RefleshScreen();

            base.OnLeave(e);
        }

        /// <summary>
        /// OnPaintBackgroundをオーバーライドは何も行なわないようにする。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// 表示する背景イメージを取得します。
        /// </summary>
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                // The property always reports no background image. The override has no setter
                // body, so a background image is never part of what this control paints.
                return null;
            }
        }

        /// <summary>
        /// BackgroundImageに設定された画像を表示する方法を決めるImageLayoutを取得します。
        /// </summary>
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
        }

        /// <summary>
        /// _panelsにアイテムが追加された時の処理を行います。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">アイテムを特定するためのインデックス</param>
        protected virtual void panels_PanelInsert(object sender, PanelInsertEventArgs e)
        {
            // A new panel starts hidden, and only SelectedIndex shows panels. It is added to
            // Controls so it becomes a child of this control, and its title-change event is hooked
            // so the tab text is redrawn.
            e.Panel.Visible = false;

            e.Panel.ChengeTitle += new EventHandler(Panel_ChengeTitle);

            this.Controls.Add(e.Panel);
            SetTabWidth();
            SetLeftTabIndex();
            CreateTabImage();
            CreateScreenImage();
            DrawTabImage();
            DrawScreenImage();
            RefleshScreen();

            // The first panel added to an empty control is selected automatically, which makes it
            // visible and raises PanelSelectedChanged. Later inserts leave the selection index
            // unchanged.
            if (_panels.Count == 1)
            {
                SelectedIndex = 0;
            }
        }

        /// <summary>
        /// _panelsからアイテムが取り外された時の処理を行います。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">アイテムを特定するためのインデックス</param>
        protected virtual void panels_PanelRemove(object sender, PanelRemoveEventArgs e)
        {
            // The title handler is unhooked and the panel is removed from Controls before the
            // selection is fixed up.
            e.Panel.Visible = false;

            e.Panel.ChengeTitle -= new EventHandler(Panel_ChengeTitle);

            this.Controls.Remove((Control)e.Panel);

            // Removing at or before the selection moves the selection left by one. Example:
            // selected 2, remove 1 → 1; remove 2 → 1 (the previous tab); remove 3 → stays 2. If
            // tab 0 was selected and removed, the index drops to -1 and is set back to 0 when
            // panels remain. With no panels left it stays -1.
            if (e.Index <= _selectedIndex)
            {
                _selectedIndex--;
                if (_selectedIndex < 0 && 0 < _panels.Count)
                {
                    _selectedIndex = 0;
                }
            }

            // The panel now at the selected index is shown and sized if it was hidden. No
            // PanelSelectedChanged event is raised on this path.
            if (0 <= _selectedIndex)
            {
                JscPanel panel = _panels[_selectedIndex];
                if (!panel.Visible)
                {
                    SetPanelSize(panel);
                    panel.Visible = true;
                }
            }

            // Removal changes the count, so the width, scroll position and both bitmaps are
            // recomputed, in the same order as an insert.
            SetTabWidth();
            SetLeftTabIndex();
            CreateTabImage();
            CreateScreenImage();
            DrawTabImage();
            DrawScreenImage();
            RefleshScreen();
        }

        /// <summary>
        /// _panelsのアイテムの順序が変更された場合の処理を行います。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">変更前と変更のインデックスを含むオブジェクト</param>
        protected virtual void panels_PanelOrderChanged(object sender, PanelOrderChangedEventArgs e)
        {
            // The count is unchanged, so the tab width is kept and only the scroll position and
            // images are refreshed to the new order. _selectedIndex is not remapped here.
            SetLeftTabIndex();
            CreateTabImage();
            CreateScreenImage();
            DrawTabImage();
            DrawScreenImage();
            RefleshScreen();
        }

        /// <summary>
        /// _panelsがクリアされた場合の処理を行います。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">空のオブジェクト</param>
        protected virtual void panels_PanelClear(object sender, PanelClearEventArgs e)
        {
            // The selection is cleared, and title handlers are unhooked from every panel the clear
            // event reports. Controls.Clear then drops every child control at once.
            _selectedIndex = -1;
            if (e.Panels != null)
            {
                foreach (JscPanel panel in e.Panels)
                {
                    panel.ChengeTitle -= new EventHandler(Panel_ChengeTitle);
                }
            }

            this.Controls.Clear();

            SetTabWidth();
            CreateTabImage();
            CreateScreenImage();
            DrawTabImage();
            DrawScreenImage();
            RefleshScreen();
        }

        /// <summary>
        /// Panelで_panelCaptionが変更されときの処理を行います。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Panel_ChengeTitle(object sender, System.EventArgs e)
        {
            // Titles live only in _tabImage, so a title change needs the whole tab bitmap redrawn
            // before the strip is composed again.
            DrawTabImage();
            DrawScreenImage();
            RefleshScreen();
        }

        /// <summary>
        /// MouseDownイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントデータを含むMouseEventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Drag and press state is reset on every press, so a right-click never continues an
            // earlier left-button drag.
            _panelDrag = false;
            _mouseDown = false;

            if (e.Button == MouseButtons.Left)
            {
                _mouseDownPoint = e.Location;
                _mouseMovePoint = e.Location;
                _mouseDown = true;
                // Capturing the mouse keeps move and up events coming when the pointer leaves the
                // control mid-drag. Focus is taken only when the control is not already active,
                // and that raises OnEnter.
                this.Capture = true;
                if (!_activeFlag)
                {
                    this.Focus();
                }

                // Over a button (close, scroll or drop-down) the press only redraws the pressed
                // glyph. The action happens in OnMouseUp when the release lands on the same
                // button.
                if (_activeButton != ActiveButton.None)
                {
                    DrawScreenImage();
                    RefleshScreen();
                    return;
                }

                // A press on a tab body selects it at once. _isUserAction is true only during the
                // setter call, and the finally block clears it even if the setter throws.
                if (0 <= _activeTabIndex)
                {
                    try
                    {
                        _isUserAction = true;
                        SelectedIndex = _activeTabIndex;
                    }
                    finally
                    {
                        _isUserAction = false;
                    }
                }
            }
            else
            {
                // Any non-left button over a tab opens the tab context menu at the pointer.
                // ShowTabMenu does nothing unless GetTabStatus has a subscriber.
                if (0 <= _activeTabIndex)
                {
                    ShowTabMenu(e.Location);
                }
            }
        }

        /// <summary>
        /// MouseMoveイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントデータを含むMouseEventArgs</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While the left button is held, moves are treated as a possible tab drag. A drag
            // starts only on a tab body, not on a button, and uses the tab pressed at mouse-down.
            if (_mouseDown && e.Button == MouseButtons.Left)
            {
                _mouseMovePoint = e.Location;
                if (_activeButton == ActiveButton.None && 0 <= _activeTabIndex)
                {
                    JscPanel panel = _panels[_activeTabIndex];

                    // The first event past the threshold sends PanelDragStatus.Start; once
                    // dragging, each move sends PanelDragStatus.Move.
                    if (_panelDrag)
                    {
                        //移動途中
                        SendPanelDragEvent(panel, PanelDragStatus.Move, e.Location);
                    }
                    else
                    {
                        //ドラッグ開始
                        int wid = Math.Abs(_mouseDownPoint.X - e.Location.X);
                        int hei = Math.Abs(_mouseDownPoint.Y - e.Location.Y);

                        //小さな動きの場合はドラッグしたことにしない
                        if (10 <= wid || 10 <= hei)
                        {
                            // The threshold is 10 pixels on either axis from the press point. For
                            // example, a move of (5, 12) starts a drag, while (9, 9) does not.
                            SendPanelDragEvent(panel, PanelDragStatus.Start, e.Location);
                            _panelDrag = true;
                        }
                    }
                }
            }
            else
            {
                // Without the left button held this is hover tracking. The mouse is captured while
                // the pointer is over a tab or button, so the move that leaves the control is
                // still received and clears the hover highlight.
                if (CheckActiveArea(e))
                {
                    //TAB上
                    if (!this.Capture)
                    {
                        this.Capture = true;
                    }
                }
                else
                {
                    //TABの外
                    if (this.Capture)
                    {
                        this.Capture = false;
                    }
                }
                // Any move without the left button clears the press and drag flags, so a release
                // that happens outside the control cannot leave stale state behind.
                _mouseDown = false;
                _panelDrag = false;
            }
        }

        /// <summary>
        /// MouseUpイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントデータを含むMouseEventArgs</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A release with no recorded press (for example after CancelPanelDrag) is ignored.
            if (_mouseDown)
            {
                _mouseDown = false;

                this.Capture = false;

                // A drag ends with an End event for the tab that was dragged, and no button or
                // selection action follows.
                if (_panelDrag)
                {
                    JscPanel panel = _panels[_activeTabIndex];
                    SendPanelDragEvent(panel, PanelDragStatus.End, e.Location);
                    _panelDrag = false;
                    return;
                }

                // The tab and button from the press are kept, and then the release point is
                // hit-tested again. An action runs only if the button is the same at both press
                // and release, so dragging off a button cancels it.
                int activeTabIdx = _activeTabIndex;
                ActiveButton activeBtn = _activeButton;

                CheckActiveArea(e);

                if (activeBtn == _activeButton)
                {
                    switch (_activeButton)
                    {
                        case ActiveButton.None:
                            //アクティブエリアでもない場合
                            break;

                        case ActiveButton.Close:
                            //閉じるボタン
                            if (0 <= _activeTabIndex && _activeTabIndex == activeTabIdx)
                            {
                                // Close also requires the same tab at press and release.
                                // ClosePanel can cancel. Otherwise RemoveAt runs
                                // panels_PanelRemove, which fixes the selection and redraws, and
                                // then ClosedPanel is raised with the removed panel.
                                JscPanel panel = _panels[activeTabIdx];
                                if (!SendClosePanelEvent(panel))
                                {
                                    _panels.RemoveAt(activeTabIdx);
                                    SendClosedPanelEvent(panel);
                                }
                            }
                            ClearButtonStatus();

                            break;

                        case ActiveButton.Left:
                            //左ボタンがクリックされた
                            TabScroll(-1);
                            ClearButtonStatus();
                            break;

                        case ActiveButton.Right:
                            //右ボタンがクリックされた
                            TabScroll(1);
                            ClearButtonStatus();
                            break;

                        case ActiveButton.Down:
                            //ドロップダウンボタンがクリックされた
                            ShowPanelMenu(new Point(_downButtonRect.Left, _downButtonRect.Bottom));
                            // The panel list opens just under the drop-down button. The hover
                            // state is then reset and the strip redrawn.
                            ClearButtonStatus();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// デフォルトで表示されるパネル切り替えメニューのクリック時の処理を行います。
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        protected virtual void menuPanel_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // ShowPanelMenu adds one item per panel in collection order, so the clicked item's
            // position is also the panel index.
            SelectedIndex = menuPanel.Items.IndexOf(e.ClickedItem);
        }

        private void menuPanel_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // When the panel list closes, the drop-down button's highlight is cleared and the
            // strip redrawn.
            _activeButton = ActiveButton.None;
            DrawScreenImage();
            RefleshScreen();
        }

        /// <summary>
        /// 指定したポイントが有効なエリアであるかを調べます。
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        /// <returns>TRUEなら有効なエリア</returns>
        protected virtual bool CheckActiveArea(MouseEventArgs e)
        {
            // The tab hit band is y 3 to 24 (btnBottom = 3 + 27 - 5 = 25, exclusive). The checks
            // run in order left, right, drop-down, then tabs, so the first match wins and the
            // others are skipped.
            int btnTop = 3;
            int btnBottom = btnTop + TAB_DEF_HEIGHT - 5;
            int activeTab = -1;
            bool cap = false;

            ActiveButton actBtn = ActiveButton.None;

            //左ボタン
            if (_leftButtonRect.Contains(e.Location))
            {
                // The left button counts as hovered only when there is something to scroll back
                // to.
                if (0 < _leftTabIndex)
                {
                    actBtn = ActiveButton.Left;
                }
            }
            //右ボタン
            else if (_rightButtonRect.Contains(e.Location))
            {
                // _rightButtonRect is only non-empty after DrawScreenImage found _tabImage
                // non-null, so _tabImage exists here. The button is active while the strip past
                // the current left tab, plus the 32-pixel peek, is still wider than the tab area.
                if (_tabAreaWidth < _tabImage.Width - _tabWidth * _leftTabIndex + TAB_LEFT_WIDTH)
                {
                    actBtn = ActiveButton.Right;
                }
            }
            //プルダウンボタン
            else if (_downButtonRect.Contains(e.Location))
            {
                // The drop-down button is inert when there are no panels to list.
                if (0 < _panels.Count)
                {
                    actBtn = ActiveButton.Down;
                }
            }
            //各タブ
            else if (0 < _panels.Count && btnTop <= e.Y && e.Y < btnBottom && e.X < _tabAreaWidth)
            {
                // Screen x is converted to a position along the full strip by undoing the scroll
                // offset. With _leftTabIndex 0 no offset applies.
                Point pt = e.Location;
                if (0 < _leftTabIndex)
                {
                    pt.X = pt.X + _tabWidth * _leftTabIndex - TAB_LEFT_WIDTH;
                }
                // Example: _tabWidth 100, _leftTabIndex 2, mouse x 50 gives 50 + 200 - 32 = 218,
                // and 218 / 100 = tab 2. At x 10 the result is 178, tab 1, so the partly shown tab
                // at the left can still be clicked.
                activeTab = pt.X / _tabWidth;
                if (activeTab < _panels.Count)
                {
                    // The close glyph position in strip coordinates matches DrawScreenImage: 19
                    // pixels in from the tab's right edge. Example: tab 2 at width 100 spans 3 ×
                    // 99 - 19 = 278 to 294 in x, and y 6 to 21.
                    Rectangle closeBtnRect = new Rectangle((activeTab + 1) * (_tabWidth - 1) - 19, 6, BUTTON_SIZE, BUTTON_SIZE);

                    if (closeBtnRect.Contains(pt))
                    {
                        //閉じるボタンの上
                        actBtn = ActiveButton.Close;
                    }
                }
                else
                {
                    activeTab = -1;
                }
            }

            // The strip is redrawn only when the hovered tab or button actually changes, so
            // ordinary mouse moves within one tab cost nothing.
            if (_activeTabIndex != activeTab || _activeButton != actBtn)
            {
                _activeTabIndex = activeTab;
                _activeButton = actBtn;
                DrawScreenImage();
                RefleshScreen();
            }

            // The return value is true whenever anything is under the pointer. OnMouseMove uses it
            // to decide on capture, and OnMouseUp ignores it.
            if (_activeButton != ActiveButton.None || 0 <= _activeTabIndex)
            {
                cap = true;
            }

            return cap;
        }

        /// <summary>
        /// タブのスクロールを行います。
        /// </summary>
        /// <param name="direction">-1(左方向)/1(右方向)の２つ</param>
        protected virtual void TabScroll(int direction)
        {
            // The direction is -1 or 1. The left scroll stops at tab 0.
            if (direction < 0)
            {
                //左ボタン
                if (0 < _leftTabIndex)
                {
                    _leftTabIndex--;
                    DrawScreenImage();
                    RefleshScreen();
                }
            }
            else
            {
                //右ボタン
                if (_tabAreaWidth < _tabImage.Width - _tabWidth * _leftTabIndex)
                {
                    // The right scroll advances one tab while the strip from the current left tab
                    // onward is still wider than the tab area. Example: 6 tabs × 100 = 600 wide,
                    // area 226: left 0 → 1 (600 > 226) … and it stops once 600 - 100 × left ≤ 226,
                    // that is at left 4.
                    _leftTabIndex++;
                    DrawScreenImage();
                    RefleshScreen();
                }
            }
        }

        /// <summary>
        /// タブの幅を設定します。
        /// </summary>
        protected virtual void SetTabWidth()
        {
            // Each tab gets 250 pixels unless that overflows the control. Then the width is shared
            // equally, but never below 100. Example: Width 600 with 3 panels gives 600 / 3 = 200.
            // Width 275 with 4 panels gives 68, clamped to 100, and the scroll buttons appear.
            // With 0 panels the width stays 250.
            _tabWidth = TAB_MAX_WIDTH;
            if (this.Width < _tabWidth * _panels.Count)
            {
                _tabWidth = Convert.ToInt32(this.Width / _panels.Count);
                if (_tabWidth < TAB_MIN_WIDTH)
                {
                    _tabWidth = TAB_MIN_WIDTH;
                }
            }
        }

        /// <summary>
        /// 左端に表示するタブのインデックスを設定します。
        /// </summary>
        protected virtual void SetLeftTabIndex()
        {
            // If the selection is left of the first visible tab, the strip scrolls straight to it.
            // With no selection (-1) the left index follows to -1, which the drawing and hit-test
            // code treat like 0 because they only test 0 < _leftTabIndex.
            if (_selectedIndex < _leftTabIndex)
            {
                _leftTabIndex = _selectedIndex;
                return;
            }
            // The width needed runs from the left tab through the selected one plus the 32-pixel
            // peek, and tabs are dropped from the left until it fits. Example: _tabWidth 100, area
            // 226, left 0, selected 3: 4 × 99 + 32 = 428, then 329, then 230, then 131, leaving
            // left 3.
            int tabBtnW = (_selectedIndex - _leftTabIndex + 1) * (_tabWidth - 1) + TAB_LEFT_WIDTH;
            if (_tabAreaWidth < tabBtnW)
            {
                while (_tabAreaWidth < tabBtnW && _leftTabIndex < _selectedIndex)
                {
                    tabBtnW = tabBtnW - (_tabWidth - 1);
                    _leftTabIndex++;
                }
            }
        }

        /// <summary>
        /// パネルのサイズを設定します。
        /// </summary>
        /// <param name="panel">対象パネル</param>
        protected virtual void SetPanelSize(JscPanel panel)
        {
            // The panel fills the client area below the strip with a 3-pixel side margin. Example:
            // a 275 × 239 control gives a 269 × 207 panel at (3, 29). The position is set only
            // when the size differs, so unchanged panels are not moved.
            int wid = this.Width - 6;
            int hei = this.Height - TAB_HEIGHT - 2;

            if (panel.Width != wid || panel.Height != hei)
            {
                panel.Top = TAB_HEIGHT - 1;
                panel.Left = 3;
                panel.Size = new Size(wid, hei);
            }
        }

        /// <summary>
        /// タブの描画エリアを取得します。
        /// </summary>
        /// <returns>タブの描画エリア</returns>
        public Rectangle[] GetTabAreas()
        {
            // The array has Count + 1 rectangles: one per tab, plus one just past the last tab.
            // They are in screen coordinates with the same scroll offset as CheckActiveArea and
            // stepped by _tabWidth - 1. Each starts at y 3, and its height is set to the bottom
            // value 25.
            int top = 3;
            int bottom = top + TAB_DEF_HEIGHT - 5;
            Rectangle[] panelRects = new Rectangle[_panels.Count + 1];
            Point pt = new Point(0, 0);
            if (0 < _leftTabIndex)
            {
                pt.X = pt.X - (_tabWidth * _leftTabIndex - TAB_LEFT_WIDTH);
            }
            for (int i = 0; i <= _panels.Count; i++)
            {
                panelRects[i] = new Rectangle(pt.X, top, _tabWidth, bottom);
                pt.X += _tabWidth - 1;
            }

            return panelRects;
        }

        /// <summary>
        /// パネルのドラッグをキャンセルします。
        /// </summary>
        public virtual void CancelPanelDrag()
        {
            // This does something only during an actual drag. It raises Cancel with the last move
            // point and clears the press state, so the coming MouseUp does nothing.
            if (_mouseDown && _panelDrag)
            {
                JscPanel panel = _panels[_activeTabIndex];

                SendPanelDragEvent(panel, PanelDragStatus.Cancel, _mouseMovePoint);
                _mouseDown = false;
                _panelDrag = false;
            }
        }

        /// <summary>
        /// タブ切り替えメニューを表示します。
        /// </summary>
        /// <param name="pt">左上位置</param>
        protected virtual void ShowPanelMenu(Point pt)
        {
            // The list is rebuilt from the current titles on every open, which keeps item
            // positions equal to panel indices for menuPanel_ItemClicked.
            menuPanel.Items.Clear();
            foreach (JscPanel panel in _panels)
            {
                menuPanel.Items.Add(panel.Title);
            }
            menuPanel.Show(this, pt);
        }

        /// <summary>
        /// タブのメニューを表示します。
        /// </summary>
        /// <param name="pt">左上位置</param>
        protected virtual void ShowTabMenu(Point pt)
        {
            // The owner supplies the group layout and this control's group index through
            // GetTabStatus. Without a subscriber no context menu is shown. The defaults are Single
            // and -1.
            if (GetTabStatus != null)
            {
                GetTabStatusEventArgs args = new GetTabStatusEventArgs(PanelLayout.Single, -1);
                GetTabStatus(this, args);

                bool moveHoz = false;
                bool moveVer = false;
                bool moveLeft = false;
                bool moveRight = false;

                // Move items depend on group index and layout. In group 0, Horizontal shows Down
                // and Virtical shows Right. Group 1 with Horizontal shows Up. Group 2 with
                // Virtical shows Left. Every other combination, including index -1, shows no move
                // item.
                switch (args.TabIndex)
                {
                    case 0:
                        switch (args.PanelLayout)
                        {
                            case PanelLayout.Horizontal:
                                moveVer = true;
                                break;
                            case PanelLayout.Virtical:
                                moveRight = true;
                                break;
                        }
                        break;
                    case 1:
                        switch (args.PanelLayout)
                        {
                            case PanelLayout.Virtical:
                                //Up
                                break;
                            case PanelLayout.Horizontal:
                                moveHoz = true;
                                break;
                        }
                        break;
                    case 2:
                        switch (args.PanelLayout)
                        {
                            case PanelLayout.Horizontal:
                                //Up
                                break;
                            case PanelLayout.Virtical:
                                moveLeft = true;
                                break;
                        }
                        break;
                }

                menuMoveUp.Visible = moveHoz;
                menuMoveDown.Visible = moveVer;
                menuMoveLeft.Visible = moveLeft;
                menuMoveRight.Visible = moveRight;

                bool splitVer = false;
                bool splitHoz = false;
                bool splitNon = false;

                // Split items offer every layout except the current one: Single offers vertical
                // and horizontal, Horizontal offers none and vertical, Virtical offers none and
                // horizontal.
                switch (args.PanelLayout)
                {
                    case PanelLayout.Single:
                        splitVer = true;
                        splitHoz = true;
                        break;
                    case PanelLayout.Horizontal:
                        splitNon = true;
                        splitVer = true;
                        break;
                    case PanelLayout.Virtical:
                        splitNon = true;
                        splitHoz = true;
                        break;
                }

                menuSplitHorizontal.Visible = splitHoz;
                menuSplitVertical.Visible = splitVer;
                menuSplitNon.Visible = splitNon;

                // Mono はメニューを開いた後もタブにマウス移動(0,0)を送り、_activeTabIndex を外すため、
                // メニューの対象のタブを覚えておく
                _menuTabIndex = _activeTabIndex;
                menuTab.Show(this, pt);
            }
        }

        /// <summary>
        /// パネルを移動するときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuMoveUp_Click(object sender, System.EventArgs e)
        {
            // Uses the right-clicked tab kept by ShowTabMenu.
            JscPanel panel = _panels[_menuTabIndex];

            SendMovePanelEvent(panel);
            ClearButtonStatus();
        }

        /// <summary>
        /// パネルを移動するときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuMoveDown_Click(object sender, System.EventArgs e)
        {
            // This does the same as menuMoveUp_Click. The event args carry only the panel.
            JscPanel panel = _panels[_menuTabIndex];

            SendMovePanelEvent(panel);
            ClearButtonStatus();
        }

        /// <summary>
        /// パネルを移動するときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuMoveLeft_Click(object sender, System.EventArgs e)
        {
            // This does the same as menuMoveUp_Click and uses the tab saved when the menu opened.
            JscPanel panel = _panels[_menuTabIndex];

            SendMovePanelEvent(panel);
            ClearButtonStatus();
        }

        /// <summary>
        /// パネルを移動するときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuMoveRight_Click(object sender, System.EventArgs e)
        {
            // This does the same as menuMoveUp_Click and uses the tab saved when the menu opened.
            JscPanel panel = _panels[_menuTabIndex];

            SendMovePanelEvent(panel);
            ClearButtonStatus();
        }

        /// <summary>
        /// パネルを閉じるときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuClose_Click(object sender, System.EventArgs e)
        {
            // The close follows the same cancellable sequence as the close button, but removes by
            // panel through Remove instead of by index. panels_PanelRemove still fixes up the
            // selection.
            JscPanel panel = _panels[_menuTabIndex];

            if (!SendClosePanelEvent(panel))
            {
                _panels.Remove(panel);
                SendClosedPanelEvent(panel);
            }
            ClearButtonStatus();
        }

        /// <summary>
        /// パネルレイアウトを変更するときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuSplitNon_Click(object sender, System.EventArgs e)
        {
            // Only the layout request is raised here. Rearranging the groups is left to the
            // TabSplit subscriber.
            JscPanel panel = _panels[_menuTabIndex];

            SendTabSplitEvent(panel, PanelLayout.Single);
            ClearButtonStatus();
        }

        /// <summary>
        /// パネルレイアウトを変更するときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuVerticalSplit_Click(object sender, System.EventArgs e)
        {
            // Asks the TabSplit subscriber for a Virtical layout for the right-clicked tab's
            // panel.
            JscPanel panel = _panels[_menuTabIndex];

            SendTabSplitEvent(panel, PanelLayout.Virtical);
            ClearButtonStatus();
        }

        /// <summary>
        /// パネルレイアウトを変更するときに発生するイベントを起こします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void menuHorizontalSplit_Click(object sender, System.EventArgs e)
        {
            // Asks the TabSplit subscriber for a Horizontal layout for the right-clicked tab's
            // panel.
            JscPanel panel = _panels[_menuTabIndex];

            SendTabSplitEvent(panel, PanelLayout.Horizontal);
            ClearButtonStatus();
        }

        /// <summary>
        /// 全てのアクティイブボタンが非アクティブの状態にします。
        /// </summary>
        protected virtual void ClearButtonStatus()
        {
            // Hover state for tabs and buttons is dropped and the strip redrawn, so no highlight
            // remains after a menu or button action.
            _activeTabIndex = -1;
            _activeButton = ActiveButton.None;
            DrawScreenImage();
            RefleshScreen();
        }

        /// <summary>
        /// TabSplitイベントを引き起こします。
        /// </summary>
        /// <param name="panel">分割対象のパネル</param>
        /// <param name="panelLayout">分割方法</param>
        protected virtual void SendTabSplitEvent(JscPanel panel, PanelLayout panelLayout)
        {
            // The args are built even when there are no subscribers. The event is raised
            // synchronously on the calling thread.
            TabSplitEventArgs e = new TabSplitEventArgs(panel, panelLayout);

            if (TabSplit != null)
            {
                TabSplit(this, e);
            }
        }

        /// <summary>
        /// MovePanelイベントを引き起こします。
        /// </summary>
        /// <param name="panel">移動対象のパネル</param>
        protected virtual void SendMovePanelEvent(JscPanel panel)
        {
            // Raises MovePanel synchronously with the panel alone in the args.
            MovePanelEventArgs e = new MovePanelEventArgs(panel);

            if (MovePanel != null)
            {
                MovePanel(this, e);
            }
        }

        /// <summary>
        /// ClosePanelイベントを引き起こします。
        /// </summary>
        /// <param name="panel">閉じるパネル</param>
        /// <returns>処理中止ならTRUE</returns>
        protected virtual bool SendClosePanelEvent(JscPanel panel)
        {
            // Cancel starts as false, so when there is no subscriber the close goes ahead. A
            // subscriber sets Cancel to keep the panel.
            ClosePanelEventArgs e = new ClosePanelEventArgs(panel, false);
            if (ClosePanel != null)
            {
                ClosePanel(this, e);
            }
            return e.Cancel;
        }

        /// <summary>
        /// ClosedPanelイベントを引き起こします。
        /// </summary>
        /// <param name="panel">閉じられたパネル</param>
        protected virtual void SendClosedPanelEvent(JscPanel panel)
        {
            // This runs only after the panel has been removed from the collection, so handlers see
            // the collection without it.
            ClosedPanelEventArgs e = new ClosedPanelEventArgs(panel);
            if (ClosedPanel != null)
            {
                ClosedPanel(this, e);
            }
        }

        /// <summary>
        /// PanelDragイベントを発生させます。
        /// </summary>
        /// <param name="panel">ドラッグしているパネル</param>
        /// <param name="status">ドラッグ状況</param>
        /// <param name="location">マウスの現在位置</param>
        protected virtual void SendPanelDragEvent(JscPanel panel, PanelDragStatus status, Point location)
        {
            // Drag events report the pointer location in this control's client coordinates, taken
            // from the mouse events or _mouseMovePoint.
            PanelDragEventArgs e = new PanelDragEventArgs(panel, status, location);
            if (PanelDrag != null)
            {
                PanelDrag(this, e);
            }
        }

        /// <summary>
        /// PanelSelectedChangedイベントを発生させます。
        /// </summary>
        /// <param name="panel">
        /// 選択されたパネル
        /// </param>
        protected virtual void SendPanelSelectedChangedEventArgs(JscPanel panel)
        {
            // The index is looked up again from the collection, and the args carry the user-action
            // flag set by OnMouseDown.
            PanelSelectedChangedEventArgs e = new PanelSelectedChangedEventArgs(panel, _panels.IndexOf(panel), _isUserAction);
            if (PanelSelectedChanged != null)
            {
                PanelSelectedChanged(this, e);
            }
        }

    }
}
