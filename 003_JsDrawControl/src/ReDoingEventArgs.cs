/*
 * Carries the progress of a redo run: the number of commands to redo, the index being redone and
 * that command's history data.
 */
using System;

using JsDrawControl.History;

namespace JsDrawControl
{
	/// <summary>
	/// 再実行中のイベント引数
	/// </summary>
	public class ReDoingEventArgs : EventArgs
	{
		/// <summary>
		/// 再実行するコマンド数
		/// </summary>
		public int Count
		{
			get;
			set;
		}

		/// <summary>
		/// 再実行中のコマンドインデックス
		/// </summary>
		public int Index
		{
			get;
			set;
		}

		/// <summary>
		/// 再実行中のコマンド履歴
		/// </summary>
		public CommandHistoryData CommandHistoryData
		{
			get;
			set;
		}

		public ReDoingEventArgs(int count, int index, CommandHistoryData commandHistoryData)
		{
			this.Count = count;
			this.Index = index;
			this.CommandHistoryData = commandHistoryData;
		}
	}
}
