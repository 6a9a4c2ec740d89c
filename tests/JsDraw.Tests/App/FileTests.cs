/*
 * Drives MainForm's File commands end to end, partly through private members reached by reflection
 * (Ui.Call, Ui.Field), and checks the documents, tabs, files on disk and messages that result.
 * Each test instance gets its own temporary directory, and Program's private settings file name is
 * pointed into it, so saves that write the recent-file list leave the real settings alone. Dispose
 * puts the old name back and deletes the directory. Modal dialogs are handled by a WinForms timer
 * that keeps ticking while the blocking call pumps messages: Answering hands each new modal form
 * to a callback once, and AnswerAll and SaveAs build on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using JsControlLibrary;
using JsDrawControl;
using JsDrawControl.Panel;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// The File menu: new, open, save / save as in both formats, recent files, and the save
    /// prompts on exit and on closing a tab. Dialogs are answered as a user would answer them.
    /// </summary>
    public class FileTests : IDisposable
    {
        /// <summary>
        /// Private static field of Program; the constructor overwrites its value and Dispose
        /// restores it.
        /// </summary>
        private static readonly FieldInfo SettingsFile = typeof(Program).GetField("_settingsFileName", BindingFlags.Static | BindingFlags.NonPublic);
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jsdraw-file-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read during construction, before the constructor body replaces it, so Dispose can put
        /// back whatever value was set before this test.
        /// </summary>
        private readonly object _settingsFile = SettingsFile.GetValue(null);

        public FileTests()
        {
            Directory.CreateDirectory(_dir);
            // Program.Main sets the settings file beside the exe; every save writes it (recent files).
            SettingsFile.SetValue(null, Path.Combine(_dir, "config.xml"));
        }

        public void Dispose()
        {
            SettingsFile.SetValue(null, _settingsFile);
            // A recursive delete removes the saved drawings and config.xml together.
            Directory.Delete(_dir, true);
        }

        /// <summary>Runs the action; each modal window it opens is handed to answer once.</summary>
        internal static void Answering(Action<Form> answer, Action action)
        {
            // Forms already answered, so a dialog that is still open on a later tick is not handed
            // to the callback a second time.
            List<Form> done = new List<Form>();
            using (Timer t = new Timer { Interval = 50 })
            {
                // The tick runs on the UI thread while the action's modal loop pumps messages, so
                // the callback can work with the dialog's controls directly.
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.Modal && !done.Contains(f))
                        {
                            done.Add(f);
                            answer(f);
                            // Only one dialog is answered per tick; a dialog opened by the answer
                            // itself is picked up on a later tick.
                            break;
                        }
                    }
                };
                t.Start();
                // The action blocks while a modal dialog is open; the timer is disposed once it
                // returns, so no answering carries over into the next step.
                action();
            }
        }

        /// <summary>Answers every modal window with result; returns the messages shown.</summary>
        internal static List<string> AnswerAll(DialogResult result, Action action)
        {
            List<string> said = new List<string>();
            Answering(f =>
            {
                // Mono's message box draws its text itself and keeps it in this field.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                // When the field is absent, the form's title is recorded instead.
                said.Add(text != null ? (string)text.GetValue(f) : f.Text);
                // Setting DialogResult on a modal form closes it and makes its ShowDialog return
                // this value.
                f.DialogResult = result;
            }, action);
            return said;
        }

        /// <summary>Fills the Save As dialog (file name and type) and presses Save.</summary>
        private static void SaveAs(MainForm mf, DesignPanel panel, string fileName, int typeIndex)
        {
            Answering(f =>
            {
                // Only controls whose exact type is ComboBox are collected; the first one found
                // gets the type index and the second gets the file name.
                List<ComboBox> combos = new List<ComboBox>();
                foreach (Control c in f.Controls) if (c.GetType() == typeof(ComboBox)) combos.Add((ComboBox)c);
                combos[0].SelectedIndex = typeIndex;
                combos[1].Text = fileName;
                // Clicks every button whose text is exactly Save, which ends the dialog.
                foreach (Control c in f.Controls) if (c is Button && c.Text == "Save") ((Button)c).PerformClick();
            }, () => Assert.True((bool)Ui.Call(mf, "SaveAs", panel)));
        }

        /// <summary>
        /// The document MainForm is working on, read from its private field; it is null once every
        /// tab is closed.
        /// </summary>
        private static DesignPanel Active(MainForm mf)
        {
            return Ui.Field<DesignPanel>(mf, "_activePanel");
        }

        /// <summary>
        /// The split panel that holds the document tabs; its Panels lists the documents of every
        /// tab group.
        /// </summary>
        private static JscSplitPanel Tabs(MainForm mf)
        {
            return Ui.Field<JscSplitPanel>(mf, "jscSplitPanel");
        }

        /// <summary>Draws a rectangle with the toolbar's rectangle tool.</summary>
        private static void DrawRectangle(MainForm mf)
        {
            JsDrawView view = Active(mf).Drawview;
            Ui.Field<ToolStripButton>(mf, "toolItemRectangle").PerformClick();
            // A move without buttons comes before the press, then the drag runs from (100, 100) to
            // (200, 150).
            Ui.Mouse(view, "Move", MouseButtons.None, 100, 100, 0);
            Ui.Mouse(view, "Down", MouseButtons.Left, 100, 100);
            Ui.Mouse(view, "Move", MouseButtons.Left, 200, 150, 0);
            Ui.Mouse(view, "Up", MouseButtons.Left, 200, 150);
        }

        [Fact]
        public void NewSaveAsAndOpen_InBothFormats()
        {
            using (MainForm mf = AppHost.Start())
            {
                DesignPanel doc = Active(mf);
                DrawRectangle(mf);
                // Drawing marks the view as changed, and the first SaveAs below must clear this
                // flag.
                Assert.True(doc.Drawview.IsChanged);
                // A custom paper on two sheets comes back as it was saved.
                PaperPanel paper = (PaperPanel)doc.Drawview.Panel;
                paper.PaperSize = new SizeF(150, 200);
                // For these settings, reopening the XML copy below expects a PanelSize of 270 by
                // 200.
                paper.ColCount = 2;

                string jsd = Path.Combine(_dir, "a.jsd"), xml = Path.Combine(_dir, "b.xml");
                // Type index 0 with the bare name a ends up as a.jsd, as the FileName assertion
                // checks; index 1 gives b.xml.
                SaveAs(mf, doc, Path.Combine(_dir, "a"), 0);
                Assert.Equal(jsd, doc.FileName);
                Assert.False(doc.Drawview.IsChanged);
                SaveAs(mf, doc, Path.Combine(_dir, "b"), 1);
                Assert.Equal(FormatType.xml, doc.FormatType);
                Assert.Equal("b.xml", doc.Title);
                // The XML format is checked on disk by the file's declaration prefix.
                Assert.StartsWith("<?xml", File.ReadAllText(xml));

                // Save overwrites the file of the document without asking.
                DrawRectangle(mf);
                // The handler is called directly with a null sender; the document's file is
                // already b.xml, so no dialog opens and the second rectangle is written there.
                Ui.Call(mf, "buttonSave_Click", null, EventArgs.Empty);
                Assert.False(doc.Drawview.IsChanged);

                Ui.Call(mf, "buttonNew_Click", null, EventArgs.Empty);
                // New adds a second tab instead of replacing the current document.
                Assert.Equal(2, Tabs(mf).Panels.Count);
                Assert.Equal(0, Active(mf).Drawview.Items.Count);

                // a.jsd was saved with one rectangle and is opened in a tab of its own.
                Ui.Call(mf, "Read", jsd);
                Assert.Equal(jsd, Active(mf).FileName);
                Assert.Equal(1, Active(mf).Drawview.Items.Count);
                Assert.Equal(new SizeF(150, 200), ((PaperPanel)Active(mf).Drawview.Panel).PaperSize);
                string copy = Path.Combine(_dir, "c.xml");
                File.Copy(xml, copy);
                Ui.Call(mf, "Read", copy);
                Assert.Equal(copy, Active(mf).FileName);
                Assert.Equal(FormatType.xml, Active(mf).FormatType);
                // The copy of b.xml holds both rectangles, since the second one was drawn before
                // Save rewrote b.xml.
                Assert.Equal(2, Active(mf).Drawview.Items.Count);
                Assert.Equal(new SizeF(270, 200), Assert.IsType<PaperPanel>(Active(mf).Drawview.Panel).PanelSize);
                // The first document, the new one and the two opened files make four tabs.
                Assert.Equal(4, Tabs(mf).Panels.Count);
                Assert.Contains("c.xml", mf.Text);
            }
        }

        [Fact]
        public void Open_FileAlreadyOpen_SelectsItsTab()
        {
            using (MainForm mf = AppHost.Start())
            {
                string file = Path.Combine(_dir, "once.jsd");
                // The empty file only needs to exist; Save then writes the drawing over it.
                File.WriteAllText(file, "");
                DesignPanel first = Active(mf);
                DrawRectangle(mf);
                first.FileName = file;
                // Save writes to the panel's FileName without showing a dialog.
                Ui.Call(mf, "Save", first);
                Ui.Call(mf, "NewDoc");
                Assert.NotSame(first, Active(mf));

                // Reading a file that is already open shows exactly one message and activates its
                // existing tab instead of adding a third.
                List<string> said = AppHost.ClosingModals(() => Ui.Call(mf, "Read", file));
                Assert.Single(said);
                Assert.Same(first, Active(mf));
                Assert.Equal(2, Tabs(mf).Panels.Count);
            }
        }

        [Fact]
        public void CommandLine_FirstArgumentIsOpenedAtStart()
        {
            // Load opens args[1]. In the test host that is an option, not a drawing, so the
            // start reports it and falls back to a new document.
            Program.Config = new ConfigInfo();
            using (MainForm mf = new MainForm())
            {
                mf.SettingForm(Program.Config, true);
                // AnswerAll closes each message and also records its text, so the load-failure
                // report can be checked.
                List<string> said = AnswerAll(DialogResult.OK, () => { mf.Show(); Application.DoEvents(); });
                // Index 1 of the host's command line, which is the argument Load tries to open.
                string arg = Environment.GetCommandLineArgs()[1];
                Assert.Contains(said, s => s.Contains("読み込みに失敗しました。") && s.Contains(arg));
                Assert.Single(Tabs(mf).Panels);
                // The fallback document has no file name yet.
                Assert.Equal(string.Empty, Active(mf).FileName);
            }
        }

        [Fact]
        public void Open_PanelNotPaperPanel_IsOfferedConversion()
        {
            string yes = Path.Combine(_dir, "old1.jsd"), no = Path.Combine(_dir, "old2.jsd");
            // A bare JsDrawView with a DrawPanel writes files whose panel is not a PaperPanel;
            // both files get the same content.
            using (JsDrawView old = new JsDrawView())
            {
                old.NewDocument(new DrawPanel());
                foreach (string f in new[] { yes, no })
                    using (FileStream fs = new FileStream(f, FileMode.Create)) old.Save(fs, FormatType.jsd);
            }
            using (MainForm mf = AppHost.Start())
            {
                // Answering Yes to the conversion prompt gives a PaperPanel whose paper size
                // equals the default PanelSize of a DrawPanel.
                AnswerAll(DialogResult.Yes, () => Ui.Call(mf, "Read", yes));
                PaperPanel paper = Assert.IsType<PaperPanel>(Active(mf).Drawview.Panel);
                Assert.Equal(new DrawPanel().PanelSize, paper.PaperSize);
                Assert.Equal(yes, Active(mf).FileName);

                // Answering No keeps the loaded DrawPanel; the file is opened either way.
                AnswerAll(DialogResult.No, () => Ui.Call(mf, "Read", no));
                Assert.IsType<DrawPanel>(Active(mf).Drawview.Panel);
                Assert.Equal(no, Active(mf).FileName);
            }
        }

        [Fact]
        public void RecentFiles_ListTheLastFiveInOrder()
        {
            using (MainForm mf = AppHost.Start())
            {
                DesignPanel doc = Active(mf);
                // Six distinct files are saved, so the oldest one, r1, falls out of a list of
                // five.
                for (int i = 1; i <= 6; i++)
                {
                    string f = Path.Combine(_dir, "r" + i + ".jsd");
                    File.WriteAllText(f, "");
                    doc.FileName = f;
                    Ui.Call(mf, "Save", doc);
                }
                // Saving r3 again moves it to the front instead of listing it twice.
                doc.FileName = Path.Combine(_dir, "r3.jsd");
                Ui.Call(mf, "Save", doc);

                List<string> shown = new List<string>();
                // Only Available entries are counted, so unused history slots are ignored.
                foreach (ToolStripItem it in Ui.Field<ToolStripMenuItem>(mf, "menuFileHistory").DropDownItems)
                    if (it.Available) shown.Add(it.Text);
                // Newest first: r3 was moved to the front by the second save, then r6, r5, r4 and
                // r2.
                string[] names = { "r3", "r6", "r5", "r4", "r2" };
                Assert.Equal(5, shown.Count);
                // Each entry reads &n followed by the full path, where n is its position starting
                // at 1.
                for (int i = 0; i < 5; i++)
                    Assert.Equal(string.Format("&{0} {1}", i + 1, Path.Combine(_dir, names[i] + ".jsd")), shown[i]);
                // The recent list is written to the settings file that the constructor redirected.
                Assert.Contains("r3.jsd", File.ReadAllText(Path.Combine(_dir, "config.xml")));

                // Choosing an entry opens that file (the untouched tab stays, it has an item).
                DrawRectangle(mf);
                // menuFileHistory2 is the second entry, r6.jsd.
                Ui.Field<ToolStripMenuItem>(mf, "menuFileHistory2").PerformClick();
                Assert.Equal(Path.Combine(_dir, "r6.jsd"), Active(mf).FileName);
            }
        }

        [Fact]
        public void Exit_AsksToSaveAChangedDocument()
        {
            using (MainForm mf = AppHost.Start())
            {
                DrawRectangle(mf);
                // Cancel on the save prompt stops the close, so the form is not disposed; the one
                // changed document gives exactly one prompt.
                List<string> said = AnswerAll(DialogResult.Cancel, () => mf.Close());
                Assert.Single(said);
                Assert.Contains("新規 の内容が変更されていますが保存しますか？", said[0]);
                Assert.False(mf.IsDisposed);

                // No discards the changes and lets the close finish, which disposes the form.
                AnswerAll(DialogResult.No, () => mf.Close());
                Assert.True(mf.IsDisposed);
            }
        }

        [Fact]
        public void CloseTab_AsksToSaveAChangedDocument()
        {
            using (MainForm mf = AppHost.Start())
            {
                DrawRectangle(mf);
                Control tab = Ui.Field<Control>(Tabs(mf), "jscTab0");
                // The x position comes from the tab's private width; for a width of 200 it is 200
                // - 1 - 19 + 7 = 187. A click there at y 12 triggers the close prompts checked
                // below.
                int x = Ui.Field<int>(tab, "_tabWidth") - 1 - 19 + 7;

                // ClosingModals closes the save prompt without setting a result, and the tab stays
                // open.
                List<string> said = AppHost.ClosingModals(() => Ui.Click(tab, x, 12));
                Assert.Single(said);
                Assert.Single(Tabs(mf).Panels);

                // Yes, with a file that cannot be written: the error is shown and the tab stays.
                string file = Path.Combine(_dir, "held.jsd");
                Active(mf).FileName = file;
                // An exclusive write handle on held.jsd makes the save fail while the prompt is
                // answered Yes.
                using (new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    said = AnswerAll(DialogResult.Yes, () => Ui.Click(tab, x, 12));
                }
                // Two messages are recorded: the save prompt and the write error.
                Assert.Equal(2, said.Count);
                Assert.Single(Tabs(mf).Panels);

                AnswerAll(DialogResult.No, () => Ui.Click(tab, x, 12));
                // No closes the last tab without saving; with no document left, the active panel
                // is null.
                Assert.Empty(Tabs(mf).Panels);
                Assert.Null(Active(mf));
            }
        }
    }
}
