/*
 * Lays out up to three JscTab groups in two nested SplitContainers and keeps them in step with one
 * shared JscPanelCollection. Inserts, removals and clears on that collection are raised as events
 * and reach the groups through the panels_ handlers. Events raised by the groups (close, move,
 * split, drag, selection, focus) come back through the jscTab_ handlers. Single shows jscTab0
 * alone, Horizontal stacks jscTab0 over jscTab1, and Virtical puts jscTab0 beside jscTab2; the
 * PanelLayout setter moves panels out of groups being hidden. SelectedIndex always counts
 * positions in the shared collection, not inside one group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace JsControlLibrary
{
    public class JscSplitPanel : UserControl
    {

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Outer container, split side by side; Panel1 holds split2 and Panel2 holds jscTab2, so
        /// collapsing Panel2 hides jscTab2.
        /// </summary>
        private System.Windows.Forms.SplitContainer split1;
        /// <summary>
        /// Inner container, stacked top and bottom; Panel1 holds jscTab0 and Panel2 holds jscTab1,
        /// so collapsing Panel2 hides jscTab1.
        /// </summary>
        private System.Windows.Forms.SplitContainer split2;
        /// <summary>
        /// The digit in each group's name is its slot in _tabs, which TargetTabIndex, GetTabStatus
        /// and _activeTabIndex all use.
        /// </summary>
        private JscTab jscTab0;
        private JscTab jscTab1;
        private JscTab jscTab2;

        #region コントロールの初期化

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.split1 = new System.Windows.Forms.SplitContainer();
            this.split2 = new System.Windows.Forms.SplitContainer();
            this.jscTab0 = new JsControlLibrary.JscTab();
            this.jscTab1 = new JsControlLibrary.JscTab();
            this.jscTab2 = new JsControlLibrary.JscTab();
            this.split1.Panel1.SuspendLayout();
            this.split1.Panel2.SuspendLayout();
            this.split1.SuspendLayout();
            this.split2.Panel1.SuspendLayout();
            this.split2.Panel2.SuspendLayout();
            this.split2.SuspendLayout();
            this.SuspendLayout();
            // 
            // split1
            // 
            this.split1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split1.Location = new System.Drawing.Point(0, 0);
            this.split1.Name = "split1";
            // 
            // split1.Panel1
            // 
            this.split1.Panel1.Controls.Add(this.split2);
            this.split1.Panel1MinSize = 100;
            // 
            // split1.Panel2
            // 
            this.split1.Panel2.Controls.Add(this.jscTab2);
            this.split1.Panel2MinSize = 100;
            this.split1.Size = new System.Drawing.Size(500, 500);
            this.split1.SplitterDistance = 233;
            this.split1.TabIndex = 0;
            // 
            // split2
            // 
            this.split2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split2.Location = new System.Drawing.Point(0, 0);
            this.split2.Name = "split2";
            this.split2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split2.Panel1
            // 
            this.split2.Panel1.Controls.Add(this.jscTab0);
            this.split2.Panel1MinSize = 100;
            // 
            // split2.Panel2
            // 
            this.split2.Panel2.Controls.Add(this.jscTab1);
            this.split2.Panel2MinSize = 100;
            this.split2.Size = new System.Drawing.Size(233, 500);
            this.split2.SplitterDistance = 239;
            this.split2.TabIndex = 0;
            // 
            // jscTab0
            // 
            this.jscTab0.BackColor = System.Drawing.SystemColors.Control;
            this.jscTab0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jscTab0.Location = new System.Drawing.Point(0, 0);
            this.jscTab0.Name = "jscTab0";
            this.jscTab0.Size = new System.Drawing.Size(233, 239);
            this.jscTab0.TabIndex = 0;
            this.jscTab0.GetTabStatus += new JsControlLibrary.GetTabStatus_EventHandler(this.jscTab_GetTabStatus);
            this.jscTab0.ClosePanel += new JsControlLibrary.ClosePanel_EventHandler(this.jscTab_ClosePanel);
            this.jscTab0.ClosedPanel += new JsControlLibrary.ClosedPanel_EventHandler(this.jscTab_ClosedPanel);
            this.jscTab0.MovePanel += new JsControlLibrary.MovePanel_EventHandler(this.jscTab_MovePanel);
            this.jscTab0.TabSplit += new JsControlLibrary.TabSplit_EventHandler(this.jscTab_TabSplit);
            this.jscTab0.PanelDrag += new JsControlLibrary.PanelDrag_EventHandler(this.jscTab_PanelDrag);
            this.jscTab0.PanelSelectedChanged += new JsControlLibrary.PanelSelectedChanged_EventHandler(this.jscTab_PanelSelectedChanged);
            this.jscTab0.Enter += new System.EventHandler(this.jscTab_Enter);
            // 
            // jscTab1
            // 
            this.jscTab1.BackColor = System.Drawing.SystemColors.Control;
            this.jscTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jscTab1.Location = new System.Drawing.Point(0, 0);
            this.jscTab1.Name = "jscTab1";
            this.jscTab1.Size = new System.Drawing.Size(233, 257);
            this.jscTab1.TabIndex = 1;
            this.jscTab1.GetTabStatus += new JsControlLibrary.GetTabStatus_EventHandler(this.jscTab_GetTabStatus);
            this.jscTab1.ClosePanel += new JsControlLibrary.ClosePanel_EventHandler(this.jscTab_ClosePanel);
            this.jscTab1.ClosedPanel += new JsControlLibrary.ClosedPanel_EventHandler(this.jscTab_ClosedPanel);
            this.jscTab1.MovePanel += new JsControlLibrary.MovePanel_EventHandler(this.jscTab_MovePanel);
            this.jscTab1.TabSplit += new JsControlLibrary.TabSplit_EventHandler(this.jscTab_TabSplit);
            this.jscTab1.PanelDrag += new JsControlLibrary.PanelDrag_EventHandler(this.jscTab_PanelDrag);
            this.jscTab1.PanelSelectedChanged += new JsControlLibrary.PanelSelectedChanged_EventHandler(this.jscTab_PanelSelectedChanged);
            this.jscTab1.Enter += new System.EventHandler(this.jscTab_Enter);
            // 
            // jscTab2
            // 
            this.jscTab2.BackColor = System.Drawing.SystemColors.Control;
            this.jscTab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jscTab2.Location = new System.Drawing.Point(0, 0);
            this.jscTab2.Name = "jscTab2";
            this.jscTab2.Size = new System.Drawing.Size(263, 500);
            this.jscTab2.TabIndex = 2;
            this.jscTab2.GetTabStatus += new JsControlLibrary.GetTabStatus_EventHandler(this.jscTab_GetTabStatus);
            this.jscTab2.ClosePanel += new JsControlLibrary.ClosePanel_EventHandler(this.jscTab_ClosePanel);
            this.jscTab2.ClosedPanel += new JsControlLibrary.ClosedPanel_EventHandler(this.jscTab_ClosedPanel);
            this.jscTab2.MovePanel += new JsControlLibrary.MovePanel_EventHandler(this.jscTab_MovePanel);
            this.jscTab2.TabSplit += new JsControlLibrary.TabSplit_EventHandler(this.jscTab_TabSplit);
            this.jscTab2.PanelDrag += new JsControlLibrary.PanelDrag_EventHandler(this.jscTab_PanelDrag);
            this.jscTab2.PanelSelectedChanged += new JsControlLibrary.PanelSelectedChanged_EventHandler(this.jscTab_PanelSelectedChanged);
            this.jscTab2.Enter += new System.EventHandler(this.jscTab_Enter);
            // 
            // JscSplitPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.Controls.Add(this.split1);
            this.Name = "JscSplitPanel";
            this.Size = new System.Drawing.Size(500, 500);
            this.split1.Panel1.ResumeLayout(false);
            this.split1.Panel2.ResumeLayout(false);
            this.split1.ResumeLayout(false);
            this.split2.Panel1.ResumeLayout(false);
            this.split2.Panel2.ResumeLayout(false);
            this.split2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    #endregion

        #endregion

        /// <summary>
        /// パネルた閉じられた時に発生します。
        /// </summary>
        [Category("タブイベント"), Description("パネルた閉じられた時に発生します。")]
        public event ClosePanel_EventHandler ClosePanel;

        /// <summary>
        /// パネルの選択状態が変更された時に発生します。
        /// </summary>
        [Category("タブイベント"), Description("パネルの選択状態が変更された時に発生します。")]
        public event PanelSelectedChanged_EventHandler PanelSelectedChanged;

        /// <summary>
        /// パネルレイアウト
        /// </summary>
        protected PanelLayout _panelLayout;

        /// <summary>
        /// パネルのコレクション
        /// </summary>
        protected JscPanelCollection _panels;

        /// <summary>
        /// タブ
        /// </summary>
        protected JscTab[] _tabs;

        /// <summary>
        /// アクティブなタブのインデックス
        /// </summary>
        protected int _activeTabIndex;

        /// <summary>
        /// ドラッグ時の表示パネル
        /// </summary>
        private JscClearPanel _clearPanel;

        /// <summary>
        /// 選択されたパネルのインデックス
        /// </summary>
        protected int _selectedIndex;


        /// <summary>
        /// InitializeComponent must run first, because _tabs copies the three group fields and they
        /// are null until it has created them.
        /// </summary>
        public JscSplitPanel()
        {
            InitializeComponent();

            _panelLayout = PanelLayout.Single;

            _panels = new JscPanelCollection();
            _tabs = new JscTab[] { jscTab0, jscTab1, jscTab2 };

            _activeTabIndex = 0;

            // These collection events are what send panels added or removed through Panels into
            // the right group.
            _panels.PanelInsert += new PanelInsert_EventHandler(panels_PanelInsert);
            _panels.PanelRemove += new PanelRemove_EventHandler(panels_PanelRemove);
            _panels.PanelOrderChanged += new PanelOrderChanged_EventHandler(panels_PanelOrderChanged);
            _panels.PanelClear += new PanelClear_EventHandler(panels_PanelClear);

            // Both second panes start collapsed so the screen matches the initial Single layout.
            split1.Panel2Collapsed = true;
            split2.Panel2Collapsed = true;

            // The drop preview overlay is created and shown once here, then hidden; later drags
            // only toggle Visible and move it.
            _clearPanel = new JscClearPanel();
            _clearPanel.PanelDragCancel += new EventHandler(clearPanel_PanelDragCancel);

            _clearPanel.Show();
            _clearPanel.Visible = false;
        }

        protected override void OnLoad(System.EventArgs e)
        {
        }

        /// <summary>
        /// パネルレイアウトを取得、設定します。
        /// </summary>
        [Category("デザイン"), Description("パネルレイアウトを取得、設定します。")]
        public PanelLayout PanelLayout
        {
            get
            {
                return _panelLayout;
            }

            set
            {
                // Setting the layout it already has does nothing, so panels are only moved on a
                // real change.
                if (_panelLayout != value)
                {
                    switch (value)
                    {
                        // Single hides both extra groups and then appends their panels to jscTab0,
                        // so no panel is left inside a hidden group.
                        case PanelLayout.Single:
                            split1.Panel2Collapsed = true;
                            split2.Panel2Collapsed = true;

                            // タブ1にタブがあれば統合する
                            if (0 < jscTab1.Panels.Count)
                            {
                                // Keeps jscTab0's selection if it has one, otherwise jscTab1's
                                // index. That index stays valid because the panels are appended in
                                // order; e.g. with jscTab0 empty and jscTab1 selecting 2, the same
                                // panel sits at 2 in jscTab0 after the merge.
                                int selIdx = 0 <= jscTab0.SelectedIndex ? jscTab0.SelectedIndex : jscTab1.SelectedIndex;

                                foreach (JscPanel panel in jscTab1.Panels)
                                {
                                    jscTab0.Panels.Add(panel);
                                }

                                // The source group is emptied only after the loop has finished
                                // walking it.
                                jscTab1.Panels.Clear();
                                jscTab0.SelectedIndex = selIdx;
                            }

                            // タブ2にタブがあれば統合する
                            if (0 < jscTab2.Panels.Count)
                            {
                                int selIdx = 0 <= jscTab0.SelectedIndex ? jscTab0.SelectedIndex : jscTab2.SelectedIndex;

                                foreach (JscPanel panel in jscTab2.Panels)
                                {
                                    jscTab0.Panels.Add(panel);
                                }

                                jscTab2.Panels.Clear();
                                jscTab0.SelectedIndex = selIdx;
                            }

                            break;

                        // Going to Horizontal, anything in the right group (jscTab2) becomes the
                        // bottom group, e.g. when switching straight from Virtical. From Single
                        // nothing moves and jscTab1 may be empty, so callers move a panel in
                        // first.
                        case PanelLayout.Horizontal:
                            // パネルをタブ１に移動させる
                            foreach (JscPanel panel in jscTab2.Panels)
                            {
                                jscTab1.Panels.Add(panel);
                            }

                            jscTab2.Panels.Clear();

                            // Puts the splitter at half the control's height, e.g. 500 pixels high
                            // gives 250.
                            split2.SplitterDistance = this.Height / 2;
                            split1.Panel2Collapsed = true;
                            split2.Panel2Collapsed = false;
                            break;

                        // Mirror of the Horizontal case: the bottom group's panels move to the
                        // right group, and the splitter goes to half the width.
                        case PanelLayout.Virtical:
                            // パネルをタブ２に移動させる
                            foreach (JscPanel panel in jscTab1.Panels)
                            {
                                jscTab2.Panels.Add(panel);
                            }

                            jscTab1.Panels.Clear();

                            split1.SplitterDistance = this.Width / 2;
                            split1.Panel2Collapsed = false;
                            split2.Panel2Collapsed = true;
                            break;
                    }
                    // Stored only after the panels are moved and the panes are shown or hidden.
                    _panelLayout = value;
                }
            }
        }

        /// <summary>
        /// タブに表示するパネルを取得、設定します。
        /// </summary>
        [Category("デザイン"), Description("タブに表示するパネルを取得、設定します。")]
        public virtual JscPanelCollection Panels
        {
            get
            {
                return _panels;
            }
        }

        /// <summary>
        /// 選択されているパネルのインデックスを取得します。
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }

            set
            {
                // Checked against the shared collection, so with no panels every value throws.
                if (value < 0 || _panels.Count <= value)
                {
                    throw new Exception.OutOfIndexException("指定されたインデックスのパネルは存在しません。");
                }

                _selectedIndex = value;

                JscPanel panel = _panels[_selectedIndex];

                // Finds which of the three groups holds the panel; if none does, only the stored
                // index changes.
                JscTab tab = _tabs.Select(n => n).Where(n => n.Panels.Contains(panel)).FirstOrDefault();
                
                if (tab != null)
                {
                    // If focus moves into that group, jscTab_Enter makes it the active group and
                    // raises PanelSelectedChanged as a user action.
                    tab.SelectedPanel = panel;
                    tab.Focus();
                }
            }
        }

        /// <summary>
        /// 選択されているパネルを取得します。
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual JscPanel SelectedPanel
        {
            get
            {
                JscPanel panel = null;
                
                // Returns null for a negative index or an index left past the end after
                // removals.
                if (0 <= _selectedIndex && _selectedIndex < _panels.Count)
                {
                    panel = _panels[_selectedIndex];
                }

                return panel;
            }

            set
            {
                // IndexOf gives -1 for a panel not in the collection, which throws below. On
                // success the work is passed to the SelectedIndex setter.
                int idx = _panels.IndexOf(value);

                if (idx < 0 || _panels.Count <= idx)
                {
                    throw new Exception.OutOfIndexException("指定されたアイテムは存在しません。");
                }

                this.SelectedIndex = idx;
            }
        }

        /// <summary>
        /// パネルのコレクションにパネルを挿入した時に呼ばれます。
        /// </summary>
        protected virtual void panels_PanelInsert(object sender, EventArgs.PanelInsertEventArgs e)
        {
            // Every new panel goes into the group that last had focus, using Add rather than the
            // inserted position. So the order inside a group need not match the collection order.
            GetActiveTab().Panels.Add(e.Panel);
        }

        /// <summary>
        /// パネルのコレクションからパネルを削除した時に呼ばれます。
        /// </summary>
        protected virtual void panels_PanelRemove(object sender, EventArgs.PanelRemoveEventArgs e)
        {
            // Removal from the shared collection is passed on to whichever group holds the panel.
            RemovePanel(e.Panel);
        }

        /// <summary>
        /// パネルの並び順が変更された時に呼ばれます。
        /// </summary>
        protected virtual void panels_PanelOrderChanged(object sender, EventArgs.PanelOrderChangedEventArgs e)
        {
        }

        /// <summary>
        /// パネルのコレクションからすべてのパネルを削除した時に呼ばれます。
        /// </summary>
        protected virtual void panels_PanelClear(object sender, EventArgs.PanelClearEventArgs e)
        {
            // The groups are emptied before the layout goes back to Single, so the merge steps in
            // the setter find nothing to move.
            jscTab0.Panels.Clear();
            jscTab1.Panels.Clear();
            jscTab2.Panels.Clear();

            PanelLayout = PanelLayout.Single;
        }

        /// <summary>
        /// パネルが挿入されるアクティブなタブを返します。
        /// </summary>        
        protected virtual JscTab GetActiveTab()
        {
            // _activeTabIndex starts at 0 and changes only in jscTab_Enter.
            return _tabs[_activeTabIndex];
        }

        /// <summary>
        /// 指定されたパネルをタブから削除します。
        /// </summary>
        protected virtual void RemovePanel(JscPanel panel)
        {
            // Looks through all three groups, because the caller does not know where the panel is
            // shown.
            JscTab tab = _tabs.Select(n => n).Where(n => n.Panels.Contains(panel)).FirstOrDefault();

            if (tab != null)
            {
                tab.Panels.Remove(panel);

                // パネルが存在しなくなったら、タブは非表示にする
                if (tab.Panels.Count == 0 && _panelLayout != PanelLayout.Single)
                {
                    // Going back to Single merges the remaining group into jscTab0. E.g. in
                    // Horizontal, if jscTab0 empties, jscTab1's panels move into it.
                    PanelLayout = PanelLayout.Single;
                    jscTab0.Focus();
                }
            }
        }

        /// <summary>
        /// すべてのパネルを削除します。
        /// </summary>
        protected virtual void ClearPanel()
        {
            // Empties the groups only; _panels and the layout stay as they are.
            foreach (JscTab tab in _tabs)
            {
                tab.Panels.Clear();
            }
        }

        private void jscTab_ClosePanel(object sender, EventArgs.ClosePanelEventArgs e)
        {
            // A ClosePanel subscriber on this control can stop a close that a group asked for; its
            // Cancel value is passed back to the group.
            e.Cancel = SendClosePanelEvent(e.Panel);
        }

        private void jscTab_ClosedPanel(object sender, EventArgs.ClosedPanelEventArgs e)
        {
            // Removing from _panels raises PanelRemove, which runs RemovePanel and takes the panel
            // out of any group that still holds it.
            JscTab tab = sender as JscTab;
            _panels.Remove(e.Panel);

            // パネルが存在しなくなったら、タブは非表示にする
            if (tab.Panels.Count == 0 && _panelLayout != PanelLayout.Single)
            {
                PanelLayout = PanelLayout.Single;
                jscTab0.Focus();
            }

            // タブは閉じたパネルの隣を通知なしで選択するため、そのパネル(グループが空なら
            // jscTab0 のパネル)を選択し直して、選択インデックスと選択の変更を通知する
            JscTab selTab = (tab.Panels.Count == 0) ? jscTab0 : tab;
            if (selTab.SelectedPanel != null)
            {
                SelectedPanel = selTab.SelectedPanel;
            }
        }

        private void jscTab_GetTabStatus(object sender, EventArgs.GetTabStatusEventArgs e)
        {
            // TabIndex stays -1 if the sender is not one of the three groups.
            e.PanelLayout = _panelLayout;
            e.TabIndex = -1;


            for (int i = 0; i < _tabs.Length; i++)
            {
                if (_tabs[i] == sender)
                {
                    e.TabIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the panel to the other visible group. In Single nothing happens. In each split
        /// case the else branch assumes the panel is in the second group.
        /// </summary>
        private void jscTab_MovePanel(object sender, EventArgs.MovePanelEventArgs e)
        {
            switch (_panelLayout)
            {
                case PanelLayout.Horizontal:
                    if (jscTab0.Panels.Contains(e.Panel))
                    {
                        jscTab0.Panels.Remove(e.Panel);
                        jscTab1.Panels.Add(e.Panel);

                        // If the source group is now empty the layout falls back to Single. E.g.
                        // Horizontal with A alone on top and B, C below: moving A leaves jscTab0
                        // empty, and the merge gives jscTab0 B, C, A.
                        if (jscTab0.Panels.Count == 0)
                        {
                            PanelLayout = PanelLayout.Single;
                            jscTab0.Focus();
                        }
                    }
                    else
                    {
                        jscTab1.Panels.Remove(e.Panel);
                        jscTab0.Panels.Add(e.Panel);

                        if (jscTab1.Panels.Count == 0)
                        {
                            PanelLayout = PanelLayout.Single;
                            jscTab0.Focus();
                        }
                    }
                    break;

                case PanelLayout.Virtical:
                    if (jscTab0.Panels.Contains(e.Panel))
                    {
                        jscTab0.Panels.Remove(e.Panel);
                        jscTab2.Panels.Add(e.Panel);

                        if (jscTab0.Panels.Count == 0)
                        {
                            PanelLayout = PanelLayout.Single;
                            jscTab0.Focus();
                        }
                    }
                    else
                    {
                        jscTab2.Panels.Remove(e.Panel);
                        jscTab0.Panels.Add(e.Panel);

                        if (jscTab2.Panels.Count == 0)
                        {
                            PanelLayout = PanelLayout.Single;
                            jscTab0.Focus();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// e.PanelLayout is the layout the group asks for; _panelLayout is the current one.
        /// </summary>
        private void jscTab_TabSplit(object sender, EventArgs.TabSplitEventArgs e)
        {
            switch (e.PanelLayout)
            {
                case PanelLayout.Single:
                    PanelLayout = PanelLayout.Single;
                    jscTab0.Focus();
                    break;

                case PanelLayout.Horizontal:
                    // From Single the panel is moved into jscTab1 before the layout changes.
                    // Switching to Horizontal only moves jscTab2's panels, which are empty in
                    // Single, so the moved panel stays where it was put.
                    if (_panelLayout == PanelLayout.Single)
                    {
                        jscTab0.Panels.Remove(e.Panel);
                        jscTab1.Panels.Add(e.Panel);

                        jscTab1.Focus();

                        PanelLayout = PanelLayout.Horizontal;
                        jscTab1.Focus();
                    }
                    else
                    {
                        // Already split: the setter moves the other group's panels across (or does
                        // nothing if the layout is unchanged). The second group gets focus unless
                        // jscTab0 already has it.
                        PanelLayout = PanelLayout.Horizontal;
                        if (jscTab0.Focused == false)
                        {
                            jscTab1.Focus();
                        }
                    }
                    break;

                case PanelLayout.Virtical:
                    // Same steps as the Horizontal case, but using the right group (jscTab2).
                    if (_panelLayout == PanelLayout.Single)
                    {
                        jscTab0.Panels.Remove(e.Panel);
                        jscTab2.Panels.Add(e.Panel);

                        PanelLayout = PanelLayout.Virtical;
                        jscTab2.Focus();
                    }
                    else
                    {
                        PanelLayout = PanelLayout.Virtical;
                        if (jscTab0.Focused == false)
                        {
                            jscTab2.Focus();
                        }
                    }
                    break;
            }
        }

        private void jscTab_PanelDrag(object sender, EventArgs.PanelDragEventArgs e)
        {
            // With only one panel in the whole control no drag is shown or handled, so the last
            // panel can't leave jscTab0.
            if (_panels.Count == 1)
            {
                return;
            }

            JscTab tab = sender as JscTab;

            switch (e.Status)
            {
                case PanelDragStatus.Start:
                    // e.Location is in the sender group's coordinates; SetClearPanel expects a
                    // screen point.
                    SetClearPanel(tab.PointToScreen(e.Location));
                    _clearPanel.Visible = true;
                    break;

                case PanelDragStatus.Move:
                    SetClearPanel(tab.PointToScreen(e.Location));
                    break;

                case PanelDragStatus.End:
                    // SetClearPanel has already set the slot under the pointer (SelectIndex) and
                    // the target group (TargetTabIndex), so End acts on the last preview shown.
                    int index = _clearPanel.SelectIndex;
                    JscTab targetTab = _tabs[_clearPanel.TargetTabIndex];

                    if (targetTab.Panels.Contains(e.Panel))
                    {
                        // 同じタブ内の入れ替え
                        if (targetTab.Panels.Count <= index)
                        {
                            index = tab.Panels.Count - 1;
                        }

                        if (0 < targetTab.Panels.Count)
                        {
                            targetTab.Panels.ChangeOrder(e.Panel, index);
                        }

                        targetTab.SelectedIndex = index;
                    }
                    else
                    {
                        // タブの移動
                        JscTab sourceTab = _tabs.Where(n => n.Panels.Contains(e.Panel)).FirstOrDefault();
                        if (sourceTab != null)
                        {
                            sourceTab.Panels.Remove(e.Panel);
                        }

                        targetTab.Panels.Insert(index, e.Panel);
                        targetTab.SelectedIndex = index;

                        // The layout is then made to match the target. E.g. in Single, dropping on
                        // the lower half sends the panel into the hidden jscTab1, and switching to
                        // Horizontal makes it visible.
                        switch (_clearPanel.TargetTabIndex)
                        {
                            case 0:
                                // パネルを１つにする
                                if (jscTab1.Panels.Count == 0 && jscTab2.Panels.Count == 0)
                                {
                                    PanelLayout = PanelLayout.Single;
                                }
                                jscTab0.Focus();
                                break;

                            case 1:
                                // パネルを水平方向に２つにする
                                if (_panelLayout != PanelLayout.Horizontal)
                                {
                                    PanelLayout = PanelLayout.Horizontal;
                                }
                                else if (jscTab0.Panels.Count == 0 || jscTab1.Panels.Count == 0)
                                {
                                    PanelLayout = PanelLayout.Single;
                                }

                                jscTab1.Focus();
                                break;

                            case 2:
                                // パネルを垂直方向に２つにする
                                if (_panelLayout != PanelLayout.Virtical)
                                {
                                    PanelLayout = PanelLayout.Virtical;
                                }
                                else if (jscTab0.Panels.Count == 0 || jscTab2.Panels.Count == 0)
                                {
                                    PanelLayout = PanelLayout.Single;
                                }

                                jscTab2.Focus();
                                break;
                        }
                    }

                    // The overlay is hidden only after the move and any layout change.
                    _clearPanel.Visible = false;
                    break;

                case PanelDragStatus.Cancel:
                    _clearPanel.Visible = false;
                    break;
            }
        }

        protected void clearPanel_PanelDragCancel(object sender, System.EventArgs e)
        {
            // When the overlay cancels a drag, all three groups are told, since the handler does
            // not track which group started it.
            jscTab0.CancelPanelDrag();
            jscTab1.CancelPanelDrag();
            jscTab2.CancelPanelDrag();
        }

        private void jscTab_PanelSelectedChanged(object sender, EventArgs.PanelSelectedChangedEventArgs e)
        {
            // Turns the group's panel into its position in the shared collection (-1 if it is not
            // there) before passing the group's own args on.
            _selectedIndex = _panels.IndexOf(e.Panel);
            SendPanelSelectedChangedEvent(e);
        }

        private void jscTab_Enter(object sender, System.EventArgs e)
        {
            // Records which group has focus, so later inserts land there. The event fires only
            // when that group has a selected panel.
            for (int i = 0; i < _tabs.Length; i++)
            {
                if (_tabs[i] == sender)
                {
                    _activeTabIndex = i;
                    
                    if (_tabs[i].SelectedPanel == null)
                    {
                        break;
                    }

                    SendPanelSelectedChangedEvent(_tabs[i].SelectedPanel, true);
                    return;
                }
            }
        }

        /// <summary>
        /// pt is a screen point. This places the overlay over the group that would receive the drop
        /// and records the slot under the pointer.
        /// </summary>
        protected virtual void SetClearPanel(Point pt)
        {
            // Area rectangles are offset by the overlay's Location, so each caller must set
            // Location before calling this. If no area holds the point, the last slot is used. At
            // least one area is needed, or areas[idx] is read with idx -1.
            Action<JscTab> findTab = (tab) =>
            {
                Rectangle[] areas = tab.GetTabAreas();
                int idx = areas.Length - 1;
                int i;

                for (i = 0; i < areas.Length; i++)
                {
                    Rectangle area = (new Rectangle(_clearPanel.Location.X + areas[i].X, _clearPanel.Location.Y + areas[i].Y, areas[i].Width, areas[i].Height));

                    if (area.Contains(pt))
                    {
                        idx = i;
                        break;
                    }
                }

                _clearPanel.SelectIndex = idx;
                _clearPanel.TabArea = areas[idx];
            };


            switch (_panelLayout)
            {
                case PanelLayout.Single:
                    // In Single, the preview splits jscTab0 into a right half (target 2), a lower
                    // half (target 1) and the rest (target 0).
                    int halfHeight = jscTab0.Height / 2;
                    int halfWidth = jscTab0.Width / 2;

                    Rectangle tabArea0 = new Rectangle(jscTab0.PointToScreen(jscTab0.Location), jscTab0.Size);
                    Rectangle tabArea1 = new Rectangle(tabArea0.X, tabArea0.Y + halfHeight, tabArea0.Width, halfHeight);
                    Rectangle tabArea2 = new Rectangle(tabArea0.X + halfWidth, tabArea0.Y, halfWidth, tabArea0.Height);

                    // For target 2, the point must be in the right half, above three quarters of
                    // the height, and more than 35 pixels below the top. E.g. a 400 by 400 group
                    // at (100,100): (350,200) gives 2, (350,450) gives 1, and (350,120) gives 0.
                    if (tabArea2.Contains(pt) && (pt.Y < tabArea1.Y + tabArea1.Height / 2) && tabArea0.Y + 35 < pt.Y)
                    {
                        // 2のタブ
                        _clearPanel.Location = tabArea2.Location;
                        _clearPanel.Size = tabArea2.Size;
                        _clearPanel.TargetTabIndex = 2;

                        findTab(_tabs[2]);

                    }
                    else if (tabArea1.Contains(pt))
                    {
                        // 1のタブ
                        _clearPanel.Location = tabArea1.Location;
                        _clearPanel.Size = tabArea1.Size;
                        _clearPanel.TargetTabIndex = 1;

                        findTab(_tabs[1]);
                    }
                    else
                    {
                        // 0のタブ
                        _clearPanel.Location = tabArea0.Location;
                        _clearPanel.Size = tabArea0.Size;
                        _clearPanel.TargetTabIndex = 0;

                        findTab(_tabs[0]);
                    }
                    break;

                case PanelLayout.Horizontal:
                    // Only two groups show here; any point outside jscTab0, even off both groups,
                    // targets jscTab1.
                    Rectangle tabAreaH0 = new Rectangle(jscTab0.PointToScreen(jscTab0.Location), jscTab0.Size);
                    Rectangle tabAreaH1 = new Rectangle(jscTab1.PointToScreen(jscTab1.Location), jscTab1.Size);

                    if (tabAreaH0.Contains(pt))
                    {
                        // 0のタブ
                        _clearPanel.Location = tabAreaH0.Location;
                        _clearPanel.Size = tabAreaH0.Size;
                        _clearPanel.TargetTabIndex = 0;

                        findTab(_tabs[0]);
                    }
                    else
                    {
                        // 1のタブ
                        _clearPanel.Location = tabAreaH1.Location;
                        _clearPanel.Size = tabAreaH1.Size;
                        _clearPanel.TargetTabIndex = 1;

                        findTab(_tabs[1]);
                    }
                    break;

                case PanelLayout.Virtical:
                    // Same rule as Horizontal, with jscTab2 as the second group.
                    Rectangle tabAreaV0 = new Rectangle(jscTab0.PointToScreen(jscTab0.Location), jscTab0.Size);
                    Rectangle tabAreaV2 = new Rectangle(jscTab2.PointToScreen(jscTab2.Location), jscTab2.Size);

                    if (tabAreaV0.Contains(pt))
                    {
                        // 0のタブ
                        _clearPanel.Location = tabAreaV0.Location;
                        _clearPanel.Size = tabAreaV0.Size;
                        _clearPanel.TargetTabIndex = 0;

                        findTab(_tabs[0]);
                    }
                    else
                    {
                        // 2のタブ
                        _clearPanel.Location = tabAreaV2.Location;
                        _clearPanel.Size = tabAreaV2.Size;
                        _clearPanel.TargetTabIndex = 2;

                        findTab(_tabs[2]);
                    }
                    break;
            }
        }

        protected virtual bool SendClosePanelEvent(JscPanel panel)
        {
            // Without subscribers Cancel stays false, so the close goes ahead.
            EventArgs.ClosePanelEventArgs ea = new EventArgs.ClosePanelEventArgs(panel, false);
            
            if (ClosePanel != null)
            {
                ClosePanel(this, ea);
            }

            return ea.Cancel;
        }

        protected virtual void SendPanelSelectedChangedEvent(EventArgs.PanelSelectedChangedEventArgs args)
        {
            if (PanelSelectedChanged != null)
            {
                PanelSelectedChanged(this, args);
            }
        }

        protected virtual void SendPanelSelectedChangedEvent(JscPanel panel, bool userAction)
        {
            // The index is taken from the shared collection, or -1 if the panel is not in it.
            EventArgs.PanelSelectedChangedEventArgs args = new EventArgs.PanelSelectedChangedEventArgs(panel, _panels.IndexOf(panel), userAction);

            if (PanelSelectedChanged != null)
            {
                PanelSelectedChanged(this, args);
            }
        }
    }
}
