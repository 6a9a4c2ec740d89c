/*
 * Handles keyboard input, keyboard and mouse-edge scrolling, scroll-bar layout and cursor choice
 * for the drawing control. OnKeyDown records the key in ShortCut and runs the first matching
 * command: clipboard, undo/redo, item editing, or the KeyDown_ helpers that move, resize, rotate,
 * scroll or zoom. OnKeyUp forwards the key to the item being edited and then clears the recorded
 * key. The item-changing helpers open BeginInit and BeginCommand, and close them in a finally
 * block, recording each changed item once in _drawItemChangedEventItems. SetScroll derives
 * _canHScroll, _canVScroll and the scroll maxima, which KeyDown_Scroll and MouseAutoScroll clamp
 * against.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JsDrawControl.Item;
using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster;
using System.Linq;

namespace JsDrawControl
{
	/// <summary>
	/// 手書き図描画ユーザコントロールクラス
	/// </summary>
	public partial class JsDrawView: UserControl, ISupportInitialize
	{
		#region "キー制御関連"

		/// <summary>
		/// キー押下イベントハンドラ
		/// </summary>
		/// <param name="e">キーイベント引数</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The key is recorded together with the current mode, so the same key can map to
			// different commands in different modes; every ContainsCurKey test below reads this
			// recorded state.
			ShortCut.SetKey(_controlMode, e);
			// With no command list for the recorded key, no command runs, but the edit-mode
			// forwarding and the cursor refresh below still happen.
			if (ShortCut.GetCurCommandList() != null) {
				// The branches are tested in order and only the first match runs. The move, resize
				// and rotate branches also need a non-empty selection. If a key were bound to both
				// ItemMoveUp and ScrollUp, it would scroll when nothing is selected and move the
				// items otherwise.
				if (ShortCut.ContainsCurKey(ShortCutCommand.Copy)) {
					//'ｺﾋﾟｰ
					CopyItem();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.Cut)){
					//'切り取り
					CutItem();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.Paste)){
					//'貼り付け
					PasteItem();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.SelectAll)){
					//'すべて選択
					SelectAllItem();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.Delete)){
					//'アイテムを削除
					RemoveSelectedItem();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.UnDo)){
					// Undo and redo go straight to CommandHistory, so they are not wrapped in
					// BeginCommand/EndCommand the way the item-changing helpers are.
					CommandHistory.Undo();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.ReDo)){
					CommandHistory.ReDo();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.ItemEdit)){
					//'アイテム編集
					//編集可能なアイテムなら編集モードに変更。
					if (_lastSelectedItemIndex != null && _selectedItems.Contains(_lastSelectedItemIndex)){
						// Editing starts only when the last-selected key is still in the selection
						// and that item is both IEditable and reports CanCustomEdit; otherwise the
						// key does nothing.
						IDrawItem item = _selectedItems[_lastSelectedItemIndex];
						if (item is IEditable && item.CanCustomEdit){
							StartItemEdit(item as DrawItemBase);
						}
					}
				}else if (0 < _selectedItems.Count &&
						(ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveUp) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveDown) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveLeft) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveRight)))
				{
					//'アイテム移動
					KeyDown_MoveItem();
				}else if (0 < _selectedItems.Count &&
						(ShortCut.ContainsCurKey(ShortCutCommand.ExpandTop) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ExpandDown) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ExpandLeft) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ExpandRight) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ExpandTopKeepRatio) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ExpandDownKeepRatio) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ExpandLeftKeepRatio) ||
						ShortCut.ContainsCurKey(ShortCutCommand.ExpandRightKeepRatio)))
				{
					//'アイテム拡大
					KeyDown_ExpnadItem();
				}else if (0 < _selectedItems.Count &&
						(ShortCut.ContainsCurKey(ShortCutCommand.TurnLeft) ||
						ShortCut.ContainsCurKey(ShortCutCommand.TurnRight) ||
						ShortCut.ContainsCurKey(ShortCutCommand.TurnLeftL) ||
						ShortCut.ContainsCurKey(ShortCutCommand.TurnRightL)))
				{
					//'アイテム回転
					KeyDown_TurnItem();
				}else if ( ShortCut.ContainsCurKey(ShortCutCommand.ScrollUp) ||
							ShortCut.ContainsCurKey(ShortCutCommand.ScrollDown) ||
							ShortCut.ContainsCurKey(ShortCutCommand.ScrollLeft) ||
							ShortCut.ContainsCurKey(ShortCutCommand.ScrollRight) ||
							ShortCut.ContainsCurKey(ShortCutCommand.ScrollUpL) ||
							ShortCut.ContainsCurKey(ShortCutCommand.ScrollDownL) ||
							ShortCut.ContainsCurKey(ShortCutCommand.ScrollLeftL) ||
							ShortCut.ContainsCurKey(ShortCutCommand.ScrollRightL))
				{
					//'スクロール
					KeyDown_Scroll();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.ZoomIn) ||
					ShortCut.ContainsCurKey(ShortCutCommand.ZoomOut) ||
					ShortCut.ContainsCurKey(ShortCutCommand.ZoomInL) ||
					ShortCut.ContainsCurKey(ShortCutCommand.ZoomOutL))
				{
					//'表示倍率
					KeyDown_Zoom();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.MouseMoveCancel)){
					//'アイテムの配置中の場合、処理キャンセル
					CancelMouseMove();
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.ItemAddCancel)){
					// The pending item is discarded first, and only then does the mode return to
					// Default, because CancelItemAddMode acts only while the mode is still
					// ItemAdd.
					CancelItemAddMode();
					SetControlMode(ControlMode.Default);
				}
			}

			// In ItemEdit mode the raw key goes on to the edited item as well, after any shortcut
			// above has run.
			if (_controlMode == ControlMode.ItemEdit){
				KeyDown_ItemEditMode(e);
			}
			// The cursor is recomputed after every key because a modifier key can turn the
			// MouseScroll shortcut on or off, which changes the hand cursor shown.
			SetMouseCursor(_mouseMovePoint);

			base.OnKeyDown(e);
		}

		/// <summary>
		/// キー解除イベントハンドラ
		/// </summary>
		/// <param name="e">キーイベント引数</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			// The key-up state is recorded before the edit handler runs, so DoEditKeyUp sees the
			// released key through ShortCut.
			ShortCut.SetKey(_controlMode, e);
			switch (_controlMode)
			{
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
				case ControlMode.ItemEdit:
					// Only ItemEdit mode reacts to key release; every other mode just clears the
					// recorded key below.
					KeyUp_ItemEditMode(e);
					break;
				case ControlMode.TextEdit:
					break;
				case ControlMode.View:
					break;
			}
			// Clearing the key here keeps a released key from still matching ContainsCurKey in
			// later mouse or cursor logic.
			ShortCut.ClearKey();
			SetMouseCursor(_mouseMovePoint);
			base.OnKeyUp(e);
		}

		/// <summary>
		/// 向きキー押下イベント
		/// アイテムの回転
		/// </summary>
		private void KeyDown_TurnItem()
		{
			// This guard repeats the selection check made by OnKeyDown, so a direct call with an
			// empty selection opens no command.
			if (_selectedItems.Count <= 0) return;

			// The try/finally makes EndCommand, SetEventFlag(true) and EndInit run even if setting
			// an angle throws, so the begin/end calls stay paired.
			try{
				BeginInit();
				BeginCommand();
				SetEventFlag(false);
				// Rotation iterates _selectedItems directly, while move and resize iterate
				// GetAdjusterMoveItem(). The angle changes by 1 or 10 per key with no wrap, so ten
				// TurnRightL presses on an item at 0 give an angle of 100.
				foreach (IDrawItem drawItem in _selectedItems) {
					if (ShortCut.ContainsCurKey(ShortCutCommand.TurnLeft)) {
						//'左微回転
						drawItem.Angle -= 1;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.TurnRight)){
						//'右微回転
						drawItem.Angle += 1;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.TurnLeftL)){
						//'左回転
						drawItem.Angle -= 10;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.TurnRightL)){
						//右回転
						drawItem.Angle += 10;
					}

					// The Contains check keeps each item in the change list only once, however
					// many keys are pressed inside one command.
					if (!_drawItemChangedEventItems.Contains(drawItem)){
						_drawItemChangedEventItems.Add(drawItem);
					}
					_eventFlag |= 4;
				}
			}finally{
				// The cleanup runs in the reverse order of the setup.
				EndCommand("アイテム回転");
				SetEventFlag(true);
				EndInit();
			}
		}

		/// <summary>
		/// 向きキー押下イベント
		/// アイテムの大きさ変更
		/// </summary>
		private void KeyDown_ExpnadItem()
		{
			if (_selectedItems.Count <= 0) return;

			try{
				BeginInit();
				BeginCommand();
				SetEventFlag(false);
				// The step is one unit converted through the coordinate converter, so each key
				// press changes the size by the same amount in item coordinates at any zoom.
				float moveValue = _screenBuffer.CoordConv.ConvItemToScaleSize(1);
				// Only one direction applies per key press, because the first ContainsCurKey match
				// in the chain below wins.
				foreach (IDrawItem drawItem in GetAdjusterMoveItem()) {
					float width = drawItem.ItemRect.Width;
					float height = drawItem.ItemRect.Height;

					if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandTop)) {
						//'↑縮小
						height -= moveValue;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandDown)){
						//'↓拡大
						height += moveValue;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandLeft)){
						//'←縮小
						width -= moveValue;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandRight)){
						//'→拡大
						width += moveValue;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandTopKeepRatio)){
						//'｜縮小
						height -= moveValue;
						// The ratio comes from the old rectangle. Example: a 200×100 item with a
						// step of 2 gets height 102 and width 200/100×102 = 204.
						width = drawItem.ItemRect.Width / drawItem.ItemRect.Height * height;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandDownKeepRatio)){
						//'↓拡大
						height += moveValue;
						width = drawItem.ItemRect.Width / drawItem.ItemRect.Height * height;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandLeftKeepRatio)){
						//'←縮小
						width -= moveValue;
						// For a zero-width item this is a division by zero, giving infinity or
						// NaN; the check below then leaves the item unchanged.
						height = drawItem.ItemRect.Height / drawItem.ItemRect.Width * width;
					}else if (ShortCut.ContainsCurKey(ShortCutCommand.ExpandRightKeepRatio)) {
						//'→拡大
						width += moveValue;
						height = drawItem.ItemRect.Height / drawItem.ItemRect.Width * width;
					}

					// NaN fails both 0 <= comparisons and infinity is tested explicitly, so only
					// finite, non-negative sizes are applied. A 1-unit-high item shrunk by a step
					// of 2 gets height −1 and keeps its size.
					if (0 <= height && 0 <= width && !float.IsInfinity(height) && !float.IsInfinity(width)) {
						//負の大きさにならない場合、アイテムの大きさを変更
						RectangleF rect = new System.Drawing.RectangleF(drawItem.ItemRect.X, drawItem.ItemRect.Y, width, height);
						// X and Y are kept, so the rectangle grows or shrinks from its top-left
						// corner whichever arrow is pressed.
						drawItem.ItemRect = rect;

						if (!_drawItemChangedEventItems.Contains(drawItem)){
							_drawItemChangedEventItems.Add(drawItem);
						}
						// Only items whose size actually changed are recorded and flagged.
						_eventFlag |= 4;
					}
				}
			}finally{
				EndCommand("アイテムサイズ変更");
				SetEventFlag(true);
				EndInit();
			}
		}

		/// <summary>
		/// 向きキー押下イベント
		/// アイテムの移動
		/// </summary>
		private void KeyDown_MoveItem()
		{
			if (_selectedItems.Count <= 0) return;

			try{
				BeginInit();
				BeginCommand();
				SetEventFlag(false);
				// The step is the same converted unit used for resizing; exactly one of h and v is
				// set, so the move is along a single axis.
				float moveValue = _screenBuffer.CoordConv.ConvItemToScaleSize(1);
				float h = 0;
				float v = 0;
				if (ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveUp)) {
					//'アイテムを1px移動(上）
					v = -moveValue;
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveDown)){
					//'アイテムを1px移動(下）
					v = moveValue;
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveLeft)){
					//'アイテムを1px移動(左）
					h = -moveValue;
				}else if (ShortCut.ContainsCurKey(ShortCutCommand.ItemMoveRight)){
					//'アイテムを1px移動(右）
					h = moveValue;
				}

				// Every item returned by GetAdjusterMoveItem is offset by the same (h, v), so
				// relative positions inside the group are kept.
				foreach (IDrawItem drawItem in GetAdjusterMoveItem()) {
					PointF pos = drawItem.Location;
					pos.X += h;
					pos.Y += v;
					// Location is read, changed and written back as a whole, because PointF is a
					// value type and changing pos alone would not move the item.
					drawItem.Location = pos;
					if (!_drawItemChangedEventItems.Contains(drawItem)){
						_drawItemChangedEventItems.Add(drawItem);
					}
					_eventFlag |= 4;
				}
			}finally{
				EndCommand("アイテム移動");
				SetEventFlag(true);
				EndInit();
			}
		}

		/// <summary>
		/// 向きキー押下イベント
		/// ズーム倍率の変更
		/// </summary>
		private void KeyDown_Zoom()
		{
			// The zoom works on a copy so that the event and buffer update below happen only when
			// the value really changes.
			float prev_zoom = _zoom;
			if (ShortCut.ContainsCurKey(ShortCutCommand.ZoomIn)) {
				//'10%拡大
				prev_zoom += 0.1f;
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ZoomOut)){
				//'10%縮小
				prev_zoom -= 0.1f;
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ZoomInL)){
				//'30%拡大
				prev_zoom += 0.3f;
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ZoomOutL)){
				//'30%縮小
				prev_zoom -= 0.3f;
			}

			// Rounding to two decimals removes float drift from the repeated 0.1f steps. For
			// example, 1.0 plus two ZoomIn presses gives 1.2, not 1.2000000477.
			prev_zoom = (float)Math.Round(prev_zoom, 2);
			//最小から最大の範囲に制限
			if (prev_zoom < _minZoom) prev_zoom = _minZoom;
			// The clamp runs after rounding, so a value just past a limit is snapped exactly to
			// _minZoom or _maxZoom.
			if (_maxZoom < prev_zoom) prev_zoom = _maxZoom;

			if (_zoom != prev_zoom) {
				_zoom = prev_zoom;
				// The buffer zooms about the centre of the control, so the middle of the view
				// stays fixed.
				_screenBuffer.SetZoom(_zoom,new Point(this.Width / 2,this.Height / 2));
				// At the limit the clamped value equals _zoom, so pressing a key there raises no
				// ZoomChanged event.
				OnZoomChanged(this,new ZoomChangedEventArgs(_zoom));
			}
		}

		/// <summary>
		/// 向きキー押下イベント
		/// スクロール
		/// </summary>
		private void KeyDown_Scroll()
		{
			// Point is a value type, so this is a copy; _scrollPos changes only when the clamped
			// result differs.
			Point prev_scrollPos = _scrollPos;
			if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollUp)) {
				// A vertical key does nothing when SetScroll found no vertical overflow. Small
				// steps are 10 pixels and the L variants are 30.
				if (CanVScroll){
					prev_scrollPos.Y -= 10;
				}
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollDown)){
				if (CanVScroll){
					prev_scrollPos.Y += 10;
				}
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollLeft)){
				if (CanHScroll){
					prev_scrollPos.X -= 10;
				}
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollRight)){
				if (CanHScroll){
					prev_scrollPos.X += 10;
				}
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollUpL)){
				if (CanVScroll){
					prev_scrollPos.Y -= 30;
				}
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollDownL)){
				if (CanVScroll){
					prev_scrollPos.Y += 30;
				}
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollLeftL)){
				if (CanHScroll){
					prev_scrollPos.X -= 30;
				}
			}else if (ShortCut.ContainsCurKey(ShortCutCommand.ScrollRightL)){
				if (CanHScroll){
					prev_scrollPos.X += 30;
				}
			}

			//最小から最大の範囲に制限
			if (_vScrollMax < prev_scrollPos.Y) prev_scrollPos.Y = _vScrollMax;
			// The clamp keeps the value inside 0..max, which the scroll bars need before Value is
			// set below. Example: at Y = 5, ScrollUp gives −5, which is clamped to 0.
			if (prev_scrollPos.Y < 0) prev_scrollPos.Y = 0;
			if (HScrollMax < prev_scrollPos.X) prev_scrollPos.X = HScrollMax;
			if (prev_scrollPos.X < 0) { prev_scrollPos.X = 0; }

			if (_scrollPos != prev_scrollPos) {
				//再描画の前にスクロールバーの位置を移動
				if (vScrollBar.Visible) {
					// Setting Value on a WinForms ScrollBar to a value outside Minimum..Maximum
					// throws, so the clamp above must come first. Hidden bars are left untouched.
					vScrollBar.Value = prev_scrollPos.Y;
				}
				if (hScrollBar.Visible) {
					hScrollBar.Value = prev_scrollPos.X;
				}
				_scrollPos = prev_scrollPos;
				// The buffer and the rulers are updated after _scrollPos, so both use the new
				// position.
				_screenBuffer.SetScrollPos(_scrollPos);
				SetRulerProperty();
			}
		}

		/// <summary>
		/// 向きキー押下イベント
		/// アイテム編集モード
		/// </summary>
		private void KeyDown_ItemEditMode(KeyEventArgs e)
		{
			// The key is forwarded only while an item is actually being edited, inside its own
			// command labelled for item change.
			if (_editItem!= null && _editItem.IsEditing) {
				try{
					BeginInit();
					BeginCommand();
					SetEventFlag(false);
					// The item receives the panel, the shortcut state and the converter, so it can
					// read the recorded key and convert between coordinate spaces itself.
					_editItem.DoEditKeyDown(e,_panel,ShortCut,_screenBuffer.CoordConv);
				}finally{
					EndCommand("アイテム変更");
					SetEventFlag(true);
					EndInit();
				}
			}
		}

		/// <summary>
		/// 向きキー解除イベント
		/// </summary>
		private void KeyUp_ItemEditMode(KeyEventArgs e)
		{
			if (_editItem!=null && _editItem.IsEditing) {
				try{
					// Key release only suspends the flags and initialisation and opens no command.
					BeginInit();
					SetEventFlag(false);
					_editItem.DoEditKeyUp(e,_panel,ShortCut,_screenBuffer.CoordConv);
				}finally{
					SetEventFlag(true);
					EndInit();
				}
			}
		}

		#endregion

		#region "JsDrawView_event.cs"

		/// <summary>
		/// コントロールモード変更イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">コントロールモード変更イベント情報</param>
		private void OnControlModeChanged(object sender,ControlModeChangedEventArgs e)
		{
			// Each On… raiser below checks its handler or event for null first, so raising with no
			// subscribers does nothing.
			if (_controlModeChangedHandler != null){
				_controlModeChangedHandler(sender,e);
			}
		}

		/// <summary>
		/// ズーム倍率変更イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">ズーム倍率変更イベント情報</param>
		private void OnZoomChanged(object sender,ZoomChangedEventArgs e)
		{
			if (_zoomChangedHandler != null) {
				_zoomChangedHandler(sender,e);//'ズーム倍率変化通知イベント
			}
		}

		/// <summary>
		/// アイテム選択状態変更イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">アイテム選択状態変更イベント情報</param>
		private void OnDrawItemSelectedChanged(object sender,DrawItemSelectedChangedEventArgs e)
		{
			if (_drawItemSelectedChangedHandler != null) {
				_drawItemSelectedChangedHandler(sender,e);
			}
		}

		/// <summary>
		/// アイテム挿入イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">アイテム挿入イベント情報</param>
		private void OnDrawItemInsert(object sender,DrawItemInsertEventArgs e)
		{
			if (_drawItemInsertHandler != null) {
				_drawItemInsertHandler(sender,e);
			}
		}

		/// <summary>
		/// アイテム変更イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">アイテム変更イベント情報</param>
		private void OnDrawItemChanged(object sender,DrawItemChangedEventArgs e)
		{
			if (_drawItemChangedHandler != null) {
				_drawItemChangedHandler(sender,e);
			}
		}

		/// <summary>
		/// アイテム順序変更イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">アイテム順序変更イベント情報</param>
		private void OnDrawItemChangeOrder(object sender,DrawItemChangeOrderEventArgs e)
		{
			if (_drawItemChangeOrderHandler != null) {
				_drawItemChangeOrderHandler(sender,e);
			}
		}

		/// <summary>
		/// アイテム削除イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">アイテム削除イベント情報</param>
		private void OnDrawItemRemove(object sender,DrawItemRemoveEventArgs e)
		{
			// This raiser and those after it call the public events directly, while the raisers
			// above call private handler fields.
			if (DrawItemRemove != null) {
				DrawItemRemove(sender,e);
			}
		}

		/// <summary>
		/// アイテム挿入前イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">アイテム挿入前イベント情報</param>
		private void OnBeforeDrawItemInsert(object sender,BeforeDrawItemInsertEventArgs e)
		{
			if (BeforeDrawItemInsert != null) {
				BeforeDrawItemInsert(sender,e);
			}
		}

		/// <summary>
		/// アイテム挿入中止イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">アイテム挿入中止イベント情報</param>
		private void OnCancelDrawItemInsert(object sender,CancelDrawItemInsertEventArgs e)
		{
			if (CancelDrawItemInsert != null) {
				CancelDrawItemInsert(sender,e);
			}
		}

		/// <summary>
		/// 表示パネルの移動イベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e">現示パネルの移動イベント情報</param>
		private void OnPanelChanged(object sender,PanelChangedEventArgs e)
		{
			if (PanelItemChanged != null) {
				PanelItemChanged(sender,e);
			}
		}

		/// <summary>
		/// 元に戻す時に発生するイベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e"></param>
		private void OnUnDoing(object sender, UnDoingEventArgs e)
		{
			if (UnDoing != null)
			{
				UnDoing(sender, e);
			}
		}

		/// <summary>
		/// やり直す時に発生するイベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e"></param>
		private void OnReDoing(object sender, ReDoingEventArgs e)
		{
			if (ReDoing != null)
			{
				ReDoing(sender, e);
			}
		}

		/// <summary>
		/// コマンド履歴クリア時のイベントメソッド
		/// </summary>
		/// <param name="sender">イベント発行元オブジェクト</param>
		/// <param name="e"></param>
		private void OnClearCommandHistory(object sender, ClearCommandHistoryEventArgs e)
		{
			if (ClearCommandHistory != null)
			{
				ClearCommandHistory(sender, e);
			}
		}

		#endregion

		#region "JsDrawView_method.cs"

		/// <summary>
		/// ウィンドウサイズ変更に伴うスクロールの設定
		/// </summary>
		private void SetScroll()
		{
			// Sizing is skipped for a zero or negative control size, for example while the control
			// is minimised, so no negative bar sizes are produced.
			if (this.Width <= 0 || this.Height <= 0) return;

			// s_width and s_height start as the full control size and lose 17 pixels, the bar
			// thickness used throughout, for each bar that will take space.
			int s_width = this.Width;	//スクロール範囲幅
			int s_height = this.Height;	//スクロール範囲高さ
			bool showH = false;
			bool showV = false;

			//縦スクロール表示タイプでスクロール範囲高さを計算
			switch (_showVScrollBar)
			{
				case ShowType.Auto:
					// In Auto mode a vertical bar takes width when the drawing is taller than the
					// control. Example: a 400×300 control with 600×250 bounds keeps s_width 400,
					// but its height drops to 283 because 400 < 600.
					if (this.Height < _screenBuffer.DrawBounds.Height)
					{
						s_width -= 17;
					}
					break;
				case ShowType.Always:
					s_width -= 17;
					break;
				case ShowType.Hidden:
					break;
			}
			//横スクロール表示タイプでスクロール範囲幅を計算
			switch (_showHScrollBar)
			{
				case ShowType.Auto:
					if (this.Width < _screenBuffer.DrawBounds.Width)
					{
						s_height -= 17;
					}
					break;
				case ShowType.Always:
					s_height -= 17;
					break;
				case ShowType.Hidden:
					break;
			}

			//縦横スクロール可否設定
			if (s_width < _screenBuffer.DrawBounds.Width)
			{
				// Each scroll flag compares the reduced size with the drawing bounds. In the
				// example, 400 < 600 allows horizontal scrolling and 283 < 250 is false, so
				// vertical scrolling stays off.
				_canHScroll = true;
			}
			else
			{
				_canHScroll = false;
			}
			if (s_height < _screenBuffer.DrawBounds.Height)
			{
				_canVScroll = true;
			}
			else
			{
				_canVScroll = false;
			}

			//横スクロールバー最大値計算＆設定
			_hScrollMax = (int)(_screenBuffer.DrawBounds.Width - s_width) + hScrollBar.LargeChange;
			if (_hScrollMax <= 0) _hScrollMax = 0;
			//縦スクロールバー最大値計算＆設定
			_vScrollMax = (int)(_screenBuffer.DrawBounds.Height - s_height) + vScrollBar.LargeChange;
			if (_vScrollMax <= 0) _vScrollMax = 0;

			//スクロールバー表示制御
			switch (_showHScrollBar)
			{
				case ShowType.Hidden:
					showH = false;
					break;
				case ShowType.Auto:
					// Auto shows a bar only when scrolling is possible; Always shows it even with
					// no overflow.
					showH = _canHScroll;
					break;
				case ShowType.Always:
					showH = true;
					break;
			}
			switch (_showVScrollBar)
			{
				case ShowType.Hidden:
					showV = false;
					break;
				case ShowType.Auto:
					showV = _canVScroll;
					break;
				case ShowType.Always:
					showV = true;
					break;
			}
			if (showH && showV)
			{
				//縦横スクロールバー有りの場合、スクロールバーコーナーを配置
				scrollBarCorner.Location = new Point(this.Width - 17,this.Height - 17);
				scrollBarCorner.Visible = true;
			}
			else
			{
				//縦横スクロールバーのどちらか表示なしの場合、スクロールバーコーナー非表示
				scrollBarCorner.Visible = false;
			}
			//横スクロールバー配置・状態設定
			if (showH)
			{
				//スクロールバーの配置＆大きさ設定
				hScrollBar.Location = new Point(0,this.Height - 17);		//スクロールバーの座標
				// The horizontal bar is shortened by the vertical bar's thickness only when both
				// are shown.
				hScrollBar.Size = new Size(showV ? this.Width - 17 : this.Width ,17);			//スクロールバーの大きさ
				hScrollBar.Minimum = 0;
				hScrollBar.Maximum = _hScrollMax;
				// With a maximum of 0 the bar is shown but disabled, so it cannot be dragged.
				if (_hScrollMax <= 0)
				{
					//最大値が最小値以下になるとスクロールバーでエラーになるので
					//非有効化
					hScrollBar.Enabled = false;
				}
				else
				{
					hScrollBar.Enabled = true;
				}
				//スクロールの大きさがマイナスになることの防止
				if (_hScrollMax < _scrollPos.X)
				{
					// After a resize the old position may be past the new maximum. Clamping it
					// before Value is set avoids an out-of-range exception and keeps the buffer
					// position valid.
					_scrollPos.X = _hScrollMax;
				}
				_screenBuffer.ScrollPos = _scrollPos;
				//表示状態反映
				if (hScrollBar.Visible)
				{
					// Value is written only if the bar was already visible; it is shown after
					// that.
					hScrollBar.Value = _scrollPos.X;
				}
				hScrollBar.Visible = true;
			}
			else
			{
				//横スクロールバーを表示しない時は
				//スクロール位置をリセットして再描画
				hScrollBar.Visible = false;
				// A hidden bar forces its axis back to 0, so content is not left scrolled off with
				// no bar to scroll it back.
				_scrollPos.X = 0;
				_screenBuffer.ScrollPos = _scrollPos;
			}

			//縦スクロールバー配置・状態設定
			if (showV)
			{
				//スクロールバーの配置＆大きさ設定
				vScrollBar.Location = new Point(this.Width-17,0);		//スクロールバーの座標
				vScrollBar.Size = new Size(17,showH ? this.Height - 17 : this.Height);			//スクロールバーの大きさ
				vScrollBar.Minimum = 0;
				vScrollBar.Maximum = _vScrollMax;
				//スクロールの大きさがマイナスになることの防止
				if (_vScrollMax < _scrollPos.Y)
				{
					// Here the position is clamped before the bar is enabled or disabled, the
					// opposite order to the horizontal branch; both clamp before Value is set.
					_scrollPos.Y = _vScrollMax;
				}
				if (_vScrollMax <= 0)
				{
					//最大値が最小値以下になるとスクロールバーでエラーになるので
					//非有効化
					vScrollBar.Enabled = false;
				}
				else
				{
					vScrollBar.Enabled = true;
				}
				_screenBuffer.ScrollPos = _scrollPos;
				//表示状態反映
				if (vScrollBar.Visible)
				{
					vScrollBar.Value = _scrollPos.Y;
				}
				vScrollBar.Visible = true;
			}
			else
			{
				vScrollBar.Visible = false;
				// As on the horizontal axis, hiding the vertical bar resets its offset to 0 in
				// both _scrollPos and the buffer.
				_scrollPos.Y = 0;
				_screenBuffer.ScrollPos = _scrollPos;
			}
		}

		#endregion

		#region "JsDrawView_EventMethod.cs"

		/// <summary>
		/// 垂直スクロールイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">垂直スクロールイベント情報</param>
		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// The bar's Value is the source of truth here; it is copied into _scrollPos and pushed
			// to the buffer before the rulers update.
			_scrollPos.Y = vScrollBar.Value;
			_screenBuffer.SetScrollPos(_scrollPos);

			if (_controlMode == ControlMode.TextEdit) {
				// Any text edit in progress is ended with EndTextEdit(false) and the mode returns
				// to Default whenever the user scrolls.
				EndTextEdit(false);
				SetControlMode(ControlMode.Default);
			}

			SetRulerProperty();
		}

		/// <summary>
		///水平スクロールイベントメソッド
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">水平スクロールイベント情報</param>
		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// This mirrors the vertical handler on the X axis.
			_scrollPos.X = hScrollBar.Value;
			_screenBuffer.SetScrollPos(_scrollPos);

			if (_controlMode == ControlMode.TextEdit) {
				EndTextEdit(false);
				SetControlMode(ControlMode.Default);
			}

			SetRulerProperty();
		}

		/// <summary>
		/// スクロールバー上にマウスが移動してきた時のイベントハンドラ
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">イベントデータ</param>
		private void ScrollBar_MouseEnter(object sender,EventArgs e)
		{
			//スクロールバー上にマウスカーソルが移動してきた時は、マウスカーソルをデフォルトに戻す
			this.Cursor = CursorUtil.GetCursor(CursorType.Default);
		}

		/// <summary>
		/// 自動スクロール呼出しするタイマプロシージャ
		/// </summary>
		/// <param name="state">コールバック用情報</param>
		private void AutoScroll_TimerProc(object state)
		{
			try{
				// The delegate is typed explicitly so that Control.Invoke can marshal the call
				// with its two arguments onto the UI thread.
				Action<Point, delegate_MouseMove> act = MouseAutoScroll;
				// The call is skipped while a previous callback is still running
				// (_autoScrollProcFlag) or when no mouse-move callback has been stored.
				if (!_autoScrollProcFlag && _mouseMoveCallback != null)
				{
					// Any exception from Invoke, for example after the control's handle is gone,
					// is caught here, so it does not escape the timer callback.
					this.Invoke(act,_mouseMovePoint,_mouseMoveCallback);
				}
			}catch{
			}
		}

		/// <summary>
		/// マウス座標位置と、スクロールパネル位置関係により、
		/// 自動スクロール
		/// </summary>
		/// <param name="mouseLocation">マウスロケーション</param>
		private void MouseAutoScroll(Point mouseLocation,delegate_MouseMove callback)
		{
			// size_row starts as a copy of the current position; only the axes where the mouse is
			// outside the client area are changed.
			Point size_row = _scrollPos;
			bool scrolled = false;
			if (_canVScroll)
			{
				//垂直スクロールの場合
				if (mouseLocation.Y < 0)
				{
					//上にスクロールの場合
					int v = Math.Abs(mouseLocation.Y);
					// The step is the distance by which the mouse is past the edge, capped at
					// EVENT_PANEL_CHANGED. Example: mouse Y = −25 with _scrollPos.Y = 40 gives a
					// step of 25 and a new Y of 15, if the cap allows 25.
					if (EVENT_PANEL_CHANGED < v) v = EVENT_PANEL_CHANGED;
					size_row.Y = _scrollPos.Y - v;
					if (size_row.Y < 0) size_row.Y = 0;
				}
				else
				{
					//下にスクロールの場合
					int h = this.Height - (_canHScroll ? 17 : 0);
					if (h < mouseLocation.Y)
					{
						int v = mouseLocation.Y - h;
						if (EVENT_PANEL_CHANGED < v) v = EVENT_PANEL_CHANGED;
						size_row.Y = _scrollPos.Y + v;
						if (_vScrollMax < size_row.Y) size_row.Y = _vScrollMax;
					}
				}
			}
			if (_canHScroll)
			{
				//水平スクロールの場合
				if (mouseLocation.X < 0)
				{
					//左にスクロールの場合
					int h = Math.Abs(mouseLocation.X);
					if (EVENT_PANEL_CHANGED < h) h = EVENT_PANEL_CHANGED;
					size_row.X = _scrollPos.X - h;
					if (size_row.X < 0) size_row.X = 0;
				}
				else
				{
					//右にスクロールの場合
					int w = this.Width - (_canVScroll ? 17 : 0);
					if (w < mouseLocation.X)
					{
						int h = mouseLocation.X - w;
						if (EVENT_PANEL_CHANGED < h) h = EVENT_PANEL_CHANGED;
						size_row.X = _scrollPos.X + h;
						if (_hScrollMax < size_row.X) size_row.X = _hScrollMax;
					}
				}
			}

			if (size_row != _scrollPos)
			{
				//再描画の前にスクロールバーの位置を移動
				if (vScrollBar.Visible)
				{
					// The bars are set before _scrollPos so they match the clamped position that
					// the buffer and rulers receive next.
					vScrollBar.Value = size_row.Y;
				}
				if (hScrollBar.Visible)
				{
					hScrollBar.Value = size_row.X;
				}
				_scrollPos = size_row;
				scrolled = true;
				_screenBuffer.SetScrollPos(_scrollPos);
				SetRulerProperty();

				//スクロールによるずれの分、マウスダウン位置と移動量を増やす
				_mouseDownPoint.X -= _scrollPos.X - _mouseDownScrollPoint.X;
				_mouseDownPoint.Y -= _scrollPos.Y - _mouseDownScrollPoint.Y;
				// The scroll reference is updated so the next adjustment counts only new
				// scrolling.
				_mouseDownScrollPoint = _scrollPos;
				_mouseMoveCallback = callback;
			}

			// The flag is set around the callback so a timer tick that arrives during it does not
			// run MouseAutoScroll again.
			_autoScrollProcFlag = true;
			// The callback runs even when nothing scrolled, so the drag handler still receives
			// every mouse position.
			callback(mouseLocation);
			_autoScrollProcFlag = false;

			//スクロール中の場合は、タイマをリスタートして再スクロールさせる
			if (scrolled){
				// This is a one-shot restart (period −1): while the mouse stays outside an edge,
				// each scroll schedules another tick after 100 ms, and scrolling stops once a tick
				// finds nothing to scroll.
				_autoScrollTimer.Change(100,-1);
			}
		}

		#endregion

		#region "JsDrawView_MethodMouse.cs"

		/// <summary>
		/// マウスカーソルの変更
		/// </summary>
		private void SetMouseCursor(Point location)
		{
			// The default cursor is kept whenever no case below picks another, for example
			// ItemEdit with no _editItem.
			Cursor cur = CursorUtil.GetCursor(CursorType.Default);

			// The wait cursor overrides everything, including the MouseScroll shortcut.
			if (WaitCursor)
			{
				cur = Cursors.WaitCursor;
			}
			else
			{
				//マウスダウン時
				if (_mouseDown)
				{
					// While the MouseScroll shortcut is held, the hand cursor is shown whatever
					// the mode.
					if (ShortCut.ContainsCurKey(ShortCutCommand.MouseScroll)){
						cur = CursorUtil.GetCursor(CursorType.HandDn);
					}else{
						switch (_controlMode)
						{
							case ControlMode.Default:
								// While the mouse is down in Default mode, the adjuster found on
								// the last mouse-up pass keeps supplying the cursor, so dragging a
								// handle keeps its cursor.
								if (_targetAdjuster != null){
									cur = _targetAdjuster.GetCursor(_mouseDown);
								}else{
									cur = CursorUtil.GetCursor(CursorType.Default);
								}
								break;
							case ControlMode.Hnad:
								cur = CursorUtil.GetCursor(CursorType.HandDn);
								break;
							case ControlMode.Select:
								cur = CursorUtil.GetCursor(CursorType.CrossDn);
								break;
							case ControlMode.ItemAdd:
								if (_addedItem != null){
									if (_penErase){
										cur = GetEraserCursor();
									}else{
										cur = _addedItem.GetPlaceCursor(_mouseDown);
									}
								}else{
									cur = CursorUtil.GetCursor(CursorType.CrossDn);
								}
								break;
							case ControlMode.ItemEdit:
								if (_editItem != null){
									cur = _editItem.GetEditCursor(_screenBuffer.CoordConv, location, _mouseDown);
								}
								break;
							case ControlMode.Erase:
								cur = GetEraserCursor();
								break;
						}
					}
				}else{
					if (ShortCut.ContainsCurKey(ShortCutCommand.MouseScroll)){
						cur = CursorUtil.GetCursor(CursorType.HandUp);
					}else{
						switch (_controlMode)
						{
							case ControlMode.Default:
								cur = CursorUtil.GetCursor(CursorType.Default);

								// The adjuster is cleared and searched again on each pass without
								// the button down, so _targetAdjuster always reflects what is
								// under the pointer now.
								_targetAdjuster = null;
								//HTアジャスター範囲逸脱用に拡大して確認する
								const float chk_magnif = 4.0f;
								_screenBuffer.CoordConv.ConvScreenToScaleSize(chk_magnif);

								// Locked items are skipped, and the first selected item with an
								// adjuster under the pointer wins, because break stops the search.
								foreach (IDrawItem obj in _selectedItems){
									if (!obj.InheritanceDataSet.GetLock()){
										// The screen location is converted to scale coordinates
										// before hit-testing, so the test matches items at any
										// zoom and scroll.
										IAdjuster adj = obj.FindAdjuster(_screenBuffer.CoordConv,_screenBuffer.CoordConv.ConvScreenToScalePoint(location));
										if (adj != null)
										{
											_targetAdjuster = adj as AdjusterBase;
											cur = _targetAdjuster.GetCursor(_mouseDown);
											break;
										}
									}
								}
								break;
							case ControlMode.Hnad:
								cur = CursorUtil.GetCursor(CursorType.HandUp);
								break;
							case ControlMode.Select:
								// 範囲選択ではアジャスターを掴まない(デフォルトモードで最後に掴んだものを残さない)
								_targetAdjuster = null;
								cur = CursorUtil.GetCursor(CursorType.CrossUp);
								break;
							case ControlMode.ItemAdd:
								if (_addedItem != null){
									if (_penErase){
										cur = GetEraserCursor();
									}else{
										cur = _addedItem.GetPlaceCursor(_mouseDown);
									}
								}else{
									cur = CursorUtil.GetCursor(CursorType.CrossUp);
								}
								break;
							case ControlMode.Zoom:
								cur = CursorUtil.GetCursor(CursorType.ZoomPlus);
								break;
							case ControlMode.ItemEdit:
								if (_editItem != null){
									cur = _editItem.GetEditCursor(_screenBuffer.CoordConv, location, _mouseDown);
								}
								break;
							case ControlMode.Erase:
								cur = GetEraserCursor();
								break;
						}
					}
				}
			}

			//カーソル変更
			if (this.Cursor != cur) {
				// The Cursor property is assigned only when the cursor changes, so repeated calls
				// with the same result do not reassign it.
				this.Cursor = cur;
			}
		}

		/// <summary>
		///消しゴムの大きさに応じて、マウスカーソルを返す
		/// </summary>
		/// <returns>マウスカーソル</returns>
		private Cursor GetEraserCursor()
		{
			Cursor cur = null;
			// _eraserSize values 1 to 5 select the five eraser cursors; any other value returns
			// null.
			switch (_eraserSize)
			{
				case 1:
					cur = CursorUtil.GetCursor(CursorType.Eraser5);
					break;
				case 2:
					cur = CursorUtil.GetCursor(CursorType.Eraser10);
					break;
				case 3:
					cur = CursorUtil.GetCursor(CursorType.Eraser15);
					break;
				case 4:
					cur = CursorUtil.GetCursor(CursorType.Eraser20);
					break;
				case 5:
					cur = CursorUtil.GetCursor(CursorType.Eraser25);
					break;
			}
			return cur;
		}

		/// <summary>
		/// アイテム挿入モードをキャンセルする
		/// </summary>
		private void CancelItemAddMode()
		{
			if (_controlMode == ControlMode.ItemAdd) {
				// The item is kept in a local before the field is cleared, so the cancel event can
				// still report which item was dropped.
				var canceledItem = _addedItem;
				_placePoints.Clear();
				_addedItem = null;
				// The area last drawn for the mouse preview is converted to scale coordinates and
				// redrawn, which removes the partly placed item from the screen before the bounds
				// are reset.
				_screenBuffer.UpdateScreenImage(_screenBuffer.CoordConv.ConvScreenToScaleRect(_mouseDrawBounds));
				_mouseDrawBounds = (RectangleF)Rectangle.Empty;
				// The mouse-down state is also cleared, so a later mouse-up is not treated as
				// finishing the cancelled placement.
				_mouseDown = false;

				CancelDrawItemInsertEventArgs e = new CancelDrawItemInsertEventArgs(canceledItem);
				// The event is raised after all placement state is reset, so handlers already see
				// no pending item.
				OnCancelDrawItemInsert(this,e);
			}
		}

		#endregion
	}
}
