/*
 * Holds a coordinate converter with the start and end points of an adjuster move; all stay
 * writable, and it does not derive from System.EventArgs.
 */
using System;
using System.Drawing;
using JsDrawControl.Util;

namespace JsDrawControl.Item.Adjuster.EventArgs
{
	public class MoveAdjusterEventArgs
	{
		public CoordConverter CoordConv
		{
			get;
			set;
		}

		public PointF MoveStartPoint
		{
			get;
			set;
		}

		public PointF MoveEndPoint
		{
			get;
			set;
		}

		public MoveAdjusterEventArgs(CoordConverter coordConv, PointF moveStartPoint, PointF moveEndPoint)
		{
			this.CoordConv = coordConv;
			this.MoveStartPoint = moveStartPoint;
			this.MoveEndPoint = moveEndPoint;
		}
	}
}
