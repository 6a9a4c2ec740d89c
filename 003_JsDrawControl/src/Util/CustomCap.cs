/*
 * Builds GDI+ CustomLineCap objects for line-end anchors: open arrows, outlined or filled
 * triangles, a cross, and squares, diamonds and circles centred on the end point. The public
 * factories only pick arguments for the private builders. CreateArrow handles arrows and
 * triangles, and CreateSquare, CreateDiamond and CreateCircle build centred polygons or an ellipse
 * that all pass through CreateShape. CreateShape turns a closed path into either a fill cap or a
 * stroke cap with a BaseInset. Every call returns a new cap owned by the caller; DrawUtil disposes
 * each cap after drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JsDrawControl.Util
{
    /// <summary>
    /// 線の端点(アンカー)のキャップを作成するクラス
    /// </summary>
    /// <remarks>
    /// キャップの座標はペン幅を 1 とする単位で、線の端点を原点、線の外向きを +Y とします。
    /// size はアンカーの大きさ(ペン幅の倍数)です。
    /// </remarks>
    public static class CustomCap
    {
        #region 矢印

        /// <summary>
        /// Open arrow: two strokes that meet at the end point and spread back along the line. The
        /// number in the name is the full opening angle at the tip, so 90 puts each stroke 45° off
        /// the line.
        /// </summary>
        public static CustomLineCap CreateArrowAnchor90(float size) { return CreateArrow(size, 90f, false, false); }
        public static CustomLineCap CreateArrowAnchor75(float size) { return CreateArrow(size, 75f, false, false); }
        public static CustomLineCap CreateArrowAnchor60(float size) { return CreateArrow(size, 60f, false, false); }
        public static CustomLineCap CreateArrowAnchor45(float size) { return CreateArrow(size, 45f, false, false); }
        public static CustomLineCap CreateArrowAnchor30(float size) { return CreateArrow(size, 30f, false, false); }

        #endregion

        #region 三角形

        /// <summary>
        /// Outlined triangle: close=true joins the two strokes with a base and stops the line at
        /// that base, so the line does not show inside the triangle.
        /// </summary>
        public static CustomLineCap CreateTriangulAnchor90(float size) { return CreateArrow(size, 90f, true, false); }
        public static CustomLineCap CreateTriangulAnchor75(float size) { return CreateArrow(size, 75f, true, false); }
        public static CustomLineCap CreateTriangulAnchor60(float size) { return CreateArrow(size, 60f, true, false); }
        public static CustomLineCap CreateTriangulAnchor45(float size) { return CreateArrow(size, 45f, true, false); }
        public static CustomLineCap CreateTriangulAnchor30(float size) { return CreateArrow(size, 30f, true, false); }

        /// <summary>
        /// Filled triangles take the fill=true branch of CreateArrow, which returns an
        /// AdjustableArrowCap of the same proportions instead of a path cap.
        /// </summary>
        public static CustomLineCap CreateFillTriangulAnchor90(float size) { return CreateArrow(size, 90f, true, true); }
        public static CustomLineCap CreateFillTriangulAnchor75(float size) { return CreateArrow(size, 75f, true, true); }
        public static CustomLineCap CreateFillTriangulAnchor60(float size) { return CreateArrow(size, 60f, true, true); }
        public static CustomLineCap CreateFillTriangulAnchor45(float size) { return CreateArrow(size, 45f, true, true); }
        public static CustomLineCap CreateFillTriangulAnchor30(float size) { return CreateArrow(size, 30f, true, true); }

        #endregion

        #region バツ・四角・ひし形・円

        /// <summary>
        /// 端点を中心とするバツ印
        /// </summary>
        public static CustomLineCap CreateCrossAnchor(float size)
        {
            // h is half the size, so the cross covers a size×size square centred on the end point;
            // size 4 gives diagonals from (-2,-2) to (2,2) and from (-2,2) to (2,-2).
            float h = size / 2f;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(-h, -h, h, h);
                // Starting a new figure keeps the second diagonal separate, so no segment joins
                // the end of the first stroke to the start of the second.
                path.StartFigure();
                path.AddLine(-h, h, h, -h);
                // The path is passed as the stroke path with no fill path, so the cross is drawn
                // with the pen. It has no inset, so the line runs on to the centre of the cross.
                return new CustomLineCap(null, path);
            }
        }

        public static CustomLineCap CreateSquareAnchor(float size) { return CreateSquare(size, false); }
        public static CustomLineCap CreateFillSquareAnchor(float size) { return CreateSquare(size, true); }
        public static CustomLineCap CreateDiamondAnchor(float size) { return CreateDiamond(size, false); }
        public static CustomLineCap CreateFillDiamondAnchor(float size) { return CreateDiamond(size, true); }
        public static CustomLineCap CreateCircleAnchor(float size) { return CreateCircle(size, false); }
        public static CustomLineCap CreateFillCircleAnchor(float size) { return CreateCircle(size, true); }

        #endregion

        #region 作成処理

        /// <summary>
        /// 矢印・三角形のキャップを作成します。
        /// </summary>
        /// <param name="size">矢の辺の長さ</param>
        /// <param name="angle">先端の開き角度(度)</param>
        /// <param name="close">三角形に閉じるかどうか</param>
        /// <param name="fill">塗りつぶすかどうか</param>
        private static CustomLineCap CreateArrow(float size, float angle, bool close, bool fill)
        {
            // Half of the opening angle in radians, because each stroke sits that far off the
            // line's axis; for angle 60, half is 30° (about 0.5236 rad).
            double half = angle / 2.0 * Math.PI / 180.0;
            // With size 10 and angle 60, x = 10·sin 30° = 5 and y = 10·cos 30° ≈ 8.66, so each
            // stroke is 10 units long.
            float x = (float)(size * Math.Sin(half));
            float y = (float)(size * Math.Cos(half));
            // For the example above, the filled cap gets width 10 (the base, 2x) and height 8.66
            // (tip to base), which gives the same triangle as the outlined variant.
            if (fill)
            {
                // 塗りつぶしの三角形は同じ形の AdjustableArrowCap(幅 = 底辺、高さ = 先端から底辺)で作成する
                return new AdjustableArrowCap(x * 2f, y, true);
            }
            using (GraphicsPath path = new GraphicsPath())
            {
                // The stroke runs from one back corner through the tip at the origin to the other
                // back corner; negative Y is back along the line, because +Y points outward.
                path.AddLines(new PointF[] { new PointF(-x, -y), new PointF(0f, 0f), new PointF(x, -y) });
                if (!close)
                {
                    // Open arrows use no inset, so the line reaches the tip and the two strokes
                    // sit on top of it.
                    return new CustomLineCap(null, path);
                }
                // Closing the figure adds the base segment from (x,-y) back to (-x,-y).
                path.CloseFigure();
                // 三角形では線を底辺で止める
                return CreateShape(path, false, y);
            }
        }

        /// <summary>
        /// 端点を中心とする四角形のキャップを作成します。
        /// </summary>
        private static CustomLineCap CreateSquare(float size, bool fill)
        {
            float h = size / 2f;
            using (GraphicsPath path = new GraphicsPath())
            {
                // The corners (±h, ±h) form a square centred on the end point; with inset h, an
                // outlined square stops the line at the edge that faces back along the line.
                path.AddPolygon(new PointF[] { new PointF(-h, -h), new PointF(h, -h), new PointF(h, h), new PointF(-h, h) });
                return CreateShape(path, fill, h);
            }
        }

        /// <summary>
        /// 端点を中心とするひし形のキャップを作成します。
        /// </summary>
        private static CustomLineCap CreateDiamond(float size, bool fill)
        {
            float h = size / 2f;
            using (GraphicsPath path = new GraphicsPath())
            {
                // The four vertices sit on the axes at distance h, so the back vertex (0,-h) is
                // where an outlined diamond stops the line through the inset h.
                path.AddPolygon(new PointF[] { new PointF(0f, -h), new PointF(h, 0f), new PointF(0f, h), new PointF(-h, 0f) });
                return CreateShape(path, fill, h);
            }
        }

        /// <summary>
        /// 端点を中心とする円のキャップを作成します。
        /// </summary>
        private static CustomLineCap CreateCircle(float size, bool fill)
        {
            float h = size / 2f;
            using (GraphicsPath path = new GraphicsPath())
            {
                // AddEllipse takes the top-left corner and the full width and height, so
                // (-h,-h,size,size) gives a circle of radius h centred on the end point.
                path.AddEllipse(-h, -h, size, size);
                return CreateShape(path, fill, h);
            }
        }

        /// <summary>
        /// 閉じた図形のキャップを作成します。
        /// 輪郭だけの場合は図形の中に線が見えないよう、線を図形の手前(inset)で止めます。
        /// 塗りつぶしの場合は線が同じ色で隠れるので止めません。
        /// </summary>
        private static CustomLineCap CreateShape(GraphicsPath path, bool fill, float inset)
        {
            // Only the square, diamond and circle reach this branch, because filled triangles
            // return earlier. Each of these shapes is centred on the origin and so crosses the
            // negative Y axis, as GDI+ requires of a cap fill path.
            if (fill)
            {
                return new CustomLineCap(path, null);
            }
            CustomLineCap cap = new CustomLineCap(null, path);
            // BaseInset is in the same pen-width units as the path, so the line stops inset × pen
            // width short of the end point, where the outline begins.
            cap.BaseInset = inset;
            return cap;
        }

        #endregion
    }
}
