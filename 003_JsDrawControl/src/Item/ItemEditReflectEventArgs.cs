/*
 * Passes a CoordConverter to handlers through a public field.
 */
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
	public class ItemEditReflectEventArgs
	{
		public CoordConverter CoordConv;

		public ItemEditReflectEventArgs(CoordConverter coordConv)
		{
			CoordConv = coordConv;
		}
	}
}
