/*
 * A point handle that paints a 7-pixel square at its position, in the lock style when the parent
 * is locked, with a semi-transparent black outline and white fill, and shows cross cursors.
 */
using System.Drawing;
using System.Windows.Forms;
using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster.EventArgs;

namespace JsDrawControl.Item.Adjuster
{
	public class FreeAdjuster : AdjusterBase
	{
		public FreeAdjuster()
		{
			this.AdjusterType = AdjusterType.Free;

			AdjusterDrawDataSet.LineDataSet.Color = Color.FromArgb(200, 0, 0, 0);
			AdjusterDrawDataSet.FillDataSet.ForeColor = Color.FromArgb(200, 255, 255, 255);
		}
		public FreeAdjuster(IDrawItem parent, string name): this()
		{
			_parent = parent;
			_name = name;
		}

		public virtual void SetAdjusterPoint(PointF scalePoint)
		{
			this.AdjusterPoint = scalePoint;
			this.SelectPoint = scalePoint;
		}

		protected override void OnPaint(AdjusterPaintEventArgs e)
		{
			PointF ap = e.CoordConv.ConvScaleToItemPoint(_adjusterPoint);
			// The square starts 4 pixels left of and above the point, e.g. (100,50) gives 96..103
			// by 46..53.
			RectangleF r = new RectangleF(ap.X - 4, ap.Y - 4, 7, 7);

			if (_parent.Lock)
			{
				DrawLockAdjuster(e.ItemGraphics, r);
			}
			else
			{
				DrawAdjuster(e.ItemGraphics, r);
			}

			base.OnPaint(e);
		}

		public override Cursor GetCursor(bool mouseDown)
		{
			if (mouseDown)
			{
				return CursorUtil.GetCursor(CursorType.CrossDn);
			}
			else
			{
				return CursorUtil.GetCursor(CursorType.CrossUp);
			}
		}
	}
}
