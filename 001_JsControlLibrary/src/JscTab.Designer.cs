using System;
using System.Drawing;

namespace JsControlLibrary
{
    partial class JscTab
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ContextMenuStrip menuPanel;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuPanel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSplitHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSplitVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMoveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMoveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSplitNon = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuPanel
            // 
            this.menuPanel.Name = "menuPanel";
            this.menuPanel.Size = new System.Drawing.Size(61, 4);
            this.menuPanel.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.menuPanel_Closed);
            this.menuPanel.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuPanel_ItemClicked);
            // 
            // menuTab
            // 
            this.menuTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuClose,
            this.menuMoveUp,
            this.menuMoveDown,
            this.menuMoveLeft,
            this.menuMoveRight,
            this.toolStripSeparator1,
            this.menuSplitNon,
            this.menuSplitVertical,
            this.menuSplitHorizontal});
            this.menuTab.Name = "menuTab";
            this.menuTab.Size = new System.Drawing.Size(209, 208);
            // 
            // menuClose
            // 
            this.menuClose.Name = "menuClose";
            this.menuClose.Size = new System.Drawing.Size(208, 22);
            this.menuClose.Text = "閉じる";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuSplitHorizontal
            // 
            this.menuSplitHorizontal.Image = global::JsControlLibrary.Properties.Resources.HorizontalSplit;
            this.menuSplitHorizontal.Name = "menuSplitHorizontal";
            this.menuSplitHorizontal.Size = new System.Drawing.Size(208, 22);
            this.menuSplitHorizontal.Text = "横に分割する";
            this.menuSplitHorizontal.Click += new System.EventHandler(this.menuHorizontalSplit_Click);
            // 
            // menuSplitVertical
            // 
            this.menuSplitVertical.Image = global::JsControlLibrary.Properties.Resources.VerticalSplit;
            this.menuSplitVertical.Name = "menuSplitVertical";
            this.menuSplitVertical.Size = new System.Drawing.Size(208, 22);
            this.menuSplitVertical.Text = "縦に分割する";
            this.menuSplitVertical.Click += new System.EventHandler(this.menuVerticalSplit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
            // 
            // menuMoveUp
            // 
            this.menuMoveUp.Image = global::JsControlLibrary.Properties.Resources.MoveUp;
            this.menuMoveUp.Name = "menuMoveUp";
            this.menuMoveUp.Size = new System.Drawing.Size(208, 22);
            this.menuMoveUp.Text = "上のタブグループに移動";
            this.menuMoveUp.Click += new System.EventHandler(this.menuMoveUp_Click);
            // 
            // menuMoveDown
            // 
            this.menuMoveDown.Image = global::JsControlLibrary.Properties.Resources.MoveDown;
            this.menuMoveDown.Name = "menuMoveDown";
            this.menuMoveDown.Size = new System.Drawing.Size(208, 22);
            this.menuMoveDown.Text = "下のタブグループに移動";
            this.menuMoveDown.Click += new System.EventHandler(this.menuMoveDown_Click);
            // 
            // menuMoveLeft
            // 
            this.menuMoveLeft.Image = global::JsControlLibrary.Properties.Resources.MoveLeft;
            this.menuMoveLeft.Name = "menuMoveLeft";
            this.menuMoveLeft.Size = new System.Drawing.Size(208, 22);
            this.menuMoveLeft.Text = "左のタブグループに移動";
            this.menuMoveLeft.Click += new System.EventHandler(this.menuMoveLeft_Click);
            // 
            // menuMoveRight
            // 
            this.menuMoveRight.Image = global::JsControlLibrary.Properties.Resources.MoveRight;
            this.menuMoveRight.Name = "menuMoveRight";
            this.menuMoveRight.Size = new System.Drawing.Size(208, 22);
            this.menuMoveRight.Text = "右のタブグループに移動";
            this.menuMoveRight.Click += new System.EventHandler(this.menuMoveRight_Click);
            // 
            // menuSplitNon
            // 
            this.menuSplitNon.Image = global::JsControlLibrary.Properties.Resources.Single;
            this.menuSplitNon.Name = "menuSplitNon";
            this.menuSplitNon.Size = new System.Drawing.Size(208, 22);
            this.menuSplitNon.Text = "分割しない";
            this.menuSplitNon.Click += new System.EventHandler(this.menuSplitNon_Click);
            // 
            // JscTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "JscTab";
            this.Size = new System.Drawing.Size(275, 239);
            this.menuTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip menuTab;
        private System.Windows.Forms.ToolStripMenuItem menuClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuSplitVertical;
        private System.Windows.Forms.ToolStripMenuItem menuSplitHorizontal;
        private System.Windows.Forms.ToolStripMenuItem menuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem menuMoveRight;
        private System.Windows.Forms.ToolStripMenuItem menuMoveLeft;
        private System.Windows.Forms.ToolStripMenuItem menuMoveDown;
        private System.Windows.Forms.ToolStripMenuItem menuSplitNon;

    }
}
