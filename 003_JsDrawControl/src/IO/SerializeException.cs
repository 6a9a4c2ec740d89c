using System;

namespace JsDrawControl.IO
{
    /// <summary>
    /// シリアライズ時の例外を定義するクラスです。
    /// </summary>
    public class SerializeException : Exception
    {
        /// <summary>
        /// 例外に関連した列情報を取得します。
        /// </summary>
        public DataColumn DataColumn { get; protected set; }

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外を説明するメッセージ</param>
        public SerializeException(string message)
            : base(message)
        {
            // Without a column, DataColumn stays null, so handlers must check for it.
            DataColumn = null;
        }

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外を説明するメッセージ</param>
        /// <param name="ex">現在の例外の説明に使用されている inner 例外</param>
        public SerializeException(string message, Exception ex)
            : base(message, ex)
        {
            DataColumn = null;
        }

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外を説明するメッセージ</param>
        /// <param name="dataColumn">列情報</param>
        public SerializeException(string message,DataColumn dataColumn)
            : base(message)
        {
            // Stores a clone, so later changes by the reader to the column do not alter the column
            // recorded with the error.
            DataColumn = (null != dataColumn) ? (DataColumn)dataColumn.Clone() : null;
        }

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外を説明するメッセージ</param>
        /// <param name="ex">現在の例外の説明に使用されている inner 例外</param>
        /// <param name="dataColumn">列情報</param>
        public SerializeException(string message, Exception ex, DataColumn dataColumn )
            : base(message, ex)
        {
            DataColumn = (null != dataColumn) ? (DataColumn)dataColumn.Clone() : null;
        }
    }
}
