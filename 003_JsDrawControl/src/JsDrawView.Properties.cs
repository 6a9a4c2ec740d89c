/*
 * Exposes the drawing view's designer properties and its document-editing methods. Most setters
 * compare the new value with the stored field first. Only on a real change do they pass it on to
 * the screen buffer, clipboard manager, command history or rulers, so assigning the same value
 * again triggers no redraw. The editing methods wrap their work in BeginInit/EndInit, which call
 * BeginUpdate/EndUpdate on the screen buffer. They also use BeginCommand/EndCommand and
 * SetEventFlag, always closed in finally blocks so the update is ended even when the body throws.
 * EndInit also records any pending history name held in _histCmndName, then recomputes the scroll
 * range and ruler properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using JsDrawControl.Util;
using JsDrawControl.Item;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.DataSet;
using JsDrawControl.Panel;
using JsDrawControl.ShortCut;
using JsDrawControl.History;

using System.ComponentModel;

namespace JsDrawControl
{
    public partial class JsDrawView : System.Windows.Forms.UserControl, System.ComponentModel.ISupportInitialize
    {
        #region プロパティ
        // コントロール ----------------------------------------------------

        #region ControlMode
        /// <summary>
        /// コントロールモードを設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("コントロールモードを設定します。")]
        [DefaultValue(ControlMode.Default)]
        public ControlMode ControlMode
        {
            // SetControlMode runs only when the mode differs, so assigning the current mode does
            // not repeat its side effects. This setter never writes _controlMode itself; the
            // getter returns whatever SetControlMode leaves there.
            set
            {
                // コントロールモードが変更される場合
                if (_controlMode != value)
                {
                    SetControlMode(value);
                }
            }
            // Returns the stored field, which SetControlMode and NewDocument update.
            get
            {
                return _controlMode;
            }
        }
        #endregion ControlMode

        #region Zoom
        /// <summary>
        /// ズームレベルを取得または設定します。オリジナルのサイズで表示したい場合には 1.0 を設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("ズームレベルを取得または設定します。オリジナルのサイズで表示したい場合には 1.0 を設定します。")]
        [DefaultValue(1.0f)]
        public float Zoom
        {
            get
            {
                return _zoom;
            }
            // The range check runs only on a real change, and both bounds are inclusive. With the
            // defaults 0.01 and 10.0, a value of 10.0 is accepted and 10.5 throws before anything
            // is stored.
            set
            {
                // ズームが変更される場合
                if (_zoom != value)
                {
                    // ズームの範囲が不正の場合
                    if (value < _minZoom || _maxZoom < value)
                    {
                        // 例外
                        throw new Exception(MessageMng.GetExpMessage("W010001", _minZoom, _maxZoom));
                    }

                    // The field is stored before the buffer call so that anything reading Zoom
                    // during SetZoom already sees the new level.
                    _zoom = value;
                    // Zooms around the control's centre in client pixels, using integer division.
                    // For an 800x600 control the anchor is (400,300); for 801x601 it is still
                    // (400,300).
                    _screenBuffer.SetZoom(_zoom, new Point(this.Width / 2, this.Height / 2));

                    // ズーム変更イベント
                    OnZoomChanged(this, new ZoomChangedEventArgs(_zoom));
                }
            }
        }
        #endregion Zoom

        #region MaxZoom
        /// <summary>
        /// マウスホイールを回して拡大した場合にストップをかける最大ズームレベルを取得または設定します。
        /// </summary>
        [DefaultValue(10.0f)]
        [Category("コントロール")]
        [Description("マウスホイールを回して拡大した場合にストップをかける最大ズームレベルを取得または設定します。")]
        public float MaxZoom
        {
            get
            {
                return _maxZoom;
            }
            // Only an upper limit of 10 is enforced here, and 10 itself is allowed. The value is
            // not compared against _minZoom.
            set
            {
                // 最大ズームが変更される場合
                if (_maxZoom != value)
                {
                    // 設定値が10より大きい場合
                    if (10.0f < value)
                    {
                        // 例外
                        throw new Exception(MessageMng.GetExpMessage("W010002"));
                    }

                    // The field must be updated before the clamp below. The Zoom setter validates
                    // against _maxZoom, and the clamp passes _maxZoom as the new zoom. For
                    // example, with zoom 8 and a new maximum of 5, _maxZoom becomes 5 first, then
                    // Zoom = 5 passes the range check and raises ZoomChanged.
                    _maxZoom = value;

                    // 最大ズーム値より現在ズームのほうが大きい場合
                    if (_maxZoom < _zoom)
                    {
                        // 最大ズーム値にズーム処理を行う
                        Zoom = _maxZoom;
                    }
                }
            }
        }
        #endregion MaxZoom

        #region MinZoom
        /// <summary>
        /// マウスホイールを回して縮小した場合にストップをかける最小ズームレベルを取得または設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("マウスホイールを回して縮小した場合にストップをかける最小ズームレベルを取得または設定します。")]
        [DefaultValue(0.01f)]
        public float MinZoom
        {
            get
            {
                return _minZoom;
            }
            // Values below 0.01 throw, so 0.01 itself is the smallest allowed minimum. The value
            // is not compared against _maxZoom.
            set
            {
                // 最小ズームが変更される場合
                if (_minZoom != value)
                {
                    // 設定値が0.01より小さい場合
                    if (value < 0.01f)
                    {
                        // 例外
                        throw new Exception(MessageMng.GetExpMessage("W010003"));
                    }

                    // Stored before the clamp for the same reason as MaxZoom. For example, with
                    // zoom 0.05 and a new minimum of 0.1, the Zoom setter receives 0.1, accepts
                    // it, and fires ZoomChanged.
                    _minZoom = value;

                    // 最小ズーム値より現在ズームのほうが小さい場合
                    if (_zoom < _minZoom)
                    {
                        // 最小ズーム値にズーム処理を行う
                        Zoom = _minZoom;
                    }
                }
            }
        }
        #endregion MinZoom

        #region CommnadHistoryCount
        /// <summary>
        /// 操作履歴蓄積件数を取得または設定します。
        /// このプロパティに設定した回数だけ操作のやり直しが行えます。
        /// ０以下の値を設定すると操作履歴の蓄積を行いません。
        /// </summary>
        [Category("コントロール")]
        [Description("操作履歴蓄積件数を取得または設定します。" +
            "このプロパティに設定した回数だけ操作のやり直しが行えます。" +
            "０以下の値を設定すると操作履歴の蓄積を行いません。")]
        [DefaultValue(50)]
        public int CommnadHistoryCount
        {
            get
            {
                return _commandHistoryCount;
            }
            // Negative values are clamped to 0 before the change check. So setting -3 when the
            // count is already 0 does nothing, and setting -3 when it is 50 stores 0.
            set
            {
                int stockCount = value < 0 ? 0 : value;
                if (_commandHistoryCount != stockCount)
                {
                    _commandHistoryCount = stockCount;
                    // The limit is passed straight to the history object, which keeps its own
                    // maximum.
                    _commnadHistory.MaxHistoryCount = _commandHistoryCount;
                }
            }
        }
        #endregion CommnadHistoryCount

        #region ScreenBufferSize
        /// <summary>
        /// スクリーンバッファサイズを取得または設定します。
        /// コントロールと同じサイズにしたい場合には 1 を指定します。
        /// 以降２乗倍ずつ増加します。（2を指定すると4面分、3を指定すると9面分... ）
        /// </summary>
        [Category("コントロール")]
        [Description("スクリーンバッファサイズを取得または設定します。\n" +
            "コントロールと同じサイズにしたい場合には 1 を指定します。" +
            "以降２乗倍ずつ増加します。（2を指定すると4面分、3を指定すると9面分... ）")]
        [DefaultValue(2)]
        public int ScreenBufferSize
        {
            get
            {
                return _screenBufferSize;
            }
            // The lower bound is checked before the change test, so 0 or a negative value always
            // throws. Per the description, a value of n gives n squared control-sized faces: 2
            // gives 4 and 3 gives 9.
            set
            {
                if (value < 1)
                {
                    throw new Exception(MessageMng.GetExpMessage("W010004"));
                }

                if (_screenBufferSize != value)
                {
                    _screenBufferSize = value;
                    // Only a changed value reaches the screen buffer, so re-assigning the same
                    // size does not make the buffer rebuild.
                    _screenBuffer.ScreenBufferSize = _screenBufferSize;
                }
            }
        }
        #endregion ScreenBufferSize

        #region MultiSelect
        /// <summary>
        /// アイテムを複数選択できるかどうかを設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("アイテムを複数選択できるかどうかを設定します。")]
        [DefaultValue(true)]
        public bool MultiSelect
        {
            get
            {
                return _multiSelect;
            }
            // Turning multi-select on leaves the selection as it is. Turning it off cuts the
            // selection down to one item only when more than one is selected.
            set
            {
                if (_multiSelect != value)
                {
                    _multiSelect = value;

                    if (!_multiSelect && 1 < _selectedItems.Count)
                    {
                        // 最終アイテムにより先に選択したアイテムを残しておく仕組みにしたいので
                        // 最終アイテムがnullの場合は先選択のアイテムを残すようにしておく
                        IDrawItem item = _selectedItems[_lastSelectedItemIndex];
                        // An empty slot at the last-selected index falls back to the first
                        // selected item, so one item is always kept.
                        if (item == null)
                        {
                            item = _selectedItems[0];
                        }
                        // The collection is cleared before the kept item is re-added. The index
                        // returned by Add becomes _lastSelectedItemIndex, so it points at the only
                        // remaining entry.
                        _selectedItems.Clear();
                        _lastSelectedItemIndex = _selectedItems.Add(item);
                    }
                }
            }
        }
        #endregion MultiSelect

        #region ContextMenuEnabled
        /// <summary>
        /// コンテキストメニューを表示するかどうかを設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("コンテキストメニューを表示するかどうかを設定します。")]
        [DefaultValue(true)]
        public bool ContextMenuEnabled
        {
            get
            {
                return _showContextMenu;
            }
            // Only stores the flag; nothing else is refreshed here.
            set
            {
                _showContextMenu = value;
            }
        }
        #endregion ContextMenuEnabled

        #region ContextMenu
        /// <summary>
        /// コンテキストメニューを設定します。
        /// コントロールにコンテキストメニューを割り当てます。
        /// </summary>
        public override ContextMenu ContextMenu
        {
            get
            {
                return _contextMenu;
            }
            // The menu is kept in this class's own field and the base implementation is not
            // called, so the getter returns exactly what was set here.
            set
            {
                _contextMenu = value;
            }
        }
        #endregion ContextMenu

        #region UsePenTab
        /// <summary>
        /// ペンタブを使用するかどうかを設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("ペンタブを使用するかどうかを設定します。")]
        [DefaultValue(false)]
        public bool UsePenTab
        {
            get
            {
                return _usePentab;
            }
            // Enabling creates a tablet object and opens it with this control's window handle.
            // Reading Handle makes WinForms create the window if it does not exist yet.
            set
            {
                if (_usePentab != value)
                {
                    // The flag is written before connecting. If no tablet is valid it stays true
                    // while _pentab is null, so other code has to test _pentab itself.
                    _usePentab = value;
                    if (value)
                    {
                        // ペンタブに対して接続を行う
                        _pentab = new JsPenTab();
                        if (_pentab.IsValid())
                        {
                            _pentab.Open(this.Handle);
                        }
                        else
                        {
                            // A tablet that fails IsValid is disposed and dropped before the stop
                            // message box is shown, so no half-open object remains.
                            _pentab.Dispose();
                            _pentab = null;

                            // ペンタブが接続されていない旨をメッセージ表示する
                            MessageBox.Show(MessageMng.GetUiMessage("E010001")
                                , PROGRAM_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }
                    else
                    {
                        // ペンタブを伝播解除
                        if (_pentab != null)
                        {
                            // Disabling disposes the tablet only if one was actually opened. After
                            // a failed enable this branch finds null and does nothing.
                            _pentab.Dispose();
                            _pentab = null;
                        }
                    }
                }
            }
        }
        #endregion UsePenTab

        #region FreeLineAutoPlaceTime
        /// <summary>
        /// フリーラインアイテムを自動配置するまでの時間をミリ秒で設定します。
        /// 0以下を設定すると自動コミットしません。
        /// </summary>
        [Category("コントロール")]
        [Description("フリーラインアイテムを自動配置するまでの時間をミリ秒で設定します。" +
            "0以下を設定すると自動コミットしません。")]
        [DefaultValue(3000)]
        public int FreeLineAutoPlaceTime
        {
            get
            {
                return _freeLineAutoPlaceTime;
            }
            // Any integer is stored without validation. Per the description, 0 or below means the
            // free line is not placed automatically.
            set
            {
                if (_freeLineAutoPlaceTime != value)
                {
                    _freeLineAutoPlaceTime = value;
                }
            }
        }
        #endregion FreeLineAutoPlaceTime

        #region EraseDrawSet
        /// <summary>
        /// 消しゴムの塗りつぶしデータセットを設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("消しゴムの塗りつぶしデータセットを設定します。")]
        public FillDataSet EraseDrawSet
        {
            get
            {
                return _eraserFillSet;
            }
            // The check compares references, so an equal but separate FillDataSet instance still
            // replaces the stored one. Null is accepted as well.
            set
            {
                if (!Object.ReferenceEquals(_eraserFillSet, value))
                {
                    _eraserFillSet = value;
                }
            }
        }
        #endregion EraseDrawSet

        #region EraserSize
        /// <summary>
        /// 消しゴムのサイズを 1～5 の範囲で設定します。
        /// </summary>
        [Category("コントロール")]
        [Description("消しゴムのサイズを 1～5 の範囲で設定します。")]
        [DefaultValue(3)]
        public int EraserSize
        {
            get
            {
                return _eraserSize;
            }
            // The range 1 to 5 is inclusive and is checked only when the value changes. For
            // example, 0 or 6 throws, and the old size stays.
            set
            {
                if (_eraserSize != value)
                {
                    if (value < 1 || 5 < value)
                    {
                        throw new Exception(MessageMng.GetExpMessage("W010005"));
                    }

                    // After storing, the cursor is rebuilt at the last mouse-move point, so the
                    // eraser cursor shows the new size before the mouse moves again.
                    _eraserSize = value;

                    // マウスカーソルを変更する
                    SetMouseCursor(_mouseMovePoint);
                }
            }
        }
        #endregion EraserSize

        #region ClipBoardDataFormat
        /// <summary>
        /// クリップボードに設定するフォーマットを取得または設定します。
        /// </summary>
        [Category("クリップボード")]
        [Description("クリップボードに設定するフォーマットを取得または設定します。")]
        [DefaultValue(JsDrawControl.Util.ClipBoardManager.FormatType.ImageAndExtendMeta)]
        public ClipBoardManager.FormatType ClipBoardDataFormat
        {
            // No local copy is kept; the format is read from and written to the clipboard manager
            // directly.
            get
            {
                return _clipBoard.DataFormat;
            }
            set
            {
                _clipBoard.DataFormat = value;
            }
        }
        #endregion ClipBoardDataFormat

        #region ClipBoardImageFormatSize
        /// <summary>
        /// イメージフォーマットでセットされるイメージサイズを取得または設定します。
        /// </summary>
        [Category("クリップボード")]
        [Description("イメージフォーマットでセットされるイメージサイズを取得または設定します。")]
        [DefaultValue(3.0f)]
        public float ClipBoardImageFormatSize
        {
            get
            {
                return _clipBoard.ImageFormatSize;
            }
            // Passed through to the clipboard manager unchanged, with no range check here.
            set
            {
                _clipBoard.ImageFormatSize = value;
            }
        }
        #endregion ClipBoardImageFormatSize

        #region ImageQuarity
        /// <summary>
        /// イメージ描画品質を設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("イメージ描画品質を設定します。")]
        [DefaultValue(InterpolationMode.HighQualityBicubic)]
        public InterpolationMode ImageQuarity
        {
            get
            {
                return _imageQuarity;
            }
            // The quality is stored locally and copied to the screen buffer, which does the actual
            // image drawing.
            set
            {
                if (_imageQuarity != value)
                {
                    _imageQuarity = value;
                    _screenBuffer.ImageQuarity = _imageQuarity;
                }
            }
        }
        #endregion ImageQuarity

        #region SmoothingMode
        /// <summary>
        /// スムージングモードを設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("スムージングモードを設定します。")]
        [DefaultValue(SmoothingMode.AntiAlias)]
        public SmoothingMode SmoothingMode
        {
            get
            {
                return _smoothingMode;
            }
            // Passed to the screen buffer only on change.
            set
            {
                if (_smoothingMode != value)
                {
                    _smoothingMode = value;
                    _screenBuffer.SmoothingMode = _smoothingMode;
                }
            }
        }
        #endregion SmoothingMode

        #region PanelOffset
        /// <summary>
        /// パネルを描画するオフセット値を設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("パネルを描画するオフセット値を設定します。")]
        public Point PanelOffset
        {
            get
            {
                return _panelOffset;
            }
            // The offset given to the buffer depends on ruler visibility. With a ruler shown, each
            // axis is moved by 22 pixels, so (5,5) becomes (27,27). The ShowRuler setter applies
            // the same rule, and the two must stay the same.
            set
            {
                if (_panelOffset != value)
                {
                    _panelOffset = value;
                    if (_showRuler)
                    {
                        // ルーラーが表示されている時はパネルオフセットを22加算する
                        _screenBuffer.Offset = new Point(_panelOffset.X + 22, _panelOffset.Y + 22);
                    }
                    else
                    {
                        _screenBuffer.Offset = _panelOffset;
                    }
                }
            }
        }

        /// <summary>
        /// WinForms designers call ShouldSerialize&lt;Property&gt; to decide whether to write a
        /// value. Here (5,5) is treated as the default and left out, because a Point cannot be
        /// given as a DefaultValue attribute constant.
        /// </summary>
        protected virtual bool ShouldSerializePanelOffset()
        {
            return _panelOffset.X != 5 || _panelOffset.Y != 5;
        }
        #endregion PanelOffset

        #region ScaleUnit
        /// <summary>
        /// スケール単位を設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("スケール単位を設定します。")]
        [DefaultValue(UnitType.Pixel)]
        public UnitType ScaleUnit
        {
            get
            {
                return _scaleUnit;
            }
            // The unit goes to both the screen buffer and the clipboard manager. The panel image
            // is rebuilt, then the scroll range and ruler settings are recomputed in the new unit.
            set
            {
                if (_scaleUnit != value)
                {
                    _scaleUnit = value;
                    _screenBuffer.Unit = _scaleUnit;
                    _clipBoard.Unit = _scaleUnit;
                    _screenBuffer.UpdatePanelItemImage();
                    SetScroll();
                    SetRulerProperty();
                }
            }
        }
        #endregion ScaleUnit

        #region Panel
        /// <summary>
        /// パネル設定を設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("パネル設定を設定します。")]
        public DrawPanel Panel
        {
            get
            {
                return _panel;
            }
            // The check compares references. The old panel is captured before SetPanel replaces
            // it, so the replace command can record both the new and the previous panel. That
            // command is then committed as the history entry "パネル変更".
            set
            {
                if (! Object.ReferenceEquals(_panel, value))
                {
                    DrawPanel oldPanel = _panel;
                    SetPanel(value);

                    AddReplaceCommand(value, oldPanel);
                    AddCommandHistory("パネル変更", false);
                }
            }
        }

        #endregion Panel

        #region MouseFrameDrawDataSet
        /// <summary>
        /// マウス枠の描画データセットを設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("マウス枠の描画データセットを設定します。")]
        public DrawDataSet MouseFrameDrawDataSet
        {
            get
            {
                return _mouseFrameDrawDataSet;
            }
            // Value equality through Equals on the current set is used, unlike the reference
            // checks for Panel and EraseDrawSet. An equal set therefore causes no redraw, and the
            // stored set must not be null when this runs.
            set
            {
                if (! _mouseFrameDrawDataSet.Equals(value))
                {
                    _mouseFrameDrawDataSet = value;
                    // Item frames are drawn into the item image, so that image is regenerated for
                    // the new set to show.
                    _screenBuffer.UpdateDrawItemImage();
                }
            }
        }
        #endregion MouseFrameDrawDataSet

        #region ItemFrameDrawDataSet
        /// <summary>
        /// アイテムの枠を描画するための描画データセットを設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("アイテムの枠を描画するための描画データセットを設定します。")]
        public DrawDataSet ItemFrameDrawDataSet
        {
            get
            {
                return _itemFrameDrawDataSet;
            }
            set
            {
                // Same value-equality rule as the mouse frame: a change redraws the item image.
                if (!_itemFrameDrawDataSet.Equals(value))
                {
                    _itemFrameDrawDataSet = value;
                    _screenBuffer.UpdateDrawItemImage();
                }
            }
        }
        #endregion ItemFrameDrawDataSet

        #region ShowVScrollBar
        /// <summary>
        /// 縦スクロールバーの表示を設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("縦スクロールバーの表示を設定します。")]
        [DefaultValue(ShowType.Auto)]
        public ShowType ShowVScrollBar
        {
            get
            {
                return _showVScrollBar;
            }
            // On change, the screen image is recomputed first, then the scroll range and the ruler
            // layout are set again.
            set
            {
                if (_showVScrollBar != value)
                {
                    _showVScrollBar = value;

                    // スクリーンバッファのサイズ再計算
                    _screenBuffer.UpdateScreenImage();

                    // パネルサイズに対してスクロールの可変を設定
                    SetScroll();
                    SetRuler();
                }
            }
        }
        #endregion ShowVScrollBar

        #region ShowHScrollBar
        /// <summary>
        /// 横スクロールバーの表示を設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("横スクロールバーの表示を設定します。")]
        [DefaultValue(ShowType.Auto)]
        public ShowType ShowHScrollBar
        {
            get
            {
                return _showHScrollBar;
            }
            // Same sequence as the vertical bar: screen image, then scroll, then ruler.
            set
            {
                if (_showHScrollBar != value)
                {
                    _showHScrollBar = value;

                    // スクリーンバッファのサイズ再計算
                    _screenBuffer.UpdateScreenImage();

                    // パネルサイズに対してスクロールの可変を設定
                    SetScroll();
                    SetRuler();
                }
            }
        }
        #endregion ShowHScrollBar

        #region ShowRuler
        /// <summary>
        /// ルーラーの表示を設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("ルーラーの表示を設定します。")]
        [DefaultValue(true)]
        public bool ShowRuler
        {
            get
            {
                return _showRuler;
            }
            // The buffer offset is recomputed with the same 22-pixel ruler rule as PanelOffset.
            // Then the item image is redrawn, and the scroll range, ruler layout and ruler
            // properties follow in that order.
            set
            {
                if (_showRuler != value)
                {
                    _showRuler = value;
                    // ルーラーの表示状態を見てパネルオフセットを設定する
                    if (_showRuler)
                    {
                        // ルーラーが表示されている時はパネルオフセットを22加算する
                        _screenBuffer.Offset = new Point(_panelOffset.X + 22, _panelOffset.Y + 22);
                    }
                    else
                    {
                        _screenBuffer.Offset = _panelOffset;
                    }
                    _screenBuffer.UpdateDrawItemImage();

                    // パネルサイズに対してスクロールの可変を設定
                    SetScroll();
                    SetRuler();
                    SetRulerProperty();
                }
            }
        }
        #endregion ShowRuler

        #region CornerText
        /// <summary>
        /// コーナーのテキストを設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("コーナーのテキストを設定します。")]
        public string CornerText
        {
            get
            {
                return _cornerText;
            }
            // Strings are compared by value. A change is copied straight to the ruler corner
            // control's Text.
            set
            {
                if (_cornerText != value)
                {
                    _cornerText = value;

                    rulerCorner.Text = value;
                }
            }
        }
        #endregion CornerText

        #region LockItemSelect
        /// <summary>
        /// ロックアイテムの選択を表示するかどうかを設定します。
        /// </summary>
        [Category("デザイン")]
        [Description("ロックアイテムの選択を表示するかどうかを設定します。")]
        [DefaultValue(true)]
        public bool LockItemSelect
        {
            get
            {
                return _lockItemSelect;
            }
            // Only the item image is redrawn. The selection itself is not changed here.
            set
            {
                if (_lockItemSelect != value)
                {
                    _lockItemSelect = value;

                    // 再描画
                    _screenBuffer.UpdateDrawItemImage();
                }
            }
        }
        #endregion LockItemSelect

        // ----------------

        #region ShortCut
        /// <summary>
        /// ショートカットを取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShortCutManager ShortCut
        {
            // Returns the shortcut manager instance itself; there is no setter.
            get
            {
                return _shortCut;
            }
        }
        #endregion ShortCut

        #region CanVScroll
        /// <summary>
        /// 縦スクロールが可能かどうかを取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanVScroll
        {
            get
            {
                return _canVScroll;
            }
        }
        #endregion CanVScroll

        #region CanHScroll
        /// <summary>
        /// 横スクロールが可能かどうかを取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanHScroll
        {
            get
            {
                return _canHScroll;
            }
        }
        #endregion CanHScroll

        #region VScrollMax
        /// <summary>
        /// 縦スクロールの最大スクロール数を取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VScrollMax
        {
            get
            {
                return _vScrollMax;
            }
        }
        #endregion VScrollMax

        #region HScrollMax
        /// <summary>
        /// 横スクロールの最大スクロール数を取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HScrollMax
        {
            get
            {
                return _hScrollMax;
            }
        }
        #endregion HScrollMax

        #region ScrollPos
        /// <summary>
        /// 現在のスクロール位置を取得または設定します。（パネル座標上）
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point ScrollPos
        {
            // The position is in panel coordinates.
            get
            {
                return _scrollPos;
            }
            // A negative X or Y silently drops the whole assignment. For example, (-1,10) leaves
            // both coordinates unchanged. No upper limit is checked here.
            set
            {
                if (_scrollPos != value)
                {
                    // 負数の場合は無視
                    if (value.X < 0 || value.Y < 0)
                    {
                        return;
                    }
                    _scrollPos = value;

                    // The buffer is told the new position before the ruler properties are
                    // recomputed from it.
                    _screenBuffer.ScrollPos = _scrollPos;

                    SetRulerProperty();
                }
            }
        }
        #endregion ScrollPos

        #region Items
        /// <summary>
        /// アイテムを取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DrawItemCollection Items
        {
            get
            {
                // Returns the live item collection, so callers editing it change the document
                // directly, with no history entry from this getter.
                return _items;
            }
        }
        #endregion Items

        #region IsChanged
        /// <summary>
        /// ドキュメントが変更されているかどうかを設定または取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsChanged
        {
            // Plain flag with no event; callers set and clear it themselves.
            set
            {
                _isChanged = value;
            }
            get
            {
                return _isChanged;
            }
        }
        #endregion IsChanged

        #region SelectedItems
        /// <summary>
        /// コントロールで選択されているアイテムのコレクションを取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DrawItemCollection SelectedItems
        {
            get
            {
                // Returns the live selection collection. Changes made through it do not update
                // _lastSelectedItemIndex.
                return _selectedItems;
            }
        }
        #endregion SelectedItems

        #region MouseFrameRect
        /// <summary>
        /// マウス枠の四角を取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RectangleF MouseFrameRect
        {
            get
            {
                return _mouseFrameRect;
            }
        }
        #endregion MouseFrameRect

        #region SelectedItemBounds
        /// <summary>
        /// 選択しているアイテムの座標と幅/高さ取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RectangleF SelectedItemBounds
        {
            get
            {
                return _selectedItemBounds;
            }
        }
        #endregion SelectedItemBounds
        #region SpinAngle
        /// <summary>
        /// 選択しているアイテムのスピン角度を取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float SpinAngle
        {
            // The angle is computed on every read and is not cached. It is 0 unless the current
            // adjuster is a SpinAdjuster.
            get
            {
                float angle = 0;
                if ((_targetAdjuster != null) && (_targetAdjuster is SpinAdjuster))
                {
                    SpinAdjuster adjuster = (SpinAdjuster)_targetAdjuster;
                    // The last mouse-move point is converted from screen to scale coordinates. It
                    // is passed with whether the spin start-point shortcut key is currently held,
                    // and the adjuster computes the angle from these.
                    angle = adjuster.GetAngle(_screenBuffer.CoordConv
                        , _screenBuffer.CoordConv.ConvScreenToScalePoint(_mouseMovePoint)
                        , _shortCut.ContainsCurKey(ShortCutCommand.MouseSpinStartPointSet));
                }
                return angle;
            }
        }
        #endregion SpinAngle
        #region CommandHistory
        /// <summary>
        /// コマンド履歴を取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommnadHistory CommandHistory
        {
            // Returns the history object itself, so undo and redo state can be read and driven
            // from outside.
            get
            {
                return _commnadHistory;
            }
        }
        #endregion CommandHistory

        #endregion プロパティ

    }

    #region メソッド
    partial class JsDrawView
    {
        #region NewDocument
        /// <summary>
        /// 新規ドキュメントを作成します。
        /// </summary>
        /// <param name="panel"></param>
        public void NewDocument(IDrawPanel panel)
        {
            // イベント発火やコマンドの履歴追加を抑止する
            try
            {
                // Screen updates are suspended for the whole reset. The finally block always ends
                // them with EndInit.
                BeginInit();
                // Forces the default mode before the panel and items are torn down.
                SetControlMode(ControlMode.Default);

                // Cleared for the whole body and set back to true only in the finally block.
                _commandStockFlag = false;

                // 動作中のモードがコンポーネント追加、コンポーネント編集、
                // テキスト編集、クイックテキスト編集の場合には通常モードに強制的に変更してしまう
                if (_controlMode == ControlMode.ItemAdd
                    || _controlMode == ControlMode.ItemEdit
                    || _controlMode == ControlMode.TextEdit
                    || _controlMode == ControlMode.Erase)
                {
                    SetControlMode(ControlMode.Default);
                }

                // Cleared here and restored in the finally block, whether or not the body throws.
                _sendEventFlag = false;
                // Handlers are detached before the old panel is disposed, so its events no longer
                // reach this view. Removing with a newly built delegate works because delegates
                // with the same target and method compare equal.
                if (_panel != null)
                {
                    _panel.Resize -= new PanelResize_EventHandler(panel_Resize);
                    _panel.Reflesh -= new PanelReflesh_EventHandler(panel_Reflesh);
                    _panel.PropertyChanged -= new PanelPropertyChanged_EventHandler(panel_PropertyChanged);
                    _panel.Dispose();
                    _panel = null;
                }

                // The argument must be a DrawPanel. Otherwise the as-cast gives null and the next
                // subscription throws NullReferenceException, though the finally block still
                // restores the flags and ends the update.
                _panel = panel as DrawPanel;
                _panel.Resize += new PanelResize_EventHandler(panel_Resize);
                _panel.Reflesh += new PanelReflesh_EventHandler(panel_Reflesh);
                _panel.PropertyChanged += new PanelPropertyChanged_EventHandler(panel_PropertyChanged);

                // Every item is disposed before the collection is emptied, so no item of the old
                // document keeps its resources.
                foreach (IDrawItem item in _items)
                {
                    item.Dispose();
                }
                _items.Clear();

                // The item ID counter restarts from 0 for the new document.
                _itemIDCounter = 0;

                // Scrolling returns to the origin. The buffer gets the new panel size before the
                // panel image is rebuilt, then the scroll range and ruler are recomputed.
                _scrollPos = new Point(0, 0);
                _screenBuffer.ScrollPos = _scrollPos;
                _screenBuffer.PanelSize = _panel.PanelSize;
                _screenBuffer.UpdatePanelItemImage();
                SetScroll();
                SetRulerProperty();

                // Both the history and the pending command data are cleared inside the body.
                _commnadHistory.Clear();
                _commandHistoryData.Clear();
            }
            finally
            {
                _commandStockFlag = true;

                // The history is cleared again in finally, so it is empty even when the body threw
                // partway. The EndInit call below can still add an entry if _histCmndName is set.
                _commnadHistory.Clear();

                _sendEventFlag = true;

                EndInit();
            }
        }
        #endregion NewDocument

        #region AddDrawItem
        /// <summary>
        /// 描画アイテムを追加します。
        /// この処理により ControlMode は ItemAdd になります。
        /// design引数によってパラメータの指定が異なってきます。
        /// </summary>
        /// <param name="item">
        /// アイテム
        /// </param>
        /// <param name="design">
        /// 開発時かどうか
        /// デザイン時：true    デザイン設定時の座標と追加する座標は違うという意味
        /// ランタイム時：false アイテムに基づく ItemRect プロパティの位置に描画アイテムが追加される
        /// </param>
        public void AddDrawItem(IDrawItem item, bool design)
        {
            // With design true, a null item cancels adding and returns to the default mode. A
            // non-null item becomes the pending item, its placement points are reset, and ItemAdd
            // mode is entered. With design false the item goes straight into the collection and
            // the mode is left as it is.
            bool freeLineFlag = false;
            if (design)
            {
                // デザイン時の場合
                if (item == null)
                {
                    _addedItem = null;
                    // 通常モードに戻す
                    SetControlMode(ControlMode.Default);
                }
                else
                {
                    // The as-cast gives null for an item that is not a DrawItemBase; the mode
                    // switch still happens.
                    _addedItem = item as DrawItemBase;
                    _placePoints.Clear();
                    _placePointsList.Clear();
                    if (_addedItem is FreeLineItem)
                    {
                        freeLineFlag = true;
                    }
                    // アイテム追加モードに切り替える
                    SetControlMode(ControlMode.ItemAdd);
                }
            }
            else
            {
                // ランタイム時の場合
                _items.Add(item);
            }

            // The free-line flag is set only for a design-time FreeLineItem. For a Change(dueTime,
            // period) timer, -1 means infinite, so this schedules a single shot after
            // FREE_LINE_TIMER_INTERVAL.
            if (freeLineFlag)
            {
                // フリーラインの場合はコミットタイマー開始
                _freeLineTimerStartFlag = true;
                _freeLineTimer.Change(FREE_LINE_TIMER_INTERVAL, -1);
            }
            else
            {
                // For any other item, a timer started earlier is stopped with both times set to
                // -1. The start flag itself is left set.
                if (_freeLineTimerStartFlag)
                {
                    _freeLineTimer.Change(-1, -1);
                }
            }
        }
        #endregion AddDrawItem

        #region BeginInit
        /// <summary>
        /// 初期化を開始します。
        /// 内部では子アイテムに対しても行われる。
        /// </summary>
        public void BeginInit()
        {
            // Only the screen buffer's update is suspended here; calls should be paired with
            // EndInit or EndInitFull.
            _screenBuffer.BeginUpdate();
        }
        #endregion BeginInit

        #region EndInit
        /// <summary>
        /// 初期化を終了します。
        /// 内部では子アイテムに対しても行われる。
        /// </summary>
        public void EndInit()
        {
            _screenBuffer.EndUpdate();

            // A pending history name is committed once the buffer update has ended. The screen
            // state is then current when the entry is recorded.
            if (!string.IsNullOrEmpty(_histCmndName))
            {
                AddCommandHistory(_histCmndName, true);
            }

            SetScroll();
            SetRulerProperty();
        }
        #endregion EndInit

        #region EndInitFull
        /// <summary>
        /// 初期化を終了します。
        /// 内部では子アイテムに対しても行われる。
        /// アイテムの描き直しを行います。
        /// </summary>
        public void EndInitFull()
        {
            // Same as EndInit, but the buffer ends with EndUpdateFull, which also redraws the
            // items.
            _screenBuffer.EndUpdateFull();
            if (!string.IsNullOrEmpty(_histCmndName))
            {
                AddCommandHistory(_histCmndName, true);
            }

            SetScroll();
            SetRulerProperty();
        }
        #endregion EndInitFull

        #region MoveItemOrder
        /// <summary>
        /// 選択しているアイテムのオーダーを移動させます。
        /// </summary>
        /// <param name="direction">動作</param>
        public void MoveItemOrder(ItemOrderDirection direction)
        {
            // Returns before any Begin call, so an empty selection leaves no empty history entry.
            if (_selectedItems.Count == 0)
            {
                return;
            }

            try
            {
                BeginInit();
                BeginCommand();
                SetEventFlag(false);

                // Moves one item next to another. At equal depth it is a plain reorder. When the
                // target is shallower, the item's rectangle is first converted from its own local
                // coordinates to absolute ones, then into the target's local coordinates, so it
                // keeps its place on screen after changing parent. A deeper target does nothing.
                Action<IDrawItem, IDrawItem> changeOrder = new Action<IDrawItem, IDrawItem>(
                    (IDrawItem fromItem, IDrawItem toItem) =>
                    {
                        DrawItemIndex fromDrawItemIndex = _items.ItemIndexOf(fromItem);
                        DrawItemIndex toDrawItemIndex = _items.ItemIndexOf(toItem);

                        if (fromDrawItemIndex.Depth == toDrawItemIndex.Depth)
                        {
                            _items.ChangeOrder(fromItem, toDrawItemIndex);
                        }
                        else if(toDrawItemIndex.Depth < fromDrawItemIndex.Depth)
                        {
                            // 違う場合は親アイテムが異なる場合とする
                            // 移動先座標系ものにするために座標を移動しておく
                            fromItem.ItemRect = toItem.ConvAbsoluteToLocalRect(
                                fromItem.ConvLocalToAbsoluteRect(fromItem.ItemRect));

                            // 対象アイテムより末端深度のレベルが高いアイテムを対象にする
                            _items.ChangeOrder(fromItem, toDrawItemIndex);
                        }
                    });

                // アイテムの並びを逆順にして移動させないと...
                // 移動適用されなかったり、渡された順にオーダーが決まらない

                IDrawItem[] items = _selectedItems.Cast<IDrawItem>().OrderByDescending(n => _items.SortOrder(n)).ToArray();
                // The items are sorted topmost first by sort order before the selection is
                // cleared. After the move they are re-selected from this array, which always ends
                // in this descending order.
                _selectedItems.Clear();

                switch (direction)
                {
                    // Processed topmost first. Each item is swapped with the nearest item above it
                    // that is at the same or a shallower depth, skipping deeper children. For
                    // example, with item A at order 3 and depth 1, order 4 at depth 2 is skipped
                    // and order 5 at depth 1 becomes the target.
                    case ItemOrderDirection.Up:
                        // 一つだけ上へ移動する
                        // アイテムの双対子を考慮する必要がある
                        foreach (IDrawItem item in items)
                        {
                            // 不正オーダーを防ぐためのループ
                            double fromOrder = _items.SortOrder(item);
                            DrawItemIndex fromItemIndex = _items.ItemIndexOf(item);
                            IEnumerable<IDrawItem> itemSet = _items.ReadAllItems().Cast<IDrawItem>()
                                .Where(n => fromOrder < _items.SortOrder(n)).OrderBy(n => _items.SortOrder(n));

                            bool bLoop = false;
                            foreach (IDrawItem setItem in itemSet)
                            {// 正しい手順に沿っているアイテムを検索
                                DrawItemIndex toItemIndex = _items.ItemIndexOf(setItem);
                                if (toItemIndex.Depth <= fromItemIndex.Depth)
                                {
                                    // 見つけたらループをやめる
                                    bLoop = true;
                                    // オーダー変更を行う
                                    changeOrder(item, setItem);
                                    break;
                                }
                            }

                            // If no target exists the loop stops, so lower selected items are not
                            // moved either. A selected block already at the top keeps its internal
                            // order.
                            if (! bLoop)
                            {
                                break;
                            }
                        }
                        break;
                    case ItemOrderDirection.Down:
                        // Reversed so the bottom-most item moves first, mirroring Up with the
                        // nearest lower item as the target. The array is reversed back afterwards
                        // for re-selection.
                        Array.Reverse(items);
                        // 一つだけ下へ移動する
                        // アイテムの双対子を考慮する必要がある
                        foreach (IDrawItem item in items)
                        {
                            // 不正オーダーを防ぐためのループ
                            double itemOrder = _items.SortOrder(item);
                            DrawItemIndex fromItemIndex = _items.ItemIndexOf(item);
                            IEnumerable<IDrawItem> itemSet = _items.ReadAllItems().Cast<IDrawItem>()
                                .Where(n => itemOrder > _items.SortOrder(n)).OrderByDescending(n => _items.SortOrder(n));

                            bool bLoop = false;
                            foreach (IDrawItem setItem in itemSet)
                            {// 正しい手順に沿っているアイテムを検索
                                DrawItemIndex toItemIndex = _items.ItemIndexOf(setItem);
                                if (toItemIndex.Depth <= fromItemIndex.Depth)
                                {
                                    // 見つけたらループをやめる
                                    bLoop = true;
                                    // オーダー変更を行う
                                    changeOrder(item, setItem);
                                    break;
                                }
                            }

                            if (!bLoop)
                            {
                                break;
                            }
                        }
                        Array.Reverse(items);
                        break;
                    case ItemOrderDirection.Top:
                        // Reversed so the lowest selected item is sent to the top first. Each
                        // later, higher item then lands above it, which keeps the selection's
                        // relative order.
                        Array.Reverse(items);

                        // 最前面へもってゆく
                        foreach (IDrawItem item in items)
                        {
                            IDrawItem itemTmp = item;
                            // Climbs the parent chain, moving the item to the last slot among its
                            // siblings at each level. The outermost ancestor then goes to the last
                            // slot of the top collection. For example, if _items.Count is 5 and
                            // that ancestor sits at last index 2, its index becomes 4.
                            while(itemTmp.Parent != null)
                            {
                                DrawItemIndex index = _items.ItemIndexOf(itemTmp);
                                // アイテムの最後の添え字が最大IDではない時に最大IDを設定しアイテム変更する
                                int lastIndex = itemTmp.Parent.Items.Count - 1;
    
                                if (index.LastIndex < lastIndex)
                                {
                                    index.LastIndex = lastIndex;
                                    _items.ChangeOrder(itemTmp, index);
                                }
                                itemTmp = itemTmp.Parent;
                            }

                            DrawItemIndex itemIndex = _items.ItemIndexOf(itemTmp);

                            int maxID = _items.Count - 1;

                            // アイテムの最後の添え字が最大IDではない時に最大IDを設定しアイテム変更する
                            if (itemIndex.LastIndex < maxID)
                            {
                                itemIndex.LastIndex = maxID;
                                _items.ChangeOrder(itemTmp, itemIndex);
                            }
                        }
                        Array.Reverse(items);
                        break;
                    // Not reversed: processed topmost first, with each item sent to index 0. The
                    // last one handled, the lowest, ends at the very bottom, so relative order is
                    // kept.
                    case ItemOrderDirection.Bottom:
                        // 最背面へもってゆく
                        foreach (IDrawItem item in items)
                        {
                            IDrawItem itemTmp = item;
                            // As for Top, but each level on the parent chain is moved to index 0,
                            // then the outermost ancestor moves to index 0 of the top collection.
                            while (itemTmp.Parent != null)
                            {
                                DrawItemIndex index = _items.ItemIndexOf(itemTmp);

                                // アイテムの最後の添え字が最小ID「0」ではない時に最小IDを設定しアイテム変更する
                                if (0 < index.LastIndex)
                                {
                                    index.LastIndex = 0;
                                    _items.ChangeOrder(itemTmp, index);
                                }
                                itemTmp = itemTmp.Parent;
                            }

                            DrawItemIndex itemIndex = _items.ItemIndexOf(itemTmp);

                            // アイテムの最後の添え字が最小ID「0」ではない時に最小IDを設定しアイテム変更する
                            if (0 < itemIndex.LastIndex)
                            {
                                itemIndex.LastIndex = 0;
                                _items.ChangeOrder(itemTmp, itemIndex);
                            }
                        }
                        break;
                }
                // 選択アイテムへ追加する
                foreach (IDrawItem item in items)
                {
                    // _lastSelectedItemIndex ends up pointing at the last item re-added.
                    _lastSelectedItemIndex = _selectedItems.Add(item);
                }
            }
            finally
            {
                // The whole reorder is committed as one history entry. Events are re-enabled and
                // the screen update ended even if a move threw.
                EndCommand("アイテムオーダー変更");
                SetEventFlag(true);

                EndInit();
            }
        }
        #endregion MoveItemOrder

        #region RemoveSelectedItem
        /// <summary>
        /// 描画アイテム
        /// </summary>
        public void RemoveSelectedItem()
        {
            // テキスト編集モードでは削除を行わない
            if (_controlMode == ControlMode.TextEdit)
            {
                // Nothing is removed while in text-edit mode.
                return;
            }

            if (_selectedItems.Count == 0)
            {
                return;
            }

            try
            {
                BeginInit();
                BeginCommand();
                SetEventFlag(false);

                // Removed in descending index order, so with items at indices 1 and 3, the one at
                // 3 goes first. This order also decides the order in which they enter the removal
                // event list.
                IEnumerable<IDrawItem> items = _selectedItems.Cast<IDrawItem>().OrderByDescending(n => _items.IndexOf(n));
                foreach (var item in items)
                {
                    _items.Remove(item);
                    // An item is queued for the removal event only once, even if it was already
                    // listed.
                    if (! _drawItemRemoveEventItems.Contains(item))
                    {
                        _drawItemRemoveEventItems.Add(item);
                    }
                    // The bit with value 8 is ORed into the pending event flags, leaving the other
                    // bits as they are. Repeating it for each item changes nothing further.
                    _eventFlag |= 8;
                }
                // The removed items leave the selection too, so it never refers to deleted items.
                _selectedItems.Clear();
            }
            finally
            {
                // All removals are recorded as one "アイテム削除" history entry, followed by re-enabled
                // events and the end of the screen update.
                EndCommand("アイテム削除");
                SetEventFlag(true);

                EndInit();
            }
        }
        #endregion RemoveSelectedItem
    }
    #endregion メソッド
}
