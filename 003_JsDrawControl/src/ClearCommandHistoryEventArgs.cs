using System;

namespace JsDrawControl {
	/// <summary>
	/// 履歴クリアイベント引数
	/// </summary>
	public class ClearCommandHistoryEventArgs {
		/// <summary>
		/// 履歴数
		/// </summary>
		public int Count {
			set;
			get;
		}

		/// <summary>
		/// 履歴インデックス
		/// </summary>
		public int Index {
			set;
			get;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ClearCommandHistoryEventArgs( int count, int index ) {
			// Count and index are captured before the history is emptied, so they describe the
			// state just before the clear.
			this.Count = count;
			this.Index = index;
		}
	}
}
