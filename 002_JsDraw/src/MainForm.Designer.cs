using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JsControlLibrary;

namespace JsDraw
{
	/// <summary>
	/// JsDrawのメインフォーム
	/// </summary>
	public partial class MainForm : Form
	{
		#region ■　フォーム初期化
		/// <summary>
		/// フォーム初期化
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuMain = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.menuNew = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter1 = new System.Windows.Forms.ToolStripSeparator();
			this.memuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPageSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileHistory1 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileHistory2 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileHistory5 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileHistory4 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileHistory3 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuEnd = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOrderUp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOrderDown = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter9 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.menuView = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCtrlToolBar = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditToolBar = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemList = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemProperty = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuOpeHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuShortCut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelpFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSplitter6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.labelSplit1 = new System.Windows.Forms.Label();
			this.toolMain = new System.Windows.Forms.ToolStrip();
			this.toolNew = new System.Windows.Forms.ToolStripButton();
			this.toolOpen = new System.Windows.Forms.ToolStripButton();
			this.toolSave = new System.Windows.Forms.ToolStripButton();
			this.toolMenuSplitter1 = new System.Windows.Forms.ToolStripLabel();
			this.toolPageSetting = new System.Windows.Forms.ToolStripButton();
			this.toolPrint = new System.Windows.Forms.ToolStripButton();
			this.toolMenuSplitter2 = new System.Windows.Forms.ToolStripLabel();
			this.toolLabelZoom = new System.Windows.Forms.ToolStripLabel();
			this.toolZoomOut = new System.Windows.Forms.ToolStripButton();
			this.toolZoom = new System.Windows.Forms.ToolStripComboBox();
			this.toolZoomIn = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolUndo = new System.Windows.Forms.ToolStripButton();
			this.toolRedo = new System.Windows.Forms.ToolStripButton();
			this.toolMenuSplitter3 = new System.Windows.Forms.ToolStripLabel();
			this.toolSetting = new System.Windows.Forms.ToolStripButton();
			this.toolItem = new System.Windows.Forms.ToolStrip();
			this.toolItemDefault = new System.Windows.Forms.ToolStripButton();
			this.toolItemHand = new System.Windows.Forms.ToolStripButton();
			this.toolItemView = new System.Windows.Forms.ToolStripButton();
			this.toolItemZoom = new System.Windows.Forms.ToolStripButton();
			this.toolItemSelect = new System.Windows.Forms.ToolStripButton();
			this.toolErase = new System.Windows.Forms.ToolStripButton();
			this.toolItemSplit1 = new System.Windows.Forms.ToolStripLabel();
			this.toolItemLine = new System.Windows.Forms.ToolStripButton();
			this.toolItemPolyLine = new System.Windows.Forms.ToolStripButton();
			this.toolItemFreeLine = new System.Windows.Forms.ToolStripButton();
			this.toolItemSplit2 = new System.Windows.Forms.ToolStripLabel();
			this.toolItemCircle = new System.Windows.Forms.ToolStripButton();
			this.toolItemTriangle = new System.Windows.Forms.ToolStripButton();
			this.toolItemRectangle = new System.Windows.Forms.ToolStripButton();
			this.toolItemRound = new System.Windows.Forms.ToolStripButton();
			this.toolItemPolygon = new System.Windows.Forms.ToolStripButton();
			this.toolItemSplit3 = new System.Windows.Forms.ToolStripLabel();
			this.toolItemGroup = new System.Windows.Forms.ToolStripButton();
			this.statusMain = new System.Windows.Forms.StatusStrip();
			this.statusMousePoint = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusSelectBounds = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.statuslPaperSize = new System.Windows.Forms.ToolStripStatusLabel();
			this.labelSplit3 = new System.Windows.Forms.Label();
			this.splitMain = new System.Windows.Forms.SplitContainer();
			this.jscSplitPanel = new JsControlLibrary.JscSplitPanel();
			this.labelSplit5 = new System.Windows.Forms.Label();
			this.labelSplit4 = new System.Windows.Forms.Label();
			this.panelProperty = new System.Windows.Forms.Panel();
			this.checkGridOver = new System.Windows.Forms.CheckBox();
			this.checkGridDisplay = new System.Windows.Forms.CheckBox();
			this.propertyImage = new ImagePropertyPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.propertyText = new TextPropertyPanel();
			this.propertyAnchor = new AnchorPropertyPanel();
			this.propertyFill = new FillPropertyPanel();
			this.propertyLine = new LinePropertyPanel();
			this.label5 = new System.Windows.Forms.Label();
			this.imageProperty = new System.Windows.Forms.ImageList(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this.labelAnchorProperty = new System.Windows.Forms.Label();
			this.labelFillProperty = new System.Windows.Forms.Label();
			this.labelTextProperty = new System.Windows.Forms.Label();
			this.labelLineProperty = new System.Windows.Forms.Label();
			this.tabOperation = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.splitItem = new System.Windows.Forms.SplitContainer();
			this.buttonCloseList = new System.Windows.Forms.Button();
			this.labelSplit6 = new System.Windows.Forms.Label();
			this.listItem = new System.Windows.Forms.ListView();
			this.colItemID = new System.Windows.Forms.ColumnHeader();
			this.colItemName = new System.Windows.Forms.ColumnHeader();
			this.colItemLocation = new System.Windows.Forms.ColumnHeader();
			this.itemImage = new System.Windows.Forms.ImageList(this.components);
			this.toolItemList = new System.Windows.Forms.ToolStrip();
			this.toolOrderTop = new System.Windows.Forms.ToolStripButton();
			this.toolOrderBottom = new System.Windows.Forms.ToolStripButton();
			this.toolOrderUp = new System.Windows.Forms.ToolStripButton();
			this.toolOrderDown = new System.Windows.Forms.ToolStripButton();
			this.toolSplit6 = new System.Windows.Forms.ToolStripButton();
			this.toolDelete = new System.Windows.Forms.ToolStripButton();
			this.labelItem = new System.Windows.Forms.Label();
			this.buttonCloseProperty = new System.Windows.Forms.Button();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.LabelProperty = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.splitHistory = new System.Windows.Forms.SplitContainer();
			this.buttonHistClose = new System.Windows.Forms.Button();
			this.listHistory = new System.Windows.Forms.ListView();
			this.ColNum = new System.Windows.Forms.ColumnHeader();
			this.ColCommandName = new System.Windows.Forms.ColumnHeader();
			this.ColItemCount = new System.Windows.Forms.ColumnHeader();
			this.histImage = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.toolHistory = new System.Windows.Forms.ToolStrip();
			this.toolClearHistory = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.toolHistoryCount = new System.Windows.Forms.ToolStripLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.textDetail = new System.Windows.Forms.RichTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.buttonShortCutClose = new System.Windows.Forms.Button();
			this.textShortCut = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.imageStatus = new System.Windows.Forms.ImageList(this.components);
			this.menuMain.SuspendLayout();
			this.toolMain.SuspendLayout();
			this.toolItem.SuspendLayout();
			this.statusMain.SuspendLayout();
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			this.panelProperty.SuspendLayout();
			this.tabOperation.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.splitItem.Panel1.SuspendLayout();
			this.splitItem.Panel2.SuspendLayout();
			this.splitItem.SuspendLayout();
			this.toolItemList.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.splitHistory.Panel1.SuspendLayout();
			this.splitHistory.Panel2.SuspendLayout();
			this.splitHistory.SuspendLayout();
			this.toolHistory.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuMain
			// 
			this.menuMain.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuView,
            this.menuHelp});
			this.menuMain.Location = new System.Drawing.Point(0, 0);
			this.menuMain.Name = "menuMain";
			this.menuMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.menuMain.Size = new System.Drawing.Size(1050, 24);
			this.menuMain.TabIndex = 1;
			this.menuMain.Text = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpen,
            this.menuNew,
            this.menuSplitter1,
            this.memuSave,
            this.menuPageSetting,
            this.menuSaveAs,
            this.menuSplitter2,
            this.menuPrint,
            this.menuSplitter3,
            this.menuFileHistory,
            this.menuSplitter4,
            this.menuEnd});
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new System.Drawing.Size(66, 20);
			this.menuFile.Text = "ファイル(&F)";
			// 
			// menuOpen
			// 
			this.menuOpen.Image = global::JsDraw.Properties.Resources.Open;
			this.menuOpen.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuOpen.Name = "menuOpen";
			this.menuOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.menuOpen.Size = new System.Drawing.Size(179, 22);
			this.menuOpen.Text = "開く(&O)";
			this.menuOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// menuNew
			// 
			this.menuNew.Image = global::JsDraw.Properties.Resources.NewDocument;
			this.menuNew.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuNew.Name = "menuNew";
			this.menuNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.menuNew.Size = new System.Drawing.Size(179, 22);
			this.menuNew.Text = "新規作成(&N)";
			this.menuNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// menuSplitter1
			// 
			this.menuSplitter1.Name = "menuSplitter1";
			this.menuSplitter1.Size = new System.Drawing.Size(176, 6);
			// 
			// memuSave
			// 
			this.memuSave.Image = global::JsDraw.Properties.Resources.Save;
			this.memuSave.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.memuSave.Name = "memuSave";
			this.memuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.memuSave.Size = new System.Drawing.Size(179, 22);
			this.memuSave.Text = "上書き保存(&S)";
			this.memuSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// menuPageSetting
			// 
			this.menuPageSetting.Image = global::JsDraw.Properties.Resources.PageSetting;
			this.menuPageSetting.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuPageSetting.Name = "menuPageSetting";
			this.menuPageSetting.Size = new System.Drawing.Size(179, 22);
			this.menuPageSetting.Text = "ページ設定(&U)";
			this.menuPageSetting.Click += new System.EventHandler(this.buttonPageSetting_Click);
			// 
			// menuSaveAs
			// 
			this.menuSaveAs.Name = "menuSaveAs";
			this.menuSaveAs.Size = new System.Drawing.Size(179, 22);
			this.menuSaveAs.Text = "名前をつけて保存(&A)";
			this.menuSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
			// 
			// menuSplitter2
			// 
			this.menuSplitter2.Name = "menuSplitter2";
			this.menuSplitter2.Size = new System.Drawing.Size(176, 6);
			// 
			// menuPrint
			// 
			this.menuPrint.Image = global::JsDraw.Properties.Resources.Print;
			this.menuPrint.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuPrint.Name = "menuPrint";
			this.menuPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.menuPrint.Size = new System.Drawing.Size(179, 22);
			this.menuPrint.Text = "印刷(&P)";
			this.menuPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// menuSplitter3
			// 
			this.menuSplitter3.Name = "menuSplitter3";
			this.menuSplitter3.Size = new System.Drawing.Size(176, 6);
			// 
			// menuFileHistory
			// 
			this.menuFileHistory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileHistory1,
            this.menuFileHistory2,
            this.menuFileHistory3,
            this.menuFileHistory4,
            this.menuFileHistory5});
			this.menuFileHistory.Name = "menuFileHistory";
			this.menuFileHistory.Size = new System.Drawing.Size(179, 22);
			this.menuFileHistory.Text = "最近使ったファイル(&H)";
			// 
			// menuFileHistory1
			// 
			this.menuFileHistory1.Name = "menuFileHistory1";
			this.menuFileHistory1.Size = new System.Drawing.Size(123, 22);
			this.menuFileHistory1.Text = "&1 History1";
			this.menuFileHistory1.Click += new System.EventHandler(this.buttonFileHistory_Click);
			// 
			// menuFileHistory2
			// 
			this.menuFileHistory2.Name = "menuFileHistory2";
			this.menuFileHistory2.Size = new System.Drawing.Size(123, 22);
			this.menuFileHistory2.Text = "&2 History2";
			this.menuFileHistory2.Click += new System.EventHandler(this.buttonFileHistory_Click);
			// 
			// menuFileHistory5
			// 
			this.menuFileHistory5.Name = "menuFileHistory5";
			this.menuFileHistory5.Size = new System.Drawing.Size(123, 22);
			this.menuFileHistory5.Text = "&3 History3";
			this.menuFileHistory5.Click += new System.EventHandler(this.buttonFileHistory_Click);
			// 
			// menuFileHistory4
			// 
			this.menuFileHistory4.Name = "menuFileHistory4";
			this.menuFileHistory4.Size = new System.Drawing.Size(123, 22);
			this.menuFileHistory4.Text = "&4 History4";
			this.menuFileHistory4.Click += new System.EventHandler(this.buttonFileHistory_Click);
			// 
			// menuFileHistory3
			// 
			this.menuFileHistory3.Name = "menuFileHistory3";
			this.menuFileHistory3.Size = new System.Drawing.Size(123, 22);
			this.menuFileHistory3.Text = "&5 History5";
			this.menuFileHistory3.Click += new System.EventHandler(this.buttonFileHistory_Click);
			// 
			// menuSplitter4
			// 
			this.menuSplitter4.Name = "menuSplitter4";
			this.menuSplitter4.Size = new System.Drawing.Size(176, 6);
			// 
			// menuEnd
			// 
			this.menuEnd.Name = "menuEnd";
			this.menuEnd.Size = new System.Drawing.Size(179, 22);
			this.menuEnd.Text = "アプリの終了(&X)";
			this.menuEnd.Click += new System.EventHandler(this.buttonEnd_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOrderUp,
            this.menuOrderDown,
            this.menuSplitter7,
            this.menuCut,
            this.menuCopy,
            this.menuPaste,
            this.menuSplitter8,
            this.menuUndo,
            this.menuRedo,
            this.menuSplitter9,
            this.menuDelete});
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new System.Drawing.Size(56, 20);
			this.menuEdit.Text = "編集(&E)";
			// 
			// menuOrderUp
			// 
			this.menuOrderUp.Image = global::JsDraw.Properties.Resources.Up;
			this.menuOrderUp.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuOrderUp.Name = "menuOrderUp";
			this.menuOrderUp.Size = new System.Drawing.Size(166, 22);
			this.menuOrderUp.Text = "前面に移動(&M)";
			this.menuOrderUp.Click += new System.EventHandler(this.buttonOrderUp_Click);
			// 
			// menuOrderDown
			// 
			this.menuOrderDown.Image = global::JsDraw.Properties.Resources.Down;
			this.menuOrderDown.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuOrderDown.Name = "menuOrderDown";
			this.menuOrderDown.Size = new System.Drawing.Size(166, 22);
			this.menuOrderDown.Text = "背面に移動(&N)";
			this.menuOrderDown.Click += new System.EventHandler(this.buttonOrderDown_Click);
			// 
			// menuSplitter7
			// 
			this.menuSplitter7.Name = "menuSplitter7";
			this.menuSplitter7.Size = new System.Drawing.Size(163, 6);
			// 
			// menuCut
			// 
			this.menuCut.Image = global::JsDraw.Properties.Resources.Cut;
			this.menuCut.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuCut.Name = "menuCut";
			this.menuCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.menuCut.Size = new System.Drawing.Size(166, 22);
			this.menuCut.Text = "切り取り";
			this.menuCut.Click += new System.EventHandler(this.buttonCut_Click);
			// 
			// menuCopy
			// 
			this.menuCopy.Image = global::JsDraw.Properties.Resources.Copy;
			this.menuCopy.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuCopy.Name = "menuCopy";
			this.menuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.menuCopy.Size = new System.Drawing.Size(166, 22);
			this.menuCopy.Text = "コピー";
			this.menuCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// menuPaste
			// 
			this.menuPaste.Image = global::JsDraw.Properties.Resources.Paste;
			this.menuPaste.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuPaste.Name = "menuPaste";
			this.menuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.menuPaste.Size = new System.Drawing.Size(166, 22);
			this.menuPaste.Text = "貼り付け";
			this.menuPaste.Click += new System.EventHandler(this.buttonPaste_Click);
			// 
			// menuSplitter8
			// 
			this.menuSplitter8.Name = "menuSplitter8";
			this.menuSplitter8.Size = new System.Drawing.Size(163, 6);
			// 
			// menuUndo
			// 
			this.menuUndo.Image = global::JsDraw.Properties.Resources.Undo;
			this.menuUndo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuUndo.Name = "menuUndo";
			this.menuUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.menuUndo.Size = new System.Drawing.Size(166, 22);
			this.menuUndo.Text = "元に戻す(&U)";
			this.menuUndo.Click += new System.EventHandler(this.buttonUndo_Click);
			// 
			// menuRedo
			// 
			this.menuRedo.Image = global::JsDraw.Properties.Resources.Redo;
			this.menuRedo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuRedo.Name = "menuRedo";
			this.menuRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.menuRedo.Size = new System.Drawing.Size(166, 22);
			this.menuRedo.Text = "やり直し(&R)";
			this.menuRedo.Click += new System.EventHandler(this.buttonRedo_Click);
			// 
			// menuSplitter9
			// 
			this.menuSplitter9.Name = "menuSplitter9";
			this.menuSplitter9.Size = new System.Drawing.Size(163, 6);
			// 
			// menuDelete
			// 
			this.menuDelete.Image = global::JsDraw.Properties.Resources.Batsu;
			this.menuDelete.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuDelete.Name = "menuDelete";
			this.menuDelete.Size = new System.Drawing.Size(166, 22);
			this.menuDelete.Text = "削除(&D)";
			this.menuDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// menuView
			// 
			this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCtrlToolBar,
            this.menuEditToolBar,
            this.toolStripMenuItem1,
            this.menuItemList,
            this.menuItemProperty,
            this.toolStripMenuItem2,
            this.menuOpeHistory,
            this.toolStripSeparator1,
            this.menuShortCut});
			this.menuView.Name = "menuView";
			this.menuView.Size = new System.Drawing.Size(57, 20);
			this.menuView.Text = "表示(&D)";
			// 
			// menuCtrlToolBar
			// 
			this.menuCtrlToolBar.CheckOnClick = true;
			this.menuCtrlToolBar.Name = "menuCtrlToolBar";
			this.menuCtrlToolBar.Size = new System.Drawing.Size(166, 22);
			this.menuCtrlToolBar.Text = "操作ツールバー(&C)";
			this.menuCtrlToolBar.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// menuEditToolBar
			// 
			this.menuEditToolBar.CheckOnClick = true;
			this.menuEditToolBar.Name = "menuEditToolBar";
			this.menuEditToolBar.Size = new System.Drawing.Size(166, 22);
			this.menuEditToolBar.Text = "編集ツールバー(&E)";
			this.menuEditToolBar.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(163, 6);
			this.toolStripMenuItem1.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// menuItemList
			// 
			this.menuItemList.CheckOnClick = true;
			this.menuItemList.Name = "menuItemList";
			this.menuItemList.Size = new System.Drawing.Size(166, 22);
			this.menuItemList.Text = "アイテム一覧(&L)";
			this.menuItemList.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// menuItemProperty
			// 
			this.menuItemProperty.CheckOnClick = true;
			this.menuItemProperty.Name = "menuItemProperty";
			this.menuItemProperty.Size = new System.Drawing.Size(166, 22);
			this.menuItemProperty.Text = "アイテムプロパティ(&P)";
			this.menuItemProperty.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(163, 6);
			this.toolStripMenuItem2.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// menuOpeHistory
			// 
			this.menuOpeHistory.CheckOnClick = true;
			this.menuOpeHistory.Name = "menuOpeHistory";
			this.menuOpeHistory.Size = new System.Drawing.Size(166, 22);
			this.menuOpeHistory.Text = "操作履歴(&H)";
			this.menuOpeHistory.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(163, 6);
			// 
			// menuShortCut
			// 
			this.menuShortCut.CheckOnClick = true;
			this.menuShortCut.Name = "menuShortCut";
			this.menuShortCut.Size = new System.Drawing.Size(166, 22);
			this.menuShortCut.Text = "ショートカット(&S)";
			this.menuShortCut.Click += new System.EventHandler(this.menuToolView_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpFile,
            this.menuSplitter6,
            this.menuVersion});
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Size = new System.Drawing.Size(62, 20);
			this.menuHelp.Text = "ヘルプ(&H)";
			// 
			// menuHelpFile
			// 
			this.menuHelpFile.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuHelpFile.Name = "menuHelpFile";
			this.menuHelpFile.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.menuHelpFile.Size = new System.Drawing.Size(155, 22);
			this.menuHelpFile.Text = "ヘルプ(&H)";
			this.menuHelpFile.Click += new System.EventHandler(this.buttonHelpFile_Click);
			// 
			// menuSplitter6
			// 
			this.menuSplitter6.Name = "menuSplitter6";
			this.menuSplitter6.Size = new System.Drawing.Size(152, 6);
			// 
			// menuVersion
			// 
			this.menuVersion.Name = "menuVersion";
			this.menuVersion.Size = new System.Drawing.Size(155, 22);
			this.menuVersion.Text = "バージョン情報(&V)";
			this.menuVersion.Click += new System.EventHandler(this.buttonVersion_Click);
			// 
			// labelSplit1
			// 
			this.labelSplit1.BackColor = System.Drawing.Color.Gray;
			this.labelSplit1.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSplit1.Location = new System.Drawing.Point(0, 24);
			this.labelSplit1.Name = "labelSplit1";
			this.labelSplit1.Size = new System.Drawing.Size(1050, 1);
			this.labelSplit1.TabIndex = 7;
			// 
			// toolMain
			// 
			this.toolMain.BackColor = System.Drawing.SystemColors.Control;
			this.toolMain.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.toolMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNew,
            this.toolOpen,
            this.toolSave,
            this.toolMenuSplitter1,
            this.toolPageSetting,
            this.toolPrint,
            this.toolMenuSplitter2,
            this.toolLabelZoom,
            this.toolZoomOut,
            this.toolZoom,
            this.toolZoomIn,
            this.toolStripLabel1,
            this.toolUndo,
            this.toolRedo,
            this.toolMenuSplitter3,
            this.toolSetting});
			this.toolMain.Location = new System.Drawing.Point(0, 0);
			this.toolMain.Name = "toolMain";
			this.toolMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolMain.Size = new System.Drawing.Size(718, 25);
			this.toolMain.TabIndex = 2;
			this.toolMain.Text = "toolStrip1";
			// 
			// toolNew
			// 
			this.toolNew.Image = global::JsDraw.Properties.Resources.NewDocument;
			this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolNew.Name = "toolNew";
			this.toolNew.Size = new System.Drawing.Size(73, 22);
			this.toolNew.Tag = "0";
			this.toolNew.Text = "新規作成";
			this.toolNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// toolOpen
			// 
			this.toolOpen.Image = global::JsDraw.Properties.Resources.Open;
			this.toolOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOpen.Name = "toolOpen";
			this.toolOpen.Size = new System.Drawing.Size(43, 22);
			this.toolOpen.Tag = "1";
			this.toolOpen.Text = "開く";
			this.toolOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// toolSave
			// 
			this.toolSave.Image = global::JsDraw.Properties.Resources.Save;
			this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolSave.Name = "toolSave";
			this.toolSave.Size = new System.Drawing.Size(49, 22);
			this.toolSave.Tag = "2";
			this.toolSave.Text = "保存";
			this.toolSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// toolMenuSplitter1
			// 
			this.toolMenuSplitter1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolMenuSplitter1.Name = "toolMenuSplitter1";
			this.toolMenuSplitter1.Size = new System.Drawing.Size(13, 22);
			this.toolMenuSplitter1.Text = "|";
			// 
			// toolPageSetting
			// 
			this.toolPageSetting.Image = global::JsDraw.Properties.Resources.PageSetting;
			this.toolPageSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolPageSetting.Name = "toolPageSetting";
			this.toolPageSetting.Size = new System.Drawing.Size(79, 22);
			this.toolPageSetting.Tag = "3";
			this.toolPageSetting.Text = "ページ設定";
			this.toolPageSetting.Click += new System.EventHandler(this.buttonPageSetting_Click);
			// 
			// toolPrint
			// 
			this.toolPrint.Image = global::JsDraw.Properties.Resources.Print;
			this.toolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolPrint.Name = "toolPrint";
			this.toolPrint.Size = new System.Drawing.Size(49, 22);
			this.toolPrint.Tag = "5";
			this.toolPrint.Text = "印刷";
			this.toolPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// toolMenuSplitter2
			// 
			this.toolMenuSplitter2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolMenuSplitter2.Name = "toolMenuSplitter2";
			this.toolMenuSplitter2.Size = new System.Drawing.Size(13, 22);
			this.toolMenuSplitter2.Text = "|";
			// 
			// toolLabelZoom
			// 
			this.toolLabelZoom.Name = "toolLabelZoom";
			this.toolLabelZoom.Size = new System.Drawing.Size(35, 22);
			this.toolLabelZoom.Text = "ズーム";
			// 
			// toolZoomOut
			// 
			this.toolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolZoomOut.Image = global::JsDraw.Properties.Resources.ZoomOut;
			this.toolZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolZoomOut.Name = "toolZoomOut";
			this.toolZoomOut.Size = new System.Drawing.Size(23, 22);
			this.toolZoomOut.Tag = "8";
			this.toolZoomOut.Text = "縮小";
			this.toolZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
			// 
			// toolZoom
			// 
			this.toolZoom.AutoSize = false;
			this.toolZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolZoom.DropDownWidth = 55;
			this.toolZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toolZoom.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolZoom.MaxDropDownItems = 10;
			this.toolZoom.Name = "toolZoom";
			this.toolZoom.Size = new System.Drawing.Size(55, 20);
			this.toolZoom.SelectedIndexChanged += new System.EventHandler(this.toolZoom_SelectedIndexChanged);
			// 
			// toolZoomIn
			// 
			this.toolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolZoomIn.Image = global::JsDraw.Properties.Resources.ZoomIn;
			this.toolZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolZoomIn.Name = "toolZoomIn";
			this.toolZoomIn.Size = new System.Drawing.Size(23, 22);
			this.toolZoomIn.Tag = "9";
			this.toolZoomIn.Text = "拡大";
			this.toolZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(13, 22);
			this.toolStripLabel1.Text = "|";
			// 
			// toolUndo
			// 
			this.toolUndo.Image = global::JsDraw.Properties.Resources.Undo;
			this.toolUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolUndo.Name = "toolUndo";
			this.toolUndo.Size = new System.Drawing.Size(68, 22);
			this.toolUndo.Tag = "10";
			this.toolUndo.Text = "元に戻す";
			this.toolUndo.Click += new System.EventHandler(this.buttonUndo_Click);
			// 
			// toolRedo
			// 
			this.toolRedo.Image = global::JsDraw.Properties.Resources.Redo;
			this.toolRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolRedo.Name = "toolRedo";
			this.toolRedo.Size = new System.Drawing.Size(64, 22);
			this.toolRedo.Tag = "11";
			this.toolRedo.Text = "やり直し";
			this.toolRedo.Click += new System.EventHandler(this.buttonRedo_Click);
			// 
			// toolMenuSplitter3
			// 
			this.toolMenuSplitter3.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolMenuSplitter3.Name = "toolMenuSplitter3";
			this.toolMenuSplitter3.Size = new System.Drawing.Size(13, 22);
			this.toolMenuSplitter3.Text = "|";
			// 
			// toolSetting
			// 
			this.toolSetting.Image = global::JsDraw.Properties.Resources.ToolSetting;
			this.toolSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolSetting.Name = "toolSetting";
			this.toolSetting.Size = new System.Drawing.Size(78, 22);
			this.toolSetting.Text = "ツール設定";
			this.toolSetting.Click += new System.EventHandler(this.toolSetting_Click);
			// 
			// toolItem
			// 
			this.toolItem.AutoSize = false;
			this.toolItem.BackColor = System.Drawing.SystemColors.Control;
			this.toolItem.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolItem.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolItem.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolItemDefault,
            this.toolItemHand,
            this.toolItemView,
            this.toolItemZoom,
            this.toolItemSelect,
            this.toolErase,
            this.toolItemSplit1,
            this.toolItemLine,
            this.toolItemPolyLine,
            this.toolItemFreeLine,
            this.toolItemSplit2,
            this.toolItemCircle,
            this.toolItemTriangle,
            this.toolItemRectangle,
            this.toolItemRound,
            this.toolItemPolygon,
            this.toolItemSplit3,
            this.toolItemGroup});
			this.toolItem.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolItem.Location = new System.Drawing.Point(0, 81);
			this.toolItem.Name = "toolItem";
			this.toolItem.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
			this.toolItem.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolItem.Size = new System.Drawing.Size(93, 559);
			this.toolItem.TabIndex = 6;
			this.toolItem.Text = "描画アイテム";
			// 
			// toolItemDefault
			// 
			this.toolItemDefault.Image = ((System.Drawing.Image)(resources.GetObject("toolItemDefault.Image")));
			this.toolItemDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemDefault.Margin = new System.Windows.Forms.Padding(0, 0, 5, 2);
			this.toolItemDefault.Name = "toolItemDefault";
			this.toolItemDefault.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemDefault.Size = new System.Drawing.Size(83, 22);
			this.toolItemDefault.Text = "カーソル";
			this.toolItemDefault.Click += new System.EventHandler(this.toolItemDefault_Click);
			// 
			// toolItemHand
			// 
			this.toolItemHand.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolItemHand.Image = global::JsDraw.Properties.Resources.Hand;
			this.toolItemHand.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemHand.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemHand.Name = "toolItemHand";
			this.toolItemHand.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemHand.Size = new System.Drawing.Size(80, 22);
			this.toolItemHand.Tag = "";
			this.toolItemHand.Text = "移動　　";
			this.toolItemHand.Click += new System.EventHandler(this.buttonHand_Click);
			// 
			// toolItemView
			// 
			this.toolItemView.Image = global::JsDraw.Properties.Resources.View;
			this.toolItemView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemView.Margin = new System.Windows.Forms.Padding(0, 0, 5, 2);
			this.toolItemView.Name = "toolItemView";
			this.toolItemView.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemView.Size = new System.Drawing.Size(83, 22);
			this.toolItemView.Text = "ビュー";
			this.toolItemView.Click += new System.EventHandler(this.buttonView_Click);
			// 
			// toolItemZoom
			// 
			this.toolItemZoom.Image = global::JsDraw.Properties.Resources.Zoom;
			this.toolItemZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemZoom.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemZoom.Name = "toolItemZoom";
			this.toolItemZoom.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemZoom.Size = new System.Drawing.Size(80, 22);
			this.toolItemZoom.Tag = "";
			this.toolItemZoom.Text = "ズーム　";
			this.toolItemZoom.Click += new System.EventHandler(this.buttonZoom_Click);
			// 
			// toolItemSelect
			// 
			this.toolItemSelect.Image = global::JsDraw.Properties.Resources.Select;
			this.toolItemSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemSelect.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemSelect.Name = "toolItemSelect";
			this.toolItemSelect.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemSelect.Size = new System.Drawing.Size(80, 22);
			this.toolItemSelect.Tag = "";
			this.toolItemSelect.Text = "範囲選択";
			this.toolItemSelect.Click += new System.EventHandler(this.buttonItemSelect_Click);
			// 
			// toolErase
			// 
			this.toolErase.Image = ((System.Drawing.Image)(resources.GetObject("toolErase.Image")));
			this.toolErase.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolErase.Name = "toolErase";
			this.toolErase.Size = new System.Drawing.Size(88, 20);
			this.toolErase.Text = "消しゴム";
			this.toolErase.Click += new System.EventHandler(this.toolErase_Click);
			// 
			// toolItemSplit1
			// 
			this.toolItemSplit1.BackColor = System.Drawing.SystemColors.Control;
			this.toolItemSplit1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolItemSplit1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.toolItemSplit1.Name = "toolItemSplit1";
			this.toolItemSplit1.Size = new System.Drawing.Size(88, 12);
			this.toolItemSplit1.Text = "──────";
			// 
			// toolItemLine
			// 
			this.toolItemLine.Image = global::JsDraw.Properties.Resources.Line;
			this.toolItemLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemLine.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemLine.Name = "toolItemLine";
			this.toolItemLine.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemLine.Size = new System.Drawing.Size(80, 22);
			this.toolItemLine.Tag = "";
			this.toolItemLine.Text = "ライン　";
			this.toolItemLine.Click += new System.EventHandler(this.buttonItemLine_Click);
			// 
			// toolItemPolyLine
			// 
			this.toolItemPolyLine.Image = global::JsDraw.Properties.Resources.PolyLine;
			this.toolItemPolyLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemPolyLine.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemPolyLine.Name = "toolItemPolyLine";
			this.toolItemPolyLine.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemPolyLine.Size = new System.Drawing.Size(80, 22);
			this.toolItemPolyLine.Tag = "";
			this.toolItemPolyLine.Text = "曲線　　";
			this.toolItemPolyLine.Click += new System.EventHandler(this.buttonItemPolyLine_Click);
			// 
			// toolItemFreeLine
			// 
			this.toolItemFreeLine.Image = global::JsDraw.Properties.Resources.FreeHand;
			this.toolItemFreeLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemFreeLine.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemFreeLine.Name = "toolItemFreeLine";
			this.toolItemFreeLine.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemFreeLine.Size = new System.Drawing.Size(80, 22);
			this.toolItemFreeLine.Tag = "";
			this.toolItemFreeLine.Text = "ペン　　";
			this.toolItemFreeLine.Click += new System.EventHandler(this.buttonItemFreeLine_Click);
			// 
			// toolItemSplit2
			// 
			this.toolItemSplit2.BackColor = System.Drawing.SystemColors.Control;
			this.toolItemSplit2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.toolItemSplit2.Name = "toolItemSplit2";
			this.toolItemSplit2.Size = new System.Drawing.Size(88, 12);
			this.toolItemSplit2.Text = "──────";
			// 
			// toolItemCircle
			// 
			this.toolItemCircle.Image = global::JsDraw.Properties.Resources.Circle;
			this.toolItemCircle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemCircle.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemCircle.Name = "toolItemCircle";
			this.toolItemCircle.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemCircle.Size = new System.Drawing.Size(80, 22);
			this.toolItemCircle.Tag = "";
			this.toolItemCircle.Text = "円　　　";
			this.toolItemCircle.Click += new System.EventHandler(this.buttonItemCircle_Click);
			// 
			// toolItemTriangle
			// 
			this.toolItemTriangle.Image = global::JsDraw.Properties.Resources.Triangle;
			this.toolItemTriangle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemTriangle.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemTriangle.Name = "toolItemTriangle";
			this.toolItemTriangle.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemTriangle.Size = new System.Drawing.Size(80, 22);
			this.toolItemTriangle.Tag = "";
			this.toolItemTriangle.Text = "三角形　";
			this.toolItemTriangle.Click += new System.EventHandler(this.buttonItemTriangle_Click);
			// 
			// toolItemRectangle
			// 
			this.toolItemRectangle.Image = global::JsDraw.Properties.Resources.Rect;
			this.toolItemRectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemRectangle.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemRectangle.Name = "toolItemRectangle";
			this.toolItemRectangle.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemRectangle.Size = new System.Drawing.Size(80, 22);
			this.toolItemRectangle.Tag = "";
			this.toolItemRectangle.Text = "四角形　";
			this.toolItemRectangle.Click += new System.EventHandler(this.buttonItemRectangle_Click);
			// 
			// toolItemRound
			// 
			this.toolItemRound.Image = global::JsDraw.Properties.Resources.Round;
			this.toolItemRound.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemRound.Name = "toolItemRound";
			this.toolItemRound.Size = new System.Drawing.Size(88, 20);
			this.toolItemRound.Tag = "";
			this.toolItemRound.Text = "ラウンド";
			this.toolItemRound.Click += new System.EventHandler(this.buttonItemRound_Click);
			// 
			// toolItemPolygon
			// 
			this.toolItemPolygon.Image = global::JsDraw.Properties.Resources.Polygon;
			this.toolItemPolygon.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemPolygon.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemPolygon.Name = "toolItemPolygon";
			this.toolItemPolygon.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemPolygon.Size = new System.Drawing.Size(80, 22);
			this.toolItemPolygon.Tag = "";
			this.toolItemPolygon.Text = "多角形　";
			this.toolItemPolygon.Click += new System.EventHandler(this.buttonItemPolygon_Click);
			// 
			// toolItemSplit3
			// 
			this.toolItemSplit3.BackColor = System.Drawing.SystemColors.Control;
			this.toolItemSplit3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.toolItemSplit3.Name = "toolItemSplit3";
			this.toolItemSplit3.Size = new System.Drawing.Size(88, 12);
			this.toolItemSplit3.Text = "──────";
			// 
			// toolItemGroup
			// 
			this.toolItemGroup.Image = global::JsDraw.Properties.Resources.Group;
			this.toolItemGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolItemGroup.Margin = new System.Windows.Forms.Padding(3, 0, 5, 2);
			this.toolItemGroup.Name = "toolItemGroup";
			this.toolItemGroup.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.toolItemGroup.Size = new System.Drawing.Size(80, 22);
			this.toolItemGroup.Tag = "";
			this.toolItemGroup.Text = "グループ";
			this.toolItemGroup.Click += new System.EventHandler(this.buttonItemGroup_Click);
			// 
			// statusMain
			// 
			this.statusMain.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.statusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusMousePoint,
            this.toolStripStatusLabel1,
            this.statusSelectBounds,
            this.toolStripStatusLabel2,
            this.statuslPaperSize});
			this.statusMain.Location = new System.Drawing.Point(0, 666);
			this.statusMain.Name = "statusMain";
			this.statusMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.statusMain.Size = new System.Drawing.Size(1050, 23);
			this.statusMain.TabIndex = 9;
			this.statusMain.Text = "statusStrip1";
			// 
			// statusMousePoint
			// 
			this.statusMousePoint.AutoSize = false;
			this.statusMousePoint.Image = global::JsDraw.Properties.Resources.Cursor2;
			this.statusMousePoint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusMousePoint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.statusMousePoint.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.statusMousePoint.Name = "statusMousePoint";
			this.statusMousePoint.Size = new System.Drawing.Size(160, 18);
			this.statusMousePoint.Text = " X:9999, Y:9999 (mm)";
			this.statusMousePoint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(16, 18);
			this.toolStripStatusLabel1.Text = "|";
			this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// statusSelectBounds
			// 
			this.statusSelectBounds.AutoSize = false;
			this.statusSelectBounds.Image = global::JsDraw.Properties.Resources.Select;
			this.statusSelectBounds.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusSelectBounds.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.statusSelectBounds.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.statusSelectBounds.Name = "statusSelectBounds";
			this.statusSelectBounds.Size = new System.Drawing.Size(260, 18);
			this.statusSelectBounds.Text = " X:9999,Y:9999 - W:9999, H9999 (mm)";
			this.statusSelectBounds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(16, 18);
			this.toolStripStatusLabel2.Text = "|";
			this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// statuslPaperSize
			// 
			this.statuslPaperSize.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.statuslPaperSize.Name = "statuslPaperSize";
			this.statuslPaperSize.Size = new System.Drawing.Size(204, 18);
			this.statuslPaperSize.Text = " 用紙サイズ：横 9999mm × 縦 9999mm";
			// 
			// labelSplit3
			// 
			this.labelSplit3.BackColor = System.Drawing.Color.Gray;
			this.labelSplit3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelSplit3.Location = new System.Drawing.Point(0, 665);
			this.labelSplit3.Name = "labelSplit3";
			this.labelSplit3.Size = new System.Drawing.Size(1050, 1);
			this.labelSplit3.TabIndex = 10;
			// 
			// splitMain
			// 
			this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitMain.Location = new System.Drawing.Point(0, 25);
			this.splitMain.Name = "splitMain";
			// 
			// splitMain.Panel1
			// 
			this.splitMain.Panel1.BackColor = System.Drawing.Color.Gray;
			this.splitMain.Panel1.Controls.Add(this.jscSplitPanel);
			this.splitMain.Panel1.Controls.Add(this.labelSplit5);
			this.splitMain.Panel1.Controls.Add(this.toolItem);
			this.splitMain.Panel1.Controls.Add(this.labelSplit4);
			this.splitMain.Panel1.Controls.Add(this.panelProperty);
			this.splitMain.Panel1.Controls.Add(this.toolMain);
			this.splitMain.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
			// 
			// splitMain.Panel2
			// 
			this.splitMain.Panel2.BackColor = System.Drawing.Color.Gray;
			this.splitMain.Panel2.Controls.Add(this.tabOperation);
			this.splitMain.Size = new System.Drawing.Size(1050, 640);
			this.splitMain.SplitterDistance = 719;
			this.splitMain.TabIndex = 12;
			// 
			// jscSplitPanel
			// 
			this.jscSplitPanel.BackColor = System.Drawing.Color.DarkGray;
			this.jscSplitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.jscSplitPanel.Location = new System.Drawing.Point(94, 81);
			this.jscSplitPanel.Name = "jscSplitPanel";
			this.jscSplitPanel.PanelLayout = JsControlLibrary.PanelLayout.Single;
			this.jscSplitPanel.Size = new System.Drawing.Size(624, 559);
			this.jscSplitPanel.TabIndex = 13;
			this.jscSplitPanel.ClosePanel += new JsControlLibrary.ClosePanel_EventHandler(this.jscSplitPanel_ClosePanel);
			this.jscSplitPanel.PanelSelectedChanged += new JsControlLibrary.PanelSelectedChanged_EventHandler(this.jscSplitPanel_PanelSelectedChanged);
			// 
			// labelSplit5
			// 
			this.labelSplit5.BackColor = System.Drawing.Color.Gray;
			this.labelSplit5.Dock = System.Windows.Forms.DockStyle.Left;
			this.labelSplit5.Location = new System.Drawing.Point(93, 81);
			this.labelSplit5.Name = "labelSplit5";
			this.labelSplit5.Size = new System.Drawing.Size(1, 559);
			this.labelSplit5.TabIndex = 12;
			// 
			// labelSplit4
			// 
			this.labelSplit4.BackColor = System.Drawing.Color.Gray;
			this.labelSplit4.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSplit4.Location = new System.Drawing.Point(0, 80);
			this.labelSplit4.Name = "labelSplit4";
			this.labelSplit4.Size = new System.Drawing.Size(718, 1);
			this.labelSplit4.TabIndex = 11;
			// 
			// panelProperty
			// 
			this.panelProperty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(139)))), ((int)(((byte)(158)))));
			this.panelProperty.Controls.Add(this.checkGridOver);
			this.panelProperty.Controls.Add(this.checkGridDisplay);
			this.panelProperty.Controls.Add(this.propertyImage);
			this.panelProperty.Controls.Add(this.label4);
			this.panelProperty.Controls.Add(this.propertyText);
			this.panelProperty.Controls.Add(this.propertyAnchor);
			this.panelProperty.Controls.Add(this.propertyFill);
			this.panelProperty.Controls.Add(this.propertyLine);
			this.panelProperty.Controls.Add(this.label5);
			this.panelProperty.Controls.Add(this.label6);
			this.panelProperty.Controls.Add(this.labelAnchorProperty);
			this.panelProperty.Controls.Add(this.labelFillProperty);
			this.panelProperty.Controls.Add(this.labelTextProperty);
			this.panelProperty.Controls.Add(this.labelLineProperty);
			this.panelProperty.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelProperty.Location = new System.Drawing.Point(0, 25);
			this.panelProperty.Name = "panelProperty";
			this.panelProperty.Size = new System.Drawing.Size(718, 55);
			this.panelProperty.TabIndex = 14;
			// 
			// checkGridOver
			// 
			this.checkGridOver.AutoSize = true;
			this.checkGridOver.ForeColor = System.Drawing.Color.White;
			this.checkGridOver.Location = new System.Drawing.Point(932, 35);
			this.checkGridOver.Name = "checkGridOver";
			this.checkGridOver.Size = new System.Drawing.Size(106, 16);
			this.checkGridOver.TabIndex = 8;
			this.checkGridOver.Text = "グリッドに合わせる";
			this.checkGridOver.UseVisualStyleBackColor = true;
			this.checkGridOver.CheckedChanged += new System.EventHandler(this.checkGridOver_CheckedChanged);
			// 
			// checkGridDisplay
			// 
			this.checkGridDisplay.AutoSize = true;
			this.checkGridDisplay.ForeColor = System.Drawing.Color.White;
			this.checkGridDisplay.Location = new System.Drawing.Point(885, 35);
			this.checkGridDisplay.Name = "checkGridDisplay";
			this.checkGridDisplay.Size = new System.Drawing.Size(48, 16);
			this.checkGridDisplay.TabIndex = 8;
			this.checkGridDisplay.Text = "表示";
			this.checkGridDisplay.UseVisualStyleBackColor = true;
			this.checkGridDisplay.CheckedChanged += new System.EventHandler(this.checkGridDisplay_CheckedChanged);
			// 
			// propertyImage
			// 
			this.propertyImage.Location = new System.Drawing.Point(755, 1);
			this.propertyImage.Name = "propertyImage";
			this.propertyImage.SelectedItems = null;
			this.propertyImage.Size = new System.Drawing.Size(248, 24);
			this.propertyImage.TabIndex = 7;
			this.propertyImage.BeginPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_BeginPropertyValueChange);
			this.propertyImage.EndPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_EndPropertyValueChange);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.BackColor = System.Drawing.Color.LightGray;
			this.label4.Location = new System.Drawing.Point(4, 27);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(709, 1);
			this.label4.TabIndex = 6;
			// 
			// propertyText
			// 
			this.propertyText.Location = new System.Drawing.Point(26, 29);
			this.propertyText.Name = "propertyText";
			this.propertyText.SelectedItems = null;
			this.propertyText.Size = new System.Drawing.Size(833, 24);
			this.propertyText.TabIndex = 5;
			this.propertyText.BeginPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_BeginPropertyValueChange);
			this.propertyText.EndPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_EndPropertyValueChange);
			this.propertyText.AddText += new System.EventHandler<System.EventArgs>(this.propertyText_AddText);
			// 
			// propertyAnchor
			// 
			this.propertyAnchor.Location = new System.Drawing.Point(466, 1);
			this.propertyAnchor.Name = "propertyAnchor";
			this.propertyAnchor.SelectedEndItems = null;
			this.propertyAnchor.SelectedStartItems = null;
			this.propertyAnchor.Size = new System.Drawing.Size(265, 24);
			this.propertyAnchor.TabIndex = 4;
			this.propertyAnchor.BeginPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_BeginPropertyValueChange);
			this.propertyAnchor.EndPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_EndPropertyValueChange);
			// 
			// propertyFill
			// 
			this.propertyFill.Location = new System.Drawing.Point(248, 1);
			this.propertyFill.Name = "propertyFill";
			this.propertyFill.SelectedItems = null;
			this.propertyFill.Size = new System.Drawing.Size(197, 24);
			this.propertyFill.TabIndex = 3;
			this.propertyFill.EndPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_EndPropertyValueChange);
			this.propertyFill.BeginPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_BeginPropertyValueChange);
			// 
			// propertyLine
			// 
			this.propertyLine.Location = new System.Drawing.Point(26, 1);
			this.propertyLine.Name = "propertyLine";
			this.propertyLine.SelectedItems = null;
			this.propertyLine.Size = new System.Drawing.Size(200, 24);
			this.propertyLine.TabIndex = 2;
			this.propertyLine.BeginPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_BeginPropertyValueChange);
			this.propertyLine.EndPropertyValueChange += new System.EventHandler<System.EventArgs>(this.propertyPanel_EndPropertyValueChange);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label5.ImageKey = "Picture.png";
			this.label5.ImageList = this.imageProperty;
			this.label5.Location = new System.Drawing.Point(736, 6);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 16);
			this.label5.TabIndex = 1;
			// 
			// imageProperty
			// 
			this.imageProperty.Images.AddStrip(((System.Drawing.Image)(resources.GetObject("imageProperty.ImageStrip"))));
			this.imageProperty.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageProperty.Images.SetKeyName(0, "TextProperty.png");
			this.imageProperty.Images.SetKeyName(1, "FillProperty.png");
			this.imageProperty.Images.SetKeyName(2, "AnchorProperty.png");
			this.imageProperty.Images.SetKeyName(3, "Picture.png");
			this.imageProperty.Images.SetKeyName(4, "LineProperty.png");
			this.imageProperty.Images.SetKeyName(5, "Grid.png");
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label6.ImageKey = "Grid.png";
			this.label6.ImageList = this.imageProperty;
			this.label6.Location = new System.Drawing.Point(865, 34);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(16, 16);
			this.label6.TabIndex = 1;
			// 
			// labelAnchorProperty
			// 
			this.labelAnchorProperty.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelAnchorProperty.ImageKey = "AnchorProperty.png";
			this.labelAnchorProperty.ImageList = this.imageProperty;
			this.labelAnchorProperty.Location = new System.Drawing.Point(448, 6);
			this.labelAnchorProperty.Name = "labelAnchorProperty";
			this.labelAnchorProperty.Size = new System.Drawing.Size(16, 14);
			this.labelAnchorProperty.TabIndex = 1;
			// 
			// labelFillProperty
			// 
			this.labelFillProperty.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelFillProperty.ImageKey = "FillProperty.png";
			this.labelFillProperty.ImageList = this.imageProperty;
			this.labelFillProperty.Location = new System.Drawing.Point(231, 7);
			this.labelFillProperty.Name = "labelFillProperty";
			this.labelFillProperty.Size = new System.Drawing.Size(16, 14);
			this.labelFillProperty.TabIndex = 1;
			// 
			// labelTextProperty
			// 
			this.labelTextProperty.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelTextProperty.ImageKey = "TextProperty.png";
			this.labelTextProperty.ImageList = this.imageProperty;
			this.labelTextProperty.Location = new System.Drawing.Point(7, 34);
			this.labelTextProperty.Name = "labelTextProperty";
			this.labelTextProperty.Size = new System.Drawing.Size(16, 14);
			this.labelTextProperty.TabIndex = 1;
			// 
			// labelLineProperty
			// 
			this.labelLineProperty.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.labelLineProperty.ImageKey = "LineProperty.png";
			this.labelLineProperty.ImageList = this.imageProperty;
			this.labelLineProperty.Location = new System.Drawing.Point(7, 7);
			this.labelLineProperty.Name = "labelLineProperty";
			this.labelLineProperty.Size = new System.Drawing.Size(16, 14);
			this.labelLineProperty.TabIndex = 1;
			// 
			// tabOperation
			// 
			this.tabOperation.Controls.Add(this.tabPage1);
			this.tabOperation.Controls.Add(this.tabPage2);
			this.tabOperation.Controls.Add(this.tabPage3);
			this.tabOperation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabOperation.Location = new System.Drawing.Point(0, 0);
			this.tabOperation.Margin = new System.Windows.Forms.Padding(0);
			this.tabOperation.Name = "tabOperation";
			this.tabOperation.SelectedIndex = 0;
			this.tabOperation.Size = new System.Drawing.Size(327, 640);
			this.tabOperation.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabOperation.TabIndex = 0;
			this.tabOperation.SelectedIndexChanged += new System.EventHandler(this.tabOperation_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.splitItem);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(319, 614);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "アイテム一覧";
			// 
			// splitItem
			// 
			this.splitItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitItem.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitItem.Location = new System.Drawing.Point(0, 0);
			this.splitItem.Name = "splitItem";
			this.splitItem.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitItem.Panel1
			// 
			this.splitItem.Panel1.BackColor = System.Drawing.Color.Gray;
			this.splitItem.Panel1.Controls.Add(this.buttonCloseList);
			this.splitItem.Panel1.Controls.Add(this.labelSplit6);
			this.splitItem.Panel1.Controls.Add(this.listItem);
			this.splitItem.Panel1.Controls.Add(this.toolItemList);
			this.splitItem.Panel1.Controls.Add(this.labelItem);
			this.splitItem.Panel1.Padding = new System.Windows.Forms.Padding(1);
			// 
			// splitItem.Panel2
			// 
			this.splitItem.Panel2.Controls.Add(this.buttonCloseProperty);
			this.splitItem.Panel2.Controls.Add(this.propertyGrid);
			this.splitItem.Panel2.Controls.Add(this.LabelProperty);
			this.splitItem.Size = new System.Drawing.Size(319, 614);
			this.splitItem.SplitterDistance = 300;
			this.splitItem.TabIndex = 0;
			// 
			// buttonCloseList
			// 
			this.buttonCloseList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCloseList.BackColor = System.Drawing.Color.DimGray;
			this.buttonCloseList.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCloseList.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.buttonCloseList.ForeColor = System.Drawing.Color.White;
			this.buttonCloseList.Location = new System.Drawing.Point(297, 0);
			this.buttonCloseList.Name = "buttonCloseList";
			this.buttonCloseList.Size = new System.Drawing.Size(22, 17);
			this.buttonCloseList.TabIndex = 13;
			this.buttonCloseList.Text = "×";
			this.buttonCloseList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonCloseList.UseVisualStyleBackColor = false;
			this.buttonCloseList.Click += new System.EventHandler(this.buttonCloseList_Click);
			// 
			// labelSplit6
			// 
			this.labelSplit6.BackColor = System.Drawing.Color.Gray;
			this.labelSplit6.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSplit6.Location = new System.Drawing.Point(1, 42);
			this.labelSplit6.Name = "labelSplit6";
			this.labelSplit6.Size = new System.Drawing.Size(317, 1);
			this.labelSplit6.TabIndex = 12;
			// 
			// listItem
			// 
			this.listItem.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listItem.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colItemID,
            this.colItemName,
            this.colItemLocation});
			this.listItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listItem.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.listItem.FullRowSelect = true;
			this.listItem.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listItem.HideSelection = false;
			this.listItem.LabelWrap = false;
			this.listItem.Location = new System.Drawing.Point(1, 42);
			this.listItem.Name = "listItem";
			this.listItem.Size = new System.Drawing.Size(317, 257);
			this.listItem.SmallImageList = this.itemImage;
			this.listItem.TabIndex = 4;
			this.listItem.UseCompatibleStateImageBehavior = false;
			this.listItem.View = System.Windows.Forms.View.Details;
			this.listItem.SelectedIndexChanged += new System.EventHandler(this.listItem_SelectedIndexChanged);
			this.listItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listItem_KeyDown);
			this.listItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listItem_MouseDown);
			// 
			// colItemID
			// 
			this.colItemID.Text = "";
			this.colItemID.Width = 20;
			// 
			// colItemName
			// 
			this.colItemName.Text = "名前";
			this.colItemName.Width = 120;
			// 
			// colItemLocation
			// 
			this.colItemLocation.Text = "位置";
			this.colItemLocation.Width = 90;
			// 
			// itemImage
			// 
			this.itemImage.Images.AddStrip(((System.Drawing.Image)(resources.GetObject("itemImage.ImageStrip"))));
			this.itemImage.TransparentColor = System.Drawing.Color.Fuchsia;
			this.itemImage.Images.SetKeyName(0, "Line.png");
			this.itemImage.Images.SetKeyName(1, "PolyLine.png");
			this.itemImage.Images.SetKeyName(2, "FreeHand.png");
			this.itemImage.Images.SetKeyName(3, "Circle.png");
			this.itemImage.Images.SetKeyName(4, "Triangle.png");
			this.itemImage.Images.SetKeyName(5, "Rect.png");
			this.itemImage.Images.SetKeyName(6, "Round.png");
			this.itemImage.Images.SetKeyName(7, "Polygon.png");
			this.itemImage.Images.SetKeyName(8, "Group.png");
			this.itemImage.Images.SetKeyName(9, "LineLock.png");
			this.itemImage.Images.SetKeyName(10, "PolyLine.png");
			this.itemImage.Images.SetKeyName(11, "FreeHandLock.png");
			this.itemImage.Images.SetKeyName(12, "CircleLock.png");
			this.itemImage.Images.SetKeyName(13, "TriangleLock.png");
			this.itemImage.Images.SetKeyName(14, "RectLock.png");
			this.itemImage.Images.SetKeyName(15, "RoundLock.png");
			this.itemImage.Images.SetKeyName(16, "PolygonLock.png");
			this.itemImage.Images.SetKeyName(17, "GroupLock.png");
			// 
			// toolItemList
			// 
			this.toolItemList.BackColor = System.Drawing.SystemColors.Control;
			this.toolItemList.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.toolItemList.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolItemList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOrderTop,
            this.toolOrderBottom,
            this.toolOrderUp,
            this.toolOrderDown,
            this.toolSplit6,
            this.toolDelete});
			this.toolItemList.Location = new System.Drawing.Point(1, 17);
			this.toolItemList.Name = "toolItemList";
			this.toolItemList.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolItemList.Size = new System.Drawing.Size(317, 25);
			this.toolItemList.TabIndex = 5;
			this.toolItemList.Text = "toolStrip1";
			// 
			// toolOrderTop
			// 
			this.toolOrderTop.Image = global::JsDraw.Properties.Resources.Top;
			this.toolOrderTop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOrderTop.Name = "toolOrderTop";
			this.toolOrderTop.Size = new System.Drawing.Size(61, 22);
			this.toolOrderTop.Text = "最前面";
			this.toolOrderTop.ToolTipText = "最前面に移動";
			this.toolOrderTop.Click += new System.EventHandler(this.toolOrderTop_Click);
			// 
			// toolOrderBottom
			// 
			this.toolOrderBottom.Image = global::JsDraw.Properties.Resources.Bottom;
			this.toolOrderBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOrderBottom.Name = "toolOrderBottom";
			this.toolOrderBottom.Size = new System.Drawing.Size(61, 22);
			this.toolOrderBottom.Text = "最背面";
			this.toolOrderBottom.ToolTipText = "最背面に移動";
			this.toolOrderBottom.Click += new System.EventHandler(this.toolOrderBottom_Click);
			// 
			// toolOrderUp
			// 
			this.toolOrderUp.Image = global::JsDraw.Properties.Resources.Up1;
			this.toolOrderUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOrderUp.Name = "toolOrderUp";
			this.toolOrderUp.Size = new System.Drawing.Size(49, 22);
			this.toolOrderUp.Tag = "0";
			this.toolOrderUp.Text = "前面";
			this.toolOrderUp.ToolTipText = "前面に移動";
			this.toolOrderUp.Click += new System.EventHandler(this.buttonOrderUp_Click);
			// 
			// toolOrderDown
			// 
			this.toolOrderDown.Image = global::JsDraw.Properties.Resources.Down1;
			this.toolOrderDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolOrderDown.Name = "toolOrderDown";
			this.toolOrderDown.Size = new System.Drawing.Size(49, 22);
			this.toolOrderDown.Tag = "1";
			this.toolOrderDown.Text = "背面";
			this.toolOrderDown.ToolTipText = "背面に移動";
			this.toolOrderDown.Click += new System.EventHandler(this.buttonOrderDown_Click);
			// 
			// toolSplit6
			// 
			this.toolSplit6.AutoSize = false;
			this.toolSplit6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolSplit6.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolSplit6.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolSplit6.Name = "toolSplit6";
			this.toolSplit6.Size = new System.Drawing.Size(13, 22);
			this.toolSplit6.Text = "│";
			// 
			// toolDelete
			// 
			this.toolDelete.Image = global::JsDraw.Properties.Resources.Batsu1;
			this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolDelete.Name = "toolDelete";
			this.toolDelete.Size = new System.Drawing.Size(49, 22);
			this.toolDelete.Tag = "2";
			this.toolDelete.Text = "削除";
			this.toolDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// labelItem
			// 
			this.labelItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(59)))));
			this.labelItem.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelItem.ForeColor = System.Drawing.Color.White;
			this.labelItem.Image = global::JsDraw.Properties.Resources.label;
			this.labelItem.Location = new System.Drawing.Point(1, 1);
			this.labelItem.Margin = new System.Windows.Forms.Padding(0);
			this.labelItem.Name = "labelItem";
			this.labelItem.Size = new System.Drawing.Size(317, 16);
			this.labelItem.TabIndex = 3;
			this.labelItem.Text = "アイテム";
			this.labelItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonCloseProperty
			// 
			this.buttonCloseProperty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCloseProperty.BackColor = System.Drawing.Color.DimGray;
			this.buttonCloseProperty.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCloseProperty.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.buttonCloseProperty.ForeColor = System.Drawing.Color.White;
			this.buttonCloseProperty.Location = new System.Drawing.Point(297, 0);
			this.buttonCloseProperty.Name = "buttonCloseProperty";
			this.buttonCloseProperty.Size = new System.Drawing.Size(22, 17);
			this.buttonCloseProperty.TabIndex = 14;
			this.buttonCloseProperty.Text = "×";
			this.buttonCloseProperty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonCloseProperty.UseVisualStyleBackColor = false;
			this.buttonCloseProperty.Click += new System.EventHandler(this.buttonCloseProperty_Click);
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.Location = new System.Drawing.Point(0, 16);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(319, 294);
			this.propertyGrid.TabIndex = 4;
			this.propertyGrid.ToolbarVisible = false;
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyItem_PropertyValueChanged);
			// 
			// LabelProperty
			// 
			this.LabelProperty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(59)))));
			this.LabelProperty.Dock = System.Windows.Forms.DockStyle.Top;
			this.LabelProperty.ForeColor = System.Drawing.Color.White;
			this.LabelProperty.Image = global::JsDraw.Properties.Resources.label;
			this.LabelProperty.Location = new System.Drawing.Point(0, 0);
			this.LabelProperty.Margin = new System.Windows.Forms.Padding(0);
			this.LabelProperty.Name = "LabelProperty";
			this.LabelProperty.Size = new System.Drawing.Size(319, 16);
			this.LabelProperty.TabIndex = 3;
			this.LabelProperty.Text = "プロパティ";
			this.LabelProperty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.splitHistory);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(319, 614);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "操作履歴";
			// 
			// splitHistory
			// 
			this.splitHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitHistory.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitHistory.Location = new System.Drawing.Point(0, 0);
			this.splitHistory.Name = "splitHistory";
			this.splitHistory.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitHistory.Panel1
			// 
			this.splitHistory.Panel1.BackColor = System.Drawing.Color.Gray;
			this.splitHistory.Panel1.Controls.Add(this.buttonHistClose);
			this.splitHistory.Panel1.Controls.Add(this.listHistory);
			this.splitHistory.Panel1.Controls.Add(this.label1);
			this.splitHistory.Panel1.Controls.Add(this.toolHistory);
			this.splitHistory.Panel1.Controls.Add(this.label2);
			this.splitHistory.Panel1.Padding = new System.Windows.Forms.Padding(1);
			// 
			// splitHistory.Panel2
			// 
			this.splitHistory.Panel2.BackColor = System.Drawing.Color.Gray;
			this.splitHistory.Panel2.Controls.Add(this.textDetail);
			this.splitHistory.Panel2.Controls.Add(this.label3);
			this.splitHistory.Panel2.Padding = new System.Windows.Forms.Padding(1);
			this.splitHistory.Size = new System.Drawing.Size(319, 614);
			this.splitHistory.SplitterDistance = 300;
			this.splitHistory.TabIndex = 1;
			// 
			// buttonHistClose
			// 
			this.buttonHistClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHistClose.BackColor = System.Drawing.Color.DimGray;
			this.buttonHistClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonHistClose.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.buttonHistClose.ForeColor = System.Drawing.Color.White;
			this.buttonHistClose.Location = new System.Drawing.Point(297, 0);
			this.buttonHistClose.Name = "buttonHistClose";
			this.buttonHistClose.Size = new System.Drawing.Size(22, 17);
			this.buttonHistClose.TabIndex = 14;
			this.buttonHistClose.Text = "×";
			this.buttonHistClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonHistClose.UseVisualStyleBackColor = false;
			this.buttonHistClose.Click += new System.EventHandler(this.buttonHistClose_Click);
			// 
			// listHistory
			// 
			this.listHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColNum,
            this.ColCommandName,
            this.ColItemCount});
			this.listHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listHistory.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.listHistory.FullRowSelect = true;
			this.listHistory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listHistory.HideSelection = false;
			this.listHistory.LabelWrap = false;
			this.listHistory.Location = new System.Drawing.Point(1, 43);
			this.listHistory.MultiSelect = false;
			this.listHistory.Name = "listHistory";
			this.listHistory.Size = new System.Drawing.Size(317, 256);
			this.listHistory.SmallImageList = this.histImage;
			this.listHistory.TabIndex = 4;
			this.listHistory.UseCompatibleStateImageBehavior = false;
			this.listHistory.View = System.Windows.Forms.View.Details;
			this.listHistory.SelectedIndexChanged += new System.EventHandler(this.listHistory_SelectedIndexChanged);
			// 
			// ColNum
			// 
			this.ColNum.Text = "";
			this.ColNum.Width = 20;
			// 
			// ColCommandName
			// 
			this.ColCommandName.Text = "コマンド名";
			this.ColCommandName.Width = 150;
			// 
			// ColItemCount
			// 
			this.ColItemCount.Text = "数";
			this.ColItemCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ColItemCount.Width = 50;
			// 
			// histImage
			// 
			this.histImage.Images.AddStrip(((System.Drawing.Image)(resources.GetObject("histImage.ImageStrip"))));
			this.histImage.TransparentColor = System.Drawing.Color.Fuchsia;
			this.histImage.Images.SetKeyName(0, "RightArrow.png");
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Gray;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(1, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(317, 1);
			this.label1.TabIndex = 12;
			// 
			// toolHistory
			// 
			this.toolHistory.BackColor = System.Drawing.SystemColors.Control;
			this.toolHistory.Font = new System.Drawing.Font("MS UI Gothic", 9F);
			this.toolHistory.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolClearHistory,
            this.toolStripLabel2,
            this.toolHistoryCount});
			this.toolHistory.Location = new System.Drawing.Point(1, 17);
			this.toolHistory.Name = "toolHistory";
			this.toolHistory.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolHistory.Size = new System.Drawing.Size(317, 25);
			this.toolHistory.TabIndex = 13;
			this.toolHistory.Text = "toolStrip1";
			// 
			// toolClearHistory
			// 
			this.toolClearHistory.Image = global::JsDraw.Properties.Resources.Batsu1;
			this.toolClearHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolClearHistory.Name = "toolClearHistory";
			this.toolClearHistory.Size = new System.Drawing.Size(107, 22);
			this.toolClearHistory.Tag = "2";
			this.toolClearHistory.Text = "操作履歴のクリア";
			this.toolClearHistory.Click += new System.EventHandler(this.buttonClearHistory_Click);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(28, 22);
			this.toolStripLabel2.Text = "｜";
			// 
			// toolHistoryCount
			// 
			this.toolHistoryCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolHistoryCount.AutoSize = false;
			this.toolHistoryCount.Name = "toolHistoryCount";
			this.toolHistoryCount.Size = new System.Drawing.Size(90, 22);
			this.toolHistoryCount.Text = "履歴件数:999";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(59)))));
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Image = global::JsDraw.Properties.Resources.label;
			this.label2.Location = new System.Drawing.Point(1, 1);
			this.label2.Margin = new System.Windows.Forms.Padding(0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(317, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "操作履歴";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textDetail
			// 
			this.textDetail.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textDetail.DetectUrls = false;
			this.textDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textDetail.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textDetail.Location = new System.Drawing.Point(1, 17);
			this.textDetail.Name = "textDetail";
			this.textDetail.ReadOnly = true;
			this.textDetail.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.textDetail.ShortcutsEnabled = false;
			this.textDetail.Size = new System.Drawing.Size(317, 292);
			this.textDetail.TabIndex = 4;
			this.textDetail.Text = "";
			this.textDetail.DoubleClick += new System.EventHandler(this.textDetail_DoubleClick);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(59)))));
			this.label3.Dock = System.Windows.Forms.DockStyle.Top;
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Image = global::JsDraw.Properties.Resources.label;
			this.label3.Location = new System.Drawing.Point(1, 1);
			this.label3.Margin = new System.Windows.Forms.Padding(0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(317, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "詳細";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage3.Controls.Add(this.buttonShortCutClose);
			this.tabPage3.Controls.Add(this.textShortCut);
			this.tabPage3.Controls.Add(this.label7);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(319, 614);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "ショートカット";
			// 
			// buttonShortCutClose
			// 
			this.buttonShortCutClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonShortCutClose.BackColor = System.Drawing.Color.DimGray;
			this.buttonShortCutClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonShortCutClose.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.buttonShortCutClose.ForeColor = System.Drawing.Color.White;
			this.buttonShortCutClose.Location = new System.Drawing.Point(297, 0);
			this.buttonShortCutClose.Name = "buttonShortCutClose";
			this.buttonShortCutClose.Size = new System.Drawing.Size(22, 17);
			this.buttonShortCutClose.TabIndex = 15;
			this.buttonShortCutClose.Text = "×";
			this.buttonShortCutClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonShortCutClose.UseVisualStyleBackColor = true;
			this.buttonShortCutClose.Click += new System.EventHandler(this.buttonShortCutClose_Click);
			// 
			// textShortCut
			// 
			this.textShortCut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textShortCut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textShortCut.Location = new System.Drawing.Point(0, 17);
			this.textShortCut.Multiline = true;
			this.textShortCut.Name = "textShortCut";
			this.textShortCut.ReadOnly = true;
			this.textShortCut.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textShortCut.Size = new System.Drawing.Size(319, 597);
			this.textShortCut.TabIndex = 16;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(59)))));
			this.label7.Dock = System.Windows.Forms.DockStyle.Top;
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Image = global::JsDraw.Properties.Resources.label;
			this.label7.Location = new System.Drawing.Point(0, 0);
			this.label7.Margin = new System.Windows.Forms.Padding(0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(319, 17);
			this.label7.TabIndex = 14;
			this.label7.Text = "アイテム";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageStatus
			// 
			this.imageStatus.Images.AddStrip(((System.Drawing.Image)(resources.GetObject("imageStatus.ImageStrip"))));
			this.imageStatus.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageStatus.Images.SetKeyName(0, "Select.png");
			this.imageStatus.Images.SetKeyName(1, "Selected.png");
			this.imageStatus.Images.SetKeyName(2, "angle.png");
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1050, 689);
			this.Controls.Add(this.splitMain);
			this.Controls.Add(this.labelSplit3);
			this.Controls.Add(this.statusMain);
			this.Controls.Add(this.labelSplit1);
			this.Controls.Add(this.menuMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.Text = "J.S Draw";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.menuMain.ResumeLayout(false);
			this.menuMain.PerformLayout();
			this.toolMain.ResumeLayout(false);
			this.toolMain.PerformLayout();
			this.toolItem.ResumeLayout(false);
			this.toolItem.PerformLayout();
			this.statusMain.ResumeLayout(false);
			this.statusMain.PerformLayout();
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel1.PerformLayout();
			this.splitMain.Panel2.ResumeLayout(false);
			this.splitMain.ResumeLayout(false);
			this.panelProperty.ResumeLayout(false);
			this.panelProperty.PerformLayout();
			this.tabOperation.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.splitItem.Panel1.ResumeLayout(false);
			this.splitItem.Panel1.PerformLayout();
			this.splitItem.Panel2.ResumeLayout(false);
			this.splitItem.ResumeLayout(false);
			this.toolItemList.ResumeLayout(false);
			this.toolItemList.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.splitHistory.Panel1.ResumeLayout(false);
			this.splitHistory.Panel1.PerformLayout();
			this.splitHistory.Panel2.ResumeLayout(false);
			this.splitHistory.ResumeLayout(false);
			this.toolHistory.ResumeLayout(false);
			this.toolHistory.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
