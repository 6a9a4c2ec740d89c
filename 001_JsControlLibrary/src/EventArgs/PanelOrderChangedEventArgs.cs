using System;

namespace JsControlLibrary.EventArgs
{
	/// <summary>
	/// パネルの順序が変更されたイベント引数を操作させるクラスです。
	/// </summary>
	public class PanelOrderChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// 順序を変更したパネルを取得、設定します。
		/// </summary>
		public JscPanel Panel { get; set; }
		/// <summary>
		/// 順序を変更したパネルの要素番号(変更前)を取得、設定します。
		/// </summary>
		public int BeforeIndex { get; set; }
		/// <summary>
		/// 順序を変更したパネルの要素番号(変更後)を取得、設定します。
		/// </summary>
		public int AfterIndex { get; set; }
		/// <summary>
		/// パネルの順序が変更されたイベント引数を生成します。
		/// </summary>
		/// <param name="panel">順序を変更したパネル</param>
		/// <param name="beforeIndex">パネルの要素番号(変更前)</param>
		/// <param name="afterIndex">パネルの要素番号(変更後)</param>
		public PanelOrderChangedEventArgs(JscPanel panel, int beforeIndex, int afterIndex)
		{
			// Both indexes are positions in the collection, the after index being counted once the
			// panel is taken out and put back.
			this.Panel = panel;
			this.BeforeIndex = beforeIndex;
			this.AfterIndex = afterIndex;
		}
	}
}
