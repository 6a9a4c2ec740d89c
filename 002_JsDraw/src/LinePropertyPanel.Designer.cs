namespace JsDraw
{
    partial class LinePropertyPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinePropertyPanel));
            this.comboPenStyle = new System.Windows.Forms.ComboBox();
            this.buttonLineColor = new System.Windows.Forms.Button();
            this.labelLineColor = new JsControlLibrary.JscColorPreview();
            this.updWidth = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.updWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // comboPenStyle
            // 
            this.comboPenStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboPenStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPenStyle.FormattingEnabled = true;
            this.comboPenStyle.Location = new System.Drawing.Point(1, 3);
            this.comboPenStyle.Name = "comboPenStyle";
            this.comboPenStyle.Size = new System.Drawing.Size(60, 20);
            this.comboPenStyle.TabIndex = 0;
            this.comboPenStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.conboPenStyle_DrawItem);
            this.comboPenStyle.SelectedIndexChanged += new System.EventHandler(this.comboPenStyle_SelectedIndexChanged);
            // 
            // buttonLineColor
            // 
            this.buttonLineColor.Location = new System.Drawing.Point(131, 0);
            this.buttonLineColor.Name = "buttonLineColor";
            this.buttonLineColor.Size = new System.Drawing.Size(70, 25);
            this.buttonLineColor.TabIndex = 3;
            this.buttonLineColor.Text = "ライン色";
            this.buttonLineColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonLineColor.UseVisualStyleBackColor = true;
            this.buttonLineColor.Click += new System.EventHandler(this.buttonForeColor_Click);
            // 
            // labelLineColor
            // 
            this.labelLineColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("labelLineColor.BackgroundImage")));
            this.labelLineColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelLineColor.Location = new System.Drawing.Point(135, 4);
            this.labelLineColor.Name = "labelLineColor";
            this.labelLineColor.Size = new System.Drawing.Size(16, 17);
            this.labelLineColor.TabIndex = 2;
            this.labelLineColor.Click += new System.EventHandler(this.buttonForeColor_Click);
            // 
            // updWidth
            // 
            this.updWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.updWidth.DecimalPlaces = 2;
            this.updWidth.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.updWidth.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.updWidth.Location = new System.Drawing.Point(63, 3);
            this.updWidth.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.updWidth.Name = "updWidth";
            this.updWidth.Size = new System.Drawing.Size(67, 20);
            this.updWidth.TabIndex = 1;
            this.updWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.updWidth.Value = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.updWidth.ValueChanged += new System.EventHandler(this.updWidth_ValueChanged);
            // 
            // LinePropertyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.updWidth);
            this.Controls.Add(this.labelLineColor);
            this.Controls.Add(this.buttonLineColor);
            this.Controls.Add(this.comboPenStyle);
            this.Name = "LinePropertyPanel";
            this.Size = new System.Drawing.Size(211, 27);
            ((System.ComponentModel.ISupportInitialize)(this.updWidth)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboPenStyle;
        private System.Windows.Forms.Button buttonLineColor;
        private JsControlLibrary.JscColorPreview labelLineColor;
        private System.Windows.Forms.NumericUpDown updWidth;
    }
}
