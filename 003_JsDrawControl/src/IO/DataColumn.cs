/*
 * Describes one serialization column as an ID, a name and an IODataType, the unit that
 * SerializerFactory registers 16711682-style entries as. The only constructor sets all three
 * fields, so the field initializers (-1, null, String) are always overwritten before any caller
 * can read them. The properties are virtual, but Clone reads the private fields directly. A
 * subclass that overrides the properties therefore still clones the base field values, and the
 * copy is a plain DataColumn.
 */
using System;


namespace JsDrawControl.IO
{
    #region データ項目クラス
    /// <summary>
    /// データ項目クラス
    /// </summary>
    public class DataColumn : ICloneable
    {
        #region Private プロパティ用変数
        private Int32 _columnID = -1;
        private String _columnName = null;
        private IODataType _dataType = IODataType.String;
        #endregion

        #region Public プロパティ

        #region 項目ID
        /// <summary>
        /// 項目ID
        /// </summary>
        public virtual Int32 ColumnID
        {
            get { return _columnID; }
            set { _columnID = value; }
        }
        #endregion
        
        #region 項目名
        /// <summary>
        /// 項目名
        /// </summary>
        public virtual String ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        #endregion
        
        #region データタイプ
        /// <summary>
        /// データタイプ
        /// </summary>
        public virtual IODataType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        #endregion

        #endregion

        #region Public データ項目クローン作成
        /// <summary>
        /// データ項目クローン作成
        /// </summary>
        /// <returns>データ項目</returns>
        public virtual Object Clone()
        {
            // The copy is built through the constructor from the three fields, not with
            // MemberwiseClone. The result is a DataColumn even when called on a subclass. Callers
            // need a cast because ICloneable returns Object.
            return new DataColumn(_columnID, _columnName, _dataType);
        }
        #endregion




        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columnID">項目ID</param>
        /// <param name="columnName">項目名</param>
        /// <param name="dataType">データタイプ</param>
        public DataColumn(Int32 columnID, String columnName, IODataType dataType)
        {
            // No argument is checked: a null name, a negative ID or any IODataType value is stored
            // as given.
            _columnID = columnID;
            _columnName = columnName;
            _dataType = dataType;
        }
        #endregion

    }
    #endregion


}
