/*
 * Tests MainForm's side panes and document tabs through its private controls: the item list, the
 * operation history, the shortcut text, the View menu that shows and hides toolbars and panes, and
 * documents that are split, dragged and closed across two tab groups. Each test starts a fresh
 * MainForm through AppHost, often with a ConfigInfo that turns one pane on. It then adds items
 * either directly to the view or with the rectangle tool and checks what the panes show. Modal
 * prompts are answered by a timer that sets DialogResult on the first modal form found at each
 * tick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JsControlLibrary;
using JsDrawControl;
using JsDrawControl.Item;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// Side panes and the View menu and documents as tabs, driven
    /// through MainForm.
    /// </summary>
    public class PaneTests
    {
        /// <summary>
        /// Puts a 20 by 10 rectangle at (x, y) in page units directly through AddDrawItem, without
        /// the mouse.
        /// </summary>
        private static RectItem Rect(JsDrawView view, float x, float y)
        {
            RectItem item = new RectItem();
            item.ItemRect = new RectangleF(x, y, 20, 10);
            view.AddDrawItem(item, false);
            return item;
        }

        /// <summary>四角形ツールでマウスから置く</summary>
        private static void Place(MainForm mf, JsDrawView view, int x, int y)
        {
            // The rectangle tool is dragged from (x, y) to (x + 30, y + 20), the same path a user
            // takes; the history test counts one history row per call.
            Ui.Field<ToolStripButton>(mf, "toolItemRectangle").PerformClick();
            Ui.Mouse(view, "Move", MouseButtons.None, x, y, 0);
            Ui.Mouse(view, "Down", MouseButtons.Left, x, y);
            Ui.Mouse(view, "Move", MouseButtons.Left, x + 30, y + 20, 0);
            Ui.Mouse(view, "Up", MouseButtons.Left, x + 30, y + 20);
        }

        private static string[] Names(ListView list)
        {
            // The second column of each row is the displayed name, which includes the tree
            // prefixes of grouped children.
            return list.Items.Cast<ListViewItem>().Select(n => n.SubItems[1].Text).ToArray();
        }

        /// <summary>Answers each modal window that opens during the action with result.</summary>
        private static void Answer(DialogResult result, Action action)
        {
            using (Timer t = new Timer { Interval = 50 })
            {
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Answered forms are not tracked, so a form that is still open on the next
                        // tick gets the same result again.
                        if (f.Modal) { f.DialogResult = result; break; }
                    }
                };
                t.Start();
                action();
            }
        }

        [Fact]
        public void ItemListShowsTheTreeWithLockIconsAndSelectsBothWays()
        {
            ConfigInfo config = new ConfigInfo();
            config.ShowItemList = true;
            using (MainForm mf = AppHost.Start(config))
            {
                JsDrawView view = AppHost.View(mf);
                ListView list = Ui.Field<ListView>(mf, "listItem");
                // A, B and C lie on one row at x 10, 40 and 70, each 20 wide.
                RectItem a = Rect(view, 10, 10), b = Rect(view, 40, 10), c = Rect(view, 70, 10);
                a.Name = "A"; b.Name = "B"; c.Name = "C";
                Assert.Equal(3, list.Items.Count);

                view.SelectedItems.Clear();
                view.SelectedItems.Add(b);
                view.SelectedItems.Add(c);
                // Grouping B and C makes one group item; the list shows the group above its
                // children, with C first, and A after them.
                view.GroupingItem();
                Assert.Equal(new[] { "グループ", "├ C", "└ B", "A" }, Names(list));
                // グループのアイコンは 8、グループに入った子はロックされ、ロックした四角形 (9 + 5) になる
                Assert.Equal(new[] { 8, 14, 14, 5 }, list.Items.Cast<ListViewItem>().Select(n => n.ImageIndex).ToArray());

                // 一覧で選ぶと画面の選択になる
                list.Items[0].Selected = false;
                list.Items[3].Selected = true;
                // The view's selection is checked only after messages have been pumped for 500 ms,
                // so timers and invoked calls started by the list's selection change can run.
                AppHost.Pump(500);
                Assert.Equal(new IDrawItem[] { a }, view.SelectedItems.ToArray());

                // 画面で選ぶと一覧の選択になる
                PointF p = view.ConvScaleToScreenPoint(new PointF(60, 15));
                // Page point (60, 15) is on the right edge of B, which spans x 40 to 60; the click
                // selects the group in row 0 rather than the child.
                Ui.Click(view, (int)p.X, (int)p.Y);
                Assert.Equal(new[] { true, false, false, false }, list.Items.Cast<ListViewItem>().Select(n => n.Selected).ToArray());

                // グループ解除: 一覧は外したグループを残さず、子を上位に並べる
                view.SelectedItems.Clear();
                // Items[1] is the group here; ungrouping it puts C and B back as top-level rows
                // above A.
                view.SelectedItems.Add(view.Items[1]);
                view.UnGroupingItem();
                Assert.Equal(new[] { "C", "B", "A" }, Names(list));
            }
        }

        [Fact]
        public void HistoryListsOperationsShowsDetailCopiesItAndClears()
        {
            ConfigInfo config = new ConfigInfo();
            config.ShowOpeHistory = true;
            using (MainForm mf = AppHost.Start(config))
            {
                JsDrawView view = AppHost.View(mf);
                ListView hist = Ui.Field<ListView>(mf, "listHistory");
                Control detail = Ui.Field<Control>(mf, "textDetail");
                // The history page is shown before anything is drawn.
                Ui.Field<TabControl>(mf, "tabOperation").SelectedTab = Ui.Field<TabPage>(mf, "tabPage2");
                Place(mf, view, 100, 100);
                Place(mf, view, 200, 100);
                Assert.Equal(2, view.Items.Count);
                // There is one history row per placed rectangle, and the status item shows the
                // same count.
                Assert.Equal(2, hist.Items.Count);
                Assert.Equal("履歴件数：2", Ui.Field<ToolStripItem>(mf, "toolHistoryCount").Text);

                hist.Items[0].Selected = true;
                // Selecting a row fills the detail text, which begins with the command name.
                Assert.StartsWith("CommandName :", detail.Text);
                // Double-clicking the detail copies its text to the clipboard.
                Ui.Call(detail, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(detail.Text, Clipboard.GetText());

                // Clearing asks for confirmation; Yes empties the list, the view's command history
                // and the detail text.
                Answer(DialogResult.Yes, () => Ui.Field<ToolStripButton>(mf, "toolClearHistory").PerformClick());
                Assert.Equal(0, hist.Items.Count);
                Assert.Equal(0, view.CommandHistory.HistoryDataList.Count);
                Assert.Equal(string.Empty, detail.Text);
            }
        }

        [Fact]
        public void ShortCutListShowsTheKeysOfTheCurrentMode()
        {
            ConfigInfo config = new ConfigInfo();
            config.ShowShortCut = true;
            using (MainForm mf = AppHost.Start(config))
            {
                Control text = Ui.Field<Control>(mf, "textShortCut");
                // At start the shortcut text includes the Ctrl+C entry with its description.
                Assert.Contains("[CTRL]+C\r\n 選択しているアイテムをクリップボードにコピーします。", text.Text);
                // Switching to the zoom tool replaces the text with that mode's keys, which
                // include Shift+Up and leave out Ctrl+C.
                Ui.Field<ToolStripButton>(mf, "toolItemZoom").PerformClick();
                Assert.DoesNotContain("[CTRL]+C", text.Text);
                Assert.Contains("[SHIFT]+[↑]", text.Text);
            }
        }

        [Fact]
        public void ViewMenuShowsAndHidesTheToolbarsAndEachPane()
        {
            using (MainForm mf = AppHost.Start())
            {
                SplitContainer main = Ui.Field<SplitContainer>(mf, "splitMain");
                SplitContainer item = Ui.Field<SplitContainer>(mf, "splitItem");
                TabControl tabs = Ui.Field<TabControl>(mf, "tabOperation");
                TabPage list = Ui.Field<TabPage>(mf, "tabPage1"), hist = Ui.Field<TabPage>(mf, "tabPage2"), keys = Ui.Field<TabPage>(mf, "tabPage3");
                Func<string, ToolStripMenuItem> menu = n => Ui.Field<ToolStripMenuItem>(mf, n);
                // With the default config, the right pane starts collapsed.
                Assert.True(main.Panel2Collapsed);

                // Each menu click toggles one setting: the control toolbar hides, then the
                // property panel hides, then the control toolbar shows again.
                menu("menuCtrlToolBar").PerformClick();
                Assert.False(Ui.Field<Control>(mf, "toolMain").Visible);
                menu("menuEditToolBar").PerformClick();
                Assert.False(Ui.Field<Control>(mf, "panelProperty").Visible);
                menu("menuCtrlToolBar").PerformClick();
                Assert.True(Ui.Field<Control>(mf, "toolMain").Visible);

                // Showing the history opens the right pane with only the history page; pages are
                // added in the order list, history, keys, whatever order they are turned on in.
                menu("menuOpeHistory").PerformClick();
                Assert.False(main.Panel2Collapsed);
                Assert.Equal(new[] { hist }, tabs.TabPages.Cast<TabPage>().ToArray());
                // Turning on item properties adds the list page before history and opens only
                // Panel2 of splitItem; the item list menu then opens Panel1.
                menu("menuItemProperty").PerformClick();
                Assert.Equal(new[] { list, hist }, tabs.TabPages.Cast<TabPage>().ToArray());
                Assert.True(item.Panel1Collapsed);
                Assert.False(item.Panel2Collapsed);
                menu("menuItemList").PerformClick();
                Assert.False(item.Panel1Collapsed);
                menu("menuShortCut").PerformClick();
                Assert.Equal(new[] { list, hist, keys }, tabs.TabPages.Cast<TabPage>().ToArray());

                // Turning off properties, the item list and the history in turn leaves only the
                // shortcut page.
                menu("menuItemProperty").PerformClick();
                menu("menuItemList").PerformClick();
                menu("menuOpeHistory").PerformClick();
                Assert.Equal(new[] { keys }, tabs.TabPages.Cast<TabPage>().ToArray());
                // ペインの閉じるボタン
                Ui.Field<Button>(mf, "buttonShortCutClose").PerformClick();
                Assert.False(menu("menuShortCut").Checked);
                // The pane's close button unchecks its menu item, and with no page left the right
                // pane collapses again.
                Assert.True(main.Panel2Collapsed);
            }
        }

        private static Point TabCentre(JscTab tab, int index)
        {
            // A point 10 pixels in from the left edge of the given tab's area, halfway down.
            Rectangle r = tab.GetTabAreas()[index];
            return new Point(r.Left + 10, r.Top + r.Height / 2);
        }

        [Fact]
        public void DocumentsAreTabsThatSplitDragAndCloseAndTheActiveDocumentFollows()
        {
            using (MainForm mf = AppHost.Start())
            {
                JscSplitPanel split = Ui.Field<JscSplitPanel>(mf, "jscSplitPanel");
                JscTab tab0 = Ui.Field<JscTab>(split, "jscTab0"), tab1 = Ui.Field<JscTab>(split, "jscTab1");
                // The first document and two new ones make three, and the newest becomes active.
                Ui.Field<ToolStripButton>(mf, "toolNew").PerformClick();
                Ui.Field<ToolStripButton>(mf, "toolNew").PerformClick();
                JscPanel[] docs = split.Panels.ToArray();
                Assert.Equal(3, docs.Length);
                Assert.Same(docs[2], Ui.Field<DesignPanel>(mf, "_activePanel"));

                // 2 番目の文書のタブを選び、そのメニューから上下に分割する
                Point pt = TabCentre(tab0, 1);
                Ui.Click(tab0, pt.X, pt.Y);
                Assert.Same(docs[1], Ui.Field<DesignPanel>(mf, "_activePanel"));
                Ui.Click(tab0, pt.X, pt.Y, MouseButtons.Right);
                // Mono はメニューを開いた後、タブに (0, 0) のマウス移動を送る
                Ui.Mouse(tab0, "Move", MouseButtons.None, 0, 0, 0);
                // The menu handler is called directly; it splits the tabs into a top and a bottom
                // group and moves the selected document, docs[1], into tab1.
                Ui.Call(tab0, "menuHorizontalSplit_Click", tab0, EventArgs.Empty);
                Assert.Equal(PanelLayout.Horizontal, split.PanelLayout);
                Assert.Equal(new[] { docs[1] }, tab1.Panels.ToArray());
                Assert.Same(docs[1], Ui.Field<DesignPanel>(mf, "_activePanel"));

                // 最初の文書のタブを下のグループへドラッグする
                List<PanelDragStatus> seen = new List<PanelDragStatus>();
                // Records every drag state raised by tab0 during the drag below.
                tab0.PanelDrag += (s, e) => seen.Add(e.Status);
                Point from = TabCentre(tab0, 0);
                // The drop point (50, 60) in tab1 is converted to tab0's client coordinates, since
                // every mouse event in this drag goes to tab0.
                Point to = tab0.PointToClient(tab1.PointToScreen(new Point(50, 60)));
                Ui.Mouse(tab0, "Move", MouseButtons.None, from.X, from.Y, 0);
                Ui.Mouse(tab0, "Down", MouseButtons.Left, from.X, from.Y);
                // The 20-pixel move with the button held comes before the move to the drop point,
                // and the recorded states are Start, Move and End.
                Ui.Mouse(tab0, "Move", MouseButtons.Left, from.X + 20, from.Y + 20, 0);
                Ui.Mouse(tab0, "Move", MouseButtons.Left, to.X, to.Y, 0);
                Ui.Mouse(tab0, "Up", MouseButtons.Left, to.X, to.Y);
                Assert.Equal(new[] { PanelDragStatus.Start, PanelDragStatus.Move, PanelDragStatus.End }, seen.ToArray());
                // docs[0] leaves the top group and is added after docs[1] in the bottom group,
                // where it becomes the active document.
                Assert.Equal(new[] { docs[2] }, tab0.Panels.ToArray());
                Assert.Equal(new[] { docs[1], docs[0] }, tab1.Panels.ToArray());
                Assert.Same(docs[0], Ui.Field<DesignPanel>(mf, "_activePanel"));

                // 選択中の文書を閉じると、そのグループで次に選ばれた文書が作業対象になる
                pt = TabCentre(tab1, 1);
                // Right-clicking tab index 1 of tab1 (docs[0]) selects it, and the close handler
                // then closes it.
                Ui.Click(tab1, pt.X, pt.Y, MouseButtons.Right);
                Ui.Call(tab1, "menuClose_Click", tab1, EventArgs.Empty);
                // Only docs[1] and docs[2] remain; docs[1], the other document in the bottom
                // group, becomes both the active document and the split's selected panel.
                Assert.Equal(new[] { docs[1], docs[2] }, split.Panels.ToArray());
                Assert.Same(docs[1], Ui.Field<DesignPanel>(mf, "_activePanel"));
                Assert.Same(docs[1], split.SelectedPanel);
            }
        }
    }
}
