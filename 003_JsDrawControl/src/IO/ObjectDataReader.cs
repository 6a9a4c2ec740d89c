/*
 * Reads back the flat list of entries that ObjectDataWriter stores in a SerializationInfo, one
 * entry per record. The constructor drains the enumerator and sorts the entries by the sequence
 * number at the front of each name. ReadBlock then walks the list with a cursor and parses the
 * column ID and data type out of each entry name. Margins, images and streams, which the writer
 * stored as arrays or bytes, are rebuilt into their own types here. ResetPosition rewinds the
 * cursor for another pass, and Close empties the list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JsDrawControl.IO
{
    #region オブジェクト形式データリーダクラス
    /// <summary>
    /// ObjectDataWriter で SerializationInfo に書き込んだデータを読み込むクラスです。
    /// </summary>
    public class ObjectDataReader : DataReaderBase
    {
        #region Private 変数
        /// <summary>
        /// 連番順に並べたエントリ
        /// </summary>
        private List<SerializationEntry> _entries = new List<SerializationEntry>();

        /// <summary>
        /// 次に読み込むエントリの位置
        /// </summary>
        private int _position = 0;
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        /// <param name="enumerator">読込み元のエントリの列挙子</param>
        public ObjectDataReader(DataColumnList columns, SerializationInfoEnumerator enumerator)
            : base(columns)
        {
            // 逆直列化で値型のエントリが後ろへ回ることがあるため、エントリ名の連番で並べ直す
            while (enumerator.MoveNext())
            {
                _entries.Add(enumerator.Current);
            }
            // Sorting by the parsed integer rather than the string keeps entry 10 after entry 9.
            _entries.Sort((a, b) => GetNumber(a.Name).CompareTo(GetNumber(b.Name)));
        }
        #endregion

        #region Protected 形式別の読込み
        /// <summary>
        /// 次のエントリを１つ読み込みます。
        /// </summary>
        protected override bool ReadBlock(out DataColumn column, out IODataType dataType, out object value)
        {
            column = null;
            dataType = IODataType.Unknown;
            value = null;
            if (_entries.Count <= _position) return false;

            // エントリ名は「連番:項目ID:データ型」
            SerializationEntry entry = _entries[_position++];
            // For a name such as "12:5:3", names[1] gives column ID 5 and names[2] gives the
            // numeric IODataType 3.
            string[] names = entry.Name.Split(':');
            column = FindColumn(int.Parse(names[1]));
            dataType = (IODataType)byte.Parse(names[2]);
            value = entry.Value;
            switch (dataType)
            {
                // Margins arrive as a four-element array, and its elements are passed to the
                // constructor in index order.
                case IODataType.Margins:
                    {
                        int[] m = (int[])value;
                        value = new Margins(m[0], m[1], m[2], m[3]);
                    }
                    break;
                case IODataType.MarginsF:
                    {
                        float[] m = (float[])value;
                        value = new MarginsF(m[0], m[1], m[2], m[3]);
                    }
                    break;
                case IODataType.Image:
                    value = ToImage((byte[])value);
                    break;
                case IODataType.Stream:
                    value = new MemoryStream((byte[])value);
                    break;
            }
            return true;
        }

        /// <summary>
        /// 読込み位置を最初のエントリへ戻します。
        /// </summary>
        protected override void ResetPosition()
        {
            _position = 0;
        }

        /// <summary>
        /// エントリを解放します。
        /// </summary>
        protected override void Close()
        {
            // Once the list is cleared, ResetPosition cannot bring the entries back, and ReadBlock
            // returns false from then on.
            _entries.Clear();
        }
        #endregion

        #region Private 処理
        /// <summary>
        /// エントリ名から連番を取得します。
        /// </summary>
        private static int GetNumber(string name)
        {
            int number;
            // Only the text before the first colon has to be an integer. Any other entry name
            // throws SerializeException while the constructor sorts.
            if (!int.TryParse(name.Split(':')[0], out number))
            {
                throw new SerializeException(string.Format("不明なエントリです。(Name:{0})", name));
            }
            return number;
        }
        #endregion
    }
    #endregion
}
