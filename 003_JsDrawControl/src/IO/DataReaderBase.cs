/*
 * Provides the shared reading logic for every data format. Subclasses supply only ReadBlock,
 * ResetPosition and Close. Read pulls one item and tracks whether a document has started and how
 * deep the nesting of custom values is. It also catches every exception and records it in HasError
 * and ErrorMessage instead of letting it escape. A custom value is rebuilt through reflection: its
 * constructor is given this reader and calls Read again until the end item. So CurrentColumn,
 * CurrentValue and the depth counter are shared state across the nested calls.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;

namespace JsDrawControl.IO
{
    #region データリーダ基底クラス
    /// <summary>
    /// 各形式のデータリーダに共通する読込み処理を提供します。
    /// </summary>
    /// <remarks>
    /// カスタム値は型名から型を求め、その (IDataReader) コンストラクタにこのリーダを渡して復元します。
    /// コンストラクタは自身の項目を終了項目（項目ID 0）まで読み込みます。
    /// </remarks>
    public abstract class DataReaderBase : IDataReader
    {
        #region Private 変数
        private DataColumnList _columnList;
        private bool _hasError = false;
        private string _errorMessage = null;
        /// <summary>
        /// Above zero while a custom value's constructor or ReadItemCollection is consuming nested
        /// items.
        /// </summary>
        private int _depth = 0;
        private DataColumn _currentColumn = null;
        /// <summary>
        /// Null after an end item, at the end of the data, and after Reset or Dispose.
        /// </summary>
        private DataBox _currentValue = null;
        /// <summary>
        /// ドキュメントバージョンを読み込んだかどうか（ドキュメントは終了項目で終わらなければならない）
        /// </summary>
        private bool _isDocument = false;
        /// <summary>
        /// 読込みを終了したかどうか
        /// </summary>
        private bool _isEnd = false;
        #endregion

        #region Public プロパティ
        /// <summary>
        /// エラー発生有無を取得又は設定します。
        /// </summary>
        public bool HasError
        {
            get { return _hasError; }
            // Because the setter is public, a caller can set true to stop reading: every later
            // Read then returns false until Reset.
            set { _hasError = value; }
        }

        /// <summary>
        /// エラーメッセージを返します。
        /// </summary>
        public string ErrorMessage
        {
            // Holds the message of the first error only, since later errors do not overwrite it.
            get { return _errorMessage; }
        }

        /// <summary>
        /// 読込み中のカスタム値の入れ子の深さを取得します。
        /// </summary>
        public int Depth
        {
            get { return _depth; }
        }

        /// <summary>
        /// 現在の列定義を取得します。
        /// </summary>
        public DataColumn CurrentColumn
        {
            get { return _currentColumn; }
        }

        /// <summary>
        /// 現在の値を取得します。
        /// </summary>
        public DataBox CurrentValue
        {
            get { return _currentValue; }
        }
        #endregion

        #region Protected コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columns">データ列定義リスト</param>
        protected DataReaderBase(DataColumnList columns)
        {
            _columnList = columns;
        }
        #endregion

        #region Protected 形式別の読込み
        /// <summary>
        /// 次の項目を１つ読み込みます。
        /// </summary>
        /// <param name="column">項目（終了項目の場合は項目ID 0）</param>
        /// <param name="dataType">データ型</param>
        /// <param name="value">値（カスタム値の場合は型名）</param>
        /// <returns>データの終端に達した場合は false</returns>
        protected abstract bool ReadBlock(out DataColumn column, out IODataType dataType, out object value);

        /// <summary>
        /// 読込み位置を最初の項目へ戻します。
        /// </summary>
        protected abstract void ResetPosition();

        /// <summary>
        /// 開いているストリームを閉じます。
        /// </summary>
        protected abstract void Close();
        #endregion

        #region Public 読込み
        /// <summary>
        /// 読み込みを初期化します。
        /// </summary>
        /// <returns>列挙子</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new DataReadEnumerator(this);
        }

        /// <summary>
        /// 次の列をストリームから読込み現在の列として取得します。
        /// </summary>
        /// <returns>列を読み込んだ場合は true、終端に達したかエラーが発生した場合は false</returns>
        public bool Read()
        {
            // Once an error or the end has been reached, Read never touches the stream again.
            if (_hasError || _isEnd) return false;

            try
            {
                DataColumn column;
                IODataType dataType;
                object value;
                if (!ReadBlock(out column, out dataType, out value))
                {
                    // 入れ子の途中、又は終了項目の無いドキュメントは途中で切れている
                    if (0 < _depth || _isDocument)
                    {
                        // Running out of data is an error only inside a nested value or after a
                        // version item at top level. Plain top-level data may simply end.
                        throw new SerializeException("データが途中で終了しています。");
                    }
                    // This is a clean end: it is recorded so that later calls return false at
                    // once.
                    _isEnd = true;
                    _currentColumn = null;
                    _currentValue = null;
                    return false;
                }

                _currentColumn = column;
                _currentValue = null;
                // Nested readers get true together with the end column and a null value, and they
                // use that to stop. At depth 0 after a version item, the end item closes the
                // document. Without a version item it is returned as an ordinary item.
                if (column.ColumnID == (int)SerializeDataColumn.DataEnd)
                {
                    // ドキュメントの終了
                    if (_depth == 0 && _isDocument)
                    {
                        _isEnd = true;
                        return false;
                    }
                    return true;
                }
                // Only a top-level version item marks a document. A version item inside a custom
                // value does not.
                if (_depth == 0 && column.ColumnID == (int)SerializeDataColumn.Version)
                {
                    _isDocument = true;
                }

                if (dataType == IODataType.Custom)
                {
                    // The constructor calls Read recursively. Those calls store any error in the
                    // flag instead of throwing, so the flag is checked after the call.
                    value = CreateCustomValue(column, (string)value);
                    // 入れ子の読込みでエラーが発生した
                    if (_hasError) return false;
                    // The nested reads overwrote the current column, so it is set back to the item
                    // that held the custom value.
                    _currentColumn = column;
                }
                // For a custom value, the DataBox holds the constructed object with type Custom,
                // so GetCustomValue returns it.
                _currentValue = new DataBox(dataType, value);
                return true;
            }
            catch (Exception ex)
            {
                // Activator.CreateInstance wraps exceptions thrown by the constructor. Unwrapping
                // reports the constructor's own message instead.
                while (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                // A nested failure has already set the flag. Keeping its more specific message
                // stops outer Read calls from replacing it.
                if (!_hasError)
                {
                    _hasError = true;
                    _errorMessage = ex.Message;
                }
                // No exception escapes. Callers must check HasError to tell an error from the end
                // of the data.
                return false;
            }
        }

        /// <summary>
        /// 読込みを最初の列へ戻します。
        /// </summary>
        public void Reset()
        {
            // If ResetPosition throws, for example on a stream that cannot seek, the flags below
            // keep their old values.
            ResetPosition();
            _hasError = false;
            _errorMessage = null;
            _depth = 0;
            _isDocument = false;
            _isEnd = false;
            _currentColumn = null;
            _currentValue = null;
        }

        /// <summary>
        /// 開いているストリームを閉じます。
        /// </summary>
        public void Dispose()
        {
            Close();
            // Marking the end makes any later Read return false without touching the closed
            // stream.
            _isEnd = true;
            _currentColumn = null;
            _currentValue = null;
        }
        #endregion

        #region Protected 共通処理
        /// <summary>
        /// 項目IDから項目を取得します。
        /// </summary>
        /// <param name="columnID">項目ID</param>
        /// <returns>項目</returns>
        /// <exception cref="SerializeException">項目IDが登録されていません。</exception>
        protected DataColumn FindColumn(int columnID)
        {
            DataColumn column = _columnList.GetColumn(columnID);
            if (column == null)
            {
                // The version and end items are built into the writer, so they are recognised even
                // when the column list does not register them.
                if (columnID == DataWriterBase.VersionColumn.ColumnID) return DataWriterBase.VersionColumn;
                if (columnID == DataWriterBase.EndColumn.ColumnID) return DataWriterBase.EndColumn;
                throw new SerializeException(string.Format("不明な項目IDです。(ColumnID:{0})", columnID));
            }
            return column;
        }

        /// <summary>
        /// 項目名から項目を取得します。
        /// </summary>
        /// <param name="columnName">項目名</param>
        /// <returns>項目</returns>
        /// <exception cref="SerializeException">項目名が登録されていません。</exception>
        protected DataColumn FindColumn(string columnName)
        {
            DataColumn column = _columnList.GetColumn(columnName);
            if (column == null)
            {
                // Only the version item has a fallback for name lookup.
                if (columnName == DataWriterBase.VersionColumn.ColumnName) return DataWriterBase.VersionColumn;
                throw new SerializeException(string.Format("不明な項目名です。(ColumnName:{0})", columnName));
            }
            return column;
        }

        /// <summary>
        /// PNG 等のバイト列からイメージを作成します。
        /// </summary>
        /// <param name="data">バイト列</param>
        /// <returns>イメージ</returns>
        protected static Image ToImage(byte[] data)
        {
            // イメージはストリームを開いたまま使用するため、ストリームは閉じない
            return Image.FromStream(new MemoryStream(data));
        }
        #endregion

        #region Private カスタム値の復元
        /// <summary>
        /// 型名からカスタム値を復元します。
        /// </summary>
        private object CreateCustomValue(DataColumn column, string typeName)
        {
            // Passing false makes Type.GetType return null rather than throw, so the error message
            // can name the missing type and column.
            Type type = Type.GetType(typeName, false);
            if (type == null)
            {
                throw new SerializeException(string.Format("型が見つかりません。(Type:{0})", typeName), column);
            }

            // The depth goes up before construction, so nested Read calls treat an end item as the
            // end of this value and a missing end as truncation. The finally block restores it
            // even on failure.
            _depth++;
            try
            {
                // Item collections are created with their parameterless constructor and filled
                // here, because they do not read themselves.
                if (typeof(Item.DrawItemCollection).IsAssignableFrom(type))
                {
                    return ReadItemCollection(type);
                }
                // Every other custom type needs a public constructor with one parameter that
                // accepts this reader. Without one, MissingMethodException is thrown, and Read
                // records it as the error.
                return Activator.CreateInstance(type, new object[] { this });
            }
            finally
            {
                _depth--;
            }
        }

        /// <summary>
        /// 終了項目までのアイテムをアイテムコレクションに読み込みます。
        /// </summary>
        private Item.DrawItemCollection ReadItemCollection(Type type)
        {
            Item.DrawItemCollection items = (Item.DrawItemCollection)Activator.CreateInstance(type);
            // The loop stops at the end item or when Read returns false. In that case a partial
            // collection is returned and the caller's Read sees the error flag.
            while (Read())
            {
                if (_currentColumn.ColumnID == (int)SerializeDataColumn.DataEnd) break;

                // GetCustomValue throws UnMatchedDataTypeException for a non-custom value, and the
                // calling Read records that as the error. Custom values that are not IDrawItem
                // give null and are skipped.
                Item.IDrawItem item = (_currentValue == null) ? null : _currentValue.GetCustomValue() as Item.IDrawItem;
                if (item != null) items.Add(item);
            }
            return items;
        }
        #endregion
    }
    #endregion
}
