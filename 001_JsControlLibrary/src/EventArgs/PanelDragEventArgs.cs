using System;
using System.Drawing;

namespace JsControlLibrary.EventArgs
{
	/// <summary>
	/// 移動したパネルのイベント引数を操作させるクラスです。
	/// </summary>
	public class PanelDragEventArgs : System.EventArgs
	{
		/// <summary>
		/// 移動を行うパネルを取得、設定します。
		/// </summary>
		public JscPanel Panel { get; set; }
		/// <summary>
		/// パネルの移動情報を取得、設定します。
		/// </summary>
		public PanelDragStatus Status { get; set; }
		/// <summary>
		/// <list type="bullet">
		/// <item>Start: 移動したパネルの開始位置</item>
		/// <item>OnMove: カーソルの位置</item>
		/// <item>OnMouseUp: 移動した先のパネルの中心座標</item>
		/// </list>
		/// </summary>
		public Point Location { get; set; }
		/// <summary>
		/// パネルが移動したときの位置情報引数を生成します。
		/// </summary>
		/// <param name="panel">移動を行うパネル</param>
		/// <param name="status">パネルの移動状態</param>
		/// <param name="location">移動した位置</param>
		public PanelDragEventArgs(JscPanel panel, PanelDragStatus status, Point location)
		{
			this.Panel = panel;
			this.Status = status;
			// What Location means depends on Status: the start position on Start, the cursor while
			// moving, and the centre of the target panel at the end.
			this.Location = location;
		}
	}
}
