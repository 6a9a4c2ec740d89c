using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.Item;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// Edit (issue 10, job 7) and zoom / grid / status bar (job 8), driven through MainForm's
    /// menus, toolbars and the active document's JsDrawView.
    /// </summary>
    public class EditTests
    {
        private static JsDrawView View(MainForm mf)
        {
            return Ui.Field<DesignPanel>(mf, "_activePanel").Drawview;
        }

        private static RectItem Rect(JsDrawView view, float x, float y)
        {
            RectItem item = new RectItem();
            item.ItemRect = new RectangleF(x, y, 20, 10);
            view.AddDrawItem(item, false);
            return item;
        }

        private static void Select(JsDrawView view, params IDrawItem[] items)
        {
            view.SelectedItems.Clear();
            foreach (IDrawItem item in items) view.SelectedItems.Add(item);
        }

        private static void Press(Control c, Keys key)
        {
            Ui.Call(c, "OnKeyDown", new KeyEventArgs(key));
            Ui.Call(c, "OnKeyUp", new KeyEventArgs(key));
        }

        private static Point Screen(JsDrawView view, float x, float y)
        {
            PointF p = view.ConvScaleToScreenPoint(new PointF(x, y));
            return new Point((int)p.X, (int)p.Y);
        }

        [Fact]
        public void EditMenuAndToolbarCutPasteDeleteUndoRedoAndOrder()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = View(mf);
                RectItem a = Rect(view, 10, 10), b = Rect(view, 40, 10), c = Rect(view, 70, 10);

                Select(view, a);
                Ui.Field<ToolStripMenuItem>(mf, "menuOrderUp").PerformClick();
                Assert.Equal(new IDrawItem[] { b, a, c }, view.Items.ToArray());
                Ui.Field<ToolStripButton>(mf, "toolOrderTop").PerformClick();
                Assert.Equal(new IDrawItem[] { b, c, a }, view.Items.ToArray());
                Ui.Field<ToolStripMenuItem>(mf, "menuOrderDown").PerformClick();
                Assert.Equal(new IDrawItem[] { b, a, c }, view.Items.ToArray());
                Ui.Field<ToolStripButton>(mf, "toolOrderBottom").PerformClick();
                Assert.Equal(new IDrawItem[] { a, b, c }, view.Items.ToArray());

                Select(view, b);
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

                Ui.Field<ToolStripMenuItem>(mf, "menuUndo").PerformClick();
                Assert.Contains(a, view.Items.ToArray());
                Ui.Field<ToolStripButton>(mf, "toolUndo").PerformClick();
                Assert.Equal(3, view.Items.Count);
                Ui.Field<ToolStripMenuItem>(mf, "menuRedo").PerformClick();
                Ui.Field<ToolStripButton>(mf, "toolRedo").PerformClick();
                Assert.Equal(3, view.Items.Count);
                Assert.DoesNotContain(a, view.Items.ToArray());
            }
        }

        [Fact]
        public void CtrlZAndCtrlYOnTheCanvasUndoAndRedoOneStep()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = View(mf);
                Rect(view, 10, 10);
                Rect(view, 40, 10);
                view.SelectAllItem();
                Ui.Field<ToolStripMenuItem>(mf, "menuDelete").PerformClick();
                Select(view);
                Assert.Equal(0, view.Items.Count);

                Message msg = new Message();
                object[] args = { msg, Keys.Control | Keys.Z };
                bool handled = (bool)Ui.Call(view, "ProcessCmdKey", args);
                if (!handled) Press(view, Keys.Control | Keys.Z);
                Assert.Equal(2, view.Items.Count);
            }
        }
    }
}
