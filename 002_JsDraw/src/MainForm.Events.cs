/*
 * Handles the main window's menu, toolbar, item list and document-view events, and keeps the side
 * panels, status bar, title and toolbar in step with the active document. _activePanel is the one
 * document whose view is wired to the drawView_* handlers; jscSplitPanel_PanelSelectedChanged
 * moves those subscriptions when the selected document changes, and most handlers return early
 * while it is null. _eventFlag is cleared around code that sets controls itself, so the zoom list
 * and view-menu handlers ignore the changes that code causes. A property grid edit is grouped by
 * _chgPropertyStartFlag: drawView_DrawItemChanged sets it and calls BeginInit, and
 * propertyItem_PropertyValueChanged clears it and calls EndInit. Selections made in the item list
 * wait on a one-shot timer before they are copied into the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Windows.Forms;

using JsDrawControl;
using JsDrawControl.Item;
using JsDrawControl.Panel;
using JsDrawControl.ShortCut;
using JsControlLibrary.EventArgs;

namespace JsDraw
{
	public partial class MainForm : Form
	{
		#region event method

        /// <summary>
        /// 貼り付け クリック
        /// </summary>
        private void buttonPaste_Click(object sender, EventArgs e)
        {
            // Paste needs an open document; with none the click does nothing.
            if (_activePanel == null) return;

            _activePanel.Drawview.PasteItem();

        }

        /// <summary>
        /// 名前を付けて保存 クリック
        /// </summary>
        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            if (_activePanel == null) return;

            // SaveAs works on the active panel only.
            this.SaveAs(_activePanel);
        }

        /// <summary>
        /// ファイルの履歴 クリック
        /// </summary>
        private void buttonFileHistory_Click(object sender,EventArgs e)
        {
            // The clicked history item carries the bare path in Tag, put there by SetFileHistMenu;
            // its text has an access-key prefix and is not used.
            ToolStripMenuItem it = (ToolStripMenuItem)sender;
            string fileName = (string)it.Tag;

            // A path that no longer exists only shows a warning naming it; the entry stays in the
            // history and Read is not called.
            if (System.IO.File.Exists(fileName) == false)
                MessageBox.Show(this
                    , MessageDef.GetMessage("指定されたファイルが存在しません。\n{0}", fileName)
                    , Program.AppName
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Warning);
            else
                Read(fileName);
        }

        /// <summary>
        /// 終了 クリック
        /// </summary>
        private void buttonEnd_Click(object sender, EventArgs e)
        {
            // Close starts the form's normal closing sequence.
            this.Close();
        }

        /// <summary>
        /// ヘルプ(ファイル) クリック
        /// </summary>
        private void buttonHelpFile_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "ヘルプはまだ作成していません。",Program.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);           
        }
        
        /// <summary>
        /// バージョン情報 クリック
        /// </summary>
        private void buttonVersion_Click(object sender, EventArgs e)
        {
            // The version dialog is modal to this form.
            VersionForm frm = new VersionForm();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// ツール設定 クリック
        /// </summary>
        private void toolSetting_Click(object sender, EventArgs e)
        {
            // The dialog edits Program.Config; any result other than OK returns before anything is
            // stored or applied.
            ToolSettingForm frm = new ToolSettingForm();
            frm.Config = Program.Config;
            if (frm.ShowDialog(this) != DialogResult.OK) return;

            Program.Config = frm.Config;
            // Passing false applies the zoom range, view settings and shortcut keys without
            // restoring window position, size or splitter distances, so the current layout is
            // kept.
            this.SettingForm(Program.Config,false);
        }

        /// <summary>
        /// 操作履歴のクリア クリック
        /// </summary>
        private void buttonClearHistory_Click(object sender, EventArgs e)
        {
            // Clearing needs an open document and an explicit Yes; No leaves the history as it is.
            if (_activePanel == null) return;
            if (MessageBox.Show(this
                    , "操作履歴をクリアしてもよろしいですか？"
                    , Program.AppName
                    , MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question) == DialogResult.No)
                return;

            // The history list is rebuilt right after, so it no longer shows the cleared commands.
            _activePanel.Drawview.CommandHistoryClear();
            this.SetHistoryList();
        }

        #region 表示メニュー ==============================================

        /// <summary>
        /// ツールバーの表示の変更 クリック
        /// </summary>
        private void menuToolView_Click(object sender, EventArgs e)
        {
            // Skipped while _eventFlag is false, so menu check states set by code do not rebuild
            // the layout.
            if (_eventFlag == false) return;

            this.SetToolView();
        }
        /// <summary>
        /// Applies the check state of the view menu items to the toolbars, the side splitter and
        /// the tab pages; the close buttons of each tab uncheck their menu item and call this
        /// directly.
        /// </summary>
        private void SetToolView()
        {
            // Visible is assigned only when it differs, so nothing is laid out again when it
            // already matches.
            if (toolMain.Visible != menuCtrlToolBar.Checked)
                toolMain.Visible = menuCtrlToolBar.Checked;

            // The edit toolbar and its separator label follow menuEditToolBar together, and
            // SetEditToolBar refreshes the bar each time it is shown or hidden.
            if (panelProperty.Visible != menuEditToolBar.Checked)
            {
                panelProperty.Visible = menuEditToolBar.Checked;
                labelSplit4.Visible = menuEditToolBar.Checked;

                this.SetEditToolBar();
            }
            // The right-hand pane is shown when at least one of the four panels is wanted; with
            // none checked the whole pane is collapsed and the tab pages are left as they are.
            if (menuItemList.Checked == true
                    || menuItemProperty.Checked == true
                    || menuOpeHistory.Checked == true
                    || menuShortCut.Checked == true)
            {
                splitMain.Panel2Collapsed = false;

                if ((menuItemList.Checked == true) || (menuItemProperty.Checked == true))
                {
                    // tabPage1 holds both the item list and the property grid, so it stays while
                    // either is checked. It is inserted at index 0 to stay first, while tabPage2
                    // and tabPage3 are appended: re-enabling the history while the shortcut tab is
                    // present puts history after shortcuts.
                    if (tabOperation.TabPages.Contains(tabPage1) == false)
                    {
                        tabOperation.TabPages.Insert(0, tabPage1);
                        tabOperation.SelectedTab = tabPage1;
                    }
                }
                else
                {
                    if (tabOperation.TabPages.Contains(tabPage1) == true)
                        tabOperation.TabPages.Remove(tabPage1);
                }
                // A page that is newly added becomes the selected tab, so the panel just enabled
                // is the one shown.
                if (menuOpeHistory.Checked == true)
                {
                    if (tabOperation.TabPages.Contains(tabPage2) == false)
                    {
                        tabOperation.TabPages.Add(tabPage2);
                        tabOperation.SelectedTab = tabPage2;
                    }
                }
                else
                {
                    if (tabOperation.TabPages.Contains(tabPage2) == true)
                        tabOperation.TabPages.Remove(tabPage2);
                }
                if (menuShortCut.Checked == true)
                {
                    if (tabOperation.TabPages.Contains(tabPage3) == false)
                    {
                        tabOperation.TabPages.Add(tabPage3);
                        tabOperation.SelectedTab = tabPage3;
                    }
                }
                else
                {
                    if (tabOperation.TabPages.Contains(tabPage3) == true)
                        tabOperation.TabPages.Remove(tabPage3);
                }
                // Mono は選択中のタブページを外すと、代わりに選ばれたページを表示しないため表示する
                tabOperation.SelectedTab.Show();
                // Panel1Collapsed equal to the check state means they disagree (shown but
                // unchecked, or collapsed but checked); only then is the split changed and the
                // item list filled.
                if (splitItem.Panel1Collapsed == menuItemList.Checked)
                {
                    splitItem.Panel1Collapsed = !menuItemList.Checked;
                    this.SetItemList();
                }
                
                // The same mismatch test, for the property grid in Panel2.
                if (splitItem.Panel2Collapsed == menuItemProperty.Checked)
                {
                    splitItem.Panel2Collapsed = !menuItemProperty.Checked;
                    this.SetPropertyGrid();
                }
            }
            else
            {
                splitMain.Panel2Collapsed = true;
            }
            // All four lists are refreshed at the end whatever changed, so pages that were just
            // shown are current.
            SetItemList();
            SetPropertyGrid();
            SetHistoryList();
            SetShortCutList();
        }
        #endregion

        #endregion

        #region event ==============================================

        /// <summary>
        /// 直線 クリック
        /// </summary>
        private void buttonItemLine_Click(object sender, EventArgs e)
        {
            // Needs an open document to receive the shape.
            if (_activePanel == null) return;

            // Every toolbar button is unchecked first, so only the shape chosen here ends up
            // checked.
            this.UnCheckItemButton();

            // A new item is created on each click and given the shown Name before the view gets
            // it.
            LineItem item = new LineItem();
            item.Name = "直線";

            // AddDrawItem hands the new item to the active view; every shape button passes true as
            // the second argument.
            _activePanel.Drawview.AddDrawItem(item, true);

            // Checked after AddDrawItem so the button shows the pending shape;
            // drawView_CancelDrawItemInsert, or a switch to any mode other than ItemAdd, clears it
            // again.
            this.toolItemLine.Checked = true;
        }

        /// <summary>
        /// 曲線 クリック
        /// </summary>
        private void buttonItemPolyLine_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with a PolyLineItem and toolItemPolyLine.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            PolyLineItem item = new PolyLineItem();
            item.Name = "曲線";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemPolyLine.Checked = true;
        }

        /// <summary>
        /// ペン クリック
        /// </summary>
        private void buttonItemFreeLine_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with a FreeLineItem and toolItemFreeLine.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            FreeLineItem item = new FreeLineItem();
            item.Name = "ペン";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemFreeLine.Checked = true;
        }

        /// <summary>
        /// 円 クリック
        /// </summary>
        private void buttonItemCircle_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with an EllipseItem and toolItemCircle.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            EllipseItem item = new EllipseItem();
            item.Name = "円";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemCircle.Checked = true;
        }

        /// <summary>
        /// 三角形 クリック
        /// </summary>
        private void buttonItemTriangle_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with a TrianguleItem and toolItemTriangle.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            TrianguleItem item = new TrianguleItem();
            item.Name = "三角形";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemTriangle.Checked = true;
        }
        
        /// <summary>
        /// 四角形 クリック
        /// </summary>
        private void buttonItemRectangle_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with a RectItem and toolItemRectangle.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            RectItem item = new RectItem();
            item.Name = "四角形";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemRectangle.Checked = true;
        }
        
        /// <summary>
        /// ラウンド クリック
        /// </summary>
        private void buttonItemRound_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with a RoundItem and toolItemRound.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            RoundItem item = new RoundItem();
            item.Name = "ラウンド";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemRound.Checked = true;
        }
        
        /// <summary>
        /// 多角形 クリック
        /// </summary>
        private void buttonItemPolygon_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with a PolygonItem and toolItemPolygon.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            PolygonItem item = new PolygonItem();
            item.Name = "多角形";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemPolygon.Checked = true;
        }

        /// <summary>
        /// グループ クリック
        /// </summary>
        private void buttonItemGroup_Click(object sender, EventArgs e)
        {
            // Same steps as the line button, with a GroupItem and toolItemGroup.
            if (_activePanel == null) return;

            this.UnCheckItemButton();

            GroupItem item = new GroupItem();
            item.Name = "グループ";

            _activePanel.Drawview.AddDrawItem(item, true);

            this.toolItemGroup.Checked = true;
        }

        #region drawView event ==============================================
        /// <summary>
        /// マウスの移動
        /// </summary>
        private void drawView_MouseMove(object sender, MouseEventArgs e)
        {
            // Only the active view is subscribed, but with no document the status texts are left
            // unchanged.
            if (_activePanel == null) return;

            DrawPanel panel = _activePanel.Drawview.Panel;
            // GetScalePoint turns the pixel location into the unit that the status text prints as
            // mm.
            PointF p = _activePanel.Drawview.GetScalePoint(e.Location);

            SizeF marginSize = new SizeF(0, 0);
            // When the grid is based on the margin, coordinates are measured from the page
            // margin, so the left and top margins are taken off. Otherwise they are measured from
            // the panel origin.
            if (panel.GridBase == GridBase.Margin)
            {
                var wk = panel.MarginSize;
                marginSize = new SizeF(wk.Left, panel.MarginSize.Top);
            }

            // Example: with GridBase.Margin, a left margin of 10 and a point at X 35.0, the status
            // reads X:25.0; with any other GridBase it reads X:35.0.
            this.statusMousePoint.Text = string.Format(" X:{0:0.0}, Y:{1:0.0} (mm)", p.X - marginSize.Width, p.Y - marginSize.Height);

            // Status priority: a non-zero spin angle first, then a mouse frame rectangle, then the
            // selected items' bounds, otherwise the text is cleared; each branch returns so only
            // one is shown.
            if (_activePanel.Drawview.SpinAngle != 0)
            {
                // Image 2 goes with the angle, printed with two decimals, so 12.5 shows as 12.50°.
                this.statusSelectBounds.Image = this.imageStatus.Images[2];
                this.statusSelectBounds.Text = string.Format(" {0:0.00}°", _activePanel.Drawview.SpinAngle);
                return;
            }

            // The frame's position gets the same margin offset as the pointer, while its width and
            // height are printed unchanged.
            if (_activePanel.Drawview.MouseFrameRect != RectangleF.Empty)
            {
                this.statusSelectBounds.Image = this.imageStatus.Images[0];
                this.statusSelectBounds.Text = string.Format(" X:{0:0.0}, Y:{1:0.0} (mm) - W:{2:0.0}, H:{3:0.0} (mm)"
                        , _activePanel.Drawview.MouseFrameRect.X - marginSize.Width, _activePanel.Drawview.MouseFrameRect.Y - marginSize.Height
                        , _activePanel.Drawview.MouseFrameRect.Width, _activePanel.Drawview.MouseFrameRect.Height);
                return;
            }
            else if (_activePanel.Drawview.SelectedItemBounds != RectangleF.Empty)
            {
                // Image 1 goes with the bounds of the current selection, offset like the frame.
                this.statusSelectBounds.Image = this.imageStatus.Images[1];
                this.statusSelectBounds.Text = string.Format(" X:{0:0.0}, Y:{1:0.0} (mm) - W:{2:0.0}, H:{3:0.0} (mm)"
                        , _activePanel.Drawview.SelectedItemBounds.X - marginSize.Width, _activePanel.Drawview.SelectedItemBounds.Y - marginSize.Height
                        , _activePanel.Drawview.SelectedItemBounds.Width, _activePanel.Drawview.SelectedItemBounds.Height);
                return;
            }
            // Nothing to report: image 0 is shown and the text cleared.
            this.statusSelectBounds.Image = this.imageStatus.Images[0];
            this.statusSelectBounds.Text = string.Empty;
        }

        /// <summary>
        /// 操作モード 切り替え
        /// </summary>
        private void drawView_ControlModeChanged(object sender, ControlModeChangedEventArgs e)
        {
            // Both the toolbar checks and the shortcut list depend on the mode, so both are
            // refreshed on each change.
            this.SetControlModeButton(e.ControlMode);
            SetShortCutList();
        }

        /// <summary>
        /// 図形入力を実行
        /// </summary>
        private void drawView_DrawItemInsert(object sender, DrawItemInsertEventArgs e)
        {
            // A new shape changes the item list, the history and the changed state, so list,
            // history and title are refreshed.
            this.SetItemList();
            this.SetHistoryList();
            SetTitle();
        }

        /// <summary>
        /// Clickイベント時に発生
        /// </summary>
        private void drawView_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// DblClickイベント時に発生
        /// </summary>
        private void drawView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 図形入力を中止
        /// </summary>
        private void drawView_CancelDrawItemInsert(object sender, CancelDrawItemInsertEventArgs e)
        {
            // Cancelling shape input clears the checked shape button.
            this.UnCheckItemButton();
        }

        /// <summary>
        /// 表示倍率の変更
        /// </summary>
        private void drawView_ZoomChanged(object sender, ZoomChangedEventArgs e)
        {
            try
            {
                // SetZoom picks an entry in toolZoom; with _eventFlag false
                // toolZoom_SelectedIndexChanged ignores that pick, so the list step is not written
                // back over the view's own zoom. The finally block restores the flag even if
                // SetZoom throws.
                _eventFlag = false;

                SetZoom(e.Zoom);
            }
            finally
            {
                _eventFlag = true;
            }
            
        }

        /// <summary>
        /// 選択された図形オブジェクト（Index）変更
        /// </summary>
        private void drawView_DrawItemSelectedChanged(object sender, DrawItemSelectedChangedEventArgs e)
        {
            // Only selections made by the user refresh the property grid, edit toolbar and list
            // highlight; any other action leaves them as they are.
            if (e.Action == DrawItemAction.ByUser)
            {
                this.SetPropertyGrid();
                this.SetEditToolBar();
                UpdateItemListSelect();
            }

        }

        /// <summary>
        /// 図形オブジェクトの変更
        /// </summary>
        private void drawView_DrawItemChanged(object sender, DrawItemChangedEventArgs e)
        {
            // view is needed only to open the batch below.
            JsDrawView view = sender as JsDrawView;

            // A user change refreshes list, property grid and history at once.
            if (e.Action == DrawItemAction.ByUser)
            {
                this.UpdateItemList();
                this.UpdatePropertyGrid();
                this.SetHistoryList();
            }
            else
            {
                // A change that is not DrawItemAction.ByUser opens a BeginInit batch only once.
                // _chgPropertyStartFlag stays set until propertyItem_PropertyValueChanged calls
                // EndInit and refreshes the lists, so a property grid edit counts as one change.
                if (_chgPropertyStartFlag == false)
                {
                    _chgPropertyStartFlag = true;
                    view.BeginInit();
                }
            }
            // The title is updated in both cases, so the unsaved marker appears immediately.
            SetTitle();
        }

        /// <summary>
        /// 図形オブジェクトの削除
        /// </summary>
        private void drawView_DrawItemRemove(object sender, DrawItemRemoveEventArgs e)
        {
            // After a removal the list is rebuilt and the grid and history refreshed before the
            // title.
            this.SetItemList();
            this.UpdatePropertyGrid();
            this.SetHistoryList();
            SetTitle();
        }

        /// <summary>
        /// DrawPanelプロパティの変更
        /// </summary>
        private void drawView_PanelItemChanged(object sender, PanelChangedEventArgs e)
        {
            // A panel property change can alter the paper size, so its status text is rewritten
            // too.
            this.SetPaperSizeStatus();
            this.UpdatePropertyGrid();
            this.SetHistoryList();
            SetTitle();
        }

        /// <summary>
        /// Refreshes list, history and title after the view reports a change in item order.
        /// </summary>
        private void drawView_DrawItemChangeOrder(object sender, DrawItemChangeOrderEventArgs e)
        {
            this.SetItemList();
            this.SetHistoryList();
            SetTitle();
        }

		#region Undo / Redo event
        /// <summary>
        /// Redo実行時に発生するイベント
        /// </summary>
        private void drawView_ReDoing(object sender, ReDoingEventArgs e)
        {
            // Redo refreshes only the item list and history.
            this.SetItemList();
            this.SetHistoryList();
        }

        /// <summary>
        /// Undo実行時に発生するイベント
        /// </summary>
        private void drawView_UnDoing(object sender, UnDoingEventArgs e)
        {
            // Undo refreshes only the item list and history.
            this.SetItemList();
            this.SetHistoryList();
        }
        #endregion
        #endregion

        #region 図形一覧 event ==============================================

        /// <summary>
        /// 一覧から図形オブジェクトの選択状態が変更
        /// </summary>
        private void listItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored with no document, and while _eventFlag is false, so list changes made by
            // code are not copied back to the view.
            if (_activePanel == null) return;
            if (_eventFlag == false) return;


            // Each change stamps the time; the timer then waits for the selection to settle
            // instead of reacting to every row of a multi-row pick.
            _listSelectedChangeEventTime = DateTime.Now;
            if (_listSelectedTimerFlag == false)
            {
                // One-shot timer due in 100 ms with no period; it is armed here only while
                // _listSelectedTimerFlag is false.
                _listSelectedTimer.Change(100, Timeout.Infinite);
            }

        }

        /// <summary>
        /// リスト一覧からの複数選択タイマー
        /// </summary>
        private void ListSelectedTimerProc(object state)
        {
            try
            {
                // Example: rows picked 50 ms apart keep the gap under 200 ms, so the timer re-arms
                // every 100 ms; once the last change is over 200 ms old the selection is applied
                // once.
                TimeSpan ts = DateTime.Now - this._listSelectedChangeEventTime;
                if (200 < ts.TotalMilliseconds)
                {
                    // The System.Threading.Timer callback runs off the UI thread, so
                    // SelectedItemFromList goes through listItem.Invoke, which runs it on the UI
                    // thread and waits for it.
                    if (listItem.InvokeRequired)
                    {
                        Action act = new Action(SelectedItemFromList);
                        listItem.Invoke(act); //別スレッドから呼び出し
                    }
                    _listSelectedTimerFlag = false;
                }
                else
                {
                    _listSelectedTimer.Change(100, Timeout.Infinite);
                }

            }
            catch
            {
                // Any exception is swallowed and only the flag is reset, so that selection change
                // is not applied.
                _listSelectedTimerFlag = false;
            }
        }

        /// <summary>
        /// Copies the list's selected rows into the view's selection. BeginInit and EndInit bracket
        /// the rebuild, with EndInit in finally so the view leaves the batch even if a step throws.
        /// </summary>
        private void SelectedItemFromList()
        {
            if (_activePanel == null) return;
            try
            {
                _activePanel.Drawview.BeginInit();
                // The selection is rebuilt from scratch: cleared, then each selected row's Tag is
                // added as an IDrawItem, in list order.
                _activePanel.Drawview.SelectedItems.Clear();
                foreach (ListViewItem item in this.listItem.Items)
                {
                    if (item.Selected == false) continue;
                    _activePanel.Drawview.SelectedItems.Add(item.Tag as IDrawItem);
                }
                
                // Property grid and edit toolbar follow the new selection before EndInit runs.
                this.SetPropertyGrid();
                this.SetEditToolBar();
            }
            finally
            {
                _activePanel.Drawview.EndInit();
            }
        }

        #endregion

        /// <summary>
        /// Ends the batch opened by drawView_DrawItemChanged once the property grid reports the
        /// edit; with no batch open it does nothing.
        /// </summary>
        private void propertyItem_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (_activePanel == null) return;

            if (_chgPropertyStartFlag == true)
            {
                _chgPropertyStartFlag = false;
                // EndInit comes first so the list, grid and history are rebuilt from the finished
                // change.
                _activePanel.Drawview.EndInit();
                this.SetItemList();
                this.UpdatePropertyGrid();
                this.SetHistoryList();
            }
        }

        /// <summary>
        /// ツールバー倍率 変更
        /// </summary>
        private void toolZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_activePanel == null) return;

            // Ignored while _eventFlag is false, which is how SetZoom and SettingForm move the
            // selection without zooming the view.
            if (_eventFlag == false) return;

            if (toolZoom.SelectedItem != null)
            {
                // Each entry is a ListItem whose FloatValue is the factor, as built in
                // SettingForm: the 150% entry holds 1.5.
                ListItem item = (ListItem)toolZoom.SelectedItem;
                _activePanel.Drawview.Zoom = item.FloatValue;
            }
        }

        #endregion

        #region jscSplitPanel event ==============================================

        private void jscSplitPanel_PanelSelectedChanged(object sender, PanelSelectedChangedEventArgs e)
        {
            // タブへフォーカスが入っただけの同じパネルの再通知では、文字入力などのモードを戻さない
            if (e.Panel != null && e.Panel == _activePanel) return;
            // Handlers come off the previous view before _activePanel is replaced, or the old
            // document would keep updating the form. Removing with a new delegate works because
            // delegates compare by target and method.
            if (_activePanel != null)
            {
                _activePanel.Drawview.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.drawView_MouseMove);
                _activePanel.Drawview.ControlModeChanged -= new JsDrawControl.JsDrawView.ControlModeChanged_EventHandler(this.drawView_ControlModeChanged);
                _activePanel.Drawview.DrawItemInsert -= new JsDrawControl.JsDrawView.DrawItemInsert_EventHandler(this.drawView_DrawItemInsert);
                _activePanel.Drawview.CancelDrawItemInsert -= new JsDrawControl.JsDrawView.CancelDrawItemInsert_EventHandler(this.drawView_CancelDrawItemInsert);
                _activePanel.Drawview.ZoomChanged -= new JsDrawControl.JsDrawView.ZoomChanged_EventHandler(this.drawView_ZoomChanged);
                _activePanel.Drawview.DrawItemSelectedChanged -= new JsDrawControl.JsDrawView.DrawItemSelectedChanged_EventHandler(this.drawView_DrawItemSelectedChanged);
                _activePanel.Drawview.DrawItemChanged -= new JsDrawControl.JsDrawView.DrawItemChanged_EventHandler(this.drawView_DrawItemChanged);
                _activePanel.Drawview.DrawItemRemove -= new JsDrawControl.JsDrawView.DrawItemRemove_EventHandler(this.drawView_DrawItemRemove);
                _activePanel.Drawview.PanelItemChanged -= new JsDrawControl.JsDrawView.PanelItemChanged_EventHandler(this.drawView_PanelItemChanged);
                _activePanel.Drawview.DrawItemChangeOrder -= new JsDrawControl.JsDrawView.DrawItemChangeOrder_EventHandler(this.drawView_DrawItemChangeOrder);
                _activePanel.Drawview.ReDoing -= new JsDrawControl.JsDrawView.ReDoing_EventHandler(this.drawView_ReDoing);
                _activePanel.Drawview.UnDoing -= new JsDrawControl.JsDrawView.UnDoing_EventHandler(this.drawView_UnDoing);
                _activePanel.Drawview.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.drawView_MouseClick);
                _activePanel.Drawview.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this.drawView_MouseDoubleClick);
            }
            // A negative index means no document is selected, so no handlers are attached and
            // _activePanel becomes null.
            if (e.Index < 0)
            {
                _activePanel = null;
            }
            else
            {
                // The handlers attached here must match the list removed above, or a view would
                // keep a subscription after it stops being active.
                _activePanel = e.Panel as DesignPanel;

                _activePanel.Drawview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.drawView_MouseMove);
                _activePanel.Drawview.ControlModeChanged += new JsDrawControl.JsDrawView.ControlModeChanged_EventHandler(this.drawView_ControlModeChanged);
                _activePanel.Drawview.DrawItemInsert += new JsDrawControl.JsDrawView.DrawItemInsert_EventHandler(this.drawView_DrawItemInsert);
                _activePanel.Drawview.CancelDrawItemInsert += new JsDrawControl.JsDrawView.CancelDrawItemInsert_EventHandler(this.drawView_CancelDrawItemInsert);
                _activePanel.Drawview.ZoomChanged += new JsDrawControl.JsDrawView.ZoomChanged_EventHandler(this.drawView_ZoomChanged);
                _activePanel.Drawview.DrawItemSelectedChanged += new JsDrawControl.JsDrawView.DrawItemSelectedChanged_EventHandler(this.drawView_DrawItemSelectedChanged);
                _activePanel.Drawview.DrawItemChanged += new JsDrawControl.JsDrawView.DrawItemChanged_EventHandler(this.drawView_DrawItemChanged);
                _activePanel.Drawview.DrawItemRemove += new JsDrawControl.JsDrawView.DrawItemRemove_EventHandler(this.drawView_DrawItemRemove);
                _activePanel.Drawview.PanelItemChanged += new JsDrawControl.JsDrawView.PanelItemChanged_EventHandler(this.drawView_PanelItemChanged);
                _activePanel.Drawview.DrawItemChangeOrder += new JsDrawControl.JsDrawView.DrawItemChangeOrder_EventHandler(this.drawView_DrawItemChangeOrder);
                _activePanel.Drawview.ReDoing += new JsDrawControl.JsDrawView.ReDoing_EventHandler(this.drawView_ReDoing);
                _activePanel.Drawview.UnDoing += new JsDrawControl.JsDrawView.UnDoing_EventHandler(this.drawView_UnDoing);
                _activePanel.Drawview.MouseClick += new System.Windows.Forms.MouseEventHandler(this.drawView_MouseClick);
                _activePanel.Drawview.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.drawView_MouseDoubleClick);
            }

            try
            {
                // The refresh runs with _eventFlag false, so control changes made by the Set*
                // methods do not trigger the list, zoom or menu handlers.
                _eventFlag = false;

                this.SetItemList();
                this.SetPropertyGrid();
                this.SetEditToolBar();
                this.SetGridCheckBox();
                this.SetHistoryList();
                this.SetHistoryDetail();
                // Zoom is synced only for a real document; with none, the list keeps its current
                // entry.
                if (_activePanel != null) this.SetZoom(_activePanel.Drawview.Zoom);

                // Each newly activated document starts in default mode, and the toolbar buttons are
                // set to match.
                if (_activePanel != null) _activePanel.Drawview.ControlMode = ControlMode.Default;
                SetControlModeButton(ControlMode.Default);

                SetTitle();
                SetPaperSizeStatus();
            }
            finally
            {
                _eventFlag = true;
            }
        }

        private void jscSplitPanel_ClosePanel(object sender, ClosePanelEventArgs e)
        {
            DesignPanel panel = e.Panel as DesignPanel;

            // Closing asks to save only when the view reports changes; the prompt shows the file
            // name without its folder, or the new-document label.
            if (panel.Drawview.IsChanged == true)
            {
                string tmpFileName = string.IsNullOrEmpty(panel.FileName) ? "新規" : System.IO.Path.GetFileName(panel.FileName);
                DialogResult result = MessageBox.Show(this
                        , MessageDef.GetMessage("{0} の内容が変更されていますが保存しますか？", tmpFileName)
                        , Program.AppName
                        , MessageBoxButtons.YesNoCancel
                        , MessageBoxIcon.Question);
                switch (result)
                {
                    case DialogResult.Yes:
                        // A Save that returns false keeps the panel open, the same as Cancel.
                        if (Save(panel) == false) e.Cancel = true;
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }

            // With one panel in the list, the panel being closed is the last, so the form is reset
            // to the no-document state: no active panel, default mode buttons, empty lists and a
            // bare title.
            if ((e.Cancel == false) && (jscSplitPanel.Panels.Count == 1))
            {
                _activePanel = null;
                this.SetControlModeButton(ControlMode.Default);
                this.SetItemList();
                this.SetPropertyGrid();
                this.SetGridCheckBox();
                this.SetEditToolBar();
                this.SetHistoryList();
                this.SetHistoryDetail();
                this.SetTitle();
            }
        }

        #endregion

        #region ユーザーオペレーション 履歴 event ==============================================

        private void tabOperation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs refreshes the item list and history so the page now shown is current.
            this.SetItemList();
            this.SetHistoryList();
        }
        #endregion

        #region ユーザーオペレーションの閉じる event ==============================================

        private void buttonHistClose_Click(object sender, EventArgs e)
        {
            // Unchecks the history menu item and applies it through SetToolView, which removes
            // tabPage2.
            menuOpeHistory.Checked = false;
            this.SetToolView();

        }

        #endregion

        #region 図形一覧の閉じる event ==============================================

        /// <summary>
        /// 図形一覧 閉じる クリック
        /// </summary>
        private void buttonCloseList_Click(object sender, EventArgs e)
        {
            // Unchecks the item list menu item; SetToolView then collapses that split panel.
            menuItemList.Checked = false;
            this.SetToolView();
        }

        #endregion

        #region プロパティウインドウの閉じる event ==============================================
        private void buttonCloseProperty_Click(object sender, EventArgs e)
        {
            // Unchecks the property menu item; SetToolView then collapses the property grid's
            // split panel.
            menuItemProperty.Checked = false;
            this.SetToolView();
        }
        #endregion

        #region ショートカットキーの閉じる event ==============================================
        /// <summary>
        /// ショートカットキー 閉じる クリック
        /// </summary>
        private void buttonShortCutClose_Click(object sender, EventArgs e)
        {
            // Unchecks the shortcut menu item; SetToolView then removes tabPage3.
            menuShortCut.Checked = false;
            this.SetToolView();
        }
        #endregion

        #region private method ==============================================

        /// <summary>
        /// ツール選択ボタンのチェックを解除
        /// </summary>
        private void UnCheckItemButton()
        {
            // Only ToolStripButton items on toolItem are touched; other item types on that strip
            // are skipped.
            ToolStripButton bt;
            foreach (ToolStripItem it in this.toolItem.Items)
            {
                if (it is ToolStripButton)
                {
                    bt = (it as ToolStripButton);
                    if (bt.Checked == true) bt.Checked = false;

                }
            }

        }

        /// <summary>
        /// 表示倍率設定
        /// </summary>
        private void SetZoom(float zoom)
        {
            // Selects the first entry whose factor is at least zoom; a larger zoom ends on the
            // last entry and an empty list leaves -1. Example: entries 25%, 30%, 35% with zoom
            // 0.32 select 35%, and zoom 5.0 also selects 35%.
            int selIndex = -1;
            for (int i = 0; i < toolZoom.Items.Count; i++)
            {
                selIndex = i;
                ListItem li = (ListItem)toolZoom.Items[i];
                if (zoom <= li.FloatValue) break;
            }

            if (toolZoom.SelectedIndex != selIndex)
                toolZoom.SelectedIndex = selIndex;

            // Zoom out is enabled only above the first entry and zoom in only below the last; with
            // index -1 both are disabled.
            if (0 < toolZoom.SelectedIndex)
                toolZoomOut.Enabled = true;
            else
                toolZoomOut.Enabled = false;

            if (toolZoom.SelectedIndex < (toolZoom.Items.Count - 1))
                toolZoomIn.Enabled = true;
            else
                toolZoomIn.Enabled = false;
        }

        /// <summary>
        /// 用紙サイズの状態表示を設定
        /// </summary>
        private void SetPaperSizeStatus()
        {
            // With no document the paper size text is cleared; otherwise PanelSize width and
            // height are shown in mm.
            if (_activePanel == null)
                statuslPaperSize.Text = "";
            else
                statuslPaperSize.Text = string.Format(" 用紙サイズ：横 {0}mm × 縦 {1}mm"
                        , _activePanel.Drawview.Panel.PanelSize.Width
                        , _activePanel.Drawview.Panel.PanelSize.Height);

        }

        /// <summary>
        /// メインフォームのタイトルを設定
        /// </summary>
        private void SetTitle()
        {
            // The title reads AppName [name], where name is the new-document label when FileName
            // is empty, else the full FileName, followed by " *" when there are unsaved changes;
            // with no document the brackets are empty.
            string tmpFileName = string.Empty;
            if (_activePanel == null)
                tmpFileName = string.Empty;
            else
            {
                if (_activePanel.FileName == string.Empty)
                    tmpFileName = "新規" + (_activePanel.IsChanged == true ? " *" : "");
                else
                    tmpFileName = _activePanel.FileName + (_activePanel.IsChanged == true ? " *" : "");
            }
            this.Text = string.Format("{0} [{1}]", Program.AppName, tmpFileName);
        }

        #region ファイル履歴メニュー ==============================================
        /// <summary>
        /// ファイル履歴メニューの表示を設定
        /// </summary>
        private void SetFileHistMenu()
        {
            // Five menu slots are fixed: slot i shows history entry i-1 when it exists and is
            // hidden otherwise, so entries past the fifth never appear.
            for (int i = 1; i <= 5; i++)
            {
                int index = (i - 1);
                if (i <= Program.Config.FileHistory.Count)
                {
                    _fileHistory[index].Visible = true;
                    // Example: the first entry gets &1 before its path, making 1 its access key;
                    // Tag keeps the bare path for buttonFileHistory_Click.
                    _fileHistory[index].Text = string.Format("&{0} {1}", i, Program.Config.FileHistory[index]);
                    _fileHistory[index].Tag = Program.Config.FileHistory[index];
                }
                else
                    _fileHistory[index].Visible = false;
            }
        }
        #endregion

        /// <summary>
        /// 操作モードを設定
        /// </summary>
        private void SetControlModeButton(ControlMode mode)
        {
            // Every flag starts false, so a mode not named in the switch unchecks all mode
            // buttons.
            bool defaultChecked = false;
            bool handChecked = false;
            bool zoomChecked = false;
            bool selectChecked = false;
            bool viewChecked = false;
            bool eraseChecked = false;
            bool itemChecked = false;

            switch (mode)
            {
                case ControlMode.Default:
                // Default and edit modes share the default button.
                case ControlMode.ItemEdit: defaultChecked = true; break;
                case ControlMode.Hnad: handChecked = true; break;
                case ControlMode.Zoom: zoomChecked = true; break;
                case ControlMode.Select: selectChecked = true; break;
                case ControlMode.View: viewChecked = true; break;
                case ControlMode.Erase: eraseChecked = true; break;
                case ControlMode.ItemAdd: itemChecked = true; break;
            }
            toolItemDefault.Checked = defaultChecked;
            toolItemHand.Checked = handChecked;
            toolItemZoom.Checked = zoomChecked;
            toolItemSelect.Checked = selectChecked;
            toolItemView.Checked = viewChecked;
            toolErase.Checked = eraseChecked;

            // ItemAdd leaves the shape buttons alone so the one checked by its click handler stays
            // checked; every other mode clears all nine.
            if (itemChecked == false)
            {
                toolItemLine.Checked = false;
                toolItemPolyLine.Checked = false;
                toolItemFreeLine.Checked = false;
                toolItemCircle.Checked = false;
                toolItemTriangle.Checked = false;
                toolItemRectangle.Checked = false;
                toolItemRound.Checked = false;
                toolItemPolygon.Checked = false;
                toolItemGroup.Checked = false;
            }
        }

        /// <summary>
        /// 設定画面の変更を適用
        /// </summary>
        public void SettingForm(ConfigInfo config, bool setFormStatus)
        {
            try
            {
                // Everything runs with _eventFlag false so rebuilding and selecting zoom entries
                // does not reach the view; finally restores the flag.
                _eventFlag = false;
                // The zoom currently selected is read before the list is cleared, defaulting to 1
                // (100%) when nothing is selected.
                var zoom = 1f;
                if (toolZoom.SelectedItem != null) zoom = (toolZoom.SelectedItem as ListItem).FloatValue;

                toolZoom.Items.Clear();
                // Entries run from MinZoom to MaxZoom in 5% steps, with bounds truncated to whole
                // percent. Example: 0.5 and 2.0 give 50% to 200%, 31 entries; 0.33 and 2.0 give
                // 33%, 38%, up to 198%, so 200% is not listed.
                int min = (int)(config.MinZoom * 100);
                int max = (int)(config.MaxZoom * 100);
                for (int i = min; i <= max; i += 5)
                {
                    toolZoom.Items.Add(new ListItem(string.Format("{0}%", i), i / 100f));
                }

                // The previous zoom is clamped to the new range, then SetZoom picks the first
                // entry at or above it.
                if (zoom < config.MinZoom) zoom = config.MinZoom;
                if (zoom > config.MaxZoom) zoom = config.MaxZoom;

                SetZoom(zoom);


                // フォームの状態
                if (setFormStatus)
                {
                    // The saved window rectangle is kept only if some screen's working area
                    // contains it entirely; otherwise it becomes 800x600 at 100,100.
                    bool isInside = false;
                    foreach (Screen s in Screen.AllScreens)
                    {
                        Rectangle area = s.WorkingArea;
                        if (area.Contains(config.WindowRectangle))
                        {
                            isInside = true;
                            break;
                        }
                    }
                    if (!isInside)
                    {
                        config.WindowRectangle = new Rectangle(100, 100, 800, 600);
                    }


                    // Manual start position makes the form open at the Location set here.
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = new Point(config.WindowRectangle.X, config.WindowRectangle.Y);
                    this.Size = new Size(config.WindowRectangle.Width, config.WindowRectangle.Height);
                    // A saved minimized state is restored as Normal so the window does not open
                    // minimized.
                    if (config.WindowState == FormWindowState.Minimized)
                        this.WindowState = FormWindowState.Normal;
                    else
                        this.WindowState = config.WindowState;

                    // Splitter distances are restored only with setFormStatus true, like the
                    // window geometry.
                    splitMain.SplitterDistance = config.MainSplitterDistance;
                    splitItem.SplitterDistance = config.ItemSplitterDistance;
                }

                foreach (DesignPanel item in jscSplitPanel.Panels)
                {
                    // The settings are applied to every open view, not only the active one;
                    // SetPaperSizeStatus reads the active panel on each pass.
                    SetConfig(config, item.Drawview);

                    SetPaperSizeStatus();

                    //ショートカットキーを登録
                    foreach (ShortCutKey sKey in item.Drawview.ShortCut.CommandKeyList)
                    {
                        // Only Cut, Copy, Paste, UnDo and ReDo map to menu items; other commands
                        // are skipped. With several views open, each menu item is set once per
                        // view.
                        switch (sKey.ShortCutCommand)
                        {
                            case ShortCutCommand.Cut:
                                SetMenuShortCutKey(menuCut, sKey);
                                break;
                            case ShortCutCommand.Copy:
                                SetMenuShortCutKey(menuCopy, sKey);
                                break;
                            case ShortCutCommand.Paste:
                                SetMenuShortCutKey(menuPaste, sKey);
                                break;

                            case ShortCutCommand.UnDo:
                                SetMenuShortCutKey(menuUndo, sKey);
                                break;
                            case ShortCutCommand.ReDo:
                                SetMenuShortCutKey(menuRedo, sKey);
                                break;
                        }
                    }
                }
            }
            finally
            {
                _eventFlag = true;
            }
        }
        #endregion

    }

}
