using System;

namespace JsControlLibrary.EventArgs
{
	/// <summary>
	///  パネルを閉じたときの処理を提供します。
	/// </summary>
	public class ClosePanelEventArgs : System.EventArgs
	{
		/// <summary>
		/// 閉じようとしたパネルを取得、設定します。
		/// </summary>
		public JscPanel Panel { get; set; }
		/// <summary>
		///  タブを閉じてから破棄するかどうかを取得、設定します。
		/// </summary>
		public Boolean Cancel { get; set; }
		/// <summary>
		/// パネルを閉じたときのイベント引数を生成します。
		/// </summary>
		/// <param name="panel">閉じようとしたパネルの情報</param>
		/// <param name="cancel">タブを閉じる際、破棄するかどうか</param>
		public ClosePanelEventArgs(JscPanel panel, Boolean cancel)
		{
			// Cancel starts with the value given here; a handler sets it to true to stop the panel
			// from being closed.
			this.Panel = panel;
			this.Cancel = cancel;
		}
	}
}
