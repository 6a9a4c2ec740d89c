/*
 * Resize handle set for an item: one adjuster manages eight handle points at the corners and edge
 * midpoints of a rectangle in the parent's relative space. SetAdjusterRect fills the points from
 * the item's rectangle. Contains hit-tests them in index order and records the hit as
 * SelectAdjusterIndex and AdjusterType. GetCursor turns that type into a direction arrow, and
 * SpinCursor rotates the arrow by the parent's total angle. OnPaint draws all eight handles, in
 * the locked style when the parent is locked, before raising the base Paint event. Until
 * SetAdjusterRect runs, every point is (0, 0).
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster.EventArgs;

namespace JsDrawControl.Item.Adjuster
{
    /// <summary>
    /// アイテムの調整点情報かつ調整点描画をサポートするクラスです。
    /// </summary>
    public class ResizeAdjuster : AdjusterBase
    {
        #region "定数定義"
        /// <summary>
        /// 調整点のインデックスを定義します
        /// </summary>
        protected enum AdjusterIndex : int
        {
            /// <summary>
            /// 左上
            /// </summary>
            LeftTop = 0,
            /// <summary>
            /// 左中
            /// </summary>
            LeftMid = 1,
            /// <summary>
            /// 左下
            /// </summary>
            LeftBtm = 2,
            /// <summary>
            /// 中上
            /// </summary>
            MiddleTop = 3,
            /// <summary>
            /// 中下
            /// </summary>
            MiddleBtm = 4,
            /// <summary>
            /// 右上
            /// </summary>
            RightTop = 5,
            /// <summary>
            /// 右中
            /// </summary>
            RightMid = 6,
            /// <summary>
            /// 右下
            /// </summary>
            RightBtm = 7,
        }
        #endregion

        #region "メンバ変数"
        /// <summary>
        /// 二次元上調整点の情報を保持しています（操作空間)
        /// </summary>
        protected int _selectAdjusterIndex;
        /// <summary>
        /// 二次元上調整点を保持しています（操作空間）
        /// </summary>
        protected PointF[] _adjusterPoints;
        #endregion

        /// <summary>
        /// コンストラクタ処理でメンバ変数を初期化します。
        /// </summary>
        public ResizeAdjuster()
        {
            // -1 means no handle is selected; AdjusterPoint then reads as PointF.Empty.
            _selectAdjusterIndex = -1;
            // The array has eight slots indexed by AdjusterIndex; SetAdjusterRect and Contains
            // rely on this order.
            _adjusterPoints = new PointF[8];
            // Recolours the style the base constructor created: the outline and the fill get alpha
            // 200, so the handles are slightly see-through.
            AdjusterDrawDataSet.LineDataSet.Color = System.Drawing.Color.FromArgb(200, 0, 0, 0);
            AdjusterDrawDataSet.FillDataSet.ForeColor = System.Drawing.Color.FromArgb(200, 255, 255, 255);
        }

        /// <summary>
        /// フィールド情報を指定して、新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="parent">操作対象のアイテム</param>
        /// <param name="name">識別子</param>
        public ResizeAdjuster(IDrawItem parent, string name)
            : this()
        {
            _parent = parent;
            _name = name;
        }

        #region "プロパティ"
        /// <summary>
        /// 調整点位置を取得、設定します。
        /// ※選択中の点が調整点位置となります
        /// </summary>
        public override PointF AdjusterPoint
        {
            get
            {
                // The current position is the selected handle's point. This holds only until the
                // next Contains call, which resets or changes the selection.
                if (_selectAdjusterIndex < 0)
                {
                    return PointF.Empty;
                }
                return _adjusterPoints[_selectAdjusterIndex];
            }
        }

        /// <summary>
        /// 二次元上調整点の情報を取得、設定します。
        /// </summary>
        public virtual int SelectAdjusterIndex
        {
            get
            {
                return _selectAdjusterIndex;
            }
            set
            {
                _selectAdjusterIndex = value;
            }
        }

        /// <summary>
        /// 二次元上調整点位置を取得、設定します。
        /// </summary>
        public virtual PointF[] AdjusterPoints
        {
            get
            {
                return _adjusterPoints;
            }
            set
            {
                _adjusterPoints = value;
            }
        }
        #endregion

        #region "内部メソッド"
        /// <summary>
        /// 調整点を更新します（左上、左中、左下、中上、中下、右上、右中、右下）
        /// </summary>
        /// <param name="scaleRect">アイテムの登録サイズ（論理空間）</param>
        public virtual void SetAdjusterRect(RectangleF scaleRect)
        {
            //①調整点初期化
            PointF p0 = new PointF(scaleRect.X, scaleRect.Y);
            // p0, p1 and p2 are the top-left, the centre and the bottom-right, and each handle
            // takes one X and one Y from them. For (10, 20, 100, 40), p0 = (10, 20), p1 = (60, 40)
            // and p2 = (110, 60), so LeftMid is (10, 40), MiddleBtm is (60, 60) and RightTop is
            // (110, 20).
            PointF p1 = new PointF(scaleRect.X + scaleRect.Width / 2, scaleRect.Y + scaleRect.Height / 2);
            PointF p2 = new PointF(scaleRect.Right, scaleRect.Bottom);

            // Index x always equals the AdjusterIndex value it is filled for; Contains uses the
            // same values to map a hit back to an AdjusterType.
            for (int x = 0; x < 8; x++)
            {
                switch (x)
                {
                    case (int)AdjusterIndex.LeftTop:
                        _adjusterPoints[x] = new PointF(p0.X, p0.Y);
                        break;
                    case (int)AdjusterIndex.LeftMid:
                        _adjusterPoints[x] = new PointF(p0.X, p1.Y);
                        break;
                    case (int)AdjusterIndex.LeftBtm:
                        _adjusterPoints[x] = new PointF(p0.X, p2.Y);
                        break;
                    case (int)AdjusterIndex.MiddleTop:
                        _adjusterPoints[x] = new PointF(p1.X, p0.Y);
                        break;
                    case (int)AdjusterIndex.MiddleBtm:
                        _adjusterPoints[x] = new PointF(p1.X, p2.Y);
                        break;
                    case (int)AdjusterIndex.RightTop:
                        _adjusterPoints[x] = new PointF(p2.X, p0.Y);
                        break;
                    case (int)AdjusterIndex.RightMid:
                        _adjusterPoints[x] = new PointF(p2.X, p1.Y);
                        break;
                    case (int)AdjusterIndex.RightBtm:
                        _adjusterPoints[x] = new PointF(p2.X, p2.Y);
                        break;
                }
            }
        }

        /// <summary>
        /// マウスポインタがこのアイテムの領域に含まれているかを判断します
        /// </summary>
        /// <param name="coordConv">座標変換</param>
        /// <param name="scalePoint">マウスポイント</param>
        /// <returns>True(含まれている)</returns>
        public override bool Contains(CoordConverter coordConv, PointF scalePoint)
        {
            // The selection is cleared first, so a miss leaves SelectAdjusterIndex at -1.
            // AdjusterType keeps its previous value on a miss, so GetCursor still reflects the
            // last hit.
            bool ret = false;
            _selectAdjusterIndex = -1;

            //①アイテム調整点内か判定
            var pp = _parent.ConvAbsoluteToRelativePoint(scalePoint);

            // This is the same 7-pixel hit box as in the base, converted to scale units at the
            // current zoom, with each handle point 4 pixels in from the box's left and top edges.
            var offset = coordConv.ConvScreenToScaleSize(ADJUSTER_CENTER);
            var size = coordConv.ConvScreenToScaleSize(ADJUSTER_SIZE);

            for (int x = 0; x < _adjusterPoints.Length; x++)
            {
                RectangleF ptr = new RectangleF(
                    _adjusterPoints[x].X - offset,
                    _adjusterPoints[x].Y - offset,
                    size,
                    size
                );
                // The loop stops at the first hit, so when boxes overlap, as on a small item at
                // low zoom, the lower index wins: LeftTop before LeftMid before LeftBtm, and so
                // on.
                if (ptr.Contains(pp))
                {
                    switch (x)
                    {
                        case (int)AdjusterIndex.LeftTop:
                            this.AdjusterType = AdjusterType.LeftTop;
                            break;
                        case (int)AdjusterIndex.LeftMid:
                            this.AdjusterType = AdjusterType.LeftMid;
                            break;
                        case (int)AdjusterIndex.LeftBtm:
                            this.AdjusterType = AdjusterType.LeftBtm;
                            break;
                        case (int)AdjusterIndex.MiddleTop:
                            this.AdjusterType = AdjusterType.MiddleTop;
                            break;
                        case (int)AdjusterIndex.MiddleBtm:
                            this.AdjusterType = AdjusterType.MiddleBtm;
                            break;
                        case (int)AdjusterIndex.RightTop:
                            this.AdjusterType = AdjusterType.RightTop;
                            break;
                        case (int)AdjusterIndex.RightMid:
                            this.AdjusterType = AdjusterType.RightMid;
                            break;
                        case (int)AdjusterIndex.RightBtm:
                            this.AdjusterType = AdjusterType.RightBtm;
                            break;
                        default:
                            break;
                    }

                    _selectAdjusterIndex = x;
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 描画領域を取得します。
        /// </summary>
        /// <returns>このアイテムを描くのに必要な領域</returns>
        public override RectangleF GetDrawBounds(CoordConverter coordConv)
        {
            RectangleF ret = new RectangleF();

            //①調整点範囲
            float drawRange =
                coordConv.ConvScreenToScaleSize(
                    ADJUSTER_CENTER + (int)this.AdjusterDrawDataSet.LineDataSet.Width + 2);
            // The bounding rectangle of the eight points is the item's rectangle, grown by the
            // padding on every side. For example, a 100 x 40 item with 7 units of padding gives
            // 114 x 54; the corners are then mapped to absolute space and boxed again.
            RectangleF rect = CoordUtil.ConvPointsToRect(_adjusterPoints);
            ret = new RectangleF(rect.X - drawRange, rect.Y - drawRange, drawRange + rect.Width + drawRange, drawRange + rect.Height + drawRange);
            ret = CoordUtil.ConvPointsToRect(_parent.ConvRelativeToAbsolutePoints(CoordUtil.ConvRectToPoints(ret)));

            return ret;
        }
        #endregion

        #region "調整点基本イベント"
        /// <summary>
        /// 調整点描画時に通知を行います。
        /// </summary>
        /// <param name="e">調整点描画時のパラメータ</param>
        protected override void OnPaint(AdjusterPaintEventArgs e)
        {
            PointF tp;
            RectangleF rect;

            foreach (PointF p in _adjusterPoints)
            {
                // Each point is converted from scale space to item drawing coordinates, and a 7 x
                // 7 box is placed from 4 pixels above and to the left of it. This matches the hit
                // box used by Contains; the literal 7 equals ADJUSTER_SIZE.
                tp = e.CoordConv.ConvScaleToItemPoint(p);
                rect = new RectangleF(tp.X - ADJUSTER_CENTER, tp.Y - ADJUSTER_CENTER, 7, 7);
                // The lock state comes from the parent, so all eight handles are drawn in the same
                // style.
                if (_parent.Lock == true)
                {
                    DrawLockAdjuster(e.ItemGraphics, rect);
                }
                else
                {
                    DrawAdjuster(e.ItemGraphics, rect);
                }
            }

            // Paint subscribers run after the handles are drawn, so anything they draw appears on
            // top.
            base.OnPaint(e);
        }

        /// <summary>
        /// 調整点にマウスが乗った場合に マウスカーソル 種別を変更します。
        /// </summary>
        /// <param name="mouseDown">true:左ボタン押下状態</param>
        /// <returns>変更後のマウスカーソル</returns>
        public override Cursor GetCursor(bool mouseDown)
        {
            // Opposite handles share an axis. LeftTop and RightBtm use the backslash diagonal,
            // LeftBtm and RightTop the slash diagonal, LeftMid and RightMid horizontal, and
            // MiddleTop and MiddleBtm vertical; mouseDown picks the Dn variant of each. Any other
            // type, such as Free, stays Default, which SpinCursor returns unchanged.
            CursorType cursor = CursorType.Default;
            switch (this.AdjusterType)
            {
                case AdjusterType.LeftTop:
                case AdjusterType.RightBtm:
                    if (mouseDown == true)
                    {
                        cursor = CursorType.BackSlashArrowDn;
                    }
                    else
                    {
                        cursor = CursorType.BackSlashArrowUp;
                    }
                    break;

                case AdjusterType.LeftMid:
                case AdjusterType.RightMid:
                    if (mouseDown == true)
                    {
                        cursor = CursorType.HorizonArrowDn;
                    }
                    else
                    {
                        cursor = CursorType.HorizonArrowUp;
                    }
                    break;

                case AdjusterType.LeftBtm:
                case AdjusterType.RightTop:
                    if (mouseDown == true)
                    {
                        cursor = CursorType.SlashArrowDn;
                    }
                    else
                    {
                        cursor = CursorType.SlashArrowUp;
                    }
                    break;

                case AdjusterType.MiddleTop:
                case AdjusterType.MiddleBtm:
                    if (mouseDown == true)
                    {
                        cursor = CursorType.VerticalArrowDn;
                    }
                    else
                    {
                        cursor = CursorType.VerticalArrowUp;
                    }
                    break;
            }

            // The arrow is chosen for an unrotated item and then turned to match the parent's
            // angle before the cursor object is fetched.
            return CursorUtil.GetCursor(SpinCursor(cursor));
        }
        #endregion

        #region "内部処理"
        /// <summary>
        /// Both lists run horizontal, slash, vertical, backslash, so each index step is a 45-degree
        /// turn of the arrow and four steps come back to the start. SpinCursor indexes into them.
        /// </summary>
        protected readonly CursorType[] UP_CURSOR_LIST = new CursorType[]{
            CursorType.HorizonArrowUp,
            CursorType.SlashArrowUp,
            CursorType.VerticalArrowUp,
            CursorType.BackSlashArrowUp,
        };
        protected readonly CursorType[] DN_CURSOR_LIST = new CursorType[]{
            CursorType.HorizonArrowDn,
            CursorType.SlashArrowDn,
            CursorType.VerticalArrowDn,
            CursorType.BackSlashArrowDn,
        };

        /// <summary>
        /// 原点よりマウスカーソルの種別を回転させます。
        /// </summary>
        /// <param name="cursor">8方向の矢印カーソル</param>
        /// <returns>回転済み矢印カーソル</returns>
        /// <remarks>
        /// ここで、原点位置は　カーソル矢印＋半時計回りの位置にアイテムを配置した場合の矢印になります。
        /// ※左まわりとは、数学座標軸的な左回りではなく、アイテムを地面に配置した場合の左側を左まわりと表現しています。
        /// </remarks>
        protected virtual CursorType SpinCursor(CursorType cursor)
        {
            // sp is the arrow's position in the lists and isDn selects the variant; a cursor that
            // is not in the lists is returned at once.
            CursorType ret = cursor;

            int sp = 0;
            bool isDn = true;

            switch (cursor)
            {
                case CursorType.HorizonArrowUp:
                    isDn = false;
                    sp = 0;
                    break;
                case CursorType.SlashArrowUp:
                    isDn = false;
                    sp = 1;
                    break;
                case CursorType.VerticalArrowUp:
                    isDn = false;
                    sp = 2;
                    break;
                case CursorType.BackSlashArrowUp:
                    isDn = false;
                    sp = 3;
                    break;
                case CursorType.HorizonArrowDn:
                    sp = 0;
                    break;
                case CursorType.SlashArrowDn:
                    sp = 1;
                    break;
                case CursorType.VerticalArrowDn:
                    sp = 2;
                    break;
                case CursorType.BackSlashArrowDn:
                    sp = 3;
                    break;
                default:
                    return cursor;
            }
            // The total angle is read from the parent item, and only the eight arrow cursors get
            // rotated.
            float angle = _parent.GetTotalAngle();

            // Within 22.5 degrees of 0 or of 180 the cursor is returned unchanged, because a half
            // turn lies along the same line. Any angle beyond ±157.5, including values outside
            // ±180, also returns the cursor as it is.
            if (angle <= 22.5f && angle >= -22.5f || angle <= -157.5f || 157.5f <= angle)
            {
                return cursor;
            }
            else if (angle <= -112.5)
            {
                // Each 45-degree band shifts the index by one step: negative angles add and
                // positive angles subtract. For example, HorizonArrowUp (index 0) at 45 degrees
                // becomes index -1.
                sp += 3;
            }
            else if (angle <= -67.5)
            {
                sp += 2;
            }
            else if (angle <= -22.5)
            {
                sp += 1;
            }
            else if (angle <= 22.5)
            {
                //処理無し
            }
            else if (angle <= 67.5)
            {
                sp -= 1;
            }
            else if (angle <= 112.5)
            {
                sp -= 2;
            }
            else if (angle <= 157.5)
            {
                sp -= 3;
            }

            // Start indexes lie between 0 and 3 and shifts between -3 and +3, so a single wrap by
            // 4 brings sp back into 0 to 3. In the example, -1 becomes 3, which is
            // BackSlashArrowUp. VerticalArrowDn (2) at -90 degrees gives 2 + 2 = 4, which becomes
            // 0, HorizonArrowDn.
            if (sp < 0)
            {
                sp += 4;
            }
            if (3 < sp)
            {
                sp -= 4;
            }

            if (isDn == true)
            {
                ret = DN_CURSOR_LIST[sp];
            }
            else
            {
                ret = UP_CURSOR_LIST[sp];
            }
            return ret;
        }
        #endregion

        #region "共通処理"
        /// <summary>
        /// クローンを作成して戻します
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // base.Clone creates a new ResizeAdjuster through its parameterless constructor and
            // copies the common fields; the cast relies on that runtime type.
            var xClone = base.Clone() as ResizeAdjuster;
            xClone.SelectAdjusterIndex = this._selectAdjusterIndex;

            // A new array is allocated and filled, so moving the clone's handle points does not
            // move the source's handles.
            xClone.AdjusterPoints = new PointF[this._adjusterPoints.Length];
            Array.Copy(this._adjusterPoints, xClone.AdjusterPoints, this._adjusterPoints.Length);

            return xClone;
        }
        #endregion
    }
}
