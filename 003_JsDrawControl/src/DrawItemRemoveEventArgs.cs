/*
 * Carries the items to be removed and a DrawItemAction value, labelled in its comment as take-out
 * or delete, for an item-removal event.
 */
using System;

using JsDrawControl.Item;

namespace JsDrawControl
{
	/// <summary>
	/// アイテム削除イベント引数
	/// </summary>
	public class DrawItemRemoveEventArgs : EventArgs
	{
		/// <summary>
		/// 削除するアイテムセット
		/// </summary>
		public IDrawItem[] Items
		{
			get;
			set;
		}

		/// <summary>
		/// 取り出しか消去か
		/// </summary>
		public DrawItemAction Action
		{
			get;
			set;
		}

		public DrawItemRemoveEventArgs(IDrawItem[] items, DrawItemAction action)
		{
			this.Items = items;
			this.Action = action;
		}
	}
}
