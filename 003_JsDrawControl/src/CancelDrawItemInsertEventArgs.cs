/*
 * Event arguments carrying an IDrawItem that handlers can read or replace.
 */
using System;

namespace JsDrawControl
{
	public class CancelDrawItemInsertEventArgs : EventArgs
	{
		public Item.IDrawItem Item { get; set; }

		public CancelDrawItemInsertEventArgs(Item.IDrawItem item)
		{
			this.Item = item;
		}
	}
}
