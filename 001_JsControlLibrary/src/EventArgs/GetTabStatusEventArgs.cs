using System;

namespace JsControlLibrary.EventArgs
{
	/// <summary>
	/// 移動先のタブの情報を取得するイベント引数を操作させるクラスです。
	/// </summary>
	public class GetTabStatusEventArgs : System.EventArgs
	{
		/// <summary>
		/// 移動先のタブの配置状態を取得、設定します。
		/// </summary>
		public PanelLayout PanelLayout { get; set; }
		/// <summary>
		/// 移動先のインデックスを取得、設定します。
		/// </summary>
		public int TabIndex { get; set; }

		/// <summary>
		/// TabStripの指定タブ情報取得イベント引数を生成します。
		/// </summary>
		/// <param name="panelLayout">取得したいタブの配置状態</param>
		/// <param name="tabIndex">タブの情報を取得するためのインデックス</param>
		public GetTabStatusEventArgs(PanelLayout panelLayout, int tabIndex)
		{
			// A handler can fill in these values so that the sender learns the layout and index of
			// the tab it is moving to.
			this.PanelLayout = panelLayout;
			this.TabIndex = tabIndex;
		}
	}
}
