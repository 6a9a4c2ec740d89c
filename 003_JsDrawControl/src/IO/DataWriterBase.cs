/*
 * Turns typed values into a sequence of column, type and value records, and leaves the physical
 * format to subclasses through three hooks: WriteValue, WriteCustomStart and WriteEnd. The typed
 * Write overloads pass through WriteObject, which drops null values and resolves the column ID
 * against ColumnList. An unregistered ID throws SerializeException. An object that serializes
 * itself is framed as a start record carrying its runtime type name, then the records its own
 * SerializeData writes back into this writer, then an end record. DrawItemCollection is framed the
 * same way, with one DrawItem record per element. A document is the version record from
 * StartDocument, the caller's records, then the end record from EndDocument, so those two calls
 * must bracket every other write.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace JsDrawControl.IO
{
    #region データライタ基底クラス
    /// <summary>
    /// 各形式のデータライタに共通する書込み処理を提供します。
    /// </summary>
    /// <remarks>
    /// 値は「項目・データ型・値」の単位で書き込みます。カスタム値（自身を直列化するオブジェクト）は
    /// 実行時の型名、そのオブジェクトの SerializeData による項目、終了項目（項目ID 0）の順に書き込みます。
    /// null の値は書き込みません（読込み側は null の値を読み飛ばすため）。
    /// </remarks>
    public abstract class DataWriterBase : IDataWriter
    {
        #region Internal 共通項目
        /// <summary>
        /// ドキュメントバージョンの項目（共通項目リストには登録されない）
        /// </summary>
        internal static readonly DataColumn VersionColumn = new DataColumn((int)SerializeDataColumn.Version, SerializeDataColumn.Version.ToString(), IODataType.String);

        /// <summary>
        /// データ終了の項目
        /// </summary>
        internal static readonly DataColumn EndColumn = new DataColumn((int)SerializeDataColumn.DataEnd, SerializeDataColumn.DataEnd.ToString(), IODataType.Unknown);
        #endregion

        #region Private プロパティ用変数
        /// <summary>
        /// データ列定義リスト
        /// </summary>
        private DataColumnList _columnList;
        #endregion

        #region Public プロパティ
        /// <summary>
        /// データ列定義リストを取得又は設定します。
        /// </summary>
        public DataColumnList ColumnList
        {
            get { return _columnList; }
            // Replacing the list changes which column IDs GetColumn accepts for every later write,
            // including the writes made by nested SerializeData calls.
            set { _columnList = value; }
        }
        #endregion

        #region Protected コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        protected DataWriterBase(DataColumnList columns)
        {
            _columnList = columns;
        }
        #endregion

        #region Protected 形式別の書込み
        /// <summary>
        /// null でない値を１つ書き込みます。
        /// </summary>
        /// <param name="column">項目</param>
        /// <param name="dataType">データ型</param>
        /// <param name="value">値</param>
        protected abstract void WriteValue(DataColumn column, IODataType dataType, object value);

        /// <summary>
        /// カスタム値の書込みを開始します。
        /// </summary>
        /// <param name="column">項目</param>
        /// <param name="typeName">実行時の型名</param>
        protected abstract void WriteCustomStart(DataColumn column, string typeName);

        /// <summary>
        /// カスタム値、又はドキュメントの書込みを終了します。
        /// </summary>
        protected abstract void WriteEnd();
        #endregion

        #region Public ドキュメント
        /// <summary>
        /// ストリーム書込みを開始します。
        /// </summary>
        /// <param name="docVersion">ドキュメントバージョン</param>
        public virtual void StartDocument(string docVersion)
        {
            // The version record bypasses GetColumn, so it is written whether or not VersionColumn
            // is in the column list. A null version is handed straight to WriteValue instead of
            // being skipped as the public overloads would skip it.
            WriteValue(VersionColumn, IODataType.String, docVersion);
        }

        /// <summary>
        /// ストリーム書込みを終了します。
        /// </summary>
        public virtual void EndDocument()
        {
            // Closes the document with the same end record that closes a custom value, so it must
            // come after every custom value has been closed.
            WriteEnd();
        }
        #endregion

        #region Public 書込み
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, bool value) { WriteObject(columnID, IODataType.Bool, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, byte value) { WriteObject(columnID, IODataType.Byte, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, short value) { WriteObject(columnID, IODataType.Short, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, int value) { WriteObject(columnID, IODataType.Int, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, long value) { WriteObject(columnID, IODataType.Long, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, float value) { WriteObject(columnID, IODataType.Float, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, double value) { WriteObject(columnID, IODataType.Double, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, ushort value) { WriteObject(columnID, IODataType.UShort, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, uint value) { WriteObject(columnID, IODataType.UInt, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, ulong value) { WriteObject(columnID, IODataType.ULong, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, string value) { WriteObject(columnID, IODataType.String, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, DateTime value) { WriteObject(columnID, IODataType.DateTime, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Color value) { WriteObject(columnID, IODataType.Color, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Font value) { WriteObject(columnID, IODataType.Font, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Point value) { WriteObject(columnID, IODataType.Point, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, PointF value) { WriteObject(columnID, IODataType.PointF, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Size value) { WriteObject(columnID, IODataType.Size, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, SizeF value) { WriteObject(columnID, IODataType.SizeF, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Rectangle value) { WriteObject(columnID, IODataType.Rectangle, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, RectangleF value) { WriteObject(columnID, IODataType.RectangleF, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Margins value) { WriteObject(columnID, IODataType.Margins, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, MarginsF value) { WriteObject(columnID, IODataType.MarginsF, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, byte[] value) { WriteObject(columnID, IODataType.ByteArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, int[] value) { WriteObject(columnID, IODataType.IntArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, long[] value) { WriteObject(columnID, IODataType.LongArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, float[] value) { WriteObject(columnID, IODataType.FloatArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, double[] value) { WriteObject(columnID, IODataType.DoubleArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Point[] value) { WriteObject(columnID, IODataType.PointArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Point[][] value) { WriteObject(columnID, IODataType.PointArrayArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, PointF[] value) { WriteObject(columnID, IODataType.PointFArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, PointF[][] value) { WriteObject(columnID, IODataType.PointFArrayArray, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Image value) { WriteObject(columnID, IODataType.Image, value); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Stream value) { WriteObject(columnID, IODataType.Stream, value); }

        /// <summary>
        /// カスタム値を、実行時の型名、自身の直列化データ、終了項目の順に書き込みます。
        /// </summary>
        /// <param name="columnID">項目ID</param>
        /// <param name="value">値</param>
        public void Write(int columnID, ISerializable value)
        {
            // A null object writes nothing, not even the start and end records, so the reader sees
            // the column as absent.
            if (value == null) return;

            // The column is resolved before anything is written, so an unregistered ID throws
            // before any start record is emitted. The name comes from the runtime type, not the
            // declared one, so a derived class is recorded as itself.
            WriteCustomStart(GetColumn(columnID), GetTypeName(value.GetType()));
            // The object writes its own fields back through this same writer, so nested custom
            // values recurse here and each of their column IDs must be registered in ColumnList.
            value.SerializeData(this);
            // Pairs with the start record above, and a reader relies on that pairing to return to
            // the enclosing level.
            WriteEnd();
        }

        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Item.IDrawItem value) { Write(columnID, value as ISerializable); }
        /// <summary>データ列定義を伴う引数に対するストリーム書込みを行います。</summary>
        public void Write(int columnID, Panel.IDrawPanel value) { Write(columnID, value as ISerializable); }

        /// <summary>
        /// アイテムコレクションを、型名、各アイテム（DrawItem 項目）、終了項目の順に書き込みます。
        /// </summary>
        /// <param name="columnID">項目ID</param>
        /// <param name="value">値</param>
        public void Write(int columnID, Item.DrawItemCollection value)
        {
            // A null collection writes no start or end record at all.
            if (value == null) return;

            // The collection itself is recorded as a custom value under its runtime type name,
            // ahead of its items.
            WriteCustomStart(GetColumn(columnID), GetTypeName(value.GetType()));
            foreach (Item.IDrawItem item in value)
            {
                // Each item goes under the fixed DrawItem column rather than columnID. It passes
                // through the IDrawItem overload to the ISerializable one, so a null item is
                // skipped, and so is an item that is not ISerializable because the cast yields
                // null. Three items therefore produce a start record, three framed items and one
                // end record.
                Write((int)SerializeDataColumn.DrawItem, item);
            }
            WriteEnd();
        }
        #endregion

        #region Protected 共通処理
        /// <summary>
        /// イメージを PNG 形式のバイト列に変換します。
        /// </summary>
        /// <param name="image">イメージ</param>
        /// <returns>バイト列</returns>
        protected static byte[] ToBytes(Image image)
        {
            // The image is encoded as PNG whatever its original format, so the bytes handed to the
            // format are always PNG.
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// ストリームの現在位置から最後までをバイト列に変換します。
        /// </summary>
        /// <param name="stream">ストリーム</param>
        /// <returns>バイト列</returns>
        protected static byte[] ToBytes(Stream stream)
        {
            // Only the bytes from the stream's current position onward are copied, and the stream
            // is left read to its end. A caller that wants the whole content must rewind the
            // stream first.
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
        #endregion

        #region Private 処理
        /// <summary>
        /// 項目を確認して値を書き込みます。
        /// </summary>
        private void WriteObject(int columnID, IODataType dataType, object value)
        {
            // Value-type arguments arrive boxed and are never null, so this only drops null
            // strings, arrays, fonts, images and streams.
            if (value == null) return;

            // The column is resolved only for non-null values, so an unregistered ID paired with a
            // null value goes unnoticed.
            WriteValue(GetColumn(columnID), dataType, value);
        }

        /// <summary>
        /// 項目IDから登録済みの項目を取得します。
        /// </summary>
        /// <exception cref="SerializeException">項目IDが登録されていません。</exception>
        private DataColumn GetColumn(int columnID)
        {
            DataColumn column = _columnList.GetColumn(columnID);
            if (column == null)
            {
                // The message embeds the offending ID, for example ColumnID:42 when 42 is not in
                // the list.
                throw new SerializeException(string.Format("登録されていない項目IDです。(ColumnID:{0})", columnID));
            }
            return column;
        }

        /// <summary>
        /// 読込み時に型を復元できる型名（型の完全名とアセンブリ名）を取得します。
        /// </summary>
        private static string GetTypeName(Type type)
        {
            // Produces a partially qualified name without version or public key token, in the form
            // "Namespace.Type, AssemblyName".
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }
        #endregion
    }
    #endregion
}
