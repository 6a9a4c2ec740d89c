/*
 * Writes records into a SerializationInfo for use from GetObjectData, as uniquely named entries.
 * Each record is one AddValue call whose name encodes a running counter, the column ID and the
 * data type as a byte. ObjectDataReader can therefore restore both order and types from the names
 * alone. Values are converted first where needed: margins become four-element arrays, images
 * become PNG bytes, and streams become their remaining bytes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;

namespace JsDrawControl.IO
{
    #region オブジェクト形式データライタクラス
    /// <summary>
    /// SerializationInfo へデータを書き込むクラスです。（ISerializable.GetObjectData 用）
    /// </summary>
    /// <remarks>
    /// １項目を１エントリとし、エントリ名は「連番:項目ID:データ型」です。カスタム値は型名のエントリ、
    /// 自身の項目のエントリ、終了エントリ（項目ID 0）を順に追加します。
    /// 直列化できない余白は数値配列、イメージとストリームはバイト列として格納します。
    /// </remarks>
    public class ObjectDataWriter : DataWriterBase
    {
        #region Private 変数
        /// <summary>
        /// 書込み先
        /// </summary>
        private SerializationInfo _info;

        /// <summary>
        /// エントリの連番（エントリ名を一意にする）
        /// </summary>
        private int _count = 0;
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        /// <param name="info">書込み先</param>
        public ObjectDataWriter(DataColumnList columns, SerializationInfo info)
            : base(columns)
        {
            _info = info;
        }
        #endregion

        #region Protected 形式別の書込み
        /// <summary>
        /// 値を１つ書き込みます。
        /// </summary>
        protected override void WriteValue(DataColumn column, IODataType dataType, object value)
        {
            // Types not listed in this switch are stored as the value objects themselves.
            switch (dataType)
            {
                case IODataType.Margins:
                    {
                        Margins margins = (Margins)value;
                        // The order is Left, Top, Right, Bottom, and the reader passes the
                        // elements to the Margins constructor in that index order.
                        value = new int[] { margins.Left, margins.Top, margins.Right, margins.Bottom };
                    }
                    break;
                case IODataType.MarginsF:
                    {
                        MarginsF margins = (MarginsF)value;
                        value = new float[] { margins.Left, margins.Top, margins.Right, margins.Bottom };
                    }
                    break;
                case IODataType.Image:
                    value = ToBytes((Image)value);
                    break;
                case IODataType.Stream:
                    value = ToBytes((Stream)value);
                    break;
            }
            AddEntry(column.ColumnID, dataType, value);
        }

        /// <summary>
        /// カスタム値の書込みを開始します。
        /// </summary>
        protected override void WriteCustomStart(DataColumn column, string typeName)
        {
            AddEntry(column.ColumnID, IODataType.Custom, typeName);
        }

        /// <summary>
        /// 終了項目を書き込みます。
        /// </summary>
        protected override void WriteEnd()
        {
            // The end record carries a null value. Its column ID is DataEnd whichever column was
            // opened.
            AddEntry((int)SerializeDataColumn.DataEnd, IODataType.Unknown, null);
        }
        #endregion

        #region Private 処理
        /// <summary>
        /// エントリを追加します。
        /// </summary>
        private void AddEntry(int columnID, IODataType dataType, object value)
        {
            // The counter keeps every name unique, which SerializationInfo requires because it
            // rejects duplicate names. It also gives the reader its sort key: the third entry, for
            // example, starts with "2:".
            _info.AddValue(string.Format("{0}:{1}:{2}", _count++, columnID, (byte)dataType), value);
        }
        #endregion
    }
    #endregion
}
