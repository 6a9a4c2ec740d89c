using System;

namespace JsControlLibrary
{
	#region "Panel"
	/// <summary>
	/// タブを閉じた時のイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発生源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void ClosePanel_EventHandler(object sender, JsControlLibrary.EventArgs.ClosePanelEventArgs e);
	/// <summary>
	/// パネルを閉じたときのイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発送源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void ClosedPanel_EventHandler(object sender, JsControlLibrary.EventArgs.ClosedPanelEventArgs e);
	/// <summary>
	/// パネルが削除されたときのイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発送源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void PanelRemove_EventHandler(object sender, JsControlLibrary.EventArgs.PanelRemoveEventArgs e);
	/// <summary>
	/// 選択中のパネルが変更されたときのイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発送源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void PanelSelectedChanged_EventHandler(object sender, JsControlLibrary.EventArgs.PanelSelectedChangedEventArgs e);
	/// <summary>
	/// パネルが挿入されたときのイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発送源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void PanelInsert_EventHandler(object sender, JsControlLibrary.EventArgs.PanelInsertEventArgs e);
	/// <summary>
	/// パネルが移動したときのイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発送元</param>
	/// <param name="e">イベントの引数</param>
	public delegate void PanelDrag_EventHandler(object sender, JsControlLibrary.EventArgs.PanelDragEventArgs e);
	/// <summary>
	/// パネルの順序が変更されたときのイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発送源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void PanelOrderChanged_EventHandler(object sender, JsControlLibrary.EventArgs.PanelOrderChangedEventArgs e);
	/// <summary>
	/// パネルをクリアしたときのイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発送源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void PanelClear_EventHandler(object sender, JsControlLibrary.EventArgs.PanelClearEventArgs e);

	/// <summary>
	/// パネルの配置状態を表します。
	/// </summary>
	public enum PanelLayout
	{
		/// <summary>
		/// 1つのタブ状態
		/// </summary>
		Single,
		/// <summary>
		/// タブを水平に開始した状態
		/// </summary>
		Horizontal,
		/// <summary>
		/// タブを垂直に開始した状態
		/// </summary>
		Virtical
	}

	/// <summary>
	/// パネルの移動状態を表します。
	/// </summary>
	public enum PanelDragStatus
	{
		/// <summary>
		/// パネルの移動を開始したときの状態
		/// </summary>
		Start,
		/// <summary>
		/// パネルの移動中の状態
		/// </summary>
		Move,
		/// <summary>
		/// パネルの移動を終了したときの状態
		/// </summary>
		End,
		/// <summary>
		/// パネルの移動処理をキャンセルした状態
		/// </summary>
		Cancel
	}

	/// <summary>
	/// タブの分割を行う際に、引数を変更するイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発生源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void TabSplit_EventHandler(object sender, JsControlLibrary.EventArgs.TabSplitEventArgs e);
	#endregion
	#region "TabStrip"
	/// <summary>
	/// 移動するタブの情報を取得するイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発生源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void GetTabStatus_EventHandler(object sender, JsControlLibrary.EventArgs.GetTabStatusEventArgs e);
	/// <summary>
	/// パネルを移動する際に、引数を変更するイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">イベントの発生源</param>
	/// <param name="e">イベントの引数</param>
	public delegate void MovePanel_EventHandler(object sender, JsControlLibrary.EventArgs.MovePanelEventArgs e);
	#endregion
}
