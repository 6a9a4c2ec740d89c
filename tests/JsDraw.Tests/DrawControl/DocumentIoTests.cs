/*
 * Tests that a JsDrawView document survives Save and Read in both the jsd and xml formats, and
 * that a bad stream makes Read throw without losing the drawing already loaded. CreateDocument
 * builds three top-level items: a rectangle with a custom line width and fill colour, an ellipse
 * with multi-line text at fractional coordinates, and a group of two rectangles, one of them
 * rotated. Together they cover plain items, text, float values and nesting. Save returns the
 * bytes, so the same data can be read back whole, halved or replaced.
 */
using System;
using System.Drawing;
using System.IO;
using JsDrawControl;
using JsDrawControl.IO;
using JsDrawControl.Item;
using Xunit;

namespace JsDraw.Tests.DrawControl
{
    public class DocumentIoTests
    {
        private static JsDrawView CreateDocument()
        {
            JsDrawView view = new JsDrawView();
            RectItem rect = new RectItem();
            rect.ItemRect = new RectangleF(10, 20, 30, 40);
            rect.DrawDataSet.LineDataSet.Width = 3f;
            rect.DrawDataSet.FillDataSet.ForeColor = Color.FromArgb(10, 20, 30);
            EllipseItem ellipse = new EllipseItem();
            // Quarter and half fractions are exact in binary floats, so exact equality after
            // reading shows the format loses no precision.
            ellipse.ItemRect = new RectangleF(50.5f, 60.25f, 70, 80);
            // The CR LF pair in the text must come back unchanged in both formats.
            ellipse.Text = "line1\r\nline2";
            GroupItem group = new GroupItem();
            RectItem a = new RectItem();
            a.ItemRect = new RectangleF(1, 2, 3, 4);
            RectItem b = new RectItem();
            b.ItemRect = new RectangleF(5, 6, 7, 8);
            b.Angle = 30f;
            group.Items.Add(a);
            group.Items.Add(b);
            // The order of adding fixes the Items indexes checked after reading.
            view.AddDrawItem(rect, false);
            view.AddDrawItem(ellipse, false);
            view.AddDrawItem(group, false);
            return view;
        }

        private static byte[] Save(JsDrawView view, FormatType format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                view.Save(ms, format);
                // ToArray copies the contents, so the bytes stay usable after the stream is
                // disposed.
                return ms.ToArray();
            }
        }

        [Theory]
        [InlineData(FormatType.jsd)]
        [InlineData(FormatType.xml)]
        public void SavedDocumentReadsBackWhole(FormatType format)
        {
            using (JsDrawView source = CreateDocument())
            using (JsDrawView target = new JsDrawView())
            {
                // The target starts empty, so the three items counted afterwards all come from the
                // saved bytes.
                target.Read(new MemoryStream(Save(source, format)), format);

                Assert.Equal(3, target.Items.Count);
                RectItem rect = Assert.IsType<RectItem>(target.Items[0]);
                Assert.Equal(new RectangleF(10, 20, 30, 40), rect.ItemRect);
                Assert.Equal(3f, rect.DrawDataSet.LineDataSet.Width);
                // Colours are compared by ToArgb because Color equality also compares how the
                // colour was made, such as named versus built from ARGB.
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), rect.DrawDataSet.FillDataSet.ForeColor.ToArgb());

                EllipseItem ellipse = Assert.IsType<EllipseItem>(target.Items[1]);
                Assert.Equal(new RectangleF(50.5f, 60.25f, 70, 80), ellipse.ItemRect);
                Assert.Equal("line1\r\nline2", ellipse.Text);

                GroupItem group = Assert.IsType<GroupItem>(target.Items[2]);
                Assert.Equal(2, group.Items.Count);
                Assert.Equal(new RectangleF(1, 2, 3, 4), group.Items[0].ItemRect);
                Assert.Equal(new RectangleF(5, 6, 7, 8), group.Items[1].ItemRect);
                Assert.Equal(30f, group.Items[1].Angle);
            }
        }

        [Theory]
        [InlineData(FormatType.jsd)]
        [InlineData(FormatType.xml)]
        public void TruncatedOrForeignFileFailsAndKeepsCurrentDrawing(FormatType format)
        {
            using (JsDrawView source = CreateDocument())
            using (JsDrawView target = CreateDocument())
            {
                byte[] data = Save(source, format);
                // Integer division: a 101-byte file keeps its first 50 bytes, cutting the document
                // part way through.
                byte[] half = new byte[data.Length / 2];
                Array.Copy(data, half, half.Length);

                // Assert.Throws demands exactly System.Exception, so a subclass thrown by Read
                // would fail this test.
                Exception ex = Assert.Throws<Exception>(() => target.Read(new MemoryStream(half), format));
                Assert.False(string.IsNullOrEmpty(ex.Message));
                // The target was built with the same three items, so a count still at 3 shows the
                // failed read left the current drawing in place.
                Assert.Equal(3, target.Items.Count);

                // Markup with the wrong content, given to whichever reader the format selects.
                byte[] foreign = System.Text.Encoding.UTF8.GetBytes("<html><body>not a drawing</body></html>");
                Assert.Throws<Exception>(() => target.Read(new MemoryStream(foreign), format));
            }
        }

        [Fact]
        public void DataBoxGetterOfWrongTypeThrows()
        {
            DataBox box = new DataBox(5);
            // A box built from an int must refuse the string getter with
            // UnMatchedDataTypeException rather than convert.
            Assert.Throws<UnMatchedDataTypeException>(() => box.GetStringValue());
        }
    }
}
