using System;
using System.Drawing;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.Item;
using Xunit;
using Xunit.Abstractions;

namespace JsDraw.Tests.App
{
    public class PropertyPanelTests
    {
        private readonly ITestOutputHelper _out;
        public PropertyPanelTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Explore()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = Ui.Field<DesignPanel>(mf, "_activePanel").Drawview;
                Ui.Field<ToolStripButton>(mf, "toolItemRectangle").PerformClick();
                Ui.Mouse(view, "Move", MouseButtons.None, 100, 100, 0);
                Ui.Mouse(view, "Down", MouseButtons.Left, 100, 100);
                Ui.Mouse(view, "Move", MouseButtons.Left, 150, 120, 0);
                Ui.Mouse(view, "Move", MouseButtons.Left, 200, 150, 0);
                Ui.Mouse(view, "Up", MouseButtons.Left, 200, 150);
                Application.DoEvents();
                _out.WriteLine("mode " + view.ControlMode + " items " + view.Items.Count + " sel " + view.SelectedItems.Count);
                LinePropertyPanel lp = Ui.Field<LinePropertyPanel>(mf, "propertyLine");
                _out.WriteLine("line panel items " + (lp.SelectedItems == null ? "null" : lp.SelectedItems.Length.ToString()));
                Ui.Field<ToolStripButton>(mf, "toolItemDefault").PerformClick();
                Ui.Click(view, 150, 100);
                Application.DoEvents();
                _out.WriteLine("mode " + view.ControlMode + " items " + view.Items.Count + " sel " + view.SelectedItems.Count);
                _out.WriteLine("line panel items " + (lp.SelectedItems == null ? "null" : lp.SelectedItems.Length.ToString()));
                _out.WriteLine("undo " + view.CanUndo());
            }
        }
    }
}
