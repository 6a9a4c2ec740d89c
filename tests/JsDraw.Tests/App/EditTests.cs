/*
 * Exercises editing commands and view settings end to end on a MainForm started through AppHost.
 * It covers item order, cut, copy, paste, delete, undo and redo from the menus, the toolbar, the
 * canvas context menu and the keys, as well as text and point editing, the keys each mode answers,
 * zoom, the grid check boxes and the status bar labels. Most items are added in code through
 * AddDrawItem and selected by filling SelectedItems directly, so each test starts from a known
 * layout. The commands are then driven as a user would drive them, and the results are checked
 * through Items, ControlMode, item geometry and control text.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.Item;
using JsDrawControl.Item.Adjuster;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// Edit and zoom / grid / status bar, driven through MainForm's
    /// menus, toolbars and the active document's JsDrawView.
    /// </summary>
    public class EditTests
    {
        /// <summary>
        /// Adds a 20 by 10 mm rectangle with its top-left at (x, y) straight into the view, without
        /// mouse or tool; items land in Items in call order, which the order test depends on.
        /// </summary>
        private static RectItem Rect(JsDrawView view, float x, float y)
        {
            RectItem item = new RectItem();
            item.ItemRect = new RectangleF(x, y, 20, 10);
            view.AddDrawItem(item, false);
            return item;
        }

        /// <summary>
        /// Replaces the selection with exactly the given items; called with none, it leaves nothing
        /// selected.
        /// </summary>
        private static void Select(JsDrawView view, params IDrawItem[] items)
        {
            view.SelectedItems.Clear();
            foreach (IDrawItem item in items) view.SelectedItems.Add(item);
        }

        [Fact]
        public void EditMenuAndToolbarCutPasteDeleteUndoRedoAndOrder()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                RectItem a = Rect(view, 10, 10), b = Rect(view, 40, 10), c = Rect(view, 70, 10);

                Select(view, a);
                // With a selected in a, b, c, one step up gives b, a, c; moving to the top gives
                // b, c, a; one step down gives b, a, c; moving to the bottom gives a, b, c again.
                Ui.Field<ToolStripMenuItem>(mf, "menuOrderUp").PerformClick();
                Assert.Equal(new IDrawItem[] { b, a, c }, view.Items.ToArray());
                Ui.Field<ToolStripButton>(mf, "toolOrderTop").PerformClick();
                Assert.Equal(new IDrawItem[] { b, c, a }, view.Items.ToArray());
                Ui.Field<ToolStripMenuItem>(mf, "menuOrderDown").PerformClick();
                Assert.Equal(new IDrawItem[] { b, a, c }, view.Items.ToArray());
                Ui.Field<ToolStripButton>(mf, "toolOrderBottom").PerformClick();
                Assert.Equal(new IDrawItem[] { a, b, c }, view.Items.ToArray());

                Select(view, b);
                // Cutting b leaves a and c; pasting brings a third item back, and copying then
                // pasting the selection adds a fourth.
                Ui.Field<ToolStripMenuItem>(mf, "menuCut").PerformClick();
                Assert.Equal(new IDrawItem[] { a, c }, view.Items.ToArray());
                Ui.Field<ToolStripMenuItem>(mf, "menuPaste").PerformClick();
                Assert.Equal(3, view.Items.Count);
                Ui.Field<ToolStripMenuItem>(mf, "menuCopy").PerformClick();
                Ui.Field<ToolStripMenuItem>(mf, "menuPaste").PerformClick();
                Assert.Equal(4, view.Items.Count);

                Select(view, a);
                Ui.Field<ToolStripMenuItem>(mf, "menuDelete").PerformClick();
                Assert.Equal(3, view.Items.Count);
                Assert.DoesNotContain(a, view.Items.ToArray());

                // Undo brings the deleted a back at index 0 with its rectangle, and the toolbar
                // undo then reverses the last paste, giving 3. Redo from the menu and then from
                // the toolbar replays the paste and the delete, so the count ends at 3 again.
                Ui.Field<ToolStripMenuItem>(mf, "menuUndo").PerformClick();
                Assert.Equal(4, view.Items.Count);
                Assert.Equal(a.ItemRect, view.Items[0].ItemRect);
                Ui.Field<ToolStripButton>(mf, "toolUndo").PerformClick();
                Assert.Equal(3, view.Items.Count);
                Ui.Field<ToolStripMenuItem>(mf, "menuRedo").PerformClick();
                Ui.Field<ToolStripButton>(mf, "toolRedo").PerformClick();
                Assert.Equal(3, view.Items.Count);
            }
        }

        [Fact]
        public void CtrlZAndCtrlYOnTheCanvasUndoAndRedoOneStep()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                RectItem a = Rect(view, 10, 10), b = Rect(view, 40, 10);
                Select(view, a);
                // RemoveSelectedItem is called twice, so the undo history holds two separate
                // removals.
                view.RemoveSelectedItem();
                Select(view, b);
                view.RemoveSelectedItem();
                Assert.Equal(0, view.Items.Count);

                // キーは入力を持つコントロールから ProcessCmdKey でフォームのメニューへ渡る
                object[] args = { Message.Create(view.Handle, 0x100, System.IntPtr.Zero, System.IntPtr.Zero), Keys.Control | Keys.Z };
                // The message is a WM_KEYDOWN for the view's handle. ProcessCmdKey returns true
                // when the key is handled; Ctrl+Z restores only the last removal, one item, and
                // Ctrl+Y removes it again.
                Assert.True((bool)Ui.Call(view, "ProcessCmdKey", args));
                Assert.Equal(1, view.Items.Count);
                args = new object[] { Message.Create(view.Handle, 0x100, System.IntPtr.Zero, System.IntPtr.Zero), Keys.Control | Keys.Y };
                Assert.True((bool)Ui.Call(view, "ProcessCmdKey", args));
                Assert.Equal(0, view.Items.Count);
            }
        }

        [Fact]
        public void CanvasContextMenuGroupsUngroupsUndoesAndStartsTextAndItemEdit()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                ContextMenuStrip menu = Ui.Field<ContextMenuStrip>(view, "menuItem");
                System.Func<string, ToolStripMenuItem> mnu = n => Ui.Field<ToolStripMenuItem>(view, n);
                RectItem a = Rect(view, 10, 10), b = Rect(view, 40, 10);
                // (5, 5) mm lies outside both rectangles, so the right click opens the menu over
                // empty canvas and the selection set in code stays in place.
                Point p = AppHost.Screen(view, 5, 5);
                System.Action rightClick = () =>
                {
                    Ui.Mouse(view, "Down", MouseButtons.Right, p.X, p.Y);
                    Ui.Mouse(view, "Up", MouseButtons.Right, p.X, p.Y);
                };

                Select(view, a, b);
                rightClick();
                Assert.True(menu.Visible);
                // Two selected items enable grouping, while ungrouping needs a group to be
                // selected.
                Assert.True(mnu("mnuGrouping").Enabled);
                Assert.False(mnu("mnuUnGrouping").Enabled);
                mnu("mnuGrouping").PerformClick();
                // The menu is closed after each command, so the next right click opens it afresh.
                menu.Close();
                GroupItem group = Assert.IsType<GroupItem>(Assert.Single(view.Items.ToArray()));

                Select(view, group);
                rightClick();
                Assert.True(mnu("mnuUnGrouping").Enabled);
                mnu("mnuUnGrouping").PerformClick();
                menu.Close();
                // Ungrouping puts a and b back in their earlier order.
                Assert.Equal(new IDrawItem[] { a, b }, view.Items.ToArray());

                rightClick();
                // Undo from the context menu rebuilds the group, and redo splits it again.
                Assert.True(mnu("mnuUndo").Enabled);
                mnu("mnuUndo").PerformClick();
                menu.Close();
                Assert.IsType<GroupItem>(Assert.Single(view.Items.ToArray()));
                rightClick();
                Assert.True(mnu("mnuRedo").Enabled);
                mnu("mnuRedo").PerformClick();
                menu.Close();
                Assert.Equal(2, view.Items.Count);

                Select(view, a);
                rightClick();
                Assert.True(mnu("mnuAddText").Enabled);
                // On the selected rectangle, adding text switches the view to TextEdit.
                mnu("mnuAddText").PerformClick();
                menu.Close();
                Assert.Equal(ControlMode.TextEdit, view.ControlMode);
                // The editor's text is set directly in place of typing.
                Ui.Field<Control>(view, "textEditor").Text = "abc";
                Point away = AppHost.Screen(view, 150, 150);
                Ui.Click(view, away.X, away.Y);         // 枠外のクリックで確定
                Assert.Equal(ControlMode.Default, view.ControlMode);
                Assert.Equal("abc", a.Text);
                Select(view, a);
                rightClick();
                // Once a has text, the menu offers to edit it; EndTextEdit(true) then leaves text
                // editing before the next part.
                Assert.True(mnu("mnuEditText").Available);
                mnu("mnuEditText").PerformClick();
                menu.Close();
                Assert.Equal(ControlMode.TextEdit, view.ControlMode);
                view.EndTextEdit(true);

                PolyLineItem line = new PolyLineItem();
                // A four-point polyline is added in code, and the context menu then offers point
                // editing for it.
                line.ItemPoints = new[] { new PointF(10, 50), new PointF(20, 60), new PointF(30, 60), new PointF(40, 50) };
                view.AddDrawItem(line, false);
                Select(view, line);
                rightClick();
                Assert.True(mnu("mnuEditItem").Available);
                mnu("mnuEditItem").PerformClick();
                menu.Close();
                Assert.Equal(ControlMode.ItemEdit, view.ControlMode);
                // 編集中のキャンバスの右クリックは点の編集に渡るので、終了は一覧の右クリックから
                Ui.Mouse(Ui.Field<Control>(mf, "listItem"), "Down", MouseButtons.Right, 5, 5);
                Assert.True(mnu("mnuEditItemEnd").Available);
                mnu("mnuEditItemEnd").PerformClick();
                menu.Close();
                Assert.Equal(ControlMode.Default, view.ControlMode);
            }
        }

        [Fact]
        public void EachModeAnswersItsOwnKeys()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                ToolStripComboBox combo = Ui.Field<ToolStripComboBox>(mf, "toolZoom");
                RectItem a = Rect(view, 10, 10);

                Select(view, a);
                float y = a.ItemRect.Y;
                // In Default mode, Up nudges the selected item upward, lowering its Y.
                AppHost.Press(view, Keys.Up);
                Assert.True(a.ItemRect.Y < y);

                Ui.Field<ToolStripButton>(mf, "toolItemView").PerformClick();
                Assert.Equal(ControlMode.View, view.ControlMode);
                Select(view, a);
                // View mode ignores Delete, so the item stays, while Shift+Up zooms in and the
                // zoom combo selects the matching entry.
                AppHost.Press(view, Keys.Delete);
                Assert.Equal(1, view.Items.Count);
                float zoom = view.Zoom;
                AppHost.Press(view, Keys.Shift | Keys.Up);
                Assert.True(view.Zoom > zoom);
                Assert.Equal(view.Zoom, ((ListItem)combo.SelectedItem).FloatValue, 3);

                // Enter で点の編集を始め、編集モードの Enter で終える
                Ui.Field<ToolStripButton>(mf, "toolItemDefault").PerformClick();
                PolyLineItem line = new PolyLineItem();
                line.ItemPoints = new[] { new PointF(10, 50), new PointF(20, 60), new PointF(30, 60), new PointF(40, 50), new PointF(50, 40), new PointF(60, 40), new PointF(70, 50) };
                line.CanCustomEdit = true;
                view.AddDrawItem(line, false);
                // The click at (25, 57.5) is near the flat segment from (20, 60) to (30, 60), and
                // the test relies on it selecting the curve so that Enter opens point editing.
                Point on = AppHost.Screen(view, 25, 57.5f);
                Ui.Click(view, on.X, on.Y);
                AppHost.Press(view, Keys.Enter);
                Assert.Equal(ControlMode.ItemEdit, view.ControlMode);
                // Delete takes the selected last point away; Up then works on the new last point.
                Point last = AppHost.Screen(view, 70, 50);
                Ui.Click(view, last.X, last.Y);
                AppHost.Press(view, Keys.Delete);
                AppHost.Press(view, Keys.Up);
                Assert.Equal(4, line.ItemPoints.Length);
                // Enter in ItemEdit returns the view to Default.
                AppHost.Press(view, Keys.Enter);
                Assert.Equal(ControlMode.Default, view.ControlMode);

                // A flat line has no height to keep the ratio of: Shift+Down leaves it as it is.
                LineItem flat = new LineItem();
                flat.ItemPoints = new[] { new PointF(10, 80), new PointF(40, 80) };
                view.AddDrawItem(flat, false);
                Select(view, flat);
                RectangleF flatRect = flat.ItemRect;
                AppHost.Press(view, Keys.Shift | Keys.Down);
                Assert.Equal(flatRect, flat.ItemRect);
            }
        }

        [Fact]
        public void PolygonPointEditAddsMovesAndRemovesPoints()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                // Snap to grid is switched off, so points follow the mouse to the pixel.
                Ui.Field<CheckBox>(mf, "checkGridOver").Checked = false;
                PointF a = new PointF(20, 20), b = new PointF(60, 20), c = new PointF(60, 60), d = new PointF(20, 60);
                // Corners a, b, c and d go clockwise from the top-left of a 40 mm square; each
                // corner is repeated, and a appears at both ends.
                PointF[] square = { a, a, b, b, b, c, c, c, d, d, d, a, a };
                // Maps an x on the item's top edge, given in the item's own coordinates at y 20,
                // to a screen point, so the point follows the item when it is turned.
                System.Func<IDrawItem, float, Point> at = (item, x) =>
                {
                    PointF p = item.ConvRelativeToAbsolutePoint(new PointF(x, 20));
                    return AppHost.Screen(view, p.X, p.Y);
                };
                // Clears the selection, clicks the middle of the top edge at x 40 and enters point
                // editing with Enter.
                System.Action<IDrawItem> edit = item =>
                {
                    Select(view);
                    Point on = at(item, 40);
                    Ui.Click(view, on.X, on.Y);
                    AppHost.Press(view, Keys.Enter);
                    Assert.Equal(ControlMode.ItemEdit, view.ControlMode);
                };
                PolygonItem polygon = new PolygonItem();
                polygon.ItemPoints = square;
                polygon.CanCustomEdit = true;
                view.AddDrawItem(polygon, false);
                edit(polygon);

                // A point added on the outline with Shift+Ctrl can be dragged at once.
                Point added = AppHost.Screen(view, 60, 40), to = AppHost.Screen(view, 80, 40);
                // Shift and Ctrl are reported as held through OnKeyDown around the click on the
                // right edge at (60, 40), which adds a point there; the count goes from 13 to 16.
                Ui.Call(view, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift | Keys.Control));
                Ui.Click(view, added.X, added.Y);
                Ui.Call(view, "OnKeyUp", new KeyEventArgs(Keys.ShiftKey));
                Assert.Equal(16, polygon.ItemPoints.Length);
                // The new point is dragged at once, with the usual 250 ms hold, 20 mm to the
                // right.
                Ui.Mouse(view, "Down", MouseButtons.Left, added.X, added.Y);
                AppHost.Pump(250);
                Ui.Mouse(view, "Move", MouseButtons.Left, to.X, to.Y, 0);
                Ui.Mouse(view, "Up", MouseButtons.Left, to.X, to.Y);
                Assert.Equal(80, polygon.ItemPoints[6].X, 0);      // within a screen pixel
                Assert.Equal(40, polygon.ItemPoints[6].Y, 0);

                // Taking away the start point is undone to the shape before it.
                PointF[] before = (PointF[])polygon.ItemPoints.Clone();
                // Deleting the start point (20, 20) takes the count from 16 to 13, and Ctrl+Z
                // restores the exact earlier array.
                Point start = AppHost.Screen(view, 20, 20);
                Ui.Click(view, start.X, start.Y);
                AppHost.Press(view, Keys.Delete);
                Assert.Equal(13, polygon.ItemPoints.Length);
                AppHost.Press(view, Keys.Control | Keys.Z);
                Assert.Equal(before, polygon.ItemPoints);
                // Enter ends this editing session.
                AppHost.Press(view, Keys.Enter);

                // On a turned shape, Up moves the selected point up the screen by one step.
                PolyLineItem line = new PolyLineItem();
                line.ItemPoints = new[] { a, a, b, b };
                line.CanCustomEdit = true;
                view.AddDrawItem(line, false);
                // Both shapes are turned a quarter turn before editing, and corner b sits at index
                // 3 in each array. Up must keep its absolute X to two places and make its Y
                // smaller by less than 2 mm.
                foreach (IDrawItem turned in new IDrawItem[] { polygon, line })
                {
                    turned.Angle = 90;
                    edit(turned);
                    Point corner = at(turned, 60);
                    Ui.Click(view, corner.X, corner.Y);
                    PointF was = turned.ConvRelativeToAbsolutePoint(b);
                    AppHost.Press(view, Keys.Up);
                    PointF[] now = turned is PolygonItem ? ((PolygonItem)turned).ItemPoints : ((PolyLineItem)turned).ItemPoints;
                    PointF moved = turned.ConvRelativeToAbsolutePoint(now[3]);
                    Assert.Equal(was.X, moved.X, 2);
                    Assert.True(moved.Y < was.Y && was.Y - moved.Y < 2);
                    AppHost.Press(view, Keys.Enter);
                }
            }
        }

        [Fact]
        public void ZoomComboButtonsAndCtrlWheelKeepTheViewAndTheComboTogether()
        {
            // Zoom is limited to 50 to 150 percent for this form, and these limits become the
            // combo's first and last entries.
            ConfigInfo config = new ConfigInfo();
            config.MinZoom = 0.5f;
            config.MaxZoom = 1.5f;
            using (MainForm mf = AppHost.Start(config))
            {
                JsDrawView view = AppHost.View(mf);
                ToolStripComboBox combo = Ui.Field<ToolStripComboBox>(mf, "toolZoom");
                ToolStripButton zoomIn = Ui.Field<ToolStripButton>(mf, "toolZoomIn");
                ToolStripButton zoomOut = Ui.Field<ToolStripButton>(mf, "toolZoomOut");
                Assert.Equal("100%", combo.Text);

                // At the largest entry the zoom-in button is disabled; zooming out takes 5
                // percent, from 150 to 145, and enables it again.
                combo.SelectedIndex = combo.Items.Count - 1;
                Assert.Equal(1.5f, view.Zoom, 3);
                Assert.False(zoomIn.Enabled);
                zoomOut.PerformClick();
                Assert.Equal(1.45f, view.Zoom, 3);
                Assert.True(zoomIn.Enabled);

                // The same holds at the smallest entry: 50 percent disables zoom out, and zooming
                // in gives 55.
                combo.SelectedIndex = 0;
                Assert.Equal(0.5f, view.Zoom, 3);
                Assert.False(zoomOut.Enabled);
                zoomIn.PerformClick();
                Assert.Equal(0.55f, view.Zoom, 3);

                // With these limits, index 10 is the 100 percent entry.
                combo.SelectedIndex = 10;
                Assert.Equal(1f, view.Zoom, 3);
                // Ctrl を押したままのホイールで拡大し、コンボが追従する (4 段で 140%、端数を残さない)
                Ui.Call(view, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
                // Each wheel event carries a delta of 120 and is sent between the key-down and
                // key-up of Ctrl, so the view handles all four with Ctrl held.
                for (int i = 0; i < 4; i++) Ui.Call(view, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 50, 120));
                Ui.Call(view, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
                Assert.Equal(1.4f, view.Zoom, 3);
                Assert.Equal("140%", combo.Text);
                // Zooming out takes 5 percent from 140, giving 135.
                zoomOut.PerformClick();
                Assert.Equal(1.35f, view.Zoom, 3);
                Ui.Call(view, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 50, 50, -120));
                Assert.Equal(1.35f, view.Zoom, 3);      // Ctrl なしはスクロール
            }
        }

        [Fact]
        public void GridBoxesShowTheGridAndSnapPlacedItems()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                // Both check boxes start checked, and clearing the display box turns the panel's
                // grid drawing off.
                CheckBox display = Ui.Field<CheckBox>(mf, "checkGridDisplay");
                CheckBox snap = Ui.Field<CheckBox>(mf, "checkGridOver");
                Assert.True(display.Checked);
                display.Checked = false;
                Assert.False(view.Panel.DrawGlid);

                // Places a rectangle with the rectangle tool by dragging from (12.4, 21.3) to
                // (38.2, 43.6) mm with no hold, and returns the newest item.
                System.Func<IDrawItem> place = () =>
                {
                    Ui.Field<ToolStripButton>(mf, "toolItemRectangle").PerformClick();
                    Point from = AppHost.Screen(view, 12.4f, 21.3f), to = AppHost.Screen(view, 38.2f, 43.6f);
                    Ui.Mouse(view, "Move", MouseButtons.None, from.X, from.Y, 0);
                    Ui.Mouse(view, "Down", MouseButtons.Left, from.X, from.Y);
                    Ui.Mouse(view, "Move", MouseButtons.Left, to.X, to.Y, 0);
                    Ui.Mouse(view, "Up", MouseButtons.Left, to.X, to.Y);
                    return view.Items[view.Items.Count - 1];
                };
                Assert.True(snap.Checked);
                RectangleF r = place().ItemRect;
                // With snap on, each corner goes to the nearest 5 mm: 12.4 to 10, 21.3 to 20, 38.2
                // to 40 and 43.6 to 45, giving (10, 20, 30, 25).
                Assert.Equal(new RectangleF(10, 20, 30, 25), r);

                snap.Checked = false;
                Assert.False(view.Panel.GridOver);
                r = place().ItemRect;
                // With snap off, the left edge keeps its fraction and is no multiple of 5.
                Assert.NotEqual(0, r.X % 5);
            }
        }

        [Fact]
        public void StatusBarShowsTheMouseInMmTheSelectionBoundsAndTheTurnAngle()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                ToolStripStatusLabel mouse = Ui.Field<ToolStripStatusLabel>(mf, "statusMousePoint");
                ToolStripStatusLabel bounds = Ui.Field<ToolStripStatusLabel>(mf, "statusSelectBounds");
                RectItem a = Rect(view, 40.8f, 45.8f);      // centred on (50.8, 50.8), a whole pixel

                // 25.4 mm is 96 screen pixels at 100 %: these points fall on whole pixels.
                Point p = AppHost.Screen(view, 101.6f, 127);
                Ui.Mouse(view, "Move", MouseButtons.None, p.X, p.Y, 0);
                // The mouse label shows X and Y in mm to one place, and with nothing selected the
                // bounds label is empty.
                Assert.Equal(" X:101.6, Y:127.0 (mm)", mouse.Text);
                Assert.Equal("", bounds.Text);

                Point edge = AppHost.Screen(view, 40.8f, 50.8f);
                // The click on the rectangle's left edge selects it, and the bounds label then
                // shows its top-left and size in mm.
                Ui.Click(view, edge.X, edge.Y);
                Ui.Mouse(view, "Move", MouseButtons.None, p.X, p.Y, 0);
                Assert.Equal(" X:40.8, Y:45.8 (mm) - W:20.0, H:10.0 (mm)", bounds.Text);

                // The spin handle's position is converted from item coordinates to absolute ones
                // before it is turned into screen pixels.
                SpinAdjuster spin = a.AdjusterList.OfType<SpinAdjuster>().Single();
                PointF sp = a.ConvRelativeToAbsolutePoint(spin.AdjusterPoint);
                Point s = AppHost.Screen(view, sp.X, sp.Y);
                Ui.Mouse(view, "Move", MouseButtons.None, s.X, s.Y, 0);
                Ui.Mouse(view, "Down", MouseButtons.Left, s.X, s.Y);
                AppHost.Pump(250);                                                  // 200 ms までの押下はクリック
                Ui.Mouse(view, "Move", MouseButtons.Left, s.X + 60, s.Y, 0);      // 回転の起点
                Ui.Mouse(view, "Move", MouseButtons.Left, s.X, s.Y + 60, 0);
                // While the handle is dragged, the bounds label shows the turn angle to two
                // places: 90 after the move from right of the handle to below it.
                Assert.Equal(string.Format(" {0:0.00}°", 90f), bounds.Text);
                Ui.Mouse(view, "Up", MouseButtons.Left, s.X, s.Y + 60);
                Ui.Mouse(view, "Move", MouseButtons.None, p.X, p.Y, 0);
                Assert.Equal(" X:45.8, Y:40.8 (mm) - W:10.0, H:20.0 (mm)", bounds.Text);     // 回した後の外接矩形
            }
        }
    }
}
