using System;
using System.Drawing;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.Item;
using Xunit;
using Xunit.Abstractions;

namespace JsDraw.Tests.App
{
    public class DrawingTests
    {
        private readonly ITestOutputHelper _out;
        public DrawingTests(ITestOutputHelper o) { _out = o; }
        private void L(string s) { System.IO.File.AppendAllText("/tmp/hdraw/trace.txt", s + "\n"); }

        [Fact]
        public void Explore()
        {
            L("begin");
            using (MainForm mf = AppHost.Start())
            {
                L("started");
                JsDrawView view = Ui.Field<DesignPanel>(mf, "_activePanel").Drawview;
                L("size " + view.Size + " mode " + view.ControlMode);
                Ui.Field<ToolStripButton>(mf, "toolItemLine").PerformClick();
                L("mode " + view.ControlMode);
                Ui.Mouse(view, "Move", MouseButtons.None, 100, 100, 0);
                Ui.Mouse(view, "Down", MouseButtons.Left, 100, 100);
                Ui.Mouse(view, "Move", MouseButtons.Left, 150, 120, 0);
                Ui.Mouse(view, "Move", MouseButtons.Left, 200, 150, 0);
                Ui.Mouse(view, "Up", MouseButtons.Left, 200, 150);
                L("mode " + view.ControlMode + " items " + view.Items.Count);
                foreach (IDrawItem it in view.Items) L(it.GetType().Name + " " + it.ItemRect);
            }
        }
    }
}
