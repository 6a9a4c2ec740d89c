using System;

namespace JsDrawControl.IO
{
    /// <summary>
    /// コレクションの範囲外のインデックスが指定された場合に発生する例外クラスです。
    /// </summary>
    public class CollectionOutOfIndexException : Exception
    {
        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外のメッセージ</param>
        public CollectionOutOfIndexException(string message)
            : base(message)
        {
        }
    }
}
