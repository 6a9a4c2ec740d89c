using System;

using JsDrawControl.IO;

namespace JsDrawControl
{
    #region デシリアライズ発生イベント引数クラス
    /// <summary>
    /// デシリアライズ発生イベント引数クラス
    /// </summary>
    public class DeSerializeEventArgs : EventArgs
	{
        #region Public 項目
        /// <summary>
        /// 項目
        /// </summary>
        public DataColumn Column { get; set; }
        #endregion

        #region Public 値
        /// <summary>
        /// 値
        /// </summary>
        public DataBox Value { get; set; }
        #endregion
		

        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="col">項目</param>
        /// <param name="db">値</param>
        public DeSerializeEventArgs(DataColumn col, DataBox db)
		{
            // Holds a reference to the column and value as passed; nothing is copied.
            this.Column = col;
            this.Value = db;
        }
        #endregion
    }
    #endregion
}
