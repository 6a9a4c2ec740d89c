/*
 * Tests for the drawing view's item list: insertion order and insert/remove events, reordering
 * with undo and redo, grouping and ungrouping, hit-testing through nested groups and rotation, and
 * rubber-band selection. The static helpers build a view with a fresh document, add rectangles in
 * document coordinates and replace the selection, and the other test class reuses them. Each test
 * builds its own view, so no state is shared between tests.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.DataSet;
using JsDrawControl.Item;
using JsDrawControl.Panel;
using Xunit;

namespace JsDraw.Tests.DrawControl
{
    public class ItemCollectionTests
    {
        /// <summary>
        /// Builds a view holding a new document on a DrawPanel; the panel-replacement test in the
        /// other class starts from this too.
        /// </summary>
        internal static JsDrawView NewView()
        {
            JsDrawView view = new JsDrawView();
            view.NewDocument(new DrawPanel());
            return view;
        }

        internal static RectItem Rect(JsDrawView view, float x, float y, float w, float h)
        {
            RectItem item = new RectItem();
            item.ItemRect = new RectangleF(x, y, w, h);
            view.AddDrawItem(item, false);
            return item;
        }

        /// <summary>
        /// The selection is cleared first, so afterwards it holds exactly the given items in the
        /// given order.
        /// </summary>
        internal static void Select(JsDrawView view, params IDrawItem[] items)
        {
            view.SelectedItems.Clear();
            foreach (IDrawItem item in items) view.SelectedItems.Add(item);
        }

        /// <summary>
        /// Turns document coordinates into screen pixels for the mouse helpers, dropping the
        /// fraction by an int cast.
        /// </summary>
        internal static Point Screen(JsDrawView view, float x, float y)
        {
            PointF p = view.ConvScaleToScreenPoint(new PointF(x, y));
            return new Point((int)p.X, (int)p.Y);
        }

        [Fact]
        public void ItemsComeBackInOrderAndTheCollectionReportsInsertAndRemove()
        {
            JsDrawView view = NewView();
            List<string> log = new List<string>();
            // The log records the top-level index from each event, so the expected sequence checks
            // positions as well as event order.
            view.Items.ItemInsert += (s, e) => log.Add("insert " + e.ItemIndex.LastIndex);
            view.Items.ItemRemove += (s, e) => log.Add("remove " + e.ItemIndex.LastIndex);

            RectItem a = Rect(view, 0, 0, 10, 10), b = Rect(view, 20, 0, 10, 10), c = Rect(view, 40, 0, 10, 10);
            Assert.Equal(new IDrawItem[] { a, b, c }, view.Items.ToArray());

            Select(view, b);
            view.RemoveSelectedItem();

            Assert.Equal(new IDrawItem[] { a, c }, view.Items.ToArray());
            // Removing b reports index 1, its position before removal, not the count left.
            Assert.Equal(new[] { "insert 0", "insert 1", "insert 2", "remove 1" }, log);
            Assert.Empty(view.SelectedItems);
        }

        [Fact]
        public void MoveItemOrderChangesTheOrderAndUndoPutsItBack()
        {
            JsDrawView view = NewView();
            RectItem a = Rect(view, 0, 0, 10, 10), b = Rect(view, 20, 0, 10, 10),
                     c = Rect(view, 40, 0, 10, 10), d = Rect(view, 60, 0, 10, 10);
            IDrawItem[] start = { a, b, c, d };

            Select(view, b);
            view.MoveItemOrder(ItemOrderDirection.Top);
            Assert.Equal(new IDrawItem[] { a, c, d, b }, view.Items.ToArray());
            view.Undo();
            Assert.Equal(start, view.Items.ToArray());

            Select(view, c);
            view.MoveItemOrder(ItemOrderDirection.Bottom);
            // Bottom puts c at index 0, and a, b and d keep their relative order.
            Assert.Equal(new IDrawItem[] { c, a, b, d }, view.Items.ToArray());
            view.Undo();
            Assert.Equal(start, view.Items.ToArray());

            Select(view, b);
            view.MoveItemOrder(ItemOrderDirection.Up);
            Assert.Equal(new IDrawItem[] { a, c, b, d }, view.Items.ToArray());
            view.Undo();
            Assert.Equal(start, view.Items.ToArray());

            Select(view, c);
            view.MoveItemOrder(ItemOrderDirection.Down);
            // Down moves c one slot toward the bottom, from index 2 to 1, so it swaps with b; this
            // equals what Up on b gave above.
            Assert.Equal(new IDrawItem[] { a, c, b, d }, view.Items.ToArray());
            view.Undo();
            Assert.Equal(start, view.Items.ToArray());
            view.ReDo();
            Assert.Equal(new IDrawItem[] { a, c, b, d }, view.Items.ToArray());

            // Two neighbours go down together.
            Select(view, c, b);
            view.MoveItemOrder(ItemOrderDirection.Down);
            // Starting from a,c,b,d, the selected pair at indexes 1 and 2 both shift down one and
            // keep their order, so a jumps above them: c,b,a,d.
            Assert.Equal(new IDrawItem[] { c, b, a, d }, view.Items.ToArray());
        }

        [Fact]
        public void GroupingNestsTheItemsAndUngroupingOrUndoRestoresThem()
        {
            JsDrawView view = NewView();
            RectItem a = Rect(view, 0, 0, 10, 10), b = Rect(view, 20, 0, 10, 10), c = Rect(view, 40, 0, 10, 10);

            Select(view, a, b);
            view.GroupingItem();

            Assert.Equal(2, view.Items.Count);
            // The group takes index 1, after c, and a and b leave the top level.
            GroupItem group = Assert.IsType<GroupItem>(view.Items[1]);
            Assert.Same(c, view.Items[0]);
            Assert.Equal(new IDrawItem[] { a, b }, group.Items.ToArray());
            Assert.Same(group, a.Parent);
            // The flat listing is depth-first with each group before its children.
            Assert.Equal(new IDrawItem[] { c, group, a, b }, view.Items.ReadAllItems());
            // The index path is top-level index 1 (the group), then index 1 inside it.
            Assert.Equal(new List<int> { 1, 1 }, view.Items.ItemIndexOf(b).IndexList);
            Assert.True(view.Items.SortOrder(group) < view.Items.SortOrder(a));

            view.Undo();
            Assert.Equal(new IDrawItem[] { a, b, c }, view.Items.ToArray());
            Assert.Null(a.Parent);

            view.ReDo();
            group = Assert.IsType<GroupItem>(view.Items[1]);
            Assert.Equal(new IDrawItem[] { a, b }, group.Items.ToArray());

            Select(view, group);
            view.UnGroupingItem();
            // Ungrouping leaves the children at the group's slot, after c, not at their places
            // before grouping.
            Assert.Equal(new IDrawItem[] { c, a, b }, view.Items.ToArray());
            Assert.Null(b.Parent);
        }

        [Fact]
        public void AShapeInAGroupInAGroupIsFoundWhereItIsDrawn()
        {
            JsDrawView view = NewView();
            RectItem a = Rect(view, 30, 30, 20, 10), b = Rect(view, 60, 30, 20, 10), c = Rect(view, 30, 70, 20, 10);
            a.Angle = 30;
            Select(view, a, b);
            view.GroupingItem();
            // a.Parent is the first group, so this nests it with c in a second group and a sits
            // two levels deep.
            Select(view, a.Parent, c);
            view.GroupingItem();
            Assert.NotNull(a.Parent.Parent);

            // A point on a's top edge, 10 units in from its left, is mapped through the 30 degree
            // rotation and both groups; the hit must be a itself, not a group.
            PointF edge = a.ConvRelativeToAbsolutePoint(new PointF(a.ItemRect.X + 10, a.ItemRect.Y));
            Assert.Same(a, view.FindItem(edge));

            // The point-array forms agree with the single-point forms, also while a is dragged.
            PointF q = new PointF(3, 4);
            PointF back = a.ConvAbsoluteToRelativePoints(new[] { a.ConvRelativeToAbsolutePoint(q) })[0];
            Assert.Equal(q.X, back.X, 3);
            Assert.Equal(q.Y, back.Y, 3);
            // Starts a drag on a's "move" adjuster so the following comparison runs while a is
            // being moved.
            Ui.Call(a, "DoStartAdjusterMove", a.AdjusterList.First(n => n.Name == "move"), RectangleF.Empty);
            Assert.Equal(new[] { a.ConvSaveLocalToAbsolutePoint(q) }, a.ConvSaveLocalToAbsolutePoints(new[] { q }));
        }

        [Fact]
        public void FindItemHitsARectangleEdgeAndAFilledEllipseButNotEmptySpace()
        {
            JsDrawView view = NewView();
            RectItem rect = Rect(view, 10, 10, 100, 50);
            // The rectangle gets BrushStyle.None, so only its outline can be hit; the ellipse is
            // filled solid.
            rect.DrawDataSet = new DrawDataSet(new LineDataSet(), new FillDataSet(Color.White, Color.White, BrushStyle.None));
            EllipseItem ellipse = new EllipseItem();
            ellipse.ItemRect = new RectangleF(200, 10, 100, 60);
            ellipse.DrawDataSet = new DrawDataSet(new LineDataSet(), new FillDataSet(Color.Red, Color.Red, BrushStyle.Solid));
            view.AddDrawItem(ellipse, false);

            // x = 10 is the rectangle's left edge and y = 35 lies between its top (10) and bottom
            // (60).
            Assert.Same(rect, view.FindItem(new PointF(10, 35)));
            Assert.Same(ellipse, view.FindItem(new PointF(250, 40)));
            Assert.Null(view.FindItem(new PointF(60, 35)));     // 塗り無しの矩形の内側
            Assert.Null(view.FindItem(new PointF(500, 500)));
        }

        [Fact]
        public void ARubberBandSelectsTheItemsItIncludes()
        {
            JsDrawView view = NewView();
            using (Form f = Ui.Host(view))
            {
                RectItem inside = Rect(view, 20, 20, 30, 30);
                // This rectangle spans x 90 to 130, so it crosses the band's right edge at 100 and
                // must stay unselected; selection needs full inclusion.
                RectItem crossing = Rect(view, 90, 20, 40, 30);
                RectItem turned = Rect(view, 20, 80, 70, 10);
                turned.Angle = 90;          // 回転前は枠の内側、回転後は枠の下へはみ出す
                RectItem outside = Rect(view, 300, 300, 10, 10);

                Point from = Screen(view, 10, 10), to = Screen(view, 100, 100);
                // A buttonless move to the start point comes before the press, so the drag starts
                // from that position.
                Ui.Mouse(view, "Move", MouseButtons.None, from.X, from.Y, 0);
                Ui.Mouse(view, "Down", MouseButtons.Left, from.X, from.Y);
                Ui.Mouse(view, "Move", MouseButtons.Left, to.X, to.Y, 0);
                System.Threading.Thread.Sleep(250);     // 200ms 未満はクリック扱い
                Ui.Mouse(view, "Up", MouseButtons.Left, to.X, to.Y);

                Assert.Equal(new IDrawItem[] { inside }, view.SelectedItems.ToArray());
            }
        }
    }
}
