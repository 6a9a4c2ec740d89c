/*
 * Builds one shared table of serialization columns when the class is first used, and hands it to
 * every reader and writer it creates. There are three formats: SerializationInfo-based object
 * serialization, binary streams and XML streams. The static constructor creates the list and fills
 * it through AddSerializeColumn before any other static member can run, so each factory method and
 * SerializeDataColumnList see the complete table. Each column pairs a fixed numeric ID with the
 * name of a SerializeDataColumn value and an IODataType. AddSerializeColumn is private and only
 * called from the static constructor, and the property offers no setter to replace the table.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace JsDrawControl.IO
{
    #region シリアライザクラス
    /// <summary>
    /// シリアライザクラス
    /// </summary>
    public class SerializerFactory
    {
        #region Private 共通項目リスト
        /// <summary>
        /// Assigned only in the static constructor; every factory method reads it without a null
        /// check, relying on that initialization order.
        /// </summary>
        private static DataColumnList _serializeDataColList;
        #endregion


        #region Public 共通項目リスト
        /// <summary>
        /// 共通項目リスト
        /// </summary>
        public static DataColumnList SerializeDataColumnList
        {
            // Returns the table built by the static constructor, the same field the factory
            // methods pass to readers and writers.
            get { return _serializeDataColList; }
        }
        #endregion



        #region Public Objectシリアライズライター作成
        /// <summary>
        /// Objectシリアライズライター作成
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static IDataWriter CreateObjectDataWriter(SerializationInfo info)
        {
            // The SerializationInfo itself goes to the writer together with the column table.
            return new ObjectDataWriter(_serializeDataColList, info);
        }
        #endregion
        
        #region Public Objectシリアライズリーダー作成
        /// <summary>
        /// Objectシリアライズリーダー作成
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static IDataReader CreateObjectDataReader(SerializationInfo info)
        {
            // The reader gets an enumerator over info's entries rather than info itself. Because
            // GetEnumerator is called here, a null info fails in this method before any reader is
            // constructed.
            return new ObjectDataReader(_serializeDataColList, info.GetEnumerator());
        }

        #endregion

        #region Public Binaryシリアライズライター作成
        /// <summary>
        /// Binaryシリアライズライター作成
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static IDataWriter CreateBinaryDataWriter(Stream st)
        {
            // Binary and XML factories differ only in the class constructed; each passes the
            // caller's stream along with the column table.
            return new BinaryDataWriter(_serializeDataColList, st);
        }
        #endregion

        #region Public Binaryシリアライズリーダー作成
        /// <summary>
        /// Binaryシリアライズリーダー作成
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static IDataReader CreateBinaryDataReader(Stream st)
        {
            // Mirrors CreateBinaryDataWriter, so data written by that writer is read back against
            // the same column table.
            return new BinaryDataReader(_serializeDataColList, st);
        }

        #endregion

        #region Public XMLシリアライズライター作成
        /// <summary>
        /// XMLシリアライズライター作成
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static IDataWriter CreateXMLDataWriter(Stream st)
        {
            // Same column table as the binary pair, so a column's ID, name and type are identical
            // across formats.
            return new XmlDataWriter(_serializeDataColList, st);
        }
        #endregion

        #region Public XMLシリアライズリーダー作成
        /// <summary>
        /// XMLシリアライズリーダー作成
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static IDataReader CreateXMLDataReader(Stream st)
        {
            // Reader counterpart of CreateXMLDataWriter, built on the same table.
            return new XmlDataReader(_serializeDataColList, st);
        }

        #endregion

        #region Private 共通項目の登録
        /// <summary>
        /// 共通項目の登録
        /// </summary>
        private static void AddSerializeColumn()
        {
            // Obj
            _serializeDataColList.AddColumn(16711682, SerializeDataColumn.DrawPanel.ToString(), IODataType.Custom);
            // Each entry registers an ID, the member name from SerializeDataColumn.ToString(), and
            // a data type. Renaming an enum member therefore changes the registered name while the
            // ID stays the same. IODataType.Custom marks the nested object entries such as
            // DrawPanel, DrawItem and the DataSet columns; scalar values use concrete types such
            // as Float, Color or Int.
            _serializeDataColList.AddColumn(16711683, SerializeDataColumn.DrawItem.ToString(), IODataType.Custom);
            _serializeDataColList.AddColumn(16711684, SerializeDataColumn.DrawItemCollection.ToString(), IODataType.Custom);
            // The item index is registered as an integer array rather than a single Int.
            _serializeDataColList.AddColumn(16711685, SerializeDataColumn.DrawItemIndex.ToString(), IODataType.IntArray);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16711697, SerializeDataColumn.PenWidth.ToString(), IODataType.Float);
            // Pen, fore and back colors share the Color type; styles, caps and alignments are
            // stored as plain Int values.
            _serializeDataColList.AddColumn(16711698, SerializeDataColumn.PenColor.ToString(), IODataType.Color);
            _serializeDataColList.AddColumn(16711699, SerializeDataColumn.PenStyle.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711700, SerializeDataColumn.PenCap.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711713, SerializeDataColumn.ForeColor.ToString(), IODataType.Color);
            _serializeDataColList.AddColumn(16711714, SerializeDataColumn.BackColor.ToString(), IODataType.Color);
            _serializeDataColList.AddColumn(16711715, SerializeDataColumn.BrushStyle.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711729, SerializeDataColumn.AnchorStyle.ToString(), IODataType.Int);
            // Anchor size is a Float like PenWidth, while AnchorStyle is an Int.
            _serializeDataColList.AddColumn(16711730, SerializeDataColumn.AnchorSize.ToString(), IODataType.Float);
            // Obj
            _serializeDataColList.AddColumn(16711745, SerializeDataColumn.FillDataSet.ToString(), IODataType.Custom);
            // Font, padding and MarginsF each have their own IODataType instead of Custom.
            _serializeDataColList.AddColumn(16711746, SerializeDataColumn.Font.ToString(), IODataType.Font);
            _serializeDataColList.AddColumn(16711747, SerializeDataColumn.TextPadding.ToString(), IODataType.MarginsF);
            _serializeDataColList.AddColumn(16711748, SerializeDataColumn.Alignment.ToString(), IODataType.Int);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16711761, SerializeDataColumn.Image.ToString(), IODataType.Image);
            // Image data uses its own Image type; its padding reuses MarginsF like TextPadding.
            _serializeDataColList.AddColumn(16711762, SerializeDataColumn.ImagePadding.ToString(), IODataType.MarginsF);
            _serializeDataColList.AddColumn(16711763, SerializeDataColumn.ImageLayout.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711764, SerializeDataColumn.ImageDpi.ToString(), IODataType.Int);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16711777, SerializeDataColumn.InheritanceGroup.ToString(), IODataType.Long);
            // Every Inheritance entry is a Long, unlike the Custom-typed DataSet entries they sit
            // beside.
            _serializeDataColList.AddColumn(16711778, SerializeDataColumn.InheritanceFillDataSet.ToString(), IODataType.Long);
            _serializeDataColList.AddColumn(16711779, SerializeDataColumn.InheritanceLineDataSet.ToString(), IODataType.Long);
            _serializeDataColList.AddColumn(16711780, SerializeDataColumn.InheritanceDrawDataSet.ToString(), IODataType.Long);
            _serializeDataColList.AddColumn(16711781, SerializeDataColumn.InheritanceTextDataSet.ToString(), IODataType.Long);
            _serializeDataColList.AddColumn(16711782, SerializeDataColumn.InheritanceImageDataSet.ToString(), IODataType.Long);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16711937, SerializeDataColumn.Name.ToString(), IODataType.String);
            // Item-level properties follow: the angle as Float, the bounds as RectangleF and the
            // lock flag as Bool.
            _serializeDataColList.AddColumn(16711938, SerializeDataColumn.Angle.ToString(), IODataType.Float);
            _serializeDataColList.AddColumn(16711939, SerializeDataColumn.ItemRect.ToString(), IODataType.RectangleF);
            _serializeDataColList.AddColumn(16711940, SerializeDataColumn.Lock.ToString(), IODataType.Bool);
            // Obj
            _serializeDataColList.AddColumn(16711941, SerializeDataColumn.DrawDataSet.ToString(), IODataType.Custom);
            // TextDataSet is Custom, while the Text value registered next is a String.
            _serializeDataColList.AddColumn(16711942, SerializeDataColumn.TextDataSet.ToString(), IODataType.Custom);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16711943, SerializeDataColumn.Text.ToString(), IODataType.String);
            // Obj
            _serializeDataColList.AddColumn(16711944, SerializeDataColumn.ImageDataSet.ToString(), IODataType.Custom);
            // Line data and both anchor data sets are separate Custom columns, each with its own
            // ID.
            _serializeDataColList.AddColumn(16711945, SerializeDataColumn.LineDataSet.ToString(), IODataType.Custom);
            _serializeDataColList.AddColumn(16711946, SerializeDataColumn.StartAnchorDataSet.ToString(), IODataType.Custom);
            _serializeDataColList.AddColumn(16711947, SerializeDataColumn.EndAnchorDataSet.ToString(), IODataType.Custom);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16711948, SerializeDataColumn.ItemPoints.ToString(), IODataType.PointFArray);
            // ItemPoints holds one PointF array, ItemPointsList an array of such arrays.
            _serializeDataColList.AddColumn(16711949, SerializeDataColumn.ItemPointsList.ToString(), IODataType.PointFArrayArray);
            _serializeDataColList.AddColumn(16711950, SerializeDataColumn.TrianguleTop.ToString(), IODataType.Float);
            _serializeDataColList.AddColumn(16711951, SerializeDataColumn.CornerPoint.ToString(), IODataType.PointF);
            _serializeDataColList.AddColumn(16711952, SerializeDataColumn.CanCustomEdit.ToString(), IODataType.Bool);
            _serializeDataColList.AddColumn(16711953, SerializeDataColumn.CanTextEdit.ToString(), IODataType.Bool);
            _serializeDataColList.AddColumn(16711954, SerializeDataColumn.Visible.ToString(), IODataType.Bool);
            _serializeDataColList.AddColumn(16711956, SerializeDataColumn.GroupItemDrawStyle.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711957, SerializeDataColumn.GroupItemLayout.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711958, SerializeDataColumn.GroupItemMargin.ToString(), IODataType.MarginsF);
            // ItemMoveStyle's ID 16711955 lies between Visible's 16711954 and GroupItemDrawStyle's
            // 16711956, but it is registered after GroupItemMargin. The registration order here
            // does not follow ID order.
            _serializeDataColList.AddColumn(16711955, SerializeDataColumn.ItemMoveStyle.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711959, SerializeDataColumn.SelectorStatus.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16711960, SerializeDataColumn.AdjustorStatus.ToString(), IODataType.Int);
            // Obj
            _serializeDataColList.AddColumn(16711961, SerializeDataColumn.InheritanceDataSet.ToString(), IODataType.Custom);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16711968, SerializeDataColumn.DragAndDrop.ToString(), IODataType.Bool);
            // From PanelSize on, the IDs jump from the 16711968 range to 16712193, and the entries
            // describe panel-level settings.
            _serializeDataColList.AddColumn(16712193, SerializeDataColumn.PanelSize.ToString(), IODataType.SizeF);
            // PanelMargine is registered as a Bool flag; the margin values are the separate
            // MarginsF column PanelMargineSize that follows.
            _serializeDataColList.AddColumn(16712194, SerializeDataColumn.PanelMargine.ToString(), IODataType.Bool);
            _serializeDataColList.AddColumn(16712195, SerializeDataColumn.PanelMargineSize.ToString(), IODataType.MarginsF);
            _serializeDataColList.AddColumn(16712196, SerializeDataColumn.PanelDrawMargine.ToString(), IODataType.Bool);
            _serializeDataColList.AddColumn(16712197, SerializeDataColumn.PanelDrawGrid.ToString(), IODataType.Bool);
            _serializeDataColList.AddColumn(16712198, SerializeDataColumn.PanelGridOver.ToString(), IODataType.Bool);
            _serializeDataColList.AddColumn(16712199, SerializeDataColumn.PanelGridSize.ToString(), IODataType.SizeF);
            // The grid base and both grid intervals are Int values, while PanelGridSize above is a
            // SizeF.
            _serializeDataColList.AddColumn(16712200, SerializeDataColumn.PanelGridBase.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16712201, SerializeDataColumn.FirstGridInterval.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16712202, SerializeDataColumn.SecondGridInterval.ToString(), IODataType.Int);
            // Obj
            _serializeDataColList.AddColumn(16712203, SerializeDataColumn.FirstGridLineDataSet.ToString(), IODataType.Custom);
            // The three grid line styles are separate Custom columns, one per grid kind.
            _serializeDataColList.AddColumn(16712204, SerializeDataColumn.SecondGridLineDataSet.ToString(), IODataType.Custom);
            _serializeDataColList.AddColumn(16712205, SerializeDataColumn.MarginGridLineDataSet.ToString(), IODataType.Custom);
            // 以下ライラップデータ
            _serializeDataColList.AddColumn(16712209, SerializeDataColumn.PanelPaperKind.ToString(), IODataType.Int);
            // Paper kind and orientation are Int values, and the paper size is a SizeF like
            // PanelSize.
            _serializeDataColList.AddColumn(16712210, SerializeDataColumn.PanelPaperSize.ToString(), IODataType.SizeF);
            _serializeDataColList.AddColumn(16712211, SerializeDataColumn.PanelPaperOrientation.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16712212, SerializeDataColumn.PanelColCount.ToString(), IODataType.Int);
            _serializeDataColList.AddColumn(16712213, SerializeDataColumn.PanelRowCount.ToString(), IODataType.Int);
            // Last registration; no column is added to the table after this method returns.
            _serializeDataColList.AddColumn(16712214, SerializeDataColumn.PanelDrawBorder.ToString(), IODataType.Bool);
        }
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        static SerializerFactory()
        {
            // The list must exist before AddSerializeColumn writes into it, so this assignment
            // comes first.
            _serializeDataColList = new DataColumnList();

            // A static constructor runs once, before the first access to any static member. If
            // AddSerializeColumn throws, the runtime reports a TypeInitializationException on
            // every later use of SerializerFactory.
            AddSerializeColumn();

        }
        #endregion
    }
    #endregion
}
