namespace JsDraw
{
    partial class ImagePropertyPanel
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
            this.components = new System.ComponentModel.Container();
            this.buttonImage = new System.Windows.Forms.Button();
            this.comboLayout = new System.Windows.Forms.ComboBox();
            this.updPadding = new System.Windows.Forms.NumericUpDown();
            this.updDpi = new System.Windows.Forms.NumericUpDown();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.updPadding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updDpi)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonImage
            // 
            this.buttonImage.Location = new System.Drawing.Point(1, 0);
            this.buttonImage.Name = "buttonImage";
            this.buttonImage.Size = new System.Drawing.Size(62, 24);
            this.buttonImage.TabIndex = 0;
            this.buttonImage.Text = "イメージ";
            this.toolTip.SetToolTip(this.buttonImage, "イメージファイルを読み込みます");
            this.buttonImage.UseVisualStyleBackColor = true;
            this.buttonImage.Click += new System.EventHandler(this.buttonImage_Click);
            // 
            // comboLayout
            // 
            this.comboLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLayout.FormattingEnabled = true;
            this.comboLayout.Location = new System.Drawing.Point(65, 2);
            this.comboLayout.Name = "comboLayout";
            this.comboLayout.Size = new System.Drawing.Size(64, 20);
            this.comboLayout.TabIndex = 1;
            this.toolTip.SetToolTip(this.comboLayout, "レイアウト");
            this.comboLayout.SelectedIndexChanged += new System.EventHandler(this.comboLayout_SelectedIndexChanged);
            // 
            // updPadding
            // 
            this.updPadding.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.updPadding.DecimalPlaces = 2;
            this.updPadding.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.updPadding.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.updPadding.Location = new System.Drawing.Point(131, 2);
            this.updPadding.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.updPadding.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147352576});
            this.updPadding.Name = "updPadding";
            this.updPadding.Size = new System.Drawing.Size(60, 20);
            this.updPadding.TabIndex = 2;
            this.updPadding.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.updPadding, "パディング");
            this.updPadding.ValueChanged += new System.EventHandler(this.updPadding_ValueChanged);
            // 
            // updDpi
            // 
            this.updDpi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.updDpi.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.updDpi.Location = new System.Drawing.Point(193, 2);
            this.updDpi.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.updDpi.Name = "updDpi";
            this.updDpi.Size = new System.Drawing.Size(52, 20);
            this.updDpi.TabIndex = 3;
            this.updDpi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.updDpi, "DPI");
            this.updDpi.ValueChanged += new System.EventHandler(this.updDpi_ValueChanged);
            // 
            // ImagePropertyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.updDpi);
            this.Controls.Add(this.updPadding);
            this.Controls.Add(this.comboLayout);
            this.Controls.Add(this.buttonImage);
            this.Name = "ImagePropertyPanel";
            this.Size = new System.Drawing.Size(248, 24);
            ((System.ComponentModel.ISupportInitialize)(this.updPadding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updDpi)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonImage;
        private System.Windows.Forms.ComboBox comboLayout;
        private System.Windows.Forms.NumericUpDown updPadding;
        private System.Windows.Forms.NumericUpDown updDpi;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
