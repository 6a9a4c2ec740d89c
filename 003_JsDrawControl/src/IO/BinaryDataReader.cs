/*
 * Reads back the binary stream that BinaryDataWriter produces, one item per call, for the shared
 * reading logic in DataReaderBase. Each item is a little-endian Int32 item ID, a one-byte
 * IODataType code and a payload. The end item has only its ID. ReadBlock parses the header, and
 * ReadValue plus its helpers decode the payload field by field, in exactly the order the writer
 * wrote it. Custom values come back only as a type name, and the base class turns that name into
 * an object.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;

namespace JsDrawControl.IO
{
    #region バイナリ形式データリーダクラス
    /// <summary>
    /// BinaryDataWriter で書き込んだデータを読み込むクラスです。
    /// </summary>
    public class BinaryDataReader : DataReaderBase
    {
        #region Private 変数
        /// <summary>
        /// バイナリリーダ
        /// </summary>
        private BinaryReader _reader;

        /// <summary>
        /// 読込み開始位置
        /// </summary>
        private long _startPosition;
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        /// <param name="stream">読込み元のストリーム</param>
        public BinaryDataReader(DataColumnList columns, Stream stream)
            : base(columns)
        {
            // BinaryReader decodes length-prefixed strings as UTF-8 to match the writer. No
            // leaveOpen flag is passed, so closing this reader also closes the stream.
            _reader = new BinaryReader(stream, Encoding.UTF8);
            // Remembers where the data starts so ResetPosition can return there. A stream that
            // cannot seek records 0 instead.
            _startPosition = stream.CanSeek ? stream.Position : 0L;
        }
        #endregion

        #region Protected 形式別の読込み
        /// <summary>
        /// 次の項目を１つ読み込みます。
        /// </summary>
        protected override bool ReadBlock(out DataColumn column, out IODataType dataType, out object value)
        {
            column = null;
            dataType = IODataType.Unknown;
            value = null;

            // 項目の先頭でストリームが終わっていればデータの終端
            int first = _reader.BaseStream.ReadByte();
            // The first byte is read from the base stream because that call returns -1 at the end
            // instead of throwing. A stream that ends cleanly between items then reports the end
            // of the data. If it ends part-way through the ID, BinaryReader.ReadByte throws
            // EndOfStreamException.
            if (first < 0) return false;
            // Rebuilds the Int32 low byte first, matching BinaryWriter's little-endian layout. For
            // example, the bytes 05 00 00 00 give item ID 5.
            int columnID = first | (_reader.ReadByte() << 8) | (_reader.ReadByte() << 16) | (_reader.ReadByte() << 24);

            // An unregistered ID throws here, and Read turns that into HasError.
            column = FindColumn(columnID);
            // The end item carries no type byte or value, so the call returns with dataType
            // Unknown and a null value.
            if (columnID == (int)SerializeDataColumn.DataEnd) return true;

            dataType = (IODataType)_reader.ReadByte();
            value = ReadValue(column, dataType);
            return true;
        }

        /// <summary>
        /// 読込み位置を最初の項目へ戻します。
        /// </summary>
        protected override void ResetPosition()
        {
            // A stream that cannot seek throws NotSupportedException here.
            _reader.BaseStream.Seek(_startPosition, SeekOrigin.Begin);
        }

        /// <summary>
        /// ストリームを閉じます。
        /// </summary>
        protected override void Close()
        {
            // This also closes the underlying stream.
            _reader.Close();
        }
        #endregion

        #region Private 値の読込み
        /// <summary>
        /// データ型に応じた値を読み込みます。（カスタム値は型名）
        /// </summary>
        private object ReadValue(DataColumn column, IODataType dataType)
        {
            // Each case must consume exactly the bytes the matching case in
            // BinaryDataWriter.WriteValue produced. One mismatch shifts every later item and makes
            // the following item ID unreadable.
            switch (dataType)
            {
                case IODataType.Bool: return _reader.ReadBoolean();
                case IODataType.Byte: return _reader.ReadByte();
                case IODataType.Short: return _reader.ReadInt16();
                case IODataType.Int: return _reader.ReadInt32();
                case IODataType.Long: return _reader.ReadInt64();
                case IODataType.Float: return _reader.ReadSingle();
                case IODataType.Double: return _reader.ReadDouble();
                case IODataType.UShort: return _reader.ReadUInt16();
                case IODataType.UInt: return _reader.ReadUInt32();
                case IODataType.ULong: return _reader.ReadUInt64();
                case IODataType.String: return _reader.ReadString();
                case IODataType.DateTime: return DateTime.FromBinary(_reader.ReadInt64());
                case IODataType.Color: return ReadColor();
                case IODataType.Font: return ReadFont();
                case IODataType.Point: return ReadPoint();
                case IODataType.PointF: return ReadPointF();
                // C# evaluates arguments left to right, so the fields are read in the order they
                // were written, e.g. X, Y, Width, Height for a rectangle.
                case IODataType.Size: return new Size(_reader.ReadInt32(), _reader.ReadInt32());
                case IODataType.SizeF: return new SizeF(_reader.ReadSingle(), _reader.ReadSingle());
                case IODataType.Rectangle: return new Rectangle(_reader.ReadInt32(), _reader.ReadInt32(), _reader.ReadInt32(), _reader.ReadInt32());
                case IODataType.RectangleF: return new RectangleF(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
                case IODataType.Margins: return new Margins(_reader.ReadInt32(), _reader.ReadInt32(), _reader.ReadInt32(), _reader.ReadInt32());
                case IODataType.MarginsF: return new MarginsF(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
                case IODataType.ByteArray: return ReadBytes();
                case IODataType.IntArray: return ReadArray(_reader.ReadInt32);
                case IODataType.LongArray: return ReadArray(_reader.ReadInt64);
                case IODataType.FloatArray: return ReadArray(_reader.ReadSingle);
                case IODataType.DoubleArray: return ReadArray(_reader.ReadDouble);
                case IODataType.PointArray: return ReadArray(ReadPoint);
                case IODataType.PointArrayArray: return ReadArray(() => ReadArray(ReadPoint));
                case IODataType.PointFArray: return ReadArray(ReadPointF);
                case IODataType.PointFArrayArray: return ReadArray(() => ReadArray(ReadPointF));
                case IODataType.Image: return ToImage(ReadBytes());
                case IODataType.Stream: return new MemoryStream(ReadBytes());
                // Only the type name is returned here. Read passes it to CreateCustomValue, which
                // reads the object's own items.
                case IODataType.Custom: return _reader.ReadString();
                default:
                    // The column is attached so the message can name the item whose type code is
                    // unknown.
                    throw new SerializeException(string.Format("不明なデータ型です。(DataType:{0})", dataType), column);
            }
        }

        /// <summary>
        /// 色を、種別（0:空 1:既知の色 2:ARGB）と値から読み込みます。
        /// </summary>
        private Color ReadColor()
        {
            // The Int32 is always present, even for an empty color (the writer stores 0), so all
            // three kinds take five bytes.
            byte kind = _reader.ReadByte();
            int value = _reader.ReadInt32();
            switch (kind)
            {
                case 0: return Color.Empty;
                case 1: return Color.FromKnownColor((KnownColor)value);
                default: return Color.FromArgb(value);
            }
        }

        /// <summary>
        /// フォントを読み込みます。
        /// </summary>
        private Font ReadFont()
        {
            // The fields are read in the same order that WriteFont writes them.
            string familyName = _reader.ReadString();
            float size = _reader.ReadSingle();
            FontStyle style = (FontStyle)_reader.ReadInt32();
            GraphicsUnit unit = (GraphicsUnit)_reader.ReadInt32();
            byte charSet = _reader.ReadByte();
            bool vertical = _reader.ReadBoolean();
            return new Font(familyName, size, style, unit, charSet, vertical);
        }

        private Point ReadPoint()
        {
            return new Point(_reader.ReadInt32(), _reader.ReadInt32());
        }

        private PointF ReadPointF()
        {
            return new PointF(_reader.ReadSingle(), _reader.ReadSingle());
        }

        /// <summary>
        /// 長さ付きのバイト列を読み込みます。
        /// </summary>
        private byte[] ReadBytes()
        {
            int length = _reader.ReadInt32();
            // BinaryReader.ReadBytes returns fewer bytes rather than throwing when the stream ends
            // early, so a short result is turned into EndOfStreamException. A negative length
            // makes ReadBytes throw ArgumentOutOfRangeException.
            byte[] data = _reader.ReadBytes(length);
            if (data.Length != length) throw new EndOfStreamException();
            return data;
        }

        /// <summary>
        /// 要素数付きの配列を読み込みます。
        /// </summary>
        private T[] ReadArray<T>(Func<T> read)
        {
            // The element count comes first. A negative count throws OverflowException when the
            // array is allocated. For jagged arrays the read delegate itself calls ReadArray, so
            // [[(1,2)],[]] is read as 2, then 1, 1, 2, then 0.
            T[] array = new T[_reader.ReadInt32()];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = read();
            }
            return array;
        }
        #endregion
    }
    #endregion
}
