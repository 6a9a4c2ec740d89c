using System;
using System.IO;
using System.Drawing;

namespace JsDrawControl.IO
{
    /// <summary>
    /// データ書込み専用のインターフェース定義
    /// </summary>
    public interface IDataWriter
    {
        /// <summary>
        /// データ列定義リストを取得又は設定します。
        /// </summary>
        DataColumnList ColumnList { get; set; }

        /// <summary>
        /// ストリーム書込みを開始します。
        /// </summary>
        /// <param name="docVersion"></param>
        void StartDocument(string docVersion);

        /// <summary>
        /// ストリーム書込みを終了します。
        /// </summary>
        void EndDocument();

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, bool value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, byte value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, short value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, int value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, long value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, float value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, double value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, ushort value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, uint value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, ulong value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, string value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, System.DateTime value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Color value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Font value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Point value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, PointF value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Size value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, SizeF value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Rectangle value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, RectangleF value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Margins value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, MarginsF value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, byte[] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, int[] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, long[] value);


        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, float[] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, double[] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Point[] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Point[][] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, PointF[] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, PointF[][] value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Image value);
        
        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Stream value);
        
        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, ISerializable value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Item.IDrawItem value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Panel.IDrawPanel value);

        /// <summary>
        /// データ列定義を伴う引数に対するストリーム書込みを行います。
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="value"></param>
        void Write(int columnID, Item.DrawItemCollection value);
    }
}
