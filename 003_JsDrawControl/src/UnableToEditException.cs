using System;

namespace JsDrawControl
{
    /// <summary>
    /// 編集を実行できない際に通知する受ける例外
    /// </summary>
    public class UnableToEditException : Exception
    {
        #region プロパティ

        #endregion

        #region コンストラクタ
        /// <summary>
        /// 編集を実行できない際に通知する受ける例外
        /// </summary>
        /// <param name="message">メッセージ</param>
        public UnableToEditException(string message)
            : base(message)
        {
        }
        #endregion

    }
}
