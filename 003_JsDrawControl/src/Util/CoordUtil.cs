/*
 * Static geometry helpers for drawing code. They grow and combine rectangles, classify how a
 * rectangle lies against an area, and build bounding boxes of point lists and cubic Bézier chains.
 * They also rotate points about a center, normalise and compare angles, measure distance, and
 * intersect segments and lines. None of the methods keeps state between calls. Bézier bounds
 * follow the curve rather than its control points: each segment adds its end point plus the points
 * where the X or Y derivative is zero, found by solving a quadratic in GetBezierExtremes and
 * evaluated in GetBezierPoint.
 */
using System;
using System.Drawing;

namespace JsDrawControl.Util
{
    /// <summary>
    /// 座標計算ユーティリティー
    /// </summary>
    /// <remarks>
    /// 角度はすべて度で、Y 軸下向きの座標系で時計回りを正とします(Graphics.RotateTransform と同じ向き)。
    /// </remarks>
    public static class CoordUtil
    {
        #region 矩形

        /// <summary>
        /// 二つの矩形を含む矩形を返します。空の矩形(RectangleF.Empty)は無視します。
        /// </summary>
        public static RectangleF Union(RectangleF a, RectangleF b)
        {
            // RectangleF.Empty is all zeros, so a zero-size rectangle at the origin is also
            // treated as empty and dropped.
            if (a == RectangleF.Empty)
            {
                return b;
            }
            if (b == RectangleF.Empty)
            {
                return a;
            }
            return RectangleF.Union(a, b);
        }

        /// <summary>
        /// 矩形を座標が含まれるように広げます。
        /// </summary>
        public static RectangleF AddPoint(RectangleF rect, PointF point)
        {
            // This also works from a zero-size rectangle. Example: starting from (3, 4, 0, 0) and
            // adding (1, 6) gives left 1, top 4, right 3, bottom 6, which is (1, 4, 2, 2).
            float left = Math.Min(rect.Left, point.X);
            float top = Math.Min(rect.Top, point.Y);
            float right = Math.Max(rect.Right, point.X);
            float bottom = Math.Max(rect.Bottom, point.Y);
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// 矩形を余白分広げます。
        /// </summary>
        public static RectangleF Inflate(RectangleF rect, MarginsF margin)
        {
            return Inflate(rect, margin.Left, margin.Top, margin.Right, margin.Bottom);
        }

        /// <summary>
        /// 矩形を左・上・右・下それぞれの量だけ広げます。
        /// </summary>
        public static RectangleF Inflate(RectangleF rect, float left, float top, float right, float bottom)
        {
            // Negative amounts shrink the rectangle, which Dwindle relies on; shrinking past the
            // size gives a negative width or height.
            return new RectangleF(rect.X - left, rect.Y - top,
                                  rect.Width + left + right, rect.Height + top + bottom);
        }

        /// <summary>
        /// 矩形を余白(パディング)分縮めます。
        /// </summary>
        public static RectangleF Dwindle(this RectangleF rect, MarginsF padding)
        {
            // As an extension method this can be called as rect.Dwindle(padding).
            return Inflate(rect, -padding.Left, -padding.Top, -padding.Right, -padding.Bottom);
        }

        /// <summary>
        /// 領域とアイテム矩形の重なりを判定します。
        /// </summary>
        /// <param name="area">判定する領域</param>
        /// <param name="rect">判定される矩形</param>
        /// <returns>重ならない場合 None、矩形が領域内に収まる場合 Include、それ以外は Overlap</returns>
        public static OverLapType CheckOverlapRect(RectangleF area, RectangleF rect)
        {
            // 幅または高さが 0 の矩形(水平線など)も判定できるよう、境界を含めて比較する
            if (rect.Right < area.Left || area.Right < rect.Left ||
                rect.Bottom < area.Top || area.Bottom < rect.Top)
            {
                return OverLapType.None;
            }
            // Include needs all four edges inside or on the area border. A rectangle that only
            // touches the area's right edge from outside passes the None test above but fails
            // here, so it counts as Overlap.
            if (area.Left <= rect.Left && rect.Right <= area.Right &&
                area.Top <= rect.Top && rect.Bottom <= area.Bottom)
            {
                return OverLapType.Include;
            }
            return OverLapType.Overlap;
        }

        #endregion

        #region 座標配列 ⇔ 矩形

        /// <summary>
        /// 座標配列を囲む矩形を返します。
        /// </summary>
        public static RectangleF ConvPointsToRect(PointF[] points)
        {
            if (points == null || points.Length == 0)
            {
                return RectangleF.Empty;
            }
            // Starting from a zero-size rectangle at the first point means a single point yields a
            // zero-size rectangle there.
            RectangleF rect = new RectangleF(points[0], SizeF.Empty);
            for (int i = 1; i < points.Length; i++)
            {
                rect = AddPoint(rect, points[i]);
            }
            return rect;
        }

        /// <summary>
        /// 矩形の四隅を左上・右上・右下・左下の順で返します。
        /// </summary>
        public static PointF[] ConvRectToPoints(RectangleF rect)
        {
            return new PointF[] {
                new PointF(rect.Left, rect.Top),
                new PointF(rect.Right, rect.Top),
                new PointF(rect.Right, rect.Bottom),
                new PointF(rect.Left, rect.Bottom)
            };
        }

        /// <summary>
        /// ベジェ曲線(始点 + 3 点 × n)の曲線自体を囲む矩形を返します。
        /// </summary>
        public static RectangleF ConvBeziersToRect(PointF[] points)
        {
            if (points == null || points.Length == 0)
            {
                return RectangleF.Empty;
            }
            RectangleF rect = new RectangleF(points[0], SizeF.Empty);
            // i steps by 3, so points[i] is each segment's start and points[i+1] to points[i+3]
            // are its two controls and end; neighbouring segments share an end point. Example: 7
            // points give segments at i = 0 and i = 3, and the loop leaves i = 6.
            int i = 0;
            for (; i + 3 < points.Length; i += 3)
            {
                // 端点は曲線上にある
                rect = AddPoint(rect, points[i + 3]);
                // 各軸の極値(導関数が 0 になる t)を加える
                foreach (float t in GetBezierExtremes(points[i].X, points[i + 1].X, points[i + 2].X, points[i + 3].X))
                {
                    rect = AddPoint(rect, GetBezierPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
                }
                foreach (float t in GetBezierExtremes(points[i].Y, points[i + 1].Y, points[i + 2].Y, points[i + 3].Y))
                {
                    rect = AddPoint(rect, GetBezierPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
                }
            }
            // 3 点に満たない余りの点はそのまま含める
            for (i++; i < points.Length; i++)
            {
                rect = AddPoint(rect, points[i]);
            }
            return rect;
        }

        /// <summary>
        /// 3 次ベジェの一軸について、0 &lt; t &lt; 1 の極値の t を返します。
        /// </summary>
        private static float[] GetBezierExtremes(float p0, float p1, float p2, float p3)
        {
            // B'(t)/3 = a t^2 + b t + c
            double a = -p0 + 3 * p1 - 3 * p2 + p3;
            // From B'(t)/3 = (p1-p0)(1-t)^2 + 2(p2-p1)(1-t)t + (p3-p2)t^2, expanding gives these
            // a, b and c. The common factor 3 does not move the roots.
            double b = 2 * (p0 - 2 * p1 + p2);
            double c = p1 - p0;
            double[] roots;
            // A near-zero a leaves a linear derivative, where the quadratic formula would divide
            // by almost zero. The linear root -c/b is used instead, or no root when b is also near
            // zero.
            if (Math.Abs(a) < 1e-12)
            {
                roots = Math.Abs(b) < 1e-12 ? new double[0] : new double[] { -c / b };
            }
            else
            {
                double d = b * b - 4 * a * c;
                // A negative discriminant means the derivative never reaches zero on this axis, so
                // the end points alone bound it.
                if (d < 0)
                {
                    roots = new double[0];
                }
                else
                {
                    double sq = Math.Sqrt(d);
                    roots = new double[] { (-b + sq) / (2 * a), (-b - sq) / (2 * a) };
                }
            }
            // Roots at or beyond 0 and 1 are dropped because t = 0 and t = 1 are the end points,
            // which the caller adds directly.
            return Array.ConvertAll(Array.FindAll(roots, t => 0 < t && t < 1), t => (float)t);
        }

        /// <summary>
        /// 3 次ベジェ上の t の位置を返します。
        /// </summary>
        private static PointF GetBezierPoint(PointF p0, PointF p1, PointF p2, PointF p3, float t)
        {
            // These are the cubic Bernstein weights and they sum to 1. Example: t = 0.5 gives
            // 0.125, 0.375, 0.375 and 0.125.
            float u = 1 - t;
            float w0 = u * u * u;
            float w1 = 3 * u * u * t;
            float w2 = 3 * u * t * t;
            float w3 = t * t * t;
            return new PointF(w0 * p0.X + w1 * p1.X + w2 * p2.X + w3 * p3.X,
                              w0 * p0.Y + w1 * p1.Y + w2 * p2.Y + w3 * p3.Y);
        }

        #endregion

        #region 回転・角度

        /// <summary>
        /// 中心座標を軸に座標を回転します。
        /// </summary>
        /// <param name="center">回転の中心</param>
        /// <param name="point">回転する座標</param>
        /// <param name="angle">角度(度)</param>
        public static PointF SpinPoint(PointF center, PointF point, float angle)
        {
            double rad = angle * Math.PI / 180.0;
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);
            double dx = point.X - center.X;
            double dy = point.Y - center.Y;
            // This is the standard rotation formula; with Y pointing down, a positive angle turns
            // clockwise on screen. Example: center (0, 0), point (1, 0) and 90 degrees give (0,
            // 1), below the center.
            return new PointF((float)(center.X + dx * cos - dy * sin),
                              (float)(center.Y + dx * sin + dy * cos));
        }

        /// <summary>
        /// 中心座標を軸に座標配列を回転します(新しい配列を返します)。
        /// </summary>
        public static PointF[] SpinPoints(PointF center, PointF[] points, float angle)
        {
            // ConvertAll builds a new array and leaves the input as is.
            return Array.ConvertAll(points, p => SpinPoint(center, p, angle));
        }

        /// <summary>
        /// 角度を 0 以上 360 未満に正規化します。
        /// </summary>
        public static float OptimizationAngle(float angle)
        {
            // C# % keeps the sign of the dividend, so -30 % 360 = -30, and adding 360 gives 330.
            float ret = angle % 360f;
            if (ret < 0f)
            {
                ret += 360f;
            }
            // 負の極小値を足した結果 360 になる場合
            return ret >= 360f ? 0f : ret;
        }

        /// <summary>
        /// 中心から start への向きを中心から end への向きに回す角度(-180 より大きく 180 以下)を返します。
        /// </summary>
        public static float GetAngle(PointF center, PointF start, PointF end)
        {
            double a1 = Math.Atan2(start.Y - center.Y, start.X - center.X);
            double a2 = Math.Atan2(end.Y - center.Y, end.X - center.X);
            // The raw difference of two Atan2 results lies between -360 and 360, and folding it
            // into (-180, 180] gives the shorter turn. Example: start at 170 degrees and end at
            // -170 gives -340, plus 360 = 20.
            double deg = (a2 - a1) * 180.0 / Math.PI;
            if (deg <= -180.0)
            {
                deg += 360.0;
            }
            else if (180.0 < deg)
            {
                deg -= 360.0;
            }
            return (float)deg;
        }

        /// <summary>
        /// 二点間の距離を返します。
        /// </summary>
        public static float GetPointDistance(PointF a, PointF b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        #endregion

        #region 線分

        /// <summary>
        /// 線分 a1-a2 と線分 b1-b2 が交差(接触を含む)するかどうかを返します。
        /// </summary>
        public static bool CheckCrossLineSegment(PointF a1, PointF a2, PointF b1, PointF b2)
        {
            double d1 = Cross(b1, b2, a1);
            double d2 = Cross(b1, b2, a2);
            double d3 = Cross(a1, a2, b1);
            double d4 = Cross(a1, a2, b2);
            // When both cross products are zero, a1 and a2 lie on the line through b1 and b2. The
            // side test below would then pass even for separate segments, so overlap of their X
            // and Y ranges is checked instead.
            if (d1 == 0 && d2 == 0)
            {
                // 同一直線上の場合は範囲が重なるかで判定
                return Math.Min(a1.X, a2.X) <= Math.Max(b1.X, b2.X) && Math.Min(b1.X, b2.X) <= Math.Max(a1.X, a2.X) &&
                       Math.Min(a1.Y, a2.Y) <= Math.Max(b1.Y, b2.Y) && Math.Min(b1.Y, b2.Y) <= Math.Max(a1.Y, a2.Y);
            }
            // Each product at or below 0 means the ends of one segment lie on opposite sides of
            // the other's line, or on it; zero covers touching end points.
            return d1 * d2 <= 0 && d3 * d4 <= 0;
        }

        /// <summary>
        /// 直線 a1-a2 と直線 b1-b2 の交点を返します。平行な場合は PointF.Empty を返します。
        /// </summary>
        public static PointF GetCrossPoint(PointF a1, PointF a2, PointF b1, PointF b2)
        {
            double ax = a2.X - a1.X;
            double ay = a2.Y - a1.Y;
            double bx = b2.X - b1.X;
            double by = b2.Y - b1.Y;
            // den is the cross product of the two directions, and 0 means the lines are parallel
            // or one has zero length. PointF.Empty is (0, 0), the same as a real crossing at the
            // origin.
            double den = ax * by - ay * bx;
            if (den == 0)
            {
                return PointF.Empty;
            }
            // By Cramer's rule, t is the position along a1-a2. It is not limited to 0..1, so the
            // point may lie beyond either segment's ends.
            double t = ((b1.X - a1.X) * by - (b1.Y - a1.Y) * bx) / den;
            return new PointF((float)(a1.X + ax * t), (float)(a1.Y + ay * t));
        }

        /// <summary>
        /// 線分 p1-p2 に対して点 p がどちら側にあるか(外積)
        /// </summary>
        private static double Cross(PointF p1, PointF p2, PointF p)
        {
            // The sign tells which side of the line p lies on, and zero means on the line. The
            // differences are taken in float and the products in double.
            return (double)(p2.X - p1.X) * (p.Y - p1.Y) - (double)(p2.Y - p1.Y) * (p.X - p1.X);
        }

        #endregion
    }
}
