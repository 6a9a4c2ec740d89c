/*
 * Registers data items under both a numeric ID and a name in two dictionaries that share the same
 * DataColumn object. Binary readers look items up by ID and name-based formats by name. A missing
 * key returns null rather than throwing.
 */
using System;
using System.Collections.Generic;

namespace JsDrawControl.IO
{
    #region データ項目リストクラス
    /// <summary>
    /// データ項目リストクラス
    /// </summary>
    public class DataColumnList
    {
        #region Private 変数
        /// <summary>
        /// 項目IDから引くデータ項目
        /// </summary>
        private Dictionary<int, DataColumn> _idList = new Dictionary<int, DataColumn>();

        /// <summary>
        /// 項目名から引くデータ項目（XML形式用）
        /// </summary>
        private Dictionary<string, DataColumn> _nameList = new Dictionary<string, DataColumn>();
        #endregion

        #region Public 項目の登録
        /// <summary>
        /// データ項目を登録します。
        /// </summary>
        /// <param name="columnID">項目ID</param>
        /// <param name="columnName">項目名</param>
        /// <param name="dataType">データタイプ</param>
        public void AddColumn(int columnID, string columnName, IODataType dataType)
        {
            // 項目IDと項目名はどちらも一意でなければならない
            DataColumn column = new DataColumn(columnID, columnName, dataType);
            // The ID entry is added first, so a duplicate ID makes Dictionary.Add throw
            // ArgumentException before the name is stored.
            _idList.Add(columnID, column);
            _nameList.Add(columnName, column);
        }
        #endregion

        #region Public 項目の取得
        /// <summary>
        /// 項目IDからデータ項目を取得します。
        /// </summary>
        /// <param name="columnID">項目ID</param>
        /// <returns>データ項目、未登録の場合は null</returns>
        public DataColumn GetColumn(int columnID)
        {
            DataColumn column;
            // TryGetValue turns a missing ID into null. Callers such as FindColumn decide whether
            // that is an error.
            return _idList.TryGetValue(columnID, out column) ? column : null;
        }

        /// <summary>
        /// 項目名からデータ項目を取得します。
        /// </summary>
        /// <param name="columnName">項目名</param>
        /// <returns>データ項目、未登録の場合は null</returns>
        public DataColumn GetColumn(string columnName)
        {
            DataColumn column;
            return _nameList.TryGetValue(columnName, out column) ? column : null;
        }
        #endregion
    }
    #endregion
}
