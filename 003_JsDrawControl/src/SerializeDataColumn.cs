/*
 * Int ids tagging each serialized value, matching the int columnID that IDataWriter.Write takes,
 * so a member is passed with an int cast. DataEnd alone is 0; the rest carry 0xFF in the high
 * byte, and the low bits group by hex digit: 0x000x general, 0x001x pen, 0x002x brush, 0x003x
 * anchor, 0x004x text, 0x005x image, 0x006x inheritance, 0x01xx item properties and 0x02xx panel.
 */
using System;

namespace JsDrawControl
{
    /// <summary>
    /// シリアライズ用データ列定義
    /// </summary>
    public enum SerializeDataColumn : int
    {
        /// <summary>
        /// Zero, so a default-initialized id equals DataEnd.
        /// </summary>
        DataEnd = 0,

        Version = 0XFF0001,
        DrawPanel = 0XFF0002,
        DrawItem = 0XFF0003,
        DrawItemCollection = 0XFF0004,
        DrawItemIndex = 0XFF0005,
        /// <summary>
        /// Same value as DrawItemIndex: the two names alias one id, and a switch cannot have case
        /// labels for both.
        /// </summary>
        DrawItemCount = 0XFF0005,

        PenWidth = 0XFF0011,
        PenColor = 0XFF0012,
        PenStyle = 0XFF0013,
        PenCap = 0XFF0014,

        ForeColor = 0XFF0021,
        BackColor = 0XFF0022,
        BrushStyle = 0XFF0023,

        AnchorStyle = 0XFF0031,
        AnchorSize = 0XFF0032,

        FillDataSet = 0XFF0041,
        Font = 0XFF0042,
        TextPadding = 0XFF0043,
        Alignment = 0XFF0044,

        Image = 0XFF0051,
        ImagePadding = 0XFF0052,
        ImageLayout = 0XFF0053,
        ImageDpi = 0XFF0054,

        InheritanceGroup = 0XFF0061,
        InheritanceFillDataSet = 0XFF0062,
        InheritanceLineDataSet = 0XFF0063,
        InheritanceDrawDataSet = 0XFF0064,
        InheritanceTextDataSet = 0XFF0065,
        InheritanceImageDataSet = 0XFF0066,

        Name = 0XFF0101,
        Angle = 0XFF0102,
        ItemRect = 0XFF0103,
        Lock = 0XFF0104,
        DrawDataSet = 0XFF0105,
        TextDataSet = 0XFF0106,
        Text = 0XFF0107,
        ImageDataSet = 0XFF0108,
        LineDataSet = 0XFF0109,
        StartAnchorDataSet = 0XFF010A,
        EndAnchorDataSet = 0XFF010B,
        ItemPoints = 0XFF010C,
        ItemPointsList = 0XFF010D,
        TrianguleTop = 0XFF010E,
        CornerPoint = 0XFF010F,
        CanCustomEdit = 0XFF0110,
        CanTextEdit = 0XFF0111,
        Visible = 0XFF0112,
        ItemMoveStyle = 0XFF0113,
        GroupItemDrawStyle = 0XFF0114,
        GroupItemLayout = 0XFF0115,
        GroupItemMargin = 0XFF0116,
        SelectorStatus = 0XFF0117,
        AdjustorStatus = 0XFF0118,
        InheritanceDataSet = 0XFF0119,
        /// <summary>
        /// Hex 0x120 follows 0x119, so 0x11A to 0x11F stay unused.
        /// </summary>
        DragAndDrop = 0XFF0120,

        PanelSize = 0XFF0201,
        PanelMargine = 0XFF0202,
        PanelMargineSize = 0XFF0203,
        PanelDrawMargine = 0XFF0204,
        PanelDrawGrid = 0XFF0205,
        PanelGridOver = 0XFF0206,
        PanelGridSize = 0XFF0207,
        PanelGridBase = 0XFF0208,
        FirstGridInterval = 0XFF0209,
        SecondGridInterval = 0XFF020A,
        FirstGridLineDataSet = 0XFF020B,
        SecondGridLineDataSet = 0XFF020C,
        MarginGridLineDataSet = 0XFF020D,

        /// <summary>
        /// Paper and page-layout panel ids form their own 0x021x block after the grid block.
        /// </summary>
        PanelPaperKind = 0XFF0211,
        PanelPaperSize = 0XFF0212,
        PanelPaperOrientation = 0XFF0213,
        PanelColCount = 0XFF0214,
        PanelRowCount = 0XFF0215,
        PanelDrawBorder = 0XFF0216
    }
}
