using System;

namespace JsControlLibrary.EventArgs
{
	/// <summary>
	/// 選択中のパネルが変更されたイベント引数を操作するクラスです。
	/// </summary>
	public class PanelSelectedChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// 選択が変更されたパネルを取得、設定します。
		/// </summary>
		public JscPanel Panel { get; set; }
		/// <summary>
		/// 選択が変更されたパネルの要素番号を取得、設定します。
		/// </summary>
		public int Index { get; set; }
		/// <summary>
		/// ユーザーが操作を行ったかどうかを取得、設定します。
		/// </summary>
		public bool IsUserAction { get; set; }
		/// <summary>
		/// 選択中のパネルが変更されたイベント引数を生成します。
		/// </summary>
		/// <param name="panel">選択が変更されたパネル</param>
		/// <param name="index">パネルが変更された要素番号</param>
		/// <param name="isUserAction">ユーザーが操作を行ったかどうか</param>
		public PanelSelectedChangedEventArgs(JscPanel panel, int index, Boolean isUserAction)
		{
			// Index is the position of the newly selected panel; IsUserAction tells a user
			// selection from one made in code.
			this.Panel = panel;
			this.Index = index;
			this.IsUserAction = isUserAction;
		}
	}
}
