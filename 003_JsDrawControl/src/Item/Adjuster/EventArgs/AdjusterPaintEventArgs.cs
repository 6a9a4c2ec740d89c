/*
 * Event data for painting an adjuster: the Graphics to draw on and the CoordConverter used to map
 * scale points to item points.
 */
using System;
using System.Drawing;
using JsDrawControl.Util;

namespace JsDrawControl.Item.Adjuster.EventArgs
{
	public class AdjusterPaintEventArgs : System.EventArgs
	{
		public Graphics ItemGraphics
		{
			get;
			set;
		}

		public CoordConverter CoordConv
		{
			get;
			set;
		}

		public AdjusterPaintEventArgs(Graphics itemGraphics, CoordConverter coordConv)
		{
			this.ItemGraphics = itemGraphics;
			this.CoordConv = coordConv;
		}
	}
}
