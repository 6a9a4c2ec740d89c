using System;
using JsDrawControl.Item;

namespace JsDrawControl {
	/// <summary>
	/// デジタイズデータ挿入前イベント引数
	/// </summary>
	public class BeforeDrawItemInsertEventArgs : EventArgs {
		/// <summary>
		/// デジタイズ図形
		/// </summary>
		public IDrawItem Item { get; set; }

		/// <summary>
		/// デジタイズ図形の挿入をキャンセルするか
		/// </summary>
		public bool Cancel { get; set; }

		/// <inheritdoc/>
		public BeforeDrawItemInsertEventArgs( IDrawItem item, bool cancel ) {
			this.Item = item;
			// A handler can set Cancel to true to stop the item from being inserted; the
			// constructor only supplies its starting value.
			this.Cancel = cancel;
		}
	}
}
