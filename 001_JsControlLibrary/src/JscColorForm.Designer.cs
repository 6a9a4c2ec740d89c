using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace JsControlLibrary
{
    // 使いたい色のボタン群で作ったフォームクラス.
    public class JscColorForm : Form
    {
        // required components
        private System.ComponentModel.IContainer components;

        // forms
        internal System.Windows.Forms.Label lblElse;
        internal System.Windows.Forms.Button btnElse;
        internal System.Windows.Forms.Button btnColor68;
        internal System.Windows.Forms.Button btnColor58;
        internal System.Windows.Forms.Button btnColor48;
        internal System.Windows.Forms.Button btnColor38;
        internal System.Windows.Forms.Button btnColor28;
        internal System.Windows.Forms.Button btnColor18;
        internal System.Windows.Forms.Button btnColor67;
        internal System.Windows.Forms.Button btnColor66;
        internal System.Windows.Forms.Button btnColor65;
        internal System.Windows.Forms.Button btnColor64;
        internal System.Windows.Forms.Button btnColor63;
        internal System.Windows.Forms.Button btnColor62;
        internal System.Windows.Forms.Button btnColor61;
        internal System.Windows.Forms.Button btnColor57;
        internal System.Windows.Forms.Button btnColor56;
        internal System.Windows.Forms.Button btnColor55;
        internal System.Windows.Forms.Button btnColor54;
        internal System.Windows.Forms.Button btnColor53;
        internal System.Windows.Forms.Button btnColor52;
        internal System.Windows.Forms.Button btnColor51;
        internal System.Windows.Forms.Button btnColor47;
        internal System.Windows.Forms.Button btnColor46;
        internal System.Windows.Forms.Button btnColor45;
        internal System.Windows.Forms.Button btnColor44;
        internal System.Windows.Forms.Button btnColor43;
        internal System.Windows.Forms.Button btnColor42;
        internal System.Windows.Forms.Button btnColor33;
        internal System.Windows.Forms.Button btnColor32;
        internal System.Windows.Forms.Button btnColor31;
        internal System.Windows.Forms.Button btnColor27;
        internal System.Windows.Forms.Button btnColor26;
        internal System.Windows.Forms.Button btnColor37;
        internal System.Windows.Forms.Button btnColor36;
        internal System.Windows.Forms.Timer timerClose;
        internal System.Windows.Forms.Button btnColor41;
        internal System.Windows.Forms.Button btnColor35;
        internal System.Windows.Forms.Button btnColor34;
        internal System.Windows.Forms.Button btnColor25;
        internal System.Windows.Forms.Button btnColor24;
        internal System.Windows.Forms.Button btnColor23;
        internal System.Windows.Forms.Button btnColor22;
        internal System.Windows.Forms.Button btnColor21;
        internal System.Windows.Forms.Button btnColor17;
        internal System.Windows.Forms.Button btnColor16;
        internal System.Windows.Forms.Button btnColor15;
        internal System.Windows.Forms.Button btnColor14;
        internal System.Windows.Forms.Button btnColor13;
        internal System.Windows.Forms.Button btnColor12;
        internal System.Windows.Forms.Button btnColor11;
        private System.Windows.Forms.TrackBar trackAlpha;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelAlpha;
        private System.Windows.Forms.NumericUpDown updAlPha;
        private JscColorPreview colorPreview;
        private bool _isChanged = false;

        // リソースの解放.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // フォームの初期化.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JscColorForm));
            this.lblElse = new System.Windows.Forms.Label();
            this.btnElse = new System.Windows.Forms.Button();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.trackAlpha = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.labelAlpha = new System.Windows.Forms.Label();
            this.updAlPha = new System.Windows.Forms.NumericUpDown();
            this.btnColor68 = new System.Windows.Forms.Button();
            this.btnColor58 = new System.Windows.Forms.Button();
            this.btnColor48 = new System.Windows.Forms.Button();
            this.btnColor38 = new System.Windows.Forms.Button();
            this.btnColor28 = new System.Windows.Forms.Button();
            this.btnColor18 = new System.Windows.Forms.Button();
            this.btnColor67 = new System.Windows.Forms.Button();
            this.btnColor66 = new System.Windows.Forms.Button();
            this.btnColor65 = new System.Windows.Forms.Button();
            this.btnColor64 = new System.Windows.Forms.Button();
            this.btnColor63 = new System.Windows.Forms.Button();
            this.btnColor62 = new System.Windows.Forms.Button();
            this.btnColor61 = new System.Windows.Forms.Button();
            this.btnColor57 = new System.Windows.Forms.Button();
            this.btnColor56 = new System.Windows.Forms.Button();
            this.btnColor55 = new System.Windows.Forms.Button();
            this.btnColor54 = new System.Windows.Forms.Button();
            this.btnColor53 = new System.Windows.Forms.Button();
            this.btnColor52 = new System.Windows.Forms.Button();
            this.btnColor51 = new System.Windows.Forms.Button();
            this.btnColor47 = new System.Windows.Forms.Button();
            this.btnColor46 = new System.Windows.Forms.Button();
            this.btnColor45 = new System.Windows.Forms.Button();
            this.btnColor44 = new System.Windows.Forms.Button();
            this.btnColor43 = new System.Windows.Forms.Button();
            this.btnColor42 = new System.Windows.Forms.Button();
            this.btnColor33 = new System.Windows.Forms.Button();
            this.btnColor32 = new System.Windows.Forms.Button();
            this.btnColor31 = new System.Windows.Forms.Button();
            this.btnColor27 = new System.Windows.Forms.Button();
            this.btnColor26 = new System.Windows.Forms.Button();
            this.btnColor37 = new System.Windows.Forms.Button();
            this.btnColor36 = new System.Windows.Forms.Button();
            this.btnColor41 = new System.Windows.Forms.Button();
            this.btnColor35 = new System.Windows.Forms.Button();
            this.btnColor34 = new System.Windows.Forms.Button();
            this.btnColor25 = new System.Windows.Forms.Button();
            this.btnColor24 = new System.Windows.Forms.Button();
            this.btnColor23 = new System.Windows.Forms.Button();
            this.btnColor22 = new System.Windows.Forms.Button();
            this.btnColor21 = new System.Windows.Forms.Button();
            this.btnColor17 = new System.Windows.Forms.Button();
            this.btnColor16 = new System.Windows.Forms.Button();
            this.btnColor15 = new System.Windows.Forms.Button();
            this.btnColor14 = new System.Windows.Forms.Button();
            this.btnColor13 = new System.Windows.Forms.Button();
            this.btnColor12 = new System.Windows.Forms.Button();
            this.btnColor11 = new System.Windows.Forms.Button();
            this.colorPreview = new JsControlLibrary.JscColorPreview();
            ((System.ComponentModel.ISupportInitialize)(this.trackAlpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updAlPha)).BeginInit();
            this.SuspendLayout();
            // 
            // lblElse
            // 
            this.lblElse.Location = new System.Drawing.Point(5, 5);
            this.lblElse.Name = "lblElse";
            this.lblElse.Size = new System.Drawing.Size(9, 9);
            this.lblElse.TabIndex = 209;
            // 
            // btnElse
            // 
            this.btnElse.BackColor = System.Drawing.Color.White;
            this.btnElse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnElse.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnElse.Location = new System.Drawing.Point(0, 0);
            this.btnElse.Name = "btnElse";
            this.btnElse.Size = new System.Drawing.Size(145, 19);
            this.btnElse.TabIndex = 160;
            this.btnElse.Text = "その他";
            this.btnElse.UseVisualStyleBackColor = false;
            this.btnElse.Click += new System.EventHandler(this.btnElse_Click);
            // 
            // timerClose
            // 
            this.timerClose.Interval = 500;
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // trackAlpha
            // 
            this.trackAlpha.AutoSize = false;
            this.trackAlpha.Location = new System.Drawing.Point(3, 150);
            this.trackAlpha.Margin = new System.Windows.Forms.Padding(0);
            this.trackAlpha.Maximum = 255;
            this.trackAlpha.Name = "trackAlpha";
            this.trackAlpha.Size = new System.Drawing.Size(139, 27);
            this.trackAlpha.TabIndex = 210;
            this.trackAlpha.TickFrequency = 16;
            this.trackAlpha.ValueChanged += new System.EventHandler(this.trackAlpha_ValueChanged);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(0, 126);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 54);
            this.label1.TabIndex = 211;
            // 
            // labelAlpha
            // 
            this.labelAlpha.AutoSize = true;
            this.labelAlpha.Location = new System.Drawing.Point(5, 132);
            this.labelAlpha.Name = "labelAlpha";
            this.labelAlpha.Size = new System.Drawing.Size(53, 12);
            this.labelAlpha.TabIndex = 212;
            this.labelAlpha.Text = "不透明度";
            // 
            // updAlPha
            // 
            this.updAlPha.Location = new System.Drawing.Point(59, 129);
            this.updAlPha.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.updAlPha.Name = "updAlPha";
            this.updAlPha.Size = new System.Drawing.Size(43, 19);
            this.updAlPha.TabIndex = 213;
            this.updAlPha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.updAlPha.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.updAlPha.ValueChanged += new System.EventHandler(this.updAlPha_ValueChanged);
            // 
            // btnColor68
            // 
            this.btnColor68.BackColor = System.Drawing.Color.White;
            this.btnColor68.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor68.BackgroundImage")));
            this.btnColor68.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor68.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor68.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor68.Location = new System.Drawing.Point(126, 108);
            this.btnColor68.Name = "btnColor68";
            this.btnColor68.Size = new System.Drawing.Size(19, 19);
            this.btnColor68.TabIndex = 208;
            this.btnColor68.Tag = "255255255";
            this.btnColor68.UseVisualStyleBackColor = false;
            this.btnColor68.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor58
            // 
            this.btnColor58.BackColor = System.Drawing.Color.White;
            this.btnColor58.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor58.BackgroundImage")));
            this.btnColor58.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor58.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor58.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor58.Location = new System.Drawing.Point(126, 90);
            this.btnColor58.Name = "btnColor58";
            this.btnColor58.Size = new System.Drawing.Size(19, 19);
            this.btnColor58.TabIndex = 200;
            this.btnColor58.Tag = "192192192";
            this.btnColor58.UseVisualStyleBackColor = false;
            this.btnColor58.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor48
            // 
            this.btnColor48.BackColor = System.Drawing.Color.White;
            this.btnColor48.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor48.BackgroundImage")));
            this.btnColor48.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor48.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor48.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor48.Location = new System.Drawing.Point(126, 72);
            this.btnColor48.Name = "btnColor48";
            this.btnColor48.Size = new System.Drawing.Size(19, 19);
            this.btnColor48.TabIndex = 192;
            this.btnColor48.Tag = "128128128";
            this.btnColor48.UseVisualStyleBackColor = false;
            this.btnColor48.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor38
            // 
            this.btnColor38.BackColor = System.Drawing.Color.White;
            this.btnColor38.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor38.BackgroundImage")));
            this.btnColor38.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor38.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor38.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor38.Location = new System.Drawing.Point(126, 54);
            this.btnColor38.Name = "btnColor38";
            this.btnColor38.Size = new System.Drawing.Size(19, 19);
            this.btnColor38.TabIndex = 184;
            this.btnColor38.Tag = "063063063";
            this.btnColor38.UseVisualStyleBackColor = false;
            this.btnColor38.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor28
            // 
            this.btnColor28.BackColor = System.Drawing.Color.White;
            this.btnColor28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor28.BackgroundImage")));
            this.btnColor28.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor28.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor28.Location = new System.Drawing.Point(126, 36);
            this.btnColor28.Name = "btnColor28";
            this.btnColor28.Size = new System.Drawing.Size(19, 19);
            this.btnColor28.TabIndex = 176;
            this.btnColor28.Tag = "031031031";
            this.btnColor28.UseVisualStyleBackColor = false;
            this.btnColor28.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor18
            // 
            this.btnColor18.BackColor = System.Drawing.Color.White;
            this.btnColor18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor18.BackgroundImage")));
            this.btnColor18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor18.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor18.Location = new System.Drawing.Point(126, 18);
            this.btnColor18.Name = "btnColor18";
            this.btnColor18.Size = new System.Drawing.Size(19, 19);
            this.btnColor18.TabIndex = 168;
            this.btnColor18.Tag = "000000000";
            this.btnColor18.UseVisualStyleBackColor = false;
            this.btnColor18.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor67
            // 
            this.btnColor67.BackColor = System.Drawing.Color.White;
            this.btnColor67.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor67.BackgroundImage")));
            this.btnColor67.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor67.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor67.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor67.Location = new System.Drawing.Point(108, 108);
            this.btnColor67.Name = "btnColor67";
            this.btnColor67.Size = new System.Drawing.Size(19, 19);
            this.btnColor67.TabIndex = 207;
            this.btnColor67.Tag = "255192255";
            this.btnColor67.UseVisualStyleBackColor = false;
            this.btnColor67.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor66
            // 
            this.btnColor66.BackColor = System.Drawing.Color.White;
            this.btnColor66.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor66.BackgroundImage")));
            this.btnColor66.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor66.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor66.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor66.Location = new System.Drawing.Point(90, 108);
            this.btnColor66.Name = "btnColor66";
            this.btnColor66.Size = new System.Drawing.Size(19, 19);
            this.btnColor66.TabIndex = 206;
            this.btnColor66.Tag = "255128255";
            this.btnColor66.UseVisualStyleBackColor = false;
            this.btnColor66.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor65
            // 
            this.btnColor65.BackColor = System.Drawing.Color.White;
            this.btnColor65.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor65.BackgroundImage")));
            this.btnColor65.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor65.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor65.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor65.Location = new System.Drawing.Point(72, 108);
            this.btnColor65.Name = "btnColor65";
            this.btnColor65.Size = new System.Drawing.Size(19, 19);
            this.btnColor65.TabIndex = 205;
            this.btnColor65.Tag = "255063255";
            this.btnColor65.UseVisualStyleBackColor = false;
            this.btnColor65.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor64
            // 
            this.btnColor64.BackColor = System.Drawing.Color.White;
            this.btnColor64.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor64.BackgroundImage")));
            this.btnColor64.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor64.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor64.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor64.Location = new System.Drawing.Point(54, 108);
            this.btnColor64.Name = "btnColor64";
            this.btnColor64.Size = new System.Drawing.Size(19, 19);
            this.btnColor64.TabIndex = 204;
            this.btnColor64.Tag = "255000255";
            this.btnColor64.UseVisualStyleBackColor = false;
            this.btnColor64.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor63
            // 
            this.btnColor63.BackColor = System.Drawing.Color.White;
            this.btnColor63.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor63.BackgroundImage")));
            this.btnColor63.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor63.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor63.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor63.Location = new System.Drawing.Point(36, 108);
            this.btnColor63.Name = "btnColor63";
            this.btnColor63.Size = new System.Drawing.Size(19, 19);
            this.btnColor63.TabIndex = 203;
            this.btnColor63.Tag = "192000192";
            this.btnColor63.UseVisualStyleBackColor = false;
            this.btnColor63.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor62
            // 
            this.btnColor62.BackColor = System.Drawing.Color.White;
            this.btnColor62.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor62.BackgroundImage")));
            this.btnColor62.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor62.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor62.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor62.Location = new System.Drawing.Point(18, 108);
            this.btnColor62.Name = "btnColor62";
            this.btnColor62.Size = new System.Drawing.Size(19, 19);
            this.btnColor62.TabIndex = 202;
            this.btnColor62.Tag = "128000128";
            this.btnColor62.UseVisualStyleBackColor = false;
            this.btnColor62.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor61
            // 
            this.btnColor61.BackColor = System.Drawing.Color.White;
            this.btnColor61.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor61.BackgroundImage")));
            this.btnColor61.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor61.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor61.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor61.Location = new System.Drawing.Point(0, 108);
            this.btnColor61.Name = "btnColor61";
            this.btnColor61.Size = new System.Drawing.Size(19, 19);
            this.btnColor61.TabIndex = 201;
            this.btnColor61.Tag = "063000063";
            this.btnColor61.UseVisualStyleBackColor = false;
            this.btnColor61.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor57
            // 
            this.btnColor57.BackColor = System.Drawing.Color.White;
            this.btnColor57.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor57.BackgroundImage")));
            this.btnColor57.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor57.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor57.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor57.Location = new System.Drawing.Point(108, 90);
            this.btnColor57.Name = "btnColor57";
            this.btnColor57.Size = new System.Drawing.Size(19, 19);
            this.btnColor57.TabIndex = 199;
            this.btnColor57.Tag = "192192255";
            this.btnColor57.UseVisualStyleBackColor = false;
            this.btnColor57.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor56
            // 
            this.btnColor56.BackColor = System.Drawing.Color.White;
            this.btnColor56.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor56.BackgroundImage")));
            this.btnColor56.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor56.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor56.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor56.Location = new System.Drawing.Point(90, 90);
            this.btnColor56.Name = "btnColor56";
            this.btnColor56.Size = new System.Drawing.Size(19, 19);
            this.btnColor56.TabIndex = 198;
            this.btnColor56.Tag = "128128255";
            this.btnColor56.UseVisualStyleBackColor = false;
            this.btnColor56.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor55
            // 
            this.btnColor55.BackColor = System.Drawing.Color.White;
            this.btnColor55.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor55.BackgroundImage")));
            this.btnColor55.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor55.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor55.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor55.Location = new System.Drawing.Point(72, 90);
            this.btnColor55.Name = "btnColor55";
            this.btnColor55.Size = new System.Drawing.Size(19, 19);
            this.btnColor55.TabIndex = 197;
            this.btnColor55.Tag = "063063255";
            this.btnColor55.UseVisualStyleBackColor = false;
            this.btnColor55.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor54
            // 
            this.btnColor54.BackColor = System.Drawing.Color.White;
            this.btnColor54.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor54.BackgroundImage")));
            this.btnColor54.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor54.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor54.Location = new System.Drawing.Point(54, 90);
            this.btnColor54.Name = "btnColor54";
            this.btnColor54.Size = new System.Drawing.Size(19, 19);
            this.btnColor54.TabIndex = 196;
            this.btnColor54.Tag = "000000255";
            this.btnColor54.UseVisualStyleBackColor = false;
            this.btnColor54.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor53
            // 
            this.btnColor53.BackColor = System.Drawing.Color.White;
            this.btnColor53.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor53.BackgroundImage")));
            this.btnColor53.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor53.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor53.Location = new System.Drawing.Point(36, 90);
            this.btnColor53.Name = "btnColor53";
            this.btnColor53.Size = new System.Drawing.Size(19, 19);
            this.btnColor53.TabIndex = 195;
            this.btnColor53.Tag = "000000192";
            this.btnColor53.UseVisualStyleBackColor = false;
            this.btnColor53.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor52
            // 
            this.btnColor52.BackColor = System.Drawing.Color.White;
            this.btnColor52.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor52.BackgroundImage")));
            this.btnColor52.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor52.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor52.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor52.Location = new System.Drawing.Point(18, 90);
            this.btnColor52.Name = "btnColor52";
            this.btnColor52.Size = new System.Drawing.Size(19, 19);
            this.btnColor52.TabIndex = 194;
            this.btnColor52.Tag = "000000128";
            this.btnColor52.UseVisualStyleBackColor = false;
            this.btnColor52.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor51
            // 
            this.btnColor51.BackColor = System.Drawing.Color.White;
            this.btnColor51.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor51.BackgroundImage")));
            this.btnColor51.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor51.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor51.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor51.Location = new System.Drawing.Point(0, 90);
            this.btnColor51.Name = "btnColor51";
            this.btnColor51.Size = new System.Drawing.Size(19, 19);
            this.btnColor51.TabIndex = 193;
            this.btnColor51.Tag = "000000063";
            this.btnColor51.UseVisualStyleBackColor = false;
            this.btnColor51.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor47
            // 
            this.btnColor47.BackColor = System.Drawing.Color.White;
            this.btnColor47.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor47.BackgroundImage")));
            this.btnColor47.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor47.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor47.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor47.Location = new System.Drawing.Point(108, 72);
            this.btnColor47.Name = "btnColor47";
            this.btnColor47.Size = new System.Drawing.Size(19, 19);
            this.btnColor47.TabIndex = 191;
            this.btnColor47.Tag = "192255255";
            this.btnColor47.UseVisualStyleBackColor = false;
            this.btnColor47.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor46
            // 
            this.btnColor46.BackColor = System.Drawing.Color.White;
            this.btnColor46.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor46.BackgroundImage")));
            this.btnColor46.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor46.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor46.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor46.Location = new System.Drawing.Point(90, 72);
            this.btnColor46.Name = "btnColor46";
            this.btnColor46.Size = new System.Drawing.Size(19, 19);
            this.btnColor46.TabIndex = 190;
            this.btnColor46.Tag = "128255255";
            this.btnColor46.UseVisualStyleBackColor = false;
            this.btnColor46.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor45
            // 
            this.btnColor45.BackColor = System.Drawing.Color.White;
            this.btnColor45.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor45.BackgroundImage")));
            this.btnColor45.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor45.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor45.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor45.Location = new System.Drawing.Point(72, 72);
            this.btnColor45.Name = "btnColor45";
            this.btnColor45.Size = new System.Drawing.Size(19, 19);
            this.btnColor45.TabIndex = 189;
            this.btnColor45.Tag = "063255255";
            this.btnColor45.UseVisualStyleBackColor = false;
            this.btnColor45.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor44
            // 
            this.btnColor44.BackColor = System.Drawing.Color.White;
            this.btnColor44.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor44.BackgroundImage")));
            this.btnColor44.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor44.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor44.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor44.Location = new System.Drawing.Point(54, 72);
            this.btnColor44.Name = "btnColor44";
            this.btnColor44.Size = new System.Drawing.Size(19, 19);
            this.btnColor44.TabIndex = 188;
            this.btnColor44.Tag = "000255255";
            this.btnColor44.UseVisualStyleBackColor = false;
            this.btnColor44.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor43
            // 
            this.btnColor43.BackColor = System.Drawing.Color.White;
            this.btnColor43.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor43.BackgroundImage")));
            this.btnColor43.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor43.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor43.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor43.Location = new System.Drawing.Point(36, 72);
            this.btnColor43.Name = "btnColor43";
            this.btnColor43.Size = new System.Drawing.Size(19, 19);
            this.btnColor43.TabIndex = 187;
            this.btnColor43.Tag = "000192192";
            this.btnColor43.UseVisualStyleBackColor = false;
            this.btnColor43.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor42
            // 
            this.btnColor42.BackColor = System.Drawing.Color.White;
            this.btnColor42.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor42.BackgroundImage")));
            this.btnColor42.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor42.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor42.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor42.Location = new System.Drawing.Point(18, 72);
            this.btnColor42.Name = "btnColor42";
            this.btnColor42.Size = new System.Drawing.Size(19, 19);
            this.btnColor42.TabIndex = 186;
            this.btnColor42.Tag = "000128128";
            this.btnColor42.UseVisualStyleBackColor = false;
            this.btnColor42.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor33
            // 
            this.btnColor33.BackColor = System.Drawing.Color.White;
            this.btnColor33.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor33.BackgroundImage")));
            this.btnColor33.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor33.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor33.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor33.Location = new System.Drawing.Point(36, 54);
            this.btnColor33.Name = "btnColor33";
            this.btnColor33.Size = new System.Drawing.Size(19, 19);
            this.btnColor33.TabIndex = 179;
            this.btnColor33.Tag = "000192000";
            this.btnColor33.UseVisualStyleBackColor = false;
            this.btnColor33.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor32
            // 
            this.btnColor32.BackColor = System.Drawing.Color.White;
            this.btnColor32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor32.BackgroundImage")));
            this.btnColor32.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor32.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor32.Location = new System.Drawing.Point(18, 54);
            this.btnColor32.Name = "btnColor32";
            this.btnColor32.Size = new System.Drawing.Size(19, 19);
            this.btnColor32.TabIndex = 178;
            this.btnColor32.Tag = "000128000";
            this.btnColor32.UseVisualStyleBackColor = false;
            this.btnColor32.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor31
            // 
            this.btnColor31.BackColor = System.Drawing.Color.White;
            this.btnColor31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor31.BackgroundImage")));
            this.btnColor31.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor31.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor31.Location = new System.Drawing.Point(0, 54);
            this.btnColor31.Name = "btnColor31";
            this.btnColor31.Size = new System.Drawing.Size(19, 19);
            this.btnColor31.TabIndex = 177;
            this.btnColor31.Tag = "000063000";
            this.btnColor31.UseVisualStyleBackColor = false;
            this.btnColor31.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor27
            // 
            this.btnColor27.BackColor = System.Drawing.Color.White;
            this.btnColor27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor27.BackgroundImage")));
            this.btnColor27.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor27.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor27.Location = new System.Drawing.Point(108, 36);
            this.btnColor27.Name = "btnColor27";
            this.btnColor27.Size = new System.Drawing.Size(19, 19);
            this.btnColor27.TabIndex = 175;
            this.btnColor27.Tag = "255255192";
            this.btnColor27.UseVisualStyleBackColor = false;
            this.btnColor27.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor26
            // 
            this.btnColor26.BackColor = System.Drawing.Color.White;
            this.btnColor26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor26.BackgroundImage")));
            this.btnColor26.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor26.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor26.Location = new System.Drawing.Point(90, 36);
            this.btnColor26.Name = "btnColor26";
            this.btnColor26.Size = new System.Drawing.Size(19, 19);
            this.btnColor26.TabIndex = 174;
            this.btnColor26.Tag = "255255128";
            this.btnColor26.UseVisualStyleBackColor = false;
            this.btnColor26.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor37
            // 
            this.btnColor37.BackColor = System.Drawing.Color.White;
            this.btnColor37.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor37.BackgroundImage")));
            this.btnColor37.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor37.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor37.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor37.Location = new System.Drawing.Point(108, 54);
            this.btnColor37.Name = "btnColor37";
            this.btnColor37.Size = new System.Drawing.Size(19, 19);
            this.btnColor37.TabIndex = 183;
            this.btnColor37.Tag = "192255192";
            this.btnColor37.UseVisualStyleBackColor = false;
            this.btnColor37.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor36
            // 
            this.btnColor36.BackColor = System.Drawing.Color.White;
            this.btnColor36.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor36.BackgroundImage")));
            this.btnColor36.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor36.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor36.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor36.Location = new System.Drawing.Point(90, 54);
            this.btnColor36.Name = "btnColor36";
            this.btnColor36.Size = new System.Drawing.Size(19, 19);
            this.btnColor36.TabIndex = 182;
            this.btnColor36.Tag = "128255128";
            this.btnColor36.UseVisualStyleBackColor = false;
            this.btnColor36.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor41
            // 
            this.btnColor41.BackColor = System.Drawing.Color.White;
            this.btnColor41.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor41.BackgroundImage")));
            this.btnColor41.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor41.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor41.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor41.Location = new System.Drawing.Point(0, 72);
            this.btnColor41.Name = "btnColor41";
            this.btnColor41.Size = new System.Drawing.Size(19, 19);
            this.btnColor41.TabIndex = 185;
            this.btnColor41.Tag = "000063063";
            this.btnColor41.UseVisualStyleBackColor = false;
            this.btnColor41.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor35
            // 
            this.btnColor35.BackColor = System.Drawing.Color.White;
            this.btnColor35.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor35.BackgroundImage")));
            this.btnColor35.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor35.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor35.Location = new System.Drawing.Point(72, 54);
            this.btnColor35.Name = "btnColor35";
            this.btnColor35.Size = new System.Drawing.Size(19, 19);
            this.btnColor35.TabIndex = 181;
            this.btnColor35.Tag = "063255063";
            this.btnColor35.UseVisualStyleBackColor = false;
            this.btnColor35.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor34
            // 
            this.btnColor34.BackColor = System.Drawing.Color.White;
            this.btnColor34.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor34.BackgroundImage")));
            this.btnColor34.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor34.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor34.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor34.Location = new System.Drawing.Point(54, 54);
            this.btnColor34.Name = "btnColor34";
            this.btnColor34.Size = new System.Drawing.Size(19, 19);
            this.btnColor34.TabIndex = 180;
            this.btnColor34.Tag = "000255000";
            this.btnColor34.UseVisualStyleBackColor = false;
            this.btnColor34.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor25
            // 
            this.btnColor25.BackColor = System.Drawing.Color.White;
            this.btnColor25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor25.BackgroundImage")));
            this.btnColor25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor25.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor25.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor25.Location = new System.Drawing.Point(72, 36);
            this.btnColor25.Name = "btnColor25";
            this.btnColor25.Size = new System.Drawing.Size(19, 19);
            this.btnColor25.TabIndex = 173;
            this.btnColor25.Tag = "255255063";
            this.btnColor25.UseVisualStyleBackColor = false;
            this.btnColor25.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor24
            // 
            this.btnColor24.BackColor = System.Drawing.Color.White;
            this.btnColor24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor24.BackgroundImage")));
            this.btnColor24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor24.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor24.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor24.Location = new System.Drawing.Point(54, 36);
            this.btnColor24.Name = "btnColor24";
            this.btnColor24.Size = new System.Drawing.Size(19, 19);
            this.btnColor24.TabIndex = 172;
            this.btnColor24.Tag = "255255000";
            this.btnColor24.UseVisualStyleBackColor = false;
            this.btnColor24.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor23
            // 
            this.btnColor23.BackColor = System.Drawing.Color.White;
            this.btnColor23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor23.BackgroundImage")));
            this.btnColor23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor23.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor23.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor23.Location = new System.Drawing.Point(36, 36);
            this.btnColor23.Name = "btnColor23";
            this.btnColor23.Size = new System.Drawing.Size(19, 19);
            this.btnColor23.TabIndex = 171;
            this.btnColor23.Tag = "192192000";
            this.btnColor23.UseVisualStyleBackColor = false;
            this.btnColor23.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor22
            // 
            this.btnColor22.BackColor = System.Drawing.Color.White;
            this.btnColor22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor22.BackgroundImage")));
            this.btnColor22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor22.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor22.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor22.Location = new System.Drawing.Point(18, 36);
            this.btnColor22.Name = "btnColor22";
            this.btnColor22.Size = new System.Drawing.Size(19, 19);
            this.btnColor22.TabIndex = 170;
            this.btnColor22.Tag = "128128000";
            this.btnColor22.UseVisualStyleBackColor = false;
            this.btnColor22.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor21
            // 
            this.btnColor21.BackColor = System.Drawing.Color.White;
            this.btnColor21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor21.BackgroundImage")));
            this.btnColor21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor21.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor21.Location = new System.Drawing.Point(0, 36);
            this.btnColor21.Name = "btnColor21";
            this.btnColor21.Size = new System.Drawing.Size(19, 19);
            this.btnColor21.TabIndex = 169;
            this.btnColor21.Tag = "063063000";
            this.btnColor21.UseVisualStyleBackColor = false;
            this.btnColor21.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor17
            // 
            this.btnColor17.BackColor = System.Drawing.Color.White;
            this.btnColor17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor17.BackgroundImage")));
            this.btnColor17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor17.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor17.Location = new System.Drawing.Point(108, 18);
            this.btnColor17.Name = "btnColor17";
            this.btnColor17.Size = new System.Drawing.Size(19, 19);
            this.btnColor17.TabIndex = 167;
            this.btnColor17.Tag = "255192192";
            this.btnColor17.UseVisualStyleBackColor = false;
            this.btnColor17.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor16
            // 
            this.btnColor16.BackColor = System.Drawing.Color.White;
            this.btnColor16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor16.BackgroundImage")));
            this.btnColor16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor16.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor16.Location = new System.Drawing.Point(90, 18);
            this.btnColor16.Name = "btnColor16";
            this.btnColor16.Size = new System.Drawing.Size(19, 19);
            this.btnColor16.TabIndex = 166;
            this.btnColor16.Tag = "255128128";
            this.btnColor16.UseVisualStyleBackColor = false;
            this.btnColor16.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor15
            // 
            this.btnColor15.BackColor = System.Drawing.Color.White;
            this.btnColor15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor15.BackgroundImage")));
            this.btnColor15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor15.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor15.Location = new System.Drawing.Point(72, 18);
            this.btnColor15.Name = "btnColor15";
            this.btnColor15.Size = new System.Drawing.Size(19, 19);
            this.btnColor15.TabIndex = 165;
            this.btnColor15.Tag = "255063063";
            this.btnColor15.UseVisualStyleBackColor = false;
            this.btnColor15.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor14
            // 
            this.btnColor14.BackColor = System.Drawing.Color.White;
            this.btnColor14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor14.BackgroundImage")));
            this.btnColor14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor14.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor14.Location = new System.Drawing.Point(54, 18);
            this.btnColor14.Name = "btnColor14";
            this.btnColor14.Size = new System.Drawing.Size(19, 19);
            this.btnColor14.TabIndex = 164;
            this.btnColor14.Tag = "255000000";
            this.btnColor14.UseVisualStyleBackColor = false;
            this.btnColor14.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor13
            // 
            this.btnColor13.BackColor = System.Drawing.Color.White;
            this.btnColor13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor13.BackgroundImage")));
            this.btnColor13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor13.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor13.Location = new System.Drawing.Point(36, 18);
            this.btnColor13.Name = "btnColor13";
            this.btnColor13.Size = new System.Drawing.Size(19, 19);
            this.btnColor13.TabIndex = 163;
            this.btnColor13.Tag = "192000000";
            this.btnColor13.UseVisualStyleBackColor = false;
            this.btnColor13.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor12
            // 
            this.btnColor12.BackColor = System.Drawing.Color.White;
            this.btnColor12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor12.BackgroundImage")));
            this.btnColor12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor12.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor12.Location = new System.Drawing.Point(18, 18);
            this.btnColor12.Name = "btnColor12";
            this.btnColor12.Size = new System.Drawing.Size(19, 19);
            this.btnColor12.TabIndex = 162;
            this.btnColor12.Tag = "128000000";
            this.btnColor12.UseVisualStyleBackColor = false;
            this.btnColor12.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor11
            // 
            this.btnColor11.BackColor = System.Drawing.Color.White;
            this.btnColor11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColor11.BackgroundImage")));
            this.btnColor11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor11.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnColor11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnColor11.Location = new System.Drawing.Point(0, 18);
            this.btnColor11.Name = "btnColor11";
            this.btnColor11.Size = new System.Drawing.Size(19, 19);
            this.btnColor11.TabIndex = 161;
            this.btnColor11.Tag = "063000000";
            this.btnColor11.UseVisualStyleBackColor = false;
            this.btnColor11.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // colorPreview
            // 
            this.colorPreview.BackColor = System.Drawing.Color.Gray;
            this.colorPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colorPreview.BackgroundImage")));
            this.colorPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorPreview.Location = new System.Drawing.Point(108, 130);
            this.colorPreview.Name = "colorPreview";
            this.colorPreview.Size = new System.Drawing.Size(32, 17);
            this.colorPreview.TabIndex = 214;
            // 
            // JscColorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(145, 180);
            this.Controls.Add(this.colorPreview);
            this.Controls.Add(this.updAlPha);
            this.Controls.Add(this.labelAlpha);
            this.Controls.Add(this.trackAlpha);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblElse);
            this.Controls.Add(this.btnElse);
            this.Controls.Add(this.btnColor68);
            this.Controls.Add(this.btnColor58);
            this.Controls.Add(this.btnColor48);
            this.Controls.Add(this.btnColor38);
            this.Controls.Add(this.btnColor28);
            this.Controls.Add(this.btnColor18);
            this.Controls.Add(this.btnColor67);
            this.Controls.Add(this.btnColor66);
            this.Controls.Add(this.btnColor65);
            this.Controls.Add(this.btnColor64);
            this.Controls.Add(this.btnColor63);
            this.Controls.Add(this.btnColor62);
            this.Controls.Add(this.btnColor61);
            this.Controls.Add(this.btnColor57);
            this.Controls.Add(this.btnColor56);
            this.Controls.Add(this.btnColor55);
            this.Controls.Add(this.btnColor54);
            this.Controls.Add(this.btnColor53);
            this.Controls.Add(this.btnColor52);
            this.Controls.Add(this.btnColor51);
            this.Controls.Add(this.btnColor47);
            this.Controls.Add(this.btnColor46);
            this.Controls.Add(this.btnColor45);
            this.Controls.Add(this.btnColor44);
            this.Controls.Add(this.btnColor43);
            this.Controls.Add(this.btnColor42);
            this.Controls.Add(this.btnColor33);
            this.Controls.Add(this.btnColor32);
            this.Controls.Add(this.btnColor31);
            this.Controls.Add(this.btnColor27);
            this.Controls.Add(this.btnColor26);
            this.Controls.Add(this.btnColor37);
            this.Controls.Add(this.btnColor36);
            this.Controls.Add(this.btnColor41);
            this.Controls.Add(this.btnColor35);
            this.Controls.Add(this.btnColor34);
            this.Controls.Add(this.btnColor25);
            this.Controls.Add(this.btnColor24);
            this.Controls.Add(this.btnColor23);
            this.Controls.Add(this.btnColor22);
            this.Controls.Add(this.btnColor21);
            this.Controls.Add(this.btnColor17);
            this.Controls.Add(this.btnColor16);
            this.Controls.Add(this.btnColor15);
            this.Controls.Add(this.btnColor14);
            this.Controls.Add(this.btnColor13);
            this.Controls.Add(this.btnColor12);
            this.Controls.Add(this.btnColor11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "JscColorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "JscColorForm";
            ((System.ComponentModel.ISupportInitialize)(this.trackAlpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updAlPha)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // クローズ判定用のカウンター.
        protected int _timeCounter = 2;

        // 選択された色を返す.
        private Color _selectColor = Color.White;
        public Color SelectColor
        {
            get { return this._selectColor; }
            set { this._selectColor = value; }
        }

        // コンストラクタ.
        public JscColorForm()
        {
            InitializeComponent();
            this.timerClose.Enabled = true;
        }

        // 表示時の前処理.
        protected override void OnActivated(System.EventArgs e)
        {
            string currentColorString = String.Format("{0:000}{1:000}{2:000}", _selectColor.R, _selectColor.G, _selectColor.B);
            Control initControl = null;
            foreach (Control cont in this.Controls)
            {
                if (cont.Tag != null && cont.Tag is string && currentColorString.Equals((string)cont.Tag))
                {
                    initControl = cont;
                    break;
                }
            }
            if (initControl != null)
            {
                initControl.Focus();
            }
            else
            {
                this.lblElse.BackColor = Color.FromArgb(_selectColor.R, _selectColor.G, _selectColor.B);
                btnElse.Focus();
            }
            // Alphaの初期化.
            bool wasChanged = _isChanged;
            trackAlpha.Value = _selectColor.A;
            updAlPha.Value = _selectColor.A;
            _isChanged = wasChanged;
            setColorPreview();
            base.OnActivated(e);
        }

        // タイマーが発火してカーソルがフォーム外にあればフォームをクローズする.
        private void timerClose_Tick(object sender, System.EventArgs e)
        {
            Point cp = Cursor.Position;
            Rectangle curRect = new Rectangle(this.Location, this.Size);
            if (curRect.Contains(cp))
            {
                this._timeCounter = 1;
            }
            else
            {
                _timeCounter--;
                if (_timeCounter < 0)
                {
                    if (this._isChanged==true)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else{
                        DialogResult = DialogResult.Cancel;
                    }
                    this.Close();
                }
            }
        }

        // 色変えボタンが押されたらフォームをクローズする.
        private void btnColor_Click(object sender, System.EventArgs e)
        {
            string cs = (string)((Button)sender).Tag;
            int a = (int)updAlPha.Value;
            int r = int.Parse(cs.Substring(0, 3));
            int g = int.Parse(cs.Substring(3, 3));
            int b = int.Parse(cs.Substring(6, 3));
            _selectColor = Color.FromArgb(a, r, g, b);
            DialogResult = DialogResult.OK;
            this.Close();
        }

        // 「その他」が押されたらカラーダイアログを開く.
        private void btnElse_Click(object sender, System.EventArgs e)
        {
            timerClose.Enabled = false;
            ColorDialog dlg = new ColorDialog();
            dlg.Color = _selectColor;
            dlg.FullOpen = true;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _selectColor = Color.FromArgb((int)updAlPha.Value, dlg.Color);
                this.lblElse.BackColor = dlg.Color;
                DialogResult = DialogResult.OK;
                this.Close();
            }
            timerClose.Enabled = true;
        }

        //Alpha のトラックを動かしたらupdownも追従させる.
        private void trackAlpha_ValueChanged(object sender, System.EventArgs e)
        {
            updAlPha.Value = (decimal)trackAlpha.Value;
            _isChanged = true;
            _selectColor = Color.FromArgb((int)updAlPha.Value, _selectColor.R, _selectColor.G, _selectColor.B);
            setColorPreview();
        }

        //Alpha の数字を変えたらバーも追従させる.
        private void updAlPha_ValueChanged(object sender, System.EventArgs e)
        {
            trackAlpha.Value = (int)updAlPha.Value;
            _isChanged = true;
            _selectColor = Color.FromArgb(trackAlpha.Value, this._selectColor.R, this._selectColor.G, this._selectColor.B);
            setColorPreview();
        }

        //ColorPreviewの色をSelectColorの不透明度の白に変える.
        private void setColorPreview()
        {
            Color pointColor = Color.FromArgb(_selectColor.A,255,255,255);
            this.colorPreview.BackColor = pointColor;
        }
    }
}
