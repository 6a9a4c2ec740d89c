/*
 * Editing half of the drawing view: it cancels a mouse drag, places a newly drawn item and draws
 * the eraser trail. It also computes adjuster drags, moves selected items into or out of group
 * items, and runs the custom-edit and text-edit modes. It reacts to panel and item-collection
 * events as well. Most changing operations share one bracket: BeginInit/EndInit around the whole
 * step, BeginCommand/EndCommand to gather the changes under one history label, and
 * SetEventFlag(false)/SetEventFlag(true) so that notifications are held back while the step runs.
 * Each pair's closing half sits in a finally block, so an exception still closes the bracket.
 * State such as _selectedItems, _items, _addedItem, _placePoints, _editItem and _textEditItem is
 * shared between these methods and the mouse handlers of the same class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using JsDrawControl.DataSet;
using JsDrawControl.IO;
using JsDrawControl.Item;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.Panel;
using JsDrawControl.ShortCut;
using JsDrawControl.Util;

namespace JsDrawControl
{
    /// <summary>
    /// 図形描画を司るパネル及びコントロール群
    /// </summary>
    public partial class JsDrawView : UserControl,
        ISupportInitialize
    {
        #region UI操作時のマウスイベント用メソッド
        //--------------------------------------------------
        /// <summary>
        /// UI操作の取り消し
        /// </summary>
        //--------------------------------------------------
        private void CancelMouseMove()
        {
            // Rolls back an in-progress drag: repaints the area the drag preview covered, undoes
            // every pending adjuster move and clears the drag state so the next mouse press starts
            // fresh.
            try
            {
                BeginInit();

                //スクリーンイメージの復旧
                _screenBuffer.UpdateScreenImage(
                    _screenBuffer.CoordConv.ConvScreenToScaleRect(_mouseDrawBounds));

                // _adjusterMoveItems is only non-null while an adjuster drag is running; during
                // other drags only the screen repaint and state reset apply.
                if (_adjusterMoveItems != null)
                {
                    if (_targetAdjuster != null) { _targetAdjuster.DoCancelAdjusterMove(); }
                    // Each item that took part in the drag restores its own saved geometry; the
                    // loop casts each entry to DrawItemBase to reach DoCancelAdjusterMove.
                    foreach (IDrawItem itm in _adjusterMoveItems)
                    {
                        DrawItemBase item = (DrawItemBase)itm;
                        item.DoCancelAdjusterMove();
                    }
                }

                // Clearing these three fields is what marks the drag as finished; they are reset
                // even when no adjuster move was pending.
                _adjusterMoveItems = null;
                _mouseDrawBounds = Rectangle.Empty;
                _mouseDown = false;

                //カーソルをアイテムに合わせて変更する
                _mouseFrameRect = RectangleF.Empty;
                // The cursor is recomputed from the last mouse position, because after the
                // rollback a different item or adjuster may lie under it.
                SetMouseCursor(_mouseMovePoint);

                //ルーラー値変更通知イベントを発生させる
                SetRulerValue();
            }
            finally
            {
                EndInit();
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// 描画アイテムを配置する
        /// </summary>
        /// <returns>描画アイテム追加成功：true　描画アイテム追加失敗：false</returns>
        //--------------------------------------------------
        private bool PlaceDrawItem()
        {
            // Turns the collected mouse input into the item held in _addedItem. On success the
            // item joins _items, becomes the only selected item, is queued for the insert event
            // and is moved into any group under it. _addedItem is cleared whether or not placement
            // succeeds.
            bool retValue = false;

            if (_addedItem != null)
            {
                //アイテム配置前イベントを発生させる
                BeforeDrawItemInsertEventArgs bbiiee = new BeforeDrawItemInsertEventArgs(_addedItem, false);
                // Handlers may veto the placement through Cancel; a veto leaves the item unplaced
                // and ends add mode instead.
                OnBeforeDrawItemInsert(this, bbiiee);

                if (!bbiiee.Cancel)
                {
                    try
                    {
                        // BeginInit/EndInit, BeginCommand/EndCommand and
                        // SetEventFlag(false)/SetEventFlag(true) are opened here and closed in the
                        // finally block in reverse order.
                        BeginInit();
                        BeginCommand();
                        SetEventFlag(false);
                        // Selection is cleared before placing, so SetGroupItem below acts only on
                        // the new item.
                        _selectedItems.Clear();

                        switch (_addedItem.PlaceStyle)
                        {
                            // A single-point item needs only the press location, converted from
                            // screen to scale coordinates; Point.Empty, that is (0,0), serves as
                            // the "no press" marker here.
                            case PlaceStyle.Single:
                                {
                                    if (_mouseDownPoint != System.Drawing.Point.Empty)
                                    {
                                        retValue = _addedItem.DoPlace(new DataBox(_screenBuffer.CoordConv.ConvScreenToScalePoint(_mouseDownPoint)),
                                            _screenBuffer.CoordConv);
                                    }
                                }
                                break;
                            case PlaceStyle.Rectangle:
                                {
                                    // A rectangle needs at least two points; ConvPointsToRect
                                    // builds the rectangle from all collected points.
                                    if (2 <= _placePoints.Count)
                                    {
                                        retValue = _addedItem.DoPlace(new DataBox(CoordUtil.ConvPointsToRect(_placePoints.ToArray())),
                                            _screenBuffer.CoordConv);
                                    }
                                }
                                break;
                            case PlaceStyle.Line:
                            // Lines and polylines share one branch and need at least two points;
                            // the points are passed through unchanged.
                            case PlaceStyle.PolyLine:
                                {
                                    if (2 <= _placePoints.Count)
                                    {
                                        retValue = _addedItem.DoPlace(new DataBox(_placePoints.ToArray()),
                                            _screenBuffer.CoordConv);
                                    }
                                }
                                break;
                            case PlaceStyle.Polygon:
                                {
                                    // A polygon needs at least three points, since two points
                                    // cannot enclose an area.
                                    if (3 <= _placePoints.Count)
                                    {
                                        retValue = _addedItem.DoPlace(new DataBox(_placePoints.ToArray()),
                                            _screenBuffer.CoordConv);
                                    }
                                }
                                break;
                            case PlaceStyle.FreeLine:
                                {
                                    // The stroke in progress is added to the stroke list only if
                                    // it has more than one point, so a click without movement adds
                                    // no stroke; the item is placed if any stroke exists. For
                                    // example, with two finished strokes and a current stroke of
                                    // one point, the item gets two strokes.
                                    if (1 < _placePoints.Count) { _placePointsList.Add(_placePoints.ToArray()); }
                                    if (0 < _placePointsList.Count)
                                    {
                                        retValue = _addedItem.DoPlace(new DataBox(_placePointsList.ToArray()),
                                            _screenBuffer.CoordConv);
                                    }
                                }
                                break;
                        }

                        // DoPlace returns false when the input is rejected; in that case nothing
                        // is added, but _addedItem is still dropped below.
                        if (retValue)
                        {
                            //アイテムを配置後、パネル上のアイテムは作成済みアイテムに移管する
                            _lastSelectedItemIndex = _selectedItems.Add(_addedItem);
                            // Adding to _items fires items_ItemInsert, which records the undo
                            // command; because events are off, that handler queues the item and
                            // this code guards against adding it twice.
                            _items.Add(_addedItem);
                            if (!_drawItemInsertEventItems.Contains(_addedItem))
                            {
                                _drawItemInsertEventItems.Add(_addedItem);
                            }
                            // Sets the same flag bit that items_ItemInsert sets, so the pending
                            // insert is reported when events are turned back on.
                            _eventFlag |= 2;

                            //グループ化する
                            SetGroupItem();
                        }

                        // The placed item now belongs to _items; clearing _addedItem ends the
                        // item's life as an unplaced preview.
                        _addedItem = null;
                    }
                    finally
                    {
                        // The history entry is labelled as an item placement and covers the insert
                        // and any regrouping done above.
                        EndCommand("アイテム配置");
                        SetEventFlag(true);
                        EndInit();
                    }
                }
                else
                {
                    //アイテム生成モードを解除する
                    CancelItemAddMode();
                }
            }

            // True only when DoPlace accepted the input.
            return retValue;
        }
        #endregion

        #region 消しゴムツール用メソッド
        //--------------------------------------------------
        /// <summary>
        /// 消しゴムを描画する
        /// </summary>
        /// <param name="screenGraphics">スクリーンへのグラフィックス</param>
        /// <param name="coordConv">座標変換クラス</param>
        /// <returns>消しゴム描画範囲</returns>
        //--------------------------------------------------
        private RectangleF DrawEraser(Graphics screenGraphics, CoordConverter coordConv)
        {
            // Paints one filled square per recorded eraser point on the screen and returns the
            // union of the squares, which the caller uses as the area to repaint.
            RectangleF drawBounds = RectangleF.Empty;

            // The square side is five times the eraser size; for an eraser size of 2 the side is
            // 10 and the half size 5, so a point at screen (40,60) gives the square (35,55,10,10).
            float size = 5 * _eraserSize;
            float hSize = size / 2;
            foreach (PointF loc in _placePoints)
            {
                // Points are stored in scale coordinates, so each one is converted to screen
                // coordinates before the square is built around it.
                PointF screenLoc = coordConv.ConvScaleToScreenPoint(loc);
                RectangleF rct = new RectangleF(screenLoc.X - hSize, screenLoc.Y - hSize, size, size);
                DrawUtil.FillRectangle(screenGraphics, _eraserFillSet, rct);
                // Union starts from RectangleF.Empty, so with no recorded points the result stays
                // empty.
                drawBounds = CoordUtil.Union(drawBounds, rct);
            }

            return drawBounds;
        }
        #endregion

        #region 編集・自動調整子用そのた便利メソッド
        //--------------------------------------------------
        /// <summary>
        /// 編集・自動調整子を実行する際の移動情報を取得する
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="startPoint">調整の開始点</param>
        /// <param name="endPoint">調整の終了点</param>
        /// <returns>調整移動情報</returns>
        //--------------------------------------------------
        private AdjusterMoveInfo GetAdjusterMoveInfo(
            IDrawItem item, PointF startPoint, PointF endPoint)
        {
            // Builds the start point, end point, move length and rotation angle that an adjuster
            // drag applies. The values come from the adjuster and state saved at drag start
            // (SaveMoveAdjuster, SaveSelectedItemRect, SaveItemBounds), so each call recomputes
            // from the same base and does not add up earlier steps. The input points come from the
            // caller, in the coordinate space the item's conversion methods and the adjuster
            // expect.
            float angle = 0;
            // Helper giving the vector from s to e as a SizeF.
            Func<PointF, PointF, SizeF> ff = (s, e) =>
            {
                return new SizeF(e.X - s.X, e.Y - s.Y);
            };
            // Helper giving the saved adjuster point in absolute coordinates by converting it
            // local to relative, then relative to absolute.
            Func<PointF> conv = () =>
            {
                return item.ConvRelativeToAbsolutePoint(item.ConvLocalToRelativePoint(
                    item.GetSaveAdjusterPoint(item.SaveMoveAdjuster.PointIndex)));
            };
            Func<PointF, PointF> forced = (p) =>
            {
                return _panel.GetForcedPoint(p);
            };
            // Raw mouse displacement; several branches below replace it with a constrained value.
            SizeF moveLength = new SizeF(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y);
            switch (item.SaveMoveAdjuster.AdjusterType)
            {
                // Whole-item move: the item is first put back to its saved bounds and, if a group
                // is found, fitted into that group. Then the end point is constrained by the
                // adjuster and the item.
                case AdjusterType.ItemMove:
                    {
                        Action<IGroupItem> fitGroupItem = (grpItem) =>
                        {
                            if (grpItem != null) { grpItem.FitGroupItem(item); }
                            item.UpdateBounds();
                        };
                        Action<RectangleF> resetDrawBounds = (r) =>
                        {
                            item.ResetDrawBounds(_selectedItems.ToArray(), r);
                            item.UpdateBounds();
                        };
                        RectangleF itemRect = RectangleF.Empty;
                        ItemMoveStyle moveStyle = ItemMoveStyle.Free;
                        {
                            moveStyle = item.InheritanceDataSet.GetItemMoveStyle(
                                item.ItemMoveStyle);
                            // Tentative rectangle the selection would occupy after the move, used
                            // only to look for a group under its centre. For example, a saved rect
                            // at (100,100) moved by (20,-10) is probed at (120,90).
                            itemRect = new RectangleF(
                                    item.SaveSelectedItemRect.X + moveLength.Width,
                                    item.SaveSelectedItemRect.Y + moveLength.Height,
                                    item.SaveSelectedItemRect.Width,
                                    item.SaveSelectedItemRect.Height);
                            // FindGroupItem returns null when nothing is selected, when the
                            // selected items have different parents or when no droppable group
                            // lies under the centre.
                            IGroupItem groupItem = FindGroupItem(itemRect);
                            switch (moveStyle)
                            {
                                // Free and Adhesive are handled in the same way: with a group
                                // under the item it resets to SaveItemBounds and is fitted into
                                // the group, otherwise it resets to SaveSelectedItemRect.
                                case ItemMoveStyle.Free:
                                    if (groupItem != null)
                                    {
                                        resetDrawBounds.Invoke(item.SaveItemBounds);
                                        fitGroupItem.Invoke(groupItem);
                                    }
                                    else
                                    {
                                        resetDrawBounds.Invoke(item.SaveSelectedItemRect);
                                    }
                                    break;
                                case ItemMoveStyle.Adhesive:
                                    if (groupItem != null)
                                    {
                                        resetDrawBounds.Invoke(item.SaveItemBounds);
                                        fitGroupItem.Invoke(groupItem);
                                    }
                                    else
                                    {
                                        resetDrawBounds.Invoke(item.SaveSelectedItemRect);
                                    }
                                    break;
                                // Group-style items stay with their current parent instead of the
                                // group found under the pointer, and are fitted into that parent
                                // when one exists.
                                case ItemMoveStyle.Group:
                                    if (item.Parent != null)
                                    {
                                        resetDrawBounds.Invoke(item.SaveItemBounds);
                                        fitGroupItem.Invoke(item.Parent);
                                    }
                                    else
                                    {
                                        resetDrawBounds.Invoke(item.SaveSelectedItemRect);
                                    }
                                    break;
                            }
                        }

                        // The adjuster constrains the end point first, the move length is then
                        // recomputed from it, and the item finally adjusts the end point using the
                        // current shortcut keys.
                        endPoint = item.SaveMoveAdjuster.GetMovePoint(
                            _screenBuffer.CoordConv, endPoint);
                        moveLength = ff.Invoke(startPoint, endPoint);
                        endPoint = item.GetAdjusterMoveEndPoint(endPoint, moveLength, _shortCut);
                    }
                    break;
                // Rotation: only an angle is produced and the move length is zeroed, so the caller
                // applies no translation. The shortcut flag tells the spin adjuster whether the
                // spin-start-point key is held.
                case AdjusterType.Spin:
                    {
                        SpinAdjuster spin = (SpinAdjuster)item.SaveMoveAdjuster;
                        angle = spin.GetAngle(
                            _screenBuffer.CoordConv,
                            endPoint,
                            _shortCut.ContainsCurKey(ShortCutCommand.MouseSpinStartPointSet));
                        moveLength.Width = 0;
                        moveLength.Height = 0;
                    }
                    break;
                case AdjusterType.DragX:
                case AdjusterType.TriUp:
                    {
                        // The start point is replaced by the adjuster's saved absolute position,
                        // so the move is measured from the handle itself rather than from where
                        // the mouse was pressed.
                        startPoint = conv.Invoke();
                        endPoint = endPoint;
                        // Adjusters flagged IsForcedPanelPoint have the end point passed through
                        // the panel's GetForcedPoint.
                        if (item.SaveMoveAdjuster.IsForcedPanelPoint) { endPoint = forced.Invoke(endPoint); }
                        // Inside a parent group whose effective layout is not Free, the end point
                        // is derived from where the parent forces the moved item bounds. For
                        // example, if the forced rect lands at X=120 and the saved selected rect
                        // is at X=100, the end point is 20 to the right of the start point.
                        if (item.Parent != null &&
                            item.Parent.InheritanceDataSet.GetGroupItemLayout(item.Parent.GroupItemLayout)
                                != ItemLayout.Free)
                        {
                            RectangleF itemRct = item.SaveItemBounds;
                            itemRct.Offset(moveLength.Width, moveLength.Height);
                            itemRct = item.Parent.GetForcedRect(itemRct);
                            endPoint = new PointF(
                                startPoint.X + (itemRct.X - item.SaveSelectedItemRect.X),
                                    startPoint.Y + (itemRct.Y - item.SaveSelectedItemRect.Y));
                        }
                        // The move length is recalculated from the final start and end points, so
                        // it matches them in the returned info.
                        moveLength = ff.Invoke(startPoint, endPoint);
                    }
                    break;
                case AdjusterType.DragXY:
                case AdjusterType.DragXMinus:
                case AdjusterType.DragYMinus:
                case AdjusterType.DragXYMinus:
                case AdjusterType.DragY:
                case AdjusterType.TriLeft:
                case AdjusterType.TriRight:
                case AdjusterType.TriDown:
                case AdjusterType.TriUp2:
                case AdjusterType.TriLeftDown:
                    {
                        // The other drag and triangle handles use the same start point and panel
                        // forcing as DragX, but without parent-layout forcing. They then apply the
                        // adjuster's GetMovePoint and the item's own end-point adjustment.
                        startPoint = conv.Invoke();
                        endPoint = endPoint;
                        if (item.SaveMoveAdjuster.IsForcedPanelPoint) { endPoint = forced.Invoke(endPoint); }
                        endPoint = item.SaveMoveAdjuster.GetMovePoint(_screenBuffer.CoordConv, endPoint);
                        endPoint = item.GetAdjusterMoveEndPoint(endPoint,
                                    new SizeF(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y),
                                        _shortCut);
                        moveLength = ff.Invoke(startPoint, endPoint);
                    }
                    break;
            }

            // For unhandled adjuster types, the raw points, raw move length and zero angle are
            // returned.
            return new AdjusterMoveInfo(startPoint, endPoint, moveLength, angle);
        }

        //--------------------------------------------------
        /// <summary>
        /// 選択中アイテムが存在するグループアイテムを見つける
        /// </summary>
        /// <param name="selectedItemRect">選択中アイテム領域</param>
        /// <returns>グループアイテム（見つからない場合はnull）</returns>
        //--------------------------------------------------
        private IGroupItem FindGroupItem(RectangleF selectedItemRect)
        {
            // Returns the group a drop would land in. It requires all selected items to share one
            // parent, hit-tests the centre of the given rectangle and returns the first group that
            // allows drag and drop and is not itself selected.
            IGroupItem retValue = null;

            // With no selection there is nothing to drop, so no group is returned.
            if (_selectedItems.Count == 0)
            {
                return null;
            }

            // Only the centre point of the rectangle is tested; a rectangle that only partly
            // overlaps a group does not count unless its centre lies inside.
            PointF centerPoint = new PointF(
                        selectedItemRect.X + (selectedItemRect.Width / 2),
                        selectedItemRect.Y + (selectedItemRect.Height / 2));
            IDrawItem parent = _selectedItems[0].Parent;
            foreach (IDrawItem itm in _selectedItems)
            {
                // A selection spread over different parents cannot be moved as one unit, so the
                // search stops with null.
                if (itm.Parent != parent)
                {
                    return retValue;
                }
            }

            // The first matching entry in the order FindItems returns wins.
            IDrawItem[] items = FindItems(centerPoint);
            foreach (IDrawItem item in items)
            {
                if (item is GroupItem)
                {
                    // Groups with DragAndDrop switched off never accept dropped items;
                    // GroupingItem creates groups in that state.
                    if (((GroupItem)item).DragAndDrop)
                    {
                        IDrawItem edgeValue =
                            _selectedItems.ReadAllItems().Cast<IDrawItem>()
                                .Where(n => n == item)
                                    .FirstOrDefault();
                        // A group that is itself part of the selection is skipped, so a dragged
                        // group cannot be dropped into itself.
                        if (edgeValue == null)
                        {
                            retValue = item as IGroupItem;
                            break;
                        }
                    }
                }
            }

            return retValue;
        }

        //--------------------------------------------------
        /// <summary>
        /// 選択中アイテムを、配置位置にあるグループアイテムに所属させる
        ///  グループアイテムが無い場合は最上位に移動する
        ///  </summary>
        //--------------------------------------------------
        public void SetGroupItem()
        {
            // Moves the selected items into the group under the selection rectangle, or back to
            // the top level when there is none. Nothing changes when the selection is empty, when
            // the items have different parents or when the target equals the current parent.
            if (_selectedItems.Count == 0)
            {
                return;
            }

            IDrawItem parentItem = _selectedItems[0].Parent;
            foreach (IDrawItem itm in _selectedItems)
            {
                if (itm.Parent != parentItem)
                {
                    return;
                }
            }
            // The target is found from the bounding rectangle of the whole selection.
            IGroupItem groupItem = FindGroupItem(GetSelectedItemsRect());
            if (parentItem != groupItem)
            {
                IDrawItem[] items = _selectedItems.ToArray();
                foreach (IDrawItem item in items)
                {
                    // A selected group that contains the target group among its items is left
                    // where it is, so a group is never moved inside its own descendant.
                    if (item is IGroupItem)
                    {
                        IDrawItem edgeValue =
                            ((IGroupItem)item).Items.ReadAllItems().Cast<IDrawItem>()
                                .Where(n => n == groupItem)
                                    .FirstOrDefault();
                        if (edgeValue != null)
                        {
                            continue;
                        }
                    }
                    // Items whose move style is Group keep their current parent.
                    if (item.ItemMoveStyle != ItemMoveStyle.Group)
                    {
                        // The rectangle is first made absolute, since the item's local coordinates
                        // depend on its current parent.
                        RectangleF rct = item.ConvLocalToAbsoluteRect(item.ItemRect);
                        if (groupItem == null)
                        {
                            // Moving to the top level keeps the absolute rectangle as the new
                            // local one, and the item goes to index _items.Count, after all
                            // existing top-level items.
                            item.ItemRect = rct;
                            DrawItemIndex di = new DrawItemIndex();
                            di.AddIndex(_items.Count);
                            _items.ChangeOrder(item, di);
                        }
                        else
                        {
                            PointF gLoc = groupItem.ConvLocalToAbsolutePoint(groupItem.Location);
                            // For a group target, the rectangle is made local to the group by
                            // subtracting the group's absolute location; an item at absolute
                            // (150,80) in a group at (100,50) ends up at (50,30).
                            rct.Offset(-gLoc.X, -gLoc.Y);
                            item.ItemRect = rct;
                            DrawItemIndex di = _items.ItemIndexOf(groupItem);
                            // The index path is the group's own index plus one more level equal to
                            // its child count, so the item becomes the group's last child.
                            di.AddIndex(groupItem.Items.Count);
                            _items.ChangeOrder(item, di);

                            // Fitting is done after the reorder, because FitGroupItem reads the
                            // new parent's layout.
                            FitGroupItem(item);
                        }
                    }
                }
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// グループを形成したアイテムをグループに適合させて配置する
        /// </summary>
        /// <param name="item">調整するアイテム</param>
        //--------------------------------------------------
        private void FitGroupItem(IDrawItem item)
        {
            // Shifts an item so that its draw bounds match the rectangle its parent forces on it.
            // Items without a parent, or whose parent's GroupItemLayout is Free, are left
            // unchanged.
            if (item.Parent == null ||
                item.Parent.GroupItemLayout == ItemLayout.Free) { return; }

            RectangleF sourceRect = item.GetDrawBounds();
            RectangleF forcedRect = item.Parent.GetForcedRect(item.GetDrawBounds());
            // Only the offset is applied to Location; the size is not changed. If the draw bounds
            // start at (30,40) and the forced rect at (35,40), the item moves 5 to the right.
            float x = forcedRect.X - sourceRect.X;
            float y = forcedRect.Y - sourceRect.Y;
            item.Location = new PointF(item.Location.X + x, item.Location.Y + y);
        }

        //--------------------------------------------------
        /// <summary>
        /// 選択したアイテムをグループ化する
        /// </summary>
        //--------------------------------------------------
        public void GroupingItem()
        {
            // Wraps the selected items in a new invisible group sized to the selection rectangle.
            // It selects the group and records the change as one history entry. Nothing happens
            // when the selected items have different parents.
            if (0 < _selectedItems.Count)
            {
                IDrawItem parentItem = _selectedItems[0].Parent;
                foreach (IDrawItem itm in _selectedItems)
                {
                    if (itm.Parent != parentItem)
                    {
                        return;
                    }
                }

                try
                {
                    BeginInit();
                    BeginCommand();
                    SetEventFlag(false);

                    GroupItem groupItem = new GroupItem();
                    groupItem.Name = "グループ";
                    groupItem.ItemRect = GetSelectedItemsRect();
                    groupItem.Visible = false;
                    groupItem.GroupItemDrawStyle = ItemDrawStyle.Over;
                    // The group must be in _items before ItemIndexOf can give its index path
                    // below.
                    _items.Add(groupItem);

                    IDrawItem[] items = _selectedItems.ToArray();
                    // The group's absolute location is taken once and used to make every child
                    // rectangle local to the group.
                    PointF gLoc = groupItem.ConvLocalToAbsolutePoint(groupItem.Location);
                    foreach (IDrawItem item in items)
                    {
                        // Items with the Group move style are left out of the new group.
                        if (item.ItemMoveStyle != ItemMoveStyle.Group)
                        {
                            RectangleF rct = item.ConvLocalToAbsoluteRect(item.ItemRect);
                            rct.Offset(-gLoc.X, -gLoc.Y);
                            item.ItemRect = rct;
                            // Children are locked while grouped; UnGroupingItem unlocks them
                            // again.
                            item.Lock = true;
                            DrawItemIndex di = _items.ItemIndexOf(groupItem);
                            di.AddIndex(groupItem.Items.Count);
                            _items.ChangeOrder(item, di);
                            FitGroupItem(item);
                        }
                    }

                    // After grouping, only the new group is selected.
                    _selectedItems.Clear();
                    _selectedItems.Add(groupItem);

                    // New groups do not accept drag-and-drop, so FindGroupItem will not drop other
                    // items into them.
                    groupItem.DragAndDrop = false;
                }
                finally
                {
                    EndCommand("グループ化");
                    SetEventFlag(true);
                    EndInit();
                }
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// 選択したグループアイテムを解除する
        /// </summary>
        //--------------------------------------------------
        public void UnGroupingItem()
        {
            // Dissolves the single selected group. Each child gets its absolute rectangle, is
            // unlocked, is moved to the end of the top level and is selected. The group is then
            // removed, and the freed children are placed into any group lying under them.
            if (_selectedItems.Count != 1)
            {
                return;
            }

            IDrawItem sItem = (IDrawItem)_selectedItems[0];
            if (sItem is IGroupItem == false)
            {
                return;
            }

            try
            {
                BeginInit();
                BeginCommand();
                SetEventFlag(false);

                GroupItem groupItem = _selectedItems[0] as GroupItem;
                PointF gLoc = groupItem.ConvLocalToAbsolutePoint(groupItem.Location);
                IDrawItem[] subItems = groupItem.Items.ToArray();

                _selectedItems.Clear();

                foreach (IDrawItem subItem in subItems)
                {
                    // Converting before the reorder keeps the child where it is on screen, because
                    // the absolute rectangle becomes its top-level local one.
                    RectangleF rct = subItem.ConvLocalToAbsoluteRect(subItem.ItemRect);
                    subItem.ItemRect = rct;
                    subItem.Lock = false;
                    // Each child is appended at the current end of the top level, so the children
                    // keep their relative order.
                    DrawItemIndex di = new DrawItemIndex(new int[] { _items.Count });
                    _items.ChangeOrder(subItem, di);
                    _selectedItems.Add(subItem);
                }

                // The group is removed only after all children have been moved out of it.
                _items.Remove(groupItem);
                // SetGroupItem works on the new selection, so the released children may move
                // straight into an enclosing group.
                SetGroupItem();
            }
            finally
            {
                EndCommand("グループ解除");
                SetEventFlag(true);
                EndInit();
            }
        }
        #endregion

        #region アイテム編集
        //--------------------------------------------------
        /// <summary>
        /// アイテムを編集モードにする
        /// </summary>
        /// <param name="item">アイテム</param>
        //--------------------------------------------------
        private void StartItemEdit(DrawItemBase item)
        {
            // Enters the item's custom edit mode, which requires CanCustomEdit and IEditable;
            // otherwise the call does nothing. The item becomes the only selection and _editItem,
            // and EditEnd is subscribed so the item can finish editing itself.
            if (item.CanCustomEdit && item is IEditable)
            {
                try
                {
                    BeginInit();

                    _selectedItems.Clear();
                    _selectedItems.Add(item);

                    _editItem = item;

                    // The repaint bounds are taken before IsEditing is set and DoEditStart runs,
                    // so the area of the pre-edit drawing is refreshed.
                    RectangleF drawBounds = _editItem.GetRefleshBounds(true, _screenBuffer.CoordConv);
                    item.IsEditing = true;
                    _editItem.DoEditStart(_screenBuffer.CoordConv);
                    _editItem.EditEnd += new ItemEditEnd_EventHandler(item_EditEnd);
                    SetControlMode(ControlMode.ItemEdit);

                    _screenBuffer.UpdateDrawItemImage(drawBounds);
                }
                finally
                {
                    EndInit();
                }
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// アイテムの編集モードを解除する
        /// </summary>
        //--------------------------------------------------
        public void EndItemEdit()
        {
            // Commits and leaves custom edit mode. The repaint area is the union of the bounds
            // before and after DoEditReflect, so both the old and the new shape are redrawn, and
            // the change is recorded as one history entry.
            if (_editItem != null)
            {
                try
                {
                    RectangleF drawBounds = _editItem.GetRefleshBounds(true, _screenBuffer.CoordConv);
                    BeginInit();
                    BeginCommand();
                    SetEventFlag(false);

                    // Removing a newly created delegate for the same handler and target detaches
                    // the subscription made in StartItemEdit.
                    _editItem.EditEnd -= new ItemEditEnd_EventHandler(item_EditEnd);
                    _editItem.DoEditReflect(_screenBuffer.CoordConv);
                    _editItem.IsEditing = false;
                    drawBounds = CoordUtil.Union(drawBounds, _editItem.GetRefleshBounds(
                        true, _screenBuffer.CoordConv));
                    // _editItem is cleared before the repaint, so later calls see no edit in
                    // progress.
                    _editItem = null;

                    _screenBuffer.UpdateDrawItemImage(drawBounds);
                }
                finally
                {
                    EndCommand("アイテム変更");
                    SetEventFlag(true);
                    EndInit();
                }
            }
        }
        #endregion

        #region テキストエディタ関連処理
        //--------------------------------------------------
        /// <summary>
        /// テキスト編集ボックスのフォーカスが消えたときの処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントパラメータ</param>
        //--------------------------------------------------
        private void textEditBox_Leave(object sender, System.EventArgs e)
        {
            // Losing focus commits the text (cancel is false) and returns the view to the default
            // mode; it has no effect outside text-edit mode.
            if (_controlMode == ControlMode.TextEdit)
            {
                EndTextEdit(false);
                SetControlMode(ControlMode.Default);
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// テキストエディタのRectText変更時の処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントパラメータ</param>
        //--------------------------------------------------
        private void textEditBox_TextEditorDrawRectChanged(object sender, TextEditorDrawRectChangedEventArgs e)
        {
            // The editor's refresh bounds, grown by 1 pixel on each side, are converted from
            // screen to scale coordinates and repainted. The background colour is then chosen
            // again for the editor's new rectangle.
            _screenBuffer.UpdateScreenImage(_screenBuffer.CoordConv.
                ConvScreenToScaleRect(CoordUtil.Inflate(e.RefleshBounds, 1, 1, 1, 1)));
            SetTextEditorBackColor(e.DrawRect);
        }

        //--------------------------------------------------
        /// <summary>
        /// テキスト編集を開始する
        /// </summary>
        //--------------------------------------------------
        public void StartTextEdit(DrawItemBase item)
        {
            // Opens the in-place text editor over a text item, which requires CanTextEdit and
            // ITextItem. The editor is placed over the item's text area, scaled to the zoom and
            // filled with the item's text, and the text rectangle is kept in _textEditItemRect.
            if (item.CanTextEdit && item is ITextItem)
            {
                _selectedItems.Clear();
                _selectedItems.Add(item);

                _textEditItem = item;
                ITextItem textEditItem = (ITextItem)item;

                // The control mode is switched before IsTextEditing is set, so textEditBox_Leave
                // recognises the session as text editing.
                SetControlMode(ControlMode.TextEdit);

                item.IsTextEditing = true;
                item.Reflesh();

                RectangleF absRect = item.ConvLocalToAbsoluteRect(item.ItemRect);
                // The text area is the item's absolute rectangle reduced by the text padding.
                RectangleF textRect = CoordUtil.Dwindle(absRect, textEditItem.TextDataSet.Padding);

                // For a rotated item only the centre of the text area is rotated about the spin
                // point; the editor rectangle keeps its unrotated size and stays axis-aligned.
                if (item.Angle != 0)
                {
                    PointF rpnt = item.ConvRelativeToAbsolutePoint(item.SpinPoint);
                    PointF pnt = new PointF((textRect.X + (textRect.Width / 2)), textRect.Y + (textRect.Height / 2));
                    PointF cpnt = CoordUtil.SpinPoint(rpnt, pnt, item.Angle);
                    textRect.X = cpnt.X - (textRect.Width / 2);
                    textRect.Y = cpnt.Y - (textRect.Height / 2);
                }

                RectangleF screenRect = _screenBuffer.CoordConv.
                    ConvScaleToScreenRect(textRect);

                // The font size is multiplied by Zoom so the editor text matches the drawn text; a
                // size of 10 at zoom 1.5 becomes 15.
                System.Drawing.Font stdFont =
                    new System.Drawing.Font(textEditItem.TextDataSet.Font.Name,
                        textEditItem.TextDataSet.Font.Size * this.Zoom,
                            textEditItem.TextDataSet.Font.Style, textEditItem.TextDataSet.Font.Unit,
                                textEditItem.TextDataSet.Font.GdiCharSet);
                this.textEditor.TextFont = stdFont;
                this.textEditor.TextAlign = textEditItem.TextDataSet.Alignment;
                this.textEditor.TextColor = textEditItem.TextDataSet.FillDataSet.ForeColor;
                // The screen rectangle is cut to whole pixels for the editor.
                this.textEditor.DrawRect = new Rectangle((int)screenRect.X, (int)screenRect.Y,
                    (int)screenRect.Width, (int)screenRect.Height);
                SetTextEditorBackColor(screenRect);
                this.textEditor.Text = textEditItem.Text;
                this.textEditor.SelectText(0, 0);
                this.textEditor.Enabled = true;
                this.textEditor.Visible = true;
                // The flag is reset so EndTextEdit can tell whether the user resized the editor
                // rectangle.
                this.textEditor.IsDrawRectChenged = false;
                this.textEditor.Focus();

                // The padding is added back around the editor text area, giving the rectangle the
                // edit covers.
                _textEditItemRect = CoordUtil.Inflate(textRect, textEditItem.TextDataSet.Padding);
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// テキスト編集を終了する
        /// </summary>
        /// <param name="cancel">キャンセルする（true）</param>
        //--------------------------------------------------
        public void EndTextEdit(bool cancel)
        {
            // Ends text editing. With cancel false it writes the editor text back and, if the
            // editor rectangle was resized, turns the new rectangle into new padding; with cancel
            // true the item keeps its text and padding. _textEditItem is cleared in both cases.
            if (_textEditItem != null)
            {
                // The editing flag is cleared before anything else, so the item draws normally
                // when Reflesh runs below.
                _textEditItem.IsTextEditing = false;
                try
                {
                    BeginInit();

                    if (!cancel)
                    {
                        SetEventFlag(false);
                        ITextItem textEditItem = (ITextItem)_textEditItem;
                        textEditItem.Text = this.textEditor.Text;
                        if (this.textEditor.IsDrawRectChenged)
                        {
                            // The editor rectangle is converted from screen to scale coordinates.
                            RectangleF drawRect = _screenBuffer.CoordConv.
                                ConvScreenToScaleRect(this.textEditor.DrawRect);
                            if (_textEditItem.Angle != 0)
                            {
                                PointF rpnt = _textEditItem.ConvRelativeToAbsolutePoint(_textEditItem.SpinPoint);
                                PointF pnt = new PointF((drawRect.X + (drawRect.Width / 2)), drawRect.Y + (drawRect.Height / 2));
                                // The centre is rotated by the negative angle, reversing the
                                // rotation StartTextEdit applied.
                                PointF cpnt = CoordUtil.SpinPoint(rpnt, pnt, (-_textEditItem.Angle));
                                drawRect.X = cpnt.X - (drawRect.Width / 2);
                                drawRect.Y = cpnt.Y - (drawRect.Height / 2);
                            }
                            // The item rectangle is made absolute through its corner points so it
                            // can be compared with the editor rectangle.
                            RectangleF rct = CoordUtil.ConvPointsToRect(
                                _textEditItem.ConvRelativeToAbsolutePoints(
                                    CoordUtil.ConvRectToPoints(_textEditItem.ItemRect)));
                            // Each padding side is the distance between the item edge and the
                            // editor edge. With an item left edge of 100 and an editor left edge
                            // of 110, the left padding is 10; right and bottom are measured inward
                            // from the item's far edges.
                            textEditItem.TextDataSet.Padding =
                                new MarginsF(
                                    (drawRect.Left - rct.Left), (drawRect.Top - rct.Top),
                                        (rct.Right - drawRect.Right), (rct.Bottom - drawRect.Bottom));
                        }
                    }
                    this.textEditor.Visible = false;
                    this.textEditor.Enabled = false;
                    _textEditItem.Reflesh();
                }
                finally
                {
                    SetEventFlag(true);
                    EndInit();
                }
            }

            _textEditItem = null;
        }

        //--------------------------------------------------
        /// <summary>
        /// テキストボックスの背景色を変更する
        /// </summary>
        /// <param name="drawRect">描画領域</param>
        //--------------------------------------------------
        private void SetTextEditorBackColor(RectangleF drawRect)
        {
            // Gives the editor the fill colour of the shape under the centre of the given
            // rectangle, so the text is edited on the shape's colour. Only rectangle, ellipse,
            // polygon, round and triangle items are read; anything else, or no item, gives white.
            IDrawItem edgeValue = FindItem(new PointF(drawRect.X + (drawRect.Width / 2),
                                            drawRect.Y + (drawRect.Height / 2)));
            Color color = Color.White;
            if (edgeValue != null)
            {
                if (edgeValue is RectItem)
                {
                    color = ((RectItem)edgeValue).DrawDataSet.FillDataSet.ForeColor;
                }
                else if (edgeValue is EllipseItem)
                {
                    color = ((EllipseItem)edgeValue).DrawDataSet.FillDataSet.ForeColor;
                }
                else if (edgeValue is PolygonItem)
                {
                    color = ((PolygonItem)edgeValue).DrawDataSet.FillDataSet.ForeColor;
                }
                else if (edgeValue is RoundItem)
                {
                    color = ((RoundItem)edgeValue).DrawDataSet.FillDataSet.ForeColor;
                }
                else if (edgeValue is TrianguleItem)
                {
                    color = ((TrianguleItem)edgeValue).DrawDataSet.FillDataSet.ForeColor;
                }
            }

            this.textEditor.TextBackColor = color;
        }
        #endregion

        #region パネル操作イベント用メソッド
        //--------------------------------------------------
        /// <summary>
        /// パネルリサイズ時のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントパラメータ</param>
        //--------------------------------------------------
        private void panel_Resize(object sender, PanelResizeEventArgs e)
        {
            // The screen buffer takes the new panel size before the rulers are recalculated.
            _screenBuffer.PanelSize = e.PanelSize;
            SetRuler();
        }

        //--------------------------------------------------
        /// <summary>
        /// パネル再描画時のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントパラメータ</param>
        //--------------------------------------------------
        private void panel_Reflesh(object sender, PanelRefleshEventArgs e)
        {
            // The panel image is rebuilt first; then scroll range and ruler settings are set
            // again.
            _screenBuffer.UpdatePanelItemImage();
            SetScroll();
            SetRulerProperty();
        }

        //--------------------------------------------------
        /// <summary>
        /// パネル変更時のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントパラメータ</param>
        //--------------------------------------------------
        private void panel_PropertyChanged(object sender, PanelPropertyChangedEventArgs e)
        {
            // Every panel property change marks the document as changed and is recorded for undo
            // with its old and new values.
            _isChanged = true;
            AddChangePropertyCommand(e.PropertyName, e.NewValue, e.OldValue);
            AddCommandHistory("パネルプロパティ変更", false);

            // Only a GridBase change needs the rulers rebuilt.
            if (e.PropertyName == "GridBase")
            {
                SetRuler();
            }

            // The PanelChanged event is raised only while events are enabled; the flag bit below
            // is set either way so the change is not lost.
            if (_sendEventFlag)
            {
                OnPanelChanged(this, new PanelChangedEventArgs(_panel, DrawItemAction.Unknown));
            }
            _eventFlag |= JsDrawView.EVENT_PANEL_CHANGED;
        }
        #endregion

        #region 描画アイテム操作イベント用メソッド
        //--------------------------------------------------
        /// <summary>
        /// 描画アイテム挿入時のイベント処理（描画更新したり挿入フラグをけつ）
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">イベントパラメータ</param>
        //--------------------------------------------------
        private void items_ItemInsert(object sender, ItemInsertEventArgs e)
        {
            // Runs for every item added to _items, both new inserts and reorders.
            IDrawItem item = e.Item;
            // IDs are assigned only to new inserts, not to reorders or undo/redo, so restored
            // items keep their IDs; with a counter of 5 the item gets ID 5 and the counter becomes
            // 6.
            if (!e.ChangeOrderFlag && !_unDoingFlag && !_reDoingFlag) { item.ItemID = _itemIDCounter++; }
            // The view subscribes to the item's requests (repaint, selection, coordinate
            // converter, frame style, index, group lookup) and property changes.
            item.RefleshRequest += new ItemRefleshRequest_EventHandler(item_RefleshRequest);
            item.SelectConfirmRequest += new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);
            item.GetCoordConverterRequest += new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);
            item.GetFrameDrawDataSetRequest += new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);
            item.GetItemIndexRequest += new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
            item.FindGroupItemRequest += new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);
            item.PropertyChanged += new ItemPropertyChanged_EventHandler(item_PropertyChanged);

            // The repaint bounds depend on whether the item is selected.
            RectangleF rbnds = e.Item.GetRefleshBounds(_selectedItems.Contains(e.Item), _screenBuffer.CoordConv);
            _screenBuffer.UpdateDrawItemImage(rbnds);

            // Reorders, such as grouping and ungrouping, leave out the changed flag, undo command
            // and insert event here; only new inserts record them.
            if (!e.ChangeOrderFlag)
            {
                _isChanged = true;
                AddInsertCommand(e.ItemIndex, item);
                AddCommandHistory("アイテム追加", false);

                if (_sendEventFlag)
                {
                    OnDrawItemInsert(this, new DrawItemInsertEventArgs(new IDrawItem[] { e.Item }, DrawItemAction.Unknown));
                }
                else
                {
                    // While events are held back, the item is queued once in
                    // _drawItemInsertEventItems so a later batch event can report it.
                    if (!_drawItemInsertEventItems.Contains(e.Item))
                    {
                        _drawItemInsertEventItems.Add(e.Item);
                    }
                }
                _eventFlag |= 2;
            }
        }
        #endregion
    }
}
