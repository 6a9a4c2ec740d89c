/*
 * Tests for view features outside the item list: default keyboard shortcuts, XML round-tripping of
 * the shortcut table, copy and paste, the in-place text editor, the context menu, the message of a
 * failed undo, and undoing a panel swap. Most tests host the view in a form so that keyboard,
 * clipboard and editor code runs against a live control.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using JsDrawControl;
using JsDrawControl.Item;
using JsDrawControl.ShortCut;
using Xunit;

namespace JsDraw.Tests.DrawControl
{
    public class ViewPartsTests
    {
        private static RectItem AddRect(JsDrawView view)
        {
            RectItem item = new RectItem();
            item.ItemRect = new RectangleF(10, 10, 100, 60);
            view.AddDrawItem(item, false);
            return item;
        }

        [Fact]
        public void DefaultShortcutsDeleteTheSelectionAndCtrlZBringsItBack()
        {
            JsDrawView view = new JsDrawView();
            using (Form f = Ui.Host(view))
            {
                AddRect(view);
                view.SelectAllItem();
                // Delete goes through the view's key handler, so this covers the default shortcut
                // table as well as the removal.
                Ui.Call(view, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(0, view.Items.Count);
                // The key-up is sent before Ctrl+Z so the two presses reach the handler as
                // separate strokes.
                Ui.Call(view, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                Ui.Call(view, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Z));
                Assert.Equal(1, view.Items.Count);
            }
        }

        [Fact]
        public void ShortCutManagerSurvivesXmlSerializer()
        {
            JsDrawView view = new JsDrawView();
            // Disabling the first key gives the round trip a non-default value that must survive.
            view.ShortCut.CommandKeyList[0].Enabled = false;
            XmlSerializer ser = new XmlSerializer(typeof(ShortCutManager));
            StringWriter sw = new StringWriter();
            ser.Serialize(sw, view.ShortCut);
            ShortCutManager back = (ShortCutManager)ser.Deserialize(new StringReader(sw.ToString()));
            // Keys are compared as strings built from five fields, so the check does not rely on
            // how ShortCutKey defines equality.
            Func<ShortCutKey, string> key = k => k.ShortCutCommand + "/" + k.ControlMode + "/" + k.ControlKey + "/" + k.Key + "/" + k.Enabled;
            Assert.Equal(view.ShortCut.CommandKeyList.Select(key), back.CommandKeyList.Select(key));
        }

        [Fact]
        public void CopyThenPasteAddsASecondEqualRectangle()
        {
            JsDrawView view = new JsDrawView();
            using (Form f = Ui.Host(view))
            {
                RectItem src = AddRect(view);
                view.SelectAllItem();
                view.CopyItem();
                view.PasteItem();
                Assert.Equal(2, view.Items.Count);
                // The paste is appended after the source and must be a new instance of the same
                // size.
                RectItem pasted = Assert.IsType<RectItem>(view.Items[1]);
                Assert.NotSame(src, pasted);
                Assert.Equal(src.ItemRect.Size, pasted.ItemRect.Size);
            }
        }

        [Fact]
        public void TextEditCommitChangesTheTextAndCancelKeepsIt()
        {
            JsDrawView view = new JsDrawView();
            using (Form f = Ui.Host(view))
            {
                RectItem item = AddRect(view);
                item.CanTextEdit = true;
                item.Text = "abc";
                Control editor = Ui.Field<Control>(view, "textEditor");

                view.StartTextEdit(item);
                editor.Text = "xyz";
                // Ending with true discards the editor's text, so the item keeps "abc".
                view.EndTextEdit(true);
                Assert.Equal("abc", item.Text);

                view.StartTextEdit(item);
                // Select all is refused while text is edited and leaves an open batch open.
                view.BeginInit();
                view.SelectAllItem();
                // A lock count of 1 shows the batch opened by BeginInit is still open after the
                // refused select-all; EndInit closes it.
                Assert.Equal(1, Ui.Field<int>(Ui.Field<object>(view, "_screenBuffer"), "_lockCounter"));
                view.EndInit();
                editor.Text = "def";
                // Ending with false commits the editor's text to the item.
                view.EndTextEdit(false);
                Assert.Equal("def", item.Text);
            }
        }

        [Fact]
        public void ContextMenuDeleteRemovesTheSelectedItem()
        {
            JsDrawView view = new JsDrawView();
            using (Form f = Ui.Host(view))
            {
                AddRect(view);
                view.SelectAllItem();
                Ui.Field<ToolStripMenuItem>(view, "mnuDelete").PerformClick();
                Assert.Equal(0, view.Items.Count);
            }
        }

        [Fact]
        public void UndoWithAnEmptyHistoryGivesTheMessageText()
        {
            JsDrawView view = new JsDrawView();
            Exception e = Assert.ThrowsAny<Exception>(() => view.CommandHistory.Undo());
            // The exception must carry the readable message text, not the bare code.
            Assert.NotEqual("E011001", e.Message);
            Assert.Equal("元に戻す操作がありません。", e.Message);
        }

        [Fact]
        public void ReplacingThePanelIsUndoneAndRedone()
        {
            JsDrawView view = ItemCollectionTests.NewView();
            view.BeginInit();
            // The panel swap sits between BeginInit and EndInit, so one Undo reverts it and one
            // ReDo restores it.
            view.Panel = new JsDrawControl.Panel.PaperPanel();
            view.EndInit();
            view.Undo();
            Assert.IsNotType<JsDrawControl.Panel.PaperPanel>(view.Panel);
            view.ReDo();
            Assert.IsType<JsDrawControl.Panel.PaperPanel>(view.Panel);
        }
    }
}
