/*
 * A check-on-click list that fills the control, used to edit status entries: callers clear it, add
 * each entry with its checked state, and later read check states back by index in the order the
 * entries were added.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JsDrawControl.UITypeEditor
{
    internal class StatusUITypeEditorControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private CheckedListBox statusList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.statusList = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // statusList
            // 
            this.statusList.CheckOnClick = true;
            this.statusList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusList.FormattingEnabled = true;
            this.statusList.Location = new System.Drawing.Point(0, 0);
            this.statusList.Margin = new System.Windows.Forms.Padding(0);
            this.statusList.Name = "statusList";
            this.statusList.Size = new System.Drawing.Size(150, 88);
            this.statusList.TabIndex = 0;
            // 
            // StatusUITypeEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusList);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StatusUITypeEditorControl";
            this.Size = new System.Drawing.Size(150, 88);
            this.ResumeLayout(false);

        }

        public StatusUITypeEditorControl()
        {
            InitializeComponent();
        }

        public void ListClear()
        {
            statusList.Items.Clear();
        }

        public void AddList(bool checkd, string text)
        {
            statusList.Items.Add(text, checkd);
        }

        public bool GetListCheckd(int index)
        {
            return statusList.GetItemChecked(index);
        }
    }
}
