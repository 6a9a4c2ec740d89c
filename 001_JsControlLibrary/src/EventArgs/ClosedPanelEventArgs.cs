namespace JsControlLibrary.EventArgs
{
	/// <summary>
	/// パネルが閉じたイベント引数を処理させるクラスです。
	/// </summary>
	public class ClosedPanelEventArgs : System.EventArgs
	{
		/// <summary>
		/// 閉じたときのパネルを取得、設定します。
		/// </summary>
		public JscPanel Panel { get; set; }
		/// <summary>
		/// パネルイベント引数を生成します。
		/// </summary>
		/// <param name="panel">閉じたときのパネル</param>
		public ClosedPanelEventArgs(JscPanel panel)
		{
			// Carries the panel after it has been closed.
			this.Panel = panel;
		}
	}
}
