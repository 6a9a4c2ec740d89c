namespace JsDraw
{
	partial class FillPropertyPanel
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FillPropertyPanel));
			this.labelBackColor = new JsControlLibrary.JscColorPreview();
			this.buttonBackColor = new System.Windows.Forms.Button();
			this.comboFillStyle = new System.Windows.Forms.ComboBox();
			this.buttonForeColor = new System.Windows.Forms.Button();
			this.labelForeColor = new JsControlLibrary.JscColorPreview();
			this.SuspendLayout();
			// 
			// labelBackColor
			// 
			this.labelBackColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("labelBackColor.BackgroundImage")));
			this.labelBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelBackColor.Location = new System.Drawing.Point(135, 4);
			this.labelBackColor.Name = "labelBackColor";
			this.labelBackColor.Size = new System.Drawing.Size(16, 17);
			this.labelBackColor.TabIndex = 3;
			this.labelBackColor.Click += new System.EventHandler(this.buttonBackColor_Click);
			// 
			// buttonBackColor
			// 
			this.buttonBackColor.Location = new System.Drawing.Point(131, 0);
			this.buttonBackColor.Name = "buttonBackColor";
			this.buttonBackColor.Size = new System.Drawing.Size(66, 25);
			this.buttonBackColor.TabIndex = 4;
			this.buttonBackColor.Text = "背景色";
			this.buttonBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonBackColor.UseVisualStyleBackColor = true;
			this.buttonBackColor.Click += new System.EventHandler(this.buttonBackColor_Click);
			// 
			// comboFillStyle
			// 
			this.comboFillStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboFillStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFillStyle.FormattingEnabled = true;
			this.comboFillStyle.Location = new System.Drawing.Point(2, 3);
			this.comboFillStyle.Name = "comboFillStyle";
			this.comboFillStyle.Size = new System.Drawing.Size(60, 20);
			this.comboFillStyle.TabIndex = 0;
			this.comboFillStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboFillStyle_DrawItem);
			this.comboFillStyle.SelectedIndexChanged += new System.EventHandler(this.comboFillStyle_SelectedIndexChanged);
			// 
			// buttonForeColor
			// 
			this.buttonForeColor.Location = new System.Drawing.Point(64, 0);
			this.buttonForeColor.Name = "buttonForeColor";
			this.buttonForeColor.Size = new System.Drawing.Size(66, 25);
			this.buttonForeColor.TabIndex = 2;
			this.buttonForeColor.Text = "前景色";
			this.buttonForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonForeColor.UseVisualStyleBackColor = true;
			this.buttonForeColor.Click += new System.EventHandler(this.buttonForeColor_Click);
			// 
			// labelForeColor
			// 
			this.labelForeColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("labelForeColor.BackgroundImage")));
			this.labelForeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelForeColor.Location = new System.Drawing.Point(68, 4);
			this.labelForeColor.Name = "labelForeColor";
			this.labelForeColor.Size = new System.Drawing.Size(15, 17);
			this.labelForeColor.TabIndex = 1;
			this.labelForeColor.Click += new System.EventHandler(this.buttonForeColor_Click);
			// 
			// FillPropertyPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelForeColor);
			this.Controls.Add(this.labelBackColor);
			this.Controls.Add(this.buttonForeColor);
			this.Controls.Add(this.buttonBackColor);
			this.Controls.Add(this.comboFillStyle);
			this.Name = "FillPropertyPanel";
			this.Size = new System.Drawing.Size(230, 26);
			this.ResumeLayout(false);
		}
		#endregion

		private JsControlLibrary.JscColorPreview labelBackColor;
		private System.Windows.Forms.Button buttonBackColor;
		private System.Windows.Forms.ComboBox comboFillStyle;
		private System.Windows.Forms.Button buttonForeColor;
		private JsControlLibrary.JscColorPreview labelForeColor;
	}
}
