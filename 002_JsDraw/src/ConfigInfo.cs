/*
 * Holds the application's settings as one serializable object. The constructor gives every
 * property its default. The Description, Category, DefaultValue and Browsable attributes decide
 * how the browsable properties appear in a PropertyGrid. Clone builds an independent copy, so a
 * dialog can edit it without touching the source. Window layout, file history and print options
 * are hidden from the grid but still persisted. Colors travel through XML as ARGB integers because
 * the Color properties are excluded from XML serialization. Every property is set in both the
 * constructor and Clone, so a new property must be added in both places or clones will fall back
 * to its default.
 */
using System;
using System.Collections.Generic;
using JsDrawControl;
using JsDrawControl.ShortCut;
using System.ComponentModel;
using JsDrawControl.Util;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace JsDraw
{
    /// <summary>
    /// 設定情報
    /// </summary>
    [Serializable]
    public class ConfigInfo : ICloneable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigInfo()
        {
            // Each default assigned here that also has a DefaultValue attribute must equal that
            // attribute. PropertyGrid compares against the attribute to decide bold display and
            // Reset. XmlSerializer omits a member whose value equals the attribute, so on load
            // that member keeps whatever this constructor assigned.
            this.ImageQuarity = InterpolationMode.HighQualityBicubic;
            this.SmoothingMode = SmoothingMode.AntiAlias;

            // PanelOffset and CornerText carry no DefaultValue, so XmlSerializer always writes
            // them instead of relying on this constructor to restore them.
            this.PanelOffset = new Point(5, 5);
            this.HistoryCount = 50;
            this.ScreenBufferSize = 2;
            this.ShowVScrollBar = ShowType.Auto;
            this.ShowHScrollBar = ShowType.Auto;
            this.ShowRuler = true;
            this.CornerText = "㎜";

            // The float literal matters: DefaultValue(0.1f) holds a float, and a double 0.1 would
            // not compare equal to this float value, so the property would always look changed.
            this.MinZoom = 0.1f;
            // The int 5 converts to 5.0f here, which equals DefaultValue(5.0f) on the float
            // property.
            this.MaxZoom = 5;

            this.DefaultPaperSize = PaperKind.A4;

            // Each instance gets its own ShortCutManager; Clone then replaces the clone's one with
            // a copy of the source's manager rather than sharing it.
            this.ShortCut = new ShortCutManager();

            this.MultiSelect = true;
            this.UsePentab = false;
            this.EraserSize = 3;

            // A new empty list per instance means no two configs share one history list; Clone
            // fills the clone's own list entry by entry.
            this.FileHistory = new List<string>();
            this.MainSplitterDistance = 500;
            this.ItemSplitterDistance = 250;
            // The window starts at x=100, y=100, 800 wide and 600 high; this, the splitter
            // distances and the window state are Browsable(false), so they are persisted but never
            // shown in the grid.
            this.WindowRectangle = new Rectangle(100, 100, 800, 600);
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;

            this.ClipBoardDataFormat = ClipBoardManager.FormatType.ImageAndExtendMeta;
            // The int 3 converts to 3.0f, matching DefaultValue(3.0f) on this float property.
            this.ClipBoardImageFormatSize = 3;

            this.PrinterName = string.Empty;
            this.PrintOrderRightBottom = true;
            this.PrintCutLine = false;
            this.PrintGlueLine = false;
            // These two defaults reach XML through PrintCutLineColorRGB and PrintGlueLineColorRGB,
            // since the Color properties are XmlIgnore.
            this.PrintCutLineColor = Color.Gray;
            this.PrintGlueLineColor = Color.LightGray;

            // Only the control and edit toolbars start visible; the item list, item property,
            // operation history and shortcut panes start hidden.
            this.ShowCtrlToolBar = true;
            this.ShowEditToolBar = true;
            this.ShowItemList = false;
            this.ShowItemProperty = false;
            this.ShowOpeHistory = false;
            this.ShowShortCut = false;

        }
        //------------------------
        //プロパティ

        /// <summary>
        /// イメージ描画のクオリティ
        /// </summary>
        [Description("イメージ描画のクオリティを設定します。")]
        [Category("デザイン")]
        [DefaultValue(InterpolationMode.HighQualityBicubic)]
        public InterpolationMode ImageQuarity { get; set; }
        /// <summary>
        /// 描画モード（アンチエイリアスなど）
        /// </summary>
        [Description("描画のスムージングモードを設定します。")][Category("デザイン")]
        [DefaultValue(SmoothingMode.AntiAlias)]                      
        public SmoothingMode SmoothingMode { get; set; }

        /// <summary>
        /// パネルの描画オフセット
        /// </summary>
        [Description("パネルを描画するオフセット値を設定します。")]
        [Category("デザイン")]
        public Point PanelOffset { get; set; }
        /// <summary>
        /// 縦スクロールバーの表示
        /// </summary>
        [Description("縦スクロールバーの表示を設定します。")]
        [Category("デザイン")]
        [DefaultValue(ShowType.Auto)]
        public ShowType ShowVScrollBar { get; set; }
        /// <summary>
        /// 横スクロールバーの表示
        /// </summary>
        [Description("横スクロールバーの表示を設定します。")]
        [Category("デザイン")]
        [DefaultValue(ShowType.Auto)]
        public ShowType ShowHScrollBar { get; set; }
        /// <summary>
        /// ルーラーの表示
        /// </summary>
        [Description("ルーラーの表示を設定します。")]
        [Category("デザイン")]
        [DefaultValue(true)]
        public bool ShowRuler { get; set; }
        /// <summary>
        /// コーナーのテキスト。
        /// </summary>
        [Description("コーナーのテキストを設定します。")]
        [Category("デザイン")]
        public string CornerText { get; set; }
        /// <summary>
        /// デフォルトでの印刷用紙
        /// </summary>
        [Description("デフォルトの用紙サイズを設定します。")]
        [Category("デザイン")]
        public PaperKind DefaultPaperSize { get; set; }

        /// <summary>
        /// 履歴の最大蓄積数
        /// </summary>
        [Description("操作履歴蓄積件数を取得または設定します。このプロパティに設定した回数だけ操作のやり直しが行えます。０以下の値を設定すると操作履歴の蓄積を行いません。")]
        [Category("コントロール")]
        [DefaultValue(50)]
        public int HistoryCount { get; set; }
        /// <summary>
        ///  スクリーンバッファリングサイズ。
        /// </summary>
        [Description("スクリーンバッファサイズを取得または設定します。\nコントロールと同じサイズにしたい場合には 1 を指定します。以降２乗倍ずつ増加します。（2を指定すると4面分、3を指定すると9面分... ）")]
        [Category("コントロール")]
        [DefaultValue(2)]
        public int ScreenBufferSize { get; set; }
        /// <summary>
        /// 最小ズーム値
        /// </summary>
        [Description("マウスホイールを回して縮小した場合にストップをかける最小ズームレベルを取得または設定します。")]
        [Category("コントロール")]
        [DefaultValue(0.1f)]
        public float MinZoom { get; set; }
        /// <summary>
        /// 最大ズーム値
        /// </summary>
        [Description("マウスホイールを回して拡大した場合にストップをかける最大ズームレベルを取得または設定します。")]
        [Category("コントロール")]
        [DefaultValue(5.0f)]
        public float MaxZoom { get; set; }

        /// <summary>
        /// ショートカットキー設定
        /// </summary>
        [Description("ショートカットを取得、または設定します。")]
        [Category("コントロール")]
        public ShortCutManager ShortCut { get; set; }

        /// <summary>
        /// アイテム複数選択
        /// </summary>
        [Description("アイテムを複数選択できるかどうかを設定します。")]
        [Category("コントロール")]
        [DefaultValue(true)]
        public bool MultiSelect { get; set; }

        /// <summary>
        /// ペンタブレットを使用するかどうか
        /// </summary>
        [Description("ペンタブレットを使用するかどうか設定します。")]
        [Category("コントロール")]
        [DefaultValue(false)]
        public bool UsePentab { get; set; }
        /// <summary>
        /// 消しゴムのサイズ
        /// </summary>
        [Description("消しゴムのサイズを 1～5 の範囲で設定します。")]
        [Category("コントロール")]
        [DefaultValue(3)]
        public int EraserSize { get; set; }
        /// <summary>
        /// クリップボードのフォーマット
        /// </summary>
        [Description("クリップボードに設定するフォーマットを取得または設定します。")]
        [Category("クリップボード")]
        [DefaultValue(ClipBoardManager.FormatType.ImageAndExtendMeta)]
        public ClipBoardManager.FormatType ClipBoardDataFormat { get; set; }
        /// <summary>
        /// Image形式でペーストされた場合および拡張メタファイルの場合のサイズ。
        /// </summary>
        [Description("イメージフォーマットでセットされるイメージサイズを取得または設定します。")]
        [Category("クリップボード")][DefaultValue(3.0f)]
        public float ClipBoardImageFormatSize { get; set; }

        /// <summary>
        /// ファイル履歴
        /// </summary>
        [Browsable(false)]
        public List<string> FileHistory { get; set; }
        /// <summary>
        /// メインウィンドウのデバイダー位置
        /// </summary>
        [Browsable(false)]
        public int MainSplitterDistance { get; set; }
        /// <summary>
        /// アイテムペインのデバイダー位置
        /// </summary>
        [Browsable(false)]
        public int ItemSplitterDistance { get; set; }
        /// <summary>
        /// メインウィンドウのサイズを記憶
        /// </summary>
        [Browsable(false)]
        public Rectangle WindowRectangle { get; set; }
        /// <summary>
        /// メインウィンドウのステータスを記憶
        /// </summary>
        [Browsable(false)]
        public System.Windows.Forms.FormWindowState WindowState { get; set; }
        /// <summary>
        /// プリンター名
        /// </summary>
        [Browsable(false)]
        public string PrinterName { get; set; }
        /// <summary>
        /// 印刷オーダー（右下から左上）？
        /// </summary>
        [Browsable(false)]
        public bool PrintOrderRightBottom { get; set; }
        /// <summary>
        /// カットラインを描画するかどうか。
        /// </summary>
        [Browsable(false)]
        public bool PrintCutLine { get; set; }
        /// <summary>
        /// 貼り合わせラインを描画するかどうか。
        /// </summary>
        [Browsable(false)]
        public bool PrintGlueLine { get; set; }
        /// <summary>
        /// カットラインの色 
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Color PrintCutLineColor { get; set; }
        /// <summary>
        /// カットラインの色(ARGB) 
        /// </summary>
        [Browsable(false)]
        public int PrintCutLineColorRGB
        {
            // ToArgb packs alpha, red, green and blue into one int; Color.Gray gives 0xFF808080,
            // which as a signed int is -8355712, so saved values are usually negative.
            get { return PrintCutLineColor.ToArgb(); }
            // FromArgb rebuilds a color with the same four bytes, but the result is not a named
            // color, so a loaded value compares unequal to Color.Gray with == even though its ARGB
            // is identical.
            set { PrintCutLineColor = Color.FromArgb(value); }
        }

        /// <summary>
        /// 貼り合わせラインの色 
        /// </summary>
        [Browsable(false)][XmlIgnore]
        public Color PrintGlueLineColor { get; set; }
        /// <summary>
        /// 貼り合わせラインの色(ARGB) 
        /// </summary>
        [Browsable(false)]
        public int PrintGlueLineColorRGB
        {
            // Same ARGB round trip as PrintCutLineColorRGB, applied to the glue-line color.
            get { return PrintGlueLineColor.ToArgb(); }
            set { PrintGlueLineColor = Color.FromArgb(value); }
        }
        /// <summary>
        /// ツールバーの表示／非表示
        /// </summary>
        [Browsable(false)]
        public bool ShowCtrlToolBar { get; set; }
        /// <summary>
        /// 編集用ツールバーの表示／非表示
        /// </summary>
        [Browsable(false)]
        public bool ShowEditToolBar { get; set; }
        /// <summary>
        /// アイテムのリストの表示／非表示
        /// </summary>
        [Browsable(false)]
        public bool ShowItemList { get; set; }
        /// <summary>
        /// アイテムのプロパティの表示／非表示
        /// </summary>
        [Browsable(false)]
        public bool ShowItemProperty { get; set; }
        /// <summary>
        /// 操作履歴の表示／非表示
        /// </summary>
        [Browsable(false)]
        public bool ShowOpeHistory { get; set; }
        /// <summary>
        /// ショートカットリストの表示／非表示
        /// </summary>
        [Browsable(false)]
        public bool ShowShortCut { get; set; }

        #region オブジェクトのコピー処理
        /// <summary>
        /// オブジェクトのコピー処理
        /// </summary>
        public virtual object Clone()
        {
            // Starting from a freshly constructed instance means any property left out of the
            // copying below keeps its constructor default rather than the source's value.
            ConfigInfo ret = new ConfigInfo();

            ret.ImageQuarity = this.ImageQuarity;
            ret.SmoothingMode = this.SmoothingMode;

            // Point, Rectangle and the enums are value types, so assignment gives the copy its own
            // values; CornerText and PrinterName share string instances, which cannot be changed
            // in place.
            ret.PanelOffset = this.PanelOffset;

            ret.ShowVScrollBar = this.ShowVScrollBar;
            ret.ShowHScrollBar = this.ShowHScrollBar;
            ret.ShowRuler = this.ShowRuler;
            ret.CornerText = this.CornerText;


            // Clear empties the constructor's list. Copying entries into the clone's own list
            // keeps later additions to either history out of the other. This loop requires
            // this.FileHistory to be non-null.
            ret.FileHistory.Clear();
            foreach (string hist in this.FileHistory)
            {
                ret.FileHistory.Add(hist);
            }

            ret.MainSplitterDistance = this.MainSplitterDistance;
            ret.ItemSplitterDistance = this.ItemSplitterDistance;

            ret.WindowRectangle = this.WindowRectangle;
            ret.WindowState = this.WindowState;

            ret.HistoryCount = this.HistoryCount;
            ret.ScreenBufferSize = this.ScreenBufferSize;
            ret.MaxZoom = this.MaxZoom;
            ret.MinZoom = this.MinZoom;

            ret.DefaultPaperSize = this.DefaultPaperSize;

            // ShortCut must be non-null here or this throws; the clone gets its own manager so
            // shortcut edits on the copy stay off the original, and as yields null if Clone
            // returns some other type.
            ret.ShortCut = this.ShortCut.Clone() as ShortCutManager;
            ret.MultiSelect = this.MultiSelect;

            ret.UsePentab = this.UsePentab;
            ret.EraserSize = this.EraserSize;

            ret.ClipBoardDataFormat = this.ClipBoardDataFormat;
            ret.ClipBoardImageFormatSize = this.ClipBoardImageFormatSize;

            ret.PrinterName = this.PrinterName;
            ret.PrintOrderRightBottom = this.PrintOrderRightBottom;
            ret.PrintCutLine = this.PrintCutLine;
            ret.PrintGlueLine = this.PrintGlueLine;
            // Colors are copied through the Color properties, not the ARGB ones, so a named color
            // stays named in the clone.
            ret.PrintCutLineColor = this.PrintCutLineColor;
            ret.PrintGlueLineColor = this.PrintGlueLineColor;

            ret.ShowCtrlToolBar = this.ShowCtrlToolBar;
            ret.ShowEditToolBar = this.ShowEditToolBar;
            ret.ShowItemList = this.ShowItemList;
            ret.ShowItemProperty = this.ShowItemProperty;
            ret.ShowOpeHistory = this.ShowOpeHistory;
            ret.ShowShortCut = this.ShowShortCut;

            return ret;
        }
        #endregion


    }//ConfigInfo
}
