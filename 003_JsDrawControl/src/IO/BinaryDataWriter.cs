/*
 * Serializes item values into a compact binary stream that BinaryDataReader reads back.
 * DataWriterBase decides what to write and calls the overrides here. WriteValue emits an ID, type
 * byte and payload, WriteCustomStart emits the header of a nested object, and WriteEnd emits a
 * bare end ID. Payload layouts are fixed field orders with Int32 counts or lengths before arrays
 * and byte blocks. Every change here must be mirrored in BinaryDataReader.ReadValue.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;

namespace JsDrawControl.IO
{
    #region バイナリ形式データライタクラス
    /// <summary>
    /// バイナリ形式でデータを書き込むクラスです。
    /// </summary>
    /// <remarks>
    /// １項目は「項目ID(Int32)、データ型(Byte)、値」、終了項目は「項目ID 0(Int32)」のみです。
    /// ストリームは閉じません（複製処理は書込み後に同じストリームから読み込みます）。
    /// </remarks>
    public class BinaryDataWriter : DataWriterBase, IDisposable
    {
        #region Private 変数
        /// <summary>
        /// バイナリライタ
        /// </summary>
        private BinaryWriter _writer;
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        /// <param name="stream">書込み先のストリーム</param>
        public BinaryDataWriter(DataColumnList columns, Stream stream)
            : base(columns)
        {
            // UTF-8 must match the reader's encoding for length-prefixed strings. Passing true for
            // leaveOpen keeps the stream open after Dispose, so the same stream can be read back
            // afterwards.
            _writer = new BinaryWriter(stream, Encoding.UTF8, true);
        }
        #endregion

        #region Public ドキュメント
        /// <summary>
        /// ストリーム書込みを終了します。
        /// </summary>
        public override void EndDocument()
        {
            base.EndDocument();
            // The flush runs after the base class finishes, so every byte reaches the stream
            // before a caller rewinds it and reads it back.
            _writer.Flush();
        }
        #endregion

        #region Public 解放
        /// <summary>
        /// 書込みをストリームに反映し、ライタを解放します。
        /// </summary>
        public void Dispose()
        {
            // Flushing before disposing pushes any buffered bytes out. Because of leaveOpen, the
            // stream itself stays open.
            _writer.Flush();
            _writer.Dispose();
        }
        #endregion

        #region Protected 形式別の書込み
        /// <summary>
        /// カスタム値の書込みを開始します。
        /// </summary>
        protected override void WriteCustomStart(DataColumn column, string typeName)
        {
            // Only the header is written here. The type name must be resolvable by Type.GetType,
            // because the reader uses that call to recreate the object.
            _writer.Write(column.ColumnID);
            _writer.Write((byte)IODataType.Custom);
            _writer.Write(typeName);
        }

        /// <summary>
        /// 終了項目を書き込みます。
        /// </summary>
        protected override void WriteEnd()
        {
            // The end item has no type byte. BinaryDataReader.ReadBlock relies on this and stops
            // right after reading the ID.
            _writer.Write((int)SerializeDataColumn.DataEnd);
        }

        /// <summary>
        /// 値を１つ書き込みます。
        /// </summary>
        protected override void WriteValue(DataColumn column, IODataType dataType, object value)
        {
            _writer.Write(column.ColumnID);
            // The IODataType code is cast to a byte, so only its lowest 8 bits are stored.
            _writer.Write((byte)dataType);
            // Each cast unboxes, and unboxing needs the exact type: a boxed int passed as Byte
            // throws InvalidCastException, and a null value for a struct type throws
            // NullReferenceException.
            switch (dataType)
            {
                case IODataType.Bool: _writer.Write((bool)value); break;
                case IODataType.Byte: _writer.Write((byte)value); break;
                case IODataType.Short: _writer.Write((short)value); break;
                case IODataType.Int: _writer.Write((int)value); break;
                case IODataType.Long: _writer.Write((long)value); break;
                case IODataType.Float: _writer.Write((float)value); break;
                case IODataType.Double: _writer.Write((double)value); break;
                case IODataType.UShort: _writer.Write((ushort)value); break;
                case IODataType.UInt: _writer.Write((uint)value); break;
                case IODataType.ULong: _writer.Write((ulong)value); break;
                // BinaryWriter.Write(string) throws ArgumentNullException for a null string.
                case IODataType.String: _writer.Write((string)value); break;
                case IODataType.DateTime: _writer.Write(((DateTime)value).ToBinary()); break;
                case IODataType.Color: WriteColor((Color)value); break;
                case IODataType.Font: WriteFont((Font)value); break;
                case IODataType.Point: WritePoint((Point)value); break;
                case IODataType.PointF: WritePointF((PointF)value); break;
                case IODataType.Size:
                    {
                        Size size = (Size)value;
                        _writer.Write(size.Width);
                        _writer.Write(size.Height);
                    }
                    break;
                case IODataType.SizeF:
                    {
                        SizeF size = (SizeF)value;
                        _writer.Write(size.Width);
                        _writer.Write(size.Height);
                    }
                    break;
                case IODataType.Rectangle:
                    {
                        Rectangle rect = (Rectangle)value;
                        _writer.Write(rect.X);
                        _writer.Write(rect.Y);
                        _writer.Write(rect.Width);
                        _writer.Write(rect.Height);
                    }
                    break;
                case IODataType.RectangleF:
                    {
                        RectangleF rect = (RectangleF)value;
                        _writer.Write(rect.X);
                        _writer.Write(rect.Y);
                        _writer.Write(rect.Width);
                        _writer.Write(rect.Height);
                    }
                    break;
                case IODataType.Margins:
                    {
                        Margins margins = (Margins)value;
                        _writer.Write(margins.Left);
                        _writer.Write(margins.Top);
                        _writer.Write(margins.Right);
                        _writer.Write(margins.Bottom);
                    }
                    break;
                case IODataType.MarginsF:
                    {
                        MarginsF margins = (MarginsF)value;
                        _writer.Write(margins.Left);
                        _writer.Write(margins.Top);
                        _writer.Write(margins.Right);
                        _writer.Write(margins.Bottom);
                    }
                    break;
                case IODataType.ByteArray: WriteBytes((byte[])value); break;
                // The type of T is taken from the array, and the _writer.Write method group then
                // binds to the matching overload. For example, int[] picks Write(int), which
                // writes 4 bytes per element.
                case IODataType.IntArray: WriteArray((int[])value, _writer.Write); break;
                case IODataType.LongArray: WriteArray((long[])value, _writer.Write); break;
                case IODataType.FloatArray: WriteArray((float[])value, _writer.Write); break;
                case IODataType.DoubleArray: WriteArray((double[])value, _writer.Write); break;
                case IODataType.PointArray: WriteArray((Point[])value, WritePoint); break;
                // Each inner array gets its own count. For example, [[(1,2)],[]] is written as 2,
                // then 1, 1, 2, then 0.
                case IODataType.PointArrayArray: WriteArray((Point[][])value, a => WriteArray(a, WritePoint)); break;
                case IODataType.PointFArray: WriteArray((PointF[])value, WritePointF); break;
                case IODataType.PointFArrayArray: WriteArray((PointF[][])value, a => WriteArray(a, WritePointF)); break;
                case IODataType.Image: WriteBytes(ToBytes((Image)value)); break;
                case IODataType.Stream: WriteBytes(ToBytes((Stream)value)); break;
                default:
                    // Custom, Unknown and any unlisted type all throw here. The header of a custom
                    // value is written through WriteCustomStart instead.
                    throw new SerializeException(string.Format("書き込めないデータ型です。(DataType:{0})", dataType), column);
            }
        }
        #endregion

        #region Private 値の書込み
        /// <summary>
        /// 色を、種別（0:空 1:既知の色 2:ARGB）と値で書き込みます。
        /// </summary>
        private void WriteColor(Color color)
        {
            // Empty is checked first, and a dummy 0 follows it, so the reader can always read a
            // fixed Int32.
            if (color.IsEmpty)
            {
                _writer.Write((byte)0);
                _writer.Write(0);
            }
            else if (color.IsKnownColor)
            {
                // A known color is stored by its KnownColor number rather than its ARGB value, so
                // named and system colors come back as the same known color.
                _writer.Write((byte)1);
                _writer.Write((int)color.ToKnownColor());
            }
            else
            {
                _writer.Write((byte)2);
                // This path handles colors made with Color.FromArgb, whose IsKnownColor is false.
                _writer.Write(color.ToArgb());
            }
        }

        /// <summary>
        /// フォントを書き込みます。
        /// </summary>
        private void WriteFont(Font font)
        {
            // The family name, size, style, unit, char set and vertical flag are written in this
            // order, which ReadFont must follow.
            _writer.Write(font.FontFamily.Name);
            _writer.Write(font.Size);
            _writer.Write((int)font.Style);
            _writer.Write((int)font.Unit);
            _writer.Write(font.GdiCharSet);
            _writer.Write(font.GdiVerticalFont);
        }

        private void WritePoint(Point point)
        {
            _writer.Write(point.X);
            _writer.Write(point.Y);
        }

        private void WritePointF(PointF point)
        {
            _writer.Write(point.X);
            _writer.Write(point.Y);
        }

        /// <summary>
        /// バイト列を長さと共に書き込みます。
        /// </summary>
        private void WriteBytes(byte[] data)
        {
            // The length prefix lets the reader take exactly this many bytes for an image, stream
            // or byte array.
            _writer.Write(data.Length);
            _writer.Write(data);
        }

        /// <summary>
        /// 配列を要素数と共に書き込みます。
        /// </summary>
        private void WriteArray<T>(T[] array, Action<T> write)
        {
            // The count goes first, because the reader allocates the array from it before reading
            // any elements.
            _writer.Write(array.Length);
            foreach (T item in array)
            {
                write(item);
            }
        }
        #endregion
    }
    #endregion
}
