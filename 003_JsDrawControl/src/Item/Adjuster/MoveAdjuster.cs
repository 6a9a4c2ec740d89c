/*
 * A handle with no drawing or bounds of its own: a hit anywhere on the parent item counts, and it
 * shows cross-arrow cursors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster.EventArgs;
using JsDrawControl.DataSet;

namespace JsDrawControl.Item.Adjuster
{
	public class MoveAdjuster : AdjusterBase
	{
		public MoveAdjuster()
		{
			this.AdjusterType = AdjusterType.Move;
		}
		public MoveAdjuster(IDrawItem parent, string name)
			: this()
		{
			_parent = parent;
			_name = name;
		}

		public override bool Contains(CoordConverter coordConv, PointF scalePoint)
		{
			// The 4-pixel tolerance is converted to scale units so the hit area keeps its screen
			// size at any scale.
			float scaleSize = coordConv.ConvScreenToScaleSize(4);

			return _parent.Contains(scalePoint, scaleSize);
		}

		public override RectangleF GetDrawBounds(CoordConverter coordConv)
		{
			return RectangleF.Empty;
		}

		protected override void OnPaint(AdjusterPaintEventArgs e)
		{
		}

		public override Cursor GetCursor(bool mouseDown)
		{
			if (mouseDown)
			{
				return CursorUtil.GetCursor(CursorType.CrossArrowDn);
			}
			else 
			{
				return CursorUtil.GetCursor(CursorType.CrossArrowUp);
			}
		}
	}
}
