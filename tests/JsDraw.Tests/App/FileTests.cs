using System;
using System.IO;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.Item;
using Xunit;
using Xunit.Abstractions;

namespace JsDraw.Tests.App
{
    public class FileTests
    {
        private readonly ITestOutputHelper _out;
        public FileTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Explore()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hfile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            typeof(Program).GetField("_settingsFileName", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, Path.Combine(dir, "config.xml"));
            using (MainForm mf = AppHost.Start())
            {
                DesignPanel p = Ui.Field<DesignPanel>(mf, "_activePanel");
                JsDrawView view = p.Drawview;
                Ui.Field<ToolStripButton>(mf, "toolItemRectangle").PerformClick();
                Ui.Mouse(view, "Move", MouseButtons.None, 100, 100, 0);
                Ui.Mouse(view, "Down", MouseButtons.Left, 100, 100);
                Ui.Mouse(view, "Move", MouseButtons.Left, 200, 150, 0);
                Ui.Mouse(view, "Up", MouseButtons.Left, 200, 150);
                _out.WriteLine("items " + view.Items.Count + " changed " + view.IsChanged + " " + p.IsChanged + " title " + mf.Text);
                foreach (string ext in new[] { ".jsd", ".xml" })
                {
                    string f = Path.Combine(dir, "a" + ext);
                    File.WriteAllText(f, "");
                    p.FileName = f; p.FormatType = ext == ".jsd" ? FormatType.jsd : FormatType.xml;
                    _out.WriteLine("save " + Ui.Call(mf, "Save", p) + " len " + new FileInfo(f).Length + " changed " + view.IsChanged);
                }
                Ui.Call(mf, "NewDoc");
                var sp = Ui.Field<JsControlLibrary.JscSplitPanel>(mf, "jscSplitPanel");
                _out.WriteLine("panels " + sp.Panels.Count);
                foreach (string ext in new[] { ".jsd", ".xml" })
                {
                    string f = Path.Combine(dir, "a" + ext);
                    File.Copy(f, Path.Combine(dir, "b" + ext));
                    Ui.Call(mf, "Read", Path.Combine(dir, "b" + ext));
                    DesignPanel q = Ui.Field<DesignPanel>(mf, "_activePanel");
                    _out.WriteLine("read " + ext + " panels " + sp.Panels.Count + " items " + q.Drawview.Items.Count + " " + q.Drawview.Panel.GetType().Name + " title " + mf.Text);
                }
                _out.WriteLine("hist " + string.Join("|", Program.Config.FileHistory));
                foreach (var m in Ui.Field<ToolStripMenuItem>(mf, "menuFileHistory").DropDownItems) _out.WriteLine(" menu " + ((ToolStripItem)m).Text + " " + ((ToolStripItem)m).Visible);
                _out.WriteLine(File.ReadAllText(Path.Combine(dir, "a.xml")).Substring(0, 600));
            }
        }
    }
}
