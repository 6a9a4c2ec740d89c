/*
 * Provides a rotation handle. OnPaint draws a small square at the adjuster point, and OnPaintFrame
 * draws a 40-pixel circle with tick marks around that point, a filled wedge from the recorded
 * start direction to the cursor, and the angle as text. GetAngle keeps the start direction in
 * _spinStartPoint: the first call with the cursor at least 40 screen pixels away records it, later
 * calls return the angle from it to the cursor, and moving back inside the circle or holding the
 * start-point shortcut clears it. Because OnPaintFrame calls GetAngle, each frame paint also
 * advances that state.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JsDrawControl.DataSet;
using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster.EventArgs;
using System.Collections.Generic;

namespace JsDrawControl.Item.Adjuster
{
    /// <summary>
    /// 円形のアジャスタクラスです。
    /// </summary>
    public class SpinAdjuster : AdjusterBase
    {
        /// <summary>
        /// 40px用の座標リスト
        /// </summary>
        readonly Point[] CIRCLE_POINTS = new Point[]{
            new Point(-40, 0),
            new Point(-39, -7),
            new Point(-38, -14),
            new Point(-35, -20),
            new Point(-31, -26),
            new Point(-26, -31),
            new Point(-20, -35),
            new Point(-14, -38),
            new Point(-7, -39),
            new Point(0, -40),
            new Point(7, -39),
            new Point(14, -38),
            new Point(20, -35),
            new Point(26, -31),
            new Point(31, -26),
            new Point(35, -20),
            new Point(38, -14),
            new Point(39, -7),
            new Point(40, 0),
            new Point(39, 7),
            new Point(38, 14),
            new Point(35, 20),
            new Point(31, 26),
            new Point(26, 31),
            new Point(20, 35),
            new Point(14, 38),
            new Point(7, 39),
            new Point(0, 40),
            new Point(-7, 39),
            new Point(-14, 38),
            new Point(-20, 35),
            new Point(-26, 31),
            new Point(-31, 26),
            new Point(-35, 20),
            new Point(-38, 14),
            new Point(-39, 7)};

        /// <summary>
        /// SpinAdjuster中心位置
        /// </summary>
        protected PointF _spinStartPoint;
        /// <summary>
        /// 円中央位置に表示するパーセント値表示用
        /// </summary>
        protected TextDataSet _positionText;
        /// <summary>
        /// Spin円表示用
        /// </summary>
        protected DrawDataSet _spinCircleDrawDataSet;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SpinAdjuster()
            : base()
        {
            AdjusterType = AdjusterType.Spin;

            // PointF.Empty marks that no start point is set yet; GetAngle fills it on the first
            // call with the cursor outside the circle.
            _spinStartPoint = PointF.Empty;

            // スピン中
            AdjusterDrawDataSet.LineDataSet.Color = Color.FromArgb(200, Color.Black);
            // The handle's line and fill both use alpha 200 of 255, so the handle is slightly
            // see-through.
            AdjusterDrawDataSet.FillDataSet.ForeColor = Color.FromArgb(200, Color.Lime);

            // OnPaintFrame fills the wedge with the back color of this fill set. The line set
            // draws the ticks, the wedge outline and the line to the cursor.
            _spinCircleDrawDataSet = new DrawDataSet(
                new LineDataSet(1, Color.FromArgb(150, 50, 50, 50), PenStyle.Solid, PenCap.Round),
                new FillDataSet(Color.FromArgb(150, 100, 255, 100), Color.FromArgb(200, Color.FromArgb(255, 192, 192)), BrushStyle.Solid));
            // This text set draws the rounded angle near the middle of the circle.
            _positionText = new TextDataSet(
                new LineDataSet(1, Color.Gray, PenStyle.Solid, PenCap.Round),
                new FillDataSet(Color.White, Color.Transparent, BrushStyle.Solid),
                new Font("MS UI Gothic", 18, FontStyle.Bold),
                new MarginsF(0, 0, 0, 0),
                StringAlignment.Center);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SpinAdjuster(IDrawItem parent, string name)
            : this()
        {
            // this() runs first, so the default colors and text style are in place before the
            // parent and name are stored.
            _parent = parent;
            _name = name;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~SpinAdjuster()
        {
            Dispose(false);
        }

        /// <summary>
        /// SpinAdjuster中心位置
        /// </summary>
        public PointF SpinStartPoint
        {
            get { return _spinStartPoint; }
            set { _spinStartPoint = value; }
        }


        /// <summary>
        /// 円中央位置に表示するパーセント値表示用
        /// </summary>
        public TextDataSet PositionText
        {
            get { return _positionText; }
            set { _positionText = value; }
        }

        /// <summary>
        /// Spin円表示用
        /// </summary>
        public DrawDataSet SpinCircleDrawDataSet
        {
            get { return _spinCircleDrawDataSet; }
            set { _spinCircleDrawDataSet = value; }
        }

        /// <summary>
        /// アジャスタ位置設定
        /// </summary>
        /// <param name="scalePoint">スケール座標</param>
        public virtual void SetAdjusterPoint(PointF scalePoint)
        {
            // The handle position and the select point are both set to the same scale point.
            AdjusterPoint = scalePoint;
            PointF pt = scalePoint;
            SelectPoint = pt;
        }

        /// <summary>
        /// 回転角度取得
        /// </summary>
        /// <param name="scalePoint">スケール座標</param>
        public virtual float GetAngle(CoordConverter coordConv, PointF scalePoint, bool pointSetFlag)
        {
            float angle = 0;

            // AdjusterPoint is stored relative to the parent item, so it is made absolute before
            // its distance to the cursor is measured.
            PointF adjusterPoint = _parent.ConvRelativeToAbsolutePoint(AdjusterPoint);
            float distance = CoordUtil.GetPointDistance(adjusterPoint, scalePoint);

            // The 40-pixel radius is converted to scale units so that the threshold matches the
            // drawn circle at the current scale. For example, if 40 pixels equal 20 scale units, a
            // cursor 25 units away counts as outside. A true pointSetFlag (the shortcut held)
            // always takes the reset branch.
            if ((coordConv.ConvScreenToScaleSize(40)) <= distance && !pointSetFlag)
            {
                // PointF.Empty is (0,0), so a start point exactly at the origin reads as unset.
                // The call that records the start returns 0.
                if (_spinStartPoint == PointF.Empty)
                {
                    _spinStartPoint = scalePoint;
                }
                else
                {
                    angle = CoordUtil.GetAngle(adjusterPoint, _spinStartPoint, scalePoint);
                }
            }
            else
            {
                // After a reset, the next call outside the circle starts a new measurement from
                // that cursor position.
                _spinStartPoint = PointF.Empty;
            }
            // A result of 0 means there is no rotation yet; OnPaintFrame then draws only a line to
            // the cursor.
            return angle;
        }

        /// <summary>
        /// アジャスタ描画
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(AdjusterPaintEventArgs e)
        {
            PointF adjusterPoint = e.CoordConv.ConvScaleToItemPoint(this.AdjusterPoint);

            // The 7x7 square runs from x-4 to x+3 and from y-4 to y+3, so it extends one pixel
            // further above and to the left of the point.
            RectangleF rect = new RectangleF(adjusterPoint.X - 4, adjusterPoint.Y - 4, 7, 7);

            // アジャスタを描画
            if (!_parent.Lock)
            {
                // The parent's Lock flag decides between the normal and the locked handle style.
                DrawAdjuster(e.ItemGraphics, rect);
            }
            else
            {
                DrawLockAdjuster(e.ItemGraphics, rect);
            }

            base.OnPaint(e);
        }

        protected override void OnPaintFrame(AdjusterPaintFrameEventArgs e)
        {
            // Every point here is converted to screen pixels, because CIRCLE_POINTS and the 0.9
            // tick ring are pixel offsets. The center is first made absolute, since AdjusterPoint
            // is relative to the parent.
            PointF adjusterPoint = e.CoordConv.ConvScaleToScreenPoint(_parent.ConvRelativeToAbsolutePoint(this.AdjusterPoint));
            PointF spinStartPoint = e.CoordConv.ConvScaleToScreenPoint(_spinStartPoint);
            PointF curPoint = e.CoordConv.ConvScaleToScreenPoint(e.MouseLocation);

            // 円の座標を求める
            PointF[] circlePoints = new PointF[CIRCLE_POINTS.Length];
            // The second ring sits at 0.9 of the radius (36 pixels). The tick marks run from it to
            // the outer ring, and the crossing tests below use it.
            PointF[] circleLinePoints = new PointF[CIRCLE_POINTS.Length];

            for (int i = 0; i < CIRCLE_POINTS.Length; i++)
            {
                // Both rings are shifted onto the center, minus one pixel on each axis.
                circlePoints[i] = new PointF(CIRCLE_POINTS[i].X + adjusterPoint.X - 1F, CIRCLE_POINTS[i].Y + adjusterPoint.Y - 1F);
                circleLinePoints[i] = new PointF(CIRCLE_POINTS[i].X * 0.9F + adjusterPoint.X - 1F, CIRCLE_POINTS[i].Y * 0.9F + adjusterPoint.Y - 1F);
            }

            // 円を描画する
            DrawUtil.FillEllipse(e.ScreenGraphics, _spinCircleDrawDataSet, CoordUtil.ConvPointsToRect(circlePoints));

            // The bounding box of the outer ring places the angle text and is the starting point
            // for DrawBounds.
            RectangleF deviceRect = CoordUtil.ConvPointsToRect(circlePoints);

            // The shortcut state is passed in, so holding the key resets the start point during
            // this paint.
            float angle = GetAngle(e.CoordConv, e.MouseLocation, e.shortCut.ContainsCurKey(ShortCutCommand.MouseSpinStartPointSet));

            if (angle != 0)
            {

                // 開始位置からカーソル位置までの範囲を塗りつぶす

                PointF startCrossPoint = PointF.Empty;
                PointF curCrossPoint = PointF.Empty;

                int startCrossPointIndex = -1;
                int curCrossPointIndex = -1;


                // Starting from the last point closes the ring: the first pass tests the segment
                // from point 35 to point 0. Index i always means the segment that ends at point i.
                PointF beforePoint = circlePoints[circlePoints.Length - 1];
                PointF beforeLinePoint = circleLinePoints[circleLinePoints.Length - 1];

                // 円上の交点を見つける
                for (int i = 0; i < circlePoints.Length; i++)
                {
                    // The crossing is detected against the inner ring, which a segment of at least
                    // 40 pixels from the center crosses well before its end. The point itself is
                    // then taken on the matching outer segment, so the wedge reaches the circle.
                    // Each index is set only once.
                    if (startCrossPointIndex < 0 && CoordUtil.CheckCrossLineSegment(beforeLinePoint, circleLinePoints[i], adjusterPoint, spinStartPoint))
                    {
                        startCrossPointIndex = i;
                        startCrossPoint = CoordUtil.GetCrossPoint(beforePoint, circlePoints[i], adjusterPoint, spinStartPoint);
                    }


                    if (curCrossPointIndex < 0 && CoordUtil.CheckCrossLineSegment(beforeLinePoint, circleLinePoints[i], adjusterPoint, curPoint))
                    {
                        curCrossPointIndex = i;
                        curCrossPoint = CoordUtil.GetCrossPoint(beforePoint, circlePoints[i], adjusterPoint, curPoint);
                    }

                    // Stops as soon as both crossings are known.
                    if (0 <= startCrossPointIndex && 0 <= curCrossPointIndex)
                    {
                        break;
                    }

                    beforePoint = circlePoints[i];
                    beforeLinePoint = circleLinePoints[i];
                }

                // If either crossing is missing, no wedge is drawn; only the line and the text
                // below are drawn.
                if (0 <= startCrossPointIndex && 0 <= curCrossPointIndex)
                {

                    List<PointF> points = new List<PointF>();
                    points.Add(adjusterPoint);
                    points.Add(startCrossPoint);

                    // If both rays cross the same segment, the polygon is only the center, the
                    // start crossing and the cursor crossing.
                    if (startCrossPointIndex != curCrossPointIndex)
                    {
                        // A non-negative angle walks upward through the indices, which is
                        // clockwise on screen because y grows downward, wrapping from 35 to 0 and
                        // stopping before the cursor index. For example, start 3 and cursor 6 add
                        // points 3, 4 and 5, which lie between the crossings on segments 2–3 and
                        // 5–6.
                        if (0 <= angle)
                        {
                            int index = startCrossPointIndex;
                            for (int i = 0; i < circlePoints.Length; i++)
                            {
                                if (circlePoints.Length <= index)
                                {
                                    index = 0;
                                }
                                if (curCrossPointIndex == index)
                                {
                                    break;
                                }
                                points.Add(circlePoints[index]);
                                index++;
                            }
                        }
                        else
                        {
                            // A negative angle walks downward from the vertex before the start
                            // segment, wrapping from -1 to 35, and includes the cursor index. For
                            // example, start 6 and cursor 3 add points 5, 4 and 3, ending at
                            // segment 2–3. The loop count caps the walk at one full turn.
                            int index = startCrossPointIndex - 1;
                            for (int i = 0; i < circlePoints.Length; i++)
                            {
                                if (index < 0)
                                {
                                    index = circlePoints.Length - 1;
                                }
                                points.Add(circlePoints[index]);
                                if (curCrossPointIndex == index)
                                {
                                    break;
                                }
                                index--;
                            }
                        }
                    }
                    points.Add(curCrossPoint);
                    // The wedge uses the fill set's back color, so it differs from the circle body
                    // drawn by FillEllipse above.
                    using (Brush brush = new SolidBrush(_spinCircleDrawDataSet.FillDataSet.BackColor))
                    {
                        e.ScreenGraphics.FillPolygon(brush, points.ToArray());
                    }
                    DrawUtil.DrawPolygon(e.ScreenGraphics, _spinCircleDrawDataSet.LineDataSet, points.ToArray());
                }

                // This line joins the ring to the cursor outside it.
                DrawUtil.DrawLine(e.ScreenGraphics, _spinCircleDrawDataSet.LineDataSet, curCrossPoint, curPoint);

                // The text box starts 3 pixels right of and 28 pixels below the ring's corner and
                // is 10 pixels wider than the ring, with centered alignment.
                RectangleF textRect = new RectangleF(deviceRect.X + 3, deviceRect.Y + 28, deviceRect.Width + 10, deviceRect.Height);
                _positionText.Alignment = StringAlignment.Center;
                // Math.Ceiling rounds up, so 12.3 shows as "13°" and -12.7 as "-12°".
                DrawUtil.DrawString(e.ScreenGraphics, _positionText, string.Format("{0}°", Math.Ceiling(angle)), textRect);
            }
            else
            {
                // With no angle yet, only a straight line from the center to the cursor is drawn.
                DrawUtil.DrawLine(e.ScreenGraphics, _spinCircleDrawDataSet.LineDataSet, adjusterPoint, curPoint);
            }

            // 円の線描画
            for (int i = 0; i < CIRCLE_POINTS.Length; i++)
            {
                // Draws 36 ticks, one every 10 degrees, each running from the outer ring to the
                // inner ring.
                DrawUtil.DrawLine(e.ScreenGraphics, _spinCircleDrawDataSet.LineDataSet, circlePoints[i], circleLinePoints[i]);
            }

            // The bounds grow to include the cursor, then by the line width plus 2 on every side.
            // For example, width 1 gives margin 3: the origin moves by -3 and width and height
            // each grow by 6. The int cast drops any fraction of the width.
            deviceRect = CoordUtil.AddPoint(deviceRect, curPoint);
            int margin = (int)_spinCircleDrawDataSet.LineDataSet.Width + 2;
            deviceRect.Offset(-margin, -margin);
            deviceRect.Width += margin + margin;
            deviceRect.Height += margin + margin;

            e.DrawBounds = deviceRect;

            base.OnPaintFrame(e);
        }

        /// <summary>
        /// カーソルを取得します。
        /// <remarks>
        /// カーソルの寿命は呼び出し元の責任にて行います。
        /// </remarks>
        /// </summary>
        /// <returns></returns>
        public override Cursor GetCursor(bool mouseDown)
        {
            if (mouseDown)
            {
                // A pressed button gives the SpinArrowDn cursor; otherwise SpinArrowUp is
                // returned.
                return CursorUtil.GetCursor(CursorType.SpinArrowDn);
            }
            else
            {
                return CursorUtil.GetCursor(CursorType.SpinArrowUp);
            }
        }

        public override object Clone()
        {
            SpinAdjuster obj = base.Clone() as SpinAdjuster;

            // The start point is copied, so a clone taken during a drag continues the same
            // measurement.
            obj.SpinStartPoint = _spinStartPoint;

            // The text set is cloned, but the circle set is not. Both adjusters hold the same
            // DrawDataSet, and Dispose on either calls Dispose on that shared set.
            obj.PositionText = _positionText.Clone() as TextDataSet;
            obj.SpinCircleDrawDataSet = _spinCircleDrawDataSet;

            return obj;
        }

        /// <summary>
        /// リソース開放
        /// </summary>
        /// <param name="disposing">呼び出し元で解放された場合はtrue</param>
        protected override void Dispose(bool disposing)
        {
            // The owned data sets are disposed only on the first explicit call, while the disposed
            // flag is not yet set. In every case the references are cleared before the base
            // class runs.
            if (!disposed && disposing)
            {
                // The null checks are needed because both data sets can be replaced with null
                // through their public properties.
                if (_positionText != null)
                {
                    _positionText.Dispose();
                }

                if (_spinCircleDrawDataSet != null)
                {
                    _spinCircleDrawDataSet.Dispose();
                }
            }
            _positionText = null;
            _spinCircleDrawDataSet = null;

            base.Dispose(disposing);
        }
    }
}
