using System;

using JsDrawControl.History;

namespace JsDrawControl
{
	/// <summary>
	/// 元に戻す処理中のイベント引数
	/// </summary>
	public class UnDoingEventArgs : EventArgs
	{
		/// <summary>
		/// 元に戻すコマンド数
		/// </summary>
		public int Count
		{
			get;
			set;
		}

		/// <summary>
		/// 元に戻し中のコマンドインデックス
		/// </summary>
		public int Index
		{
			get;
			set;
		}

		/// <summary>
		/// 元に戻し中のコマンド履歴
		/// </summary>
		public CommandHistoryData CommandHistoryData
		{
			get;
			set;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UnDoingEventArgs(int count, int index, CommandHistoryData commandHistoryData)
		{
			this.Count = count;
			this.Index = index;
			this.CommandHistoryData = commandHistoryData;
		}
	}
}
