/*
 * Dialog that edits a list of ShortCutKey entries in a grid. Setting CommandList passes each entry
 * through Clone twice: once into the result list and once into a BindingList bound to the grid. OK
 * commits the grid edit, replaces the result with the edited entries and sets DialogResult.OK.
 * Cancel leaves the earlier clones as the result. The constructor fills the grid's combo columns
 * from the enum values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using JsDrawControl.ShortCut;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// ショートカットキー一覧の編集画面
    /// </summary>
    public class ShortCutMngUITypeEditorForm : System.Windows.Forms.Form
    {
        /// <summary>編集結果のショートカットキーリスト</summary>
        private List<ShortCutKey> _commandList;
        /// <summary>編集中のショートカットキーリスト</summary>
        private BindingList<ShortCutKey> _editList;

        #region プロパティ

        /// <summary>
        /// ショートカットキーリストを取得または設定します。
        /// 設定時は複製を編集し、OK で閉じた場合のみ編集結果を返します。
        /// </summary>
        public List<ShortCutKey> CommandList
        {
            get { return _commandList; }
            set
            {
                // 呼出し元のリストは変更しない（キャンセル時も新しいリストを返す）
                _commandList = null;
                // A new BindingList is bound even for null input, so the grid shows an empty list.
                // With null input, CommandList stays null unless OK is pressed.
                _editList = new BindingList<ShortCutKey>();
                if (value != null)
                {
                    _commandList = new List<ShortCutKey>();
                    foreach (ShortCutKey key in value)
                    {
                        _commandList.Add(key.Clone() as ShortCutKey);
                        _editList.Add(key.Clone() as ShortCutKey);
                    }
                }
                // Because the source is a BindingList, rows added or deleted in the grid go
                // straight into _editList.
                this.gridKeys.DataSource = _editList;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ShortCutMngUITypeEditorForm()
        {
            InitializeComponent();
            // Each combo column gets the enum values as its items and the enum as ValueType, so
            // bound enum values match items. colKey is a text column and only gets ValueType Keys.
            this.colCommand.DataSource = Enum.GetValues(typeof(ShortCutCommand));
            this.colCommand.ValueType = typeof(ShortCutCommand);
            this.colControlMode.DataSource = Enum.GetValues(typeof(ControlMode));
            this.colControlMode.ValueType = typeof(ControlMode);
            this.colControlKey.DataSource = Enum.GetValues(typeof(ControlKey));
            this.colControlKey.ValueType = typeof(ControlKey);
            this.colKey.ValueType = typeof(Keys);
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// OK ボタン押下時の処理（編集結果を確定する）
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // EndEdit commits the cell being edited, so its value reaches _editList before the
            // copy below.
            this.gridKeys.EndEdit();
            if (_editList != null)
            {
                // The new list holds the same ShortCutKey objects the grid edited, not further
                // clones.
                _commandList = new List<ShortCutKey>(_editList);
            }
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region Component Designer generated code

        private DataGridView gridKeys;
        private DataGridViewComboBoxColumn colCommand;
        private DataGridViewComboBoxColumn colControlMode;
        private DataGridViewComboBoxColumn colControlKey;
        private DataGridViewTextBoxColumn colKey;
        private DataGridViewCheckBoxColumn colEnabled;
        private Button buttonOk;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.gridKeys = new System.Windows.Forms.DataGridView();
            this.colCommand = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colControlMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colControlKey = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridKeys)).BeginInit();
            this.SuspendLayout();
            // 
            // gridKeys
            // 
            this.gridKeys.AllowUserToAddRows = true;
            this.gridKeys.AllowUserToDeleteRows = true;
            this.gridKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gridKeys.AutoGenerateColumns = false;
            this.gridKeys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCommand,
            this.colControlMode,
            this.colControlKey,
            this.colKey,
            this.colEnabled});
            this.gridKeys.Location = new System.Drawing.Point(12, 12);
            this.gridKeys.Name = "gridKeys";
            this.gridKeys.Size = new System.Drawing.Size(560, 380);
            this.gridKeys.TabIndex = 0;
            // 
            // colCommand
            // 
            this.colCommand.DataPropertyName = "ShortCutCommand";
            this.colCommand.HeaderText = "コマンド";
            this.colCommand.Name = "colCommand";
            this.colCommand.Width = 170;
            // 
            // colControlMode
            // 
            this.colControlMode.DataPropertyName = "ControlMode";
            this.colControlMode.HeaderText = "モード";
            this.colControlMode.Name = "colControlMode";
            // 
            // colControlKey
            // 
            this.colControlKey.DataPropertyName = "ControlKey";
            this.colControlKey.HeaderText = "コントロールキー";
            this.colControlKey.Name = "colControlKey";
            // 
            // colKey
            // 
            this.colKey.DataPropertyName = "Key";
            this.colKey.HeaderText = "キー";
            this.colKey.Name = "colKey";
            // 
            // colEnabled
            // 
            this.colEnabled.DataPropertyName = "Enabled";
            this.colEnabled.HeaderText = "有効";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Width = 50;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(416, 402);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(497, 402);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            // 
            // ShortCutMngUITypeEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(584, 437);
            this.Controls.Add(this.gridKeys);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ShortCutMngUITypeEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ショートカットキーの設定";
            ((System.ComponentModel.ISupportInitialize)(this.gridKeys)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
