/*
 * Handles selection, hit-testing, saving and loading, and the paint, focus, key and mouse
 * overrides of a WinForms drawing control. Screen points and rectangles go through
 * _screenBuffer.CoordConv into placement coordinates before _items is queried, and hits are
 * ordered by SortOrder descending so the topmost item comes first. Mouse handlers branch on
 * _controlMode, but a held MouseScroll shortcut takes over from the mode. _mouseDown is set on a
 * left press and cleared on release or when focus is lost. Bulk changes run between
 * BeginInit/SetEventFlag(false) and the matching calls in a finally block, so notifications resume
 * even if a step throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JsDrawControl.Buffer;
using JsDrawControl.History;
using JsDrawControl.Item;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.IO;
using JsDrawControl.Panel;
using JsDrawControl.ShortCut;

namespace JsDrawControl
{
    /// <summary>
    /// JsDrawViewコンポーネント
    /// </summary>
    public partial class JsDrawView : UserControl, ISupportInitialize
    {
        #region プロパティ..
        /// <summary>
        /// 全アイテムを選択状態にする。
        /// </summary>
        public void SelectAllItem()
        {
            // The TextEdit check returns before the try, so the finally only ends what was begun.
            if (_controlMode == JsDrawControl.ControlMode.TextEdit)
            {
                return;
            }

            try
            {
                // BeginInit is paired with the EndInit in the finally block, so all the selection
                // changes below happen between the two calls even if adding an item throws.
                BeginInit();

                //全アイテム選択
                BeginCommand();
                // BeginCommand and the EndCommand in the finally block bracket the clear and every
                // re-add, so EndCommand closes them under the one label it is given.
                SetEventFlag(false);
                // Clearing first keeps already selected items from being added twice. The loop
                // then adds every item in _items in enumeration order.
                _selectedItems.Clear();

                //全アイテム選択
                foreach (var item in _items)
                {
                    _selectedItems.Add(item);
                }
            }
            finally
            {
                // EndCommand runs before the event flag is restored, so the command is closed
                // while item notifications are still held back.
                EndCommand("全アイテム選択");

                SetEventFlag(true);

                // EndInit comes last, the reverse of the setup order in the try block.
                EndInit();
            }
        }
        /// <summary>
        /// 表示座標から、配置座標を取得する
        /// </summary>
        /// <param name="screenPoint">表示座標</param>
        /// <returns>配置座標</returns>
        public PointF GetScalePoint(Point screenPoint)
        {
            // Uses the same converter as the hit tests below, so a point returned here can be
            // passed straight to FindItem(PointF).
            return _screenBuffer.CoordConv.ConvScreenToScalePoint(screenPoint);
        }
        /// <summary>
        /// 表示サイズから、配置サイズを取得する
        /// </summary>
        /// <param name="screenRect">表示サイズ</param>
        /// <returns>配置サイズ</returns>
        public RectangleF GetScaleRect(Rectangle screenRect)
        {
            return _screenBuffer.CoordConv.ConvScreenToScaleRect(screenRect);
        }
        /// <summary>
        /// 配置座標上にあるアイテムを取得する
        /// </summary>
        /// <param name="pt">表示座標</param>
        /// <returns>配置座標上にあるアイテム</returns>
        public IDrawItem FindItem(Point pt)
        {
            // The screen overload only converts the point and forwards it, so the lookup rules
            // live in the PointF overload.
            return this.FindItem(_screenBuffer.CoordConv.ConvScreenToScalePoint(pt));
        }
        /// <summary>
        /// 配置座標上にあるアイテムを取得する
        /// </summary>
        /// <param name="pt">配置座標</param>
        /// <returns>配置座標上にあるアイテム</returns>
        public IDrawItem FindItem(PointF pt)
        {
            IDrawItem result = null;//戻り値

            // A one-pixel screen length converted into placement units becomes the hit tolerance
            // passed to ContainsExclusionSubArea.
            float selectR = _screenBuffer.CoordConv.ConvScreenToScaleSize(1);
            // The query is lazy. Sorting and filtering run only when the foreach below pulls its
            // first element, and each candidate is tested against pt with tolerance selectR.
            var itemCollecton = from n in _items.ReadAllItems().Cast<IDrawItem>()
                                orderby _items.SortOrder(n) descending
                                where n.ContainsExclusionSubArea(pt, selectR)
                                select n;
            if (itemCollecton != null)
            {
                foreach (var item in itemCollecton)
                {
                    // Only the first element is taken: the match with the highest SortOrder.
                    // result stays null when nothing is hit.
                    result = item;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// 配置座標上にあるアイテムを取得する
        /// </summary>
        /// <param name="pt">表示座標</param>
        /// <returns>配置座標上にあるアイテム</returns>
        public IDrawItem[] FindItems(Point pt)
        {
            // Converts the screen point and defers to the PointF overload, which returns every hit
            // instead of just the first.
            return this.FindItems(_screenBuffer.CoordConv.ConvScreenToScalePoint(pt));
        }
        /// <summary>
        /// 配置座標上にあるアイテムを取得する
        /// </summary>
        /// <param name="pt">配置座標</param>
        /// <returns>配置座標上にあるアイテム</returns>
        public IDrawItem[] FindItems(PointF pt)
        {
            IDrawItem[] result = null;//戻り値

            float selectR = _screenBuffer.CoordConv.ConvScreenToScaleSize(1);
            // Same filter and order as FindItem(PointF), but every match is kept. The highest
            // SortOrder comes first, and an empty array is returned when nothing is hit.
            var itemCollection = from n in _items.ReadAllItems().Cast<IDrawItem>()
                                 orderby _items.SortOrder(n) descending
                                 where n.ContainsExclusionSubArea(pt, selectR)
                                 select n;
            if (itemCollection != null)
            {
                // ToArray runs the query once and copies the matches, so later changes to _items
                // do not alter the returned array.
                result = itemCollection.ToArray();
            }

            return result;
        }
        /// <summary>
        /// 表示範囲上にあるアイテムを取得する
        /// </summary>
        /// <param name="rect">表示範囲</param>
        /// <returns>表示範囲上にあるアイテム</returns>
        public IDrawItem[] FindItems(Rectangle rect)
        {
            // Converts the screen rectangle to placement units before the overlap test.
            return this.FindItems(_screenBuffer.CoordConv.ConvScreenToScaleRect(rect));
        }
        /// <summary>
        /// 配置範囲上にあるアイテムを取得する
        /// </summary>
        /// <param name="rect">配置範囲</param>
        /// <returns>配置範囲上にあるアイテム</returns>
        public IDrawItem[] FindItems(RectangleF rect)
        {
            IDrawItem[] result = null;//戻り値

            // Any OverLapType other than None counts as a hit, so the result is every item that
            // Overlap reports as touching rect in any way.
            var itemCollection = from n in _items.ReadAllItems().Cast<IDrawItem>()
                                 orderby _items.SortOrder(n) descending
                                 where n.Overlap(rect) != OverLapType.None
                                 select n;
            if (itemCollection != null)
            {
                result = itemCollection.ToArray();
            }

            return result;
        }
        /// <summary>
        /// 名称で指定したアイテムを取得する
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>名称が一致するアイテム</returns>
        public IDrawItem[] FindItems(string name)
        {
            IDrawItem[] result = null;//戻り値

            // String == compares ordinally and is case-sensitive. A null name matches items whose
            // Name is null.
            var itemCollecton = from n in _items.ReadAllItems().Cast<IDrawItem>()
                                orderby _items.SortOrder(n) descending
                                where n.Name == name
                                select n;
            if (itemCollecton != null)
            {
                result = itemCollecton.ToArray();
            }

            return result;
        }
        /// <summary>
        /// 待機カーソルフラグを参照または変更する
        /// </summary>
        private bool WaitCursor
        {
            get
            {
                return _waitCursorFlag;
            }
            set
            {
                // After the flag is stored, the cursor is refreshed at the last known mouse
                // position, so the change shows without waiting for the next mouse move.
                _waitCursorFlag = value;
                this.SetMouseCursor(_mouseMovePoint);
            }
        }
        #endregion プロパティ..

        #region メソッド
        /// <summary>
        /// ドキュメントを保存する
        /// </summary>
        /// <param name="st">保存先のストリーム</param>
        /// <param name="fmt">保存ファイルフォーマット</param>
        public void Save(Stream st, FormatType fmt)
        {

            // Switching to Default mode first finishes any item editing, so the items are written
            // in their current committed state.
            IDataWriter writer = null;
            try
            {
                //アイテム編集を終了する
                this.SetControlMode(ControlMode.Default);

                //ドキュメントライタのインスタンスを生成し、文字エンコードを設定する
                switch (fmt)
                {
                    case FormatType.jsd:
                        // jsd selects the binary writer and xml the XML writer. Both write to the
                        // caller's stream, and this method does not close it.
                        writer = SerializerFactory.CreateBinaryDataWriter(st);
                        break;
                    case FormatType.xml:
                        writer = SerializerFactory.CreateXMLDataWriter(st);
                        break;
                }

                //ドキュメント情報の保存
                writer.StartDocument(DOC_VERSION);

                //図面情報
                if (_panel != null)
                {
                    // The panel goes out under PanelInfo, then each item under Item in _items
                    // order. Read sorts blocks by column ID, not by position.
                    ISerializable value = _panel;
                    writer.Write((int)DocumentColumnId.PanelInfo, value);
                }
                //アイテム
                foreach (IDrawItem item in _items)
                {
                    ISerializable value = item as ISerializable;
                    writer.Write((int)DocumentColumnId.Item, value);
                }

                //ドキュメント情報の保存終了
                writer.EndDocument();
            }
            finally
            {
                if (writer != null) writer = null;
            }

        }
        /// <summary>
        /// ドキュメントをを読み込む
        /// </summary>
        /// <param name="st">読み込み先のストリーム</param>
        /// <param name="fmt">読込ファイルフォーマット</param>
        public void Read(Stream st, FormatType fmt)
        {
            // The reader is disposed in the outer finally, whether reading succeeds or throws.
            IDataReader reader = null;

            try
            {
                //アイテム編集を終了する
                this.SetControlMode(ControlMode.Default);

                //ドキュメントリーダのインスタンスを生成し、文字エンコードを設定する
                switch (fmt)
                {
                    case FormatType.jsd:
                        // The format must match the one used by Save. jsd maps to the binary
                        // reader and xml to the XML reader.
                        reader = SerializerFactory.CreateBinaryDataReader(st);
                        break;
                    case FormatType.xml:
                        reader = SerializerFactory.CreateXMLDataReader(st);
                        break;
                }

                //内部変数
                DrawPanel panel = null;
                // Loaded items go into a fresh collection, so an exception while reading leaves
                // the current _panel and _items untouched.
                DrawItemCollection items = new DrawItemCollection();

                //ドキュメント情報の読み込み
                foreach (DataBox block in reader)
                {
                    // Blocks are dispatched on the current column ID. IDs not listed here are read
                    // and ignored because the switch has no default.
                    switch (reader.CurrentColumn.ColumnID)
                    {
                        //ドキュメントバージョン
                        case (int)DocumentColumnId.DocumentVersion:
                            if (block.GetStringValue() != DOC_VERSION)
                            {
                                // A version block that differs from DOC_VERSION aborts the load
                                // before anything is replaced. The message E010001 includes the
                                // block's text.
                                throw (new Exception(MessageMng.GetExpMessage("E010001", block.ToString())));
                            }
                            break;
                        //図面情報
                        case (int)DocumentColumnId.PanelInfo:
                            // If the block does not hold a DrawPanel, the as cast gives null, and
                            // a default DrawPanel is created further down.
                            panel = block.GetCustomValue() as DrawPanel;
                            break;
                        //アイテム
                        case (int)DocumentColumnId.Item:
                            IDrawItem item = block.GetCustomValue() as IDrawItem;
                            items.Add(item);
                            break;
                    }
                }

                //アイテムID番号設定
                _itemIDCounter = 0;
                // IDs are renumbered from zero in ReadAllItems order. For example, three items get
                // IDs 0, 1 and 2, and _itemIDCounter is left at 3 for the next new item.
                foreach (IDrawItem item in items.ReadAllItems())
                {
                    item.ItemID = _itemIDCounter++;
                }
                
                // A stream with no PanelInfo block still loads, using a default DrawPanel.
                if (panel == null)
                {
                    panel = new DrawPanel();
                }

                //内部情報初期化
                try
                {
                    //操作コマンドをコマンド履歴にストックしない
                    _commandStockFlag = false;
                    //アイテムのプロパティ変更通知イベントを送信しない
                    _sendEventFlag = false;

                    //アイテムを作成中なら操作をキャンセルする
                    if (_controlMode == ControlMode.ItemAdd || _controlMode == ControlMode.ItemEdit || _controlMode == ControlMode.TextEdit)
                    {
                        // An item being added or edited, or text being edited, is cancelled while
                        // command stocking and events are switched off.
                        SetControlMode(ControlMode.Default);
                    }

                    //図面情報更新
                    if (_panel != null)
                    {
                        // The handlers are removed before Dispose, so the old panel no longer
                        // calls back into this control.
                        _panel.Resize -= new PanelResize_EventHandler(panel_Resize);
                        _panel.Reflesh -= new PanelReflesh_EventHandler(panel_Reflesh);
                        _panel.PropertyChanged -= new PanelPropertyChanged_EventHandler(panel_PropertyChanged);
                        _panel.Dispose();
                        _panel = null;
                    }

                    // The new panel is given the same three handlers that were taken off the old
                    // one.
                    _panel = panel as DrawPanel;
                    _panel.Resize += new PanelResize_EventHandler(panel_Resize);
                    _panel.Reflesh += new PanelReflesh_EventHandler(panel_Reflesh);
                    _panel.PropertyChanged += new PanelPropertyChanged_EventHandler(panel_PropertyChanged);

                    //アイテム情報更新
                    _selectedItems.Clear();

                    // Removing with a newly built delegate works because delegate equality
                    // compares target and method. This moves the collection-level handlers from
                    // the old collection to the new one.
                    _items.ItemInsert -= new ItemInsert_EventHandler(items_ItemInsert);
                    _items.ItemRemove -= new ItemRemove_EventHandler(items_ItemRemove);
                    _items.ItemClear -= new ItemClear_EventHandler(items_ItemClear);
                    _items.ItemOrderChanged -= new ItemOrderChanged_EventHandler(items_ItemOrderChanged);

                    // The old items are disposed before the collection is cleared and dropped.
                    foreach (IDrawItem item in _items)
                    {
                        item.Dispose();
                    }
                    _items.Clear();
                    _items = null;
                    _items = items;

                    _items.ItemInsert += new ItemInsert_EventHandler(items_ItemInsert);
                    _items.ItemRemove += new ItemRemove_EventHandler(items_ItemRemove);
                    _items.ItemClear += new ItemClear_EventHandler(items_ItemClear);
                    _items.ItemOrderChanged += new ItemOrderChanged_EventHandler(items_ItemOrderChanged);

                    // Each loaded item is wired to the control's request and change handlers, so
                    // it can ask for coordinate conversion, frame data, its index or its group,
                    // and report changes.
                    foreach (IDrawItem item in _items)
                    {
                        item.RefleshRequest += new ItemRefleshRequest_EventHandler(item_RefleshRequest);
                        item.SelectConfirmRequest += new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);
                        item.GetCoordConverterRequest += new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);
                        item.GetFrameDrawDataSetRequest += new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);
                        item.GetItemIndexRequest += new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
                        item.FindGroupItemRequest += new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);
                        item.PropertyChanged += new ItemPropertyChanged_EventHandler(item_PropertyChanged);
                    }

                    _isChanged = true;
                    SetControlMode(ControlMode.Default);
                    // The view is reset to scroll position (0,0) and zoom 1.0. These values and
                    // the new panel size are pushed into the screen buffer before its panel/item
                    // image is rebuilt.
                    _scrollPos = new Point(0, 0);
                    _zoom = 1.0f;
                    _screenBuffer.ScrollPos = _scrollPos;
                    _screenBuffer.Zoom = _zoom;
                    _screenBuffer.PanelSize = _panel.PanelSize;
                    _screenBuffer.UpdatePanelItemImage();

                    // The rulers are recalculated from the scroll, zoom and panel size just set.
                    SetRulerProperty();
                }
                finally
                {
                    //操作コマンドをコマンド履歴にストックする
                    _commandStockFlag = true;
                    //コマンド管理を初期化する
                    CommandHistory.Clear();
                    //アイテムのプロパティ変更通知イベントを送信する
                    _sendEventFlag = true;

                    // The history is cleared so undo cannot step back into the previous document.
                    // Command stocking and events are restored even if setup threw, and
                    // EndUpdateFull runs last.
                    _screenBuffer.EndUpdateFull();
                }
            }
            finally
            {
                // The reader is disposed on success and on failure, including a version-mismatch
                // exception.
                if(reader != null)
                {
                    reader.Dispose();
                    reader = null;
                }
            }
        }
        #endregion メソッド

        #region オーバーライドメソッド..
        /// <summary>
        /// 入力フォーカスを失ったときに発生するイベントを処理する
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Held shortcut keys are forgotten, because their key-up may go to another control
            // once focus has moved.
            this.ShortCut.ClearKey();

            //コントロールモードごとのフォーカスを失ったときの処理
            switch (_controlMode)
            {
                //アイテム追加モード
                case JsDrawControl.ControlMode.ItemAdd:
                    // Only ItemAdd reacts to losing focus: the unfinished item is cancelled and
                    // the mode goes back to Default. Every other mode keeps its state.
                    this.CancelItemAddMode();
                    this.SetControlMode(JsDrawControl.ControlMode.Default);
                    break;
                case JsDrawControl.ControlMode.Default:
                    break;
                case JsDrawControl.ControlMode.Hnad:
                    break;
                case JsDrawControl.ControlMode.Zoom:
                    break;
                case JsDrawControl.ControlMode.Select:
                    break;
                //アイテム編集
                case JsDrawControl.ControlMode.ItemEdit:
                    break;
                //文字編集
                case JsDrawControl.ControlMode.TextEdit:
                    break;
                case JsDrawControl.ControlMode.View:
                    break;
            }

            // A press still in progress is ended, so the next mouse move is not treated as a drag,
            // and the screen image is refreshed.
            if (_mouseDown)
            {
                _mouseDown = false;
                _screenBuffer.UpdateScreenImage();
            }

            base.OnLostFocus(e);
        }
        /// <summary>
        /// スクリーンを再描画する
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //スクリーンバッファの内容を表示する
            Rectangle rect = e.ClipRectangle;

            //表示部分がコントロールの表示外にある場合、補正する。
            if (this.Left < 0)
            {
                // When the control sits partly left of its parent, the clip rectangle is shifted
                // right and narrowed by the hidden width. For example, Left -30 turns X 0, Width
                // 200 into X 30, Width 170.
                rect.X -= this.Left;
                rect.Width += this.Left;
            }
            if (this.Top < 0)
            {
                // Applies the same correction vertically when Top is negative.
                rect.Y -= this.Top;
                rect.Height += this.Top;
            }

            // Everything is copied from the screen buffer. OnPaintBackground below is empty, so no
            // separate background erase runs before this.
            _screenBuffer.DrawScreen(e.Graphics, rect);
        }
        /// <summary>
        /// コントロールの背景を塗りつぶす
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }
        /// <summary>
        /// コントロールのサイズを変更する
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnResize(EventArgs e)
        {
            // Scroll bars and rulers are recalculated before the buffer receives the new size.
            SetScroll();
            SetRuler();

            // The buffer's screen size follows the control's full Size, scroll bar area included.
            _screenBuffer.ScreenSize = this.Size;

            base.OnResize(e);
        }
        /// <summary>
        /// フォーカスを持つコントロールに入力が必要なキー入力を設定する
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            //強制的にKeyDownを発生させるためにtrueを設定する
            if ((keyData & Keys.Up) == Keys.Up
                || (keyData & Keys.Down) == Keys.Down
                || (keyData & Keys.Left) == Keys.Left
                || (keyData & Keys.Right) == Keys.Right)
            {
                // Returning true makes the arrow keys raise KeyDown on this control instead of
                // being used for focus navigation.
                return true;
            }
            return base.IsInputKey(keyData);
        }
        /// <summary>
        /// BackColor プロパティの値が変更されたときに発生するイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // The buffer holds its own copy of the back color, so it is updated and the panel/item
            // image is rebuilt before the base event fires.
            _screenBuffer.BackColor = this.BackColor;
            _screenBuffer.UpdatePanelItemImage();

            base.OnBackColorChanged(e);
        }
        /// <summary>
        /// ユーザーがマウス ボタンを押すと発生するイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            //ペンタブの関数を呼んで、プロパティにペンの状態を反映する
            if (_usePentab && (_pentab != null))
            {
                // Pen packets are read first, so the mode handlers below see the current tablet
                // state.
                _pentab.ReadPacket();
            }

            //左クリックの場合
            if (e.Button == MouseButtons.Left)
            {
                // Only a left press records the start point, the scroll position at the press, the
                // time and an empty selection frame. Other buttons leave these values alone.
                _mouseDownPoint = e.Location;
                _mouseMovePoint = e.Location;
                _mouseDownScrollPoint = _scrollPos;
                _mouseDownTime = DateTime.Now;
                _mouseFrameRect = RectangleF.Empty;
            }

            //ショートカット
            if (ShortCut.ContainsCurKey(ShortCutCommand.MouseScroll))
            {
                // While the MouseScroll shortcut is held, no mode handler runs. A left press goes
                // straight to hand-style scrolling.
                if (e.Button == MouseButtons.Left)
                {
                    MouseMove_HandMode(e.Location);
                }
                this.SetMouseCursor(e.Location);
            }
            else
            {
                switch (_controlMode)
                {
                    //デフォルト
                    case ControlMode.Default:
                        if (e.Button == MouseButtons.Left)
                        {
                            // In Default mode, a left press selects, and any other button opens
                            // the context menu.
                            MouseDown_DefaultMode(e.Location);
                        }
                        else
                        {
                            //コンテキストメニュー
                            ShowContextMenu(e.Location);
                        }
                        break;
                    //ズーム
                    case ControlMode.Zoom:
                        // Zoom mode receives the button, because the right button zooms out and
                        // any other button zooms in.
                        MouseDown_ZoomMode(e.Location, e.Button);
                        break;
                    //アイテム追加モード
                    case ControlMode.ItemAdd:
                        if (e.Button == MouseButtons.Left)
                        {
                            MouseDown_ItemAddMode(e.Location);
                        }
                        break;
                    //アイテム編集モード
                    case ControlMode.ItemEdit:
                        // Item edit mode gets the full event arguments for every button, not only
                        // the left one.
                        MouseDown_ItemEditMode(e);
                        break;
                    //文字編集モード
                    case ControlMode.TextEdit:
                        // Any press during text editing ends it and returns to Default. The press
                        // is not used for anything else.
                        EndTextEdit(false);
                        this.SetControlMode(ControlMode.Default);
                        break;
                    case ControlMode.Erase:
                        if (e.Button == MouseButtons.Left)
                        {
                            MouseDown_EraseMode(e.Location);
                        }
                        break;
                }

                this.SetMouseCursor(e.Location);
            }

            // _mouseDown is set only after the mode handlers, so a handler that reads it sees the
            // value from before this press.
            if (e.Button == MouseButtons.Left)
            {
                // クリックした場合
                _mouseDown = true;
            }

            if (_controlMode == ControlMode.Hnad)
            {
                // ハンドモードの時はマウスボインタ変更
                this.SetMouseCursor(e.Location);
            }
            // The rulers are updated after the handlers, so they reflect any scroll or zoom the
            // press caused.
            SetRulerValue();
            base.OnMouseDown(e);
        }
        /// <summary>
        /// ユーザーがマウス ポインタを移動すると発生するイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            //ペンタブの関数を呼んで、プロパティにペンの状態を反映する
            if (_usePentab && (_pentab != null))
            {
                // Packets are refreshed on every move, because freehand drawing and eraser
                // detection below read them.
                _pentab.ReadPacket();
            }

            //ショートカット－スクロールコマンド
            if (ShortCut.ContainsCurKey(ShortCutCommand.MouseScroll))
            {
                // With the scroll shortcut held, the method returns early. _mouseMovePoint, the
                // cursor, the rulers and base.OnMouseMove are all skipped for this move.
                if (_mouseDown)
                {
                    MouseMove_HandMode(e.Location);
                }
                return;
            }
            else
            {
                switch (_controlMode)
                {
                    // デフォルトモードの処理
                    case ControlMode.Default:
                        if (_mouseDown)
                        {
                            // The move handler is passed as a delegate to MouseAutoScroll, which
                            // is given both the position and the handler.
                            MouseAutoScroll(e.Location, MouseMove_DefaultMode);
                        }
                        break;
                    // ハンドモードの処理
                    case ControlMode.Hnad:
                        if (_mouseDown)
                        {
                            MouseMove_HandMode(e.Location);
                        }
                        break;
                    // 選択モード
                    case ControlMode.Select:
                        // Select mode shares the Default move handler and only acts while a button
                        // is held.
                        if (_mouseDown)
                        {
                            MouseAutoScroll(e.Location, MouseMove_DefaultMode);
                        }
                        break;
                    // アイテム追加モード
                    case ControlMode.ItemAdd:
                        if (_addedItem != null)
                        {
                            // Eraser detection applies only to freehand items with tablet input.
                            // _penErase is updated only when at least one packet has arrived.
                            if (_addedItem.PlaceStyle == PlaceStyle.FreeLine)
                            {
                                if (_usePentab && (_pentab != null))
                                {
                                    if (0 < _pentab.PacketCount)
                                    {
                                        bool flag = false;

                                        for (int i = 0; i < _pentab.PacketCount; i++)
                                        {
                                            // One packet with the eraser cursor value is enough to
                                            // treat the whole batch as erasing.
                                            if (_pentab.Packets.Values[i].pkCursor == 2)//消しゴムならば
                                            {
                                                flag = true;
                                                break;
                                            }
                                        }

                                        if (flag)
                                        {
                                            if (_penErase == false)
                                            {
                                                if (_addedItem != null)
                                                {
                                                    // When the pen switches to the eraser, the clone is
                                                    // taken before PlaceDrawItem places the current
                                                    // line. The clone is then passed to AddDrawItem.
                                                    object clone = _addedItem.Clone();
                                                    PlaceDrawItem();
                                                    AddDrawItem(clone as IDrawItem, true);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (_penErase == true)
                                            {
                                                // When the pen switches back from the eraser, the
                                                // erase stroke is finished before drawing continues.
                                                MouseUp_EraseMode(e.Location);
                                            }
                                        }

                                        _penErase = flag;	// ペン先の状態反映
                                    }
                                }
                            }

                            // 消しゴムにペンを変更したとき
                            if (_penErase == true)
                            {
                                // While erasing, moves act only when a button is held. Otherwise
                                // the item-add move handler runs on every move, pressed or not.
                                if (_mouseDown)
                                {
                                    MouseAutoScroll(e.Location, MouseMove_EraseMode);
                                }
                            }
                            else
                            {
                                MouseAutoScroll(e.Location, MouseMove_ItemAddMode);
                            }
                        }

                        //マウスカーソルを更新する
                        this.SetMouseCursor(e.Location);
                        break;
                    // アイテム編集モード
                    case ControlMode.ItemEdit:
                        // Item edit receives every move with the full event arguments and decides
                        // for itself whether a button is held.
                        MouseMove_ItemEditMode(e);
                        break;
                    // 消しゴムモード
                    case ControlMode.Erase:
                        if (_mouseDown)
                        {
                            MouseAutoScroll(e.Location, MouseMove_EraseMode);
                        }
                        break;
                }
            }
            // The position is stored after the handlers run, so they can still compare against the
            // previous point. The WaitCursor setter reuses it.
            _mouseMovePoint = e.Location;
            this.SetMouseCursor(e.Location);
            SetRulerValue();
            base.OnMouseMove(e);
        }
        /// <summary>
        /// ユーザーがマウス ボタンを解放すると発生するイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            //ショートカット
            if (this.ShortCut.ContainsCurKey(ShortCutCommand.MouseScroll))
            {
            }
            else
            {
                switch (_controlMode)
                {
                    // デフォルトモードの処理
                    case ControlMode.Default:
                        // クリック中だった場合
                        if (_mouseDown == true)
                        {
                            // Default and Select release the same way, and only if the press began
                            // in this control.
                            MouseUp_DefaultMode(e.Location);
                        }
                        break;
                    // 選択モードの処理
                    case ControlMode.Select:
                        // クリック中だった場合
                        if (_mouseDown == true)
                        {
                            MouseUp_DefaultMode(e.Location);
                        }
                        break;
                    // アイテム追加モードの処理
                    case ControlMode.ItemAdd:
                        //クリック中だった場合
                        if (_mouseDown)
                        {
                            // In item-add mode, a release while the pen was erasing ends the erase
                            // stroke instead of the add step.
                            if (_penErase)
                            {
                                MouseUp_EraseMode(e.Location);
                            }
                            else
                            {
                                MouseUp_ItemAddMode(e.Location);
                            }
                        }
                        break;
                    // アイテム編集モード
                    case ControlMode.ItemEdit:
                        // Item edit receives every release, even when no press was recorded.
                        MouseUp_ItemEditMode(e);
                        break;
                    // 消しゴムモード
                    case ControlMode.Erase:
                        //クリック中だった場合
                        if (_mouseDown)
                        {
                            MouseUp_EraseMode(e.Location);
                        }
                        break;
                }
            }

            // Press state is reset after the mode handler. The selected items' bounds are
            // recomputed, because the handler may have moved or reselected items.
            if (_mouseDown)
            {
                _mouseDown = false;
                _mouseFrameRect = RectangleF.Empty;
                _mouseMovePoint = e.Location;
                _selectedItemBounds = this.GetSelectedItemsRect();
            }

            this.SetMouseCursor(e.Location);
            this.SetRulerValue();
            base.OnMouseUp(e);
        }
        /// <summary>
        /// ユーザーがマウス ボタンをダブル クリックすると発生するイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Only Default, ItemAdd and ItemEdit act on a double click. Every other mode ignores
            // it.
            switch (_controlMode)
            {
                // デフォルトモード
                case ControlMode.Default:
                    this.MouseDoubleClick_DefaultMode(e.Location);
                    break;
                // アイテム追加モードの処理
                case ControlMode.ItemAdd:
                    this.MouseDoubleClick_ItemAddMode(e.Location);
                    break;
                // アイテム編集モード
                case ControlMode.ItemEdit:
                    this.MouseDoubleClick_ItemEditMode(e);
                    break;
                // 文字編集モード
                case ControlMode.TextEdit:
                    break;
                case ControlMode.View:
                    break;
            }
            this.SetMouseCursor(e.Location);
            base.OnMouseDoubleClick(e);
        }
        /// <summary>
        /// ユーザーがマウス ホイールを移動すると発生するイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // With the wheel-zoom shortcut held, each wheel event changes zoom by 0.1 whatever the
            // size of Delta. Past a limit the value is clamped; for example, 0.15 with a minimum
            // of 0.1 becomes 0.1.
            if (ShortCut.ContainsCurKey(ShortCutCommand.MouseWheelZoom))
            {
                //マウスホイール操作でのズーム
                float oldZoom = _zoom;

                if (0 > e.Delta)
                {
                    oldZoom = _zoom - 0.1f;
                    if (_minZoom > oldZoom)
                    {
                        oldZoom = _minZoom;
                    }
                }
                else
                {
                    oldZoom = _zoom + 0.1f;
                    if (_maxZoom < oldZoom)
                    {
                        oldZoom = _maxZoom;
                    }
                }
                // Rounded to whole percent: repeated float steps would drift (1.0 + 3 x 0.1 = 1.3000001).
                _zoom = (float)Math.Round(oldZoom, 2);
                // Wheel zoom is centred on the middle of the control, not on the mouse position.
                _screenBuffer.SetZoom(_zoom, new Point(this.Width / 2, this.Height / 2));
                OnZoomChanged(this, new ZoomChangedEventArgs(_zoom));
            }
            else
            {
                //マウスホイール操作でのスクロール
                if (_canVScroll)
                {
                    // Scrolling moves by Delta/5. A typical notch of +120 lowers Y by 24, and the
                    // result is clamped to 0 through _vScrollMax. Only the vertical position
                    // changes.
                    _scrollPos.Y -= e.Delta / 5;
                    if (_vScrollMax < _scrollPos.Y) _scrollPos.Y = _vScrollMax;
                    if (_scrollPos.Y < 0) _scrollPos.Y = 0;
                    // The scroll bar is synced only when visible, but the buffer always receives
                    // _scrollPos.
                    if (vScrollBar.Visible) vScrollBar.Value = _scrollPos.Y;
                }
                _screenBuffer.SetScrollPos(_scrollPos);
                SetRulerProperty();
            }

            // アイテム編集モードの時
            switch (_controlMode)
            {
                case ControlMode.ItemEdit:
                    if (_editItem != null)
                    {
                        // In item edit mode, the wheel is also passed to the edited item after any
                        // zoom or scroll above.
                        _editItem.DoEditMouseWheel(e, _panel, this.ShortCut, _screenBuffer.CoordConv,
                            _mouseDown,
                            _mouseDownTime);
                    }
                    break;
                case ControlMode.Default:
                    break;
                case ControlMode.Hnad:
                    break;
                case ControlMode.Zoom:
                    break;
                case ControlMode.Select:
                    break;
                case ControlMode.ItemAdd:
                    break;
                case ControlMode.TextEdit:
                    break;
                case ControlMode.View:
                    break;
            }

            SetMouseCursor(e.Location);
            base.OnMouseWheel(e);
        }
        #endregion オーバーライドメソッド..

        #region プライベートメソッド
        /// <summary>
        /// マウスダウン-デフォルトモード
        /// </summary>
        private void MouseDown_DefaultMode(Point mouseLocation)
        {
            // On an adjuster other than Move, the method returns without touching the selection or
            // the move/copy/select flags.
            if ((_targetAdjuster != null)
                && (_targetAdjuster.AdjusterType != AdjusterType.Move))
            {
                return;
            }
            try
            {
                //初期化
                //アイテムの変更通知を抑制する
                //アイテムをダブルクリックした時にアイテム編集状態とするが
                //その時にシンボルのExternalSubItemPosの値が変わるのでプロパティ変更通知が呼ばれてしまう。
                //プロパティ変更時はアジャスター位置から計算を行うのだが、
                //アジャスター位置はスケール膨張反映済みのため2重の膨張が反映されてしまいスケール膨張が想定値より大きくなってしまう。
                //なので、アイテム選択時はアイテムのプロパティ変更通知を抑制することで2重膨張を防ぐ。
                this.BeginInit();
                //アイテムのプロパティ変更通知イベントを送信しない
                this.SetEventFlag(false);

                // These per-press flags start false on every press and are set only when an item
                // is picked below.
                _mouseItemMoveFlag = false;
                _mouseItemCopyFlag = false;
                _mouseItemSelectFlag = false;
                _adjusterMoveItems = null;

                // pt is in placement units and is captured by the lookup lambda below.
                PointF pt = _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation);

                //マウス開始位置上のアイテムを特定する
                Func<IDrawItem> findMalllocationItem = ()=>
                {
                    // The pick tolerance is four screen pixels, wider than FindItem's one pixel,
                    // and only visible items are considered. The highest SortOrder wins.
                    float selectR = _screenBuffer.CoordConv.ConvScreenToScaleSize(4);
                    var itemCollecton = from n in _items.ReadAllItems().Cast<IDrawItem>()
                                        where n.Visible && n.Contains(pt, selectR)
                                        orderby _items.SortOrder(n) descending
                                        select n;

                    var result = itemCollecton.FirstOrDefault();
                    if (result != null)
                    {
                        // For a locked item with a parent, the loop walks up and stops at the
                        // first unlocked ancestor or at the root. For a locked child C of locked
                        // group B inside root A, the result is A; if B were unlocked, it would be
                        // B.
                        if (result.InheritanceDataSet.GetLock()
                            && result.Parent != null)
                        {
                            //ロックアイテムの場合親を検索
                            IDrawItem p = result.Parent;
                            for (; p != null; p = p.Parent)
                            {
                                if (p.Parent == null)
                                {
                                    break;
                                }
                                if (p.InheritanceDataSet.GetLock() == false)
                                {
                                    break;
                                }
                            }
                            result = p;
                        }
                    }
                    return result;
                };

                //ショートカット-複数選択
                if (this.ShortCut.ContainsCurKey(ShortCutCommand.MouseMultiSelect))
                {
                    // Multi-select only adds the hit item. Clicking empty space or an item already
                    // selected leaves the existing selection unchanged.
                    IDrawItem item = findMalllocationItem();
                    //複数選択
                    if (item != null)
                    {
                        if (!_selectedItems.Contains(item))
                        {
                            // Add returns the new item's index, which is remembered as the last
                            // selected one.
                            _lastSelectedItemIndex = _selectedItems.Add(item);

                            //アイテムをマウスで選択し始めた場合
                            _mouseItemSelectFlag = true;
                        }
                    }
                }
                else
                {
                    //アジャスターの外をクリック
                    if(_targetAdjuster == null)
                    {
                        //選択対象アイテム取得
                        IDrawItem item = findMalllocationItem();

                        //未選択状態にする
                        _selectedItems.Clear();
                        // Without the multi-select key, a click outside any adjuster replaces the
                        // selection. A click on empty space leaves nothing selected. On a Move
                        // adjuster, the selection is kept.
                        _lastSelectedItemIndex = null;

                        //選択対象アイテムがあれば
                        if (item != null)
                        {
                            _lastSelectedItemIndex = _selectedItems.Add(item);

                            //アイテムをマウスで選択し始めた場合
                            _mouseItemSelectFlag = true;
                        }
                    }
                }
            }
            finally
            {
                // Events are switched back on before EndInit, the reverse of the order used at the
                // start.
                this.SetEventFlag(true);
                this.EndInit();
            }
        }
        /// <summary>
        /// マウスダウン-ズームモード
        /// </summary>
        private void MouseDown_ZoomMode(Point mouseLoction, MouseButtons mouseButton)
        {
            float oldZoom = _zoom;

            // The right button zooms out and any other button zooms in. Unlike the wheel, a step
            // past a limit is ignored, not clamped: at 0.15 with a minimum of 0.1, the zoom stays
            // 0.15.
            if (mouseButton == MouseButtons.Right)
            {
                oldZoom = _zoom - 0.1f;
                if (_minZoom > oldZoom)
                {
                    return;
                }
            }
            else
            {
                oldZoom = _zoom + 0.1f;
                if (_maxZoom < oldZoom)
                {
                    return;
                }
            }
            _zoom = (float)Math.Round(oldZoom, 2);
            // Zoom mode centres on the clicked point, then refreshes the rulers and raises
            // ZoomChanged.
            _screenBuffer.SetZoom(_zoom, mouseLoction);
            this.SetRulerProperty();
            OnZoomChanged(this, new ZoomChangedEventArgs(_zoom));
        }
        /// <summary>
        /// マウスダウン-アイテム追加モード
        /// </summary>
        private void MouseDown_ItemAddMode(Point mouseLocation)
        {
            if (_addedItem != null)
            {
                //ペンタブ入力値の先頭にあるペンの座標を使う
                Point pt = mouseLocation;
                if (_addedItem.PlaceStyle == PlaceStyle.FreeLine)
                {
                    if (_usePentab && (_pentab != null))
                    {
                        if (0 < _pentab.PacketCount)
                        {
                            // The tablet position comes from the last packet in the batch.
                            // Subtracting the control's screen origin makes it client-relative:
                            // origin (100,50) and packet (130,80) give (30,30).
                            int n = _pentab.PacketCount - 1;
                            Point virtualOrigin = this.PointToScreen(new Point(0, 0));
                            pt = new Point(_pentab.Packets.Values[n].pkX - virtualOrigin.X,
                                           _pentab.Packets.Values[n].pkY - virtualOrigin.Y);
                        }
                    }
                }

                //アイテム配置座標追加
                PointF scaleLocation = _screenBuffer.CoordConv.ConvScreenToScalePoint(pt);
                if(_addedItem.PlaceStyle != PlaceStyle.FreeLine)
                {
                    // Non-freehand points are adjusted by the panel's GetForcedPoint. Freehand
                    // points are kept exactly as drawn.
                    scaleLocation = _panel.GetForcedPoint(scaleLocation);
                }
                _placePoints.Add(scaleLocation);

                // A Single-style item is placed on its first point. Other styles keep collecting
                // points in _placePoints.
                if (_addedItem.PlaceStyle == PlaceStyle.Single)
                {
                    PlaceDrawItem();
                }
            }
        }
        /// <summary>
        /// マウスダウン-アイテム編集モード
        /// </summary>
        private void MouseDown_ItemEditMode(MouseEventArgs e)
        {
            // Presses are ignored unless an item is actively being edited. Events are held back
            // during DoEditMouseDown and restored in the finally block.
            if ((_editItem != null)
                && _editItem.IsEditing)
            {
                try
                {
                    //このアイテム以降、設定されるアイテムのプロパティ変更に対する各種処理を一時抑止する
                    this.BeginInit();
                    //アイテムのプロパティ変更通知イベントを送信しない
                    this.SetEventFlag(false);

                    _editItem.DoEditMouseDown(e, _panel, this.ShortCut,
                        _screenBuffer.CoordConv, _mouseDown, _mouseDownTime);
                }
                finally
                {
                    this.SetEventFlag(true);
                    this.EndInit();
                }
            }
        }
        /// <summary>
        /// マウスダウン-消しゴムモード
        /// </summary>
        private void MouseDown_EraseMode(Point mouseLocation)
        {
            //ペンタブ入力値の先頭にあるペンの座標を使う
            Point pt = mouseLocation;
            if (_usePentab && (_pentab != null))
            {
                if (0 < _pentab.PacketCount)
                {
                    // Uses the same tablet-to-client conversion as item add. The erase point goes
                    // into the shared _placePoints list without snapping.
                    int n = _pentab.PacketCount - 1;
                    Point virtualOrigin = this.PointToScreen(new Point(0,0));
                    pt = new Point(_pentab.Packets.Values[n].pkX - virtualOrigin.X, _pentab.Packets.Values[n].pkY - virtualOrigin.Y);
                }
            }

            // 配置座標を追加
            PointF scaleLocation = _screenBuffer.CoordConv.ConvScreenToScalePoint(pt);
            _placePoints.Add(scaleLocation);
        }
        #endregion プライベートメソッド
    }
}
