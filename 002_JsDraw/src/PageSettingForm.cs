/*
 * Shows a modal page-setup dialog for editing these settings: a paper kind from a fixed list of
 * sizes in millimetres, the orientation, a custom width and height, a grid of sheets in columns
 * and rows, and optional margins, with a preview of the result. The caller sets the properties
 * before showing the form. Load copies the fields into the controls, and only the OK button copies
 * control values back, so Cancel leaves the fields as they were. When size, orientation or margin
 * state changes, the handlers re-check the margins. Each handler then redraws a back-buffer bitmap
 * through DrawPreview and refreshes the panel, whose Paint handler only copies that bitmap.
 * _loadFlag is false until Load finishes and is cleared while a handler writes control values, so
 * the events raised by those writes return at once instead of re-entering the checks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using JsDrawControl;
using JsControlLibrary;

namespace JsDraw
{
	/// <summary>
	/// ページ設定を行うためのクラスです。
	/// </summary>
	public class PageSettingForm : Form
	{
		/// <summary>
		/// イニシャライズ処理を行います。
		/// </summary>
		public PageSettingForm()
		{
			// InitializeComponent has to run first, because it creates panelPreview, and the
			// back-buffer bitmap below takes its size from that panel.
			InitializeComponent();

			// These defaults stand until the caller sets the properties, which must happen before
			// the form is shown because only Load reads the fields into the controls.
			_paperKind = PaperKind.Custom;
			_paperOrientation = PaperOrientation.Portrait;
			_paperSize = new SizeF( 0, 0 );
			_colCount = 1;
			_rowCount = 1;
			_margin = false;
			_marginSize = new MarginsF( 0, 0, 0, 0 );
			// Keeps every change handler inert until Load has filled the controls.
			_loadFlag = false;
			// The bitmap matches the 320 by 320 panel, so Paint can copy it at the origin and
			// cover the whole panel.
			_previewBmp = new Bitmap( this.panelPreview.Width, this.panelPreview.Height, PixelFormat.Format32bppArgb );
		}

		/// <summary>
		/// 用紙サイズを取得、または設定します。
		/// </summary>
		public virtual PaperKind PaperKind
		{
			get { return _paperKind; }
			// Setters only store the value and update no control, so a change made after Load has
			// run is not shown and is overwritten when OK is pressed.
			set
			{
				if ( (_paperKind != value) ) 
				{
					_paperKind = value;
				}
			}
		}

		/// <summary>
		/// 用紙向きを取得、または設定します。
		/// </summary>
		public virtual PaperOrientation PaperOrientation
		{
			get { return _paperOrientation; }
			// Load shows any value other than Portrait as landscape.
			set
			{
				if ( (_paperOrientation != value) ) 
				{
					_paperOrientation = value;
				}
			}
		}

		/// <summary>
		/// 用紙サイズを取得、または設定します。
		/// </summary>
		public virtual SizeF PaperSize
		{
			get { return _paperSize; }
			// Used only for PaperKind.Custom: Load and the kind combo take the sizes of listed
			// kinds from the list, and OK writes this field back only when Custom is chosen.
			set 
			{
				if ( _paperSize != value )
				{
					_paperSize = value;
				}
			}
		}

		/// <summary>
		/// 用紙数（列）を取得、または設定します。
		/// </summary>
		public virtual int ColCount
		{
			get { return _colCount; }
			// There is no range check here. Load assigns this value and RowCount to controls
			// limited to 1..9999, which throw for values outside that range.
			set 
			{ 
				if (_colCount != value) 
				{
					_colCount = value;
				}
			}
		}

		/// <summary>
		/// 用紙数（行）を取得、または設定します。
		/// </summary>
		public virtual int RowCount
		{
			get { return _rowCount; }
			set
			{
				if (_rowCount != value) 
				{
					_rowCount = value;
				}
			}
		}

		/// <summary>
		/// 余白をとるかどうかを取得または設定します。
		/// </summary>
		public virtual bool PaperMargin
		{
			get { return _margin; }
			// When this is false, OK leaves MarginSize untouched, so the earlier margins are shown
			// again the next time the dialog opens.
			set 
			{
				if (_margin != value) 
				{
					_margin = value;
				}
			}
		}

		/// <summary>
		/// 余白を図示するかどうかを取得または設定します。
		/// </summary>
		public virtual bool PaperDrawMargin
		{
			get { return _drawMargin; }
			// Affects only the dotted margin rectangle in the preview; OK copies the check box
			// state back.
			set 
			{
				if (_drawMargin != value) 
				{
					_drawMargin = value;
				}
			}
		}

		/// <summary>
		/// 用紙余白を取得、または設定します。
		/// </summary>
		public virtual MarginsF MarginSize
		{
			get { return _marginSize; }
			// Load casts each side to decimal, so each side must lie within 0..9999, the range of
			// the margin controls.
			set
			{
				if ( _marginSize.Equals( value ) == false ) 
				{
					_marginSize = value;
				}
			}
		}

		/// <summary>
		/// フォーム表示時に呼び出されます。
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void PageSettingForm_Load(object sender, EventArgs e)
		{
			// Clearing first keeps the list from doubling if Load runs again. Each item carries
			// its kind, its width × height in whole millimetres as listed, and the display text.
			// Custom carries Size.Empty and never supplies a size.
			this.comboPaperKind.Items.Clear();
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.Custom, Size.Empty, "カスタムサイズ" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.JapanesePostCard, new Size( 107, 154 ), "官製はがき     (107㎜ × 154㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.JapanesePostCardR, new Size( 214, 154 ), "往復はがき     (214㎜ × 154㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.PhotoE, new Size( 82, 120 ), "E判            (82㎜ × 120㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.PhotoL, new Size( 89, 127 ), "L判            (89㎜ × 127㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.PhotoHV, new Size( 89, 152 ), "HV判           (89㎜ × 152㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.PhotoLP, new Size( 89, 254 ), "LP判           (89㎜ × 254㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.PhotoKC, new Size( 100, 148 ), "KC判           (100㎜ × 148㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.PhotoKH, new Size( 102, 178 ), "KH判           (102㎜ × 178㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.PhotoKP, new Size( 102, 305 ), "KP判           (102㎜ × 305㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.Photo2L, new Size( 127, 178 ), "2L判           (127㎜ × 178㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.Photo2LH, new Size( 127, 226 ), "2LH判          (127㎜ × 226㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.Photo2LP, new Size( 127, 365 ), "2LP判          (127㎜ × 365㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.Letter, new Size( 216, 280 ), "便箋           (216㎜ × 280㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.Legal, new Size( 216, 356 ), "公文書         (216㎜ × 356㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.Tabloid, new Size( 280, 432 ), "夕刊紙         (280㎜ × 432㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.CompactDisc, new Size( 120, 120 ), "CDケース       (120㎜ × 120㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A0, new Size( 841, 1189 ), "A0             (841㎜ × 1189㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A1, new Size( 594, 841 ), "A1             (594㎜ × 841㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A2, new Size( 420, 594 ), "A2             (420㎜ × 594㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A3, new Size( 297, 420 ), "A3             (297㎜ × 420㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A4, new Size( 210, 297 ), "A4             (210㎜ × 297㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A5, new Size( 148, 210 ), "A5             (148㎜ × 210㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A6, new Size( 105, 148 ), "A6             (105㎜ × 148㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A7, new Size( 74, 105 ), "A7             (74㎜ × 105㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A8, new Size( 52, 74 ), "A8             (52㎜ ×74㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A9, new Size( 37, 52 ), "A9             (37㎜ ×52㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.A10, new Size( 26, 37 ), "A10            (26㎜ × 37㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B0, new Size( 1030, 1456 ), "B0             (1030㎜ × 1456㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B1, new Size( 728, 1030 ), "B1             (728㎜ × 1030㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B2, new Size( 515, 728 ), "B2             (515㎜ × 728㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B3, new Size( 364, 515 ), "B3             (364㎜ × 515㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B4, new Size( 257, 364 ), "B4             (257㎜ × 364㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B5, new Size( 182, 257 ), "B5             (182㎜ × 257㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B6, new Size( 128, 182 ), "B6             (128㎜ × 182㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B7, new Size( 91, 128 ), "B7             (91㎜ × 128㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B8, new Size( 64, 91 ), "B8             (64㎜ × 91㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B9, new Size( 45, 64 ), "B9             (45㎜ × 64㎜)" ) );
			this.comboPaperKind.Items.Add( new PaperKindListItem( PaperKind.B10, new Size( 32, 45 ), "B10            (32㎜ × 45㎜)" ) );

			// Starts from the caller's size so that Custom keeps it, and a listed kind replaces it
			// with the list size. If no item has _paperKind, nothing is selected and the caller's
			// size is shown.
			SizeF loadSize = _paperSize;
			foreach (PaperKindListItem pkli in this.comboPaperKind.Items) 
			{
				if (pkli.PaperKind == _paperKind) 
				{
					// This raises SelectedIndexChanged, which returns at once because _loadFlag is
					// still false.
					this.comboPaperKind.SelectedItem = pkli;
					if (pkli.PaperKind != PaperKind.Custom)
						loadSize = pkli.PaperSize;
					break;
				}
			}

			if (_paperOrientation == PaperOrientation.Portrait) 
			{
				this.radioPortrait.Checked = true;
			} 
			else 
			{
				this.radioLandscape.Checked = true;
			}

			// Width and height are editable only for Custom; for listed kinds they only display
			// the list size.
			if (_paperKind == PaperKind.Custom) 
			{
				updSizeWidth.Enabled = true;
				updSizeHeight.Enabled = true;
			} 
			else 
			{
				updSizeWidth.Enabled = false;
				updSizeHeight.Enabled = false;
			}

			// NumericUpDown throws if a value lies outside its range. The size controls have a
			// minimum of 1 and a maximum of 9999. A size below the minimum, such as the default of
			// 0 × 0 set in the constructor, is raised to the minimum.
			updSizeWidth.Value = Math.Max( (decimal)loadSize.Width, updSizeWidth.Minimum );
			updSizeHeight.Value = Math.Max( (decimal)loadSize.Height, updSizeHeight.Minimum );
			// These controls have the same 1..9999 range as the size controls but no clamping, so
			// counts outside that range throw here.
			updColCount.Value = _colCount;
			updRowCount.Value = _rowCount;
			checkMargin.Checked = _margin;
			checkDrawMargin.Checked = _drawMargin;
			// The four margin inputs are enabled only when margins are on. Their values are still
			// loaded, so they reappear when the box is checked.
			updMarginTop.Enabled = _margin;
			updMarginBottom.Enabled = _margin;
			updMarginRight.Enabled = _margin;
			updMarginLeft.Enabled = _margin;
			updMarginTop.Value = (decimal)_marginSize.Top;
			updMarginBottom.Value = (decimal)_marginSize.Bottom;
			updMarginLeft.Value = (decimal)_marginSize.Left;
			updMarginRight.Value = (decimal)_marginSize.Right;

			// Draws the first preview before the flag is set; the panel shows it when it first
			// paints.
			DrawPreview();

			// From here on, user edits run the change handlers.
			_loadFlag = true;
		}

		/// <summary>
		/// Dispose処理において呼び出されます。
		/// </summary>
		/// <param name="disposing">bool</param>
		protected override void Dispose( bool disposing )
		{
			// components stays null in this code, so only the base disposal runs.
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region "designer region"

		/// <summary>
		/// Sets every count, size and margin control to 9999 at first, with a minimum of 1 for
		/// sizes and counts and the default minimum for margins. Each ValueChanged handler is
		/// attached after its control's initial value, and Load replaces all these values.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelPreview = new System.Windows.Forms.Panel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupOrientation = new System.Windows.Forms.GroupBox();
			this.radioLandscape = new System.Windows.Forms.RadioButton();
			this.radioPortrait = new System.Windows.Forms.RadioButton();
			this.groupPageCount = new System.Windows.Forms.GroupBox();
			this.updRowCount = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.updColCount = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.groupMargin = new System.Windows.Forms.GroupBox();
			this.checkMargin = new System.Windows.Forms.CheckBox();
			this.updMarginRight = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.updMarginLeft = new System.Windows.Forms.NumericUpDown();
			this.updMarginBottom = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.updMarginTop = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.groupSize = new System.Windows.Forms.GroupBox();
			this.updSizeHeight = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.updSizeWidth = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboPaperKind = new System.Windows.Forms.ComboBox();
			this.checkDrawMargin = new System.Windows.Forms.CheckBox();
			this.groupOrientation.SuspendLayout();
			this.groupPageCount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updRowCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updColCount)).BeginInit();
			this.groupMargin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updMarginRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updMarginLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updMarginBottom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updMarginTop)).BeginInit();
			this.groupSize.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.updSizeHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updSizeWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// panelPreview
			// 
			this.panelPreview.BackColor = System.Drawing.Color.White;
			this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPreview.Location = new System.Drawing.Point(281, 11);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(320, 320);
			this.panelPreview.TabIndex = 5;
			this.panelPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPreview_Paint);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(401, 336);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(97, 27);
			this.buttonOk.TabIndex = 6;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(504, 336);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 27);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupOrientation
			// 
			this.groupOrientation.Controls.Add(this.radioLandscape);
			this.groupOrientation.Controls.Add(this.radioPortrait);
			this.groupOrientation.Location = new System.Drawing.Point(12, 42);
			this.groupOrientation.Name = "groupOrientation";
			this.groupOrientation.Size = new System.Drawing.Size(244, 50);
			this.groupOrientation.TabIndex = 1;
			this.groupOrientation.TabStop = false;
			this.groupOrientation.Text = "向き";
			// 
			// radioLandscape
			// 
			this.radioLandscape.AutoSize = true;
			this.radioLandscape.Location = new System.Drawing.Point(133, 21);
			this.radioLandscape.Name = "radioLandscape";
			this.radioLandscape.Size = new System.Drawing.Size(56, 16);
			this.radioLandscape.TabIndex = 1;
			this.radioLandscape.TabStop = true;
			this.radioLandscape.Text = "横向き";
			this.radioLandscape.UseVisualStyleBackColor = true;
			this.radioLandscape.CheckedChanged += new System.EventHandler(this.radioPaperOrientation_CheckedChanged);
			// 
			// radioPortrait
			// 
			this.radioPortrait.AutoSize = true;
			this.radioPortrait.Location = new System.Drawing.Point(15, 21);
			this.radioPortrait.Name = "radioPortrait";
			this.radioPortrait.Size = new System.Drawing.Size(56, 16);
			this.radioPortrait.TabIndex = 0;
			this.radioPortrait.TabStop = true;
			this.radioPortrait.Text = "縦向き";
			this.radioPortrait.UseVisualStyleBackColor = true;
			this.radioPortrait.CheckedChanged += new System.EventHandler(this.radioPaperOrientation_CheckedChanged);
			// 
			// groupPageCount
			// 
			this.groupPageCount.Controls.Add(this.updRowCount);
			this.groupPageCount.Controls.Add(this.label2);
			this.groupPageCount.Controls.Add(this.updColCount);
			this.groupPageCount.Controls.Add(this.label5);
			this.groupPageCount.Controls.Add(this.label7);
			this.groupPageCount.Controls.Add(this.label6);
			this.groupPageCount.Location = new System.Drawing.Point(12, 168);
			this.groupPageCount.Name = "groupPageCount";
			this.groupPageCount.Size = new System.Drawing.Size(244, 54);
			this.groupPageCount.TabIndex = 3;
			this.groupPageCount.TabStop = false;
			this.groupPageCount.Text = "ページ数";
			// 
			// updRowCount
			// 
			this.updRowCount.Location = new System.Drawing.Point(159, 23);
			this.updRowCount.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updRowCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.updRowCount.Name = "updRowCount";
			this.updRowCount.Size = new System.Drawing.Size(53, 19);
			this.updRowCount.TabIndex = 4;
			this.updRowCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updRowCount.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updRowCount.ValueChanged += new System.EventHandler(this.updPageCount_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(216, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "枚";
			// 
			// updColCount
			// 
			this.updColCount.Location = new System.Drawing.Point(33, 23);
			this.updColCount.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updColCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.updColCount.Name = "updColCount";
			this.updColCount.Size = new System.Drawing.Size(53, 19);
			this.updColCount.TabIndex = 1;
			this.updColCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updColCount.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updColCount.ValueChanged += new System.EventHandler(this.updPageCount_ValueChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(90, 27);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(17, 12);
			this.label5.TabIndex = 2;
			this.label5.Text = "枚";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(138, 26);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(17, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "縦";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 27);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(17, 12);
			this.label6.TabIndex = 0;
			this.label6.Text = "横";
			// 
			// groupMargin
			// 
			this.groupMargin.Controls.Add(this.checkDrawMargin);
			this.groupMargin.Controls.Add(this.checkMargin);
			this.groupMargin.Controls.Add(this.updMarginRight);
			this.groupMargin.Controls.Add(this.label15);
			this.groupMargin.Controls.Add(this.updMarginLeft);
			this.groupMargin.Controls.Add(this.updMarginBottom);
			this.groupMargin.Controls.Add(this.label8);
			this.groupMargin.Controls.Add(this.label14);
			this.groupMargin.Controls.Add(this.updMarginTop);
			this.groupMargin.Controls.Add(this.label13);
			this.groupMargin.Controls.Add(this.label9);
			this.groupMargin.Controls.Add(this.label12);
			this.groupMargin.Controls.Add(this.label11);
			this.groupMargin.Controls.Add(this.label10);
			this.groupMargin.Location = new System.Drawing.Point(12, 233);
			this.groupMargin.Name = "groupMargin";
			this.groupMargin.Size = new System.Drawing.Size(244, 100);
			this.groupMargin.TabIndex = 4;
			this.groupMargin.TabStop = false;
			this.groupMargin.Text = "余白";
			// 
			// checkMargin
			// 
			this.checkMargin.AutoSize = true;
			this.checkMargin.Location = new System.Drawing.Point(14, 21);
			this.checkMargin.Name = "checkMargin";
			this.checkMargin.Size = new System.Drawing.Size(66, 16);
			this.checkMargin.TabIndex = 0;
			this.checkMargin.Text = "余白あり";
			this.checkMargin.UseVisualStyleBackColor = true;
			this.checkMargin.CheckedChanged += new System.EventHandler(this.checkMargin_CheckedChanged);
			// 
			// updMarginRight
			// 
			this.updMarginRight.Location = new System.Drawing.Point(159, 70);
			this.updMarginRight.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginRight.Name = "updMarginRight";
			this.updMarginRight.Size = new System.Drawing.Size(53, 19);
			this.updMarginRight.TabIndex = 12;
			this.updMarginRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updMarginRight.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginRight.ValueChanged += new System.EventHandler(this.updMarginRight_ValueChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(216, 74);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(17, 12);
			this.label15.TabIndex = 13;
			this.label15.Text = "㎜";
			// 
			// updMarginLeft
			// 
			this.updMarginLeft.Location = new System.Drawing.Point(159, 43);
			this.updMarginLeft.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginLeft.Name = "updMarginLeft";
			this.updMarginLeft.Size = new System.Drawing.Size(53, 19);
			this.updMarginLeft.TabIndex = 6;
			this.updMarginLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updMarginLeft.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginLeft.ValueChanged += new System.EventHandler(this.updMarginLeft_ValueChanged);
			// 
			// updMarginBottom
			// 
			this.updMarginBottom.Location = new System.Drawing.Point(33, 70);
			this.updMarginBottom.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginBottom.Name = "updMarginBottom";
			this.updMarginBottom.Size = new System.Drawing.Size(53, 19);
			this.updMarginBottom.TabIndex = 9;
			this.updMarginBottom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updMarginBottom.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginBottom.ValueChanged += new System.EventHandler(this.updMarginBottom_ValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(216, 47);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(17, 12);
			this.label8.TabIndex = 7;
			this.label8.Text = "㎜";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(90, 74);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(17, 12);
			this.label14.TabIndex = 10;
			this.label14.Text = "㎜";
			// 
			// updMarginTop
			// 
			this.updMarginTop.Location = new System.Drawing.Point(33, 43);
			this.updMarginTop.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginTop.Name = "updMarginTop";
			this.updMarginTop.Size = new System.Drawing.Size(53, 19);
			this.updMarginTop.TabIndex = 3;
			this.updMarginTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updMarginTop.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updMarginTop.ValueChanged += new System.EventHandler(this.updMarginTop_ValueChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(138, 73);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(17, 12);
			this.label13.TabIndex = 11;
			this.label13.Text = "右";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(90, 47);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(17, 12);
			this.label9.TabIndex = 4;
			this.label9.Text = "㎜";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(12, 74);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(17, 12);
			this.label12.TabIndex = 8;
			this.label12.Text = "下";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(138, 46);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(17, 12);
			this.label11.TabIndex = 5;
			this.label11.Text = "左";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(12, 47);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(17, 12);
			this.label10.TabIndex = 2;
			this.label10.Text = "上";
			// 
			// groupSize
			// 
			this.groupSize.Controls.Add(this.updSizeHeight);
			this.groupSize.Controls.Add(this.label4);
			this.groupSize.Controls.Add(this.updSizeWidth);
			this.groupSize.Controls.Add(this.label3);
			this.groupSize.Controls.Add(this.label1);
			this.groupSize.Location = new System.Drawing.Point(12, 103);
			this.groupSize.Name = "groupSize";
			this.groupSize.Size = new System.Drawing.Size(244, 54);
			this.groupSize.TabIndex = 2;
			this.groupSize.TabStop = false;
			this.groupSize.Text = "サイズ";
			// 
			// updSizeHeight
			// 
			this.updSizeHeight.Location = new System.Drawing.Point(159, 23);
			this.updSizeHeight.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updSizeHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.updSizeHeight.Name = "updSizeHeight";
			this.updSizeHeight.Size = new System.Drawing.Size(53, 19);
			this.updSizeHeight.TabIndex = 3;
			this.updSizeHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updSizeHeight.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updSizeHeight.ValueChanged += new System.EventHandler(this.updSize_ValueChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(216, 27);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(17, 12);
			this.label4.TabIndex = 4;
			this.label4.Text = "㎜";
			// 
			// updSizeWidth
			// 
			this.updSizeWidth.Location = new System.Drawing.Point(33, 23);
			this.updSizeWidth.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updSizeWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.updSizeWidth.Name = "updSizeWidth";
			this.updSizeWidth.Size = new System.Drawing.Size(53, 19);
			this.updSizeWidth.TabIndex = 1;
			this.updSizeWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.updSizeWidth.Value = new decimal(new int[] { 9999, 0, 0, 0 });
			this.updSizeWidth.ValueChanged += new System.EventHandler(this.updSize_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(90, 27);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 12);
			this.label3.TabIndex = 2;
			this.label3.Text = "㎜\u3000×\u3000高さ";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "幅";
			// 
			// comboPaperKind
			// 
			this.comboPaperKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboPaperKind.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.comboPaperKind.FormattingEnabled = true;
			this.comboPaperKind.Location = new System.Drawing.Point(12, 11);
			this.comboPaperKind.Name = "comboPaperKind";
			this.comboPaperKind.Size = new System.Drawing.Size(244, 20);
			this.comboPaperKind.TabIndex = 0;
			this.comboPaperKind.SelectedIndexChanged += new System.EventHandler(this.comboPaperKind_SelectedIndexChanged);
			// 
			// checkDrawMargin
			// 
			this.checkDrawMargin.AutoSize = true;
			this.checkDrawMargin.Location = new System.Drawing.Point(131, 21);
			this.checkDrawMargin.Name = "checkDrawMargin";
			this.checkDrawMargin.Size = new System.Drawing.Size(81, 16);
			this.checkDrawMargin.TabIndex = 1;
			this.checkDrawMargin.Text = "余白を表示";
			this.checkDrawMargin.UseVisualStyleBackColor = true;
			this.checkDrawMargin.CheckedChanged += new System.EventHandler(this.checkDrawMargin_CheckedChanged);
			// 
			// PageSettingForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(611, 368);
			this.Controls.Add(this.groupOrientation);
			this.Controls.Add(this.groupPageCount);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupMargin);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupSize);
			this.Controls.Add(this.panelPreview);
			this.Controls.Add(this.comboPaperKind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PageSettingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ページ設定";
			this.Load += new System.EventHandler(this.PageSettingForm_Load);
			this.groupOrientation.ResumeLayout(false);
			this.groupOrientation.PerformLayout();
			this.groupPageCount.ResumeLayout(false);
			this.groupPageCount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.updRowCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updColCount)).EndInit();
			this.groupMargin.ResumeLayout(false);
			this.groupMargin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.updMarginRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updMarginLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updMarginBottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updMarginTop)).EndInit();
			this.groupSize.ResumeLayout(false);
			this.groupSize.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.updSizeHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updSizeWidth)).EndInit();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Its 320 by 320 size fixes the back-buffer size, and DrawPreview draws into a fixed 240
		/// by 270 area at (60, 30) inside it.
		/// </summary>
		private System.Windows.Forms.Panel panelPreview;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupOrientation;
		private System.Windows.Forms.RadioButton radioLandscape;
		private System.Windows.Forms.RadioButton radioPortrait;
		private System.Windows.Forms.GroupBox groupPageCount;
		private System.Windows.Forms.NumericUpDown updRowCount;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown updColCount;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupMargin;
		private System.Windows.Forms.CheckBox checkMargin;
		private System.Windows.Forms.NumericUpDown updMarginRight;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.NumericUpDown updMarginLeft;
		private System.Windows.Forms.NumericUpDown updMarginBottom;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.NumericUpDown updMarginTop;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox groupSize;
		private System.Windows.Forms.NumericUpDown updSizeHeight;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown updSizeWidth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboPaperKind;
		private System.Windows.Forms.CheckBox checkDrawMargin;

		#endregion

		#region "private region"

		/// <summary>
		/// 用紙サイズを変更した場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void comboPaperKind_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Ignored while Load fills the controls or while another handler is writing control
			// values.
			if ( _loadFlag == false ) return;

			PaperKindListItem pkli = (PaperKindListItem)comboPaperKind.SelectedItem;

			try
			{
				// Cleared so that the width and height writes below don't run
				// updSize_ValueChanged; this handler does the check and the redraw once itself.
				_loadFlag = false;

				if ( pkli.PaperKind == PaperKind.Custom )
				{
					updSizeWidth.Enabled = true;
					updSizeHeight.Enabled = true;
					// Switching back to Custom shows the stored _paperSize, not what the controls
					// last held. A custom size that was typed but never confirmed with OK is
					// therefore replaced.
					updSizeWidth.Value = (decimal)_paperSize.Width;
					updSizeHeight.Value = (decimal)_paperSize.Height;
				}
				else
				{
					updSizeWidth.Enabled = false;
					updSizeHeight.Enabled = false;
					// Listed sizes go into the controls as listed, whatever the orientation;
					// DrawPreview and the margin checks swap width and height for landscape.
					updSizeWidth.Value = (decimal)pkli.PaperSize.Width;
					updSizeHeight.Value = (decimal)pkli.PaperSize.Height;
				}
				// Runs before the redraw so that any margins reset to zero already appear in the
				// preview.
				CheckMarginSize();
				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				// Restored in finally so that an exception from a control write doesn't leave
				// every handler switched off.
				_loadFlag = true;
			}
		}

		/// <summary>
		/// 用紙の向きを変更した場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void radioPaperOrientation_CheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons share this handler. The calls below read only
			// radioPortrait.Checked, so it doesn't matter which button sent the event.
			if ( _loadFlag == false ) return;

			try
			{
				_loadFlag = false;
				// A margin pair that fits may stop fitting once width and height swap. For
				// example, top plus bottom of 250 on A4 fits within 297 in portrait but exceeds
				// 210 in landscape, so all margins are reset.
				CheckMarginSize();
				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				_loadFlag = true;
			}
		}

		/// <summary>
		/// 用紙サイズ（幅、高さ）を変更した場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void updSize_ValueChanged(object sender, EventArgs e)
		{
			// Width and height share this handler. Only Custom enables these controls, and writes
			// made by the kind combo arrive while the flag is cleared.
			if ( _loadFlag == false ) return;

			try
			{
				// Also blocks the margin handlers, which would otherwise run when CheckMarginSize
				// resets the margins to zero.
				_loadFlag = false;
				CheckMarginSize();
				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				_loadFlag = true;
			}
		}

		/// <summary>
		/// ページ数（列・行）を変更した場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void updPageCount_ValueChanged(object sender, EventArgs e)
		{
			// This handler writes no control values, so the flag need not be cleared.
			if ( _loadFlag == false ) return;

			DrawPreview();
			panelPreview.Refresh();
		}

		/// <summary>
		/// 余白のチェック状態を変更した場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void checkMargin_CheckedChanged(object sender, EventArgs e)
		{
			if ( _loadFlag == false ) return;

			try
			{
				_loadFlag = false;

				checkMargin.Checked = checkMargin.Checked;
				// The margin inputs follow the check box.
				updMarginTop.Enabled = checkMargin.Checked;
				updMarginBottom.Enabled = checkMargin.Checked;
				updMarginRight.Enabled = checkMargin.Checked;
				updMarginLeft.Enabled = checkMargin.Checked;

				// Turning margins on checks the stored values against the current paper; turning
				// them off makes CheckMarginSize do nothing.
				CheckMarginSize();

				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				_loadFlag = true;
			}
		}

		/// <summary>
		/// 余白の図示状態を変更した場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void checkDrawMargin_CheckedChanged(object sender, EventArgs e)
		{
			// Affects only the dotted rectangle, so only a redraw is needed.
			if ( _loadFlag == false ) return;

			DrawPreview();
			panelPreview.Refresh();
		}

		/// <summary>
		/// 余白（上）に値をセットした場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		/// <remarks>
		/// 余白を超えたサイズならば最大サイズを返します
		/// </remarks>
		private void updMarginTop_ValueChanged( object sender, EventArgs e )
		{
			// Keeps top plus bottom within the page side they cross. The controls hold width and
			// height as for portrait, so in landscape that side is the width control.
			if ( _loadFlag == false )
				return;

			try
			{
				// Cleared so that writing updMarginTop.Value below doesn't call this handler
				// again.
				_loadFlag = false;

				// Only the edited margin gives way. For example, portrait A4 (height 297) with
				// bottom 100 and top typed as 250 gives 350 > 297, so top becomes 197.
				if ( radioPortrait.Checked )
				{
					if ( updSizeHeight.Value < updMarginTop.Value + updMarginBottom.Value )
						updMarginTop.Value = updSizeHeight.Value - updMarginBottom.Value;
				}
				else
				{
					if ( updSizeWidth.Value < updMarginTop.Value + updMarginBottom.Value )
						updMarginTop.Value = updSizeWidth.Value - updMarginBottom.Value;
				}
				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				_loadFlag = true;
			}
		}

		/// <summary>
		/// 余白（下）に値をセットした場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		/// <remarks>
		/// 余白を超えたサイズならば最大サイズを返します
		/// </remarks>
		private void updMarginBottom_ValueChanged( object sender, EventArgs e )
		{
			// Mirrors the top handler: bottom gives way and top is kept. For example, top 100 and
			// bottom typed as 250 on height 297 leaves bottom at 197.
			if ( _loadFlag == false )
				return;

			try
			{
				_loadFlag = false;

				if ( radioPortrait.Checked )
				{
					if ( updSizeHeight.Value < updMarginTop.Value + updMarginBottom.Value )
						updMarginBottom.Value = updSizeHeight.Value - updMarginTop.Value;
				}
				else
				{
					if ( updSizeWidth.Value < updMarginTop.Value + updMarginBottom.Value )
						updMarginBottom.Value = updSizeWidth.Value - updMarginTop.Value;
				}
				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				_loadFlag = true;
			}
		}

		/// <summary>
		/// 余白（左）に値をセットした場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		/// <remarks>
		/// 余白を超えたサイズならば最大サイズを返します
		/// </remarks>
		private void updMarginLeft_ValueChanged( object sender, EventArgs e )
		{
			// Keeps left plus right within the page side they cross; in landscape that side is the
			// height control.
			if ( _loadFlag == false )
				return;

			try
			{
				_loadFlag = false;

				if ( radioPortrait.Checked )
				{
					if ( updSizeWidth.Value < updMarginLeft.Value + updMarginRight.Value )
					{
						// Unlike top and bottom, the edited side is kept, capped at the whole
						// side, and the right margin takes the rest. For portrait width 210 and
						// right 50, typing left 180 gives 230 > 210, so left stays 180 and right
						// becomes 30; typing left 250 gives left 210 and right 0.
						updMarginLeft.Value = Math.Min( updMarginLeft.Value, updSizeWidth.Value );
						updMarginRight.Value = updSizeWidth.Value - updMarginLeft.Value;
					}
				}
				else
				{
					if ( updSizeHeight.Value < updMarginLeft.Value + updMarginRight.Value )
					{
						updMarginLeft.Value = Math.Min( updMarginLeft.Value, updSizeHeight.Value );
						updMarginRight.Value = updSizeHeight.Value - updMarginLeft.Value;
					}
				}
				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				_loadFlag = true;
			}
		}

		/// <summary>
		/// 余白（右）に値をセットした場合のイベントです。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		/// <remarks>
		/// 余白を超えたサイズならば最大サイズを返します
		/// </remarks>
		private void updMarginRight_ValueChanged( object sender, EventArgs e )
		{
			if ( _loadFlag == false )
				return;

			try
			{
				_loadFlag = false;

				if ( radioPortrait.Checked )
				{
					if ( updSizeWidth.Value < updMarginLeft.Value + updMarginRight.Value )
					{
						// Mirrors the left handler: right is capped at the side and left takes the
						// rest. For example, width 210, left 50 and right typed as 190 leaves left
						// at 20.
						updMarginRight.Value = Math.Min( updMarginRight.Value, updSizeWidth.Value );
						updMarginLeft.Value = updSizeWidth.Value - updMarginRight.Value;
					}
				}
				else
				{
					if ( updSizeHeight.Value < updMarginLeft.Value + updMarginRight.Value )
					{
						updMarginRight.Value = Math.Min( updMarginRight.Value, updSizeHeight.Value );
						updMarginLeft.Value = updSizeHeight.Value - updMarginRight.Value;
					}
				}
				DrawPreview();
				panelPreview.Refresh();
			}
			finally
			{
				_loadFlag = true;
			}
		}

		/// <summary>
		/// Copies the control values back into the fields and closes with DialogResult.OK; any
		/// field not written here keeps its earlier value.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			PaperKindListItem pkli = (PaperKindListItem)comboPaperKind.SelectedItem;
			_paperKind = pkli.PaperKind;

			// Any state other than landscape checked is stored as Portrait.
			if ( radioLandscape.Checked )
				_paperOrientation = PaperOrientation.LandScape;
			else
				_paperOrientation = PaperOrientation.Portrait;

			// The size is stored only for Custom, truncated to whole millimetres; for listed kinds
			// _paperSize keeps its previous value.
			if ( _paperKind == PaperKind.Custom )
			{
				_paperSize.Width = (int)updSizeWidth.Value;
				_paperSize.Height = (int)updSizeHeight.Value;
			}
			_colCount = (int)updColCount.Value;
			_rowCount = (int)updRowCount.Value;
			_margin = checkMargin.Checked;
			// Margin sizes are stored only when margins are on. Turning margins off keeps the
			// previous sizes, while _margin records that they are off.
			if ( _margin )
			{
				_marginSize.Top = (int)updMarginTop.Value;
				_marginSize.Bottom = (int)updMarginBottom.Value;
				_marginSize.Left = (int)updMarginLeft.Value;
				_marginSize.Right = (int)updMarginRight.Value;
			}
			_drawMargin = checkDrawMargin.Checked;

			this.DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Writes no field, so the properties still hold what the caller set.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Tests both margin pairs against the page side they cross, swapping the width and height
		/// controls for landscape. If either pair is larger than its side, it warns and resets all
		/// four margins to zero. Callers clear _loadFlag first so that those resets don't run the
		/// margin handlers. Equal sums pass, so margins of 105 and 105 on width 210 leave a
		/// zero-width area.
		/// </summary>
		private void CheckMarginSize()
		{
			if ( checkMargin.Checked )
			{
				bool flag = false;
				if ( radioPortrait.Checked )
				{
					if ( updSizeWidth.Value < updMarginRight.Value + updMarginLeft.Value ) 
						flag = true;
					if ( updSizeHeight.Value < updMarginTop.Value + updMarginBottom.Value ) 
						flag = true;
				}
				else
				{
					if ( updSizeHeight.Value < updMarginRight.Value + updMarginLeft.Value ) 
						flag = true;
					if ( updSizeWidth.Value < updMarginTop.Value + updMarginBottom.Value ) 
						flag = true;
				}
				if ( flag )
				{
					MessageBox.Show( this, "余白のサイズが不正なため設定し直してください。", "J.S Draw", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					updMarginTop.Value = 0;
					updMarginBottom.Value = 0;
					updMarginRight.Value = 0;
					updMarginLeft.Value = 0;
				}
			}
		}

		/// <summary>
		/// プレビューを作成します。
		/// </summary>
		/// <remarks>
		/// 最初にバックバッファに描画してから、その画像をパネルに出力するようにします
		/// </remarks>
		private void DrawPreview()
		{
			// The controls hold the portrait width and height, so landscape swaps them to get the
			// page as drawn.
			int paperWidth = this.radioPortrait.Checked ? (int)updSizeWidth.Value : (int)updSizeHeight.Value; // 縦横を判定して用紙の幅を取得
			int paperHeight = this.radioPortrait.Checked ? (int)updSizeHeight.Value : (int)updSizeWidth.Value; //縦横を判定して用紙の高さを取得

			// Every margin is zero when margins are off, so the sizes below reduce to the bare
			// paper grid.
			Margins margin = new Margins(
				checkMargin.Checked == true ? (int)updMarginLeft.Value : 0,
				checkMargin.Checked == true ? (int)updMarginTop.Value : 0,
				checkMargin.Checked == true ? (int)updMarginRight.Value : 0,
				checkMargin.Checked == true ? (int)updMarginBottom.Value : 0
			);

			// Margins surround the whole assembled print once, not each sheet. For A4 portrait
			// with 10 mm on every side and 2 columns by 1 row: one sheet is 190 × 277, all sheets
			// are 380 × 277, and the output is 400 × 297.
			Size paperOneSize = new Size(paperWidth - (margin.Left + margin.Right), paperHeight - (margin.Top + margin.Bottom));	// 1枚当りの実際のサイズ
			Size paperAllSize = new Size(paperOneSize.Width * (int)updColCount.Value, paperOneSize.Height * (int)updRowCount.Value);	// 設定した枚数から算出した印刷物のサイズ
			Size output = new Size(paperAllSize.Width + margin.Left + margin.Right, paperAllSize.Height + margin.Top + margin.Bottom);	// 余白足した印刷物のサイズ

			// A fixed area inside the 320 × 320 bitmap that leaves room above and to the left for
			// the dimension lines and labels.
			Rectangle panelRect = new Rectangle(60, 30, 240, 270);	// プレビューを描画するパネルのサイズ
			float outputAspect = (float)output.Width / (float)output.Height;	// 印刷物の縦横比
			float panelAspect = (float)panelRect.Width / (float)panelRect.Height;	// パネルの縦横比

			Rectangle prevRect = panelRect, maigRect = panelRect;
			// Fits the output into the area while keeping its aspect ratio. An output that is
			// relatively wider fills the width and is centred vertically; otherwise it fills the
			// height and is centred horizontally. For 400 × 297, 1.347 > 0.889, so the height is
			// 240 / 400 × 297 = 178 px and Y = 30 + (270 − 178) / 2 = 76.
			if ( panelAspect < outputAspect )
			{
				prevRect.Height = (int)(((float)panelRect.Width / (float)output.Width) * output.Height);
				prevRect.Y = panelRect.Y + (panelRect.Height - prevRect.Height) / 2;
			}
			else
			{
				prevRect.Width = (int)(((float)panelRect.Height / (float)output.Height) * (float)output.Width);
				prevRect.X = panelRect.X + (panelRect.Width - prevRect.Width) / 2;
			}

			Margins previewMargin;
			if ( checkMargin.Checked )
			{
				// Each margin scales by the same pixels-per-millimetre ratio as the page, for
				// example 240 px / 400 mm × 10 mm = 6 px.
				previewMargin = new Margins(
					(int)((decimal)prevRect.Width / ((decimal)output.Width) * updMarginLeft.Value),
					(int)((decimal)prevRect.Height / ((decimal)output.Height) * updMarginTop.Value),
					(int)((decimal)prevRect.Width / ((decimal)output.Width) * updMarginRight.Value),
					(int)((decimal)prevRect.Height / ((decimal)output.Height) * updMarginBottom.Value)
				);
				// maigRect is the area inside the margins, and the sheet dividers below are spaced
				// across it.
				maigRect = new Rectangle(prevRect.X + previewMargin.Left, prevRect.Y + previewMargin.Top,
					prevRect.Width - (previewMargin.Left + previewMargin.Right), prevRect.Height - (previewMargin.Top + previewMargin.Bottom));
			}
			else
			{
				maigRect = prevRect;
			}

			// Paint locks the same bitmap before copying it.
			lock(_previewBmp)
			{
				using ( Graphics bg = Graphics.FromImage(_previewBmp) )
				{
					// The whole bitmap is redrawn each time, so nothing from the previous preview
					// remains.
					bg.Clear( Color.White );
					bg.PageUnit = GraphicsUnit.Pixel;
					bg.SmoothingMode = SmoothingMode.None;
					// Centres each label in the rectangle it is given.
					StringFormat sf = new StringFormat();
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					
					// 横の寸法線
					Pen p = new Pen( Color.Black, 1 );
					// Arrowheads go at both ends of the dimension lines; the short extension lines
					// use the plain black pen.
					p.StartCap = LineCap.ArrowAnchor;
					p.EndCap = LineCap.ArrowAnchor;
					bg.DrawLine(Pens.Black, prevRect.Left, prevRect.Top - 12, prevRect.Left, prevRect.Top - 2);
					bg.DrawLine(Pens.Black, prevRect.Right, prevRect.Top - 12, prevRect.Right, prevRect.Top - 2);
					// The horizontal dimension line sits 7 px above the page, between extension
					// lines that rise 2 to 12 px above its corners.
					bg.DrawLine(p, prevRect.Left + 2, prevRect.Top - 7, prevRect.Right - 2, prevRect.Top - 7);
					// Shows the full output width, margins included, centred over the whole
					// drawing area 25 px above the page.
					bg.DrawString(String.Format("{0}㎜", output.Width), this.Font, Brushes.Black, new Rectangle(panelRect.Left, prevRect.Top - 25, panelRect.Width, 15), sf);
					
					// 縦の寸法線
					bg.DrawLine(Pens.Black, prevRect.Left - 12, prevRect.Top, prevRect.Left - 2, prevRect.Top);
					// The vertical dimension mirrors the horizontal one along the left side.
					bg.DrawLine(Pens.Black, prevRect.Left - 12, prevRect.Bottom, prevRect.Left - 2, prevRect.Bottom);
					bg.DrawLine(p, prevRect.Left - 7, prevRect.Top + 2, prevRect.Left - 7, prevRect.Bottom - 2);
					// The height label is centred in a 55 px column to the left of the page.
					bg.DrawString(String.Format("{0}㎜", output.Height), this.Font, Brushes.Black, new Rectangle(prevRect.Left - 55, panelRect.Top, 55, panelRect.Height), sf);

					// 印刷物の描画
					bg.FillRectangle(Brushes.LightGray, new Rectangle(prevRect.X + 5, prevRect.Y + 5, prevRect.Width, prevRect.Height));
					// The gray rectangle drawn first, offset by 5 px, stays visible only along the
					// right and bottom edges as a shadow.
					bg.FillRectangle(Brushes.White, prevRect);
					bg.DrawRectangle(Pens.Black, prevRect);

					// マージンの描画
					if (checkMargin.Checked && checkDrawMargin.Checked)
					{
						// The dotted outline is drawn only when margins are on and are also chosen
						// to be shown.
						Pen pm = new Pen(Color.Black, 1);
						pm.DashStyle = DashStyle.Dot;
						bg.DrawRectangle(pm, maigRect);
					}

					// 列の用紙
					if ( 1 < updColCount.Value )
					{
						// Columns split the margin area evenly, and each divider runs the full
						// page height. With maigRect 228 px wide and 3 columns, the lines fall 76
						// and 152 px from its left edge.
						decimal paw = (decimal)maigRect.Width / updColCount.Value;
						for ( int i = 1; i < updColCount.Value; ++i )
						{
							int px = maigRect.X + (int)((decimal)i * paw);
							bg.DrawLine( Pens.Gray, px, prevRect.Top, px, prevRect.Bottom );
						}
					}
					// 行の用紙
					if ( 1 < updRowCount.Value )
					{
						// Rows do the same across the margin area's height, with lines spanning
						// the full page width.
						decimal pah = (decimal)maigRect.Height / updRowCount.Value;
						for ( int i = 1; i < updRowCount.Value; ++i )
						{
							int py = maigRect.Y + (int)((decimal)i * pah);
							bg.DrawLine( Pens.Gray, prevRect.Left, py, prevRect.Right, py );
						}
					}
				}
			}
		}

		/// <summary>
		/// パネルを描画します。
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">PaintEventArgs</param>
		private void panelPreview_Paint( object sender, PaintEventArgs e )
		{
			// Only copies the back buffer, so a change shows only after DrawPreview has run; this
			// is why each handler calls it before Refresh.
			if ( _previewBmp != null )
			{
				lock ( _previewBmp )
				{
					e.Graphics.DrawImage( _previewBmp, 0, 0 );
				}
			}
		}
		#endregion

		#region "private class"

		/// <summary>
		/// 用紙設定のシンボリック定数を保持する構造体
		/// </summary>
		private struct PaperKindListItem
		{
			/// <summary>
			/// PaperKind
			/// </summary>
			public PaperKind PaperKind;

			/// <summary>
			/// PaperSize
			/// </summary>
			public Size PaperSize;

			/// <summary>
			/// PaperName
			/// </summary>
			public string PaperName;

			/// <summary>
			/// 用紙設定のシンボリック定数を保持する構造体
			/// </summary>
			/// <param name="paperKind"></param>
			/// <param name="paperSize"></param>
			/// <param name="paperName"></param>
			public PaperKindListItem( PaperKind paperKind, Size paperSize, string paperName )
			{
				// Custom uses Size.Empty, and neither Load nor the kind combo reads a size from
				// it.
				this.PaperKind = paperKind;
				this.PaperSize = paperSize;
				this.PaperName = paperName;
			}

			/// <summary>
			/// 名前を文字列で取得
			/// </summary>
			/// <returns>string</returns>
			public override string ToString()
			{
				// The combo box shows this text for each item.
				return this.PaperName;
			}
		}

		#endregion

		#region "private member"

		// 初期化フラグ
		protected bool _loadFlag;

		// 用紙サイズ設定定数
		protected PaperKind _paperKind;

		// 用紙向き設定定数
		protected PaperOrientation _paperOrientation;

		// 用紙サイズ
		protected SizeF _paperSize;

		// 用紙列数
		protected int _colCount;

		// 用紙行数
		protected int _rowCount;

		// 余白の有無
		protected bool _margin;

		// 余白の図示
		private bool _drawMargin;

		// 余白サイズ 
		protected MarginsF _marginSize;

		// Bitmap object (for Preview)
		protected Bitmap _previewBmp;
		#endregion

	}
}
