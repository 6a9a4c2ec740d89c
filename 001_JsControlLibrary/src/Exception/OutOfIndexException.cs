using System;

namespace JsControlLibrary.Exception
{
	/// <summary>
	/// 指定されたインデックスが範囲外に存在した場合に発生する例外クラスです。
	/// </summary>
	public class OutOfIndexException : System.Exception
	{
		/// <summary>
		/// OutOfIndex例外を生成します。
		/// </summary>
		/// <param name="message">例外のメッセージ</param>
		public OutOfIndexException(string message)
			: base(message)
		{
		}
	}
}
