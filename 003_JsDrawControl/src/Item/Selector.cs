/*
 * Holds the hit-test outlines for one drawing item and answers two questions about them: which
 * part lies under a layout point (Contains), and how a layout rectangle relates to the outlines
 * (Overlap). Outlines are stored as one or more point arrays in item coordinates, and each
 * SetSelect method replaces all of them. Contains maps the point into item space and undoes the
 * item's rotation, while Overlap goes the other way and rotates and converts the outlines into
 * layout space. Bezier types are flattened into polylines first. The select point type decides
 * whether interiors count and which index is returned.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using JsDrawControl.Util;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテムの当たり判定領域（セレクター）を提供するクラスです。
    /// 領域はアイテム座標（回転前）で保持し、判定時に親アイテムの回転とグループの位置を適用します。
    /// </summary>
    public class Selector : IDisposable
    {
        #region "定数定義"
        /// <summary>
        /// ベジェ曲線1区間あたりの分割数
        /// </summary>
        private const int BEZIER_DIVISION = 16;
        #endregion

        #region "メンバ変数"
        /// <summary>
        /// このセレクターを持つアイテム
        /// </summary>
        protected DrawItemBase _parent;

        /// <summary>
        /// 選択点タイプ
        /// </summary>
        protected SelectPointType _selectPointType;

        /// <summary>
        /// 名称
        /// </summary>
        protected string _name;

        /// <summary>
        /// 有効、無効
        /// </summary>
        protected bool _enabled;

        /// <summary>
        /// 判定領域の点列のリスト（アイテム座標）
        /// </summary>
        protected List<PointF[]> _pointsList;

        /// <summary>
        /// Set after the first run of Dispose(bool); the guard at its top skips the release on
        /// later calls.
        /// </summary>
        protected bool disposed;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="parent">このセレクターを持つアイテム</param>
        /// <param name="selectPointType">選択点タイプ</param>
        /// <param name="name">名称</param>
        public Selector(DrawItemBase parent, SelectPointType selectPointType, string name)
        {
            _parent = parent;
            _selectPointType = selectPointType;
            _name = name;
            _enabled = true;
            // Starts with no outline, so Contains returns -1 and Overlap returns None until a
            // SetSelect method is called.
            _pointsList = new List<PointF[]>();
        }

        ~Selector()
        {
            // Finalizer path: passing false only drops the references and leaves the list itself
            // untouched.
            Dispose(false);
        }
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 名称を取得します。
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 有効、無効を取得または設定します。
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        #endregion

        #region "判定領域の設定"
        /// <summary>
        /// 矩形を判定領域に設定します。線状のタイプでは矩形の外周が判定対象になります。
        /// </summary>
        /// <param name="rect">矩形（アイテム座標）</param>
        public void SetSelectRect(RectangleF rect)
        {
            // 外周を閉じた点列として保持する
            PointF[] points = new PointF[] {
                new PointF(rect.Left, rect.Top),
                new PointF(rect.Right, rect.Top),
                new PointF(rect.Right, rect.Bottom),
                new PointF(rect.Left, rect.Bottom),
                new PointF(rect.Left, rect.Top) };

            // The repeated first point closes the outline, so the open-polyline test used for line
            // types still checks all four sides: five points give four segments, 0 top, 1 right, 2
            // bottom, 3 left.
            _pointsList.Clear();
            _pointsList.Add(points);
        }

        /// <summary>
        /// 点列を判定領域に設定します。
        /// </summary>
        /// <param name="points">点列（アイテム座標）</param>
        public void SetSelectPoints(PointF[] points)
        {
            _pointsList.Clear();
            if (points != null)
            {
                // The array is cloned, so later changes to the caller's array do not alter the hit
                // area; null leaves the area empty.
                _pointsList.Add((PointF[])points.Clone());
            }
        }

        /// <summary>
        /// 複数の点列を判定領域に設定します。
        /// </summary>
        /// <param name="pointsList">点列のリスト（アイテム座標）</param>
        public void SetSelectPointsList(PointF[][] pointsList)
        {
            _pointsList.Clear();
            if (pointsList != null)
            {
                foreach (PointF[] points in pointsList)
                {
                    // A null entry becomes an empty array instead of being dropped, so list
                    // indexes returned by Contains still match the caller's positions; empty
                    // arrays are skipped during testing.
                    _pointsList.Add(points == null ? new PointF[0] : (PointF[])points.Clone());
                }
            }
        }
        #endregion

        #region "当たり判定"
        /// <summary>
        /// 指定した座標が判定領域に含まれるか判定します。
        /// </summary>
        /// <param name="pt">座標（レイアウト座標）</param>
        /// <param name="margin">判定幅の半分（角は真円）</param>
        /// <returns>当たった部位のインデックス（線状は区間、フリーラインは線、面状は 0）。当たらなければ -1。</returns>
        public int Contains(PointF pt, float margin)
        {
            // 点をアイテム座標に戻し、アイテムの回転を戻してから回転前の領域と比べる
            PointF p = _parent.ConvAbsoluteToLocalPoint(pt);
            // Rotating by minus the item angle around the spin point reverses the rotation that
            // GetAbsolutePoints applies, so the point can be tested against the unrotated stored
            // outline.
            if (_parent.Angle != 0f)
            {
                p = CoordUtil.SpinPoint(_parent.SpinPoint, p, -_parent.Angle);
            }

            // Lists are tried in order and the first hit wins, so where outlines overlap the lower
            // index is reported.
            for (int i = 0; i < _pointsList.Count; i++)
            {
                PointF[] points = GetPathPoints(_pointsList[i]);
                if (points.Length == 0) continue;

                if (IsArea())
                {
                    // Area types hit either inside the polygon or within margin of any edge,
                    // including the closing one, so a click just outside the border still selects;
                    // the list index is returned.
                    if (ContainsPolygon(points, p) || GetNearSegment(points, true, p, margin) >= 0)
                    {
                        return i;
                    }
                }
                else
                {
                    // Line types are tested as an open polyline, so no edge is added between the
                    // last and the first point.
                    int segment = GetNearSegment(points, false, p, margin);
                    if (segment >= 0)
                    {
                        // フリーラインは線のインデックス、ベジェは曲線区間のインデックスを返す
                        if (_selectPointType == SelectPointType.FreeLine) return i;
                        // Each flattened curve contributes BEZIER_DIVISION segments, so dividing
                        // maps back to the curve: segment 37 gives 37 / 16 = 2, the third curve.
                        if (_selectPointType == SelectPointType.Beziers) return segment / BEZIER_DIVISION;
                        // The segment index counts within the matching list only; which list
                        // matched is not part of the result.
                        return segment;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定した矩形と判定領域の重なりを判定します。
        /// </summary>
        /// <param name="rect">矩形（レイアウト座標）</param>
        /// <returns>重なりの種類</returns>
        public OverLapType Overlap(RectangleF rect)
        {
            bool inside = false;
            bool outside = false;
            bool cross = false;

            // Corners in drawing order; rectangle edge j runs from corner j to corner (j + 1)
            // modulo 4.
            PointF[] corners = new PointF[] {
                new PointF(rect.Left, rect.Top),
                new PointF(rect.Right, rect.Top),
                new PointF(rect.Right, rect.Bottom),
                new PointF(rect.Left, rect.Bottom) };

            foreach (PointF[] itemPoints in _pointsList)
            {
                // Outlines are moved into layout space here, the reverse of Contains, so their
                // points compare directly with the rectangle.
                PointF[] points = GetAbsolutePoints(GetPathPoints(itemPoints));
                int count = points.Length;
                if (count == 0) continue;

                foreach (PointF p in points)
                {
                    // The inside and outside flags accumulate over every point of every list, so
                    // Include needs all points of all outlines within the rectangle; points on its
                    // border count as inside.
                    if (rect.Left <= p.X && p.X <= rect.Right && rect.Top <= p.Y && p.Y <= rect.Bottom)
                        inside = true;
                    else
                        outside = true;
                }

                // 辺同士の交差
                int segments = IsArea() ? count : count - 1;
                // Area outlines also test their closing edge through the modulo. The loop stops at
                // the first crossing, and the flag stays set for later lists.
                for (int i = 0; i < segments && !cross; i++)
                {
                    PointF a = points[i];
                    PointF b = points[(i + 1) % count];
                    for (int j = 0; j < 4; j++)
                    {
                        if (CoordUtil.CheckCrossLineSegment(a, b, corners[j], corners[(j + 1) % 4]))
                        {
                            cross = true;
                            break;
                        }
                    }
                }

                // 面状の領域が矩形を内包する場合
                if (IsArea() && ContainsPolygon(points, corners[0]))
                {
                    // When the rectangle lies wholly inside an area outline, no edge crosses and
                    // no point is inside, so testing one corner reports that case as an overlap.
                    cross = true;
                }
            }

            // Example: all points inside gives Include; some inside gives Overlap; all outside but
            // with a crossing edge gives Overlap; no points at all gives None.
            if (inside && !outside) return OverLapType.Include;
            if (inside || cross) return OverLapType.Overlap;
            return OverLapType.None;
        }
        #endregion

        #region "内部処理"
        /// <summary>
        /// 面状（内部も判定対象）のタイプかどうかを取得します。
        /// </summary>
        private bool IsArea()
        {
            return (_selectPointType == SelectPointType.Rectangle
                || _selectPointType == SelectPointType.Polygon
                || _selectPointType == SelectPointType.CloseBeziers);
        }

        /// <summary>
        /// 保持している点列を、判定に使う折れ線の点列に変換します。ベジェは折れ線に分割します。
        /// </summary>
        private PointF[] GetPathPoints(PointF[] points)
        {
            if (_selectPointType != SelectPointType.Beziers && _selectPointType != SelectPointType.CloseBeziers)
            {
                return points;
            }

            // 始点、制御点1、制御点2、終点の 3n+1 点で構成される
            List<PointF> path = new List<PointF>();
            if (0 < points.Length) path.Add(points[0]);
            // Curves share endpoints, so each curve takes three new points after the start.
            // Leftover points that do not complete a group of three are ignored, so 6 points yield
            // one curve.
            for (int i = 0; i + 3 < points.Length; i += 3)
            {
                // k starts at 1 because t = 0 is the start point already added, so n curves
                // flatten to 1 + 16n points.
                for (int k = 1; k <= BEZIER_DIVISION; k++)
                {
                    float t = (float)k / BEZIER_DIVISION;
                    float u = 1f - t;
                    // Cubic Bernstein weights: at k = 8, t = 0.5 and they are 0.125, 0.375, 0.375
                    // and 0.125, summing to 1.
                    float b0 = u * u * u, b1 = 3 * u * u * t, b2 = 3 * u * t * t, b3 = t * t * t;
                    path.Add(new PointF(
                        b0 * points[i].X + b1 * points[i + 1].X + b2 * points[i + 2].X + b3 * points[i + 3].X,
                        b0 * points[i].Y + b1 * points[i + 1].Y + b2 * points[i + 2].Y + b3 * points[i + 3].Y));
                }
            }
            return path.ToArray();
        }

        /// <summary>
        /// アイテム座標の点列に、アイテムの回転とグループの位置を適用してレイアウト座標にします。
        /// </summary>
        private PointF[] GetAbsolutePoints(PointF[] points)
        {
            PointF[] ret = points;
            if (_parent.Angle != 0f)
            {
                ret = CoordUtil.SpinPoints(_parent.SpinPoint, ret, _parent.Angle);
            }
            return _parent.ConvLocalToAbsolutePoints(ret);
        }

        /// <summary>
        /// 指定した点から判定幅内にある最初の区間のインデックスを取得します。無ければ -1。
        /// </summary>
        private static int GetNearSegment(PointF[] points, bool closed, PointF p, float margin)
        {
            // A single point has no segment, so it is hit by plain distance and reports index 0.
            if (points.Length == 1)
            {
                return (CoordUtil.GetPointDistance(points[0], p) <= margin) ? 0 : -1;
            }

            int segments = closed ? points.Length : points.Length - 1;
            for (int i = 0; i < segments; i++)
            {
                if (GetSegmentDistance(points[i], points[(i + 1) % points.Length], p) <= margin)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 点と線分の距離を取得します。
        /// </summary>
        private static float GetSegmentDistance(PointF a, PointF b, PointF p)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            // Squared length. Zero means both ends coincide, as with the repeated closing point of
            // SetSelectRect, and the point distance is used so that nothing is divided by zero.
            float len = dx * dx + dy * dy;
            if (len == 0f)
            {
                return CoordUtil.GetPointDistance(a, p);
            }

            // 線分上の最も近い点（端点では真円になる）
            float t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len;
            // Clamping the projection to the segment makes the ends act as round caps: for a
            // (0,0), b (10,0) and p (15,3), t = 1.5 clamps to 1 and the distance is measured from
            // (10,0), about 5.83.
            t = Math.Max(0f, Math.Min(1f, t));
            return CoordUtil.GetPointDistance(new PointF(a.X + t * dx, a.Y + t * dy), p);
        }

        /// <summary>
        /// 点が多角形の内部にあるかどうかを判定します（偶奇規則）。
        /// </summary>
        private static bool ContainsPolygon(PointF[] points, PointF p)
        {
            bool ret = false;
            // j trails i by one and starts at the last index, so every edge, including the closing
            // one, is visited once.
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                // The first test keeps only edges that straddle the point's Y, which also keeps
                // the divisor from being zero. The second test asks whether the edge crosses the
                // ray to the right of the point. An odd number of crossings means inside.
                if (((points[i].Y > p.Y) != (points[j].Y > p.Y)) &&
                    (p.X < (points[j].X - points[i].X) * (p.Y - points[i].Y) / (points[j].Y - points[i].Y) + points[i].X))
                {
                    ret = !ret;
                }
            }
            return ret;
        }
        #endregion

        #region "Dispose"
        /// <summary>
        /// オブジェクトで使用されているリソースをすべて解放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (_pointsList != null)
                        _pointsList.Clear();
                }
                // Both paths drop the references; after disposal the hit-test methods cannot run
                // because the list is null.
                _pointsList = null;
                _parent = null;
            }
            disposed = true;
        }
        #endregion
    }
}
