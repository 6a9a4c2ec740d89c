/*
 * Handlers and public commands that keep the drawing view's item collection, selection, undo
 * history and screen buffer in step. Removal, clear, order and property changes redraw the
 * affected area and record a command. They then raise the matching public event, or queue the item
 * in a pending list while _sendEventFlag is false. These handlers and the selection handlers set a
 * bit in _eventFlag: 0x01 with selection, 0x02 with insert, 0x04 with change, 0x08 with removal
 * and 0x10 with order. The screen buffer calls back here to paint the panel, the items with their
 * size adjusters, and mode-specific overlays. Cut and paste go through ClipBoardManager between
 * BeginInit/BeginCommand and EndCommand/EndInit, with events switched off.
 */
namespace JsDrawControl
{
	#region usgin

	using System;
	using System.Linq;
	using System.Xml.Linq;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Drawing2D;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using System.Collections.Generic;

	using JsDrawControl.Util;
	using JsDrawControl.Panel;
	using JsDrawControl.Buffer;
	using JsDrawControl.IO;
	using JsDrawControl.Item;
	using JsDrawControl.Item.Adjuster;
	using JsDrawControl.DataSet;
	using JsDrawControl.ShortCut;
	using JsDrawControl.History;

	#endregion

	/// <summary>
	/// JsDrawコントロールクラス
	/// </summary>
	public partial class JsDrawView : UserControl, ISupportInitialize
	{
		#region アイテム関連イベントハンドラ

		/// <summary>
		/// 描画アイテム除去イベントハンドラ
		/// </summary>		
		private void items_ItemRemove(object sender, ItemRemoveEventArgs e)
		{
			// Each -= with a new delegate for the same method removes the matching subscription,
			// so the removed item stops calling back into this view.
			IDrawItem item = e.Item;
			item.RefleshRequest -= new ItemRefleshRequest_EventHandler(item_RefleshRequest);
			item.SelectConfirmRequest -= new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);
			item.GetCoordConverterRequest -= new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);          
			item.GetFrameDrawDataSetRequest -= new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);
			item.GetItemIndexRequest -= new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
			item.FindGroupItemRequest -= new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);           
			item.PropertyChanged -= new ItemPropertyChanged_EventHandler(item_PropertyChanged);

			// The area the item occupied is redrawn before any bookkeeping.
			_screenBuffer.UpdateDrawItemImage(e.DrawBounds);

			// A removal flagged as part of an order change is not marked changed, recorded or
			// reported here. Only the unsubscribing and the redraw above run.
			if (!e.ChangeOrderFlag)
			{
				_isChanged = true;
				AddRemoveCommand(e.ItemIndex, e.Item);  //コマンドを登録
				AddCommandHistory("アイテム削除", false);

				// While events are off, as between SetEventFlag(false) and SetEventFlag(true) in
				// CutItem and PasteItem, the item is queued once in the pending removal list
				// instead of being reported.
				if (_sendEventFlag)
				{
					OnDrawItemRemove(this, new DrawItemRemoveEventArgs(new IDrawItem[] { e.Item }, DrawItemAction.Unknown));
				}
				else
				{
					if (!_drawItemRemoveEventItems.Contains(e.Item))
					{
						_drawItemRemoveEventItems.Add(e.Item);
					}
				}
				_eventFlag |= 0x08;
			}
		}

		/// <summary>
		/// 描画アイテム全消去イベントハンドラ
		/// </summary>		
		private void items_ItemClear(object sender, ItemClearEventArgs e)
		{
			// An empty clear records nothing and raises nothing.
			if (0 < e.Items.Length)
			{
				foreach (IDrawItem item in e.Items)
				{
					item.RefleshRequest -= new ItemRefleshRequest_EventHandler(item_RefleshRequest);
					item.SelectConfirmRequest -= new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);
					item.GetCoordConverterRequest -= new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);
					item.GetFrameDrawDataSetRequest -= new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);                    
					item.GetItemIndexRequest -= new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
					item.FindGroupItemRequest -= new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);                    
					item.PropertyChanged -= new ItemPropertyChanged_EventHandler(item_PropertyChanged);
				}

				_isChanged = true;

				// Each item gets a one-level index equal to its position in the cleared array, and
				// one history entry then covers them all. Three items give indices [0], [1] and
				// [2] followed by a single アイテム削除 entry.
				for (int i = 0; i < e.Items.Length; i++)
				{
					AddRemoveCommand(new DrawItemIndex(new int[] { i }), e.Items[i]);
				}
				AddCommandHistory("アイテム削除", false);

				// The selection is emptied because none of the cleared items remain, and the whole
				// item image is redrawn, since no bounds are passed.
				_selectedItems.Clear();
				_screenBuffer.UpdateDrawItemImage();

				if (_sendEventFlag)
				{
					OnDrawItemRemove(this, new DrawItemRemoveEventArgs(e.Items, DrawItemAction.Unknown));
				}
				else
				{
					foreach (IDrawItem item in e.Items)
					{
						if (!_drawItemRemoveEventItems.Contains(item))
						{
							_drawItemRemoveEventItems.Add(item);
						}
					}
				}
				_eventFlag |= 0x08;
			}
		}

		/// <summary>
		/// 描画アイテム並び順変更完了イベントハンドラ
		/// </summary>		
		private void items_ItemOrderChanged(object sender, ItemOrderChangedEventArgs e)
		{
			_isChanged = true;
			RectangleF drawBounds;
			// Passing whether the item is selected lets the refresh area include its selection
			// decoration when that applies.
			drawBounds = e.Item.GetRefleshBounds(_selectedItems.Contains(e.Item), _screenBuffer.CoordConv);
			_screenBuffer.UpdateDrawItemImage(drawBounds);

			// The command receives the item's position after the move as its locating index, and
			// then both the after and before positions.
			AddChangeOrderCommand(e.AfterItemIndex, e.Item, e.AfterItemIndex, e.BeforeItemIndex);
			AddCommandHistory("アイテムオーダー変更", false);

			if (_sendEventFlag)
			{
				OnDrawItemChangeOrder(this, new DrawItemChangeOrderEventArgs(new IDrawItem[] { e.Item }, DrawItemAction.Unknown));
			}
			else
			{
				if (!_drawItemChangeOrderEventItems.Contains(e.Item))
				{
					_drawItemChangeOrderEventItems.Add(e.Item);
				}
			}
			_eventFlag |= 0x10;
		}

		/// <summary>
		/// 描画アイテム選択投入直前イベントハンドラ
		/// </summary>		
		private void selectedItems_ItemInsert(object sender, ItemInsertEventArgs e)
		{
			RectangleF drawBounds;
			// Bounds are taken as if selected, so the area redrawn covers the adjuster frame the
			// item is about to show.
			drawBounds = e.Item.GetRefleshBounds(true, _screenBuffer.CoordConv);
			_screenBuffer.UpdateDrawItemImage(drawBounds);

			// Any change to the selection leaves item or text editing and returns to Default mode,
			// and the removal handler below does the same.
			if (((_controlMode == ControlMode.ItemEdit) || (_controlMode == ControlMode.TextEdit)))
			{
				SetControlMode(ControlMode.Default);
			}

			// Without multi-select, every other selected item is removed before the new one goes
			// in. The incoming item is excluded in case it is already in the list.
			if ((!_multiSelect) && (0 < _selectedItems.Count))
			{
				IDrawItem[] removeItems = _selectedItems.Cast<IDrawItem>().Where(n => n != e.Item).ToArray();
				foreach (IDrawItem item in removeItems)
				{
					_selectedItems.Remove(item);
				}
			}

			if (_sendEventFlag)
			{
				(e.Item as DrawItemBase).DoSelectedChanged(true);
				OnDrawItemSelectedChanged(this, new DrawItemSelectedChangedEventArgs(_selectedItems.ToArray(), DrawItemAction.Unknown));
			}
			_eventFlag |= 0x01;
		}

		/// <summary>
		/// 描画アイテム選択除外確認イベントハンドラ
		/// </summary>		
		private void selectedItems_ItemRemove(object sender, ItemRemoveEventArgs e)
		{
			RectangleF drawBounds;
			drawBounds = e.Item.GetRefleshBounds(true, _screenBuffer.CoordConv);
			_screenBuffer.UpdateDrawItemImage(drawBounds);

			if ((_controlMode == ControlMode.ItemEdit) || (_controlMode == ControlMode.TextEdit))
			{
				SetControlMode(ControlMode.Default);
			}

			if (_sendEventFlag)
			{
				(e.Item as DrawItemBase).DoSelectedChanged(false);
				OnDrawItemSelectedChanged(this, new DrawItemSelectedChangedEventArgs(_selectedItems.ToArray(), DrawItemAction.Unknown));
			}
			_eventFlag |= 0x01;
		}

		/// <summary>
		/// 描画アイテム選択全解除イベントハンドラ
		/// </summary>		
		private void selectedItems_ItemClear(object sender, ItemClearEventArgs e)
		{
			if (0 < e.Items.Length)
			{
				try
				{
					// _itemClearFlag is raised for the duration so that item painting skips the
					// adjusters, and finally lowers it even if something throws.
					_itemClearFlag = true;
					
					RectangleF drawBounds = RectangleF.Empty;
					foreach (IDrawItem item in e.Items)
					{
						DrawItemBase setItem = (DrawItemBase)item;
						setItem.DoSelectedChanged(false);
						// The refresh bounds of all cleared items are merged so that one redraw
						// covers them.
						drawBounds = CoordUtil.Union(drawBounds, setItem.GetRefleshBounds(true, _screenBuffer.CoordConv));
					}

					_screenBuffer.UpdateDrawItemImage(drawBounds);
					// The remembered last selected index no longer refers to a selected item, so
					// it is reset.
					_lastSelectedItemIndex = null;

					if ((_controlMode == ControlMode.ItemEdit) || (_controlMode == ControlMode.TextEdit))
					{
						SetControlMode(ControlMode.Default);
					}

					if (_sendEventFlag)
					{
						OnDrawItemSelectedChanged(this, new DrawItemSelectedChangedEventArgs(_selectedItems.ToArray(), DrawItemAction.Unknown));
					}
					_eventFlag |= 0x01;
				}
				finally
				{
					_itemClearFlag = false;
				}
			}
		}

		/// <summary>
		/// 描画アイテムのリフレッシュ要求イベントハンドラ
		/// </summary>		
		private void item_RefleshRequest(object sender, ItemRefleshEventRequestArgs e)
		{	
			_screenBuffer.UpdateDrawItemImage(e.RefleshBounds);
		}

		/// <summary>
		/// 描画アイテムの選択状態取得イベントハンドラ
		/// </summary>		
		private void item_SelectConfirmRequest(object sender, ItemSelectConfirmRequestEventArgs e)
		{
			// The item asks the view whether it is selected, because selection is held in
			// _selectedItems and not on the item.
			e.Selected = _selectedItems.Contains(e.Item);
		}

		/// <summary>
		/// 描画アイテムの座標変換情報取得イベントハンドラ
		/// </summary>		
		private void item_GetCoordConverterRequest(object sender, ItemGetCoordConvRequestEventArgs e)
		{
			// Items are handed the screen buffer's current converter, so their conversions follow
			// the buffer's state at the time of the request.
			e.CoordConv = _screenBuffer.CoordConv;
		}

		/// <summary>
		/// 描画アイテムの配置枠用描画情報要求
		/// </summary>		
		private void item_GetFrameDrawDataSetRequest(object sender, ItemGetFrameDrawDataSetRequestArgs e)
		{
			e.FrameDrawDataSet = _itemFrameDrawDataSet;
		}

		/// <summary>
		/// 描画アイテムのインデックス取得イベントハンドラ
		/// </summary>
		/// <param name="sender">呼び出し元オブジェクト</param>
		/// <param name="e">アイテムインデックス要求イベント引数</param>
		private void item_GetItemIndexRequest(object sender, ItemGetItemIndexEventArgs e)
		{
			e.ItemIndex = _items.ItemIndexOf(e.Item);
		}                        
		
		/// <summary>
		/// 選択枠整形のために最小矩形範囲から内包するグループアイテムを探すイベントハンドラ
		/// </summary>		
		private void item_FindGroupItemRequest(object sender, ItemFindGroupItemRequestEventArgs e)
		{
			e.GroupItem = FindGroupItem(e.SelectedItemRect);
		}

		/// <summary>
		/// 描画アイテムのプロパティ変更イベントハンドラ
		/// </summary>		
		private void item_PropertyChanged(object sender, ItemPropertyChangedEventArgs e)
		{
			_isChanged = true;

			// While an adjuster is being dragged the document is marked changed, but no command or
			// event is produced.
			if (e.IsAdjusterMoving)
			{
				return;
			}

			// New and old values are both stored so the command history can move the property
			// either way.
			AddChangePropertyCommand(_items.ItemIndexOf(e.Item), e.Item, e.PropertyName, e.NewValue, e.OldValue);
			AddCommandHistory("アイテムプロパティ変更", false);
			
			if (_sendEventFlag)
			{
				OnDrawItemChanged(this, new DrawItemChangedEventArgs(new IDrawItem[] { e.Item }, DrawItemAction.Unknown));
			}
			else
			{
				if (!_drawItemChangedEventItems.Contains(e.Item))
				{
					_drawItemChangedEventItems.Add(e.Item);
				}
			}
			_eventFlag |= 0x04;
		}

		/// <summary>
		/// テキストアイテムの編集終了イベントハンドラ
		/// </summary>
		/// <param name="sender">呼び出し元オブジェクト</param>
		/// <param name="e">アイテム編集終了イベント引数</param>
		private void item_EditEnd(object sender, ItemEditEndEventArgs e)
		{
			// The edit is ended before the mode returns to Default.
			EndItemEdit();
			SetControlMode(ControlMode.Default);            
		}

		/// <summary>
		/// 描画情報のプロパティ変更イベントハンドラ
		/// </summary>		
		private void DrawDataSetPropertyChanged(DrawDataSet item, string propertyName, IODataType propertyDataType, object newValue, object oldValue)
		{
			// Any draw-setting change redraws the whole item image, because it can affect every
			// item.
			_screenBuffer.UpdateDrawItemImage();
		}        

		#endregion

		#region ユーティリティ関数

		/// <summary>
		/// 描画アイテム群からクリップボードにコピーするアイテム群を抽出
		/// </summary>
		/// <returns>抽出された描画アイテム配列</returns>
		private IDrawItem[] GetClipBoardCopyItem()
		{            
			// Selected items are ordered by _items.SortOrder, highest first. ClipBoardManager
			// serializes and paints in that array order, so this order decides which copied item
			// lands on top in the picture.
			var sortedItems = from n in _selectedItems.Cast<IDrawItem>()
							  orderby _items.SortOrder(n) descending
							  select n;
			return sortedItems.ToArray();
		}

		#endregion

		#region 公開メソッド

		/// <summary>
		/// 現在の選択アイテムをクリップボードにコピー
		/// </summary>
		public void CopyItem()
		{            
			// In text edit mode, copy, cut, paste and the undo and redo calls below are routed to
			// the text editor instead of the items.
			if (_controlMode == ControlMode.TextEdit)
			{
				this.textEditor.CopyText();
				return;
			}

			if (_selectedItems.Count <= 0)
			{
				return;
			}

			try
			{   
				this.WaitCursor = true;	   

				_clipBoard.SetClipBoard(GetClipBoardCopyItem());
			}
			finally
			{
				this.WaitCursor = false;
			}
		}

		/// <summary>
		/// 現在の選択アイテムをクリップボードに切取り
		/// </summary>
		public void CutItem()
		{
			if (_controlMode == ControlMode.TextEdit)
			{
				this.textEditor.CutText();
				return;
			}

			if (_selectedItems.Count <= 0)
			{
				return;
			}

			try
			{
				this.WaitCursor = true;

				// The selection is snapshotted and copied to the clipboard before anything is
				// removed, because removal and _selectedItems.Clear change the live list.
				IDrawItem[] cutItems = _selectedItems.ToArray();
				_clipBoard.SetClipBoard(GetClipBoardCopyItem());

				try
				{
					// The removals run with events off between BeginCommand and EndCommand.
					// EndCommand is given the name アイテム切取, and finally restores events and ends
					// initialization even on failure.
					this.BeginInit();
					this.BeginCommand();
					this.SetEventFlag(false);

					foreach (IDrawItem item in cutItems)
					{	
						_items.Remove(item);
						// The Contains check keeps each item queued once in the pending removal
						// list.
						if (!_drawItemRemoveEventItems.Contains(item))
						{
							_drawItemRemoveEventItems.Add(item);
						}
						_eventFlag |= 0x08;
					}

					_selectedItems.Clear();
				}
				finally
				{
					this.EndCommand("アイテム切取");
					this.SetEventFlag(true);
					this.EndInit();
				}
			}
			finally
			{
				this.WaitCursor = false;
			}
		}

		/// <summary>
		/// クリップボードから描画アイテムを張り付け
		/// </summary>
		public void PasteItem()
		{
			try
			{
				if (_controlMode == ControlMode.TextEdit)
				{
					this.textEditor.PastText();
					return;
				}

				this.WaitCursor = true;
				Clipboard.GetDataObject();
				IDrawItem[] newItems = _clipBoard.GetClipBoard();
				if (newItems != null)
				{
					try
					{
						this.BeginInit();
						this.BeginCommand();
						this.SetEventFlag(false);

						PointF srcLoc = PointF.Empty;
						PointF destLoc = PointF.Empty;

						// srcLoc starts at the first item's Location and is replaced whenever an
						// item lies left of or above the current value on either axis.
						if ((newItems != null) && (0 < newItems.Length))
						{
							srcLoc = newItems[0].Location;
							foreach (IDrawItem item in newItems)
							{
								if ((item.Location.X < srcLoc.X) ||
									(item.Location.Y < srcLoc.Y))
								{
									srcLoc = item.Location;
								}
							}
						}

						// destLoc is picked the same way from the current selection, and stays
						// (0,0) when nothing is selected.
						if ((_selectedItems != null) && (0 < _selectedItems.Count))
						{
							destLoc = _selectedItems[0].Location;
							foreach (IDrawItem item in _selectedItems)
							{
								if ((item.Location.X < destLoc.X) ||
									(item.Location.Y < destLoc.Y))
								{
									destLoc = item.Location;
								}
							}
						}

						//アイテム選択解除
						_selectedItems.Clear();

						// Pasted items are shifted by 5 screen pixels converted to scale units.
						// Copied items at (100,50) with the selection at (200,80) and a diff of 5
						// turn an item at (110,60) into (215,95).
						float diff = _screenBuffer.CoordConv.ConvScreenToScaleSize(5);
						foreach (IDrawItem item in newItems)
						{
							// Each pasted item takes a new ID from the counter, which is then
							// incremented, so repeated pastes of the same data get distinct IDs.
							item.ItemID = _itemIDCounter++;
							item.Location = new PointF(item.Location.X - srcLoc.X + destLoc.X + diff, item.Location.Y - srcLoc.Y + destLoc.Y + diff);

							_items.Add(item);
							// Every pasted item becomes selected, and _lastSelectedItemIndex ends
							// at the index of the last one added.
							_lastSelectedItemIndex = _selectedItems.Add(item);

							if (!_drawItemInsertEventItems.Contains(item))
							{
								_drawItemInsertEventItems.Add(item);
							}
							_eventFlag |= 0x02;
						}
					}
					finally
					{
						this.EndCommand("アイテム張付");
						this.SetEventFlag(true);
						this.EndInit();
					}
				}
			}
			finally
			{
				this.WaitCursor = false;
			}
		}
                
		/// <summary>
		/// コマンド実行履歴から１ステップ前のコマンド内容で更新できるか確認
		/// </summary>
		/// <returns>コマンド実行可否</returns>
		public bool CanUndo()
		{
			if (_controlMode == ControlMode.TextEdit)
			{
				return this.textEditor.CanUndo();
			}
			else
			{
				return _commnadHistory.CanUndo();
			}
		}

		/// <summary>
		/// コマンド実行履歴を１ステップ前のコマンド内容で更新
		/// </summary>
		public void Undo()
		{
			if (_controlMode == ControlMode.TextEdit)
			{
				this.textEditor.UnDo();
			}
			else
			{
				_commnadHistory.Undo();
			}
		}        

		/// <summary>
		/// コマンド実行履歴から１ステップ先のコマンド内容に復元できるか確認
		/// </summary>
		/// <returns>コマンド実行可否</returns>
		public bool CanRedo()
		{
			if (_controlMode == ControlMode.TextEdit)
			{
				return this.textEditor.CanRedo();
			}
			else
			{
				return _commnadHistory.CanRedo();
			}
		}

		/// <summary>
		/// コマンド実行履歴を１ステップ先のコマンド内容に復元
		/// </summary>
		public void ReDo()
		{
			if (_controlMode == ControlMode.TextEdit)
			{
				this.textEditor.ReDo();
			}
			else
			{
				_commnadHistory.ReDo();
			}
		}

		/// <summary>
		/// コマンド実行履歴を全て消去
		/// </summary>
		public void CommandHistoryClear()
		{
			// In text edit mode the item command history is left untouched.
			if (_controlMode == ControlMode.TextEdit)
			{
				return;
			}

			_commnadHistory.Clear();
		}
       

		#endregion

		#region スクリーンバッファイベントハンドラ

		/// <summary>
		/// スクリーンバッファのベース描画要求イベントハンドラ
		/// </summary>        
		private void scrBuff_DrawPanelImageRequest(Graphics panelGraphics, CoordConverter coordConv,
														RectangleF scaleDrawBounds, Rectangle itemDrawBounds)
		{
			// The panel paints the background layer under the items.
			_panel.DoPaint(panelGraphics, coordConv, scaleDrawBounds, itemDrawBounds);
		}

		/// <summary>
		/// スクリーンバッファのアイテム描画要求イベントハンドラ
		/// </summary>
		private void scrBuff_DrawItemlmageRequest(Graphics itemGraphics, CoordConverter coordConv,
														RectangleF scaleDrawBounds, RectangleF itemDrawBounds)
		{
			// Only items whose draw bounds overlap the requested area and that are visible are
			// painted, in the collection's read order.
			var drawItems = from n in _items.ReadAllItems().Cast<IDrawItem>()
							where((CoordUtil.CheckOverlapRect(scaleDrawBounds, n.GetDrawBounds()) != OverLapType.None) &&
								  (n.InheritanceDataSet.GetVisible()))
							select n;

			foreach (DrawItemBase item in drawItems)
			{
				// The item-space bounds are widened by one unit in width and height for item
				// painting. The adjuster call below gets the unwidened bounds.
				item.DoPaint(itemGraphics, coordConv, scaleDrawBounds,
					new RectangleF(itemDrawBounds.X, itemDrawBounds.Y, itemDrawBounds.Width + 1, itemDrawBounds.Height + 1));
			}

			//アイテム全消去中は終了
			if (_itemClearFlag)
			{
				return;
			}

			//操作モードが手のひらかビュー中は終了
			if ((_controlMode == ControlMode.Hnad) || (_controlMode == ControlMode.View))
			{
				return;
			}

			// Clip and transform are reset so that adjusters are drawn with default graphics
			// state, whatever item painting left behind.
			itemGraphics.ResetClip();
			itemGraphics.ResetTransform();

			//サイズ調整枠表示を行う対象アイテム
			IEnumerable<IDrawItem> drawTargetItem;
			// With _lockItemSelect set, locked selected items also get adjusters; otherwise locked
			// items are left out.
			if (_lockItemSelect)
			{
				drawTargetItem = from n in _selectedItems.Cast<IDrawItem>()
								 where CoordUtil.CheckOverlapRect(scaleDrawBounds, n.GetRefleshBounds(true, _screenBuffer.CoordConv)) != OverLapType.None
								 select n;
			}
			else
			{
				drawTargetItem = from n in _selectedItems.Cast<IDrawItem>()
								 where (CoordUtil.CheckOverlapRect(scaleDrawBounds, n.GetRefleshBounds(true, _screenBuffer.CoordConv)) != OverLapType.None)
									   && (!n.InheritanceDataSet.GetLock())
								 select n;
			}
	
			// サイズ調整枠の表示
			foreach (DrawItemBase item in drawTargetItem)
			{
				// An item that is being edited draws no adjuster, since its editor paints on the
				// screen layer instead.
				if (!(item.IsEditing))
				{
					item.DoPaintAdjuster(itemGraphics, coordConv, scaleDrawBounds, itemDrawBounds);
				}
			}                     
		}
       
		/// <summary>
		/// スクリーンバッファのスクリーン描画要求イベントハンドラ
		/// </summary>
		/// <param name="screenGraphics">スクリーングラフィックス</param>
		/// <param name="coordConv">座標変換情報</param>
		/// <param name="scaleDrawBounds">スケール座標での描画範囲</param>
		/// <param name="screenDrawBounds">スクリーン座標での描画範囲</param>
		/// <returns>イベント完了後の描画範囲</returns>
		private RectangleF scrBuff_DrawScreenImageRequest(Graphics screenGraphics, CoordConverter coordConv,
															RectangleF scaleDrawBounds, RectangleF screenDrawBounds)
		{	
			//対象範囲を取得
			RectangleF drawBounds = screenDrawBounds;

			// Screen-layer overlays depend on the mode, and Hnad and View draw nothing here.
			switch (_controlMode)
			{
				case ControlMode.Default:   //デフォルト
					//調整枠の表示
					if (_drawAdjusterFraemFlag)
					{
						screenGraphics.ResetClip();
						// The adjuster-frame area is stored in _mouseDrawBounds.
						_mouseDrawBounds = this.DrawAdjusterFrame(screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds);
						CoordUtil.Union(drawBounds, _mouseDrawBounds);
					}
					break;

				case ControlMode.ItemAdd:   //描画アイテム配置中
					if (_addedItem != null)
					{
						//フリーラインが選択されている際にマウスがダウンしている場合は消しゴムを表示
						if ((_addedItem.PlaceStyle == PlaceStyle.FreeLine) && (_mouseDown))
						{
							DrawEraser(screenGraphics, coordConv);
						}
						else
						{
							ItemPlaceFramePaint(screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds, _mouseMovePoint);
						}
					}
					break;

				case ControlMode.ItemEdit:   //描画アイテム編集中
					if (_editItem != null)
					{
						ItemEditPaint(screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds);
					}
					break;	 
			   
				case ControlMode.Erase:	//消しゴム
					DrawEraser(screenGraphics, coordConv);
					break;
			}

			return drawBounds;
		}

		/// <summary>
		/// スクリーンバッファのスクリーン描画要求イベントハンドラ
		/// </summary>
		/// <param name="drawBounds">描画範囲</param>
		/// <param name="async">非同期描画</param>
		private void scrBuff_DrawScreenRequest(RectangleF drawBounds, bool async)
		{
			//コントロールのスレッドから実行されているか
			if (this.InvokeRequired)
			{
				//別のスレッドから呼び出された場合はコントロールのスレッドで再実行
				Action<RectangleF, bool> action = new Action<RectangleF, bool>(scrBuff_DrawScreenRequest);
				this.Invoke(action, new object[] { drawBounds, async });
			}
			else
			{                                                
				// A fresh Graphics is created for each request and disposed right after the buffer
				// is drawn.
				using (Graphics screenGraphics = this.CreateGraphics())
				{
					_screenBuffer.DrawScreen(screenGraphics, drawBounds);
				}

				// An asynchronous draw can change the buffer's scroll position, so the scroll bars
				// and ruler are synchronised with it afterwards.
				if (async)
				{
					_scrollPos = _screenBuffer.ScrollPos;

					SetScroll();
					SetRulerProperty();
				}
			}
		}

		#endregion

		#region 操作モード別スクリーン描画

		/// <summary>
		/// アイテム編集表示	
		/// </summary>
		/// <param name="screenGraphics">スクリーングラフィックス</param>
		/// <param name="coordConv">スクリーン座標変換情報</param>
		/// <param name="scaleDrawBounds">スケールでの描画範囲</param>
		/// <param name="screenDrawBounds">スクリーンでの描画範囲</param>
		private void ItemEditPaint(Graphics screenGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF screenDrawBounds)
		{
			if (_editItem != null)
			{
				// The edit overlay covers the item's full refresh bounds rather than the requested
				// area.
				RectangleF itemBounds = _editItem.GetRefleshBounds(true, coordConv);
				RectangleF targetScreenBounds = coordConv.ConvScaleToScreenRect(itemBounds);
				_editItem.DoEditPaint(screenGraphics, coordConv, itemBounds, targetScreenBounds);
			}
		}

		/// <summary>
		/// アイテム配置中の調整枠描画
		/// </summary>
		/// <param name="screenGraphics">スクリーングラフィックス</param>
		/// <param name="coordConv">スクリーン座標変換情報</param>
		/// <param name="scaleDrawBounds">スケールでの描画範囲</param>
		/// <param name="screenDrawBounds">スクリーンでの描画範囲</param>
		/// <param name="mouseLocation">マウス座標</param>
		/// <returns>描画済み領域</returns>
		private RectangleF ItemPlaceFramePaint(Graphics screenGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds,
				RectangleF screenDrawBounds, Point mouseLocation)
		{
			//スケール座標系での始点座標とマウス座標
			PointF scaleLocation = PointF.Empty;
			PointF[] scaleLocationsFrame = null;

			//配置プロパティが無い場合は終了
			if ((_placePointsList.Count <= 0) && (_placePoints.Count <= 0))
			{
				return (RectangleF)Rectangle.Empty;
			}

			//配置座標(スケール座標系)
			scaleLocation = coordConv.ConvScreenToScalePoint(mouseLocation);
			// When _panel.GridOver is set, the mouse position is replaced by _panel.GetForcedPoint
			// of it.
			if (_panel.GridOver)
			{                
				scaleLocation = _panel.GetForcedPoint(scaleLocation);
			}

			//配置枠の座標点配列を生成(スケール座標系)
			if (_addedItem.PlaceStyle == PlaceStyle.FreeLine)
			{   //複数座標系
				scaleLocationsFrame = new PointF[_placePoints.Count];
				Array.Copy(_placePoints.ToArray(), scaleLocationsFrame, _placePoints.Count);
			}
			else
			{   //単一座標系
				scaleLocationsFrame = new PointF[_placePoints.Count + 1];
				Array.Copy(_placePoints.ToArray(), scaleLocationsFrame, _placePoints.Count);
				scaleLocationsFrame[scaleLocationsFrame.Length - 1] = scaleLocation;
			}

			//枠用プロパティを生成(スケール座標系)
			RectangleF rectFrame = CoordUtil.ConvPointsToRect(scaleLocationsFrame);

			//描画領域の修正
			foreach (PointF[] points in _placePointsList)
			{
				rectFrame = CoordUtil.Union(rectFrame, CoordUtil.ConvPointsToRect(points));
			}

			DataBox param = new DataBox();

			//描画アイテム別配置枠描画処理
			switch (_addedItem.PlaceStyle)
			{
				case PlaceStyle.Single:
					param.SetValue(scaleLocation);
					break;

				case PlaceStyle.Line:
				case PlaceStyle.PolyLine:
				case PlaceStyle.Polygon:
					param.SetValue(scaleLocationsFrame);
					_mouseFrameRect = CoordUtil.ConvPointsToRect(scaleLocationsFrame);
					break;

				case PlaceStyle.Rectangle:
					param.SetValue(rectFrame);
					_mouseFrameRect = rectFrame;
					break;

				case PlaceStyle.FreeLine:
					// FreeLine passes every earlier stroke followed by the current one, so two
					// earlier strokes give an array of length 3.
					PointF[][] locations = new PointF[_placePointsList.Count + 1][];
					for (int i = 0; i < _placePointsList.Count; i++)
					{
						locations[i] = new PointF[_placePointsList[i].Length];
						Array.Copy(_placePointsList[i], locations[i], _placePointsList[i].Length);
					}

					locations[_placePointsList.Count] = new PointF[_placePoints.Count];
					Array.Copy(_placePoints.ToArray(), locations[_placePointsList.Count], _placePoints.Count);

					param.SetValue(locations);
					break;
			}

			// The item may return a different rectangle, and that rectangle is the one converted
			// to screen space.
			rectFrame = _addedItem.DoPaintPlaceFrame(screenGraphics, coordConv, _itemFrameDrawDataSet, param, rectFrame);

			//スクリーン座標系変換
			RectangleF screenRect = coordConv.ConvScaleToScreenRect(rectFrame);

			//１ピクセルのマージンを取得
			float screenPixcel = coordConv.ConvScaleToScreenSize(_itemFrameDrawDataSet.LineDataSet.Width);

			//マージンを付けて返却
			screenRect = CoordUtil.Inflate(screenRect, new MarginsF(screenPixcel, screenPixcel, screenPixcel, screenPixcel));

			return screenRect;
		}

		/// <summary>
		/// サイズ調整枠描画
		/// </summary>
		private RectangleF DrawAdjusterFrame(Graphics screenGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF screenDrawBounds)
		{
			//描画済み領域
			RectangleF drawBounds = RectangleF.Empty;

			PointF downLocation = coordConv.ConvScreenToScalePoint(_mouseDownPoint);
			PointF moveLocation = coordConv.ConvScreenToScalePoint(_mouseMovePoint);
			
			DrawItemBase parent = _targetAdjuster.Parent as DrawItemBase;

			drawBounds = CoordUtil.Union(drawBounds, parent.DoPaintAdjusterFrame(_targetAdjuster, screenGraphics, _screenBuffer.CoordConv, _itemFrameDrawDataSet, _selectedItemBounds, downLocation, moveLocation, _shortCut));

			//描画領域を１ピクセル広い領域に再度取得
			drawBounds = new RectangleF(drawBounds.X - 1, drawBounds.Y - 1, drawBounds.Width + 2, drawBounds.Height + 2);
			return drawBounds;
		}
               
		#endregion

		#region CommnadHistoryイベントハンド

		/// <summary>
		/// コマンドヒストリー履歴全消去時イベントハンドラ
		/// </summary>
		private void commnadHistory_ClearCommandHistory(object sender, ClearCommandHistoryEventArgs e)
		{
			// Clearing an empty history raises no event and keeps the current command name.
			if (_commandHistoryCount <= 0)
			{   //登録数が0の場合は発火しない
				return;
			}

			_histCmndName = string.Empty;
			OnClearCommandHistory(this, e);
		}

		#endregion
	}
}
