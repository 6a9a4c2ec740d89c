/*
 * Writes typed column values as XML onto a stream the caller owns. The constructor sets up an
 * indented UTF-8 XmlWriter, and StartDocument opens the root element before calling the base. The
 * protected overrides then write one element per value: the column name becomes the element name,
 * a type attribute holds the data type, and the value goes into attributes, Points children or
 * text produced by ToText. ToText formats every number with the invariant culture, so the output
 * does not depend on the machine's locale. EndDocument must come last, because it closes the root
 * and flushes.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing;
using System.Globalization;

namespace JsDrawControl.IO
{
    #region XML形式データライタクラス
    /// <summary>
    /// XML形式でデータを書き込むクラスです。
    /// </summary>
    /// <remarks>
    /// １項目は項目名の要素で、type 属性にデータ型を持ちます。値は要素の文字列（構造体は「,」区切り、
    /// 配列は空白区切り、座標配列のリストは Points 子要素、バイト列とイメージは Base64）で表し、
    /// フォントは属性で表します。カスタム値は class 属性に型名を持ち、自身の項目を子要素とします。
    /// </remarks>
    public class XmlDataWriter : DataWriterBase
    {
        #region Internal 定数
        /// <summary>
        /// ルート要素名
        /// </summary>
        internal const string ROOT_ELEMENT = "JsDrawDocument";
        /// <summary>
        /// 座標配列のリストの子要素名
        /// </summary>
        internal const string POINTS_ELEMENT = "Points";
        #endregion

        #region Private 変数
        /// <summary>
        /// XMLライタ
        /// </summary>
        private XmlWriter _writer;
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        /// <param name="stream">書込み先のストリーム</param>
        public XmlDataWriter(DataColumnList columns, Stream stream)
            : base(columns)
        {
            // The settings are fixed here and cannot be changed after XmlWriter.Create.
            XmlWriterSettings settings = new XmlWriterSettings();
            // Passing false leaves out the UTF-8 byte order mark.
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            // The caller keeps ownership of the stream, so closing the XmlWriter does not close
            // it.
            settings.CloseOutput = false;
            // 文字列中の改行を保存時のまま残す
            settings.NewLineHandling = NewLineHandling.Entitize;
            _writer = XmlWriter.Create(stream, settings);
        }
        #endregion

        #region Public ドキュメント
        /// <summary>
        /// ルート要素とドキュメントバージョンを書き込みます。
        /// </summary>
        /// <param name="docVersion">ドキュメントバージョン</param>
        public override void StartDocument(string docVersion)
        {
            _writer.WriteStartDocument();
            // The root is opened before base.StartDocument runs, so anything the base writes lands
            // inside the JsDrawDocument element.
            _writer.WriteStartElement(ROOT_ELEMENT);
            base.StartDocument(docVersion);
        }

        /// <summary>
        /// ルート要素を閉じて書込みをストリームに反映します。
        /// </summary>
        public override void EndDocument()
        {
            // The base does its end-of-document work while the root is still open.
            // WriteEndDocument then closes every element left open, including the root.
            base.EndDocument();
            _writer.WriteEndDocument();
            // The XmlWriter is never disposed in this class, so buffered output reaches the stream
            // only through this Flush.
            _writer.Flush();
        }
        #endregion

        #region Protected 形式別の書込み
        /// <summary>
        /// カスタム値の要素を開始します。
        /// </summary>
        protected override void WriteCustomStart(DataColumn column, string typeName)
        {
            // The element stays open so that the custom value's own items are written as its
            // children; each WriteCustomStart needs exactly one matching WriteEnd.
            _writer.WriteStartElement(column.ColumnName);
            _writer.WriteAttributeString("type", IODataType.Custom.ToString());
            _writer.WriteAttributeString("class", typeName);
        }

        /// <summary>
        /// カスタム値、又はルートの要素を閉じます。
        /// </summary>
        protected override void WriteEnd()
        {
            _writer.WriteEndElement();
        }

        /// <summary>
        /// 値を１つ書き込みます。
        /// </summary>
        protected override void WriteValue(DataColumn column, IODataType dataType, object value)
        {
            // Column names become element names, so each must be a valid XML name.
            _writer.WriteStartElement(column.ColumnName);
            _writer.WriteAttributeString("type", dataType.ToString());
            switch (dataType)
            {
                case IODataType.Font:
                    {
                        // A font becomes an element with attributes and no text. Style and unit
                        // are written as integer enum values, e.g. Bold|Italic gives style="3" and
                        // GraphicsUnit.Point gives unit="3".
                        Font font = (Font)value;
                        _writer.WriteAttributeString("family", font.FontFamily.Name);
                        _writer.WriteAttributeString("size", ToText(font.Size));
                        _writer.WriteAttributeString("style", ((int)font.Style).ToString(CultureInfo.InvariantCulture));
                        _writer.WriteAttributeString("unit", ((int)font.Unit).ToString(CultureInfo.InvariantCulture));
                        _writer.WriteAttributeString("charset", ToText(font.GdiCharSet));
                        _writer.WriteAttributeString("vertical", ToText(font.GdiVerticalFont));
                    }
                    break;
                // dataType - 1 works only if PointArray and PointFArray are declared just before
                // the array-of-arrays types in IODataType. For example, {{(1,2),(3,4)},{(5,6)}}
                // gives <Points>1,2 3,4</Points><Points>5,6</Points>, and an empty outer array
                // leaves the element with no children.
                case IODataType.PointArrayArray:
                case IODataType.PointFArrayArray:
                    // 子要素は１つ前のデータ型（座標配列）で表す
                    foreach (Array points in (Array)value)
                    {
                        _writer.WriteElementString(POINTS_ELEMENT, ToText(dataType - 1, points));
                    }
                    break;
                default:
                    // Scalars, strings and structs all end up as the element's text.
                    _writer.WriteString(ToText(dataType, value));
                    break;
            }
            _writer.WriteEndElement();
        }
        #endregion

        #region Private 値の文字列化
        /// <summary>
        /// 値を文字列で表します。
        /// </summary>
        private static string ToText(IODataType dataType, object value)
        {
            switch (dataType)
            {
                case IODataType.DateTime:
                    // The "o" format round-trips the value, including its DateTimeKind offset
                    // information.
                    return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                case IODataType.Color:
                    {
                        Color color = (Color)value;
                        // An empty color is written as empty text. A known color is written by
                        // name, e.g. "Red". Any other color becomes 8 hex ARGB digits, e.g.
                        // FromArgb(255,16,32,48) gives "#FF102030".
                        if (color.IsEmpty) return string.Empty;
                        if (color.IsKnownColor) return color.Name;
                        return "#" + color.ToArgb().ToString("X8", CultureInfo.InvariantCulture);
                    }
                case IODataType.Point:
                    {
                        Point p = (Point)value;
                        // Struct members are joined with commas in a fixed order, e.g. Point(3,-4)
                        // gives "3,-4" and Rectangle(1,2,30,40) gives "1,2,30,40".
                        return Join(",", p.X, p.Y);
                    }
                case IODataType.PointF:
                    {
                        PointF p = (PointF)value;
                        return Join(",", p.X, p.Y);
                    }
                case IODataType.Size:
                    {
                        Size s = (Size)value;
                        return Join(",", s.Width, s.Height);
                    }
                case IODataType.SizeF:
                    {
                        SizeF s = (SizeF)value;
                        return Join(",", s.Width, s.Height);
                    }
                case IODataType.Rectangle:
                    {
                        Rectangle r = (Rectangle)value;
                        return Join(",", r.X, r.Y, r.Width, r.Height);
                    }
                case IODataType.RectangleF:
                    {
                        RectangleF r = (RectangleF)value;
                        return Join(",", r.X, r.Y, r.Width, r.Height);
                    }
                case IODataType.Margins:
                    {
                        Margins m = (Margins)value;
                        return Join(",", m.Left, m.Top, m.Right, m.Bottom);
                    }
                case IODataType.MarginsF:
                    {
                        MarginsF m = (MarginsF)value;
                        return Join(",", m.Left, m.Top, m.Right, m.Bottom);
                    }
                case IODataType.ByteArray:
                    // Binary data is written as Base64 text, so any byte value fits in element
                    // content.
                    return Convert.ToBase64String((byte[])value);
                case IODataType.Image:
                    return Convert.ToBase64String(ToBytes((Image)value));
                case IODataType.Stream:
                    return Convert.ToBase64String(ToBytes((Stream)value));
                case IODataType.IntArray:
                case IODataType.LongArray:
                case IODataType.FloatArray:
                case IODataType.DoubleArray:
                    // Numeric arrays pass a null element type, so each item goes through the
                    // object overload, e.g. int[]{1,2,3} gives "1 2 3".
                    return JoinArray(null, (Array)value);
                case IODataType.PointArray:
                    // Points inside an array keep their comma form and are separated by spaces,
                    // e.g. {(1,2),(3,4)} gives "1,2 3,4".
                    return JoinArray(IODataType.Point, (Array)value);
                case IODataType.PointFArray:
                    return JoinArray(IODataType.PointF, (Array)value);
                default:
                    // Every other type falls back to the locale-independent object formatting.
                    return ToText(value);
            }
        }

        /// <summary>
        /// 数値等を書式に依存しない文字列で表します。（浮動小数点数は読込みで同じ値に戻る形式）
        /// </summary>
        private static string ToText(object value)
        {
            // "R" gives a string that parses back to the same bits, e.g. 0.1f is written as "0.1"
            // and not with extra digits.
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            // The invariant culture keeps "1.5" from becoming "1,5" on machines with a comma
            // decimal separator.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 値を区切り文字で連結します。
        /// </summary>
        private static string Join(string separator, params object[] values)
        {
            // Each member is formatted on its own first, so floats inside PointF or RectangleF
            // also get the round-trip format.
            string[] texts = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                texts[i] = ToText(values[i]);
            }
            return string.Join(separator, texts);
        }

        /// <summary>
        /// 配列の要素を空白区切りで連結します。
        /// </summary>
        /// <param name="elementType">要素のデータ型（数値の場合は null）</param>
        /// <param name="array">配列</param>
        private static string JoinArray(IODataType? elementType, Array array)
        {
            string[] texts = new string[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                object item = array.GetValue(i);
                // When an element type is given, each item is formatted with that type's rule;
                // otherwise the plain object formatting is used.
                texts[i] = elementType.HasValue ? ToText(elementType.Value, item) : ToText(item);
            }
            return string.Join(" ", texts);
        }
        #endregion
    }
    #endregion
}
