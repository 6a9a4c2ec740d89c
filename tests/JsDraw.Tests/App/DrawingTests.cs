/*
 * Exercises the drawing tools and view modes end to end. Each test starts its own MainForm through
 * AppHost, picks a tool by clicking its toolbar button and feeds synthetic mouse and key events to
 * the active JsDrawView. It then checks Items, SelectedItems, ControlMode, the button's checked
 * state and what the view renders. The private helpers build the event sequences: Drag holds the
 * press long enough to count as a drag, ClickPoints ends a list of corners with a double click,
 * and Stroke presses, steps and releases without a hold. WaitForItems pumps messages until the
 * pen's delayed placing has finished, Ink counts dark pixels of a rendered bitmap, and Near
 * compares rectangles to within one screen pixel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.Item;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// Drawing tools and modes, driven as a user does: MainForm's tool
    /// buttons, then mouse events on the active document's JsDrawView. Positions are given in
    /// the view's scale coordinates (mm, multiples of the 5 mm grid) and turned into screen points.
    /// </summary>
    public class DrawingTests
    {
        /// <summary>
        /// Selects a tool the way a user does, by clicking the form's named toolbar button found
        /// through Ui.Field; the tests then read the resulting mode from view.ControlMode.
        /// </summary>
        private static void Tool(MainForm mf, string name)
        {
            Ui.Field<ToolStripButton>(mf, name).PerformClick();
        }

        /// <summary>A press held past the view's 200 ms click limit, moved, and released.</summary>
        private static void Drag(JsDrawView view, Point from, Point to, int holdMs = 250)
        {
            // The pointer first arrives at the start point with no button down, so the press that
            // follows happens where the view already sees the mouse.
            Ui.Mouse(view, "Move", MouseButtons.None, from.X, from.Y, 0);
            Ui.Mouse(view, "Down", MouseButtons.Left, from.X, from.Y);
            // Pumping messages for holdMs lets real time pass while the button is down; the
            // default 250 ms is past the 200 ms limit, while a holdMs of 0 keeps the press short
            // enough to count as a click.
            AppHost.Pump(holdMs);
            // One step at the midpoint comes before the end point, so the view sees the movement
            // in two steps; from (100, 100) to (200, 160) it passes (150, 130).
            Ui.Mouse(view, "Move", MouseButtons.Left, (from.X + to.X) / 2, (from.Y + to.Y) / 2, 0);
            Ui.Mouse(view, "Move", MouseButtons.Left, to.X, to.Y, 0);
            Ui.Mouse(view, "Up", MouseButtons.Left, to.X, to.Y);
        }

        /// <summary>The events of a double click in WinForms order.</summary>
        private static void DoubleClick(JsDrawView view, Point p)
        {
            // The first press and release come as an ordinary click; the second press, the
            // DoubleClick event and the release then carry the trailing 2, as WinForms reports a
            // second click.
            Ui.Click(view, p.X, p.Y);
            Ui.Mouse(view, "Down", MouseButtons.Left, p.X, p.Y, 2);
            Ui.Mouse(view, "DoubleClick", MouseButtons.Left, p.X, p.Y, 2);
            Ui.Mouse(view, "Up", MouseButtons.Left, p.X, p.Y, 2);
        }

        /// <summary>Clicks each point, moving there first, and ends with a double click.</summary>
        private static void ClickPoints(JsDrawView view, params Point[] points)
        {
            // Every point but the last gets a single click, so the array needs at least one point;
            // the last is reached by a plain move and closed by a double click, which ends the
            // placing.
            for (int i = 0; i < points.Length - 1; i++)
            {
                Ui.Click(view, points[i].X, points[i].Y);
            }
            Point last = points[points.Length - 1];
            Ui.Mouse(view, "Move", MouseButtons.None, last.X, last.Y, 0);
            DoubleClick(view, last);
        }

        /// <summary>
        /// Presses at from, moves steps times by (dx, dy) screen pixels and releases at the last
        /// point, with no pause while pressed; from x with dx 10 and steps 8, the moves go to x +
        /// 10 through x + 80 and the release is at x + 80.
        /// </summary>
        private static void Stroke(JsDrawView view, Point from, int dx, int dy, int steps)
        {
            Ui.Mouse(view, "Move", MouseButtons.None, from.X, from.Y, 0);
            Ui.Mouse(view, "Down", MouseButtons.Left, from.X, from.Y);
            for (int i = 1; i <= steps; i++)
            {
                Ui.Mouse(view, "Move", MouseButtons.Left, from.X + i * dx, from.Y + i * dy, 0);
            }
            Ui.Mouse(view, "Up", MouseButtons.Left, from.X + steps * dx, from.Y + steps * dy);
        }

        /// <summary>
        /// Waits for the pen's pause timer to place the pending line and end its pass (the wait
        /// cursor cleared), so no Invoke of the pass is left when the window closes.
        /// </summary>
        private static void WaitForItems(JsDrawView view, int count)
        {
            // Pumps in 10 ms rounds for at most 300 rounds, about three seconds, and goes on while
            // the view holds fewer items than count or its wait-cursor flag is still set. The
            // assert after it requires the count exactly, so an extra item fails the test as well
            // as a missing one.
            for (int i = 0; i < 300 && (view.Items.Count < count || Ui.Field<bool>(view, "_waitCursorFlag")); i++) AppHost.Pump(10);
            Assert.Equal(count, view.Items.Count);
        }

        /// <summary>Renders the view and counts the dark pixels inside a scale rectangle.</summary>
        private static int Ink(JsDrawView view, RectangleF scaleRect)
        {
            // The scale rectangle is turned into screen pixels and widened by 2 pixels on each
            // side, so a stroke drawn on the item's edge is still counted.
            Rectangle r = Rectangle.Round(view.ConvScaleToScreenRect(scaleRect));
            r.Inflate(2, 2);
            int n = 0;
            using (Bitmap b = new Bitmap(view.Width, view.Height))
            {
                // The whole view is rendered off screen and the loops are clipped to the bitmap,
                // so a rectangle partly outside the view is counted only where it shows.
                view.DrawToBitmap(b, new Rectangle(0, 0, view.Width, view.Height));
                for (int x = Math.Max(0, r.Left); x < Math.Min(b.Width, r.Right); x++)
                    for (int y = Math.Max(0, r.Top); y < Math.Min(b.Height, r.Bottom); y++)
                    {
                        Color c = b.GetPixel(x, y);
                        // A pixel is dark when its three channels add up to under 200 out of 765;
                        // the empty-canvas check in the first test shows that the background and
                        // grid there do not count as dark.
                        if (c.R + c.G + c.B < 200) n++;
                    }
            }
            return n;
        }

        /// <summary>Equal to within one screen pixel.</summary>
        private static void Near(JsDrawView view, RectangleF expected, RectangleF actual)
        {
            // The tolerance is one screen pixel expressed in scale units, so it grows as the view
            // zooms out; each of the four edges must be within it, and the failure message shows
            // both rectangles.
            float px = view.ConvScreenToScaleSize(1);
            Assert.True(Math.Abs(expected.X - actual.X) <= px && Math.Abs(expected.Y - actual.Y) <= px
                && Math.Abs(expected.Right - actual.Right) <= px && Math.Abs(expected.Bottom - actual.Bottom) <= px,
                expected + " expected, " + actual + " found");
        }

        #region drawing tools

        [Fact]
        public void EachToolButtonPlacesItsItemWhereTheMouseDrawsAndItPaints()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Func<float, float, Point> at = (x, y) => AppHost.Screen(view, x, y);
                Assert.Equal(0, Ink(view, new RectangleF(10, 10, 130, 80)));

                // Each entry names a tool button, the item type it must make and the rectangle to
                // drag out; every corner lies on the 5 mm grid, so snapping leaves the placed
                // ItemRect exactly equal to the rectangle.
                var dragTools = new[] {
                    Tuple.Create("toolItemLine", typeof(LineItem), new RectangleF(10, 10, 30, 20)),
                    Tuple.Create("toolItemCircle", typeof(EllipseItem), new RectangleF(50, 10, 40, 20)),
                    Tuple.Create("toolItemTriangle", typeof(TrianguleItem), new RectangleF(100, 10, 30, 20)),
                    Tuple.Create("toolItemRectangle", typeof(RectItem), new RectangleF(10, 40, 40, 20)),
                    Tuple.Create("toolItemRound", typeof(RoundItem), new RectangleF(60, 40, 30, 20)),
                    Tuple.Create("toolItemGroup", typeof(GroupItem), new RectangleF(100, 40, 40, 20)),
                };
                foreach (var t in dragTools)
                {
                    Tool(mf, t.Item1);
                    // A drag tool puts the view into ItemAdd; once the item is placed, the view
                    // returns to Default and the button is unchecked again.
                    Assert.Equal(ControlMode.ItemAdd, view.ControlMode);
                    Drag(view, at(t.Item3.Left, t.Item3.Top), at(t.Item3.Right, t.Item3.Bottom));
                    // The newest item is the last one in Items.
                    IDrawItem item = view.Items[view.Items.Count - 1];
                    Assert.IsType(t.Item2, item);
                    Assert.Equal(t.Item3, item.ItemRect);
                    Assert.Equal(ControlMode.Default, view.ControlMode);
                    Assert.False(Ui.Field<ToolStripButton>(mf, t.Item1).Checked);
                }

                // 曲線 and 多角形: one click per corner, a double click on the last one.
                Tool(mf, "toolItemPolyLine");
                ClickPoints(view, at(10, 65), at(25, 85), at(40, 65));
                Tool(mf, "toolItemPolygon");
                ClickPoints(view, at(50, 65), at(70, 85), at(90, 65));
                // The six drag tools made items 0 to 5, so the curve is item 6 and the polygon
                // item 7. Each ItemRect is the bounds of its clicked corners: (10, 65), (25, 85)
                // and (40, 65) span x 10 to 40 and y 65 to 85, which is (10, 65, 30, 20).
                Assert.IsType<PolyLineItem>(view.Items[6]);
                Assert.Equal(new RectangleF(10, 65, 30, 20), view.Items[6].ItemRect);
                Assert.IsType<PolygonItem>(view.Items[7]);
                Assert.Equal(new RectangleF(50, 65, 40, 20), view.Items[7].ItemRect);

                // ペン: the stroke is placed when the pen pauses, and the pen stays on.
                Tool(mf, "toolItemFreeLine");
                // This is an 80 pixel stroke to the right of (100, 75) in eight 10 pixel steps;
                // the item appears only after the pen's pause, hence the wait for nine items.
                Stroke(view, at(100, 75), 10, 0, 8);
                WaitForItems(view, 9);
                Assert.IsType<FreeLineItem>(view.Items[8]);
                // Unlike the other tools, the pen leaves the view in ItemAdd.
                Assert.Equal(ControlMode.ItemAdd, view.ControlMode);

                // Every placed item must leave dark pixels inside its own rectangle.
                foreach (IDrawItem item in view.Items)
                {
                    Assert.True(0 < Ink(view, item.ItemRect), item.GetType().Name + " is not painted");
                }
            }
        }

        [Fact]
        public void EscapeCancelsAPolygonHalfPlacedAndTheToolButtonIsReleased()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemPolygon");
                Point p = AppHost.Screen(view, 30, 30);
                Ui.Click(view, p.X, p.Y);
                // The outline follows the mouse with only two corners so far.
                Ui.Mouse(view, "Move", MouseButtons.None, p.X + 60, p.Y + 40, 0);

                // Escape both ends the placing and releases the button, so the double click
                // afterwards comes in Default mode, completes nothing and leaves no item.
                AppHost.Press(view, Keys.Escape);
                Assert.Equal(ControlMode.Default, view.ControlMode);
                Assert.False(Ui.Field<ToolStripButton>(mf, "toolItemPolygon").Checked);
                DoubleClick(view, new Point(p.X + 60, p.Y + 40));
                Assert.Equal(0, view.Items.Count);
            }
        }

        [Fact]
        public void PenStrokesBeforeThePauseMakeOneItem()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemFreeLine");
                // This is a 50 pixel stroke to the right of (30, 30) mm, followed by a second one
                // 30 mm lower.
                Stroke(view, AppHost.Screen(view, 30, 30), 10, 0, 5);
                // Between strokes the mouse moves with no button down: the stroke to come is empty.
                Ui.Mouse(view, "Move", MouseButtons.None, 100, 150, 0);
                Stroke(view, AppHost.Screen(view, 30, 60), 10, 0, 5);
                WaitForItems(view, 1);
                // Both strokes land in one FreeLineItem, with one point list per stroke.
                FreeLineItem pen = Assert.IsType<FreeLineItem>(view.Items[0]);
                Assert.Equal(2, pen.ItemPointsList.Length);

                // The pause passes while the window is busy, so the timer's placing waits for it;
                // the next stroke begun then is drawn (it once hung on the timer's lock).
                Stroke(view, AppHost.Screen(view, 30, 90), 10, 0, 5);
                // Sleeping blocks the UI thread without pumping messages, so the pause runs out
                // while the window cannot answer.
                System.Threading.Thread.Sleep(1500);
                Stroke(view, AppHost.Screen(view, 30, 120), 10, 0, 5);
                WaitForItems(view, 2);
            }
        }

        #endregion

        #region modes

        [Fact]
        public void CursorSelectsMovesResizesAndRotatesWithTheAdjusters()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemRectangle");
                // Drags out the rectangle (30, 30, 40, 20).
                Drag(view, AppHost.Screen(view, 30, 30), AppHost.Screen(view, 70, 50));
                IDrawItem rect = view.Items[0];
                Tool(mf, "toolItemDefault");
                Assert.Equal(ControlMode.Default, view.ControlMode);

                // A click on empty canvas leaves nothing selected, and a click inside the
                // rectangle then selects it.
                Point empty = AppHost.Screen(view, 150, 80);
                Ui.Click(view, empty.X, empty.Y);
                Assert.Equal(0, view.SelectedItems.Count);
                Point inside = AppHost.Screen(view, 35, 35);
                Ui.Click(view, inside.X, inside.Y);
                Assert.Same(rect, view.SelectedItems[0]);

                // A move is not snapped: it is as exact as the mouse, one screen pixel.
                Drag(view, inside, AppHost.Screen(view, 45, 45));
                // Dragging by (10, 10) mm from inside the rectangle shifts it to (40, 40, 40, 20).
                Near(view, new RectangleF(40, 40, 40, 20), rect.ItemRect);
                // (80, 60) is now the bottom-right corner; dragging it to (90, 80) grows the size
                // to 50 by 40 while the top-left stays fixed.
                Drag(view, AppHost.Screen(view, 80, 60), AppHost.Screen(view, 90, 80));
                Near(view, new RectangleF(40, 40, 50, 40), rect.ItemRect);

                // The spin handle sits at the centre; the turn counts from 40 pixels away.
                Point c = AppHost.Screen(view, 65, 60);
                Ui.Mouse(view, "Move", MouseButtons.None, c.X, c.Y, 0);
                Ui.Mouse(view, "Down", MouseButtons.Left, c.X, c.Y);
                AppHost.Pump(250);
                // The first move, 60 pixels to the right, sets the start direction; passing
                // through 45 degrees to straight below makes a quarter turn.
                Ui.Mouse(view, "Move", MouseButtons.Left, c.X + 60, c.Y, 0);
                Ui.Mouse(view, "Move", MouseButtons.Left, c.X + 42, c.Y + 42, 0);
                Ui.Mouse(view, "Move", MouseButtons.Left, c.X, c.Y + 60, 0);
                Ui.Mouse(view, "Up", MouseButtons.Left, c.X, c.Y + 60);
                Assert.Equal(90f, rect.Angle, 0);     // the centre is not on a whole pixel
                // Turned 90 degrees about (65, 60), the 50 by 40 rectangle spans x 45 to 85 and y
                // 35 to 85, which is the area checked for ink.
                Assert.True(0 < Ink(view, new RectangleF(45, 35, 40, 50)));
            }
        }

        [Fact]
        public void APressShorterThan200MsIsAClickAndMovesNothing()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemRectangle");
                Drag(view, AppHost.Screen(view, 30, 30), AppHost.Screen(view, 70, 50));
                IDrawItem rect = view.Items[0];
                Tool(mf, "toolItemDefault");
                // A hold of 0 ends the press well inside the click limit, so the motion that moved
                // the rectangle in the previous test only selects it here, and ItemRect keeps (30,
                // 30, 40, 20).
                Drag(view, AppHost.Screen(view, 35, 35), AppHost.Screen(view, 55, 55), 0);
                Assert.Equal(new RectangleF(30, 30, 40, 20), rect.ItemRect);
                Assert.Same(rect, view.SelectedItems[0]);
            }
        }

        [Fact]
        public void CursorDoubleClickEditsThePointsOfACurve()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemPolyLine");
                ClickPoints(view, AppHost.Screen(view, 30, 30), AppHost.Screen(view, 50, 60), AppHost.Screen(view, 70, 30));
                PolyLineItem curve = (PolyLineItem)view.Items[0];
                Tool(mf, "toolItemDefault");
                AppHost.Pump(250);

                // (40, 45) is halfway along the segment from (30, 30) to (50, 60), so the double
                // click lands on the curve itself and opens point editing.
                DoubleClick(view, AppHost.Screen(view, 40, 45));
                Assert.Equal(ControlMode.ItemEdit, view.ControlMode);
                // Dragging the middle point down 20 mm replaces it, so (50, 60) is gone and (50,
                // 80) is present.
                Drag(view, AppHost.Screen(view, 50, 60), AppHost.Screen(view, 50, 80));
                Assert.Contains(new PointF(50, 80), curve.ItemPoints);
                Assert.DoesNotContain(new PointF(50, 60), curve.ItemPoints);

                AppHost.Pump(250);
                // In ItemEdit, a double click on the start point ends editing.
                DoubleClick(view, AppHost.Screen(view, 30, 30));
                Assert.Equal(ControlMode.Default, view.ControlMode);
            }
        }

        [Fact]
        public void ZoomModeClicksZoomAndHandModeDragScrolls()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemZoom");
                Assert.Equal(ControlMode.Zoom, view.ControlMode);
                // These clicks use raw screen pixels. Each left click adds 10 percent and a right
                // click takes 10 percent away, so three more left clicks from 100 give 130, and
                // the combo shows 130%.
                Ui.Click(view, 100, 100);
                Assert.Equal(1.1f, view.Zoom, 3);
                Ui.Click(view, 100, 100, MouseButtons.Right);
                Assert.Equal(1.0f, view.Zoom, 3);
                Ui.Click(view, 100, 100);
                Ui.Click(view, 100, 100);
                Ui.Click(view, 100, 100);
                Assert.Equal("130%", Ui.Field<ToolStripComboBox>(mf, "toolZoom").Text);

                Tool(mf, "toolItemHand");
                // In hand mode, dragging the canvas 30 pixels upward must increase the vertical
                // scroll position.
                int y = view.ScrollPos.Y;
                Drag(view, new Point(200, 200), new Point(200, 170));
                Assert.True(y < view.ScrollPos.Y);
            }
        }

        [Fact]
        public void RubberBandSelectsOnlyItemsWhollyInsideAndViewModeSelectsNothing()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemRectangle");
                // Draws a 20 mm square at (30, 30), then a circle in the 20 mm box at (60, 30).
                Drag(view, AppHost.Screen(view, 30, 30), AppHost.Screen(view, 50, 50));
                Tool(mf, "toolItemCircle");
                Drag(view, AppHost.Screen(view, 60, 30), AppHost.Screen(view, 80, 50));

                Tool(mf, "toolItemSelect");
                Assert.Equal(ControlMode.Select, view.ControlMode);
                // The band from (55, 25) to (85, 55) holds the circle's box whole but misses the
                // square.
                Drag(view, AppHost.Screen(view, 55, 25), AppHost.Screen(view, 85, 55));
                Assert.Equal(new[] { view.Items[1] }, view.SelectedItems.Cast<IDrawItem>().ToArray());
                // This band reaches only x 70, so it covers the square but only part of the circle
                // (x 60 to 80); only the square is selected.
                Drag(view, AppHost.Screen(view, 25, 25), AppHost.Screen(view, 70, 55));
                Assert.Equal(new[] { view.Items[0] }, view.SelectedItems.Cast<IDrawItem>().ToArray());

                Tool(mf, "toolItemView");
                // In view mode, a drag from inside the square neither moves it nor changes the
                // selection left by the last band.
                Drag(view, AppHost.Screen(view, 40, 40), AppHost.Screen(view, 60, 60));
                Assert.Equal(new RectangleF(30, 30, 20, 20), view.Items[0].ItemRect);
                Assert.Equal(new[] { view.Items[0] }, view.SelectedItems.Cast<IDrawItem>().ToArray());
            }
        }

        [Fact]
        public void EraserCutsAPenLineAndRemovesItWhenNothingIsLeft()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                Tool(mf, "toolItemFreeLine");
                // This is a 100 pixel pen stroke to the right of (30, 40) mm.
                Stroke(view, AppHost.Screen(view, 30, 40), 10, 0, 10);
                WaitForItems(view, 1);
                FreeLineItem pen = (FreeLineItem)view.Items[0];

                Tool(mf, "toolErase");
                Assert.Equal(ControlMode.Erase, view.ControlMode);
                // A vertical eraser stroke from (45, 30) crosses the line once and splits its
                // points into two lists.
                Stroke(view, AppHost.Screen(view, 45, 30), 0, 10, 8);
                Assert.Equal(2, pen.ItemPointsList.Length);

                // An eraser stroke along the whole line, 160 pixels from (25, 40), removes every
                // point, and the emptied item leaves the view.
                Stroke(view, AppHost.Screen(view, 25, 40), 4, 0, 40);
                Assert.Equal(0, view.Items.Count);

                // Crossed between two points, the line loses that segment; a lone point left before
                // an erased one is dropped, not joined to the points after it.
                Tool(mf, "toolItemFreeLine");
                // Four 60 pixel steps give the five points drawn[0] to drawn[4] that the later
                // checks rely on.
                Stroke(view, AppHost.Screen(view, 30, 40), 60, 0, 4);
                WaitForItems(view, 1);
                pen = (FreeLineItem)view.Items[0];
                PointF[] drawn = pen.ItemPointsList[0];
                Tool(mf, "toolErase");
                // Cutting between drawn[1] and drawn[2] leaves one piece of two points and one of
                // three.
                Stroke(view, AppHost.Screen(view, (drawn[1].X + drawn[2].X) / 2, 30), 0, 10, 8);
                Assert.Equal(new[] { 2, 3 }, Array.ConvertAll(pen.ItemPointsList, p => p.Length));
                // Erasing drawn[3] leaves drawn[2] and drawn[4] alone in the second piece; neither
                // is kept, so only the first two-point piece remains.
                Stroke(view, AppHost.Screen(view, drawn[3].X, 30), 0, 10, 8);
                Assert.Equal(new[] { 2 }, Array.ConvertAll(pen.ItemPointsList, p => p.Length));
            }
        }

        #endregion
    }
}
