/*
 * Tests coordinate conversion, geometry helpers and rectangle drawing. CoordConverter is built
 * with a ruler offset, a scroll position, a unit, a zoom and a dpi. The tests check that its
 * scale, screen and item conversions invert each other and agree for pixel, inch and millimetre
 * units. The CoordUtil checks cover union with an empty rectangle, turning a point about a centre,
 * and classifying how a rectangle lies against an area. A rendered bitmap checks that DrawUtil
 * draws only an outline.
 */
using System.Drawing;
using JsDrawControl;
using JsDrawControl.DataSet;
using JsDrawControl.Util;
using Xunit;

namespace JsDraw.Tests.DrawControl
{
    public class UtilTests
    {
        // Built as JsDrawView and ScreenBuffer build it: ruler offset 22, 96 dpi, ItemOffset as ImageBuffrer sets it.
        [Theory]
        [InlineData(UnitType.Pixel, 1f)]
        [InlineData(UnitType.Inch, 0.5f)]
        [InlineData(UnitType.Millimeter, 2.5f)]
        public void ConverterMapsScaleToScreenAndItemAndBack(UnitType unit, float zoom)
        {
            CoordConverter conv = new CoordConverter(new Point(22, 22), new Point(130, 40), Point.Empty, unit, zoom, 96);
            // ItemOffset is derived from the converter's own ScrollPos minus 200 and 150, so item
            // and screen coordinates differ and the screen-to-item route is really exercised.
            conv.ItemOffset = new Point(conv.ScrollPos.X - 200, conv.ScrollPos.Y - 150);
            PointF p = new PointF(12.5f, 7.25f);

            PointF back = conv.ConvScreenToScalePoint(conv.ConvScaleToScreenPoint(p));
            // Three decimal places absorb float rounding from the zoom and unit factors.
            Assert.Equal(p.X, back.X, 3);
            Assert.Equal(p.Y, back.Y, 3);

            RectangleF item = conv.ConvItemToScaleRect(conv.ConvScaleToItemRect(new RectangleF(p, new SizeF(3, 4))));
            Assert.Equal(p.X, item.X, 3);
            Assert.Equal(p.Y, item.Y, 3);
            Assert.Equal(3.0, item.Width, 3);

            // Going from scale to screen to item must land where scale to item lands directly, so
            // the screen and item offsets are consistent.
            PointF viaScreen = conv.ConvScreenToItemPoint(conv.ConvScaleToScreenPoint(p));
            PointF direct = conv.ConvScaleToItemPoint(p);
            Assert.Equal(direct.X, viaScreen.X, 3);
            Assert.Equal(direct.Y, viaScreen.Y, 3);
        }

        [Fact]
        public void OneInchInMillimetresIs96PixelsAt96Dpi()
        {
            CoordConverter conv = new CoordConverter(new Point(22, 22), new Point(10, 0), Point.Empty, UnitType.Millimeter, 1f, 96);
            // 25.4 mm is one inch, so 96 pixels at 96 dpi and zoom 1; adding the ruler offset 22
            // and subtracting the scroll 10 gives 108.
            Assert.Equal(96.0 + 22 - 10, conv.ConvScaleToScreenPoint(new PointF(25.4f, 0)).X, 3);
        }

        [Fact]
        public void GeometryRules()
        {
            RectangleF r = new RectangleF(5, 6, 10, 20);
            // Union ignores an empty rectangle on either side instead of stretching the result to
            // the origin.
            Assert.Equal(r, CoordUtil.Union(RectangleF.Empty, r));
            Assert.Equal(r, CoordUtil.Union(r, RectangleF.Empty));

            // The expected (10, 20) shows the first argument is the centre: (20, 10) lies 10 to
            // its right and ends 10 below it, so a positive angle turns clockwise with y growing
            // downward.
            PointF p = CoordUtil.SpinPoint(new PointF(10, 10), new PointF(20, 10), 90f);
            Assert.Equal(10.0, p.X, 3);
            Assert.Equal(20.0, p.Y, 3);

            RectangleF area = new RectangleF(0, 0, 100, 100);
            // Fully outside, crossing the 100 edge with 90 to 110, and fully inside give the three
            // results.
            Assert.Equal(OverLapType.None, CoordUtil.CheckOverlapRect(area, new RectangleF(200, 0, 5, 5)));
            Assert.Equal(OverLapType.Overlap, CoordUtil.CheckOverlapRect(area, new RectangleF(90, 90, 20, 20)));
            Assert.Equal(OverLapType.Include, CoordUtil.CheckOverlapRect(area, new RectangleF(10, 10, 5, 5)));
        }

        [Fact]
        public void DrawRectangleOutlinesWithThePenColourOnly()
        {
            using (Bitmap bmp = new Bitmap(80, 60))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // The pixel checks rely on a default converter with ScaleToItem putting the
                // rectangle at the same pixel coordinates.
                DrawUtil.DrawRectangle(g, new CoordConverter(), ScaleCoordDirection.ScaleToItem,
                    new LineDataSet(2f, Color.Red, PenStyle.Solid, PenCap.Flat), new RectangleF(10, 10, 50, 40));
                // (10, 30) lies on the left edge of the rectangle spanning x 10 to 60 and y 10 to
                // 50; (35, 30) is its middle and must stay white because only the pen draws.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(10, 30).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(35, 30).ToArgb());
            }
        }
    }
}
