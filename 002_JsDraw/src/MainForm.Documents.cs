/*
 * Creates, opens and saves drawing documents, each held as a DesignPanel tab in jscSplitPanel, and
 * refreshes the side views for the active panel: item list, property grid, command history and
 * shortcut list. New and opened documents get the shared Program.Config settings through
 * SetConfig. They are then added and selected, and the same sequence of refresh helpers runs.
 * Saving falls back to a Save As dialog when the path does not exist on disk. Every successful
 * save records the path in a recent-file list of at most five entries, which is written to
 * settings each time. List rebuilds hold _eventFlag false and wrap their edits in
 * BeginUpdate/EndUpdate, restoring both in finally blocks.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.DataSet;
using JsDrawControl.History;
using JsDrawControl.Item;
using JsDrawControl.Panel;
using JsDrawControl.ShortCut;
using JsControlLibrary;

namespace JsDraw
{
    public partial class MainForm : Form
    {
        #region システム処理

        /// <summary>
        /// Copies the display, zoom, clipboard, pen, history and selection settings from config
        /// onto a view, so each document follows the shared configuration. Shortcuts flow one of
        /// two ways. When config has no command keys yet, config takes a clone of the view's own
        /// shortcut manager, so the view's defaults become the stored settings. Otherwise the view
        /// adopts config's key list.
        /// </summary>
        private void SetConfig(ConfigInfo config, JsDrawView view)
        {
            view.ImageQuarity = config.ImageQuarity;
            view.SmoothingMode = config.SmoothingMode;
            view.PanelOffset = config.PanelOffset;
            view.CommnadHistoryCount = config.HistoryCount;
            view.ScreenBufferSize = config.ScreenBufferSize;
            view.ShowVScrollBar = config.ShowVScrollBar;
            view.ShowHScrollBar = config.ShowHScrollBar;
            view.ShowRuler = config.ShowRuler;
            view.CornerText = config.CornerText;
            view.MinZoom = config.MinZoom;
            view.MaxZoom = config.MaxZoom;
            view.ClipBoardDataFormat = config.ClipBoardDataFormat;
            view.ClipBoardImageFormatSize = config.ClipBoardImageFormatSize;
            view.UsePenTab = config.UsePentab;
            view.EraserSize = config.EraserSize;
            if (config.ShortCut.CommandKeyList.Count == 0)
            {
                config.ShortCut = view.ShortCut.Clone() as ShortCutManager;
            }
            else
            {
                view.ShortCut.CommandKeyList = config.ShortCut.CommandKeyList;
            }
            // This runs after the branch, so in the empty-config case Enabled is read back from
            // the clone, which is the view's own setting.
            view.ShortCut.Enabled = config.ShortCut.Enabled;
            view.MultiSelect = config.MultiSelect;
        }

        /// <summary>
        /// A null or disabled key sets the menu item to Keys.None, so the menu shows no shortcut
        /// for that command.
        /// </summary>
        private void SetMenuShortCutKey(ToolStripMenuItem item, ShortCutKey shortcutKey)
        {
            if(shortcutKey != null && shortcutKey.Enabled)
            {
                item.ShortcutKeys = shortcutKey.GetShortCutKeys();
            }
            else
            {
                item.ShortcutKeys = Keys.None;
            }
        }
        #endregion

        #region ドキュメント処理

        /// <summary>
        /// Opens a blank tab: a DesignPanel titled "新規" with no file name and jsd format. Its view
        /// starts with a PaperPanel sized by Program.Config.DefaultPaperSize.
        /// </summary>
        private void NewDoc()
        {
            DesignPanel panel = new DesignPanel();
            panel.Title = "新規";
            panel.FileName = string.Empty;
            panel.FormatType = FormatType.jsd;
            PaperPanel drawPanel = new PaperPanel();
            drawPanel.PaperKind = Program.Config.DefaultPaperSize; 
            panel.Drawview.NewDocument(drawPanel);
            // Config is applied after NewDocument, so the settings land on the view that already
            // holds the new paper panel.
            this.SetConfig(Program.Config, panel.Drawview);
            jscSplitPanel.Panels.Add(panel);
            jscSplitPanel.SelectedPanel = panel;
            // The flag is cleared after the panel is built, added and selected, so a brand-new
            // document starts out unchanged whatever those setup steps did.
            panel.Drawview.IsChanged = false;
            // Read(string) ends with the same refresh sequence. These helpers run only after the
            // new panel has been selected.
            this.SetTitle();
            this.SetItemList();
            this.SetHistoryList();
            this.SetPropertyGrid();
            this.SetGridCheckBox();
            this.SetEditToolBar();
        }

        /// <summary>
        /// A document whose file name does not exist on disk, including a new document with an
        /// empty name, goes through Save As. The return value is false when Save As is
        /// cancelled or fails, or when the write that overwrites the file fails.
        /// </summary>
        private bool Save(DesignPanel panel)
        {
            bool ret = true;
            if (File.Exists(panel.FileName))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // FileMode.Create truncates the existing file before the view writes to it,
                    // using the panel's stored FormatType.
                    using (FileStream fs = new FileStream(panel.FileName, FileMode.Create, FileAccess.Write))
                    {
                        panel.Drawview.Save(fs, panel.FormatType);
                    }
                    // Both change flags are cleared only after the write succeeds. On an exception
                    // they stay set and ret becomes false.
                    panel.Drawview.IsChanged = false;
                    panel.IsChanged = false;
                    // Moves the saved path to the top of the recent-file list, then rebuilds the
                    // menu from that list.
                    this.SetFileHistory(panel.FileName);
                    this.SetFileHistMenu();
                    this.SetTitle();
                }
                catch (Exception err)
                {
                    ret = false;
                    LogWriter.WriteExceptionLog(err);
                    MessageBox.Show(this,
                        MessageDef.GetMessage("保存に失敗しました。\n{0}",err.ToString()),
                        "J.S Draw",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                ret = this.SaveAs(panel);
            }
            return ret;
        }

        /// <summary>
        /// Asks for a target path and format, writes the document, and on success rebinds the panel
        /// to the new path and format. Returns true only when the dialog is accepted and the write
        /// completes. Cancelling or failing leaves the panel's name, format and change flags as
        /// they were.
        /// </summary>
        private bool SaveAs(DesignPanel panel)
        {
            bool ret = false;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "J.S Draw 形式ファイル|*.jsd|ＸＭＬ形式ファイル|*.xml";
                // The preset name has no extension, so the chosen filter supplies it.
                dlg.FileName = string.IsNullOrEmpty(panel.FileName) ? string.Empty : Path.GetFileNameWithoutExtension(panel.FileName); ;
                dlg.OverwritePrompt = true;
                dlg.CheckPathExists = true;
                // Filter indexes are 1-based: 1 is jsd and 2 is xml. The extension match is
                // case-sensitive, so ".XML" falls to the default and preselects jsd. With no file
                // name, the dialog's own default index is left in place.
                if (!string.IsNullOrEmpty(panel.FileName))
                {
                    switch (Path.GetExtension(panel.FileName))
                    {
                        case ".jsd":
                            dlg.FilterIndex = 1;
                            break;
                        case ".xml":
                            dlg.FilterIndex = 2;
                            break;
                        default:
                            dlg.FilterIndex = 1;
                            break;
                    }
                }                
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    FormatType fType = FormatType.jsd;
                    // The format follows the filter picked in the dialog, not the typed extension:
                    // "a.xml" saved with filter 1 is written as jsd.
                    switch (dlg.FilterIndex)
                    {
                        case 1:
                            fType = FormatType.jsd;
                            break;
                        case 2:
                            fType = FormatType.xml;
                            break;
                    }
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        using (var fs = new FileStream(dlg.FileName, FileMode.Create, FileAccess.Write))
                        {
                            panel.Drawview.Save(fs, fType);
                        }
                        // Panel state changes only after the stream has been written and closed
                        // without an exception.
                        panel.FileName = dlg.FileName;
                        panel.FormatType = fType;
                        panel.Drawview.IsChanged = false;
                        panel.IsChanged = false;
                        // The tab title becomes the bare file name with its extension, for example
                        // "C:\work\plan.jsd" gives "plan.jsd".
                        panel.Title = System.IO.Path.GetFileName(dlg.FileName);
                        this.SetTitle();
                        this.SetFileHistory(dlg.FileName);
                        this.SetFileHistMenu();
                        this.SetTitle();
                        ret = true;
                    }
                    catch (Exception err)
                    {
                        LogWriter.WriteExceptionLog(err);
                        MessageBox.Show(this,
                            MessageDef.GetMessage("保存に失敗しました。\n{0}", err.ToString()),
                            "J.S Draw",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Prompts for a file, prefilled with the active panel's name, and hands the chosen path to
        /// Read(string). CheckFileExists stops a nonexistent path at the dialog itself.
        /// </summary>
        private void Read()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "J.S Print2 形式ファイル|*.jsd|ＸＭＬ形式ファイル|*.xml";
                dlg.FileName = _activePanel != null ? _activePanel.FileName : string.Empty;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.Read(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Opens fileName in a new tab, or switches to the tab that already holds it. Any exception
        /// during the check, the read or the conversion is logged and shown to the user. In that
        /// case the new panel is never added, so existing tabs stay as they were.
        /// </summary>
        private void Read(string fileName)
        {
            try
            {
                // Duplicates are found by exact string comparison of paths, so the same file
                // reached through a differently written path opens again. Every panel in
                // jscSplitPanel is treated as a DesignPanel.
                for (int i = 0; i < jscSplitPanel.Panels.Count; i++)
                {
                    DesignPanel dsPanel = jscSplitPanel.Panels[i] as DesignPanel;
                    if (dsPanel.FileName == fileName)
                    {
                        MessageBox.Show(this,
                            MessageDef.GetMessage("指定されたファイルはすでに開かれています。\n{0}", fileName),
                            "J.S Draw",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        jscSplitPanel.SelectedIndex = i;
                        // This returns before the wait cursor is set, and the finally block still
                        // resets the cursor to default.
                        return;
                    }
                }
                DesignPanel newPanel = new DesignPanel();
                this.Cursor = Cursors.WaitCursor;
                FormatType fType = FormatType.jsd;
                // Unlike SaveAs, this lower-cases the extension, so ".XML" reads as xml. Any other
                // extension is read as jsd.
                switch (System.IO.Path.GetExtension(fileName).ToLower())
                {
                    case ".jsd":
                        fType = FormatType.jsd;
                        break;
                    case ".xml":
                        fType = FormatType.xml;
                        break;
                }
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    newPanel.Drawview.Read(fs, fType);
                }

                // A view whose panel is not a PaperPanel holds the older layout. Yes converts it,
                // while No and Cancel both keep the panel exactly as read.
                if(!(newPanel.Drawview.Panel is PaperPanel))
                {
                    DialogResult res = MessageBox.Show(this,
                        MessageDef.GetMessage("読み込んだファイルは形式が古いです。最新形式に変換しますか？\n※J.S パズル用のデータを作成する場合には変換しないでください。"),
                        "J.S Draw",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                    {
                        // The replacement takes the old panel's size, margin and grid settings.
                        // PaperKind is A4 and PaperSize is the old PanelSize.
                        DrawPanel drawPanel = newPanel.Drawview.Panel;
                        PaperPanel next = new PaperPanel();
                        next.PaperKind = PaperKind.A4;
                        next.PaperSize = drawPanel.PanelSize;
                        next.Margin = drawPanel.Margin;
                        next.MarginSize = drawPanel.MarginSize;
                        next.DrawMargin = drawPanel.DrawMargin;
                        next.MarginLineDataSet = (LineDataSet)drawPanel.MarginLineDataSet.Clone();
                        next.DrawGlid = drawPanel.DrawGlid;
                        next.GridOver = drawPanel.GridOver;
                        next.GridSize = drawPanel.GridSize;
                        next.GridBase = drawPanel.GridBase;
                        next.FirstGridLineInterval = drawPanel.FirstGridLineInterval;
                        next.SecondGridLineInterval = drawPanel.SecondGridLineInterval;
                        next.FirstGridLineDataSet = (LineDataSet)drawPanel.FirstGridLineDataSet.Clone();
                        next.SecondGridLineDataSet = drawPanel.SecondGridLineDataSet;
                        newPanel.Drawview.Panel = next;
                        // The old panel is disposed only after its settings have been copied and
                        // the view points at the replacement.
                        drawPanel.Dispose();
                    }
                }

                newPanel.FileName = fileName;
                newPanel.FormatType = fType;
                // Loading a file is not a user edit, so both flags are cleared before the tab
                // appears.
                newPanel.Drawview.IsChanged = false;
                newPanel.IsChanged = false;
                this.SetConfig(Program.Config, newPanel.Drawview);
                // When the only open tab has no items, such as the blank document from NewDoc, it
                // is removed so the opened file takes its place instead of opening beside it. The
                // test looks only at the item count, not at the change flag.
                if (jscSplitPanel.Panels.Count == 1)
                {
                    DesignPanel panel = jscSplitPanel.Panels[0] as DesignPanel;
                    if (panel.Drawview.Items.Count == 0)
                    {
                        jscSplitPanel.Panels.Clear();
                    }
                }
                // The title is the file name with its extension, matching what SaveAs sets.
                newPanel.Title = System.IO.Path.GetFileName(fileName);
                jscSplitPanel.Panels.Add(newPanel);
                jscSplitPanel.SelectedPanel = newPanel;
                this.SetTitle();
                this.SetItemList();
                this.SetHistoryList();
                this.SetPropertyGrid();
                this.SetGridCheckBox();
                this.SetEditToolBar();
            }
            catch (Exception err)
            {
                LogWriter.WriteExceptionLog(err);
                MessageBox.Show(this,
                    MessageDef.GetMessage("読み込みに失敗しました。\n{0}", err.ToString()),
                    "J.S Draw",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        #region ファイル履歴の処理

        /// <summary>
        /// Keeps Program.Config.FileHistory as a most-recent-first list of at most five paths and
        /// writes settings on every call. A path already in the list is moved to the front, not
        /// duplicated. Example: adding C to [A,B,C,D,E] removes index 2 and inserts at 0, giving
        /// [C,A,B,D,E]. Adding F gives six entries, so cnt is 1 and E is dropped.
        /// </summary>
        private void SetFileHistory(string fileName)
        {
            int idx = -1;
            for (int i = 0; i < Program.Config.FileHistory.Count; i++)
            {
                if (fileName == Program.Config.FileHistory[i])
                {
                    idx = i;
                    break;
                }
            }
            if (0 <= idx)
            {
                Program.Config.FileHistory.RemoveAt(idx);
            }
            Program.Config.FileHistory.Insert(0, fileName);
            // cnt is zero or negative when the list holds five or fewer paths, so the trimming
            // loop then does not run.
            int cnt = Program.Config.FileHistory.Count - 5;
            for (int i = 0; i < cnt; i++)
            {
                Program.Config.FileHistory.RemoveAt(Program.Config.FileHistory.Count - 1);
            }
            Program.WriteSettings();
        }
        #endregion

        #region アイテム一覧

        /// <summary>
        /// Rebuilds listItem from the active document. The list is emptied when there is no active
        /// panel, the item tab (tabPage1) is not showing, or the menu toggle is off, so it is only
        /// filled while it can be seen.
        /// </summary>
        private void SetItemList()
        {
            if (_activePanel == null || tabOperation.SelectedTab != tabPage1 || !menuItemList.Checked)
            {
                listItem.Items.Clear();
            }
            else
            {
                if(_activePanel.Drawview.Items.Count == 0)
                {
                    listItem.Items.Clear();
                }
                else
                {
                    try
                    {
                        listItem.BeginUpdate();
                        // _eventFlag stays false for the whole rebuild and returns to true in
                        // finally, even if AddItemList throws. BeginUpdate and EndUpdate are
                        // paired the same way to suspend redrawing.
                        _eventFlag = false;
                        listItem.Items.Clear();
                        this.AddItemList(_activePanel.Drawview.Items);
                    }
                    finally
                    {
                        listItem.EndUpdate();
                        _eventFlag = true;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row per item in reverse collection order, highest index first, so the item
        /// at index 0 is the last sibling row. A group's children are added recursively right after
        /// the group's row, which gives a depth-first list. GetItemIndexTree supplies the indent
        /// for each row.
        /// </summary>
        private void AddItemList(DrawItemCollection collection)
        {
            var ilist = from n in collection.Cast<IDrawItem>()
                        orderby collection.IndexOf(n) descending
                        select n;
            ListViewItem firstItem = null;
            foreach (IDrawItem item in ilist)
            {
                // Columns are the image chosen by type and lock, then tree prefix plus name, then
                // the location as "X,Y" with each part right-aligned to width 6 without decimals,
                // then an empty column. For example (120, 45) gives "   120,    45".
                // UpdateItemList relies on SubItems[1] and [2] being these columns.
                ListViewItem listItem = new ListViewItem();
                listItem.Tag = item;
                listItem.ImageIndex = this.GetItemImageIndex(item);
                listItem.SubItems.Add(this.GetItemIndexTree(item) + item.Name);
                listItem.SubItems.Add(string.Format("{0,6:0},{1,6:0}", item.Location.X, item.Location.Y));
                listItem.SubItems.Add(string.Empty);
                // Selected items become selected rows, and the first such row is remembered so the
                // list can scroll to it.
                if (item.IsSelected)
                {
                    listItem.Selected = true;
                    if (firstItem == null)
                    {
                        firstItem = listItem;
                    }
                }
                this.listItem.Items.Add(listItem);
                if (item is GroupItem)
                {
                    GroupItem grpItem = item as GroupItem;
                    if (0 < grpItem.Items.Count)
                    {
                        this.AddItemList(grpItem.Items);
                    }
                }
            }
            // TopItem is set at the end of every call, including the recursive calls for groups.
            this.listItem.TopItem = firstItem;
        }

        /// <summary>
        /// Refreshes the icon, name and position of the existing rows in place, without adding or
        /// removing rows. It therefore reflects only changes that keep the same items in the same
        /// order; other changes need SetItemList. It also scrolls to the first selected row, and
        /// does nothing unless tabPage1 is showing.
        /// </summary>
        public void UpdateItemList()
        {
            if (tabOperation.SelectedTab != tabPage1)
            {
                return;
            }
            try
            {
                listItem.BeginUpdate();
                _eventFlag = false;
                ListViewItem firstItem = null;
                foreach (ListViewItem litem in listItem.Items)
                {
                    IDrawItem item = (IDrawItem)litem.Tag;
                    litem.ImageIndex = this.GetItemImageIndex(item);
                    if(litem.Selected && firstItem == null)
                    {
                        firstItem = litem;
                    }
                    // The tree prefix is recomputed too, because an item's DrawItemIndex can
                    // change without the row set changing.
                    litem.SubItems[1].Text = this.GetItemIndexTree(item) + item.Name;
                    litem.SubItems[2].Text = string.Format("{0,6:0},{1,6:0}", item.Location.X, item.Location.Y);
                }
                this.listItem.TopItem = firstItem;
            }
            finally
            {
                listItem.EndUpdate();
                _eventFlag = true;
            }
        }

        /// <summary>
        /// Mirrors the view's SelectedItems onto row selection while _eventFlag is held false, as
        /// SetItemList does. Rows whose Tag is not in SelectedItems are deselected. The first
        /// selected row is scrolled to the top.
        /// </summary>
        public void UpdateItemListSelect()
        {
            if (tabOperation.SelectedTab != tabPage1)
            {
                return;
            }
            try
            {
                listItem.BeginUpdate();
                _eventFlag = false;
                ListViewItem firstItem = null;
                foreach (ListViewItem litem in listItem.Items)
                {
                    if (_activePanel.Drawview.SelectedItems.Contains(litem.Tag as IDrawItem))
                    {
                        litem.Selected = true;
                        if (firstItem == null)
                        {
                            firstItem = litem;
                        }
                    }
                    else
                    {
                        litem.Selected = false;
                    }
                }
                this.listItem.TopItem = firstItem;
            }
            finally
            {
                listItem.EndUpdate();
                _eventFlag = true;
            }
        }

        /// <summary>
        /// Maps an item to an image-list index: a base of 0 to 8 by type, plus 9 when the item's
        /// inheritance data set reports a lock, so the range is 0 to 17. For example a locked
        /// EllipseItem gives 9 + 3 = 12. A type matching no branch gets 0 or 9, the same as
        /// LineItem. The checks run in order and the first match wins.
        /// </summary>
        private int GetItemImageIndex(IDrawItem item)
        {
            int idx = 0;
            if (item.InheritanceDataSet.GetLock())
            {
                idx = 9;
            }
            if (item is LineItem)
            {
                idx += 0;
            }
            else if (item is PolyLineItem)
            {
                idx++;
            }
            else if (item is FreeLineItem)
            {
                idx += 2;
            }
            else if (item is EllipseItem)
            {
                idx += 3;
            }
            else if (item is TrianguleItem)
            {
                idx += 4;
            }
            // GroupItem は RectItem を継承するので、先に判定する
            else if (item is GroupItem)
            {
                idx += 8;
            }
            else if (item is RectItem)
            {
                idx += 5;
            }
            else if (item is RoundItem)
            {
                idx += 6;
            }
            else if (item is PolygonItem)
            {
                idx += 7;
            }
            return idx;
        }

        /// <summary>
        /// Builds the tree-drawing prefix from the item's DrawItemIndex, one two-character segment
        /// for each level from 1 to Depth. A value of 0 at a level is drawn as the last sibling,
        /// which fits AddItemList showing index 0 last. Example: Depth 2 with itemIdx[1] = 1 and
        /// itemIdx[2] = 0 gives "│ └ ". Top-level items get an empty string.
        /// </summary>
        public string GetItemIndexTree(IDrawItem item)
        {
            DrawItemIndex itemIdx = _activePanel.Drawview.Items.ItemIndexOf(item);
            // An item just removed (ungrouping raises "changed" before "removed") has no index.
            if (itemIdx == null || itemIdx.Depth == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= itemIdx.Depth; i++)
            {
                // The deepest level draws the item's own branch: "└ " for index 0 and "├ "
                // otherwise.
                if (i == itemIdx.Depth)
                {
                    if (itemIdx[i] == 0)
                    {
                        sb.Append("└ ");
                    }
                    else
                    {
                        sb.Append("├ ");
                    }
                }
                else
                {
                    // Earlier levels draw the continuation line. They use a full-width space where
                    // that level's index is 0 and "│ " otherwise.
                    if (itemIdx[i] == 0)
                    {
                        sb.Append("　 ");
                    }
                    else
                    {
                        sb.Append("│ ");
                    }
                }
            }
            return sb.ToString();
        }
        #endregion

        #region プロパティ一覧

        /// <summary>
        /// Shows nothing when the toggle is off or there is no panel, and skips the assignment if
        /// the grid is already empty. It shows the paper panel when nothing is selected. Otherwise
        /// every selected item is shown together through SelectedObjects.
        /// </summary>
        private void SetPropertyGrid()
        {
            if (!menuItemProperty.Checked || _activePanel == null)
            {
                if (propertyGrid.SelectedObject != null)
                {
                    propertyGrid.SelectedObject = null;
                }
            }
            else
            {
                if (_activePanel.Drawview.Items == null || _activePanel.Drawview.SelectedItems.Count == 0)
                {
                    propertyGrid.SelectedObject = _activePanel.Drawview.Panel;
                }
                else
                {
                    propertyGrid.SelectedObjects = (object[])_activePanel.Drawview.SelectedItems.ToArray();
                }
            }
        }

        /// <summary>
        /// Refreshes only while tabPage1, the tab that also holds the item list, is showing. On any
        /// other tab it does nothing.
        /// </summary>
        private void UpdatePropertyGrid()
        {
            if (tabOperation.SelectedTab == tabPage1)
            {
                propertyGrid.Refresh();
            }
        }
        #endregion

        #region 操作履歴

        /// <summary>
        /// Fills listHistory with the active view's command history, newest first, and only while
        /// tabPage2 is showing. In every empty case the list, the detail text and the count label
        /// are reset to zero.
        /// </summary>
        private void SetHistoryList()
        {
            if (tabOperation.SelectedTab != tabPage2)
            {
                return;
            }
            if (_activePanel == null || _activePanel.Drawview.CommandHistory.HistoryDataList.Count == 0 || !menuOpeHistory.Checked)
            {
                listHistory.Items.Clear();
                textDetail.Text = string.Empty;
                toolHistoryCount.Text = "履歴件数：0";
            }
            else
            {
                // The array is reversed, not HistoryDataList, so the view's own history order is
                // left as it is.
                CommandHistoryData[] datalist = _activePanel.Drawview.CommandHistory.HistoryDataList.ToArray();
                Array.Reverse(datalist);
                if (datalist == null || datalist.Length == 0)
                {
                    listHistory.Items.Clear();
                    textDetail.Text = string.Empty;
                    toolHistoryCount.Text = "履歴件数：0";
                }
                else
                {
                    try
                    {
                        listHistory.BeginUpdate();
                        // The selection is kept by row position, not by entry. After the rebuild
                        // the same row number is reselected if it still exists, so after a new
                        // command row 2 may show a different entry.
                        int sidx = -1;
                        if(listHistory.SelectedItems !=null && 0 < listHistory.SelectedItems.Count)
                        {
                            sidx = listHistory.Items.IndexOf(listHistory.SelectedItems[0]);
                        }
                        listHistory.Items.Clear();
                        // i counts down from Length - 1, so it equals each entry's position in the
                        // unreversed list. The row where that position equals CurrentIndex gets
                        // image 0 and all others get -1, meaning no image. Example: with 3 entries
                        // and CurrentIndex 1, the rows hold entries 2, 1 and 0, and the middle row
                        // is marked.
                        int i = datalist.Length - 1;
                        int idx = _activePanel.Drawview.CommandHistory.CurrentIndex;
                        foreach (CommandHistoryData data in datalist)
                        {
                            ListViewItem item = new ListViewItem(string.Empty, i == idx ? 0 : -1);
                            item.Tag = data;
                            item.SubItems.Add(data.CommandName);
                            item.SubItems.Add(data.ComanndDataList.Count.ToString());
                            listHistory.Items.Add(item);
                            i--;
                        }
                        if(0 <= sidx && sidx < listHistory.Items.Count)
                        {
                            listHistory.Items[sidx].Selected = true;
                        }
                        toolHistoryCount.Text = string.Format("履歴件数：{0}", datalist.Length);
                    }
                    finally
                    {
                        listHistory.EndUpdate();
                    }
                    // The detail is refreshed after EndUpdate, so it reflects the restored
                    // selection.
                    this.SetHistoryDetail();
                }
            }
        }

        /// <summary>
        /// Writes the selected entry's command name, control mode and counts, followed by its
        /// commands numbered from 1. With no selection the detail box is emptied.
        /// </summary>
        private void SetHistoryDetail()
        {
            StringBuilder sb = new StringBuilder();
            if (0 < listHistory.SelectedItems.Count)
            {
                ListViewItem item = listHistory.SelectedItems[0];
                CommandHistoryData data = item.Tag as CommandHistoryData;
                sb.AppendLine(string.Format("CommandName :{0}", data.CommandName));
                sb.AppendLine(string.Format("ControlMode :{0}", data.ControlMode.ToString()));
                sb.AppendLine(string.Format("SelectedItem:{0}", data.SelectedItemList == null ? 0 : data.SelectedItemList.Length));
                sb.AppendLine(string.Format("CommandCount:{0}", data.ComanndDataList == null ? 0 : data.ComanndDataList.Count));
                sb.AppendLine("");
                int cnt = 1;
                foreach (CommandData cmdData in data.ComanndDataList)
                {
                    sb.AppendLine(string.Format("{0}.{1}", cnt++, cmdData.ToString()));
                }

            }
            textDetail.Text = sb.ToString();
        }

        private void listHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetHistoryDetail();
        }

        /// <summary>
        /// Double-clicking copies the detail text to the clipboard. The false argument means the
        /// text is not kept on the clipboard after the application exits.
        /// </summary>
        private void textDetail_DoubleClick(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(textDetail.Text, false);
        }
        #endregion

        #region ショートカット

        /// <summary>
        /// Lists the shortcuts for the active view's current ControlMode in textShortCut, sorted by
        /// the command's text. The box is cleared when there is no active panel. With the toggle
        /// off, it is cleared only if it is not already empty.
        /// </summary>
        protected void SetShortCutList()
        {
            if(_activePanel == null)
            {
                textShortCut.Text = "";
            }
            else
            {
                if(!menuShortCut.Checked)
                {
                    if(!string.IsNullOrEmpty(textShortCut.Text))
                    {
                        textShortCut.Text = "";
                    }
                }
                else
                {
                    var keys = from ShortCutKey n in _activePanel.Drawview.ShortCut.CommandKeyList
                               where n.ControlMode == _activePanel.Drawview.ControlMode
                               orderby n.ShortCutCommand.ToString() ascending
                               select n;
                    StringBuilder sb = new StringBuilder();
                    foreach(ShortCutKey key in keys)
                    {
                        // ControlKey values without a case here, such as no modifier, leave ctrl
                        // empty.
                        string ctrl = string.Empty;
                        switch (key.ControlKey)
                        {
                            case ControlKey.Shift:
                                ctrl = "[SHIFT]";
                                break;
                            case ControlKey.Control:
                                ctrl = "[CTRL]";
                                break;
                            case ControlKey.Alt:
                                ctrl = "[ALT]";
                                break;
                            case ControlKey.ShiftCtrl:
                                ctrl = "[SHIFT]+[CTRL]";
                                break;
                            case ControlKey.ShiftAlt:
                                ctrl = "[SHIFT]+[ALT]";
                                break;
                            case ControlKey.CtrlAlt:
                                ctrl = "[CTRL]+[ALT]";
                                break;
                            case ControlKey.ShiftCtrlAlt:
                                ctrl = "[SHIFT]+[CTRL]+[ALT]";
                                break;
                        }
                        // Some keys get bracketed labels. Every other key uses its enum name, for
                        // example Keys.F5 gives "F5".
                        string key1 = string.Empty;
                        switch (key.Key)
                        {
                            case Keys.None:
                                key1 = "";
                                break;
                            case Keys.Enter:
                                key1 = "[ENTER]";
                                break;
                            case Keys.Escape:
                                key1 = "[ESC]";
                                break;
                            case Keys.Delete:
                                key1 = "[DEL]";
                                break;
                            case Keys.Insert:
                                key1 = "[INS]";
                                break;
                            case Keys.Up:
                                key1 = "[↑]";
                                break;
                            case Keys.Down:
                                key1 = "[↓]";
                                break;
                            case Keys.Left:
                                key1 = "[←]";
                                break;
                            case Keys.Right:
                                key1 = "[→]";
                                break;
                            case Keys.Space:
                                key1 = "[SPACE]";
                                break;
                            default:
                                key1 = key.Key.ToString();
                                break;
                        }
                        // Each entry shows the modifiers, then "+" only when both the modifier and
                        // key labels are non-empty, then the key. The description from _cmdDetail
                        // follows on the next line, indented one space, and a blank line ends the
                        // entry. For example Control with Delete shows "[CTRL]+[DEL]", and Shift
                        // with Keys.None shows "[SHIFT]".
                        sb.Append(string.Format("{0}{1}{2}\r\n {3}\r\n\r\n", ctrl, string.IsNullOrEmpty(ctrl) || string.IsNullOrEmpty(key1) ? "" : "+", key1, _cmdDetail[key.ShortCutCommand]));
                    }
                    textShortCut.Text = sb.ToString();
                }
            }
        }
        #endregion
    }
}
