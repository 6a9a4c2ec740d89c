/*
 * Turns the panel's raw input, painting, placement and adjuster calls into this item's own event
 * arguments and passes each to the matching protected On method, so a subclass override or a
 * public subscriber sees one uniform set of events. The mouse and key entry points only repackage
 * their inputs, apart from the end-of-edit shortcut on key-down. DoPaint and DoPaintAdjuster save
 * the Graphics transform (DoPaint also the clip), stack the ancestor offsets and this item's
 * rotation, raise the event, and restore the saved state in a finally block. The adjuster entry
 * points form a drag cycle: DoStartAdjusterMove snapshots the item, DoMoveAdjuster and
 * DoPlaceAdjuster rebuild the rectangle and angle from that snapshot on every call, and
 * DoCommitAdjusterMove, DoCancelAdjusterMove or a loss of selection ends it.
 */
using System;
using System.Drawing;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
    public abstract partial class DrawItemBase 
    {
        #region 継承先向けイベント発生メソッド

        #region イベント発生メソッド / 編集

        #region マウスハンドラ
        /// <summary>
        /// アイテムの形状に関するマウス移動
        /// </summary>
        /// <param name="e">アイテムの情報情報、既存動作の中断フラグ、マウスボタン、マウスがダブルクリックされた回数、マウスの x 座標、
        /// マウスの y 座標、マウスホイールの回転数</param>
        internal virtual void DoEditMouseMove(
            System.Windows.Forms.MouseEventArgs e,
            JsDrawControl.Panel.IDrawPanel panel,
            JsDrawControl.ShortCut.ShortCutManager shortCut,
            JsDrawControl.Util.CoordConverter coordConv,
            bool mouseDown,
            DateTime mouseDownTime)
        {
            // Button, clicks, position and wheel delta are copied out of the WinForms arguments
            // field by field. The panel, shortcut state, coordinate converter and the panel's
            // mouse-down flag and press time are added, because the WinForms arguments do not
            // carry them.
            ItemEditMouseEventArgs ev = new ItemEditMouseEventArgs(
                e.Button, e.Clicks, e.X, e.Y, e.Delta,
                panel, shortCut, coordConv, mouseDown, mouseDownTime);
            // Going through the virtual raiser rather than the event lets a subclass override run
            // its own handling before the public EditMouseMove subscribers, or replace them
            // entirely.
            this.OnEditMouseMove(ev);
        }

        /// <summary>
        /// アイテムの形状に関するマウスダウン
        /// </summary>
        /// <param name="e">アイテムの情報情報、既存動作の中断フラグ、マウスボタン、マウスがダブルクリックされた回数、マウスの x 座標、
        /// マウスの y 座標、マウスホイールの回転数</param>
        internal virtual void DoEditMouseDown(
            System.Windows.Forms.MouseEventArgs e,
            JsDrawControl.Panel.IDrawPanel panel,
            JsDrawControl.ShortCut.ShortCutManager shortCut,
            JsDrawControl.Util.CoordConverter coordConv,
            bool mouseDown,
            DateTime mouseDownTime)
        {
            // The same repackaging as the move handler; only the raiser differs, so subscribers to
            // each mouse event receive identically shaped arguments.
            ItemEditMouseEventArgs ev = new ItemEditMouseEventArgs(
                e.Button, e.Clicks, e.X, e.Y, e.Delta,
                panel, shortCut, coordConv, mouseDown, mouseDownTime);
            this.OnEditMouseDown(ev);
        }

        /// <summary>
        /// アイテムの形状に関するマウスアップ
        /// </summary>
        /// <param name="e">アイテムの情報情報、既存動作の中断フラグ、マウスボタン、マウスがダブルクリックされた回数、マウスの x 座標、
        /// マウスの y 座標、マウスホイールの回転数</param>
        internal virtual void DoEditMouseUp(
            System.Windows.Forms.MouseEventArgs e,
            JsDrawControl.Panel.IDrawPanel panel,
            JsDrawControl.ShortCut.ShortCutManager shortCut,
            JsDrawControl.Util.CoordConverter coordConv,
            bool mouseDown,
            DateTime mouseDownTime)
        {
            ItemEditMouseEventArgs ev = new ItemEditMouseEventArgs(
                e.Button, e.Clicks, e.X, e.Y, e.Delta,
                panel, shortCut, coordConv, mouseDown, mouseDownTime);
            this.OnEditMouseUp(ev);
        }

        /// <summary>
        /// アイテムの形状に関するマウスダブルクリック
        /// </summary>
        /// <param name="e">アイテムの情報情報、既存動作の中断フラグ、マウスボタン、マウスがダブルクリックされた回数、マウスの x 座標、
        /// マウスの y 座標、マウスホイールの回転数</param>
        internal virtual void DoEditMouseDoubleClick(
            System.Windows.Forms.MouseEventArgs e,
            JsDrawControl.Panel.IDrawPanel panel,
            JsDrawControl.ShortCut.ShortCutManager shortCut,
            JsDrawControl.Util.CoordConverter coordConv,
            bool mouseDown,
            DateTime mouseDownTime)
        {
            // A double click arrives through its own entry point with the click count copied as
            // WinForms reported it. A handler that needs to tell it apart from a single press can
            // read Clicks.
            ItemEditMouseEventArgs ev = new ItemEditMouseEventArgs(
                e.Button, e.Clicks, e.X, e.Y, e.Delta,
                panel, shortCut, coordConv, mouseDown, mouseDownTime);
            this.OnEditMouseDoubleClick(ev);
        }

        /// <summary>
        /// アイテムの形状に関するマウスホイール
        /// </summary>
        /// <param name="e">アイテムの情報情報、既存動作の中断フラグ、マウスボタン、マウスがダブルクリックされた回数、マウスの x 座標、
        /// マウスの y 座標、マウスホイールの回転数</param>
        internal virtual void DoEditMouseWheel(
            System.Windows.Forms.MouseEventArgs e,
            JsDrawControl.Panel.IDrawPanel panel,
            JsDrawControl.ShortCut.ShortCutManager shortCut,
            JsDrawControl.Util.CoordConverter coordConv,
            bool mouseDown,
            DateTime mouseDownTime)
        {
            // The wheel delta is passed on exactly as WinForms reported it, with no scaling or
            // sign change, so a handler must interpret its step size itself.
            ItemEditMouseEventArgs ev = new ItemEditMouseEventArgs(
                e.Button, e.Clicks, e.X, e.Y, e.Delta,
                panel, shortCut, coordConv, mouseDown, mouseDownTime);
            this.OnEditMouseWheel(ev);
        }
        #endregion マウスハンドラ
        #region キーハンドラ

        /// <summary>
        /// アイテムの形状に関するキーダウン
        /// </summary>
        /// <param name="e">アイテムの情報、既存動作の中断フラグ、終了フラグ、押されたキー</param>
        internal virtual void DoEditKeyDown(
            System.Windows.Forms.KeyEventArgs e,
            JsDrawControl.Panel.IDrawPanel panel,
            JsDrawControl.ShortCut.ShortCutManager shortCut,
            JsDrawControl.Util.CoordConverter coordConv)
        {
            // The decision comes from the shortcut manager's current key state, not from
            // e.KeyData. When the end-edit shortcut matches, the key is consumed as an end
            // request: EditEnd is raised and EditKeyDown is not, so key-down subscribers never see
            // that key.
            if (shortCut.ContainsCurKey(ShortCutCommand.EditEnd))
            {
                // The end event carries only the coordinate converter; any state the item needs to
                // finish its custom edit must already be held by the item itself.
                this.OnEditEnd(new ItemEditEndEventArgs(coordConv));
            }
            else
            {
                ItemKeyEventArgs ev = new ItemKeyEventArgs(e.KeyData, panel, shortCut, coordConv);
                this.OnEditKeyDown(ev);
            }
        }

        /// <summary>
        /// アイテムの形状に関するキーアップ
        /// </summary>
        /// <param name="e">アイテムの情報、既存動作の中断フラグ、終了フラグ、押されたキー</param>
        internal virtual void DoEditKeyUp(
            System.Windows.Forms.KeyEventArgs e,
            JsDrawControl.Panel.IDrawPanel panel, 
            JsDrawControl.ShortCut.ShortCutManager shortCut,
            JsDrawControl.Util.CoordConverter coordConv)
        {
            // Key-up has no end-edit check, so releasing the end-edit key still reaches EditKeyUp
            // subscribers even though its key-down was turned into EditEnd.
            ItemKeyEventArgs ev = new ItemKeyEventArgs(e.KeyData, panel, shortCut, coordConv);
            this.OnEditKeyUp(ev);
        }
        #endregion キーハンドラ
        /// <summary>
        /// アイテムの形状に関するカスタム編集開始時のイベント
        /// </summary>
        /// <param name="coordConv">座標変換クラス</param>
        internal virtual void DoEditStart(
            JsDrawControl.Util.CoordConverter coordConv)
        {
            // Only the coordinate converter is passed; the panel, shortcut state and mouse
            // position are not part of the start event.
            ItemEditStartEventArgs ev = new ItemEditStartEventArgs(coordConv);
            this.OnEditStart(ev);
        }

        /// <summary>
        /// アイテムの形状に関する編集反映中の描画
        /// </summary>
        /// <param name="coordConv">座標変換クラス</param>
        internal virtual void DoEditReflect(
            JsDrawControl.Util.CoordConverter coordConv)
        {
            // Raised while an edit is being applied; like the start event it carries only the
            // converter, so handlers work from the item's own fields.
            ItemEditReflectEventArgs ev = new ItemEditReflectEventArgs(coordConv);
            this.OnEditReflect(ev);
        }

        #endregion イベント発生メソッド / 編集
        #region イベント発生メソッド / 描画

        /// <summary>
        /// アイテムの本体に関する描画
        /// </summary>
        /// <param name="screenGraphics">描画コンテキスト情報</param>
        /// <param name="coordConv">座標変換情報を格納した構造体</param>
        /// <param name="scaleDrawBounds">編集領域</param>
        /// <param name="itemDrawBounds">アイテムの回転描画領域</param>
        internal virtual void DoPaint(Graphics screenGraphics, Util.CoordConverter coordConv,
            RectangleF scaleDrawBounds, RectangleF itemDrawBounds)
        {
            // Both the clip region and the transform are captured before anything is changed, so
            // the finally block can hand the shared Graphics back to the caller exactly as it
            // arrived, even if a paint handler throws.
            Region orgRegion = screenGraphics.Clip;
            System.Drawing.Drawing2D.Matrix saveOrgMatrix = screenGraphics.Transform;

            try
            {
                // Intersect keeps any clip the caller already set and narrows it further to
                // itemDrawBounds. This clip is set before any transform is added, so it is in the
                // caller's untransformed coordinates.
                screenGraphics.SetClip(itemDrawBounds, System.Drawing.Drawing2D.CombineMode.Intersect);
                // Stacks every ancestor group's offset and rotation onto the transform, outermost
                // first, so from here on drawing uses coordinates relative to the direct parent.
                this.SetPaintGraphicsOffset(screenGraphics, coordConv);

                // An Inside-style group clips its members to the group's own area. The clip is
                // skipped while this item is being dragged by an adjuster, so during a drag the
                // item can be drawn past the group's edge.
                if (_parent != null && _parent.GroupItemDrawStyle == ItemDrawStyle.Inside && !_adjusterMoveFlag)
                {
                    // The parent rectangle starts at 0,0 because the transform already sits at the
                    // parent's origin after the offsets above; only the parent's width and height
                    // are needed, converted to item scale.
                    RectangleF parentRect = coordConv.ConvScaleToItemRect(
                        new RectangleF(0, 0, _parent.ItemRect.Width, _parent.ItemRect.Height));
                    screenGraphics.SetClip(parentRect, System.Drawing.Drawing2D.CombineMode.Intersect);
                }
                // Rotation is added after both clips are set, so neither clip turns with the item.
                // Turning about the spin point is done by translate, rotate, translate back; for
                // example with spin point (50,20) and 180 degrees, a point drawn at (60,20) lands
                // at (40,20).
                if (_angle != 0f)
                {//アイテムの回転処理（自分の処理）
                    PointF spin = coordConv.ConvScaleToItemPoint(_spinPoint);
                    screenGraphics.TranslateTransform(spin.X, spin.Y);
                    screenGraphics.RotateTransform(_angle);
                    screenGraphics.TranslateTransform(-spin.X, -spin.Y);
                }

                // The event receives the Graphics with the offsets and rotation already applied,
                // so paint handlers draw in the item's unrotated coordinates.
                ItemPaintEventArgs e = new ItemPaintEventArgs(screenGraphics, coordConv,
                    scaleDrawBounds, itemDrawBounds);
                // Any transform or clip change a handler leaves behind is discarded by the finally
                // block below.
                OnPaint(e);
            }
            finally
            {
                // The saved objects are assigned back rather than reset, which also removes the
                // parent-rect clip and the rotation in one step.
                screenGraphics.Transform = saveOrgMatrix;
                screenGraphics.Clip = orgRegion;
            }
        }

        /// <summary>
        /// アイテムのアジャスターに関する描画
        /// </summary>
        /// <param name="itemGraphics">描画コンテキスト情報</param>
        /// <param name="coordConv">座標変換情報を格納した構造体</param>
        /// <param name="scaleDrawBounds">編集領域</param>
        /// <param name="itemDrawBounds">アイテムの回転描画領域</param>
        internal virtual void DoPaintAdjuster(Graphics itemGraphics, Util.CoordConverter coordConv,
            RectangleF scaleDrawBounds, RectangleF itemDrawBounds)
        {
            // Dispose sets the adjuster list to null, so painting adjusters on a disposed item
            // does nothing.
            if (_adjusterList != null)
            {
                // Only the transform is saved here; unlike DoPaint this method sets no clip, so
                // the adjuster handles are not clipped to the item or its group.
                System.Drawing.Drawing2D.Matrix orgMatrix = itemGraphics.Transform;

                try
                {
                    // The same ancestor offsets and own rotation as DoPaint are applied, so the
                    // handles turn together with the item's body.
                    this.SetPaintGraphicsOffset(itemGraphics, coordConv);

                    if (_angle != 0f)
                    {//アイテムの回転処理（自分の処理）
                        PointF spin = coordConv.ConvScaleToItemPoint(_spinPoint);
                        itemGraphics.TranslateTransform(spin.X, spin.Y);
                        itemGraphics.RotateTransform(_angle);
                        itemGraphics.TranslateTransform(-spin.X, -spin.Y);
                    }

                    // OnPaintAdjuster draws each enabled built-in adjuster with this transformed
                    // Graphics before raising PaintAdjuster.
                    ItemPaintAdjusterEventArgs e = new ItemPaintAdjusterEventArgs(itemGraphics, coordConv,
                        scaleDrawBounds, itemDrawBounds);
                    OnPaintAdjuster(e);
                }
                finally
                {
                    // Restored even if an adjuster's DoPaint throws, so a failing handle does not
                    // leave the caller's Graphics rotated.
                    itemGraphics.Transform = orgMatrix;
                }
            }
        }

        /// <summary>
        /// アジャスターによる移動枠の描画
        /// </summary>
        /// <param name="targetAdjuster">描画するアジャスター</param>
        /// <param name="screenGraphics">描画コンテキスト情報</param>
        /// <param name="coordConv">座標変換情報を格納した構造体</param>
        /// <param name="frameDrawDataSet">枠のデザイン</param>
        /// <param name="selectedItemRect">選択アイテムの矩形情報</param>
        /// <param name="mouseDownPoint">マウスの押下前座標</param> 
        /// <param name="mouseLocation">マウスの座標</param>
        /// <param name="shortCut">ショートカットキー情報</param>
        internal virtual RectangleF DoPaintAdjusterFrame(Adjuster.AdjusterBase targetAdjuster,
            Graphics screenGraphics, Util.CoordConverter coordConv,
            DataSet.DrawDataSet frameDrawDataSet, RectangleF selectedItemRect,
            PointF mouseDownPoint, PointF mouseLocation, ShortCut.ShortCutManager shortCut)
        {
            // With no adjuster there is nothing to draw, and RectangleF.Empty is returned without
            // touching the Graphics.
            if (targetAdjuster == null) { return RectangleF.Empty; }
            // The adjuster's DoPaintFrame may change the transform; the saved matrix is put back
            // in the finally block, including when DoPaintFrame throws.
            System.Drawing.Drawing2D.Matrix orgMatrix = screenGraphics.Transform;
            RectangleF frameRect = RectangleF.Empty;

            try
            {
                // The rectangle returned to the caller is whatever the adjuster reports for the
                // frame it drew; this method adds nothing to it.
                frameRect = targetAdjuster.DoPaintFrame(screenGraphics,
                    coordConv, frameDrawDataSet, selectedItemRect,
                    mouseDownPoint, mouseLocation, shortCut);
            }
            finally
            {
                screenGraphics.Transform = orgMatrix;
            }
            return frameRect;
        }

        /// <summary>
        /// 配置枠の描画時に行います。
        /// </summary>
        /// <param name="screenGraphics">描画コンテキスト情報</param>
        /// <param name="coordConv">座標変換情報を格納した構造体</param>
        /// <param name="frameDrawDataSet">枠のデザイン</param>
        /// <param name="placeData">配置データ、現在の回転中心点、始点、現在地点、移動距離</param>
        /// <param name="scaleDrawBounds">編集領域</param>
        internal virtual RectangleF DoPaintPlaceFrame(Graphics screenGraphics, Util.CoordConverter coordConv,
            DataSet.DrawDataSet frameDrawDataSet, IO.DataBox placeData, RectangleF scaleDrawBounds)
        {
            // The panel's frame style and placement data are passed through unchanged, so a
            // PaintPlaceFrame handler draws the placement outline itself.
            ItemPaintPlaceFrameEventArgs ev = new ItemPaintPlaceFrameEventArgs(screenGraphics, coordConv, frameDrawDataSet, placeData, scaleDrawBounds);
            this.OnPaintPlaceFrame(ev);
            // The bounds are read back from the event arguments after OnPaintPlaceFrame, so the
            // caller gets them as they stand once every handler has run.
            return ev.ScaleDrawBounds;
        }

        #endregion イベント発生メソッド / 描画
        #region イベント発生メソッド / 配置

        /// <summary>
        /// アイテムを配置する時に使われるメソッドです。
        /// </summary>
        /// <param name="data">指定の座標とサイズ情報を格納したクラス</param>
        /// <param name="coordConv">座標変換クラス</param>
        internal virtual Boolean DoPlace(IO.DataBox data, Util.CoordConverter coordConv)
        {
            // The third argument is the cancel flag and starts false. Any Place handler that sets
            // Cancel makes this method return false, which is how a subscriber rejects the
            // placement data.
            ItemPlaceEvetArgs e =　new ItemPlaceEvetArgs(data, coordConv, false);
            this.OnPlace(e);

            return !(e.Cancel);
        }

        /// <summary>
        /// アジャスターによる移動中に使われるメソッドです。
        /// </summary>
        /// <param name="panel">処理を行っているパネル</param>
        /// <param name="coordConv">座標変換クラス</param>
        /// <param name="shortCut">ショートカットキー情報</param>
        /// <param name="moveInfo">移動情報</param>
        /// <param name="syncGroupItem">移動に関係するグループ内アイテム</param>
        /// <remarks>保存した値を変更してはならない</remarks>
        internal virtual void DoMoveAdjuster(Panel.IDrawPanel panel, 
            Util.CoordConverter coordConv, ShortCut.ShortCutManager shortCut, AdjusterMoveInfo moveInfo, IGroupItem syncGroupItem)
        {
            RectangleF newItemRect = _itemRect;
            // The angle is always the saved start angle plus the drag's total angle, not the
            // current angle plus a step, so repeated move calls do not accumulate. The sum passes
            // through CoordUtil.OptimizationAngle, the same step the Angle setter applies.
            float newAngle = CoordUtil.OptimizationAngle(_saveAngle + moveInfo.MoveAngle);

            // Without a group to follow, the new rectangle comes only from this item's own saved
            // rectangle, saved adjuster and the drag.
            if (syncGroupItem == null)
            {// 同期するグループアイテムが無い場合
                newItemRect = this.GetAppliedAdjusterItemRect(this, panel, coordConv, shortCut, moveInfo);
            }
            else
            {// 移動したアイテムのグループ内にある場合.移動したアイテムをグループアイテムに合わせる
                // Inside a moving group, the group's new rectangle is computed first from the
                // group's saved state; SyncroGroupItem then scales this item's saved rectangle by
                // how much the group grew or shrank.
                newItemRect = this.GetAppliedAdjusterItemRect(syncGroupItem, panel, coordConv, shortCut, moveInfo);
                newItemRect = this.SyncroGroupItem(syncGroupItem, newItemRect);
            }

            // The arguments carry the saved adjuster copy and the saved spin point from drag
            // start, not the live ones, so handlers see the same reference values on every step.
            ItemMoveAdjusterEventArgs moveAdjust = new ItemMoveAdjusterEventArgs(coordConv, 
                _saveMoveAdjuster, newItemRect, newAngle, _saveSpinPoint,
                moveInfo.MoveStartPoint, moveInfo.MoveEndPoint, moveInfo.MoveLength, syncGroupItem);
            
            // MoveAdjuster subscribers are told first. OnPlaceAdjuster then writes the new
            // rectangle or angle into the item through the property setters, so each mouse move
            // already updates the item's geometry and raises PropertyChanged marked as adjuster
            // moving.
            OnMoveAdjuster(moveAdjust);
            OnPlaceAdjuster(new ItemPlaceAdjusterEventArgs(coordConv, _saveMoveAdjuster, newItemRect, newAngle, _saveSpinPoint,
                moveInfo.MoveStartPoint, moveInfo.MoveEndPoint, moveInfo.MoveLength, syncGroupItem));
        }

        /// <summary>
        /// アジャスターによる移動完了時に使われるメソッドです。
        /// </summary>
        /// <param name="panel">処理を行っているパネル</param>
        /// <param name="coordConv">座標変換クラス</param>
        /// <param name="shortCut">ショートカットキー情報</param>
        /// <param name="moveInfo">移動情報</param>
        /// <param name="syncGroupItem">移動に関係するグループ内アイテム</param>
        internal virtual void DoPlaceAdjuster(Panel.IDrawPanel panel,
            Util.CoordConverter coordConv, ShortCut.ShortCutManager shortCut, AdjusterMoveInfo moveInfo, IGroupItem syncGroupItem)
        {
            RectangleF newItemRect = _itemRect;
            // Computed the same way as during the move, from the saved angle plus the total drag
            // angle, so the final value matches the last move step for the same drag.
            float newAngle = CoordUtil.OptimizationAngle(_saveAngle + moveInfo.MoveAngle);

            if (syncGroupItem == null)
            {// 同期するグループアイテムが無い場合
                // The final rectangle is rebuilt from the saved state exactly as in
                // DoMoveAdjuster, so placing with the same move data yields the same geometry.
                newItemRect = this.GetAppliedAdjusterItemRect(this, panel, coordConv, shortCut, moveInfo);
            }
            else
            {// 移動したアイテムのグループ内にある場合.移動したアイテムをグループアイテムに合わせる
                newItemRect = this.GetAppliedAdjusterItemRect(syncGroupItem, panel, coordConv, shortCut, moveInfo);
                newItemRect = this.SyncroGroupItem(syncGroupItem, newItemRect);
            }


            ItemPlaceAdjusterEventArgs resetEventArgs = new ItemPlaceAdjusterEventArgs(coordConv, 
                _saveMoveAdjuster, newItemRect, newAngle, _saveSpinPoint,
                moveInfo.MoveStartPoint, moveInfo.MoveEndPoint, moveInfo.MoveLength, syncGroupItem);

            // Unlike the move step, no MoveAdjuster event is raised here; only PlaceAdjuster
            // subscribers see the final placement.
            OnPlaceAdjuster(resetEventArgs);
            // The setters inside OnPlaceAdjuster request repaints only when a value changed, so
            // this call repaints the item's current area once more after placement regardless.
            this.Reflesh();
        }

        /// <summary>
        /// アジャスターによる移動開始時に使われるメソッドです。
        /// </summary>
        /// <param name="adjuster">移動を行ったアジャスタークラス</param>
        /// <param name="selectedItemsRect">エリア選択時のアイテムの矩形</param>
        internal virtual void DoStartAdjusterMove(Adjuster.IAdjuster adjuster, RectangleF selectedItemsRect)
        {
            // A start with a different adjuster type than the saved one clears the moving flag, so
            // a fresh snapshot is taken. A repeated start with the same type while moving keeps
            // the first snapshot and returns below.
            if (this._saveMoveAdjuster != null)
            {
                if (adjuster.AdjusterType != this._saveMoveAdjuster.AdjusterType)
                {
                    this._adjusterMoveFlag = false;
                }
            }
            // Guard against a second BeginAdjusterMove during one drag; overwriting the snapshot
            // mid-drag would make every later step start from an already moved state.
            if (this._adjusterMoveFlag) { return; }
            this._adjusterMoveFlag = true;

            // The flag is set before the snapshot, so anything reading AdjusterMoveFlag during
            // BeginAdjusterMove already sees the drag as active.
            this.BeginAdjusterMove(adjuster, selectedItemsRect);
        }

        /// <summary>
        /// アジャスターによる移動確定時に使われるメソッドです。
        /// </summary>
        internal virtual void DoCommitAdjusterMove() { this.CommitAdjusterMove(); }

        /// <summary>
        /// アジャスターによる移動中断時に使われるメソッドです。
        /// </summary>
        internal virtual void DoCancelAdjusterMove()
        {
            // Rollback puts the saved rectangle and angle back through the setters, which each
            // request their own repaint when the value differs.
            this.RollbackAdjusterMove();
            // A final repaint of the restored area follows, covering a cancel where nothing had
            // changed and the setters requested nothing.
            this.Reflesh();
        }
        /// <summary>
        /// アイテムの選択状態に変化があったときに使われるメソッドです。
        /// </summary>
        /// <param name="selected">アイテムが選択状態かどうか</param>
        internal virtual void DoSelectedChanged(bool selected)
        {
            // Only losing selection in the middle of a drag matters. Becoming selected, or losing
            // selection while no drag is active, leaves the item untouched.
            if (!selected && this._adjusterMoveFlag)
            {//アジャスター移動中に選択が解除されたので操作を戻す
                this.RollbackAdjusterMove();
            }
            return;
        }

        /// <summary>
        /// アイテムの本体に関する編集枠描画イベント
        /// </summary>
        /// <param name="screenGraphics">描画情報（スクリーン）</param>
        /// <param name="coordConv">座標変換情報を格納した構造体</param>
        /// <param name="scaleDrawBounds">編集領域（スケール）</param>
        /// <param name="screenDrawBounds">編集領域（スクリーン）</param>
        internal virtual void DoEditPaint(Graphics screenGraphics, Util.CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF screenDrawBounds)
        {
            // Only the transform is saved; the edit frame is not clipped here.
            System.Drawing.Drawing2D.Matrix orgMatrix = screenGraphics.Transform;

            try
            {
                if (_angle != 0f)
                {//アイテムの回転処理（自分の処理）
                    // Unlike DoPaint, the spin point goes through ConvScaleToScreenPoint and no
                    // ancestor offset is stacked, so the edit frame is drawn in screen coordinates
                    // with this item's own rotation as the only change to the caller's transform.
                    PointF spin = coordConv.ConvScaleToScreenPoint(_spinPoint);
                    screenGraphics.TranslateTransform(spin.X, spin.Y);
                    screenGraphics.RotateTransform(_angle);
                    screenGraphics.TranslateTransform(-spin.X, -spin.Y);
                }

                // Handlers receive both the scale and the screen edit areas and draw on the
                // rotated Graphics.
                this.OnPaintEdit(new ItemPaintEditEventArgs(screenGraphics, coordConv, scaleDrawBounds, screenDrawBounds));
            }
            finally
            {
                // Restored in the finally block, so an EditPaint handler that throws does not
                // leave the rotation on the caller's Graphics.
                screenGraphics.Transform = orgMatrix;
            }
        }
        #endregion イベント発生メソッド / 配置
        #endregion 継承先向けイベント発生メソッド

    }
}
