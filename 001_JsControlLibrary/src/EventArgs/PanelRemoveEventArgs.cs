namespace JsControlLibrary.EventArgs
{
	/// <summary>
	/// パネルが削除されたイベント引数を操作させるクラスです。
	/// </summary>
	public class PanelRemoveEventArgs : System.EventArgs
	{
		/// <summary>
		/// パネルが削除されたインデックス番号を取得、設定します。
		/// </summary>
		public int Index { get; set; }
		/// <summary>
		/// 削除されたパネルを取得、設定します。
		/// </summary>
		public JscPanel Panel { get; set; }
		/// <summary>
		/// パネル削除イベント引数を生成します。
		/// </summary>
		/// <param name="index">パネルが削除されたインデックス番号</param>
		/// <param name="panel">削除されたパネル</param>
		public PanelRemoveEventArgs(int index, JscPanel panel)
		{
			// Index is where the panel stood before it was taken out of the collection.
			this.Index = index;
			this.Panel = panel;
		}
	}
}
