/*
 * Declares the numbered constants that the drawing control shares: file formats, control modes,
 * undo-history command kinds, data-type tags, modifier-key states, cursor kinds, adjuster kinds,
 * grid bases, inheritance flag sets, anchor styles and brush styles. Every member has an explicit
 * number. Reordering members therefore leaves their values alone, but renumbering one changes what
 * any stored or compared value means. CommandHistoryData, for example, tags each history entry
 * with a CommandType and starts in ControlMode.Default.
 */
using System;

namespace JsDrawControl {
    /// <summary>
    /// フォーマットの種別を表します。
    /// </summary>
    public enum FormatType {
        /// <summary>
        /// Numbering starts at 1, so a default-initialized FormatType field (value 0) matches no
        /// member.
        /// </summary>
        jsd = 1,
        //! XMLファイル形式
        xml = 2,
    }

    /// <summary>
    ///  コントロールモードを表します。
    /// </summary>
    public enum ControlMode {
        //! デフォルト
        Default = 1,
        //! 手
        Hnad = 2,
        //! 虫眼鏡
        Zoom = 3,
        //! ポインタ
        Select = 4,
        //! アイテム追加
        ItemAdd = 5,
        //! アイテム編集
        ItemEdit = 6,
        //! テキスト編集
        TextEdit = 7,
        /// <summary>
        /// ControlMode runs without gaps from 1 to 9 and has no member for 0, so a zero-initialized
        /// field matches no mode.
        /// </summary>
        View = 8,
        //! 消しゴム
        Erase = 9,
    }

    /// <summary>
    /// 履歴コマンドの種別を表します。
    /// </summary>
    public enum CommandType {
        //! アイテム挿入
        Insert = 1,
        //! アイテム削除
        Remove = 2,
        //! 順序変更
        ChangeOrder = 3,
        //! 置換
        Replace = 4,
        //! プロパティ変更
        ChangeProperty = 5,
    }

    /// <summary>
    /// 入出力データの型を表します。
    /// </summary>
    public enum IODataType : byte {
        /// <summary>
        /// The byte base limits values to 0 through 255. Members sit in numbered blocks: scalar
        /// types from 1 to 11, then 17 to 27, arrays from 33 to 41, Image and Stream at 49 and 50,
        /// and Custom at 65. The numbers in between are unassigned.
        /// </summary>
        Unknown = 0,
        Bool = 1,
        Byte = 2,
        Short = 3,
        Int = 4,
        Long = 5,
        Float = 6,
        Double = 7,
        UShort = 8,
        UInt = 9,
        ULong = 10,
        String = 11,
        DateTime = 17,
        Color = 18,
        Font = 19,
        Point = 20,
        PointF = 21,
        Size = 22,
        SizeF = 23,
        Rectangle = 24,
        RectangleF = 25,
        Margins = 26,
        MarginsF = 27,
        ByteArray = 33,
        IntArray = 34,
        LongArray = 35,
        FloatArray = 36,
        DoubleArray = 37,
        PointArray = 38,
        PointArrayArray = 39,
        PointFArray = 40,
        PointFArrayArray = 41,
        Image = 49,
        Stream = 50,
        Custom = 65,
    }

    /// <summary>
    /// コントロール上の修飾子キーの状態を表します。
    /// </summary>
    public enum ControlKey {
        /// <summary>
        /// Values count up from 0 to 7 and are not bit flags. ShiftCtrl is 4, while Shift | Control
        /// gives 3, which is Alt. Combinations must be chosen by name, not built with bitwise OR.
        /// </summary>
        None = 0,
        //! Shiftキー
        Shift = 1,
        //! Controlキー
        Control = 2,
        //! Altキー
        Alt = 3,
        //! Ctrl, Shiftキー
        ShiftCtrl = 4,
        //! Shit, Altキー
        ShiftAlt = 5,
        //! Ctrl, Altキー
        CtrlAlt = 6,
        //! Ctrk, Shift, Altキー
        ShiftCtrlAlt = 7,

    }

    /// <summary>
    /// カーソルの種別を表します。
    /// </summary>
    public enum CursorType {
        /// <summary>
        /// After Default (0), the cursors come in Dn/Up pairs numbered upward, such as AddPointDn 1
        /// and AddPointUp 2. The two zoom cursors follow at 47 and 48, and the five eraser sizes
        /// run from 49 (5px) to 53 (25px) in steps of 5px.
        /// </summary>
        Default = 0,

        //! AddPointDn
        AddPointDn = 1,
        //! AddPointUp
        AddPointUp = 2,
        //! BackSlashArrowDn
        BackSlashArrowDn = 3,
        //! BackSlashArrowUp
        BackSlashArrowUp = 4,

        //! Bezie
        BezieDn = 5,
        //! BezieLDn
        BezieLDn = 6,
        //! BezieLUp
        BezieLUp = 7,
        //! BezieUp
        BezieUp = 8,

        //! CrossArrowDn
        CrossArrowDn = 9,
        //! CrossArrowUp
        CrossArrowUp = 10,

        //! CrossDn
        CrossDn = 11,
        //! CrossUp
        CrossUp = 12,

        //! Hand
        HandDn = 13,
        //! HandUp
        HandUp = 14,

        //! HorizonArrow
        HorizonArrowDn = 15,
        //! HorizonArrowUp
        HorizonArrowUp = 16,

        //! ItemArcLineDn
        ItemArcLineDn = 17,
        //! ItemArcLineUp
        ItemArcLineUp = 18,

        //! ItemEllipseDn
        ItemEllipseDn = 19,
        //! ItemEllipseUp
        ItemEllipseUp = 20,

        //! ItemFreeLineDn
        ItemFreeLineDn = 21,
        //! ItemFreeLineUp
        ItemFreeLineUp = 22,

        //! ItemImageDn
        ItemImageDn = 23,
        //! ItemImageUp
        ItemImageUp = 24,

        //! ItemLineDn
        ItemLineDn = 25,
        //! ItemLineUp
        ItemLineUp = 26,

        //! ItemPizzaDn
        ItemPizzaDn = 27,
        //! ItemPizzaUp
        ItemPizzaUp = 28,

        //! ItemPolygonDn
        ItemPolygonDn = 29,
        //! ItemPolygonUp
        ItemPolygonUp = 30,

        //! ItemPolyLineDn
        ItemPolyLineDn = 31,
        //! ItemPolyLineUp
        ItemPolyLineUp = 32,

        //! ItemRectDn
        ItemRectDn = 33,
        //! ItemRectUp
        ItemRectUp = 34,

        //! ItemRoundDn
        ItemRoundDn = 35,
        //! ItemRoundUp
        ItemRoundUp = 36,

        //! ItemTextDn
        ItemTextDn = 37,
        //! ItemTextUp
        ItemTextUp = 38,

        //! ItemTriangleDn
        ItemTriangleDn = 39,
        //! ItemTriangleUp
        ItemTriangleUp = 40,

        //! SlashArrowDn
        SlashArrowDn = 41,
        //! SlashArrowUp
        SlashArrowUp = 42,

        //! SpinArrowDn
        SpinArrowDn = 43,
        //! SpinArrowUp
        SpinArrowUp = 44,

        //! VerticalArrowDn
        VerticalArrowDn = 45,
        //! VerticalArrowUp
        VerticalArrowUp = 46,

        //! ズームアウトズーム中
        ZoomMinus = 47,
        //! ズームインズーム中
        ZoomPlus = 48,

        //! 消しゴム 5px
        Eraser5 = 49,
        //! 消しゴム 10px
        Eraser10 = 50,
        //! 消しゴム 15px
        Eraser15 = 51,
        //! 消しゴム 20px
        Eraser20 = 52,
        //! 消しゴム 25px
        Eraser25 = 53,
    }

    /// <summary>
    /// 描画アイテムの行動種別を表します。
    /// </summary>
    public enum DrawItemAction {
        //! 不明（自動で編集終了）
        Unknown = 0,
        //! ユーザーが手動で描画アイテムを編集中止した
        ByUser = 2,
    }

    /// <summary>
    /// 編集調整種別を表します。
    /// </summary>
    public enum AdjusterType {
        /// <summary>
        /// Values 1 to 12 cover Move, Spin, Point, eight position handles (Left, Middle and Right
        /// combined with Top, Mid and Btm, with no Middle-Mid) and Free.
        /// </summary>
        Move = 1,
        Spin = 2,
        Point = 3,
        LeftTop = 4,
        LeftMid = 5,
        LeftBtm = 6,
        MiddleTop = 7,
        MiddleBtm = 8,
        RightTop = 9,
        RightMid = 10,
        RightBtm = 11,
        Free = 12,
        /// <summary>
        /// 以下は移動情報の計算(JsDrawView.GetAdjusterMoveInfo)が扱う調整種別です。
        /// 既存のアジャスターはこれらを生成しないため、上記の値とは別の値を持ちます。
        /// </summary>
        ItemMove = 13,
        /// <summary>
        /// The Drag members come in pairs: each positive direction (14 to 16) has a matching Minus
        /// member three values higher (17 to 19).
        /// </summary>
        DragX = 14,
        DragY = 15,
        DragXY = 16,
        DragXMinus = 17,
        DragYMinus = 18,
        DragXYMinus = 19,
        /// <summary>
        /// The Tri members run from 20 to 25 and end the enum. A new kind added after them needs a
        /// number above 25 to stay separate.
        /// </summary>
        TriUp = 20,
        TriUp2 = 21,
        TriDown = 22,
        TriLeft = 23,
        TriRight = 24,
        TriLeftDown = 25,
    }

    /// <summary>
    /// グリッド基準を表します。
    /// </summary>
    public enum GridBase {
        /// <summary>
        /// Only two bases exist, numbered 1 and 2. A zero-initialized GridBase matches neither.
        /// </summary>
        Panel = 1,
        Margin = 2,
    }

    /// <summary>
    /// 適用先を表します。
    /// </summary>
    public enum InheritanceDrawDataSet : long {
        /// <summary>
        /// Apart from None and Default, each member is a single power of two. Brush bits sit at 1,
        /// 2 and 4, and pen bits at 256 to 2048, so they can be combined with OR: BrushForeColor |
        /// PenColor is 513. Default (0) sets no bit. None (-1) has all 64 bits set in two's
        /// complement, so a bitwise AND of None with any flag is nonzero.
        /// </summary>
        None = -1L,
        Default = 0L,
        BrushForeColor = 1L,
        BrushBackColor = 2L,
        BrushStyle = 4L,
        PenWidth = 256L,
        PenColor = 512L,
        PenStyle = 1024L,
        PenCap = 2048L,
    }
    /// <summary>
    /// 適用先を表します。
    /// </summary>
    public enum InheritanceFillDataSet : long {
        /// <summary>
        /// The fill flags use 1, 2 and 4, the same values as the brush flags of
        /// InheritanceDrawDataSet. None (-1) has every bit set and Default (0) has none.
        /// </summary>
        None = -1L,
        Default = 0L,
        ForeColor = 1L,
        BackColor = 2L,
        Style = 4L,
    }
    /// <summary>
    /// 適用先を表します。
    /// </summary>
    public enum InheritanceImageDataSet : long {
        /// <summary>
        /// Image, Padding and Layout use single bits 1, 2 and 4, so any subset combines into a
        /// value from 1 to 7.
        /// </summary>
        None = -1L,
        Default = 0L,
        Image = 1L,
        Padding = 2L,
        Layout = 4L,
    }

    /// <summary>
    /// アンカーの始点、及び終点の表現を表します。
    /// </summary>
    public enum AnchorStyle {
        /// <summary>
        /// なし(None).
        /// </summary>
        None = 0,
        //! ArrowAnchor90
        ArrowAnchor90 = 1,
        //! ArrowAnchor75
        ArrowAnchor75 = 2,
        //! ArrowAnchor60
        ArrowAnchor60 = 3,
        //! ArrowAnchor45
        ArrowAnchor45 = 4,
        //! ArrowAnchor30
        ArrowAnchor30 = 5,

        //! CrossAnchor
        CrossAnchor = 6,

        //! TriangulAnchor90
        TriangulAnchor90 = 7,
        //! TriangulAnchor75
        TriangulAnchor75 = 8,
        //! TriangulAnchor60
        TriangulAnchor60 = 9,
        //! TriangulAnchor45
        TriangulAnchor45 = 10,
        //! TriangulAnchor30
        TriangulAnchor30 = 11,

        //! SquareAnchor
        SquareAnchor = 12,

        //! DiamondAnchor
        DiamondAnchor = 13,

        //! CircleAnchor
        CircleAnchor = 14,

        //! FillTriangulAnchor90
        FillTriangulAnchor90 = 15,
        //! FillTriangulAnchor75
        FillTriangulAnchor75 = 16,
        //! FillTriangulAnchor60
        FillTriangulAnchor60 = 17,
        //! FillTriangulAnchor45
        FillTriangulAnchor45 = 18,
        //! FillTriangulAnchor30
        FillTriangulAnchor30 = 19,

        //! FillSquareAnchor
        FillSquareAnchor = 20,

        //! FillDiamondAnchor
        FillDiamondAnchor = 21,

        //! FillCircleAnchor
        FillCircleAnchor = 22,
    }

    /// <summary>
    /// ブラシのスタイルを表す列挙型です。
    /// </summary>
    public enum BrushStyle {
        /// <summary>
        /// None is 0 and Solid is 1. The hatch-named members run without gaps from 2 to 55. Members
        /// prefixed Gr start at 64, so 56 to 63 are unassigned.
        /// </summary>
        None = 0,
        Solid = 1,
        ForwardDiagonal = 2,
        DarkDownwardDiagonal = 3,
        LightDownwardDiagonal = 4,
        DashedDownwardDiagonal = 5,
        WideDownwardDiagonal = 6,
        BackwardDiagonal = 7,
        DarkUpwardDiagonal = 8,
        LightUpwardDiagonal = 9,
        DashedUpwardDiagonal = 10,
        WideUpwardDiagonal = 11,
        Vertical = 12,
        DarkVertical = 13,
        LightVertical = 14,
        NarrowVertical = 15,
        DashedVertical = 16,
        Horizontal = 17,
        DarkHorizontal = 18,
        LightHorizontal = 19,
        NarrowHorizontal = 20,
        DashedHorizontal = 21,
        Cross = 22,
        LargeGrid = 23,
        SmallGrid = 24,
        DiagonalCross = 25,
        DottedGrid = 26,
        OutlinedDiamond = 27,
        DottedDiamond = 28,
        Divot = 29,
        HorizontalBrick = 30,
        DiagonalBrick = 31,
        Percent05 = 32,
        Percent10 = 33,
        Percent20 = 34,
        Percent25 = 35,
        Percent30 = 36,
        Percent40 = 37,
        Percent50 = 38,
        Percent60 = 39,
        Percent70 = 40,
        Percent75 = 41,
        Percent80 = 42,
        Percent90 = 43,
        Plaid = 44,
        Shingle = 45,
        SmallCheckerBoard = 46,
        SmallConfetti = 47,
        SolidDiamond = 48,
        LargeCheckerBoard = 49,
        LargeConfetti = 50,
        Sphere = 51,
        Trellis = 52,
        Wave = 53,
        Weave = 54,
        ZigZag = 55,
        GrTopToBtm = 64,
        GrBtmToTop = 65,
        GrHorMidToOut = 66,
        GrHorOutToMid = 67,
        GrLeftToRight = 68,
        GrRightToLeft = 69,
        GrVerMidToOut = 70,
        GrVerOutToMid = 71,
        GrCenterToOut = 72,
        GrOutToCenter = 73,

        /// <summary>
        /// From here the Gr members come in groups of four, numbered upward to 89 without gaps.
        /// </summary>
        GrLtRbMidToOut = 74,
        GrLbRtMidToOut = 75,
        GrLtRbOutToMid = 76,
        GrLdRtOutToMid = 77,

        GrOutToLeftBtm = 78,
        GrOutToRightBtm = 79,
        GrOutToLeftTop = 80,
        GrOutToRightTop = 81,

        GrCenterToLeftTop = 82,
        GrCenterToRightTop = 83,
        GrCenterToLeftBtm = 84,
        GrCenterToRightBtm = 85,

        GrRightBtmToLeftTop = 86,
        GrLeftBtmToRightTop = 87,
        GrRightTopToLeftBtm = 88,
        GrLeftTopToRightBtm = 89,
    }

}
