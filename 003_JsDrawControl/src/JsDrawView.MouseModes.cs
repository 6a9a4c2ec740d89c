/*
 * Handles mouse-up, mouse-move and double-click for each control mode: default selection and
 * adjuster dragging, item placement, item editing, erasing and hand scrolling. Move handlers build
 * shared state (_adjusterMoveItems, _placePoints, _mouseFrameRect, _mouseDrawBounds) that the
 * matching mouse-up handler consumes and then clears. Handlers that change items open BeginInit,
 * BeginCommand and SetEventFlag(false), and close them in finally with EndCommand and an undo
 * label, SetEventFlag(true) and EndInitFull, so the undo entry and redraw finish even if an
 * exception is thrown. An adjuster drag runs DoStartAdjusterMove on the first move and
 * DoMoveAdjuster on each move. On release it runs DoPlaceAdjuster and DoCommitAdjusterMove, or
 * DoCancelAdjusterMove if the button was held under 200 ms.
 */
using JsDrawControl.Buffer;
using JsDrawControl.Item;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.ShortCut;
using JsDrawControl.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JsDrawControl
{
    /// <summary>
    /// 作図コントローラ
    /// </summary>
    public partial class JsDrawView : UserControl
    {

		/// <summary>
		/// マウスアップ(マウスアップ)経由時開始時モード別処理(編集モード)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseUp_DefaultMode(Point mouseLocation)
		{
			// Undo label handed to EndCommand in finally; it is replaced by the adjuster-type
			// switch only when the pointer moved during an adjuster drag.
			string undoMessage = "アイテム変更";
			try
			{
				// The finally block closes these in reverse order (EndCommand, SetEventFlag(true),
				// EndInitFull), so every early return still produces a command and a full redraw.
				BeginInit();
				BeginCommand();
				SetEventFlag(false);

				// 作図領域フレーム消去
				_screenBuffer.UpdateScreenImage(_screenBuffer.CoordConv.ConvScreenToScaleRect(_mouseDrawBounds));
				// Reset so that later UpdateScreenImage calls do not repaint an area the rubber
				// band no longer covers.
				_mouseDrawBounds = Rectangle.Empty;

				// 一定時間以下だったら処理キャンセル
				var diffTimeSpan = DateTime.Now - _mouseDownTime;
				// This check comes before both branches, so a quick release also skips rubber-band
				// selection. For example, a press released after 150 ms is cancelled even if the
				// pointer moved. The return still runs the finally block.
				if (diffTimeSpan.TotalMilliseconds < 200)
				{
					// アジャスター移動キャンセル(アイテム)
					foreach (DrawItemBase item in _selectedItems)
					{
						item.DoCancelAdjusterMove();
					}

					// 一緒に移動するアイテムリスト初期化
					_adjusterMoveItems = null;
					return;
				}


				// マウスダウンから座標が変わらなければ、移動処理やアジャスターサイズ変更処理を命令しない
				if (_targetAdjuster != null)
				{
					// Screen points are compared exactly, so a one-pixel drag already counts as a
					// move. Otherwise the release is treated as a click on the adjuster.
					if (_mouseDownPoint != mouseLocation)
					{
						// アジャスター移動をアイテムに命令する

						// アンドゥメッセージ設定
						var adjusterType = _targetAdjuster.AdjusterType;
						// Point and Free adjusters fall through to the default label.
						switch (adjusterType)
						{
							case AdjusterType.Move:
								undoMessage = "アイテム移動";
								break;
							case AdjusterType.Spin:
								undoMessage = "アイテム回転";
								break;
							case AdjusterType.LeftTop:
							case AdjusterType.LeftMid:
							case AdjusterType.LeftBtm:
							case AdjusterType.MiddleTop:
							case AdjusterType.MiddleBtm:
							case AdjusterType.RightTop:
							case AdjusterType.RightMid:
							case AdjusterType.RightBtm:
								undoMessage = "アイテムサイズ変更";
								break;
							default:
								undoMessage = "アイテム変更";
								break;
						}

						GetSelectedItemsRect();
						// Stays null when no button-down MouseMove built the list since the last
						// reset. Placement and commit are then skipped, but the group handling
						// below still runs.
						if (_adjusterMoveItems != null)
						{
							// Built with the same inputs as the last preview in
							// MouseMove_DefaultMode: the total displacement from mouse-down,
							// relative to the adjuster's parent item.
							var moveInfo = GetAdjusterMoveInfo(_targetAdjuster.Parent,
								_screenBuffer.CoordConv.ConvScreenToScalePoint(_mouseDownPoint),
								_screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation));
							foreach (var item in _adjusterMoveItems)
							{
								var drawItemBase = (DrawItemBase)item;
								drawItemBase.DoPlaceAdjuster(_panel, _screenBuffer.CoordConv, _shortCut, moveInfo, GetSyncGroupItem(drawItemBase));

								// 再描画対象アイテムとして登録する
								if (!_drawItemChangedEventItems.Contains(drawItemBase))
								{
									// An item is registered only once, however many releases touch
									// it before the change event fires.
									_drawItemChangedEventItems.Add(drawItemBase);
								}

								// アイテム変更イベント有効
								_eventFlag |= 4;
							}

							// アジャスター移動ののまとめ命令
							if (_targetAdjuster != null)
							{
								// The target adjuster commits first, then every item in the move
								// list.
								_targetAdjuster.DoCommitAdjusterMove();
							}

							// アジャスター移動のまとめ命令(アイテム)
							foreach (var item in _adjusterMoveItems)
							{
								var drawItemBase = (DrawItemBase)item;
								drawItemBase.DoCommitAdjusterMove();
							}

						}

						// 一緒に移動するアイテムリスト初期化
						_adjusterMoveItems = null;


						// グループ内にドロップしたか等の処理
						switch (_targetAdjuster.AdjusterType)
						{
							// Move releases go to SetGroupItem. Every other adjuster type,
							// including Point and Free, calls FitGroupItem for each selected item.
							case AdjusterType.Move:
								SetGroupItem();
								break;
							case AdjusterType.Spin:
							case AdjusterType.Point:
							case AdjusterType.LeftTop:
							case AdjusterType.LeftMid:
							case AdjusterType.LeftBtm:
							case AdjusterType.MiddleTop:
							case AdjusterType.MiddleBtm:
							case AdjusterType.RightTop:
							case AdjusterType.RightMid:
							case AdjusterType.RightBtm:
							case AdjusterType.Free:
								// タイプ別フィットサイズ処理
								foreach (var item in _selectedItems)
								{
									FitGroupItem(item);
								}
								break;
						}

					}
					else
					{
						// アジャスターをクリックしただけなら選択アイテム等も解除しない
						if (0 < _selectedItems.Count)
						{

							// マルチ選択中、同グループ要素の再選択解除はしない
							if (this.ShortCut.ContainsCurKey(ShortCutCommand.MouseMultiSelect))
							{
								// 選択解除対象があれば解除(移動ドラッグ中は解除しない)
								if (!_mouseItemSelectFlag)
								{
									// A multi-select click on an adjuster without dragging
									// deselects that adjuster's parent item. If anything stays
									// selected, the first remaining item becomes the last-selected
									// entry.
									_lastSelectedItemIndex = null;
									_selectedItems.Remove(_targetAdjuster.Parent);

									if (0 < _selectedItems.Count)
									{
										// 直前に選んだアイテム情報を更新
										_lastSelectedItemIndex = _selectedItems.ItemIndexOf(_selectedItems[0]);
									}

								}
							}
							else
							{
								// 重なり順から最前面のアイテムを新規選択とする
								// ただし、現在選択中のアイテムは優先的に選ぶ

								var p = _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation);
								// A 4-pixel screen tolerance is converted to scale units, so the
								// hit radius looks the same at every zoom.
								float selectR = _screenBuffer.CoordConv.ConvScreenToScaleSize(4);

								// Visible items under the pointer, sorted front-most first
								// (descending SortOrder).
								var items = from n in _items.ReadAllItems().Cast<IDrawItem>()
											where n.Visible && n.Contains(p, selectR)
											orderby _items.SortOrder(n) descending
											select n;

								if (items != null)
								{
									IDrawItem selectedChildItem = null;
									IDrawItem nextChildItem = null;
									IDrawItem top = null;
									// After the loop, top is the front-most hit. selectedChildItem
									// is the last selected hit. nextChildItem is the hit directly
									// after the first selected hit. For hits [A, B(selected), C],
									// this gives top=A, selected=B, next=C, so repeated clicks
									// cycle through overlapping items.
									foreach (var item in items)
									{
										// 一番最前面のアイテム取得
										if (top == null)
											top = item;

										// 現在選択中のアイテム取得
										if (selectedChildItem != null
											&& nextChildItem == null)
											nextChildItem = item;

										if (_selectedItems.Contains(item))
											selectedChildItem = item;
									}

									// 新規選択アイテム特定
									// 現在選択中のアイテムの次点にあるアイテム
									// 選択中アイテムから選べるものがなければ、最前面のアイテム
									IDrawItem selectItem = null;
									if (selectItem == null && !_mouseItemSelectFlag)
										selectItem = nextChildItem;		// 連続選択の場合は同グループの連続選択はせず先進む
									// When _mouseItemSelectFlag is set, or nothing follows the
									// selected hit, the selected hit is kept. When no hit is
									// selected, the front-most item is used.
									if (selectItem == null)
										selectItem = selectedChildItem;
									if (selectItem == null)
										selectItem = top;

									// ロック中のアイテムの場合は、上位(非ロック)まで検索しロックされていない部位まで検索する
									if (selectItem != null && selectItem.InheritanceDataSet.GetLock())
									{
										// Climbs the Parent chain to the first unlocked ancestor.
										// If every ancestor is locked, selectItem ends as null and
										// the selection is left empty.
										for (; selectItem != null; selectItem = selectItem.Parent)
										{
											if (!selectItem.InheritanceDataSet.GetLock())
											{
												break;
											}
										}
									}

									// 選択
									_selectedItems.Clear();
									// The click replaces the whole selection with at most one
									// item. Add's return value becomes the last-selected index.
									_lastSelectedItemIndex = null;
									if (selectItem != null)
										_lastSelectedItemIndex = _selectedItems.Add(selectItem);

								}

							}


						}

					}
				}
				else
				{
					// Rubber-band selection with no adjuster hit. Locked items are never touched.
					// An unlocked item fully inside the frame is added; any other unlocked item is
					// removed unless the multi-select key is held.
					foreach (IDrawItem item in _items.ReadAllItems())
					{
						if (!item.InheritanceDataSet.GetLock())
						{
							// _mouseFrameRect is the scale-space frame stored by the last
							// button-down MouseMove_DefaultMode. Partial overlap does not count as
							// Include.
							OverLapType type = item.Overlap(_mouseFrameRect);
							if (type == OverLapType.Include)
							{
								if (!_selectedItems.Contains(item))
								{
									_lastSelectedItemIndex = _selectedItems.Add(item);
								}
							}
							else
							{
								if (!this.ShortCut.ContainsCurKey(ShortCutCommand.MouseMultiSelect) && _selectedItems.Contains(item))
								{
									_selectedItems.Remove(item);
								}
							}
						}
					}
				}


			}
			finally
			{
				EndCommand(undoMessage);
				SetEventFlag(true);
				EndInitFull();
			}
		}

		/// <summary>
		/// マウスアップ(マウスアップ)経由時開始時モード別処理(アイテム作図モード)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseUp_ItemAddMode(Point mouseLocation)
		{
			// When _addedItem is null, the method falls through and leaves placement mode.
			if (_addedItem != null)
			{
				PointF pointF = Point.Empty;

				pointF = _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation);
				if (_addedItem.PlaceStyle != PlaceStyle.FreeLine)
				{
					// Every style except FreeLine snaps to the panel's forced point; freehand
					// strokes keep the raw pointer position.
					pointF = _panel.GetForcedPoint(pointF);
				}

				switch (_addedItem.PlaceStyle)
				{
					// These styles add no point on release. PolyLine and Polygon are finished by
					// MouseDoubleClick_ItemAddMode.
					case PlaceStyle.Single:
					case PlaceStyle.PolyLine:
					case PlaceStyle.Polygon:
						return;
					case PlaceStyle.Line:
					case PlaceStyle.Rectangle:
						// The release point is the second corner or end point, so the item is
						// placed and the mode returns to Default in one step.
						_placePoints.Add(pointF);
						PlaceDrawItem();// 作図
						SetControlMode(ControlMode.Default);
						break;
					case PlaceStyle.FreeLine:
						// Each press-to-release stroke is stored as its own array, and only if it
						// has at least two points. _placePoints is emptied for the next stroke
						// while the mode stays FreeLine.
						if (1 < _placePoints.Count)
						{
							_placePointsList.Add(_placePoints.ToArray());
							_lastPlacePointAddTime = DateTime.Now;
						}
						_placePoints.Clear();
						break;
				}

				return;
			}

			// 作図アイテム初期化に問題ありな場合、作図モードを解除する
			SetControlMode(ControlMode.Default);
		}

		/// <summary>
		/// マウスアップ(マウスアップ)経由時処理開始時モード別処理(エディットモード)
		/// </summary>
		/// <param name="e"></param>
		private void MouseUp_ItemEditMode(MouseEventArgs e)
		{
			// Forwards the release only while the edit item is in editing state. Wrapping it in a
			// command makes its changes one undo entry.
			if (_editItem != null && _editItem.IsEditing)
			{
					try
					{
					BeginInit();
						BeginCommand();
						SetEventFlag(false);

						_editItem.DoEditMouseUp(e, _panel, this.ShortCut, _screenBuffer.CoordConv, _mouseDown, _mouseDownTime);
					}
					finally
					{
					EndCommand("アイテム変更");
						SetEventFlag(true);
						EndInitFull();
					}
			}

		}

		/// <summary>
		/// マウスアップ(マウスアップ)経由時開始時モード別処理(消去モード)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseUp_EraseMode(Point mouseLocation)
		{
			try
			{
				// Shows the wait cursor for the whole erase; finally resets it.
				WaitCursor = true;
				BeginInit();
				BeginCommand();
				SetEventFlag(false);

				var coordConv = _screenBuffer.CoordConv;
				// The eraser square's side is 5 × _eraserSize screen pixels in scale units. For
				// example, _eraserSize 2 gives a 10-pixel square extending half that on each side
				// of every recorded point.
				var eSize = coordConv.ConvScreenToScaleSize(5 * _eraserSize);
				var half = eSize / 2;
				// 対象となる消去処理矩形リスト
				var erasePointRects = new List<RectangleF>();
				RectangleF eraseBounds = RectangleF.Empty;
				// Builds one square per recorded point. The union of the squares serves as a
				// coarse filter for candidate items.
				foreach (var point in _placePoints)
				{
					var rect = new RectangleF(point.X - half,point.Y - half ,eSize,eSize);
					eraseBounds = CoordUtil.Union(eraseBounds, rect);
					erasePointRects.Add(rect);
				}


				// スクリーンイメージをキャッシュのままにする
				_screenBuffer.UpdateScreenImage(_screenBuffer.CoordConv.ConvScreenToScaleRect(_mouseDrawBounds));


				// フリーライン以外は削除対象としない
				var itemList =
					from n in _items.ReadAllItems().Cast<IDrawItem>()
					where n is Item.FreeLineItem
						&& CoordUtil.CheckOverlapRect(eraseBounds, n.GetDrawBounds()) != OverLapType.None
						&& n.InheritanceDataSet.GetVisible() // 表示中アイテムだけ
					select n;


				// 一緒に削除すべきアイテムを抽出
				var deleteItemList = new List<IDrawItem>();
				// EraseLine applies all squares at once. Items left with no segments are only
				// collected here, so _items is not changed while the lazy query over it is still
				// being enumerated.
				foreach (Item.FreeLineItem item in itemList)
				{
					// フリーラインが消すべき点を消す
					item.EraseLine(erasePointRects.ToArray());

					// 全ての線分が消されたのならば、フリーアイテム削除
					if (item.ItemPointsList.Length == 0)
					{
						deleteItemList.Add(item);
					}
				}

				// 完全に消されてしまったフリーラインアイテムを削除
				foreach (var item in deleteItemList)
				{
					// Removed from the selection too, so no deleted item stays selected.
					if (_selectedItems.Contains(item))
					{
						_selectedItems.Remove(item);
					}
					if (_items.Contains(item))
					{
						_items.Remove(item);
					}
				}

				// 作図リストクリア
				_placePointsList.Clear();
				// Both point buffers are emptied so the next eraser stroke starts from nothing.
				_placePoints.Clear();
			}
			finally
			{
				EndCommand("アイテム消去");
				SetEventFlag(true);
				EndInitFull();
				WaitCursor = false;
			}

		}

		/// <summary>
		/// 選択アイテム以外で、一緒に移動するアイテムリストを取得する
		/// </summary>
		/// <returns></returns>
		private IDrawItem[] GetAdjusterMoveItem()
		{
			// Starts from every selected item, in selection order.
			var items = new List<IDrawItem>();
			foreach (var item in _selectedItems)
			{
				items.Add(item);
			}

			// 範囲内にアイテムがあり、グループアイテムの場合にその子アイテムを一緒に処理するリストに乗せる
			foreach (var item in _selectedItems)
			{
				// グループアイテム内の場合
				if (_targetAdjuster != null && item is GroupItem)
				{
					var type = _targetAdjuster.AdjusterType;
					switch (type)
					{
						// For a moved group, its children are dropped from the list even if they
						// were selected themselves, so they are not moved twice.
						case AdjusterType.Move:
							// 子アイテムを一緒に移動する程度、移動する側で処理させる
							foreach (var child in (((GroupItem)item).Items.ReadAllItems()))
							{
								if (items.Contains(child))
								{
									items.Remove(child);
								}
							}
							break;
						// For a resized group, its children are added so they scale with it. Spin,
						// Point and Free leave the list unchanged. For example, with group G
						// (children a, b) and a selected: Move gives [G], and LeftTop gives [G, a,
						// b].
						case AdjusterType.LeftTop:
						case AdjusterType.LeftMid:
						case AdjusterType.LeftBtm:
						case AdjusterType.MiddleTop:
						case AdjusterType.MiddleBtm:
						case AdjusterType.RightTop:
						case AdjusterType.RightMid:
						case AdjusterType.RightBtm:
							// グループアイテムの大きさ変更にはグループ内のアイテムが含まれるように
							foreach (var child in (((GroupItem)item).Items.ReadAllItems()))
							{
								if (!items.Contains(child))
								{
									items.Add(child);
								}
							}
							break;
					}
				}
			}


			// 一回移動したら、次は外すなどのことを考え、毎回ソートで対象アイテムリスト作成
			var orderItems = from n in items select n;
            // Sorted back to front by SortOrder, and rebuilt on each drag start.
            return orderItems.OrderBy(n => _items.SortOrder(n)).ToArray();
		}

		/// <summary>
		/// 子アイテムの一緒に変更されるべきグループアイテムを抽出する
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private IGroupItem GetSyncGroupItem(IDrawItem item)
		{
			// Walks every ancestor. Each ancestor that is selected overwrites the result, so the
			// outermost selected ancestor wins. If item C is in B in A and both A and B are
			// selected, the result is A; a non-group winner yields null through the as cast.
			IGroupItem point = null;
			var parent = item;
			while (parent != null && parent.Parent != null)
			{
				parent = parent.Parent;
				if (parent != null
					&& _selectedItems.Contains(parent))
				{
					point = parent as IGroupItem;
				}
			}
			return point;
		}

		/// <summary>
		/// マウス移動時開始時モード別処理()
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseMove_DefaultMode(Point mouseLocation)
		{
			// Normalizes the press and current points into a rectangle with positive size. For
			// example, down (50,40) and now (20,60) give (20,40,30,20).
			int gx;
			int gy;
			int x;
			int y;
			if (_mouseDownPoint.X < mouseLocation.X)
			{
				gx = _mouseDownPoint.X;
				x = mouseLocation.X - _mouseDownPoint.X;
			}
			else
			{
				gx = mouseLocation.X;
				x = _mouseDownPoint.X - mouseLocation.X;
			}

			if (_mouseDownPoint.Y < mouseLocation.Y)
			{
				gy = _mouseDownPoint.Y;
				y = mouseLocation.Y - _mouseDownPoint.Y;
			}
			else
			{
				gy = mouseLocation.Y;
				y = _mouseDownPoint.Y - mouseLocation.Y;
			}

			var mouseSelectBounds = new Rectangle(gx, gy, x, y);

			// Nothing is drawn or moved while the button is up.
			if (_mouseDown)
			{
				// アジャスター移動して変形する場合
				if (_targetAdjuster != null &&
					_targetAdjuster.AdjusterType == AdjusterType.Move &&
					!_mouseItemMoveFlag)
				{
					// マウスアイテム複製
					if (!_mouseItemCopyFlag
						&& this.ShortCut.ContainsCurKey(ShortCutCommand.MouseItemCopy))
					{
						// Runs at most once per drag because _mouseItemCopyFlag is set. The
						// selected items are cloned back to front and the selection is replaced by
						// the clones, so the drag moves the copies and leaves the originals in
						// place.
						try
						{
							SetEventFlag(false);
							BeginCommand();

							// このフラグが立っていると複数のアイテムを選んでた場合に選択変更が抑止される為、
							// 複製後はこのフラグを有効にしてはならない
							_mouseItemCopyFlag = true;
							// コピー(ツリー無視で順番に)
							var targetItems = _selectedItems.Cast<IDrawItem>().OrderBy(n => _items.SortOrder(n));
							var copyItems = new List<IDrawItem>();
							foreach (var item in targetItems)
							{
								// ※ペースト方式から複製方式に変更
								var copyItem = item.Clone() as IDrawItem;
								// The clone is added to the top-level _items, so its rectangle is
								// converted from the source's local coordinates to absolute ones.
								copyItem.ItemRect = item.ConvLocalToAbsoluteRect(item.ItemRect);	// あえてConvLocalToAbsoluteRectを使うべき
								copyItems.Add(copyItem);
								_items.Add(copyItem);
							}

							// 選択アイテム更新
							_selectedItems.Clear();
							foreach (var item in copyItems)
							{
								_selectedItems.Add(item);
							}

							// アジャスター更新
							foreach (var item in _selectedItems)
							{
								// Locked copies are skipped. If several copies have an adjuster
								// under the pointer, the last one found becomes the target.
								if (!item.InheritanceDataSet.GetLock())
								{
									var findAdj = item.FindAdjuster(_screenBuffer.CoordConv, _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation));
									if (findAdj != null)
									{
										_targetAdjuster = findAdj as AdjusterBase;
									}
								}
							}

						}
						finally
						{
						// The copy is its own undo entry; the following move is recorded
						// separately at mouse-up.
						EndCommand("アイテムコピー");
							SetEventFlag(true);
						}

					}

					// マウスアイテム移動
					_mouseItemMoveFlag = true;
				}





				// 一つ目のアイテムをドラッグしているかどうかで処理を切り分
				if (_targetAdjuster != null)
				{
					try
					{
						BeginInit();


						// 描画中フラグON
						_drawAdjusterFraemFlag = true;

						// ドラッグ開始時の対象アイテム内の対象アジャスターと一緒に処理するアジャスターを取得
						if (_adjusterMoveItems == null)
						{
							// 移動前アジャスター更新
							_targetAdjuster.DoStartAdjusterMove(GetSelectedItemsRect());
							// Built only on the first move of a drag, together with the
							// start-of-move bounds, and reused until MouseUp_DefaultMode sets it
							// to null.
							_adjusterMoveItems = GetAdjusterMoveItem();
							foreach (var item in _adjusterMoveItems)
							{
								var item2 = (DrawItemBase)item;
								item2.DoStartAdjusterMove(_targetAdjuster, GetSelectedItemsRect());
							}

						}

						// アジャスター移動
						var startPointScale = _screenBuffer.CoordConv.ConvScreenToScalePoint(_mouseDownPoint);
						var currentPointScale = _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation);
						// Always measured from the mouse-down point rather than the previous move,
						// so each call applies the total displacement.
						_targetAdjuster.DoMoveAdjuster(_panel, _screenBuffer.CoordConv, startPointScale, currentPointScale, _shortCut);
						var moveInfo = GetAdjusterMoveInfo(_targetAdjuster.Parent, startPointScale, currentPointScale);
						foreach (var item in _adjusterMoveItems)
						{
							var drawItemBase = (DrawItemBase)item;
							drawItemBase.DoMoveAdjuster(_panel, _screenBuffer.CoordConv, _shortCut, moveInfo, GetSyncGroupItem(drawItemBase));
						}

						_selectedItemBounds = GetSelectedItemsRect();


						// スクリーンイメージを更新
						_screenBuffer.UpdateScreenImage(_screenBuffer.CoordConv.ConvScreenToScaleRect(_mouseDrawBounds));

					}
					finally
					{
						EndInitFull();
						// Reset in finally so the flag is set only while this block runs.
						_drawAdjusterFraemFlag = false;
					}
				}
				else
				{
					// 交差枠を更新
					_mouseFrameRect = _screenBuffer.CoordConv.ConvScreenToScaleRect(mouseSelectBounds);
					// Draws the frame clipped to the client area and records it, inflated by one
					// pixel, as _mouseDrawBounds so the next update erases it.
					_screenBuffer.UpdateScreenImage(_mouseDrawBounds, (screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds) =>
					{
						screenGraphics.SetClip(ClientRectangle);
						screenGraphics.DrawRectangle(Pens.Black, mouseSelectBounds);
						_mouseDrawBounds = Rectangle.Inflate(mouseSelectBounds, 1, 1);
						return CoordUtil.Union(_mouseDrawBounds, screenDrawBounds);
					});
				}

			}
		}

		/// <summary>
		/// マウス移動時開始時モード別処理(アイテム作図モード時)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseMove_ItemAddMode(Point mouseLocation)
		{
			// 作図イメージを更新
			_screenBuffer.UpdateScreenImage(_mouseDrawBounds, (screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds) =>
			{
				// 描画中アイテム処理
				// ※フリーラインはマウスムーブたびに点を追加描画をさせる
				if (_addedItem.PlaceStyle == PlaceStyle.FreeLine)
				{
					// Free-line points are gathered only while the button is down, under
					// _freeLineLockObject.
					if (_mouseDown)
					{
						lock (_freeLineLockObject)
						{
							// ペンタブレットを使用して点を作る場合
							if (_usePentab
								&& _pentab != null
								&& 0 < _pentab.PacketCount)
							{
								// Tablet packets are in screen coordinates; subtracting the
								// control's screen origin turns them into client points before
								// scale conversion. A point equal to the previous one is not
								// added.
								var offset = this.PointToScreen(new Point(0, 0));
								for (int i = 0; i < _pentab.PacketCount; i++)
								{
									var point =
										_screenBuffer.CoordConv.ConvScreenToScalePoint(
											new Point(_pentab.Packets.Values[i].pkX - offset.X, _pentab.Packets.Values[i].pkY - offset.Y));
									if (_placePoints.Count == 0 ||
										point != _placePoints[_placePoints.Count - 1])
									{
										_placePoints.Add(point);
									}
								}

							}
							else
							{
								var point = _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation);
								if (_placePoints.Count == 0 ||
									point != _placePoints[_placePoints.Count - 1])
								{
									// ※自由線はScreenBufferに余計な負荷がかかってしまうので、ScreenBuffer.UpdateScreenImageの描画で
									//   PlaceFramewPaintを呼ばず、ここで毎回点を打つ
									_placePoints.Add(point);	// 現在地を作図に使う点へ加える
								}
							}

							// Refreshed on each button-down move, whether or not a new point was
							// added.
							_lastPlacePointAddTime = DateTime.Now;
						}
					}
				}


				// 操作中アイテム描画
				_mouseDrawBounds = ItemPlaceFramePaint(screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds, mouseLocation);


				// 交差枠描画エリアと、基本描画エリアを合成して再描画領域を決定させる
				return CoordUtil.Union(_mouseDrawBounds, screenDrawBounds);

			});

		}

		/// <summary>
		/// マウス移動時開始時モード別処理(ハンドモード)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseMove_HandMode(Point mouseLocation)
		{


			// スクロールチェック
			if (_canHScroll || _canVScroll)
			{
				bool scrollFlag = false;

				// 水平移動チェック
				if (_canHScroll)
				{
					// The new scroll position is the position at press plus the drag distance,
					// clamped to [0, max]. For example, a press scroll of 100 with down X 300 and
					// current X 250 gives 150, so dragging left scrolls right.
					int moveX = _mouseDownScrollPoint.X + (_mouseDownPoint.X - mouseLocation.X);
					if (moveX < 0)
					{
						moveX = 0;
					}

					if (_hScrollMax < moveX)
					{
						moveX = _hScrollMax;
					}

					if (_scrollPos.X != moveX)
					{
						_scrollPos.X = moveX;
						if (hScrollBar.Visible)
						{
							hScrollBar.Value = moveX;
						}

						scrollFlag = true;
					}
				}

				// 垂直移動チェック
				if (_canVScroll)
				{
					int moveY = _mouseDownScrollPoint.Y + (_mouseDownPoint.Y - mouseLocation.Y);
					if (moveY < 0)
					{
						moveY = 0;
					}

					if (_vScrollMax < moveY)
					{
						moveY = _vScrollMax;
					}

					if (_scrollPos.Y != moveY)
					{
						_scrollPos.Y = moveY;
						if (vScrollBar.Visible)
						{
							vScrollBar.Value = moveY;
						}

						scrollFlag = true;
					}
				}


                // The buffer and rulers are updated only if either axis actually changed.
                if (scrollFlag)
                {
                    _screenBuffer.SetScrollPos(_scrollPos);
                    SetRulerProperty();
                }
			}

		}

		/// <summary>
		/// マウス移動時開始時モード別処理(エディットモード)
		/// </summary>
		/// <param name="e"></param>
		private void MouseMove_ItemEditMode(MouseEventArgs e)
		{
			// Unlike mouse-up, no BeginCommand is issued here, so edit moves are not recorded as
			// separate commands.
			if (_editItem != null && _editItem.IsEditing)
			{
				try
				{
					BeginInit();
					SetEventFlag(false);

					_editItem.DoEditMouseMove(e, _panel, this.ShortCut, _screenBuffer.CoordConv, _mouseDown, _mouseDownTime);
				}
				finally
				{
					SetEventFlag(true);
					EndInitFull();
				}
			}

		}

		/// <summary>
		/// マウス移動時開始時モード別処理(消去モード)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseMove_EraseMode(Point mouseLocation)
		{
			// 消しゴムカーソル描画イメージを更新
			_screenBuffer.UpdateScreenImage(_mouseDrawBounds, (screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds) =>
			{
				// 自由線の描画処理を復活。
				// なんか消せるようになったんでペイントソフトのような感じに
				if (_usePentab
					&& _pentab != null
					&& 0 < _pentab.PacketCount)
				{
					// Points are appended on every move event and later consumed and cleared by
					// MouseUp_EraseMode.
					var offset = this.PointToScreen(new Point(0, 0));
					for (int i = 0; i < _pentab.PacketCount; i++)
					{
						var point =
							_screenBuffer.CoordConv.ConvScreenToScalePoint(
								new Point(_pentab.Packets.Values[i].pkX - offset.X, _pentab.Packets.Values[i].pkY - offset.Y));
						if (_placePoints.Count == 0 ||
							point != _placePoints[_placePoints.Count - 1])
						{
							_placePoints.Add(point);
						}
					}
				}
				else
				{
					var point = _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation);
					if (_placePoints.Count == 0 ||
						point != _placePoints[_placePoints.Count - 1])
					{
						// ※自由線はScreenBufferに余計な負荷がかかってしまうので、ScreenBuffer.UpdateScreenImageの描画で
						//   PlaceFramewPaintを呼ばず、ここで毎回点を打つ
						_placePoints.Add(point);	// 現在地を作図に使う点へ加える
					}
				}



				// The eraser bounds are saved so that the next update repaints over the old
				// cursor.
				_mouseDrawBounds = DrawEraser(screenGraphics, coordConv);
				// 交差枠描画エリアと、基本描画エリアを合成して再描画領域を決定させる
				return CoordUtil.Union(_mouseDrawBounds, screenDrawBounds);
			});
		}

		/// <summary>
		/// マウスダブルクリック時開始時モード別処理(編集モード)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseDoubleClick_DefaultMode(Point mouseLocation)
		{
			// Clears the pressed state before dispatching to the text or custom editor.
			_mouseDown = false;
			var scalePoint = _screenBuffer.CoordConv.ConvScreenToScalePoint(mouseLocation);
			float selectR = _screenBuffer.CoordConv.ConvScreenToScaleSize(4);

			// Hit-tests the members of _items with the same 4-pixel tolerance. The foreach casts
			// each hit to DrawItemBase, and a hit that is not one throws InvalidCastException.
			var items = from n in _items.Cast<IDrawItem>()
						where n.Contains(scalePoint, selectR)
						select n;

			foreach (DrawItemBase item in items)
			{
				// テキストセレクターの上にある場合
				if (item is ITextItem
					&& item.CanTextEdit)
				{
					// テキストセレクターでなければ対象にしない
					var textSelector = from n in item.SelectorList
									   where n.Name == "text"
									   select n;
					// Text editing starts only when the point lies inside a selector named "text",
					// meaning Contains returns a positive value. That match returns at once,
					// before any custom edit.
					foreach (var selector in textSelector)
					{
						// テキストセレクタ位置内なら編集開始
						if (0 < selector.Contains(scalePoint, selectR))
						{
							// 意図せぬアイテムが選ばれた状況ではアイテムと枠をずらすことがあるので、
							// できるだけ現在表示中の正しい表示位置でテキスト編集開始させる
							_screenBuffer.UpdateScreenImage(_screenBuffer.CoordConv.ConvScreenToScaleRect(_mouseDrawBounds));

							this.StartTextEdit(item);
							return;
						}
					}
				}

				// 編集中にできないアイテムは対象外
				if (item is IEditable && item.CanCustomEdit)
				{
					// カスタム編集開始
					this.StartItemEdit(item);

					// この場合、次のアイテムの検索は実行しない
					break;
				}
			}
		}

		/// <summary>
		/// マウスダブルクリック時開始時モード別処理(アイテム作図モード)
		/// </summary>
		/// <param name="mouseLocation"></param>
		private void MouseDoubleClick_ItemAddMode(Point mouseLocation)
		{
			if (_addedItem != null)
			{
				switch (_addedItem.PlaceStyle)
				{
					case PlaceStyle.Single:
					case PlaceStyle.Line:
					case PlaceStyle.Rectangle:
					case PlaceStyle.FreeLine:
						return;
					case PlaceStyle.PolyLine:
					case PlaceStyle.Polygon:
						// 最後に作図途中でマウスに追従している法を削除する
						_placePoints.RemoveAt(_placePoints.Count - 1);
						this.PlaceDrawItem();	// ダブルクリックの終端座標
						break;
				}

			}
		}

		/// <summary>
		/// マウスダブルクリック時開始時モード別処理(エディットモード)
		/// </summary>
		/// <param name="e"></param>
		private void MouseDoubleClick_ItemEditMode(MouseEventArgs e)
		{
			// The double click is forwarded like the move, without a command. The finally here
			// calls EndInit rather than EndInitFull.
			if (_editItem != null && _editItem.IsEditing)
			{
				try
				{
					BeginInit();
					SetEventFlag(false);

					_editItem.DoEditMouseDoubleClick(e, _panel, this.ShortCut, _screenBuffer.CoordConv, _mouseDown, _mouseDownTime);
				}
				finally
				{
					SetEventFlag(true);
					EndInit();
				}
			}
		}




    }
}
