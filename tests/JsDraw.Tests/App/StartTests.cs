/*
 * Tests here follow the app's start path: the constructor points Program's settings file at a
 * fresh temp folder through reflection, so every test reads and writes its own config.xml, and
 * Dispose removes that folder. StartFromConfig loads Program.Config and starts MainForm with it;
 * closing the form and calling Program.WriteSettings saves, and a later ReadSettings or start
 * shows what was kept. ToolSettings drives the modal tool settings dialog with a timer and reports
 * any other modal window that appears meanwhile, which the pen tablet tests count. Program.Config
 * is static, so every test shares it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.ShortCut;
using JsDrawControl.Util;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// Start, tool settings, help / version and the pen tablet.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps each test's folder apart; xUnit builds a new instance for each
        /// test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jsdraw-start-" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            Directory.CreateDirectory(_dir);
            // config.xml beside the exe: Program.Main sets this name before ReadSettings.
            typeof(Program).GetField("_settingsFileName", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, Path.Combine(_dir, "config.xml"));
        }

        public void Dispose()
        {
            // Recursive, so config.xml and anything else written there go too.
            Directory.Delete(_dir, true);
        }

        /// <summary>ReadSettings, MainForm, SettingForm and Load, as Program.Main joins them.</summary>
        private static MainForm StartFromConfig()
        {
            // Fills the static Program.Config from the config.xml path set in the constructor.
            Program.ReadSettings();
            return AppHost.Start(Program.Config);
        }

        /// <summary>
        /// Opens the tool settings dialog through its toolbar handler, edits the dialog's copy of
        /// the settings and presses OK (a timer drives the modal dialog). Any other modal window
        /// shown meanwhile is closed; their titles are returned.
        /// </summary>
        private static List<string> ToolSettings(MainForm mf, Action<ConfigInfo> edit)
        {
            // An exception from edit is kept here and rethrown after the dialog closes, so it
            // fails the test from the calling code and not from inside the timer event.
            Exception error = null;
            // Makes the edit and OK run once; later ticks before the dialog has closed leave it
            // alone.
            bool done = false;
            List<string> others = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (!f.Modal) continue;
                        ToolSettingForm frm = f as ToolSettingForm;
                        if (frm == null)
                        {
                            others.Add(f.Text);
                            // Other modal windows are closed so the settings flow can go on; their
                            // titles are what the caller receives.
                            f.Close();
                        }
                        else if (!done)
                        {
                            done = true;
                            try { edit(frm.Config); }
                            catch (Exception ex) { error = ex; }
                            // The OK handler is called directly with the form as sender, applying
                            // the edited copy of the settings.
                            Ui.Call(frm, "buttonOk_Click", frm, EventArgs.Empty);
                        }
                        // One modal form is handled per tick.
                        break;
                    }
                };
                timer.Start();
                // Blocks in the dialog's modal loop while the timer ticks, and returns once it
                // closes.
                Ui.Call(mf, "toolSetting_Click", mf, EventArgs.Empty);
            }
            if (error != null) throw error;
            return others;
        }

        [Fact]
        public void Start_OpensOneDocumentAndAppliesTheLayoutSavedAtExit()
        {
            // No config.xml: defaults, one new document, and config.xml written at exit.
            using (MainForm mf = StartFromConfig())
            {
                // A single panel in the split panel: one document is open.
                Assert.Single(Ui.Field<JsControlLibrary.JscSplitPanel>(mf, "jscSplitPanel").Panels);
                Ui.Field<ToolStripMenuItem>(mf, "menuItemList").PerformClick();
                mf.Location = new Point(30, 20);
                mf.Size = new Size(600, 440);
                Ui.Field<SplitContainer>(mf, "splitMain").SplitterDistance = 300;
                Ui.Field<SplitContainer>(mf, "splitItem").SplitterDistance = 120;
                mf.Close();
            }
            // Saved after the form has closed, then the file's existence is checked.
            Program.WriteSettings();
            Assert.True(File.Exists(Path.Combine(_dir, "config.xml")));

            // The next start applies them.
            using (MainForm mf = StartFromConfig())
            {
                Assert.Equal(new Point(30, 20), mf.Location);
                Assert.Equal(new Size(600, 440), mf.Size);
                Assert.Equal(300, Ui.Field<SplitContainer>(mf, "splitMain").SplitterDistance);
                Assert.Equal(120, Ui.Field<SplitContainer>(mf, "splitItem").SplitterDistance);
                mf.Close();
            }
        }

        [Fact]
        public void ToolSettings_ApplyToTheOpenDocumentsAndAreKeptInConfigXml()
        {
            using (MainForm mf = StartFromConfig())
            {
                // Set on Program.Config directly, not in the dialog, so the reload at the end
                // shows these values are kept across the dialog's OK and the save.
                Program.Config.PrintCutLine = true;
                Program.Config.PrintOrderRightBottom = false;
                // A second document, so the settings must reach every open panel, checked in the
                // loop below.
                Ui.Call(mf, "buttonNew_Click", mf, EventArgs.Empty);

                // Empty: no other modal window appeared while the settings were applied.
                Assert.Empty(ToolSettings(mf, c =>
                {
                    c.MinZoom = 0.01f;
                    c.MaxZoom = 10f;
                    c.EraserSize = 5;
                    c.ShowRuler = false;
                    c.ShowHScrollBar = ShowType.Hidden;
                    c.CornerText = "cm";
                    c.ScreenBufferSize = 1;
                    c.ClipBoardDataFormat = ClipBoardManager.FormatType.Image;
                    c.MultiSelect = false;
                    // Disabling the Cut command's key is checked below as menuCut having no
                    // shortcut.
                    foreach (ShortCutKey k in c.ShortCut.CommandKeyList)
                    {
                        if (k.ShortCutCommand == ShortCutCommand.Cut) k.Enabled = false;
                    }
                }));

                foreach (DesignPanel panel in Ui.Field<JsControlLibrary.JscSplitPanel>(mf, "jscSplitPanel").Panels)
                {
                    JsDrawView view = panel.Drawview;
                    Assert.Equal(0.01f, view.MinZoom);
                    Assert.Equal(10f, view.MaxZoom);
                    Assert.Equal(5, view.EraserSize);
                    Assert.False(view.ShowRuler);
                    Assert.Equal(ShowType.Hidden, view.ShowHScrollBar);
                    Assert.Equal("cm", view.CornerText);
                    Assert.Equal(1, view.ScreenBufferSize);
                    Assert.Equal(ClipBoardManager.FormatType.Image, view.ClipBoardDataFormat);
                    Assert.False(view.MultiSelect);
                }
                Assert.Equal(Keys.None, Ui.Field<ToolStripMenuItem>(mf, "menuCut").ShortcutKeys);
                // A MinZoom of 0.01 makes "1%" the first zoom choice.
                Assert.Equal("1%", Ui.Field<ToolStripComboBox>(mf, "toolZoom").Items[0].ToString());
                mf.Close();
            }
            Program.WriteSettings();

            // The values are read back from the config.xml just written.
            Program.ReadSettings();
            Assert.Equal(0.01f, Program.Config.MinZoom);
            Assert.Equal(10f, Program.Config.MaxZoom);
            Assert.Equal(5, Program.Config.EraserSize);
            Assert.True(Program.Config.PrintCutLine);
            Assert.False(Program.Config.PrintOrderRightBottom);
            Assert.False(Program.Config.ShortCut.CommandKeyList.Find(k => k.ShortCutCommand == ShortCutCommand.Cut).Enabled);
        }

        [Fact]
        public void HelpShowsItsMessageAndVersionShowsTheVersionDialog()
        {
            using (MainForm mf = StartFromConfig())
            {
                Assert.Equal(Keys.F1, Ui.Field<ToolStripMenuItem>(mf, "menuHelpFile").ShortcutKeys);
                // ClosingModals gives the titles of the modal windows it closed; exactly one
                // appears for help.
                List<string> help = AppHost.ClosingModals(() => Ui.Field<ToolStripMenuItem>(mf, "menuHelpFile").PerformClick());
                // The message box of Mono draws its text itself: its title and OK button are seen.
                Assert.Equal(Program.AppName + ": OK", Assert.Single(help));
                List<string> version = AppHost.ClosingModals(() => Ui.Field<ToolStripMenuItem>(mf, "menuVersion").PerformClick());
                // The version window's text holds the assembly version.
                Assert.Contains(typeof(Program).Assembly.GetName().Version.ToString(), Assert.Single(version));
                mf.Close();
            }
        }

        [Fact]
        public void PenTablet_WithNoDriver_SaysSoWhenTurnedOn_AndTurnsOffQuietly()
        {
            // Started from a folder where no Wintab32.dll lies.
            string cwd = Environment.CurrentDirectory;
            // The current directory is changed to the empty temp folder, where opening the tablet
            // fails.
            Environment.CurrentDirectory = _dir;
            try
            {
                using (MainForm mf = StartFromConfig())
                {
                    // Turning the tablet on brings up exactly one other modal window; turning it
                    // off brings up none.
                    Assert.Single(ToolSettings(mf, c => c.UsePentab = true));
                    Assert.Empty(ToolSettings(mf, c => c.UsePentab = false));
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void PenTablet_OnOpensIt_DrawingWorks_OffClosesIt()
        {
            // Started from its own folder, where the Wintab32.dll stand-in lies.
            string cwd = Environment.CurrentDirectory;
            // Started from the test's base directory, so the tablet can be opened.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                using (MainForm mf = StartFromConfig())
                {
                    JsDrawView view = Ui.Field<DesignPanel>(mf, "_activePanel").Drawview;
                    Assert.Empty(ToolSettings(mf, c => c.UsePentab = true));
                    // The view keeps the open tablet in this field while it is on.
                    JsPenTab tablet = Ui.Field<JsPenTab>(view, "_pentab");
                    Assert.NotNull(tablet);
                    uint hctx = Ui.Field<uint>(tablet, "_hctx");
                    // A nonzero context handle shows the tablet context was opened.
                    Assert.NotEqual(0u, hctx);

                    Ui.Field<ToolStripButton>(mf, "toolItemRectangle").PerformClick();
                    Ui.Mouse(view, "Move", MouseButtons.None, 100, 100, 0);
                    Ui.Mouse(view, "Down", MouseButtons.Left, 100, 100);
                    Ui.Mouse(view, "Move", MouseButtons.Left, 150, 125, 0);
                    Ui.Mouse(view, "Up", MouseButtons.Left, 150, 125);
                    // Drawing a rectangle still works with the tablet on; it is the only item.
                    Assert.IsType<JsDrawControl.Item.RectItem>(Assert.Single(view.Items));

                    Assert.Empty(ToolSettings(mf, c => c.UsePentab = false));
                    // Turning it off clears the field.
                    Assert.Null(Ui.Field<JsPenTab>(view, "_pentab"));
                    // The context is closed: closing it again fails.
                    Assert.False(WinTab.WTClose(hctx));
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
