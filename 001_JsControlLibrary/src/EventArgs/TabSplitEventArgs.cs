namespace JsControlLibrary.EventArgs
{
	/// <summary>
	/// タブの分割イベント引数を操作させるクラスです。
	/// </summary>
	public class TabSplitEventArgs : System.EventArgs
	{
		/// <summary>
		/// 移動するパネル配置を取得、設定します。
		/// </summary>
		public PanelLayout PanelLayout { get; set; }
		/// <summary>
		/// 分割するタブを取得、設定します。
		/// </summary>
		public JscPanel Panel { get; set; }
		/// <summary>
		/// タブの分割イベント引数を生成します。
		/// </summary>
		/// <param name="panel">分割するタブ</param>
		/// <param name="panelLayout">移動するパネル配置</param>
		public TabSplitEventArgs(JscPanel panel, PanelLayout panelLayout)
		{
			// PanelLayout is the arrangement the split moves the panel into, and a handler may
			// change it.
			this.Panel = panel;
			this.PanelLayout = panelLayout;
		}
	}
}
