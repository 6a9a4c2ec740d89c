/*
 * Holds shared helpers and one editing control: message templates formatted on demand, a static
 * exception log that rotates itself, and a user control for choosing the start and end anchor
 * shapes and sizes of a set of anchor data. MessageDef.GetMessage turns a template and optional
 * arguments into text, and falls back to the raw template if formatting fails. LogWriter must
 * first be given a file path; after that, each exception is appended with a timestamp, once any
 * oversized log has been renamed to a single backup. AnchorPropertyPanel receives arrays of
 * AnchorDataSet through two properties, shows the first item's values, and writes each user edit
 * back into every item between a pair of begin and end events. One loading flag keeps the values
 * the panel pushes into its own controls from being written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.IO;
using JsDrawControl;
using JsDrawControl.DataSet;

namespace JsDraw
{
    /// <summary>
    /// メッセージ内容定義
    /// </summary>
    class MessageDef
    {
        /// <summary>
        /// Error message templates; each {0} is filled in by GetMessage with a detail value, and a
        /// template used without arguments keeps the literal {0}.
        /// </summary>
        public const string E001001 = "保存に失敗しました。\n{0}";
        public const string E001002 = "読み込みに失敗しました。\n{0}";
        public const string E001003 = "指定されたファイルが存在しません。\n{0}";
        public const string E001004 = "指定されたイメージファイルが読み込めません。\n{0}";

        /// <summary>
        /// Confirmation and information templates; I001002 has no placeholder, so GetMessage
        /// returns it unchanged whether or not arguments are passed.
        /// </summary>
        public const string I001001 = "{0} の内容が変更されていますが保存しますか？";
        public const string I001002 = "読み込んだファイルは形式が古いです。最新形式に変換しますか？\n※J.S パズル用のデータを作成する場合には変換しないでください。";
        public const string I001003 = "指定されたファイルはすでに開かれています。\n{0}";

        /// <summary>
        /// メッセージ取得
        /// </summary>
        /// <param name="message">メッセージ文字列</param>
        /// <param name="param">変換用パラメータ</param>
        /// <returns></returns>
        public static string GetMessage(string message, params object[] param)
        {

            // Starts as the raw template so the method returns the template itself whenever
            // formatting is skipped or fails.
            string msg = message;

            try
            {
                // A null or empty argument array skips String.Format, so braces are kept
                // literally; for example, GetMessage(E001001) returns the text with {0} still in
                // it.
                if (param == null || param.Length == 0)
                {
                    msg = message;
                }
                else
                {
                    // Extra arguments are ignored, while a placeholder index beyond param.Length
                    // or a malformed brace throws a FormatException, which is handled below.
                    msg = String.Format(message, param);
                }
            }
            catch (Exception ex)
            {
                // Formatting failures are reported only to the debug output; the caller still gets
                // the unformatted template and never sees the exception.
                Debug.WriteLine("メッセージフォーマットエラー ex[" + ex.Message + "]");
                msg = message;
            }

            return msg;
        }
    }
    /// <summary>
    /// Static exception logger: WriteExceptionLog does nothing until Initialize has been called
    /// with a file path, and every error raised while writing or rotating is swallowed, so logging
    /// never throws to the caller.
    /// </summary>
    public class LogWriter
    {
        /// <summary>
        /// Rotation threshold in bytes: 1024 * 1000 = 1,024,000, compared with the file's length
        /// before each write.
        /// </summary>
        private const int MAX_LOG_FILE_SIZE = 1024 * 1000;

        /// <summary>
        /// Stays false until Initialize runs; the class keeps only static state, so this flag and
        /// the path are shared by all callers.
        /// </summary>
        protected static bool _initFlag = false;

        protected static string _logFileName = string.Empty;

        
        /// <summary>
        /// A later call replaces the path, so later writes go to the newest file name; the path
        /// itself is not checked here.
        /// </summary>
        public static void Initialize(string logFileName)
        {
            _initFlag = true;
            _logFileName = logFileName;
        }

        public static void WriteExceptionLog(Exception ex)
        {
            try
            {
                // Before Initialize has run, the call silently does nothing, so exceptions logged
                // before then are dropped.
                if (!_initFlag) return;

                // Rotation happens before the stream opens, so an oversized log is first moved
                // aside and the Append below then creates a fresh file.
                CheckFileSize();
                // Append mode creates the file if it is absent and places each write at its end.
                using (FileStream fs = new FileStream(_logFileName, FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // Each entry is a local-time timestamp line with milliseconds, followed by
                        // the exception's full ToString text, which includes the stack trace and
                        // any inner exceptions.
                        sw.WriteLine(string.Format("[{0:yyyy/MM/dd HH:mm:ss.fff}]", DateTime.Now));
                        sw.WriteLine(ex.ToString());
                        sw.Close();
                        sw.Dispose();
                    }
                    fs.Close();
                    fs.Dispose();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Keeps at most one backup: when the current log exceeds the limit it becomes
        /// &lt;name&gt;.old, replacing any earlier backup. Errors are ignored here, and the caller
        /// then appends to whichever file is still in place.
        /// </summary>
        private static void CheckFileSize()
        {
            try
            {
                if (File.Exists(_logFileName))
                {
                    FileInfo fi = new FileInfo(_logFileName);
                    // The comparison is strictly greater, so a file of exactly 1,024,000 bytes is
                    // still appended to; a log can therefore pass the limit by up to one entry
                    // before the next write rotates it.
                    if (fi.Length > MAX_LOG_FILE_SIZE)
                    {
                        // For a log named app.log, the backup is app.log.old.
                        string bkupFileName = _logFileName + ".old";
                        if (File.Exists(bkupFileName))
                        {
                            // File.Move throws if the target exists, so the old backup has to be
                            // removed first.
                            File.Delete(bkupFileName);
                        }
                        File.Move(_logFileName, bkupFileName);
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// プロパティパネル(矢印端点)
    /// </summary>
    public class AnchorPropertyPanel : UserControl
    {
        /// <summary>線先端幅</summary>
        private const float LINE_CAP_SIZE = 5.0f;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NumericUpDown updStartSize;
        private System.Windows.Forms.ComboBox comboStartStyle;
        private System.Windows.Forms.ComboBox comboEndStyle;
        private System.Windows.Forms.NumericUpDown updEndSize;

        /// <summary>
        /// Start-point anchors currently bound to the panel; edits from the controls are written
        /// straight into these objects, and null means nothing is bound.
        /// </summary>
        private JsDrawControl.DataSet.AnchorDataSet[] _startItems;
        private JsDrawControl.DataSet.AnchorDataSet[] _endItems;

        /// <summary>
        /// Guards the change handlers and is shared by both ends. It is false during construction
        /// and while a setter pushes values into the controls, so those programmatic changes are
        /// neither written back to the data nor reported through the events.
        /// </summary>
        private bool _load;
		/// <summary>
		/// 値変更(開始)イベント
		/// </summary>
		public event EventHandler<EventArgs> BeginPropertyValueChange;

		/// <summary>
		/// 値変更(終了)イベント
		/// </summary>
		public event EventHandler<EventArgs> EndPropertyValueChange;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four controls: a style combo and a size box for the start point on the left,
        /// then the same pair for the end point on the right. The combos are owner-drawn drop-down
        /// lists, so each style appears as a sample line, and the size boxes show two decimal
        /// places.
        /// </summary>
        private void InitializeComponent()
        {
            this.updStartSize = new System.Windows.Forms.NumericUpDown();
            this.comboStartStyle = new System.Windows.Forms.ComboBox();
            this.comboEndStyle = new System.Windows.Forms.ComboBox();
            this.updEndSize = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.updStartSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updEndSize)).BeginInit();
            this.SuspendLayout();
            // 
            // updStartSize
            // 
            this.updStartSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.updStartSize.DecimalPlaces = 2;
            this.updStartSize.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.updStartSize.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.updStartSize.Location = new System.Drawing.Point(64, 3);
            this.updStartSize.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.updStartSize.Name = "updStartSize";
            this.updStartSize.Size = new System.Drawing.Size(67, 20);
            this.updStartSize.TabIndex = 2;
            this.updStartSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.updStartSize.Value = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.updStartSize.ValueChanged += new System.EventHandler(this.updStartSize_ValueChanged);
            // 
            // comboStartStyle
            // 
            this.comboStartStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboStartStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboStartStyle.FormattingEnabled = true;
            this.comboStartStyle.Location = new System.Drawing.Point(1, 3);
            this.comboStartStyle.Name = "comboStartStyle";
            this.comboStartStyle.Size = new System.Drawing.Size(60, 20);
            this.comboStartStyle.TabIndex = 1;
            this.comboStartStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboStartStyle_DrawItem);
            this.comboStartStyle.SelectedIndexChanged += new System.EventHandler(this.comboStartStyle_SelectedIndexChanged);
            // 
            // comboEndStyle
            // 
            this.comboEndStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboEndStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEndStyle.FormattingEnabled = true;
            this.comboEndStyle.Location = new System.Drawing.Point(135, 3);
            this.comboEndStyle.Name = "comboEndStyle";
            this.comboEndStyle.Size = new System.Drawing.Size(60, 20);
            this.comboEndStyle.TabIndex = 3;
            this.comboEndStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboEndStyle_DrawItem);
            this.comboEndStyle.SelectedIndexChanged += new System.EventHandler(this.comboEndStyle_SelectedIndexChanged);
            // 
            // updEndSize
            // 
            this.updEndSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.updEndSize.DecimalPlaces = 2;
            this.updEndSize.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.updEndSize.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.updEndSize.Location = new System.Drawing.Point(197, 3);
            this.updEndSize.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.updEndSize.Name = "updEndSize";
            this.updEndSize.Size = new System.Drawing.Size(67, 20);
            this.updEndSize.TabIndex = 4;
            this.updEndSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.updEndSize.Value = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.updEndSize.ValueChanged += new System.EventHandler(this.updEndSize_ValueChanged);
            // 
            // AnchorPropertyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.updEndSize);
            this.Controls.Add(this.comboEndStyle);
            this.Controls.Add(this.updStartSize);
            this.Controls.Add(this.comboStartStyle);
            this.Name = "AnchorPropertyPanel";
            this.Size = new System.Drawing.Size(302, 35);
            ((System.ComponentModel.ISupportInitialize)(this.updStartSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updEndSize)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Both combos must hold the same AnchorStyle values with None first, because the setters
        /// reset to index 0 and the draw handlers cast each item back to AnchorStyle.
        /// </summary>
        public AnchorPropertyPanel()
        {
            InitializeComponent();

            // There are 23 styles in display order, and the setters find a style among these boxed
            // items by value when they assign SelectedItem.
            comboStartStyle.Items.Add(AnchorStyle.None);
            comboStartStyle.Items.Add(AnchorStyle.ArrowAnchor90);
            comboStartStyle.Items.Add(AnchorStyle.ArrowAnchor75);
            comboStartStyle.Items.Add(AnchorStyle.ArrowAnchor60);
            comboStartStyle.Items.Add(AnchorStyle.ArrowAnchor45);
            comboStartStyle.Items.Add(AnchorStyle.ArrowAnchor30);
            comboStartStyle.Items.Add(AnchorStyle.CrossAnchor);
            comboStartStyle.Items.Add(AnchorStyle.TriangulAnchor90);
            comboStartStyle.Items.Add(AnchorStyle.TriangulAnchor75);
            comboStartStyle.Items.Add(AnchorStyle.TriangulAnchor60);
            comboStartStyle.Items.Add(AnchorStyle.TriangulAnchor45);
            comboStartStyle.Items.Add(AnchorStyle.TriangulAnchor30);
            comboStartStyle.Items.Add(AnchorStyle.SquareAnchor);
            comboStartStyle.Items.Add(AnchorStyle.DiamondAnchor);
            comboStartStyle.Items.Add(AnchorStyle.CircleAnchor);
            comboStartStyle.Items.Add(AnchorStyle.FillTriangulAnchor90);
            comboStartStyle.Items.Add(AnchorStyle.FillTriangulAnchor75);
            comboStartStyle.Items.Add(AnchorStyle.FillTriangulAnchor60);
            comboStartStyle.Items.Add(AnchorStyle.FillTriangulAnchor45);
            comboStartStyle.Items.Add(AnchorStyle.FillTriangulAnchor30);
            comboStartStyle.Items.Add(AnchorStyle.FillSquareAnchor);
            comboStartStyle.Items.Add(AnchorStyle.FillDiamondAnchor);
            comboStartStyle.Items.Add(AnchorStyle.FillCircleAnchor);

            // Same list and order as the start combo, so index 0 is None here too.
            comboEndStyle.Items.Add(AnchorStyle.None);
            comboEndStyle.Items.Add(AnchorStyle.ArrowAnchor90);
            comboEndStyle.Items.Add(AnchorStyle.ArrowAnchor75);
            comboEndStyle.Items.Add(AnchorStyle.ArrowAnchor60);
            comboEndStyle.Items.Add(AnchorStyle.ArrowAnchor45);
            comboEndStyle.Items.Add(AnchorStyle.ArrowAnchor30);
            comboEndStyle.Items.Add(AnchorStyle.CrossAnchor);
            comboEndStyle.Items.Add(AnchorStyle.TriangulAnchor90);
            comboEndStyle.Items.Add(AnchorStyle.TriangulAnchor75);
            comboEndStyle.Items.Add(AnchorStyle.TriangulAnchor60);
            comboEndStyle.Items.Add(AnchorStyle.TriangulAnchor45);
            comboEndStyle.Items.Add(AnchorStyle.TriangulAnchor30);
            comboEndStyle.Items.Add(AnchorStyle.SquareAnchor);
            comboEndStyle.Items.Add(AnchorStyle.DiamondAnchor);
            comboEndStyle.Items.Add(AnchorStyle.CircleAnchor);
            comboEndStyle.Items.Add(AnchorStyle.FillTriangulAnchor90);
            comboEndStyle.Items.Add(AnchorStyle.FillTriangulAnchor75);
            comboEndStyle.Items.Add(AnchorStyle.FillTriangulAnchor60);
            comboEndStyle.Items.Add(AnchorStyle.FillTriangulAnchor45);
            comboEndStyle.Items.Add(AnchorStyle.FillTriangulAnchor30);
            comboEndStyle.Items.Add(AnchorStyle.FillSquareAnchor);
            comboEndStyle.Items.Add(AnchorStyle.FillDiamondAnchor);
            comboEndStyle.Items.Add(AnchorStyle.FillCircleAnchor);


            // Assigning null runs each setter's empty path, leaving all four controls disabled at
            // None and 0 until a selection is supplied; it also sets _load to true, which enables
            // the handlers from then on.
            this.SelectedStartItems = null;
            this.SelectedEndItems = null;
        }

        /// <summary>
        /// 選択データ(開始ポイント)
        /// </summary>
        public AnchorDataSet[] SelectedStartItems
        {
            get
            {
                return _startItems;
            }
            set
            {
                // Suppresses the handlers while the controls are updated below.
                _load = false;

                _startItems = value;

                // When several anchors are bound, only the first one's values are shown, but any
                // later change is applied to all of them.
                if (_startItems != null && 0 < _startItems.Length)
                {
                    comboStartStyle.Enabled = true;
                    updStartSize.Enabled = true;
                    comboStartStyle.SelectedItem = _startItems[0].Style;
                    // The size is converted to decimal for display, for example 5.0 shows as 5.00;
                    // a value outside the box's Minimum to Maximum range makes NumericUpDown throw
                    // ArgumentOutOfRangeException.
                    updStartSize.Value = (decimal)_startItems[0].Size;
                }
                else
                {
                    // The controls stay disabled while nothing is bound, which keeps the user from
                    // triggering the handlers, since those loop over the array without a null
                    // check.
                    comboStartStyle.Enabled = false;
                    updStartSize.Enabled = false;
                    // Index 0 is None, the first item the constructor adds.
                    comboStartStyle.SelectedIndex = 0;
                    updStartSize.Value = 0;
                }

                // Set back only at the end, so the SelectedIndexChanged and ValueChanged events
                // raised by the assignments above were ignored.
                _load = true;
            }
        }
        /// <summary>
        /// 選択データ(終了ポイント)
        /// </summary>
        public  AnchorDataSet[] SelectedEndItems
        {
            get
            {
                return _endItems;
            }
            set
            {
                // Same sequence as SelectedStartItems, applied to the end-point controls and
                // _endItems.
                _load = false;

                _endItems = value;

                if (_endItems != null && 0 < _endItems.Length)
                {
                    comboEndStyle.Enabled = true;
                    updEndSize.Enabled = true;
                    comboEndStyle.SelectedItem = _endItems[0].Style;
                    updEndSize.Value = (decimal)_endItems[0].Size;
                }
                else
                {
                    comboEndStyle.Enabled = false;
                    updEndSize.Enabled = false;
                    comboEndStyle.SelectedIndex = 0;
                    updEndSize.Value = 0;
                }

                _load = true;
            }
        }

        #region イベント

        /// <summary>
        /// 左端面コンボボックス ドローイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboStartStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            //// 背景を描画します
            e.DrawBackground();
            // The index is -1 when the combo paints with no item selected; only the background is
            // drawn in that case.
            if (e.Index >= 0)
            {
                // Pen を色付けます
                Pen p = new Pen(comboStartStyle.Enabled ? Color.Black : Color.Gray, 1);

                //
                // 項目にあった Anchor を、
                // Pen に追加します
                //
                ComboBox combo = (ComboBox)sender;
                // Each item is an AnchorStyle value; the matching factory builds a cap at the
                // preview size LINE_CAP_SIZE and puts it on the pen's start, which is the left end
                // of the line drawn below.
                switch ((AnchorStyle)combo.Items[e.Index])
                {
                    // None draws nothing beyond the background, so that entry appears blank in the
                    // list.
                    case AnchorStyle.None:
                        return;

                    case AnchorStyle.ArrowAnchor90:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor90(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor75:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor75(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor60:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor60(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor45:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor45(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor30:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor30(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.CrossAnchor:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateCrossAnchor(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.TriangulAnchor90:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor90(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor75:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor75(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor60:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor60(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor45:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor45(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor30:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor30(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.SquareAnchor:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateSquareAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.DiamondAnchor:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateDiamondAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.CircleAnchor:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateCircleAnchor(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.FillTriangulAnchor90:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor90(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor75:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor75(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor60:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor60(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor45:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor45(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor30:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor30(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.FillSquareAnchor:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillSquareAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillDiamondAnchor:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillDiamondAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillCircleAnchor:
                        p.CustomStartCap = JsDrawControl.Util.CustomCap.CreateFillCircleAnchor(LINE_CAP_SIZE);
                        break;
                }

                //
                // 真ん中の位置を描画します
                //
                int my = e.Bounds.Y + e.Bounds.Height / 2;
                // The line runs along the vertical centre. For Bounds X=0, Y=20, Width=60,
                // Height=16 it goes from (8, 28) to (55, 28); the wider 8-pixel inset is on the
                // left, where the start cap is drawn.
                e.Graphics.DrawLine(p, e.Bounds.X + 8, my, e.Bounds.Right - 5, my);
            }
        }
        /// <summary>
        /// 右端面コンボボックス ドローイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboEndStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            //// 背景を描画します
            e.DrawBackground();
            // Same flow as the start combo, except that each cap goes on the pen's end.
            if (e.Index >= 0)
            {
                // Pen を色付けます
                Pen p = new Pen(comboEndStyle.Enabled ? Color.Black : Color.Gray, 1);

                //
                // 項目にあった Anchor を、
                // Pen に追加します
                //
                ComboBox combo = (ComboBox)sender;
                switch ((AnchorStyle)combo.Items[e.Index])
                {
                    // Returns before drawing any line, so the None entry shows only its
                    // background.
                    case AnchorStyle.None:
                        return;

                    case AnchorStyle.ArrowAnchor90:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor90(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor75:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor75(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor60:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor60(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor45:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor45(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.ArrowAnchor30:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateArrowAnchor30(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.CrossAnchor:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateCrossAnchor(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.TriangulAnchor90:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor90(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor75:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor75(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor60:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor60(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor45:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor45(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.TriangulAnchor30:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateTriangulAnchor30(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.SquareAnchor:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateSquareAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.DiamondAnchor:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateDiamondAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.CircleAnchor:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateCircleAnchor(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.FillTriangulAnchor90:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor90(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor75:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor75(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor60:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor60(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor45:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor45(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillTriangulAnchor30:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillTriangulAnchor30(LINE_CAP_SIZE);
                        break;

                    case AnchorStyle.FillSquareAnchor:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillSquareAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillDiamondAnchor:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillDiamondAnchor(LINE_CAP_SIZE);
                        break;
                    case AnchorStyle.FillCircleAnchor:
                        p.CustomEndCap = JsDrawControl.Util.CustomCap.CreateFillCircleAnchor(LINE_CAP_SIZE);
                        break;
                }


                //// 真ん中の位置を描画します
                int my = e.Bounds.Y + e.Bounds.Height / 2;
                // Mirrors the start preview with the 8-pixel inset on the right, where the end cap
                // sits; for X=0 and Width=60 the line runs from 5 to 52.
                e.Graphics.DrawLine(p, e.Bounds.X + 5, my, e.Bounds.Right - 8, my);
            }
        }
        /// <summary>
        /// 左端面コンボボックス デフォルトのエントイイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboStartStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes made while a setter is loading values.
            if (!_load) return;
			// Each edit is bracketed: BeginPropertyValueChange fires before any anchor is modified
			// and EndPropertyValueChange after all are updated, so subscribers can observe the
			// data before and after the change.
			if (BeginPropertyValueChange != null)
			{
				BeginPropertyValueChange(this, new EventArgs());
			}
			// Relies on _startItems being non-empty, which holds because the combo is enabled only
			// then; every bound anchor receives the same style.
			foreach (AnchorDataSet anchor in _startItems)
            {
                anchor.Style = (AnchorStyle)comboStartStyle.SelectedItem ;
            }
			if (EndPropertyValueChange != null)
			{
				EndPropertyValueChange(this, new EventArgs());
			}
		}
        /// <summary>
        /// 右端面コンボボックス デフォルトのエントイイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboEndStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same begin, update and end sequence as the start-point handler, applied to
            // _endItems.
            if (!_load) return;
			if (BeginPropertyValueChange != null)
			{
				BeginPropertyValueChange(this, new EventArgs());
			}
			foreach (AnchorDataSet anchor in _endItems)
            {
                anchor.Style = (AnchorStyle)comboEndStyle.SelectedItem ;
            }
			if (EndPropertyValueChange != null)
			{
				EndPropertyValueChange(this, new EventArgs());
			}
		}
        /// <summary>
        /// 左端面の先端幅変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updStartSize_ValueChanged(object sender, EventArgs e)
        {
            // ValueChanged fires on every change of Value, so each arrow click produces its own
            // begin and end pair.
            if (!_load) return;
			if (BeginPropertyValueChange != null)
			{
				BeginPropertyValueChange(this, new EventArgs());
			}
			foreach (AnchorDataSet anchor in _startItems)
            {
                // The decimal is narrowed to float: 0.25 converts exactly, while a value such as
                // 0.10 becomes the nearest float.
                anchor.Size = (float)updStartSize.Value;
            }
			if (EndPropertyValueChange != null)
			{
				EndPropertyValueChange(this, new EventArgs());
			}
		}
        /// <summary>
        /// 右端面の先端幅変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updEndSize_ValueChanged(object sender, EventArgs e)
        {
            // Same as updStartSize_ValueChanged, but writes to the end-point anchors.
            if (!_load) return;
			if (BeginPropertyValueChange != null)
			{
				BeginPropertyValueChange(this, new EventArgs());
			}
			foreach (AnchorDataSet anchor in _endItems)
            {
                anchor.Size = (float)updEndSize.Value;
            }
			if (EndPropertyValueChange != null)
			{
				EndPropertyValueChange(this, new EventArgs());
			}
		}
        #endregion

    }
}
