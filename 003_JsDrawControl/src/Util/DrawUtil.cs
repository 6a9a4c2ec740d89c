/*
 * Renders shapes, images and text with GDI+ from the control's data sets. Each shape is first
 * built as a GraphicsPath from points or a rectangle. Overloads that take a CoordConverter first
 * map the geometry through ConvPoint, ConvPoints or ConvRect for the given ScaleCoordDirection.
 * The path then goes to FillPath (a brush sized to the path bounds), DrawPath (a pen with optional
 * CustomCap anchors), or both, with the fill painted first. Line widths pass through ConvSize;
 * frame overloads instead use the larger of the converted item width and the frame's own width.
 * Text and images are sized from a target DPI that includes zoom. Paths, pens, brushes and caps
 * are created per call and disposed before the call returns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using JsDrawControl.DataSet;

namespace JsDrawControl.Util
{
    /// <summary>
    /// 描画ユーティリティー
    /// </summary>
    /// <remarks>
    /// 座標変換付きのメソッドはスケール座標の図形を変換方向に従ってアイテム座標またはスクリーン座標に変換して描画します。
    /// 座標変換の無いメソッドは描画先の座標(ピクセル)をそのまま使用します。
    /// DrawDataSet は塗りつぶし後に線を描画、FillDataSet は塗りつぶしのみ、LineDataSet は線のみを描画します。
    /// (DrawDataSet 枠, 線幅) は配置枠で、枠のスタイルにアイテムの線幅を反映して描画します。
    /// </remarks>
    public static class DrawUtil
    {
        #region ブラシの作成

        /// <summary>
        /// ブラシスタイルに従って塗りつぶし用のブラシを作成します。
        /// </summary>
        /// <param name="style">ブラシスタイル</param>
        /// <param name="foreColor">前景色</param>
        /// <param name="backColor">背景色</param>
        /// <param name="bounds">塗りつぶす範囲(グラデーションの基準)</param>
        /// <returns>ブラシ(呼び出し元で破棄すること)</returns>
        public static Brush CreateFillBrush(BrushStyle style, Color foreColor, Color backColor, RectangleF bounds)
        {
            // ハッチ
            if (BrushStyle.ForwardDiagonal <= style && style <= BrushStyle.ZigZag)
            {
                // This works by name: every BrushStyle from ForwardDiagonal to ZigZag must have a
                // HatchStyle member of the same name, or Enum.Parse throws. The range check also
                // relies on those BrushStyle members being declared contiguously.
                HatchStyle hatch = (HatchStyle)Enum.Parse(typeof(HatchStyle), style.ToString());
                return new HatchBrush(hatch, foreColor, backColor);
            }

            // グラデーションは幅・高さが 0 の範囲では作成できないため最低 1 とする
            RectangleF b = new RectangleF(bounds.X, bounds.Y, Math.Max(bounds.Width, 1f), Math.Max(bounds.Height, 1f));
            // center is used only by the radial styles that start from the middle; the corner
            // styles pass their own corner of b.
            PointF center = new PointF(b.X + b.Width / 2f, b.Y + b.Height / 2f);

            switch (style)
            {
                case BrushStyle.None:
                    return new SolidBrush(Color.Transparent);
                case BrushStyle.GrTopToBtm:
                    // With isAngleScaleable true, the angle is measured clockwise in y-down space,
                    // so 90° runs from foreColor at the top to backColor at the bottom, 0° runs
                    // left to right, and 45° runs from the top-left to the bottom-right corner.
                    return new LinearGradientBrush(b, foreColor, backColor, 90f, true);
                case BrushStyle.GrBtmToTop:
                    return new LinearGradientBrush(b, foreColor, backColor, 270f, true);
                case BrushStyle.GrHorMidToOut:
                    // The MidToOut styles pass backColor as the edge colour and foreColor as the
                    // middle, so foreColor peaks in the centre band. The OutToMid styles swap the
                    // two colours.
                    return CreateTriangularBrush(b, backColor, foreColor, 90f);
                case BrushStyle.GrHorOutToMid:
                    return CreateTriangularBrush(b, foreColor, backColor, 90f);
                case BrushStyle.GrLeftToRight:
                    return new LinearGradientBrush(b, foreColor, backColor, 0f, true);
                case BrushStyle.GrRightToLeft:
                    return new LinearGradientBrush(b, foreColor, backColor, 180f, true);
                case BrushStyle.GrVerMidToOut:
                    return CreateTriangularBrush(b, backColor, foreColor, 0f);
                case BrushStyle.GrVerOutToMid:
                    return CreateTriangularBrush(b, foreColor, backColor, 0f);
                case BrushStyle.GrCenterToOut:
                    return CreateRadialBrush(b, center, foreColor, backColor);
                case BrushStyle.GrOutToCenter:
                    // OutToCenter only swaps the colours of CenterToOut: backColor is at the
                    // centre and foreColor at the rim.
                    return CreateRadialBrush(b, center, backColor, foreColor);
                case BrushStyle.GrLtRbMidToOut:
                    return CreateTriangularBrush(b, backColor, foreColor, 135f);
                case BrushStyle.GrLbRtMidToOut:
                    return CreateTriangularBrush(b, backColor, foreColor, 45f);
                case BrushStyle.GrLtRbOutToMid:
                    return CreateTriangularBrush(b, foreColor, backColor, 135f);
                case BrushStyle.GrLdRtOutToMid:
                    return CreateTriangularBrush(b, foreColor, backColor, 45f);
                case BrushStyle.GrOutToLeftBtm:
                    // The corner styles put the centre of the radial gradient on a corner of b.
                    // backColor is at that corner and shades to foreColor across the rectangle.
                    return CreateRadialBrush(b, new PointF(b.Left, b.Bottom), backColor, foreColor);
                case BrushStyle.GrOutToRightBtm:
                    return CreateRadialBrush(b, new PointF(b.Right, b.Bottom), backColor, foreColor);
                case BrushStyle.GrOutToLeftTop:
                    return CreateRadialBrush(b, new PointF(b.Left, b.Top), backColor, foreColor);
                case BrushStyle.GrOutToRightTop:
                    return CreateRadialBrush(b, new PointF(b.Right, b.Top), backColor, foreColor);
                case BrushStyle.GrCenterToLeftTop:
                    // The CenterTo styles keep foreColor over the half of the rectangle behind the
                    // centre and shade to backColor toward the named corner; 225° points up and to
                    // the left.
                    return CreateHalfBrush(b, foreColor, backColor, 225f);
                case BrushStyle.GrCenterToRightTop:
                    return CreateHalfBrush(b, foreColor, backColor, 315f);
                case BrushStyle.GrCenterToLeftBtm:
                    return CreateHalfBrush(b, foreColor, backColor, 135f);
                case BrushStyle.GrCenterToRightBtm:
                    return CreateHalfBrush(b, foreColor, backColor, 45f);
                case BrushStyle.GrRightBtmToLeftTop:
                    return new LinearGradientBrush(b, foreColor, backColor, 225f, true);
                case BrushStyle.GrLeftBtmToRightTop:
                    return new LinearGradientBrush(b, foreColor, backColor, 315f, true);
                case BrushStyle.GrRightTopToLeftBtm:
                    return new LinearGradientBrush(b, foreColor, backColor, 135f, true);
                case BrushStyle.GrLeftTopToRightBtm:
                    return new LinearGradientBrush(b, foreColor, backColor, 45f, true);
                default:
                    // Solid(及び未定義の値)は前景色で塗りつぶす
                    return new SolidBrush(foreColor);
            }
        }

        /// <summary>
        /// 両端が edgeColor、中央が midColor のグラデーションブラシ
        /// </summary>
        private static Brush CreateTriangularBrush(RectangleF b, Color edgeColor, Color midColor, float angle)
        {
            LinearGradientBrush brush = new LinearGradientBrush(b, edgeColor, midColor, angle, true);
            // Focus 0.5 puts the peak of the blend at the middle, so midColor sits at the centre
            // and both ends fade to edgeColor; in a 100-wide rectangle at 0°, x=50 is midColor and
            // x=0 and x=100 are edgeColor.
            brush.SetBlendTriangularShape(0.5f);
            return brush;
        }

        /// <summary>
        /// 中央から angle 方向の端へ fromColor から toColor に変わるグラデーションブラシ(手前半分は fromColor)
        /// </summary>
        private static Brush CreateHalfBrush(RectangleF b, Color fromColor, Color toColor, float angle)
        {
            LinearGradientBrush brush = new LinearGradientBrush(b, fromColor, toColor, angle, true);
            Blend blend = new Blend(3);
            // The factors stay 0 (pure fromColor) from position 0 to 0.5 and then rise to 1 (pure
            // toColor) at the end, so the colour only changes on the half past the centre.
            blend.Positions = new float[] { 0f, 0.5f, 1f };
            blend.Factors = new float[] { 0f, 0f, 1f };
            brush.Blend = blend;
            return brush;
        }

        /// <summary>
        /// center が centerColor、範囲の外側に向かって surroundColor に変わる放射グラデーションブラシ
        /// </summary>
        private static Brush CreateRadialBrush(RectangleF b, PointF center, Color centerColor, Color surroundColor)
        {
            // 中心から最も遠い角を通る楕円で範囲全体を覆う
            float rx = Math.Max(center.X - b.Left, b.Right - center.X) * 1.41422f;
            // Scaling each half extent by about √2 makes the axis-aligned ellipse pass through the
            // farthest corner. For a 100×50 rectangle with its centre in the middle, rx ≈ 70.7 and
            // ry ≈ 35.4, and the corner (50,25) gives 0.5 + 0.5 = 1 in the ellipse equation. For a
            // corner centre the extents are the full width and height, so the whole rectangle is
            // still inside the ellipse.
            float ry = Math.Max(center.Y - b.Top, b.Bottom - center.Y) * 1.41422f;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(center.X - rx, center.Y - ry, rx * 2f, ry * 2f);
                PathGradientBrush brush = new PathGradientBrush(path);
                brush.CenterPoint = center;
                brush.CenterColor = centerColor;
                // A single surround colour is used for the whole rim of the ellipse path.
                brush.SurroundColors = new Color[] { surroundColor };
                return brush;
            }
        }

        #endregion

        #region 座標変換(変換方向)

        /// <summary>
        /// 変換方向に従って座標を変換
        /// </summary>
        private static PointF ConvPoint(CoordConverter c, ScaleCoordDirection d, PointF p)
        {
            // Any direction other than ScaleToItem, including ScaleToScreenCoordOnly, maps points
            // to the screen.
            return d == ScaleCoordDirection.ScaleToItem ? c.ConvScaleToItemPoint(p) : c.ConvScaleToScreenPoint(p);
        }

        /// <summary>
        /// 変換方向に従って座標配列を変換
        /// </summary>
        private static PointF[] ConvPoints(CoordConverter c, ScaleCoordDirection d, PointF[] p)
        {
            return d == ScaleCoordDirection.ScaleToItem ? c.ConvScaleToItemPoints(p) : c.ConvScaleToScreenPoints(p);
        }

        /// <summary>
        /// 変換方向に従って矩形を変換
        /// </summary>
        private static RectangleF ConvRect(CoordConverter c, ScaleCoordDirection d, RectangleF r)
        {
            // The location and the two lengths are converted separately. With
            // ScaleToScreenCoordOnly, only the corner moves to the screen and the width and height
            // stay as given.
            return new RectangleF(ConvPoint(c, d, r.Location), new SizeF(ConvSize(c, d, r.Width), ConvSize(c, d, r.Height)));
        }

        /// <summary>
        /// 変換方向に従ってサイズを変換(ScaleToScreenCoordOnly は座標のみ変換しサイズはそのまま)
        /// </summary>
        private static float ConvSize(CoordConverter c, ScaleCoordDirection d, float s)
        {
            // With ScaleToScreenCoordOnly, sizes such as line widths pass through unchanged, so
            // they are treated as pixels while positions are still converted.
            switch (d)
            {
                case ScaleCoordDirection.ScaleToItem:
                    return c.ConvScaleToItemSize(s);
                case ScaleCoordDirection.ScaleToScreen:
                    return c.ConvScaleToScreenSize(s);
                default:
                    return s;
            }
        }

        /// <summary>
        /// 変換方向に従って描画先の解像度(ズーム込み)を取得
        /// </summary>
        private static float GetTargetDpi(Graphics g, CoordConverter c, ScaleCoordDirection d)
        {
            // With ScaleToScreenCoordOnly, the device resolution is used with no zoom. Otherwise
            // it is the converter's DPI times its zoom; for example, 96 DPI at zoom 1.5 gives 144.
            return d == ScaleCoordDirection.ScaleToScreenCoordOnly ? g.DpiY : c.Dpi * c.Zoom;
        }

        /// <summary>
        /// 配置枠の線幅(アイテムの線幅を変換し、枠の線幅より細くしない)
        /// </summary>
        private static float GetFrameWidth(CoordConverter c, ScaleCoordDirection d, LineDataSet frame, float lineWidth)
        {
            // frame.Width is not converted and acts as a pixel floor. If the item width converts
            // to 1.5 and the frame width is 2, the frame is drawn 2 wide; if it converts to 4, it
            // is drawn 4 wide.
            return Math.Max(ConvSize(c, d, lineWidth), frame.Width);
        }

        #endregion

        #region 共通描画処理

        /// <summary>
        /// パスを塗りつぶす(BrushStyle.None は塗りつぶさない)
        /// </summary>
        private static void FillPath(Graphics g, FillDataSet fill, GraphicsPath path)
        {
            // A None fill is skipped here, so no brush is created and nothing is painted.
            if (fill.Style == BrushStyle.None)
            {
                return;
            }
            // The brush is built from the path's own bounds, so a gradient spans the shape being
            // filled rather than the whole control.
            using (Brush brush = fill.CreateBrush(path.GetBounds()))
            {
                g.FillPath(brush, path);
            }
        }

        /// <summary>
        /// パスの線を描画する(線幅 0 以下は描画しない)。開いた図形には始点・終点のアンカーを付ける。
        /// </summary>
        private static void DrawPath(Graphics g, LineDataSet line, float width, AnchorDataSet start, AnchorDataSet end, GraphicsPath path)
        {
            // A zero or negative width skips the stroke entirely, anchors included. This lets the
            // fill-and-line overloads draw a fill only.
            if (width <= 0f)
            {
                return;
            }
            // Both caps exist before the pen and are disposed in finally, so they are released
            // even if CreatePen or DrawPath throws; a null cap leaves the pen's default end.
            CustomLineCap startCap = CreateAnchorCap(start);
            CustomLineCap endCap = CreateAnchorCap(end);
            try
            {
                using (Pen pen = line.CreatePen(width))
                {
                    if (startCap != null)
                    {
                        // Cap geometry is in pen-width units, so an anchor of size 3 on a 2-pixel
                        // line spans about 6 pixels.
                        pen.CustomStartCap = startCap;
                    }
                    if (endCap != null)
                    {
                        pen.CustomEndCap = endCap;
                    }
                    g.DrawPath(pen, path);
                }
            }
            finally
            {
                if (startCap != null) { startCap.Dispose(); }
                if (endCap != null) { endCap.Dispose(); }
            }
        }

        /// <summary>
        /// アンカーのスタイルに対応するキャップを作成(なしの場合は null)
        /// </summary>
        private static CustomLineCap CreateAnchorCap(AnchorDataSet anchor)
        {
            // A missing anchor or a size of zero or less yields no cap, so that end of the line is
            // drawn plain.
            if (anchor == null || anchor.Size <= 0f)
            {
                return null;
            }
            float s = anchor.Size;
            // Each style maps one-to-one onto a CustomCap factory; any style not listed, such as a
            // plain end, falls to the default case and gets no cap.
            switch (anchor.Style)
            {
                case AnchorStyle.ArrowAnchor90: return CustomCap.CreateArrowAnchor90(s);
                case AnchorStyle.ArrowAnchor75: return CustomCap.CreateArrowAnchor75(s);
                case AnchorStyle.ArrowAnchor60: return CustomCap.CreateArrowAnchor60(s);
                case AnchorStyle.ArrowAnchor45: return CustomCap.CreateArrowAnchor45(s);
                case AnchorStyle.ArrowAnchor30: return CustomCap.CreateArrowAnchor30(s);
                case AnchorStyle.CrossAnchor: return CustomCap.CreateCrossAnchor(s);
                case AnchorStyle.TriangulAnchor90: return CustomCap.CreateTriangulAnchor90(s);
                case AnchorStyle.TriangulAnchor75: return CustomCap.CreateTriangulAnchor75(s);
                case AnchorStyle.TriangulAnchor60: return CustomCap.CreateTriangulAnchor60(s);
                case AnchorStyle.TriangulAnchor45: return CustomCap.CreateTriangulAnchor45(s);
                case AnchorStyle.TriangulAnchor30: return CustomCap.CreateTriangulAnchor30(s);
                case AnchorStyle.SquareAnchor: return CustomCap.CreateSquareAnchor(s);
                case AnchorStyle.DiamondAnchor: return CustomCap.CreateDiamondAnchor(s);
                case AnchorStyle.CircleAnchor: return CustomCap.CreateCircleAnchor(s);
                case AnchorStyle.FillTriangulAnchor90: return CustomCap.CreateFillTriangulAnchor90(s);
                case AnchorStyle.FillTriangulAnchor75: return CustomCap.CreateFillTriangulAnchor75(s);
                case AnchorStyle.FillTriangulAnchor60: return CustomCap.CreateFillTriangulAnchor60(s);
                case AnchorStyle.FillTriangulAnchor45: return CustomCap.CreateFillTriangulAnchor45(s);
                case AnchorStyle.FillTriangulAnchor30: return CustomCap.CreateFillTriangulAnchor30(s);
                case AnchorStyle.FillSquareAnchor: return CustomCap.CreateFillSquareAnchor(s);
                case AnchorStyle.FillDiamondAnchor: return CustomCap.CreateFillDiamondAnchor(s);
                case AnchorStyle.FillCircleAnchor: return CustomCap.CreateFillCircleAnchor(s);
                default: return null;
            }
        }

        /// <summary>
        /// 塗りつぶし後に線を描画する
        /// </summary>
        private static void DrawPath(Graphics g, DrawDataSet draw, float lineWidth, GraphicsPath path)
        {
            // The fill is painted before the outline, so the stroke lies on top of the fill edge.
            // No anchors are passed, because these paths are filled shapes.
            FillPath(g, draw.FillDataSet, path);
            DrawPath(g, draw.LineDataSet, lineWidth, null, null, path);
        }

        /// <summary>
        /// 文字列をパスにして塗りつぶし、線幅があれば輪郭を描画する
        /// </summary>
        /// <param name="emSize">文字の大きさ(描画先のピクセル)</param>
        private static void DrawTextPath(Graphics g, TextDataSet text, float lineWidth, float emSize, string s, RectangleF rect)
        {
            // Only the family and style of the font are used. The size comes from emSize, which
            // the callers have already converted to pixels of the drawing target.
            Font font = text.Font;
            using (GraphicsPath path = new GraphicsPath())
            using (StringFormat format = text.GetStringFormat())
            {
                // The FontStyle flags are cast to int because AddString takes the style as an int.
                // The string is laid out inside rect using the data set's StringFormat.
                path.AddString(s, font.FontFamily, (int)font.Style, emSize, rect, format);
                // The text glyphs are filled like any other path, so gradient and hatch fills work
                // on text. The outline is stroked only when lineWidth is greater than zero.
                FillPath(g, text.FillDataSet, path);
                DrawPath(g, text.LineDataSet, lineWidth, null, null, path);
            }
        }

        #endregion

        #region 図形のパス作成

        private static GraphicsPath LinePath(PointF p1, PointF p2)
        {
            // The single segment is an open figure, so start and end anchors attach to p1 and p2.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(p1, p2);
            return path;
        }

        private static GraphicsPath LinesPath(PointF[] points)
        {
            GraphicsPath path = new GraphicsPath();
            // 書き始め前の空の線(ペンの次の線)は描くものがない
            if (0 < points.Length)
                path.AddLines(points);
            // An empty point array yields an empty path, and an empty path draws nothing.
            return path;
        }

        private static GraphicsPath PolygonPath(PointF[] points)
        {
            // With fewer than three points the points are added as lines, so two points give one
            // open segment; three or more are closed into a polygon.
            GraphicsPath path = new GraphicsPath();
            // 配置途中の 2 点は多角形にならないので線分として描く
            if (points.Length < 3)
                path.AddLines(points);
            else
                path.AddPolygon(points);
            return path;
        }

        private static GraphicsPath RectPath(RectangleF rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            return path;
        }

        private static GraphicsPath EllipsePath(RectangleF rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(rect);
            return path;
        }

        private static GraphicsPath BeziersPath(PointF[] points, bool close)
        {
            GraphicsPath path = new GraphicsPath();
            // AddBeziers reads a start point and then three points per curve, so 7 points make two
            // joined curves.
            path.AddBeziers(points);
            if (close)
            {
                // Closing adds a straight segment from the last point back to the first when the
                // two differ, making the shape fillable.
                path.CloseFigure();
            }
            return path;
        }

        #endregion

        #region 座標変換なしの描画

        /// <summary>
        /// 線を描画します。
        /// </summary>
        public static void DrawLine(Graphics g, LineDataSet line, PointF p1, PointF p2)
        {
            using (GraphicsPath path = LinePath(p1, p2))
            {
                // These overloads use the line width as given, in pixels, with no anchors.
                DrawPath(g, line, line.Width, null, null, path);
            }
        }

        /// <summary>
        /// 多角形の線を描画します。
        /// </summary>
        public static void DrawPolygon(Graphics g, LineDataSet line, PointF[] points)
        {
            using (GraphicsPath path = PolygonPath(points))
            {
                DrawPath(g, line, line.Width, null, null, path);
            }
        }

        /// <summary>
        /// 矩形の線を描画します。
        /// </summary>
        public static void DrawRectangle(Graphics g, LineDataSet line, RectangleF rect)
        {
            using (GraphicsPath path = RectPath(rect))
            {
                DrawPath(g, line, line.Width, null, null, path);
            }
        }

        /// <summary>
        /// 楕円を塗りつぶして線を描画します。
        /// </summary>
        public static void FillEllipse(Graphics g, DrawDataSet draw, RectangleF rect)
        {
            using (GraphicsPath path = EllipsePath(rect))
            {
                // The unconverted line width is used for the ellipse outline.
                DrawPath(g, draw, draw.LineDataSet.Width, path);
            }
        }

        /// <summary>
        /// 矩形を塗りつぶします。
        /// </summary>
        public static void FillRectangle(Graphics g, FillDataSet fill, RectangleF rect)
        {
            using (GraphicsPath path = RectPath(rect))
            {
                FillPath(g, fill, path);
            }
        }

        /// <summary>
        /// 矩形の枠を描画します。
        /// </summary>
        public static void FillRectangle(Graphics g, DrawDataSet frame, float lineWidth, RectangleF rect)
        {
            using (GraphicsPath path = RectPath(rect))
            {
                // The frame is stroked with whichever is thicker, the given item width or the
                // frame's own width; lineWidth 1 and frame width 2 give 2.
                DrawPath(g, frame, Math.Max(lineWidth, frame.LineDataSet.Width), path);
            }
        }

        /// <summary>
        /// 文字列を描画します(フォント・パディング・線幅はテキストデータセットのまま)。
        /// </summary>
        public static void DrawString(Graphics g, TextDataSet text, string s, RectangleF rect)
        {
            // The font size is passed in points and converted to pixels in the next overload.
            DrawString(g, text, text.LineDataSet.Width, text.Font.SizeInPoints, text.Padding, s, rect);
        }

        /// <summary>
        /// 線幅・フォントサイズ(ポイント)・パディングを指定して文字列を描画します。
        /// </summary>
        public static void DrawString(Graphics g, TextDataSet text, float lineWidth, float fontSize, MarginsF padding, string s, RectangleF rect)
        {
            // Points are converted to pixels at the device DPI: 9 pt at 96 DPI gives 9·96/72 = 12
            // px. The padding is applied to rect through CoordUtil.Dwindle before layout.
            DrawTextPath(g, text, lineWidth, fontSize * g.DpiY / 72f, s, CoordUtil.Dwindle(rect, padding));
        }

        #endregion

        #region 座標変換ありの描画(線)

        /// <summary>
        /// 始点・終点のアンカー付きで線を描画します。
        /// </summary>
        public static void DrawLine(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet line, AnchorDataSet start, AnchorDataSet end, PointF p1, PointF p2)
        {
            using (GraphicsPath path = LinePath(ConvPoint(c, d, p1), ConvPoint(c, d, p2)))
            {
                // The endpoints and the width are converted in the same direction, so the line
                // keeps its thickness relative to the geometry at any zoom.
                DrawPath(g, line, ConvSize(c, d, line.Width), start, end, path);
            }
        }

        /// <summary>
        /// 配置枠の線をアンカー付きで描画します。
        /// </summary>
        public static void DrawLine(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet frame, AnchorDataSet start, AnchorDataSet end, float lineWidth, PointF p1, PointF p2)
        {
            using (GraphicsPath path = LinePath(ConvPoint(c, d, p1), ConvPoint(c, d, p2)))
            {
                // Frame lines use GetFrameWidth rather than ConvSize, so a thin item line still
                // gives a visible frame.
                DrawPath(g, frame, GetFrameWidth(c, d, frame, lineWidth), start, end, path);
            }
        }

        /// <summary>
        /// 折れ線を描画します。
        /// </summary>
        public static void DrawPolyLine(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet line, PointF[] points)
        {
            using (GraphicsPath path = LinesPath(ConvPoints(c, d, points)))
            {
                // Without anchors, the polyline is a plain open figure.
                DrawPath(g, line, ConvSize(c, d, line.Width), null, null, path);
            }
        }

        /// <summary>
        /// 配置枠の折れ線を描画します。
        /// </summary>
        public static void DrawPolyLine(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet frame, float lineWidth, PointF[] points)
        {
            // Passing null anchors draws the frame polyline without caps.
            DrawPolyLine(g, c, d, frame, null, null, lineWidth, points);
        }

        /// <summary>
        /// 配置枠の折れ線をアンカー付きで描画します。
        /// </summary>
        public static void DrawPolyLine(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet frame, AnchorDataSet start, AnchorDataSet end, float lineWidth, PointF[] points)
        {
            using (GraphicsPath path = LinesPath(ConvPoints(c, d, points)))
            {
                DrawPath(g, frame, GetFrameWidth(c, d, frame, lineWidth), start, end, path);
            }
        }

        /// <summary>
        /// ベジェ曲線をアンカー付きで描画します。
        /// </summary>
        public static void DrawBeziers(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet line, AnchorDataSet start, AnchorDataSet end, PointF[] points)
        {
            using (GraphicsPath path = BeziersPath(ConvPoints(c, d, points), false))
            {
                // An open Bezier takes anchors at its first and last points.
                DrawPath(g, line, ConvSize(c, d, line.Width), start, end, path);
            }
        }

        /// <summary>
        /// 閉じたベジェ曲線の線を描画します。
        /// </summary>
        public static void DrawCloseBeziers(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet line, PointF[] points)
        {
            using (GraphicsPath path = BeziersPath(ConvPoints(c, d, points), true))
            {
                // A closed Bezier is drawn without anchors because it has no open ends.
                DrawPath(g, line, ConvSize(c, d, line.Width), null, null, path);
            }
        }

        /// <summary>
        /// 多角形の線を描画します。
        /// </summary>
        public static void DrawPolygon(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet line, PointF[] points)
        {
            using (GraphicsPath path = PolygonPath(ConvPoints(c, d, points)))
            {
                DrawPath(g, line, ConvSize(c, d, line.Width), null, null, path);
            }
        }

        /// <summary>
        /// 矩形の線を描画します。
        /// </summary>
        public static void DrawRectangle(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet line, RectangleF rect)
        {
            using (GraphicsPath path = RectPath(ConvRect(c, d, rect)))
            {
                DrawPath(g, line, ConvSize(c, d, line.Width), null, null, path);
            }
        }

        /// <summary>
        /// 楕円の線を描画します。
        /// </summary>
        public static void DrawEllipse(Graphics g, CoordConverter c, ScaleCoordDirection d, LineDataSet line, RectangleF rect)
        {
            using (GraphicsPath path = EllipsePath(ConvRect(c, d, rect)))
            {
                DrawPath(g, line, ConvSize(c, d, line.Width), null, null, path);
            }
        }

        #endregion

        #region 座標変換ありの描画(塗りつぶし)

        /// <summary>
        /// 閉じたベジェ曲線を塗りつぶして線を描画します。
        /// </summary>
        public static void FillCloseBeziers(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet draw, PointF[] points)
        {
            using (GraphicsPath path = BeziersPath(ConvPoints(c, d, points), true))
            {
                DrawPath(g, draw, ConvSize(c, d, draw.LineDataSet.Width), path);
            }
        }

        /// <summary>
        /// 閉じたベジェ曲線を塗りつぶします。
        /// </summary>
        public static void FillCloseBeziers(Graphics g, CoordConverter c, ScaleCoordDirection d, FillDataSet fill, PointF[] points)
        {
            using (GraphicsPath path = BeziersPath(ConvPoints(c, d, points), true))
            {
                FillPath(g, fill, path);
            }
        }

        /// <summary>
        /// 閉じたベジェ曲線の配置枠を描画します。
        /// </summary>
        public static void FillCloseBeziers(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet frame, float lineWidth, PointF[] points)
        {
            using (GraphicsPath path = BeziersPath(ConvPoints(c, d, points), true))
            {
                // The frame overloads take frame.LineDataSet for the width floor and still fill
                // the frame with frame's FillDataSet before stroking.
                DrawPath(g, frame, GetFrameWidth(c, d, frame.LineDataSet, lineWidth), path);
            }
        }

        /// <summary>
        /// 楕円を塗りつぶして線を描画します。
        /// </summary>
        public static void FillEllipse(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet draw, RectangleF rect)
        {
            using (GraphicsPath path = EllipsePath(ConvRect(c, d, rect)))
            {
                DrawPath(g, draw, ConvSize(c, d, draw.LineDataSet.Width), path);
            }
        }

        /// <summary>
        /// 楕円を塗りつぶします。
        /// </summary>
        public static void FillEllipse(Graphics g, CoordConverter c, ScaleCoordDirection d, FillDataSet fill, RectangleF rect)
        {
            using (GraphicsPath path = EllipsePath(ConvRect(c, d, rect)))
            {
                FillPath(g, fill, path);
            }
        }

        /// <summary>
        /// 楕円の配置枠を描画します。
        /// </summary>
        public static void FillEllipse(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet frame, float lineWidth, RectangleF rect)
        {
            using (GraphicsPath path = EllipsePath(ConvRect(c, d, rect)))
            {
                DrawPath(g, frame, GetFrameWidth(c, d, frame.LineDataSet, lineWidth), path);
            }
        }

        /// <summary>
        /// 多角形を塗りつぶして線を描画します。
        /// </summary>
        public static void FillPolygon(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet draw, PointF[] points)
        {
            using (GraphicsPath path = PolygonPath(ConvPoints(c, d, points)))
            {
                DrawPath(g, draw, ConvSize(c, d, draw.LineDataSet.Width), path);
            }
        }

        /// <summary>
        /// 多角形を塗りつぶします。
        /// </summary>
        public static void FillPolygon(Graphics g, CoordConverter c, ScaleCoordDirection d, FillDataSet fill, PointF[] points)
        {
            using (GraphicsPath path = PolygonPath(ConvPoints(c, d, points)))
            {
                FillPath(g, fill, path);
            }
        }

        /// <summary>
        /// 多角形の配置枠を描画します。
        /// </summary>
        public static void FillPolygon(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet frame, float lineWidth, PointF[] points)
        {
            using (GraphicsPath path = PolygonPath(ConvPoints(c, d, points)))
            {
                DrawPath(g, frame, GetFrameWidth(c, d, frame.LineDataSet, lineWidth), path);
            }
        }

        /// <summary>
        /// 矩形を塗りつぶして線を描画します。
        /// </summary>
        public static void FillRectangle(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet draw, RectangleF rect)
        {
            using (GraphicsPath path = RectPath(ConvRect(c, d, rect)))
            {
                DrawPath(g, draw, ConvSize(c, d, draw.LineDataSet.Width), path);
            }
        }

        /// <summary>
        /// 矩形を塗りつぶします。
        /// </summary>
        public static void FillRectangle(Graphics g, CoordConverter c, ScaleCoordDirection d, FillDataSet fill, RectangleF rect)
        {
            using (GraphicsPath path = RectPath(ConvRect(c, d, rect)))
            {
                FillPath(g, fill, path);
            }
        }

        /// <summary>
        /// 矩形の配置枠を描画します。
        /// </summary>
        public static void FillRectangle(Graphics g, CoordConverter c, ScaleCoordDirection d, DrawDataSet frame, float lineWidth, RectangleF rect)
        {
            using (GraphicsPath path = RectPath(ConvRect(c, d, rect)))
            {
                DrawPath(g, frame, GetFrameWidth(c, d, frame.LineDataSet, lineWidth), path);
            }
        }

        #endregion

        #region 座標変換ありの描画(イメージ・文字列)

        /// <summary>
        /// イメージをパディング・レイアウト・DPI に従って描画します。
        /// </summary>
        public static void DrawImage(Graphics g, CoordConverter c, ScaleCoordDirection d, ImageDataSet imageDataSet, RectangleF rect)
        {
            Image image = imageDataSet.Image;
            if (image == null)
            {
                return;
            }
            // The padding is applied in scale coordinates before conversion, so it scales with
            // zoom in the same way as rect.
            RectangleF area = ConvRect(c, d, CoordUtil.Dwindle(rect, imageDataSet.Padding));

            // 原寸(DPI 未指定の場合はイメージの解像度、それも無い場合は 96 DPI)を描画先のピクセルに換算
            float targetDpi = GetTargetDpi(g, c, d);
            float dpiX = 0 < imageDataSet.Dpi ? imageDataSet.Dpi : image.HorizontalResolution;
            float dpiY = 0 < imageDataSet.Dpi ? imageDataSet.Dpi : image.VerticalResolution;
            dpiX = 0 < dpiX ? dpiX : 96f;
            dpiY = 0 < dpiY ? dpiY : 96f;
            // The native size is in target pixels. A 200-px-wide image at 72 DPI on a 144-DPI
            // target gives 200·144/72 = 400 px.
            SizeF size = new SizeF(image.Width * targetDpi / dpiX, image.Height * targetDpi / dpiY);

            // The saved state lets Restore in finally undo the clip even if drawing throws, so the
            // caller's clip is unchanged afterward.
            GraphicsState state = g.Save();
            try
            {
                // 描画範囲の外には描かない(呼び出し元のクリップとの積)
                g.SetClip(area, CombineMode.Intersect);
                switch (imageDataSet.Layout)
                {
                    case ImageLayout.None:
                        // None draws the image at its native size from the top-left corner; any
                        // overflow is clipped.
                        g.DrawImage(image, new RectangleF(area.Location, size));
                        break;
                    case ImageLayout.Center:
                        // Center may give a negative offset when the image is larger than the
                        // area; the clip then trims both sides evenly.
                        g.DrawImage(image, new RectangleF(area.X + (area.Width - size.Width) / 2f,
                            area.Y + (area.Height - size.Height) / 2f, size.Width, size.Height));
                        break;
                    case ImageLayout.Stretch:
                        // Stretch ignores the native size and aspect ratio and fills the area
                        // exactly.
                        g.DrawImage(image, area);
                        break;
                    case ImageLayout.Tile:
                        using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
                        {
                            // The translation anchors the first tile at the area's top-left corner
                            // rather than at the origin of the Graphics.
                            brush.TranslateTransform(area.X, area.Y);
                            // The scale is prepended, so each tile is resized to the native size
                            // before the translation moves it; the scale factors are 2 in the
                            // 400-px example.
                            brush.ScaleTransform(size.Width / image.Width, size.Height / image.Height);
                            g.FillRectangle(brush, area);
                        }
                        break;
                    default:
                        // Zoom: 縦横比を保って範囲内に最大で中央に配置
                        float rate = Math.Min(area.Width / size.Width, area.Height / size.Height);
                        float w = size.Width * rate;
                        float h = size.Height * rate;
                        g.DrawImage(image, new RectangleF(area.X + (area.Width - w) / 2f, area.Y + (area.Height - h) / 2f, w, h));
                        break;
                }
            }
            finally
            {
                g.Restore(state);
            }
        }

        /// <summary>
        /// 文字列をテキストデータセット(フォント・パディング・配置・色・輪郭)に従って描画します。
        /// </summary>
        public static void DrawString(Graphics g, CoordConverter c, ScaleCoordDirection d, TextDataSet text, string s, RectangleF rect)
        {
            // フォントのポイントを描画先のピクセルに換算(ズーム込み)
            float emSize = text.Font.SizeInPoints * GetTargetDpi(g, c, d) / 72f;
            // The outline width and the padded rectangle are converted in the same direction as
            // emSize, so the glyphs, the outline and the layout box scale together.
            DrawTextPath(g, text, ConvSize(c, d, text.LineDataSet.Width), emSize, s,
                ConvRect(c, d, CoordUtil.Dwindle(rect, text.Padding)));
        }

        #endregion
    }
}
