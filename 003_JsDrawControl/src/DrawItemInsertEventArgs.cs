/*
 * Event data pairing an array of drawing items with a DrawItemAction; the constructor sets both,
 * and both stay writable afterwards.
 */
using System;
using JsDrawControl;
using JsDrawControl.Item;
using JsDrawControl.Util;

namespace JsDrawControl
{
	public class DrawItemInsertEventArgs : System.EventArgs
	{
		public IDrawItem[] Items { get; set; }

		public DrawItemAction Action { get; set; }

		/// <summary>
		/// DrawItemInsertEventArgsクラスの新しいインスタンスを初期化します。
		/// </summary>
		public DrawItemInsertEventArgs(IDrawItem[] items, DrawItemAction action)
		{
			Items = items;
			Action = action;
		}
	}
}
