/*
 * A small square handle tied to a point of a parent drawing item and drawn at a pixel offset from
 * it. Hit testing, draw bounds and moves convert that pixel offset to scale units through the
 * CoordConverter, so the handle keeps its screen size at any zoom. SetAdjusterPoint stores the
 * point and a copy turned by the parent's Angle as SelectPoint, which Contains tests against.
 * Painting picks a lock style when the parent is locked.
 */
using JsDrawControl.Item.Adjuster.EventArgs;
using JsDrawControl.Util;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JsDrawControl.Item.Adjuster
{
	public class PointAdjuster : AdjusterBase
	{
		protected Point _offset;

		public PointAdjuster()
		{
			this.AdjusterType = JsDrawControl.AdjusterType.Point;

			// Alpha 200 keeps the handle outline and fill partly transparent over the item.
			this.AdjusterDrawDataSet.LineDataSet.Color = System.Drawing.Color.FromArgb(200, 0, 0, 0);
			this.AdjusterDrawDataSet.FillDataSet.ForeColor = System.Drawing.Color.FromArgb(200, 255, 255, 100);
			_offset = Point.Empty;
		}

		public PointAdjuster(IDrawItem parent, string name) : this()
		{
			_parent = parent;
			_name = name;
		}

		public virtual Point Offset
		{
			get { return _offset; }
			set { _offset = value; }
		}

		/// <summary>
		/// 指定した座標がこのコントロールの領域内にあるかどうかを判断します。
		/// </summary>
		/// <param name="scalePoint">尺度座標系内でのテストする座標を指定します。</param>
		/// <returns>座標がこのコントロールの領域内にある場合は true、それ以外の場合は false。</returns>
		public override bool Contains(Util.CoordConverter coordConv, PointF scalePoint)
		{
			PointF clickPoint = scalePoint;

			// Only a nested item needs the click point converted to its parent-relative
			// coordinates.
			if (_parent.Parent != null)
			{
				clickPoint = _parent.ConvAbsoluteToRelativePoint(scalePoint);
			}

			// 4 and 7 pixels match the 7x7 square OnPaint draws starting 4 pixels up and left; at
			// 0.5 scale units per pixel the hit box is 3.5 units wide, starting 2 units before the
			// point.
			float sz = coordConv.ConvScreenToScaleSize(4);
			float sz2 = coordConv.ConvScreenToScaleSize(7);
			float ofsx = coordConv.ConvScreenToScaleSize(_offset.X);
			float ofsy = coordConv.ConvScreenToScaleSize(_offset.Y);

			PointF selPt = CoordUtil.SpinPoint(this.SelectPoint, new PointF(this.SelectPoint.X + ofsx, this.SelectPoint.Y + ofsy), _parent.Angle);

			RectangleF rect = new RectangleF(selPt.X - sz, selPt.Y - sz, sz2, sz2);

			return (rect.Contains(clickPoint));
		}

		public override RectangleF GetDrawBounds(CoordConverter coordConv)
		{
			RectangleF ret = RectangleF.Empty;
			// Half-size is 4 pixels plus the truncated outline width plus 2; with width 1 that is
			// 7 pixels, giving a 14-pixel square.
			float sz = coordConv.ConvScreenToScaleSize(4 + (int)this.AdjusterDrawDataSet.LineDataSet.Width + 2);
			float ofsx = coordConv.ConvScreenToScaleSize(_offset.X);
			float ofsy = coordConv.ConvScreenToScaleSize(_offset.Y);

			// 相対座標点を取得
			PointF pt = _parent.ConvAbsoluteToRelativePoint(this._selectPoint);

			ret = new RectangleF(pt.X - sz + ofsx, pt.Y - sz + ofsy, sz + sz, sz + sz);

			// The corners go back to absolute coordinates and are turned into a rectangle that
			// encloses them.
			ret = CoordUtil.ConvPointsToRect(_parent.ConvRelativeToAbsolutePoints(CoordUtil.ConvRectToPoints(ret)));

			return ret;
		}

		public virtual void SetAdjusterPoint(PointF scalePoint)
		{
			this.AdjusterPoint = scalePoint;

			PointF pt = scalePoint;

			// With angle 0 the stored point is used unchanged.
			if(_parent.Angle != 0)
			{
				pt = CoordUtil.SpinPoint(_parent.SpinPoint, scalePoint, _parent.Angle);
			}

			this.SelectPoint = pt;
		}

		public override PointF GetMovePoint(CoordConverter coordConv, PointF scalePoint)
		{
			float ofsx = coordConv.ConvScreenToScaleSize(_offset.X);
			float ofsy = coordConv.ConvScreenToScaleSize(_offset.Y);

			// The offset is removed first, so dragging the visibly offset handle moves the
			// underlying point.
			return base.GetMovePoint(coordConv, new PointF(scalePoint.X - ofsx, scalePoint.Y - ofsy));
		}

		protected override void OnPaint(AdjusterPaintEventArgs e)
		{
			PointF pt = e.CoordConv.ConvScaleToItemPoint(AdjusterPoint);

			// Item coordinates are pixels here, so the offset is added without conversion.
			RectangleF rct = new RectangleF(pt.X + _offset.X - 4, pt.Y + _offset.Y - 4, 7, 7);

			if (_parent.Lock)
			{
				DrawLockAdjuster(e.ItemGraphics, rct);
			}
			else
			{
				DrawAdjuster(e.ItemGraphics, rct);
			}

			base.OnPaint(e);
		}

		protected override void OnPaintFrame(AdjusterPaintFrameEventArgs e)
		{
			// The frame is drawn only for a non-empty move area with positive width and height.
			if (this.MoveBounds != Rectangle.Empty)
			{
				if (0 < this.MoveBounds.Width)
				{
					if (0 < this.MoveBounds.Height)
					{
						float ofsx = e.CoordConv.ConvScreenToScaleSize(_offset.X);
						float ofsy = e.CoordConv.ConvScreenToScaleSize(_offset.Y);

						RectangleF rct = new RectangleF(this.MoveBounds.X + ofsx, this.MoveBounds.Y + ofsy, this.MoveBounds.Width, this.MoveBounds.Height);

						PointF[] pts = e.CoordConv.ConvScaleToScreenPoints(CoordUtil.SpinPoints(_parent.SpinPoint, CoordUtil.ConvRectToPoints(rct), _parent.Angle));

						using (Brush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 220)))
						{
							e.ScreenGraphics.FillPolygon(brush, pts);
						}
						using (Pen pen = new Pen(Color.FromArgb(200, 90, 90, 90)))
						{
							pen.DashStyle = DashStyle.Dash;
							e.ScreenGraphics.DrawPolygon(pen, pts);
						}

						// Grown by one pixel on each side before being merged into e.DrawBounds,
						// so the reported redraw area covers the dashed outline.
						RectangleF rct2 = CoordUtil.ConvPointsToRect(pts);

						rct2.X -= 1;
						rct2.Y -= 1;
						rct2.Width += 2;
						rct2.Height += 2;

						e.DrawBounds = CoordUtil.Union(e.DrawBounds, rct2);
					}
				}
			}

			base.OnPaintFrame(e);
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

		public override Object Clone()
		{
			// The base makes the copy; only the offset is added here.
			PointAdjuster obj = base.Clone() as PointAdjuster;

			obj.Offset = _offset;

			return obj;
		}
	}
}
