namespace JsDraw
{
	partial class PrintForm
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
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

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.labelPrinter = new System.Windows.Forms.Label();
			this.comboPrinter = new System.Windows.Forms.ComboBox();
			this.groupOrder = new System.Windows.Forms.GroupBox();
			this.radioOrderRight = new System.Windows.Forms.RadioButton();
			this.radioOrderBottom = new System.Windows.Forms.RadioButton();
			this.checkCutLine = new System.Windows.Forms.CheckBox();
			this.checkGlueLine = new System.Windows.Forms.CheckBox();
			this.checkPreview = new System.Windows.Forms.CheckBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupOrder.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelPrinter
			// 
			this.labelPrinter.AutoSize = true;
			this.labelPrinter.Location = new System.Drawing.Point(12, 15);
			this.labelPrinter.Name = "labelPrinter";
			this.labelPrinter.Size = new System.Drawing.Size(45, 12);
			this.labelPrinter.TabIndex = 0;
			this.labelPrinter.Text = "プリンタ";
			// 
			// comboPrinter
			// 
			this.comboPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboPrinter.FormattingEnabled = true;
			this.comboPrinter.Location = new System.Drawing.Point(70, 12);
			this.comboPrinter.Name = "comboPrinter";
			this.comboPrinter.Size = new System.Drawing.Size(262, 20);
			this.comboPrinter.TabIndex = 1;
			// 
			// groupOrder
			// 
			this.groupOrder.Controls.Add(this.radioOrderRight);
			this.groupOrder.Controls.Add(this.radioOrderBottom);
			this.groupOrder.Location = new System.Drawing.Point(12, 42);
			this.groupOrder.Name = "groupOrder";
			this.groupOrder.Size = new System.Drawing.Size(320, 66);
			this.groupOrder.TabIndex = 2;
			this.groupOrder.TabStop = false;
			this.groupOrder.Text = "印刷順序";
			// 
			// radioOrderRight
			// 
			this.radioOrderRight.AutoSize = true;
			this.radioOrderRight.Checked = true;
			this.radioOrderRight.Location = new System.Drawing.Point(12, 20);
			this.radioOrderRight.Name = "radioOrderRight";
			this.radioOrderRight.Size = new System.Drawing.Size(200, 16);
			this.radioOrderRight.TabIndex = 0;
			this.radioOrderRight.TabStop = true;
			this.radioOrderRight.Text = "右方向に印刷してから下の行へ";
			this.radioOrderRight.UseVisualStyleBackColor = true;
			// 
			// radioOrderBottom
			// 
			this.radioOrderBottom.AutoSize = true;
			this.radioOrderBottom.Location = new System.Drawing.Point(12, 42);
			this.radioOrderBottom.Name = "radioOrderBottom";
			this.radioOrderBottom.Size = new System.Drawing.Size(200, 16);
			this.radioOrderBottom.TabIndex = 1;
			this.radioOrderBottom.Text = "下方向に印刷してから右の列へ";
			this.radioOrderBottom.UseVisualStyleBackColor = true;
			// 
			// checkCutLine
			// 
			this.checkCutLine.AutoSize = true;
			this.checkCutLine.Location = new System.Drawing.Point(16, 118);
			this.checkCutLine.Name = "checkCutLine";
			this.checkCutLine.Size = new System.Drawing.Size(140, 16);
			this.checkCutLine.TabIndex = 3;
			this.checkCutLine.Text = "きりとり線を印刷する";
			this.checkCutLine.UseVisualStyleBackColor = true;
			// 
			// checkGlueLine
			// 
			this.checkGlueLine.AutoSize = true;
			this.checkGlueLine.Location = new System.Drawing.Point(16, 140);
			this.checkGlueLine.Name = "checkGlueLine";
			this.checkGlueLine.Size = new System.Drawing.Size(140, 16);
			this.checkGlueLine.TabIndex = 4;
			this.checkGlueLine.Text = "のりしろ線を印刷する";
			this.checkGlueLine.UseVisualStyleBackColor = true;
			// 
			// checkPreview
			// 
			this.checkPreview.AutoSize = true;
			this.checkPreview.Location = new System.Drawing.Point(16, 166);
			this.checkPreview.Name = "checkPreview";
			this.checkPreview.Size = new System.Drawing.Size(160, 16);
			this.checkPreview.TabIndex = 5;
			this.checkPreview.Text = "印刷プレビューを表示する";
			this.checkPreview.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(132, 194);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(97, 27);
			this.buttonOk.TabIndex = 6;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(235, 194);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 27);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// PrintForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 231);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.checkPreview);
			this.Controls.Add(this.checkGlueLine);
			this.Controls.Add(this.checkCutLine);
			this.Controls.Add(this.groupOrder);
			this.Controls.Add(this.comboPrinter);
			this.Controls.Add(this.labelPrinter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "印刷";
			this.groupOrder.ResumeLayout(false);
			this.groupOrder.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelPrinter;
		private System.Windows.Forms.ComboBox comboPrinter;
		private System.Windows.Forms.GroupBox groupOrder;
		private System.Windows.Forms.RadioButton radioOrderRight;
		private System.Windows.Forms.RadioButton radioOrderBottom;
		private System.Windows.Forms.CheckBox checkCutLine;
		private System.Windows.Forms.CheckBox checkGlueLine;
		private System.Windows.Forms.CheckBox checkPreview;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
	}
}
