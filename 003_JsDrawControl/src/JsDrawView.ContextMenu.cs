/*
 * Part of the drawing view control. It handles context-menu commands, converts coordinates between
 * scale and screen space, switches the control mode, attaches a panel, auto-places free lines and
 * prints. Menu handlers forward to view methods such as MoveItemOrder, StartTextEdit, GroupingItem
 * or CommandHistory; the text and item edit commands act only when exactly one item is selected.
 * SetControlMode closes whatever the outgoing mode left open before storing the new mode, then
 * refreshes cursor and screen buffer and raises ControlModeChanged. FreeLineTimerProc is a timer
 * callback that uses Invoke to place a pending free line on the UI thread. Print renders the panel
 * and then the overlapping visible items at zoom 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

using JsDrawControl.Panel;
using System.ComponentModel;
using JsDrawControl.Item;
using JsDrawControl.Util;
using JsDrawControl.IO;
using JsDrawControl.History;
using JsDrawControl.Buffer;

namespace JsDrawControl
{
    public partial class JsDrawView : UserControl, ISupportInitialize
    {

        #region Eventの定義はPartialJsDrawView.Events.csに記述
        #region Public 描画アイテム追加前発生イベ
        /// <summary>
        /// 描画アイテム追加前発生イベ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void BeforeDrawItemInsert_EventHandler(object sender, BeforeDrawItemInsertEventArgs e);
        
        #endregion
        #region Public 描画アイテム追加キャンセル発生イベント
        /// <summary>
        /// 描画アイテム追加キャンセル発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void CancelDrawItemInsert_EventHandler(object sender, CancelDrawItemInsertEventArgs e);
        #endregion

        #region Public コマンド履歴クリア 
        /// <summary>
        /// コマンド履歴クリア 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ClearCommandHistory_EventHandler(object sender, ClearCommandHistoryEventArgs e);
        #endregion

        #region Public コントロールモード変更発生イベント
        /// <summary>
        /// コントロールモード変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ControlModeChanged_EventHandler(object sender, ControlModeChangedEventArgs e);
        #endregion

        #region Public 描画アイテム順序変更発生イベント
        /// <summary>
        /// 描画アイテム順序変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DrawItemChangeOrder_EventHandler(object sender, DrawItemChangeOrderEventArgs e);
        #endregion

        #region Public 描画アイテム変更発生イベント
        /// <summary>
        /// 描画アイテム変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DrawItemChanged_EventHandler(object sender, DrawItemChangedEventArgs e);
        #endregion

        #region Public 描画アイテム追加発生イベント
        /// <summary>
        /// 描画アイテム追加発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DrawItemInsert_EventHandler(object sender, DrawItemInsertEventArgs e);
        #endregion

        #region Public 描画アイテム削除発生イベント
        /// <summary>
        /// 描画アイテム削除イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DrawItemRemove_EventHandler(object sender, DrawItemRemoveEventArgs e);
        #endregion

        #region Public 描画アイテム選択変更発生イベント
        /// <summary>
        /// 描画アイテム選択変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DrawItemSelectedChanged_EventHandler(object sender, DrawItemSelectedChangedEventArgs e);
        #endregion

        #region Public パネル変更発生イベント
        /// <summary>
        /// パネル変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void PanelItemChanged_EventHandler(object sender, PanelChangedEventArgs e);
        #endregion

        #region Public やり直し状態変更発生イベント
        /// <summary>
        /// やり直し状態変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ReDoing_EventHandler(object sender, ReDoingEventArgs e);
        #endregion

        #region Public やり直し有効無効状態変更発生イベント
        /// <summary>
        /// やり直し有効無効状態変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void UnDoing_EventHandler(object sender, UnDoingEventArgs e);
        #endregion

        #region Public ズーム変更発生イベント
        /// <summary>
        /// ズーム変更発生イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ZoomChanged_EventHandler(object sender, ZoomChangedEventArgs e);
        #endregion

        #endregion

        #region Private 内部処理用デリゲート
        private delegate void delegate_ChangeZoom(Point mouseLocation, float zoom);
        private delegate void delegate_MouseMove(Point mouseLocation);
        private delegate void delegate_syncoroZoom();
        #endregion
        
        #region Poivate ポップアップメニュー処理
        #region 最上段アイテム
        /// <summary>
        /// Each order handler passes one ItemOrderDirection to MoveItemOrder, which decides which
        /// items move and how far.
        /// </summary>
        private void mnuOrderTop_Click(object sender, System.EventArgs e)
        {
            this.MoveItemOrder(ItemOrderDirection.Top);
        }
        #endregion

        #region 最下段アイテム
        private void mnuOrderBottom_Click(object sender, System.EventArgs e)
        {
            this.MoveItemOrder(ItemOrderDirection.Bottom);
        }
        #endregion

        #region 一つ上のアイテム
        private void mnuOrderUp_Click(object sender, System.EventArgs e)
        {
            this.MoveItemOrder(ItemOrderDirection.Up);
        }
        #endregion

        #region 一つ下のアイテム
        private void mnuOrderDown_Click(object sender, System.EventArgs e)
        {
            this.MoveItemOrder(ItemOrderDirection.Down);
        }
        #endregion

        #region テキスト入力
        /// <summary>
        /// Acts only with exactly one selected item. CanTextEdit is set to true before
        /// StartTextEdit, so this command opens text editing even on an item that was not
        /// text-editable. mnuEditText below instead requires the flag to be set already.
        /// </summary>
        private void mnuAddText_Click(object sender, System.EventArgs e)
        {
            if (_selectedItems.Count == 1)
            {
                DrawItemBase item = _selectedItems[ 0 ] as DrawItemBase;
                item.CanTextEdit = true;
                this.StartTextEdit(item);
            }
        }
        #endregion

        #region テキスト編集
        private void mnuEditText_Click(object sender, System.EventArgs e)
        {
            if (_selectedItems.Count == 1)
            {
                DrawItemBase item = _selectedItems[ 0 ] as DrawItemBase;
                if (item.CanTextEdit)
                {
                    this.StartTextEdit(item);
                }
            }
        }
        #endregion


        #region アイテム編集
        /// <summary>
        /// Same pattern as mnuAddText: CanCustomEdit is switched on first so that StartItemEdit
        /// works on the single selected item.
        /// </summary>
        private void mnuEditItem_Click(object sender, System.EventArgs e)
        {
            if (_selectedItems.Count == 1)
            {
                DrawItemBase item = _selectedItems[ 0 ] as DrawItemBase;
                item.CanCustomEdit = true;
                this.StartItemEdit(item);
            }
        }
        #endregion

        #region アイテム編集終了
        /// <summary>
        /// Does nothing outside ItemEdit mode. Otherwise it ends the edit and returns the view to
        /// Default through SetControlMode, which also redraws and raises ControlModeChanged.
        /// </summary>
        private void mnuEditItemEnd_Click(object sender, System.EventArgs e)
        {
            if (_controlMode == ControlMode.ItemEdit)
            {
                this.EndItemEdit();
                this.SetControlMode(ControlMode.Default);
            }
        }
        #endregion

        #region グルーピング
        private void mnuGrouping_Click(object sender, System.EventArgs e)
        {
            this.GroupingItem();
        }
        #endregion
        
        #region グルーピング解除
        private void mnuUnGrouping_Click(object sender, System.EventArgs e)
        {
            this.UnGroupingItem();
        }
        #endregion


        #region カット
        private void mnuCut_Click(object sender, System.EventArgs e)
        {
            this.CutItem();
        }
        #endregion
        
        #region コピー
        private void mnuCopy_Click(object sender, System.EventArgs e)
        {
            this.CopyItem();
        }
        #endregion

        #region ペースト 
        private void mnuPaste_Click(object sender, System.EventArgs e)
        {
            this.PasteItem();
        }
        #endregion


        #region やり直し 
        /// <summary>
        /// Undo and redo go straight to CommandHistory; whether any step is available is decided
        /// there.
        /// </summary>
        private void mnuUndo_Click(object sender, System.EventArgs e)
        {
            this.CommandHistory.Undo();
        }
        #endregion

        #region 再度やり直し
        private void mnuRedo_Click(object sender, System.EventArgs e)
        {
            this.CommandHistory.ReDo();
        }
        #endregion
        #endregion

        #region Public 現在のスケールサイズからスクリーンサイズに変換
        /// <summary>
        /// 現在のスケールサイズからスクリーンサイズに変換
        /// </summary>
        /// <param name="scaleSize">スケールサイズ</param>
        /// <returns>スクリーンサイズ</returns>
        public float ConvScaleToScreenSize(float scaleSize)
        {
            // All eight conversion methods delegate to the converter held by _screenBuffer, so
            // their results depend on that converter's state at the time of the call. Print builds
            // its own converter instead.
            return _screenBuffer.CoordConv.ConvScaleToScreenSize(scaleSize);
        }
        #endregion

        #region Public 現在のスケール座標からスクリーン座標に変換
        /// <summary>
        /// 現在のスケール座標からスクリーン座標に変換
        /// </summary>
        /// <param name="scalePoint">スケール座標</param>
        /// <returns>スクリーン座標</returns>
        public PointF ConvScaleToScreenPoint(PointF scalePoint)
        {
            return _screenBuffer.CoordConv.ConvScaleToScreenPoint(scalePoint);
        }
        #endregion

        #region Public 現在のスケール矩形からスクリーン矩形に変換
        /// <summary>
        /// 現在のスケール矩形からスクリーン矩形に変換
        /// </summary>
        /// <param name="scaleRect">スケール矩形</param>
        /// <returns>スクリーン矩形</returns>
        public RectangleF ConvScaleToScreenRect(RectangleF scaleRect)
        {
            return _screenBuffer.CoordConv.ConvScaleToScreenRect(scaleRect);
        }
        #endregion

        #region Public 現在のスケール座標配列からスクリーン座標配列に変換
        /// <summary>
        /// 現在のスケール座標配列からスクリーン座標配列に変換
        /// </summary>
        /// <param name="scalePoints">スケール座標配列</param>
        /// <returns>スクリーン座標配列</returns>
        public PointF[] ConvScaleToScreenPoints(PointF[] scalePoints)
        {
            return _screenBuffer.CoordConv.ConvScaleToScreenPoints(scalePoints);
        }

        #endregion


        #region Public 現在のスクリーンサイズからスケールサイズに変換
        /// <summary>
        /// 現在のスクリーンサイズからスケールサイズに変換
        /// </summary>
        /// <param name="screenSize">スクリーンサイズ</param>
        /// <returns>スケールサイズ</returns>
        public float ConvScreenToScaleSize(float screenSize)
        {
            // These four are the reverse direction of the scale-to-screen methods above, using the
            // same converter.
            return _screenBuffer.CoordConv.ConvScreenToScaleSize(screenSize);
        }
        #endregion

        #region Public 現在のスクリーン座標からスケール座標に変換
        /// <summary>
        /// 現在のスクリーン座標からスケール座標に変換
        /// </summary>
        /// <param name="screenPoint">スクリ座標</param>
        /// <returns>スケール線座標</returns>
        public PointF ConvScreenToScalePoint(PointF screenPoint)
        {
            return _screenBuffer.CoordConv.ConvScreenToScalePoint(screenPoint);
        }
        #endregion

        #region Public 現在のスクリーン矩形からスケール矩形に変換
        /// <summary>
        /// 現在のスクリーン矩形からスケール矩形に変換
        /// </summary>
        /// <param name="screenRect">スクリーン矩形</param>
        /// <returns>スケール矩形</returns>
        public RectangleF ConvScreenToScaleRect(RectangleF screenRect)
        {
            return _screenBuffer.CoordConv.ConvScreenToScaleRect(screenRect);
        }
        #endregion

        #region Public 現在のスクリーン座標配列からスケール座標配列に変換
        /// <summary>
        /// 現在のスクリーン座標配列からスケール座標配列に変換
        /// </summary>
        /// <param name="screenPoints">スケール座標配列</param>
        /// <returns>スケール座標配列</returns>
        public PointF[] ConvScreenToScalePoints(PointF[] screenPoints)
        {
            return _screenBuffer.CoordConv.ConvScreenToScalePoints(screenPoints);
        }
        #endregion


        #region Private コントロールモード変更処理
        private void SetControlMode(ControlMode controlMode)
        {
            // Setting the mode that is already active returns at once: no cleanup, no redraw and
            // no ControlModeChanged event.
            if (_controlMode == controlMode)
            {
                return;
            }

            // 変更前の処理
            switch (_controlMode)
            {
                // Cleanup runs while _controlMode still holds the outgoing mode. Only ItemAdd,
                // ItemEdit and TextEdit have cleanup, and each acts only if its item field is
                // non-null.
                case ControlMode.ItemAdd:
                    {
                        if (_addedItem != null)
                        {
                            this.CancelItemAddMode();
                        }

                    } break;

                case ControlMode.ItemEdit:
                    {
                        if (_editItem != null)
                        {
                            this.EndItemEdit();
                        }

                    } break;

                case ControlMode.TextEdit:
                    {
                        if (_textEditItem != null)
                        {
                            this.EndTextEdit(true);
                        }

                    } break;
            }

            // The new mode is stored only after cleanup, so the cursor update and redraw below
            // already see it.
            _controlMode = controlMode;

            // マウスカーソル変更
            this.SetMouseCursor(_mouseMovePoint);

            // The screen buffer is refreshed before ControlModeChanged is raised, so handlers run
            // after the redraw has been requested.
            _screenBuffer.UpdateDrawItemImage();
            _screenBuffer.EndUpdateFull();

            // コントロールモード変更発生
            OnControlModeChanged(this, new ControlModeChangedEventArgs(controlMode));
        }
        #endregion
        
        #region Private パネルのセットと各種イベント登録
        private void SetPanel(IDrawPanel panel)
        {
            // Handlers are removed from the previous panel first so that a replaced panel no
            // longer calls into this view. On the first call _panel is null and only the
            // subscribing happens.
            if (_panel != null)
            {
                _panel.Resize -= new PanelResize_EventHandler(panel_Resize);
                _panel.Reflesh -= new PanelReflesh_EventHandler(panel_Reflesh);
                _panel.PropertyChanged -= new PanelPropertyChanged_EventHandler(panel_PropertyChanged);
            }
            _panel = panel as DrawPanel;
            _panel.Resize += new PanelResize_EventHandler(panel_Resize);
            _panel.Reflesh += new PanelReflesh_EventHandler(panel_Reflesh);
            _panel.PropertyChanged += new PanelPropertyChanged_EventHandler(panel_PropertyChanged);

            // The ruler and the buffer's panel size are set after the new panel is attached, so
            // both read the new panel's values.
            this.SetRuler();

            _screenBuffer.PanelSize = _panel.PanelSize;
        }
        #endregion

        #region Private 選択アイテム矩形取得
        private RectangleF GetSelectedItemsRect()
        {
            // Starts from Empty and unions in each selected item's bounds through CoordUtil.Union;
            // with no selection the loop never runs and RectangleF.Empty is returned.
            RectangleF selectRect = RectangleF.Empty;

            foreach (IDrawItem selectedItem in _selectedItems)
            {
                selectRect = CoordUtil.Union(selectRect, selectedItem.GetItemBounds());
            }

            return selectRect;
        }
        #endregion
        
        #region Private フリーライン自動項目追加処理
        private void FreeLineTimerProc(Object state)
        {
            try
            {
                // Auto-placement is off when _freeLineAutoPlaceTime is zero or less, and nothing
                // happens until at least one point is queued.
                if ((0 < _freeLineAutoPlaceTime) && (0 < _placePointsList.Count))
                {
                    TimeSpan timeSpan = DateTime.Now - _lastPlacePointAddTime;

                    // Places only once the time since the last added point reaches the threshold.
                    // With a threshold of 500 ms and the last point 620 ms ago, 500 <= 620 and the
                    // line is placed; at 300 ms nothing happens until the next tick.
                    if (_freeLineAutoPlaceTime <= timeSpan.TotalMilliseconds)
                    {
                        Action<bool> setWaitCursor = (value) => 
                        {
                            this.WaitCursor = value; 
                        };

                        Action PlaceDrawItemAction = () =>
                        {
                            this.PlaceDrawItem();
                        };

                        Action<IDrawItem> addDrawItemAction = (item) =>
                        {
                            this.AddDrawItem(item, true);
                        };

                        try
                        {
                            // Invoke runs the delegate on the control's UI thread and blocks this
                            // callback until it finishes, so the steps below run in order.
                            this.Invoke(setWaitCursor, new Object[] { true });

                            // The lock is taken on the UI thread, where mouse moves add points
                            // under it, and placing runs there in the same pass: held on this
                            // thread across Invoke, a mouse move waiting for it kept the UI thread
                            // from running the Invoke, and both hung.
                            this.Invoke(new Action(() =>
                            {
                            lock (_freeLineLockObject)
                            {
                                if (_addedItem != null)
                                {
                                    // The clone is taken before PlaceDrawItem runs, so AddDrawItem
                                    // receives a copy of _addedItem as it stood before placement.
                                    Object addDrawItem = _addedItem.Clone();

                                    // ポイント確定
                                    PlaceDrawItemAction();

                                    // コマンドヒストリーの追加メソッド
                                    addDrawItemAction((IDrawItem)addDrawItem);

                                }
                            }
                            }));
                        }
                        finally
                        {
                            // In finally so the wait cursor is cleared even when placing or adding
                            // throws.
                            this.Invoke(setWaitCursor, new Object[] { false });
                        }
                    }
                }
            }
            finally
            {
                // A period of -1 makes the timer fire only once after FREE_LINE_TIMER_INTERVAL, so
                // the next run cannot start before this one ends. Rescheduling in finally keeps
                // the polling going even when an exception escapes.
                _freeLineTimer.Change(FREE_LINE_TIMER_INTERVAL, -1);
            }
        }
        #endregion


        #region 印刷処理
        #region Public 第一引数のGraphicsに印刷する
        /// <summary>
        /// 第一引数のGraphicsに印刷する
        /// </summary>
        /// <param name="g">描画先のGraphics</param>
        /// <param name="printBounds">印刷位置を指定する矩形(interface page単位)</param>
        public void Print(Graphics g, RectangleF printBounds)
        {
            // 描画オブジェクト等の変換インスタンス(スケールポイント→描画オブジェクトの座標)
            CoordConverter coordConv = new CoordConverter(
                                                new Point(0, 0),
                                                new Point(0, 0),
                                                new Point(0, 0),
                                                _scaleUnit,
                                                1,                  // PrintではZoom倍率は1としていれておく
                                                (Int32)g.DpiX);

            // 描画オブジェクトの座標
            PointF printLocal = coordConv.ConvScaleToItemPoint(printBounds.Location);

            // printLocal is the print origin in item coordinates, from a converter with zero
            // offsets, zoom 1 and the target's horizontal DPI. With the panel margin on, the left
            // and top margins are converted to item size and subtracted: an origin X of 100 and a
            // converted left margin of 20 give 80.
            if (_panel.Margin)
            {
                // マージンの補正
                printLocal.X -= coordConv.ConvScaleToItemSize(_panel.MarginSize.Left);
                printLocal.Y -= coordConv.ConvScaleToItemSize(_panel.MarginSize.Top);
            }

            // The casts truncate toward zero, so 80.7 becomes 80. The offset is set before
            // itemBounds is computed, so that rectangle already includes it.
            coordConv.ItemOffset = new Point((Int32)printLocal.X, (Int32)printLocal.Y);

            RectangleF screenBounds = coordConv.ConvScaleToScreenRect(printBounds);

            RectangleF itemBounds = coordConv.ConvScaleToItemRect(printBounds);

            // PageUnit is Pixel so the Graphics takes coordinates in device pixels, matching a
            // converter built from g.DpiX.
            g.SmoothingMode = _smoothingMode;
            g.PageUnit = GraphicsUnit.Pixel;
            // The panel is drawn first and the items after it, so items appear over the panel.
            _panel.DoPrint(g,
                    coordConv,
                    printBounds,
                    itemBounds);

            // 描画対象のアイテムリスト作成
            IEnumerable<IDrawItem> paintItems = from IDrawItem n in _items.ReadAllItems()
                                                where (OverLapType.None != CoordUtil.CheckOverlapRect(printBounds, n.GetDrawBounds())) &&
                                                    n.InheritanceDataSet.GetVisible()
                                                select n;

            // コントロールに作成したイメージを描画
            foreach (DrawItemBase item in paintItems)
            {
                // Only items whose draw bounds overlap printBounds and whose InheritanceDataSet
                // reports visible are painted. They are painted in ReadAllItems order, so later
                // items cover earlier ones.
                item.DoPaint(g, coordConv, printBounds, itemBounds);
            }
        }
        #endregion
        #endregion
    }
}
