/*
 * Unit tests for the drawing data sets. A LineDataSet setter must raise PropertyChanged carrying
 * both the old and the new value. Line and anchor data sets must compare equal after passing
 * through the binary writer and reader. A child item in a group must take line properties from the
 * group only for the inheritance flags that are set. RoundTrip writes one value under one column,
 * rewinds the same stream and scans the reader until that column comes back.
 */
using System.Drawing;
using System.IO;
using JsDrawControl;
using JsDrawControl.DataSet;
using JsDrawControl.IO;
using JsDrawControl.Item;
using Xunit;

namespace JsDraw.Tests.DrawControl
{
    public class DataSetTests
    {
        [Fact]
        public void LineDataSetSetterRaisesChangeWithOldAndNewValues()
        {
            LineDataSet line = new LineDataSet(0.5f, Color.Black, PenStyle.Solid, PenCap.Round);
            // Stays null unless the handler runs, so a setter that raises nothing makes the
            // asserts fail.
            DataSetPropertyChangedEventArgs args = null;
            line.PropertyChanged += (s, e) => args = e;

            line.Width = 2f;

            Assert.Equal("Width", args.PropertyName);
            Assert.Equal(2f, args.NewValue.GetFloatValue());
            // The old value must still be the constructor's 0.5, so the event carries the width
            // from before the assignment.
            Assert.Equal(0.5f, args.OldValue.GetFloatValue());
        }

        /// <summary>
        /// Returns null if no entry with the column is read or the stored custom value is not a T,
        /// and the caller's Assert.Equal then fails.
        /// </summary>
        private static T RoundTrip<T>(int column, T value) where T : class, JsDrawControl.IO.ISerializable
        {
            MemoryStream ms = new MemoryStream();
            IDataWriter dw = SerializerFactory.CreateBinaryDataWriter(ms);
            // The single write is bracketed by start and end so the reader sees a complete
            // document.
            dw.StartDocument("1");
            dw.Write(column, value);
            dw.EndDocument();
            // Rewind so the reader starts at the first byte the writer produced.
            ms.Position = 0;
            IDataReader dr = SerializerFactory.CreateBinaryDataReader(ms);
            while (dr.Read())
            {
                if (dr.CurrentColumn.ColumnID == column) return dr.CurrentValue.GetCustomValue() as T;
            }
            return null;
        }

        [Fact]
        public void LineAndAnchorDataSetsSurviveBinaryRoundTrip()
        {
            LineDataSet line = new LineDataSet(2.5f, Color.Red, PenStyle.DashDot, PenCap.Triangle);
            AnchorDataSet anchor = new AnchorDataSet();
            anchor.Style = AnchorStyle.FillCircleAnchor;
            anchor.Size = 2.25f;

            // Assert.Equal goes through the data sets' Equals, so every written field must come
            // back for these to pass.
            Assert.Equal(line, RoundTrip((int)SerializeDataColumn.LineDataSet, line));
            Assert.Equal(anchor, RoundTrip((int)SerializeDataColumn.StartAnchorDataSet, anchor));
        }

        [Fact]
        public void ItemInGroupTakesGroupLineOnlyWhenFlagged()
        {
            GroupItem group = new GroupItem();
            group.DrawDataSet = new DrawDataSet(new LineDataSet(4f, Color.Blue, PenStyle.Dot, PenCap.Flat),
                new FillDataSet(Color.White, Color.Gray, BrushStyle.Solid));
            PolyLineItem child = new PolyLineItem();
            group.Items.Add(child);

            // Width and Color are flagged and Style is not, so the result mixes the group's 4 and
            // Blue with the child's own style.
            child.InheritanceDataSet.LineDataSet = InheritanceLineDataSet.Width | InheritanceLineDataSet.Color;
            LineDataSet inherited = child.InheritanceDataSet.GetLineDataSet(child.LineDataSet);
            Assert.Equal(4f, inherited.Width);
            Assert.Equal(Color.Blue, inherited.Color);
            Assert.Equal(child.LineDataSet.Style, inherited.Style);

            child.InheritanceDataSet.LineDataSet = InheritanceLineDataSet.Default;
            // With Default nothing is inherited and the child's own instance itself comes back.
            Assert.Same(child.LineDataSet, child.InheritanceDataSet.GetLineDataSet(child.LineDataSet));
        }
    }
}
