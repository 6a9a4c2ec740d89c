/*
 * Main window of the drawing application: it hosts DesignPanel documents in jscSplitPanel and
 * sends menu and toolbar commands to the Drawview of the panel held in _activePanel. Startup
 * copies toolbar and pane visibility from Program.Config into the View menu checks. It then opens
 * a file named on the command line, or calls NewDoc when no panel exists, and calls
 * SetFileHistMenu and SetShortCutList. Most command handlers return early when _activePanel is
 * null and otherwise hand straight off to Drawview. Page setup and printing work only when the
 * active view's Panel is a PaperPanel. Closing offers each changed panel for saving, and once
 * closed the window layout is written back to Program.Config.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;

using JsDrawControl;
using JsDrawControl.Item;
using JsDrawControl.ShortCut;
using JsDrawControl.Panel;


namespace JsDraw
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Multiplying a millimetre value by this gives 100 / 25.4 per millimetre, so 10 mm becomes
		/// about 39.37. That matches hundredths of an inch, the unit System.Drawing.Printing uses
		/// for sizes and margins.
		/// </summary>
		private const float MM_INCHE = 3.937008f;	// 3.937008f mmをinchに変換する 定数
        /// <summary>
        /// Set false in the constructor and true in MainForm_Load only after the View menu checks,
        /// SetToolView and the status texts are set up, just before any command-line file is read.
        /// </summary>
        private bool _eventFlag = false;
        /// <summary>
        /// Holds the five recent-file menu items in display order (1 to 5), filled in the
        /// constructor after InitializeComponent has created them.
        /// </summary>
        private ToolStripMenuItem[] _fileHistory = null;
        private bool _chgPropertyStartFlag = false;
        private DesignPanel _activePanel = null;
        /// <summary>
        /// Starts at the construction time, so it always holds a valid timestamp even before any
        /// list selection event has occurred.
        /// </summary>
        private DateTime _listSelectedChangeEventTime;
        /// <summary>
        /// Built with only a callback, so the timer starts with an infinite due time and period and
        /// does nothing until Change is called on it; its callback runs on a thread-pool thread,
        /// not the UI thread.
        /// </summary>
        private System.Threading.Timer _listSelectedTimer = null;
        private bool _listSelectedTimerFlag = false;
        /// <summary>
        /// One description per shortcut command, filled once in the constructor; Dictionary.Add
        /// throws on a repeated key, so each command may be added only once.
        /// </summary>
        private Dictionary<ShortCutCommand, string> _cmdDetail;
		/// <summary>
		/// Print column and row positions both start at 0, the first column and row.
		/// </summary>
		private int _printColIndex = 0;		// 印刷列位置
        private int _printRowIndex = 0;		// 印刷行位置
        /// <summary>
        /// Designer-managed controls below are created and laid out by InitializeComponent; they
        /// are null until that call has run.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuNew;
        private System.Windows.Forms.ToolStripMenuItem menuOpen;
        private System.Windows.Forms.ToolStripSeparator menuSplitter1;
        private System.Windows.Forms.ToolStripMenuItem memuSave;
        private System.Windows.Forms.ToolStripMenuItem menuSaveAs;
        private System.Windows.Forms.ToolStripSeparator menuSplitter2;
        private System.Windows.Forms.ToolStripMenuItem menuPageSetting;
        private System.Windows.Forms.ToolStripMenuItem menuPrint;
        private System.Windows.Forms.ToolStripSeparator menuSplitter3;
        private System.Windows.Forms.ToolStripMenuItem menuFileHistory;
        private System.Windows.Forms.ToolStripMenuItem menuFileHistory1;
        private System.Windows.Forms.ToolStripMenuItem menuFileHistory2;
        private System.Windows.Forms.ToolStripMenuItem menuFileHistory5;
        private System.Windows.Forms.ToolStripMenuItem menuFileHistory4;
        private System.Windows.Forms.ToolStripMenuItem menuFileHistory3;
        private System.Windows.Forms.ToolStripSeparator menuSplitter4;
        private System.Windows.Forms.ToolStripMenuItem menuEnd;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuUndo;
        private System.Windows.Forms.ToolStripMenuItem menuRedo;
        private System.Windows.Forms.ToolStripSeparator menuSplitter7;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
        private System.Windows.Forms.ToolStripMenuItem menuOrderUp;
        private System.Windows.Forms.ToolStripMenuItem menuOrderDown;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpFile;
        private System.Windows.Forms.ToolStripSeparator menuSplitter6;
        private System.Windows.Forms.ToolStripMenuItem menuVersion;
        private System.Windows.Forms.ToolStrip toolMain;
        private System.Windows.Forms.ToolStripButton toolNew;
        private System.Windows.Forms.ToolStripButton toolOpen;
        private System.Windows.Forms.ToolStripButton toolSave;
        private System.Windows.Forms.ToolStripLabel toolMenuSplitter1;
        private System.Windows.Forms.ToolStripButton toolPageSetting;
        private System.Windows.Forms.ToolStripButton toolPrint;
        private System.Windows.Forms.ToolStripLabel toolMenuSplitter2;
        private System.Windows.Forms.ToolStripLabel toolLabelZoom;
        private System.Windows.Forms.ToolStripButton toolZoomOut;
        private System.Windows.Forms.ToolStripComboBox toolZoom;
        private System.Windows.Forms.ToolStripButton toolZoomIn;
        private System.Windows.Forms.ToolStripLabel toolMenuSplitter3;
        private System.Windows.Forms.ToolStripButton toolUndo;
        private System.Windows.Forms.ToolStripButton toolRedo;
        private System.Windows.Forms.ToolStrip toolItem;
        private System.Windows.Forms.ToolStripButton toolItemHand;
        private System.Windows.Forms.ToolStripButton toolItemZoom;
        private System.Windows.Forms.ToolStripButton toolItemSelect;
        private System.Windows.Forms.ToolStripLabel toolItemSplit1;
        private System.Windows.Forms.ToolStripButton toolItemLine;
        private System.Windows.Forms.ToolStripButton toolItemPolyLine;
        private System.Windows.Forms.ToolStripButton toolItemFreeLine;
        private System.Windows.Forms.ToolStripLabel toolItemSplit2;
        private System.Windows.Forms.ToolStripButton toolItemCircle;
        private System.Windows.Forms.ToolStripButton toolItemTriangle;
        private System.Windows.Forms.ToolStripButton toolItemRectangle;
        private System.Windows.Forms.ToolStripButton toolItemRound;
        private System.Windows.Forms.ToolStripButton toolItemPolygon;
        private System.Windows.Forms.ToolStripLabel toolItemSplit3;
        private System.Windows.Forms.ToolStripButton toolItemGroup;
        private System.Windows.Forms.Label labelSplit1;
        private System.Windows.Forms.StatusStrip statusMain;
        private System.Windows.Forms.ToolStripStatusLabel statusMousePoint;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel statusSelectBounds;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel statuslPaperSize;
        private System.Windows.Forms.Label labelSplit3;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.TabControl tabOperation;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.SplitContainer splitItem;
        private System.Windows.Forms.ListView listItem;
        private System.Windows.Forms.Label labelItem;
        private System.Windows.Forms.Label LabelProperty;
        private System.Windows.Forms.ColumnHeader colItemID;
        private System.Windows.Forms.ColumnHeader colItemName;
        private System.Windows.Forms.ColumnHeader colItemLocation;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ImageList imageStatus;
        private System.Windows.Forms.ImageList itemImage;
        private System.Windows.Forms.ToolStripButton toolItemDefault;
        private System.Windows.Forms.ToolStripButton toolItemView;
        private System.Windows.Forms.Label labelSplit5;
        private System.Windows.Forms.ToolStrip toolItemList;
        private System.Windows.Forms.ToolStripButton toolDelete;
        private System.Windows.Forms.Label labelSplit6;
        private System.Windows.Forms.SplitContainer splitHistory;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listHistory;
        private System.Windows.Forms.ColumnHeader ColNum;
        private System.Windows.Forms.ColumnHeader ColCommandName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripButton toolOrderUp;
        private System.Windows.Forms.ToolStripButton toolOrderDown;
        private System.Windows.Forms.ToolStripButton toolSplit6;
        private System.Windows.Forms.RichTextBox textDetail;
        private System.Windows.Forms.ColumnHeader ColItemCount;
        private System.Windows.Forms.ImageList histImage;
        private System.Windows.Forms.ToolStrip toolHistory;
        private System.Windows.Forms.ToolStripButton toolClearHistory;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripLabel toolHistoryCount;
        private System.Windows.Forms.ToolStripSeparator menuSplitter8;
        private System.Windows.Forms.ToolStripMenuItem menuCut;
        private System.Windows.Forms.ToolStripMenuItem menuCopy;
        private System.Windows.Forms.ToolStripMenuItem menuPaste;
        private System.Windows.Forms.ToolStripSeparator menuSplitter9;
        private System.Windows.Forms.ToolStripButton toolErase;
        private System.Windows.Forms.ToolStripButton toolSetting;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private JsControlLibrary.JscSplitPanel jscSplitPanel;
        private System.Windows.Forms.Panel panelProperty;
        private System.Windows.Forms.Label labelLineProperty;
        private LinePropertyPanel propertyLine;
        private FillPropertyPanel propertyFill;
        private System.Windows.Forms.Label labelFillProperty;
        private System.Windows.Forms.ImageList imageProperty;
        private AnchorPropertyPanel propertyAnchor;
        private System.Windows.Forms.Label labelAnchorProperty;
        private System.Windows.Forms.Label labelTextProperty;
        private TextPropertyPanel propertyText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private ImagePropertyPanel propertyImage;
        private System.Windows.Forms.ToolStripMenuItem menuView;
        private System.Windows.Forms.ToolStripMenuItem menuCtrlToolBar;
        private System.Windows.Forms.ToolStripMenuItem menuEditToolBar;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuItemList;
        private System.Windows.Forms.ToolStripMenuItem menuItemProperty;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem menuOpeHistory;
        private System.Windows.Forms.Label labelSplit4;
        private System.Windows.Forms.CheckBox checkGridOver;
        private System.Windows.Forms.CheckBox checkGridDisplay;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonCloseList;
        private System.Windows.Forms.Button buttonCloseProperty;
        private System.Windows.Forms.Button buttonHistClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuShortCut;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textShortCut;
        private System.Windows.Forms.Button buttonShortCutClose;
        private System.Windows.Forms.ToolStripButton toolOrderTop;
        private System.Windows.Forms.ToolStripButton toolOrderBottom;

		/// <summary>
        /// コンストラクタ
        /// </summary>
		public MainForm()
		{
			// Must run first: the _fileHistory entries below copy references to menu items that
			// exist only after InitializeComponent has created them.
			InitializeComponent();
            _eventFlag = false;
            _listSelectedChangeEventTime = DateTime.Now;
            // Passing only the callback leaves the timer disabled, so ListSelectedTimerProc is not
            // invoked until something arms it with Change.
            _listSelectedTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ListSelectedTimerProc));
            _listSelectedTimerFlag = false;
            // The array order, not the field declaration order, defines the history slots:
            // menuFileHistory5 is declared before 4 and 3, but index 0 to 4 map to items 1 to 5.
            _fileHistory = new ToolStripMenuItem[5];
            _fileHistory[0] = menuFileHistory1;
            _fileHistory[1] = menuFileHistory2;
            _fileHistory[2] = menuFileHistory3;
            _fileHistory[3] = menuFileHistory4;
            _fileHistory[4] = menuFileHistory5;
            _chgPropertyStartFlag = false;
            _activePanel = null;
            // Texts are keyed by ShortCutCommand so a command can be looked up for its
            // description; adding a new command here requires a key not already present, or Add
            // throws ArgumentException at construction.
            _cmdDetail = new Dictionary<ShortCutCommand, string>();
			_cmdDetail.Add( ShortCutCommand.Copy, "選択しているアイテムをクリップボードにコピーします。" );
			_cmdDetail.Add( ShortCutCommand.Cut, "選択しているアイテムを切り取ってクリップボードにコピーします。" );
			_cmdDetail.Add( ShortCutCommand.Delete, "選択しているアイテムをすべて削除します。" );
			_cmdDetail.Add( ShortCutCommand.EditEnd, "アイテムの編集を終了します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandDown, "選択しているアイテムを下方向に 1dot 拡大します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandDownKeepRatio, "選択しているアイテムを下方向に比率を固定したまま 1dot 拡大します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandLeft, "選択しているアイテムを左方向に 1dot 縮小します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandLeftKeepRatio, "選択しているアイテムを左方向に比率を固定したまま 1dot 拡大します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandRight, "選択しているアイテムを右方向に 1dot 拡大します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandRightKeepRatio, "選択しているアイテムを右方向に比率を固定したまま 1dot 縮小します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandTop, "選択しているアイテムを上方向に 1dot 縮小します。" );
			_cmdDetail.Add( ShortCutCommand.ExpandTopKeepRatio, "選択しているアイテムを上方向に比率を固定したまま 1dot 縮小します。" );
			_cmdDetail.Add( ShortCutCommand.ItemAddCancel, "アイテムの追加をキャンセルします。" );
			_cmdDetail.Add( ShortCutCommand.ItemEdit, "編集可能なアイテムが選択されている場合に、アイテムの編集を開始します。" );
			_cmdDetail.Add( ShortCutCommand.ItemMoveDown, "選択しているアイテムを下方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.ItemMoveLeft, "選択しているアイテムを左方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.ItemMoveRight, "選択しているアイテムを右方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.ItemMoveUp, "選択しているアイテムを上方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.MouseAddPoint, "編集中のアイテムのライン上をクリックしてポイント追加できるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseBezieLPoint, "編集中のアイテムのアジャスターをドラッグしてＬ型ベジエに変換できるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseBeziePoint, "編集中のアイテムのアジャスターをドラッグしてベジエに変換曲線に変換できるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseFixedResize, "アイテムの比率を維持したまサイズを変更します。" );
			_cmdDetail.Add( ShortCutCommand.MouseMoveCancel, "アイテムをマウスドラッグで移動中の時に移動をキャンセルします。" );
			_cmdDetail.Add( ShortCutCommand.MouseMultiSelect, "マウスで複数アイテムを選択できるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseParallelMove, "マウスでアイテムを平行移動できるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseScroll, "画面をマウスでドラッグしてスクロールできるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseSpinStartPointSet, "アイテムを回転する際に、始点を円の外に出せるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseWheelZoom, "画面上でマウスホイールを回してズームを変更できるようにします。" );
			_cmdDetail.Add( ShortCutCommand.MouseItemCopy, "選択されているアイテムをマウスドラッグでコピーできるようにします。" );
			_cmdDetail.Add( ShortCutCommand.Paste, "クリップボードにコピーされているアイテムを貼り付けます。" );
			_cmdDetail.Add( ShortCutCommand.PointMoveDown, "編集中の選択ポイントを下方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.PointMoveLeft, "編集中の選択ポイントを左方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.PointMoveRight, "編集中の選択ポイントを右方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.PointMoveUp, "編集中の選択ポイントを上方向に 1dot 移動します。" );
			_cmdDetail.Add( ShortCutCommand.ReDo, "元に戻した操作をもう一度やり直します。" );
			_cmdDetail.Add( ShortCutCommand.RemovePoint, "編集中の選択ポイントを削除します。" );
			_cmdDetail.Add( ShortCutCommand.ScrollDown, "アイテムを選択していない状態の時に、下方向に 10dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.ScrollDownL, "アイテムを選択していない状態の時に、下方向に 30dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.ScrollLeft, "アイテムを選択していない状態の時に、左方向に 10dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.ScrollLeftL, "アイテムを選択していない状態の時に、左方向に 30dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.ScrollRight, "アイテムを選択していない状態の時に、右方向に 10dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.ScrollRightL, "アイテムを選択していない状態の時に、右方向に 30dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.ScrollUp, "アイテムを選択していない状態の時に、上方向に 10dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.ScrollUpL, "アイテムを選択していない状態の時に、上方向に 30dot スクロールします。" );
			_cmdDetail.Add( ShortCutCommand.SelectAll, "すべてのアイテムを選択状態にします。" );
			_cmdDetail.Add( ShortCutCommand.TextEditCancel, "テキスト編集をキャンセルします。" );
			_cmdDetail.Add( ShortCutCommand.TurnLeft, "選択しているアイテムを 1°左に回転します。" );
			_cmdDetail.Add( ShortCutCommand.TurnLeftL, "選択しているアイテムを 10°右に回転します。" );
			_cmdDetail.Add( ShortCutCommand.TurnRight, "選択しているアイテムを 1°右に回転します。" );
			_cmdDetail.Add( ShortCutCommand.TurnRightL, "選択しているアイテムを 10°左に回転します。" );
			_cmdDetail.Add( ShortCutCommand.UnDo, "前回行った操作を元に戻します。" );
			_cmdDetail.Add( ShortCutCommand.ZoomIn, "アイテムを選択していない状態の時に画面を 10% 拡大します。" );
			_cmdDetail.Add( ShortCutCommand.ZoomInL, "アイテムを選択していない状態の時に画面を 30% 拡大します。" );
			_cmdDetail.Add( ShortCutCommand.ZoomOut, "アイテムを選択していない状態の時に画面を 10% 縮小します。" );
			_cmdDetail.Add( ShortCutCommand.ZoomOutL, "アイテムを選択していない状態の時に画面を 30% 縮小します。" );
		}

		/// <summary>
        /// ロード処理
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
			// All six pane and toolbar flags are copied into the menu checks before SetToolView
			// runs, so SetToolView sees the complete restored state in one pass.
			menuCtrlToolBar.Checked = Program.Config.ShowCtrlToolBar;
			menuEditToolBar.Checked = Program.Config.ShowEditToolBar;
			menuItemList.Checked = Program.Config.ShowItemList;
			menuItemProperty.Checked = Program.Config.ShowItemProperty;
			menuOpeHistory.Checked = Program.Config.ShowOpeHistory;
			menuShortCut.Checked = Program.Config.ShowShortCut;
			SetToolView();

            // Mouse position, selection bounds and paper size are cleared so no stale designer
            // text shows before a document is active.
            this.statusMousePoint.Text = string.Empty;
            this.statusSelectBounds.Text = string.Empty;
            this.statuslPaperSize.Text = string.Empty;
            this.Text = "J.S Draw";
            _eventFlag = true;

            // コマンド引数で指定されたファイル名を読み込む
            string[] cmdOptions = Environment.GetCommandLineArgs();
            // Index 0 of GetCommandLineArgs is the program itself, so a document path is expected
            // at index 1; any later arguments are ignored.
            if( 1 < cmdOptions.Length )
            {
                string arg = cmdOptions[1];
                // A path that does not exist gets the same error message as a failed read, but
                // only a failed read is written to the exception log.
                if( File.Exists( arg ) )
                {
                	// A read failure is reported and logged but does not stop startup; execution
                	// continues to the empty-panel check below.
                	try
                	{
	                    Read( arg );
                	}
                    catch( Exception emsg )
                    {
                        MessageBox.Show( this, MessageDef.GetMessage( "読み込みに失敗しました。\n{0}", arg ),
                                                         "J.S Draw", MessageBoxButtons.OK, MessageBoxIcon.Error );
	                    LogWriter.WriteExceptionLog( emsg );
                    }
                }
                else
                {
                    MessageBox.Show( this, MessageDef.GetMessage( "読み込みに失敗しました。\n{0}", arg ),
                                                     "J.S Draw", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }

            // Covers both no argument and a failed or missing file: if no panel was added by Read,
            // a new document is created so the form does not open empty.
            if( jscSplitPanel.Panels.Count == 0 )
            {
                // 未指定の場合は新規作成する
                NewDoc();
            }

			// ファイル履歴メニューセット
			SetFileHistMenu();

			// ショートカットキー一覧セット
			SetShortCutList();

			// ツールボタン初期状態
			this.toolItemDefault.Checked = true;
		}

		/// <summary>
        /// クローズ処理
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The query is lazy and evaluated by the foreach below; Cast throws
            // InvalidCastException if any panel in jscSplitPanel is not a DesignPanel.
            IEnumerable<DesignPanel> ieDesignPanel = from panel in jscSplitPanel.Panels.Cast<DesignPanel>()
                                                     where panel.Drawview.IsChanged
                                                     select panel;
            foreach( DesignPanel panel in ieDesignPanel )
            {
                // Untitled documents (FileName null or empty) are named "新規" in the prompt,
                // otherwise only the file name without its directory is shown.
                DialogResult ret = MessageBox.Show(
                                        this, MessageDef.GetMessage( "{0} の内容が変更されていますが保存しますか？",
                                                string.IsNullOrEmpty( panel.FileName ) ? "新規" : Path.GetFileName( panel.FileName ) ),
                                        "J.S Draw", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
                // No has no case, so that panel's changes are dropped and the loop moves to the
                // next changed panel.
                switch( ret )
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    // A save that returns false, for example because the user backed out, also
                    // cancels the close so the unsaved work is not lost.
                    case DialogResult.Yes:
                        if( !Save( panel ) )
                        {
                            e.Cancel = true;
                        }
                        break;
                }
                // Stops prompting as soon as closing is cancelled. With three changed panels and
                // Cancel chosen on the second, the third is never asked about, the form stays
                // open, and the first may already have been saved.
                if( e.Cancel )
                {
                    break;
                }
            }
        }

        /// <summary>
        /// クローズ済みイベントの処理
        /// </summary>
        private void MainForm_FormClosed(System.Object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Runs after closing has been confirmed, so the splitter positions, window bounds and
            // pane choices stored here reflect the final state of the session.
            Program.Config.MainSplitterDistance = this.splitMain.SplitterDistance;
            Program.Config.ItemSplitterDistance = this.splitItem.SplitterDistance;
            // Location and Size are read as they stand at close alongside WindowState, so a
            // maximised window records its maximised bounds rather than RestoreBounds.
            Program.Config.WindowRectangle = new Rectangle( this.Location.X, this.Location.Y, this.Size.Width, this.Size.Height );
            Program.Config.WindowState = this.WindowState;
            // Mirrors the six reads in MainForm_Load so the next start restores the same toolbar
            // and pane visibility.
            Program.Config.ShowCtrlToolBar = menuCtrlToolBar.Checked;
			Program.Config.ShowEditToolBar = menuEditToolBar.Checked;
			Program.Config.ShowItemList = menuItemList.Checked;
			Program.Config.ShowItemProperty = menuItemProperty.Checked;
			Program.Config.ShowOpeHistory = menuOpeHistory.Checked;
			Program.Config.ShowShortCut = menuShortCut.Checked;
        }

		#region ツールストリップメニューボタンイベント

		/// <summary>
		/// ボタンクリックイベント[新規作成]
		/// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            NewDoc();
        }

		/// <summary>
		/// ボタンクリックイベント[開く]
		/// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // The parameterless Read overload, unlike the path overload used at startup for a
            // command-line file.
            Read();
        }

		/// <summary>
		/// ボタンクリックイベント[保存]
		/// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The bool result of Save is not used here, unlike in MainForm_FormClosing where a
            // false result cancels closing.
            if( _activePanel == null ) return;
            Save( _activePanel );
        }

		/// <summary>
		/// ボタンクリックイベント[ページ設定]
		/// </summary>
        private void buttonPageSetting_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;

            // Paper settings exist only on PaperPanel; any other panel type gets a warning and the
            // dialog is not shown.
            if( _activePanel.Drawview.Panel is PaperPanel == false )
            {
                MessageBox.Show( this, "このパネルオブジェクトはページ設定できません。", "J.S Draw",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            // The dialog is seeded with every current paper setting so pressing OK without edits
            // reapplies the same values.
            PageSettingForm frm = new PageSettingForm();
			PaperPanel _panel = _activePanel.Drawview.Panel as PaperPanel;
            frm.PaperKind = _panel.PaperKind;
			frm.PaperOrientation = _panel.PaperOrientation;
            frm.PaperSize = _panel.PaperSize;
            frm.ColCount = _panel.ColCount;
            frm.RowCount = _panel.RowCount;
            frm.PaperMargin = _panel.Margin;
            frm.PaperDrawMargin = _panel.DrawMargin;
            frm.MarginSize = _panel.MarginSize;
            if( DialogResult.OK == frm.ShowDialog( this ) )
            {
				// BeginInit and EndInit bracket all the setters so the view is not refreshed after
				// each one; the finally ensures EndInit runs even if a setter throws, leaving
				// updates enabled.
				try
				{
					// コントロール更新延期
					_activePanel.Drawview.BeginInit();

					// 新しい設定で更新
					_panel.PaperKind = frm.PaperKind;
					// Kind and orientation are assigned before the column, row and margin values.
					_panel.PaperOrientation = frm.PaperOrientation;
					// The size edited in the dialog is copied only when PaperKind is Custom; for a
					// named paper kind PaperSize is not assigned here.
					if( frm.PaperKind == JsDrawControl.PaperKind.Custom ) _panel.PaperSize = frm.PaperSize;
                    _panel.ColCount = frm.ColCount;
                    _panel.RowCount = frm.RowCount;
                    _panel.Margin = frm.PaperMargin;
                    _panel.DrawMargin = frm.PaperDrawMargin;
                    _panel.MarginSize = frm.MarginSize;
					// Called inside the deferred block so the property grid shows the new paper
					// values.
					UpdatePropertyGrid();
				}
				finally
				{
					// コントロール更新延期解除
					_activePanel.Drawview.EndInit();
				}
            }
        }

		/// <summary>
		/// ボタンクリックイベント[印刷]
		/// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // The same null and PaperPanel guards as page setup, since GetPrintDocument works from
            // paper settings.
            if( _activePanel == null ) return;

            if( _activePanel.Drawview.Panel is PaperPanel == false )
            {
                MessageBox.Show( this, "このパネルオブジェクトは印刷できません。", "J.S Draw",
                                                 MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }
            // Both the dialog and the PrintDocument are disposed when the block ends, whether the
            // user prints, previews or cancels.
            using( PrintForm printForm = new PrintForm() )
            using( PrintDocument printDoc = GetPrintDocument() )
            {
				// The print dialog is seeded from Program.Config, so the previous run's order,
				// cut-line and glue-line choices are offered again.
				printForm.PrintDoc = printDoc;
				printForm.PrintOrderRightBottom = Program.Config.PrintOrderRightBottom;
				printForm.PrintCutLine = Program.Config.PrintCutLine;
				printForm.PrintGlueLine = Program.Config.PrintGlueLine;
				
				// Only on OK are the choices written back, including the printer name, and this
				// happens for preview as well as for a real print.
				if( printForm.ShowDialog( this ) == DialogResult.OK )
				{
					Program.Config.PrinterName = printForm.PrintDoc.PrinterSettings.PrinterName;
					Program.Config.PrintOrderRightBottom = printForm.PrintOrderRightBottom;
					Program.Config.PrintCutLine = printForm.PrintCutLine;
					Program.Config.PrintGlueLine = printForm.PrintGlueLine;
					
                    if( printForm.ShowPreview )
                    {
                        // 印刷プレビュー表示
                        using( PrintPreviewDialog ppdlg = new PrintPreviewDialog() )
                        {
                            ppdlg.Document = printDoc;
                            // StartPosition must be Manual for the Location set on the next line
                            // to take effect, so the preview opens over this window at the same
                            // size.
                            ppdlg.StartPosition = FormStartPosition.Manual;
                            ppdlg.Location = this.Location;
                            ppdlg.Size = this.Size;
                            ppdlg.ShowIcon = false;
                            // Modal, so the preview must be closed before the using block disposes
                            // printDoc.
                            ppdlg.ShowDialog( this );
                        }
                    }
                    else
                    {
                        // 印刷
                        printDoc.Print();
                    }
                }
            }
		}

		/// <summary>
		/// ボタンクリックイベント[編集モード]
		/// </summary>
		private void toolItemDefault_Click(object sender, System.EventArgs e)
		{
            // Each mode handler does nothing when no panel is active, so the button's checked
            // state is not changed in that case.
            if( _activePanel == null ) return;
            _activePanel.Drawview.ControlMode = ControlMode.Default;
			toolItemDefault.Checked = true;
		}

		/// <summary>
		/// ボタンクリックイベント[参照モード]
		/// </summary>
		private void buttonView_Click(object sender, System.EventArgs e)
		{
            if( _activePanel == null ) return;
            _activePanel.Drawview.ControlMode = ControlMode.View;
			toolItemView.Checked = true;
		}

		/// <summary>
		/// ボタンクリックイベント[スクロールモード]
		/// </summary>
        private void buttonHand_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            // ControlMode.Hnad is the enum member as defined; it is the mode this scroll (hand)
            // button selects.
            _activePanel.Drawview.ControlMode = ControlMode.Hnad;
			toolItemHand.Checked = true;
		}

		/// <summary>
		/// ボタンクリックイベント[ズームモード]
		/// </summary>
        private void buttonZoom_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            _activePanel.Drawview.ControlMode = ControlMode.Zoom;
			toolItemZoom.Checked = true;
		}

		/// <summary>
		/// ボタンクリックイベント[選択モード]
		/// </summary>
		private void buttonItemSelect_Click(object sender, System.EventArgs e)
		{
            if( _activePanel == null ) return;
            _activePanel.Drawview.ControlMode = ControlMode.Select;
			toolItemSelect.Checked = true;
		}

		/// <summary>
		/// ボタンクリックイベント[消しゴムモード]
		/// </summary>
		private void toolErase_Click(object sender, System.EventArgs e)
		{
            if( _activePanel == null ) return;
            _activePanel.Drawview.ControlMode = ControlMode.Erase;
			toolErase.Checked = true;
		}

		/// <summary>
		/// ボタンクリックイベント[ズームアウト]
		/// </summary>
        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            // Moves the zoom combo one entry toward index 0; at index 0 the target is -1 and
            // nothing happens. With no selection (SelectedIndex -1) the target is -2, also
            // ignored.
            int idx = toolZoom.SelectedIndex - 1;
            if( 0 <= idx && idx < toolZoom.Items.Count )
            {
                toolZoom.SelectedIndex = idx;
            }
        }

		/// <summary>
		/// ボタンクリックイベント[ズームイン]
		/// </summary>
        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            // Moves one entry toward the end of the list; at the last entry the target equals
            // Items.Count and is ignored. With no selection (SelectedIndex -1) the target is 0, so
            // the first entry becomes selected.
            int idx = toolZoom.SelectedIndex + 1;
            if( 0 <= idx && idx < toolZoom.Items.Count )
            {
                toolZoom.SelectedIndex = idx;
            }
        }

		/// <summary>
		/// ボタンクリックイベント[元に戻す]
		/// </summary>
        private void buttonUndo_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            // CanUndo is checked first, so a click with nothing to undo is a no-op rather than a
            // call into Undo.
            if( _activePanel.Drawview.CanUndo() )
            {
                _activePanel.Drawview.Undo();
            }
        }

		/// <summary>
		/// ボタンクリックイベント[やり直し]
		/// </summary>
        private void buttonRedo_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            // Same guard for redo: ReDo is called only when CanRedo reports something to redo.
            if( _activePanel.Drawview.CanRedo() )
            {
                _activePanel.Drawview.ReDo();
            }
        }

		/// <summary>
		/// ボタンクリックイベント[削除]
		/// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
           // Acts on whatever is currently selected in the active view; an empty selection is left
           // for RemoveSelectedItem to handle.
           _activePanel.Drawview.RemoveSelectedItem();
        }

		/// <summary>
		/// アイテムListボックスマウスダウンイベント
		/// </summary>
        private void listItem_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu; other buttons leave normal list selection
            // untouched.
            if( e.Button == MouseButtons.Right )
            {
                if( _activePanel == null ) return;
                // The click point is converted from list coordinates to screen coordinates and
                // then into Drawview client coordinates, because ShowContextMenu takes a
                // Drawview-relative point. A click left of the view gives a negative X, so the
                // menu still appears at the cursor.
                Point ptScr = listItem.PointToScreen( e.Location );
                _activePanel.Drawview.ShowContextMenu( _activePanel.Drawview.PointToClient( ptScr ) );
            }
        }

		/// <summary>
		/// ツールボタンクリックイベント[最背面へ移動]
		/// </summary>
        private void toolOrderBottom_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            // Each order button passes one ItemOrderDirection (Bottom, Top, Up or Down) to
            // MoveItemOrder, which applies it to the active view's selection.
            _activePanel.Drawview.MoveItemOrder( ItemOrderDirection.Bottom );
        }

		/// <summary>
		/// ツールボタンクリックイベント[最前面へ移動]
		/// </summary>
        private void toolOrderTop_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            _activePanel.Drawview.MoveItemOrder( ItemOrderDirection.Top );
        }

		/// <summary>
		/// ツールボタンクリックイベント[一つ前面へ]
		/// </summary>
        private void buttonOrderUp_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            _activePanel.Drawview.MoveItemOrder( ItemOrderDirection.Up );
        }

		/// <summary>
		/// ツールボタンクリックイベント[一つ背面へ]
		/// </summary>
        private void buttonOrderDown_Click(object sender, EventArgs e)
        {
            if( _activePanel == null ) return;
            _activePanel.Drawview.MoveItemOrder( ItemOrderDirection.Down );
        }

		/// <summary>
		/// ツールボタンクリックイベント[切り取り]
		/// </summary>
		private void buttonCut_Click(System.Object sender, System.EventArgs e)
		{
            if( _activePanel == null ) return;
            // Cut and copy both act on the active view's current selection.
            _activePanel.Drawview.CutItem();
		}

		/// <summary>
		/// ツールボタンクリックイベント[コピー]
		/// </summary>
		private void buttonCopy_Click(System.Object sender, System.EventArgs e)
		{
            if( _activePanel == null ) return;
            _activePanel.Drawview.CopyItem();
		}

		#endregion
	}
}
