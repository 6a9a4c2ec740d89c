/*
 * Reads an XML document written by XmlDataWriter and hands it to DataReaderBase one record at a
 * time. The document is loaded on the first ReadBlock, which checks the root element name and
 * places the cursor on the root's first child. Each element is one record: its name selects the
 * column, its type attribute the data type, and its text or attributes the value. A Custom element
 * yields its class attribute and then descends into its children, pushing its following sibling
 * onto a stack. When the children run out, ReadBlock returns a DataEnd record and pops that
 * sibling, so the nesting mirrors the writer's start and end records.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Globalization;
using System.Collections.Generic;

namespace JsDrawControl.IO
{
    #region XML形式データリーダクラス
    /// <summary>
    /// XmlDataWriter で書き込んだデータを読み込むクラスです。
    /// </summary>
    public class XmlDataReader : DataReaderBase
    {
        #region Private 変数
        /// <summary>
        /// 読込み元のストリーム
        /// </summary>
        private Stream _stream;

        /// <summary>
        /// 読み込んだドキュメント（最初の読込み時に読み込む）
        /// </summary>
        private XmlDocument _document = null;

        /// <summary>
        /// 次に読み込むノード
        /// </summary>
        private XmlNode _next = null;

        /// <summary>
        /// 読込み中のカスタム値の要素の後に読み込むノード
        /// </summary>
        private Stack<XmlNode> _parents = new Stack<XmlNode>();
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        /// <param name="stream">読込み元のストリーム</param>
        public XmlDataReader(DataColumnList columns, Stream stream)
            : base(columns)
        {
            _stream = stream;
        }
        #endregion

        #region Protected 形式別の読込み
        /// <summary>
        /// 次の要素を１つ読み込みます。子要素が終わると終了項目を返します。
        /// </summary>
        protected override bool ReadBlock(out DataColumn column, out IODataType dataType, out object value)
        {
            column = null;
            dataType = IODataType.Unknown;
            value = null;
            // Loading waits until the first read, so the constructor never touches the stream.
            if (_document == null) Load();

            // Skips whitespace, comments and other non-element nodes, which are present because
            // Load preserves whitespace.
            while (_next != null && _next.NodeType != XmlNodeType.Element)
            {
                _next = _next.NextSibling;
            }
            if (_next == null)
            {
                // An empty stack means the root's own end has already been reported, so there is
                // nothing left to read.
                if (_parents.Count == 0) return false;
                // 子要素の終わり（ルート要素の終わりはドキュメントの終了）
                _next = _parents.Pop();
                // The end record has type Unknown and a null value.
                column = FindColumn((int)SerializeDataColumn.DataEnd);
                return true;
            }

            XmlElement element = (XmlElement)_next;
            _next = element.NextSibling;
            // Columns are matched here by element name, whereas ObjectDataReader matches them by
            // numeric ID.
            column = FindColumn(element.Name);
            // The type attribute holds an IODataType member name such as type="Int". A missing or
            // unknown name makes Enum.Parse throw.
            dataType = (IODataType)Enum.Parse(typeof(IODataType), element.GetAttribute("type"));
            if (dataType == IODataType.Custom)
            {
                // 続けて子要素をカスタム値の項目として読み込む
                value = element.GetAttribute("class");
                // The saved sibling is where reading resumes after this element's DataEnd, which
                // lets custom values nest to any depth.
                _parents.Push(_next);
                _next = element.FirstChild;
            }
            else
            {
                value = ParseValue(column, dataType, element);
            }
            return true;
        }

        /// <summary>
        /// 読込み位置を最初の要素へ戻します。
        /// </summary>
        protected override void ResetPosition()
        {
            // Clearing the stack first discards any half-read nesting from a previous pass.
            _parents.Clear();
            _next = null;
            // Before Load there is nothing to position on. Load calls this method again once the
            // document exists.
            if (_document != null)
            {
                // The null entry stands for the root element, so running out of root children
                // yields one final DataEnd before ReadBlock returns false.
                _parents.Push(null);
                _next = _document.DocumentElement.FirstChild;
            }
        }

        /// <summary>
        /// ストリームを閉じます。
        /// </summary>
        protected override void Close()
        {
            // The stream given to the constructor is disposed here, so the caller cannot reuse it
            // afterwards.
            _stream.Dispose();
        }
        #endregion

        #region Private 処理
        /// <summary>
        /// ストリームからドキュメントを読み込みます。
        /// </summary>
        private void Load()
        {
            XmlDocument document = new XmlDocument();
            // Whitespace is kept so that string values with leading or trailing spaces read back
            // unchanged. The extra whitespace nodes this creates are skipped in ReadBlock.
            document.PreserveWhitespace = true;
            document.Load(_stream);
            // An empty document or a different root name throws before _document is set.
            if (document.DocumentElement == null || document.DocumentElement.Name != XmlDataWriter.ROOT_ELEMENT)
            {
                throw new SerializeException("ドキュメントの形式が正しくありません。");
            }
            _document = document;
            ResetPosition();
        }

        /// <summary>
        /// 要素から値を読み込みます。
        /// </summary>
        private static object ParseValue(DataColumn column, IODataType dataType, XmlElement element)
        {
            switch (dataType)
            {
                case IODataType.Font:
                    // Fonts are stored as attributes rather than text, and each numeric attribute
                    // is parsed with the same invariant rules as a plain value. A missing numeric
                    // attribute reads as an empty string, and parsing that throws.
                    return new Font(element.GetAttribute("family"),
                        (float)Parse(IODataType.Float, element.GetAttribute("size")),
                        (FontStyle)(int)Parse(IODataType.Int, element.GetAttribute("style")),
                        (GraphicsUnit)(int)Parse(IODataType.Int, element.GetAttribute("unit")),
                        (byte)Parse(IODataType.Byte, element.GetAttribute("charset")),
                        (bool)Parse(IODataType.Bool, element.GetAttribute("vertical")));
                case IODataType.PointArrayArray:
                    return ParseList<Point[]>(element);
                case IODataType.PointFArrayArray:
                    return ParseList<PointF[]>(element);
                default:
                    // Parse returns null only for types with no text form in it, such as Unknown,
                    // and those are reported together with the column.
                    object value = Parse(dataType, element.InnerText);
                    if (value == null)
                    {
                        throw new SerializeException(string.Format("不明なデータ型です。(DataType:{0})", dataType), column);
                    }
                    return value;
            }
        }

        /// <summary>
        /// Points 子要素を座標配列のリストとして読み込みます。
        /// </summary>
        private static T[] ParseList<T>(XmlElement element)
        {
            // Only Point[] selects PointArray; any other T is parsed as PointF arrays.
            IODataType itemType = (typeof(T) == typeof(Point[])) ? IODataType.PointArray : IODataType.PointFArray;
            List<T> list = new List<T>();
            foreach (XmlNode node in element.ChildNodes)
            {
                // Every child element becomes one inner array, whatever the child's name.
                if (node.NodeType == XmlNodeType.Element) list.Add((T)Parse(itemType, node.InnerText));
            }
            return list.ToArray();
        }

        /// <summary>
        /// 文字列から値を読み込みます。
        /// </summary>
        /// <returns>値、文字列で表さないデータ型の場合は null</returns>
        private static object Parse(IODataType dataType, string text)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (dataType)
            {
                case IODataType.Bool: return bool.Parse(text);
                case IODataType.Byte: return byte.Parse(text, inv);
                case IODataType.Short: return short.Parse(text, inv);
                case IODataType.Int: return int.Parse(text, inv);
                case IODataType.Long: return long.Parse(text, inv);
                // The invariant culture makes "1.5" read the same on machines whose decimal
                // separator is a comma.
                case IODataType.Float: return float.Parse(text, NumberStyles.Float, inv);
                case IODataType.Double: return double.Parse(text, NumberStyles.Float, inv);
                case IODataType.UShort: return ushort.Parse(text, inv);
                case IODataType.UInt: return uint.Parse(text, inv);
                case IODataType.ULong: return ulong.Parse(text, inv);
                case IODataType.String: return text;
                // RoundtripKind keeps the kind marker, so a value written with a trailing Z comes
                // back as UTC.
                case IODataType.DateTime: return DateTime.Parse(text, inv, DateTimeStyles.RoundtripKind);
                case IODataType.Color:
                    if (text.Length == 0) return Color.Empty;
                    // A "#" prefix is read as hex ARGB: "#FF0000FF" gives alpha 255 and pure blue.
                    // Any other text is looked up as a color name.
                    if (text.StartsWith("#")) return Color.FromArgb(int.Parse(text.Substring(1), NumberStyles.HexNumber, inv));
                    return Color.FromName(text);
                case IODataType.Point:
                    {
                        // Compound values are comma-separated components, so "3,4" becomes
                        // Point(3, 4). Extra components are ignored, and too few cause an
                        // out-of-range index.
                        int[] v = Split<int>(IODataType.Int, text, ',');
                        return new Point(v[0], v[1]);
                    }
                case IODataType.PointF:
                    {
                        float[] v = Split<float>(IODataType.Float, text, ',');
                        return new PointF(v[0], v[1]);
                    }
                case IODataType.Size:
                    {
                        int[] v = Split<int>(IODataType.Int, text, ',');
                        return new Size(v[0], v[1]);
                    }
                case IODataType.SizeF:
                    {
                        float[] v = Split<float>(IODataType.Float, text, ',');
                        return new SizeF(v[0], v[1]);
                    }
                case IODataType.Rectangle:
                    {
                        int[] v = Split<int>(IODataType.Int, text, ',');
                        return new Rectangle(v[0], v[1], v[2], v[3]);
                    }
                case IODataType.RectangleF:
                    {
                        float[] v = Split<float>(IODataType.Float, text, ',');
                        return new RectangleF(v[0], v[1], v[2], v[3]);
                    }
                case IODataType.Margins:
                    {
                        int[] v = Split<int>(IODataType.Int, text, ',');
                        return new Margins(v[0], v[1], v[2], v[3]);
                    }
                case IODataType.MarginsF:
                    {
                        float[] v = Split<float>(IODataType.Float, text, ',');
                        return new MarginsF(v[0], v[1], v[2], v[3]);
                    }
                case IODataType.ByteArray: return Convert.FromBase64String(text);
                case IODataType.Image: return ToImage(Convert.FromBase64String(text));
                case IODataType.Stream: return new MemoryStream(Convert.FromBase64String(text));
                // Arrays are space-separated, and point arrays nest the comma form inside each
                // item, so "1,2 3,4" yields two points.
                case IODataType.IntArray: return Split<int>(IODataType.Int, text, ' ');
                case IODataType.LongArray: return Split<long>(IODataType.Long, text, ' ');
                case IODataType.FloatArray: return Split<float>(IODataType.Float, text, ' ');
                case IODataType.DoubleArray: return Split<double>(IODataType.Double, text, ' ');
                case IODataType.PointArray: return Split<Point>(IODataType.Point, text, ' ');
                case IODataType.PointFArray: return Split<PointF>(IODataType.PointF, text, ' ');
                default: return null;
            }
        }

        /// <summary>
        /// 区切り文字で区切られた値を配列として読み込みます。
        /// </summary>
        private static T[] Split<T>(IODataType itemType, string text, char separator)
        {
            // Empty pieces are dropped, so repeated separators or empty text give a shorter or
            // empty array instead of a parse error.
            string[] texts = text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            T[] array = new T[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                array[i] = (T)Parse(itemType, texts[i]);
            }
            return array;
        }
        #endregion
    }
    #endregion
}
