namespace JsDraw
{
    partial class TextPropertyPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextPropertyPanel));
            this.comboFontName = new System.Windows.Forms.ComboBox();
            this.updFontSize = new System.Windows.Forms.NumericUpDown();
            this.buttonAddText = new System.Windows.Forms.Button();
            this.radioLeft = new System.Windows.Forms.RadioButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.radioCenter = new System.Windows.Forms.RadioButton();
            this.radioRight = new System.Windows.Forms.RadioButton();
            this.checkBold = new System.Windows.Forms.CheckBox();
            this.checkItalic = new System.Windows.Forms.CheckBox();
            this.checkUnderLine = new System.Windows.Forms.CheckBox();
            this.propertyFill = new JsDraw.FillPropertyPanel();
            this.propertyLine = new JsDraw.LinePropertyPanel();
            ((System.ComponentModel.ISupportInitialize)(this.updFontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // comboFontName
            // 
            this.comboFontName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFontName.FormattingEnabled = true;
            this.comboFontName.Location = new System.Drawing.Point(75, 3);
            this.comboFontName.Name = "comboFontName";
            this.comboFontName.Size = new System.Drawing.Size(156, 20);
            this.comboFontName.TabIndex = 1;
            this.comboFontName.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboFontName_DrawItem);
            this.comboFontName.SelectedIndexChanged += new System.EventHandler(this.comboFontName_SelectedIndexChanged);
            // 
            // updFontSize
            // 
            this.updFontSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.updFontSize.DecimalPlaces = 1;
            this.updFontSize.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.updFontSize.Location = new System.Drawing.Point(233, 3);
            this.updFontSize.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.updFontSize.Name = "updFontSize";
            this.updFontSize.Size = new System.Drawing.Size(61, 20);
            this.updFontSize.TabIndex = 2;
            this.updFontSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.updFontSize.Value = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.updFontSize.ValueChanged += new System.EventHandler(this.updFontSize_ValueChanged);
            // 
            // buttonAddText
            // 
            this.buttonAddText.Location = new System.Drawing.Point(0, 0);
            this.buttonAddText.Name = "buttonAddText";
            this.buttonAddText.Size = new System.Drawing.Size(74, 25);
            this.buttonAddText.TabIndex = 0;
            this.buttonAddText.Text = "テキスト編集";
            this.buttonAddText.UseVisualStyleBackColor = true;
            this.buttonAddText.Click += new System.EventHandler(this.buttonAddText_Click);
            // 
            // radioLeft
            // 
            this.radioLeft.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioLeft.Checked = true;
            // ボタン表示のチェックは Mono では ImageKey で描画できないため、imageList1 の番号で指定する
            this.radioLeft.ImageIndex = 0;
            this.radioLeft.ImageList = this.imageList1;
            this.radioLeft.Location = new System.Drawing.Point(296, 0);
            this.radioLeft.Name = "radioLeft";
            this.radioLeft.Size = new System.Drawing.Size(24, 25);
            this.radioLeft.TabIndex = 3;
            this.radioLeft.TabStop = true;
            this.radioLeft.UseVisualStyleBackColor = true;
            this.radioLeft.CheckedChanged += new System.EventHandler(this.radioLeft_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip(((System.Drawing.Image)(resources.GetObject("imageList1.ImageStrip"))));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "TextLeft.png");
            this.imageList1.Images.SetKeyName(1, "TextCenter.png");
            this.imageList1.Images.SetKeyName(2, "TextRight.png");
            this.imageList1.Images.SetKeyName(3, "Bold.png");
            this.imageList1.Images.SetKeyName(4, "Italic.png");
            this.imageList1.Images.SetKeyName(5, "UnderLine.png");
            this.imageList1.Images.SetKeyName(6, "Strikeout.png");
            // 
            // radioCenter
            // 
            this.radioCenter.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioCenter.ImageIndex = 1;
            this.radioCenter.ImageList = this.imageList1;
            this.radioCenter.Location = new System.Drawing.Point(319, 0);
            this.radioCenter.Name = "radioCenter";
            this.radioCenter.Size = new System.Drawing.Size(24, 25);
            this.radioCenter.TabIndex = 4;
            this.radioCenter.UseVisualStyleBackColor = true;
            this.radioCenter.CheckedChanged += new System.EventHandler(this.radioCenter_CheckedChanged);
            // 
            // radioRight
            // 
            this.radioRight.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioRight.ImageIndex = 2;
            this.radioRight.ImageList = this.imageList1;
            this.radioRight.Location = new System.Drawing.Point(342, 0);
            this.radioRight.Name = "radioRight";
            this.radioRight.Size = new System.Drawing.Size(24, 25);
            this.radioRight.TabIndex = 5;
            this.radioRight.UseVisualStyleBackColor = true;
            this.radioRight.CheckedChanged += new System.EventHandler(this.radioRight_CheckedChanged);
            // 
            // checkBold
            // 
            this.checkBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBold.ImageIndex = 3;
            this.checkBold.ImageList = this.imageList1;
            this.checkBold.Location = new System.Drawing.Point(367, 0);
            this.checkBold.Name = "checkBold";
            this.checkBold.Size = new System.Drawing.Size(24, 25);
            this.checkBold.TabIndex = 6;
            this.checkBold.UseVisualStyleBackColor = true;
            this.checkBold.CheckedChanged += new System.EventHandler(this.checkFontOption_CheckedChanged);
            // 
            // checkItalic
            // 
            this.checkItalic.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkItalic.ImageIndex = 4;
            this.checkItalic.ImageList = this.imageList1;
            this.checkItalic.Location = new System.Drawing.Point(390, 0);
            this.checkItalic.Name = "checkItalic";
            this.checkItalic.Size = new System.Drawing.Size(24, 25);
            this.checkItalic.TabIndex = 7;
            this.checkItalic.UseVisualStyleBackColor = true;
            this.checkItalic.CheckedChanged += new System.EventHandler(this.checkFontOption_CheckedChanged);
            // 
            // checkUnderLine
            // 
            this.checkUnderLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkUnderLine.ImageIndex = 5;
            this.checkUnderLine.ImageList = this.imageList1;
            this.checkUnderLine.Location = new System.Drawing.Point(413, 0);
            this.checkUnderLine.Name = "checkUnderLine";
            this.checkUnderLine.Size = new System.Drawing.Size(24, 25);
            this.checkUnderLine.TabIndex = 8;
            this.checkUnderLine.UseVisualStyleBackColor = true;
            this.checkUnderLine.CheckedChanged += new System.EventHandler(this.checkFontOption_CheckedChanged);
            // 
            // propertyFill
            // 
            this.propertyFill.Location = new System.Drawing.Point(639, 0);
            this.propertyFill.Name = "propertyFill";
            this.propertyFill.SelectedItems = null;
            this.propertyFill.Size = new System.Drawing.Size(230, 24);
            this.propertyFill.TabIndex = 10;
            this.propertyFill.BeginPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_BeginPropertyValueChange);
            this.propertyFill.EndPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_EndPropertyValueChange);
            // 
            // propertyLine
            // 
            this.propertyLine.Location = new System.Drawing.Point(438, 0);
            this.propertyLine.Name = "propertyLine";
            this.propertyLine.SelectedItems = null;
            this.propertyLine.Size = new System.Drawing.Size(200, 24);
            this.propertyLine.TabIndex = 9;
            this.propertyLine.BeginPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_BeginPropertyValueChange);
            this.propertyLine.EndPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_EndPropertyValueChange);
            // 
            // TextPropertyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkUnderLine);
            this.Controls.Add(this.checkItalic);
            this.Controls.Add(this.checkBold);
            this.Controls.Add(this.radioRight);
            this.Controls.Add(this.radioCenter);
            this.Controls.Add(this.radioLeft);
            this.Controls.Add(this.buttonAddText);
            this.Controls.Add(this.propertyFill);
            this.Controls.Add(this.propertyLine);
            this.Controls.Add(this.updFontSize);
            this.Controls.Add(this.comboFontName);
            this.Name = "TextPropertyPanel";
            this.Size = new System.Drawing.Size(896, 94);
            ((System.ComponentModel.ISupportInitialize)(this.updFontSize)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboFontName;
        private System.Windows.Forms.NumericUpDown updFontSize;
        private LinePropertyPanel propertyLine;
        private FillPropertyPanel propertyFill;
        private System.Windows.Forms.Button buttonAddText;
        private System.Windows.Forms.RadioButton radioLeft;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.RadioButton radioCenter;
        private System.Windows.Forms.RadioButton radioRight;
        private System.Windows.Forms.CheckBox checkBold;
        private System.Windows.Forms.CheckBox checkItalic;
        private System.Windows.Forms.CheckBox checkUnderLine;
    }
}
