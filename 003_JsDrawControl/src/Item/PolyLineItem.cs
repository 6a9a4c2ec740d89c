// ===============================================================================
//
// ClassName：PolyLineItemクラス
//
// IDrawItemを実装したアイテム毎の定義クラスです。
// このクラスにアイテム固有の処理を加えて新しいアイテム定義クラスを作成できます。
//
// * DrawItemBaseクラスは基底クラスです。たいていの描画アイテムは
//   このクラスのプロパティーやメソッドを使うことができます。
//
// ===============================================================================
using System;
using Gen = System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

using JsDrawControl;
using JsDrawControl.DataSet;
using JsDrawControl.IO;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.Panel;
using JsDrawControl.Util;

using Assembly = System.Reflection.Assembly;

using MessageBox = System.Windows.Forms.MessageBox;


namespace JsDrawControl.Item
{
	/// <summary>
	/// PolyLineItemクラス
	/// </summary>
	[Serializable]
	public class PolyLineItem : DrawItemBase, IEditable, ITextItem, JsDrawControl.IO.ISerializable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// 編集モード定義
		/// </summary>
		protected enum edit_mode
		{
			/// <summary>
			/// Default selects and drags points, AddPoint inserts an anchor on click, Bezie pulls
			/// handles out of an anchor mirrored around it, and BezieL moves one handle on its own.
			/// OnEditKeyDown sets a mode only while its shortcut is held, and OnEditKeyUp puts it
			/// back to Default.
			/// </summary>
			Default,
			AddPoint,
			Bezie,
			BezieL,
		}

		/// <summary>
		/// Edit handles are hit-tested and drawn as squares ADJUSTER_SIZE screen pixels wide. Each
		/// square sits ADJUSTER_CENTER pixels up and to the left of the point it marks.
		/// </summary>
		protected const int ADJUSTER_CENTER = 4;
		protected const int ADJUSTER_SIZE = 7;

		/// <summary>
		/// Column IDs that key each field in serialized data. OnSerialize writes under them and
		/// OnDeSerialize matches ColumnID against them, so changing one stops earlier data from
		/// being read back into that field.
		/// </summary>
		private const int SPD_LINEDATASET = 16711945;
		private const int SPD_STARTANCHORDATASET = 16711946;
		private const int SPD_ENDANCHORDATASETDATASET = 16711947;
		private const int SPD_TEXTDATASET = 16711942;
		private const int SPD_TEXT = 16711943;
		private const int SPD_ITEMPOINTS = 16711948;

		#region フィールド

		// Edit
		protected PolyLineItem.edit_mode _editMode;
		/// <summary>
		/// Uncommitted point array that MovePoint builds during a mouse drag. While it is non-null,
		/// OnPaint and OnPaintEdit draw it instead of _itemPoints. OnEditMouseUp either commits it
		/// or drops it.
		/// </summary>
		protected PointF[] _editMovePoitns;
		/// <summary>
		/// Index of the point under the cursor, found by the hit test in GetEditCursor while the
		/// button is up. -1 means no point is under the cursor.
		/// </summary>
		protected int _editTargetIndex;
		/// <summary>
		/// Index of the selected point in _itemPoints, or -1 when nothing is selected. index % 3
		/// gives its role: 0 for an anchor, 1 for the handle after anchor index-1, 2 for the handle
		/// before anchor index+1.
		/// </summary>
		protected int _editSelectIndex;
		/// <summary>
		/// _itemPoints rotated by Angle about SpinPoint, which is where the points appear on
		/// screen. GetEditCursor hit-tests against this array, so every change to _itemPoints
		/// during editing rebuilds it.
		/// </summary>
		protected PointF[] _editAdjusterPoints;

		/// <summary>
		/// Bezier layout: anchors sit at indices 0, 3, 6 and so on, and each segment runs anchor,
		/// handle, handle, anchor. n anchors therefore take 3n-2 points. A handle equal to its
		/// anchor gives a straight join.
		/// </summary>
		protected PointF[] _itemPoints;
		protected LineDataSet _lineDataSet;
		protected AnchorDataSet _startAnchorDataSet;
		protected AnchorDataSet _endAnchorDataSetDataSet;

		protected TextDataSet _textDataSet;
		protected string _text;

		#endregion
		#region プロパティー

		protected virtual PolyLineItem.edit_mode EditMode
		{
			get
			{
				return _editMode;
			}
			set
			{
				_editMode = value;
			}
		}

		/// <summary>
		/// 移動編集中のポイント配列
		/// </summary>
		protected virtual PointF[] EditMovePoitns
		{
			get
			{
				return _editMovePoitns;
			}
			set
			{
				_editMovePoitns = value;
			}
		}

		/// <summary>
		/// 編集対象インデックス
		/// </summary>
		protected virtual int EditTargetIndex
		{
			get
			{
				return _editTargetIndex;
			}
			set
			{
				_editTargetIndex = value;
			}
		}
			
		/// <summary>
		/// 編集選択インデックス
		/// </summary>
		protected virtual int EditSelectIndex
		{
			get
			{
				return _editSelectIndex;
			}
			set
			{
				_editSelectIndex = value;
			}
		}

		/// <summary>
		/// 編集アジャスターポイント配列
		/// </summary>
		protected virtual PointF[] EditAdjusterPoints
		{
			get
			{
				return _editAdjusterPoints;
			}
			set
			{
				_editAdjusterPoints = value;
			}
		}

		#endregion
		#region メソッド

		#region 編集
		#region Eventハンドラ

		/// <summary>
		/// 編集開始処理を行います。
		/// </summary>
		/// <param name="e">編集開始時のイベントパラメータ</param>
		protected override void OnEditStart(ItemEditStartEventArgs e)
		{
			// Editing starts with nothing selected or hovered and no drag preview. The adjuster
			// points are seeded from the current rotation so the first hit test works.
			this._editMode = PolyLineItem.edit_mode.Default;
			this._editTargetIndex = -1;
			this._editSelectIndex = -1;
			this._editMovePoitns = null;
			this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);

			base.OnEditStart(e);
		}

		/// <summary>
		/// 編集中のキーダウンイベント処理を行います。
		/// </summary>
		/// <param name="e">イベントパラメータ</param>
		protected override void OnEditKeyDown(ItemKeyEventArgs e)
		{
			PointF[] points = null;

			// キー状態
			this._editMode = PolyLineItem.edit_mode.Default;
			// The mode was reset to Default just above. Releasing a mode shortcut, or pressing any
			// other key, drops the item back to plain select-and-drag.
			if (e.ShortCutMng.GetCurCommandList() != null)
			{
				if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.RemovePoint))
				{
					// RemovePoint returns null when nothing can be removed, and the points are
					// then left as they are.
					points = RemovePoint(e.CoordConv);
					if (points != null)
					{
						SetItemPoints(points);
						this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);
					}
				}
				else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.MouseAddPoint))
				{
					this._editMode = PolyLineItem.edit_mode.AddPoint;
				}
				else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.MouseBeziePoint))
				{
					this._editMode = PolyLineItem.edit_mode.Bezie;
				}
				else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.MouseBezieLPoint))
				{
					this._editMode = PolyLineItem.edit_mode.BezieL;
				}
				else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveUp))
				{
					// The selected point is rotated to where it is drawn and shifted by one item
					// unit converted to scale size. MovePoint rotates it back, so on a rotated
					// item the nudge follows the display axes.
					if (0 <= _editSelectIndex)
					{
						PointF pt = CoordUtil.SpinPoint(this.SpinPoint, _itemPoints[_editSelectIndex], this.Angle);

						float v = e.CoordConv.ConvItemToScaleSize(1.0f);
						pt.Y -= v;

						points = MovePoint(e.Panel, e.CoordConv, pt);
						if (points != null)
						{
							SetItemPoints(points);
							this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);
						}
					}
				}
				else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveDown))
				{
					// Same nudge as PointMoveUp, one unit down along the display Y axis.
					if (0 <= _editSelectIndex)
					{
						PointF pt = CoordUtil.SpinPoint(this.SpinPoint, _itemPoints[_editSelectIndex], this.Angle);

						float v = e.CoordConv.ConvItemToScaleSize(1.0f);
						pt.Y += v;

						points = MovePoint(e.Panel, e.CoordConv, pt);
						if (points != null)
						{
							SetItemPoints(points);
							this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);
						}
					}
				}
				else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveLeft))
				{
					// Same nudge, one unit left along the display X axis.
					if (0 <= _editSelectIndex)
					{
						PointF pt = CoordUtil.SpinPoint(this.SpinPoint, _itemPoints[_editSelectIndex], this.Angle);

						float v = e.CoordConv.ConvItemToScaleSize(1.0f);
						pt.X -= v;

						points = MovePoint(e.Panel, e.CoordConv, pt);
						if (points != null)
						{
							SetItemPoints(points);
							this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);
						}
					}
				}
				else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveRight))
				{
					// Same nudge, one unit right along the display X axis.
					if (0 <= _editSelectIndex)
					{
						PointF pt = CoordUtil.SpinPoint(this.SpinPoint, _itemPoints[_editSelectIndex], this.Angle);

						float v = e.CoordConv.ConvItemToScaleSize(1.0f);
						pt.X += v;

						points = MovePoint(e.Panel, e.CoordConv, pt);
						if (points != null)
						{
							SetItemPoints(points);
							this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);
						}
					}
				}
			}

			base.OnEditKeyDown(e);
		}

		/// <summary>
		/// 編集中のキーアップイベント処理を行います。
		/// </summary>
		/// <param name="e">イベントパラメータ</param>
		protected override void OnEditKeyUp(ItemKeyEventArgs e)
		{
			this._editMode = PolyLineItem.edit_mode.Default;

			base.OnEditKeyUp(e);
		}

		/// <summary>
		/// 編集中のマウスダウンイベント処理を行います。
		/// </summary>
		/// <param name="e">イベントパラメータ</param>
		protected override void OnEditMouseDown(ItemEditMouseEventArgs e)
		{
			// Only the left button edits points.
			if (e.Button == MouseButtons.Left)
			{
				PointF pt = e.CoordConv.ConvScreenToScalePoint(e.Location);

				PointF[] points;

				switch (this._editMode)
				{
					case PolyLineItem.edit_mode.AddPoint:
						// In AddPoint mode, a click on the curve inserts a new anchor there, and
						// AddPoint selects it. A click off the curve returns null and changes
						// nothing.
						points = AddPoint(e.Panel, e.CoordConv, pt);
						if (points != null)
						{
							SetItemPoints(points);
							this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);
						}
						break;
					// In every other mode, Bezie and BezieL included, a click selects the point
					// GetEditCursor last found under the cursor. If that was -1, the selection is
					// cleared. No repaint happens when the selection is unchanged.
					default:
						if (this._editSelectIndex != this._editTargetIndex)
						{
							this._editSelectIndex = this._editTargetIndex;
							Reflesh();
						}
						break;
				}

				// Any preview left from an earlier drag is dropped, so the new press starts from
				// _itemPoints.
				this._editMovePoitns = null;
			}

			base.OnEditMouseDown(e);
		}

		/// <summary>
		/// 編集中のマウスムーブイベント処理を行います。
		/// </summary>
		/// <param name="e">イベントパラメータ</param>
		protected override void OnEditMouseMove(ItemEditMouseEventArgs e)
		{
			// While dragging with a selection, only the preview array changes, and _itemPoints
			// stays untouched until mouse up. In Bezie modes MovePoint can move _editSelectIndex
			// onto the handle it pulls out, so the rest of the drag moves that handle.
			if (e.MouseDown && 0 <= _editSelectIndex)
			{
				// The repaint area is the union of the bounds before and after the preview
				// changes, so both the old and the new curve are redrawn.
				RectangleF orgRect = GetRefleshBounds(true, e.CoordConv);

				PointF pt = e.CoordConv.ConvScreenToScalePoint(e.Location);

				this._editMovePoitns = MovePoint(e.Panel, e.CoordConv, pt);

				Reflesh(CoordUtil.Union(orgRect, GetRefleshBounds(true, e.CoordConv)));
			}

			base.OnEditMouseMove(e);
		}

		/// <summary>
		/// 編集中のマウスアップイベント処理を行います。
		/// </summary>
		/// <param name="e">イベントパラメータ</param>
		protected override void OnEditMouseUp(ItemEditMouseEventArgs e)
		{
			if (e.MouseDown &&  0 <= _editSelectIndex && this._editMovePoitns != null)
			{
				// A press released within 200 ms counts as a click, not a drag. The preview is
				// discarded and the points stay as they were.
				if ((DateTime.Now - e.MouseDownTime).TotalMilliseconds < 200.0)
				{
					this._editMovePoitns = null;
					Reflesh();
				}
				else
				{
					// SetItemPoints goes through the ItemPoints setter, which recomputes the rect,
					// bounds, selectors and adjusters. The hit-test points are then rebuilt from
					// the committed array.
					SetItemPoints(this._editMovePoitns);
					this._editMovePoitns = null;
					this._editAdjusterPoints = CoordUtil.SpinPoints(this.SpinPoint, this._itemPoints, this.Angle);
				}
			}

			base.OnEditMouseUp(e);
		}

		/// <summary>
		/// 編集中のマウスダブルクリックイベント処理を行います。
		/// </summary>
		/// <param name="e">イベントパラメータ</param>
		protected override void OnEditMouseDoubleClick(ItemEditMouseEventArgs e)
		{
			// A double-click ends editing through OnEditEnd before the base handler runs.
			ItemEditEndEventArgs ev = new ItemEditEndEventArgs(e.CoordConv);
			OnEditEnd(ev);

			base.OnEditMouseDoubleClick(e);
		}

		/// <summary>
		/// 編集用の描画処理を行います。
		/// </summary>
		/// <param name="e">イベントパラメータ</param>
		protected override void OnPaintEdit(ItemPaintEditEventArgs e)
		{
			PointF[] points;

			// During a drag the preview array is drawn, so the handles follow the mouse.
			if (IsEditing && (this._editMovePoitns != null))
			{
				points = e.CoordConv.ConvScaleToScreenPoints(this._editMovePoitns);
			}
			else
			{
				points = e.CoordConv.ConvScaleToScreenPoints(this._itemPoints);
			}

			Brush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255));
			Brush brushSelect = new SolidBrush(Color.FromArgb(200, 255, 100, 100));

			RectangleF r;
			// Every anchor (every third index) always gets a circle. Handles appear only for the
			// anchor group that holds the selection.
			for (int i= 0; i < points.Length; i += 3)
			{
				int k = i + 1;
				int j = i - 1;

				r = new RectangleF(points[i].X - ADJUSTER_CENTER, points[i].Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

				// True when the selection is this anchor or one of its two handles. In that case
				// both handles are shown with lines to the anchor, and the selected point is
				// filled with the red brush.
				if ((0 <= this._editSelectIndex) && ((i == this._editSelectIndex) || (k == this._editSelectIndex) || (j == this._editSelectIndex)))
				{
					if (this._editSelectIndex == i)
					{
						e.ScreenGraphics.FillEllipse(brushSelect, r);
						e.ScreenGraphics.DrawEllipse(Pens.Black, r);
					}
					else
					{
						e.ScreenGraphics.FillEllipse(brush, r);
						e.ScreenGraphics.DrawEllipse(Pens.Black, r);
					}

					// A handle lying on its anchor is not drawn, so a straight join shows only the
					// anchor circle. The bound keeps k inside the array.
					if (k < points.Length - 1 && points[i] != points[k])
					{
						RectangleF r2 = new RectangleF(points[k].X - ADJUSTER_CENTER, points[k].Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);
						if (this._editSelectIndex == k)
						{
							e.ScreenGraphics.FillEllipse(brushSelect, r2);
							e.ScreenGraphics.DrawEllipse(Pens.Black, r2);
						}
						else
						{
							e.ScreenGraphics.FillEllipse(brush, r2);
							e.ScreenGraphics.DrawEllipse(Pens.Black, r2);
						}

						e.ScreenGraphics.DrawLine(Pens.Black, points[i], points[k]);
					}

					// 0 < j skips the first anchor, which has no incoming handle.
					if (0 < j && points[i] != points[j])
					{
						RectangleF r2 = new RectangleF(points[j].X - ADJUSTER_CENTER, points[j].Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);
						if (this._editSelectIndex == j)
						{
							e.ScreenGraphics.FillEllipse(brushSelect, r2);
							e.ScreenGraphics.DrawEllipse(Pens.Black, r2);
						}
						else
						{
							e.ScreenGraphics.FillEllipse(brush, r2);
							e.ScreenGraphics.DrawEllipse(Pens.Black, r2);
						}

						e.ScreenGraphics.DrawLine(Pens.Black, points[i], points[j]);
					}

				}
				else
				{
					e.ScreenGraphics.FillEllipse(brush, r);
					e.ScreenGraphics.DrawEllipse(Pens.Black, r);
				}
			}

			base.OnPaintEdit(e);
		}

		#endregion

		/// <summary>
		/// 編集枠の矩形を取得します。
		/// </summary>
		/// <param name="coordConv">座標コンバータのインスタンス</param>
		public override RectangleF GetEditBounds(CoordConverter coordConv)
		{
			// Inherited line settings and text are resolved first, because the margins depend on
			// the effective line width and on whether any text is shown.
			LineDataSet lineDataSet = InheritanceDataSet.GetLineDataSet(this._lineDataSet);

			string text = InheritanceDataSet.GetText(this._text);

			// The frame is widened by at least ADJUSTER_SIZE screen pixels, expressed in scale
			// units, so handle circles at the outermost points fit inside it.
			float v = coordConv.ConvScreenToScaleSize(ADJUSTER_SIZE);

			MarginsF margins = new MarginsF(v, v, v, v);

			margins = margins.Union(lineDataSet.GetMargin());

			if (!String.IsNullOrEmpty(text))
			{
				margins = margins.Union(this._textDataSet.GetMargin());
			}

			margins = margins.Union(this._startAnchorDataSet.GetMargin(lineDataSet.Width));
			margins = margins.Union(this._endAnchorDataSetDataSet.GetMargin(lineDataSet.Width));

			// During a drag the preview array is measured, so the frame follows the moving points.
			RectangleF ir = CoordUtil.ConvPointsToRect(this._editMovePoitns == null ? this._itemPoints : this._editMovePoitns);

			PointF[] pts = CoordUtil.ConvRectToPoints(ir);

			// For a rotated item, the rect is rebuilt from the rotated points themselves,
			// replacing the unrotated rect's corners.
			if (this.Angle != 0)
			{
				pts = CoordUtil.SpinPoints(this.SpinPoint, this._editMovePoitns == null ? this._itemPoints : this._editMovePoitns, this.Angle);
			}

			return CoordUtil.Inflate(CoordUtil.ConvPointsToRect(pts), margins);
		}

		/// <summary>
		/// 編集中のマウスカーソルを取得します。
		/// </summary>
		public override Cursor GetEditCursor(CoordConverter coordConv, Point location, bool mouseDown)
		{
			// With the button down, the hit target stays as it was and only the cursor shape is
			// chosen. With the button up, the target is recomputed first.
			Cursor cursor = CursorUtil.GetCursor(CursorType.Default);

			if (mouseDown)
			{
				switch (this._editMode)
				{
					case PolyLineItem.edit_mode.AddPoint:
						cursor = CursorUtil.GetCursor(CursorType.AddPointDn);
						break;
					case PolyLineItem.edit_mode.Bezie:
						if (0 <= this._editTargetIndex)
						{
							cursor = CursorUtil.GetCursor(CursorType.BezieDn);
						}
						break;
					case PolyLineItem.edit_mode.BezieL:
						if (0 <= this._editTargetIndex)
						{
							cursor = CursorUtil.GetCursor(CursorType.BezieLDn);
						}
						break;
					default:
						if (0 <= this._editTargetIndex)
						{
							cursor = CursorUtil.GetCursor(CursorType.CrossDn);
						}
						break;
				}
			}
			else
			{
				// Hit-test order: in the anchor group holding the selection, its two handles are
				// tried before the anchor. The first circle containing the cursor wins and ends
				// the loop. A handle that coincides with its anchor is skipped, so a click there
				// hits the anchor.
				this._editTargetIndex = -1;

				if (this._editAdjusterPoints != null)
				{
					for (int i = 0; i < this._editAdjusterPoints.Length; i += 3)
					{
						int k = i + 1;
						int j = i - 1;

						if ((i == this._editSelectIndex) || (j == this._editSelectIndex) || (k == this._editSelectIndex))
						{
							if (k < this._editAdjusterPoints.Length - 1 && this._editAdjusterPoints[i] != this._editAdjusterPoints[k])
							{
								PointF p = coordConv.ConvScaleToScreenPoint(this._editAdjusterPoints[k]);
								RectangleF r = new RectangleF(p.X - ADJUSTER_CENTER, p.Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);
								if (r.Contains(location))
								{
									this._editTargetIndex = k;
									break;
								}
							}

							if (0 < j && this._editAdjusterPoints[i] != this._editAdjusterPoints[j])
							{
								PointF p = coordConv.ConvScaleToScreenPoint(this._editAdjusterPoints[j]);
								RectangleF r = new RectangleF(p.X - ADJUSTER_CENTER, p.Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);
								if (r.Contains(location))
								{
									this._editTargetIndex = j;
									break;
								}
							}
						}

						// The anchor itself is tested in every group, whether or not it holds the
						// selection.
						PointF pt = coordConv.ConvScaleToScreenPoint(this._editAdjusterPoints[i]);
						RectangleF rc = new RectangleF(pt.X - ADJUSTER_CENTER, pt.Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

						if (rc.Contains(location))
						{
							this._editTargetIndex = i;
							break;
						}
					}
				}

				// In Bezie and BezieL the special cursor appears only over a point. AddPoint shows
				// its cursor everywhere.
				switch (this._editMode)
				{
					case PolyLineItem.edit_mode.AddPoint:
						cursor = CursorUtil.GetCursor(CursorType.AddPointUp);
						break;
					case PolyLineItem.edit_mode.Bezie:
						if (0 <= this._editTargetIndex)
						{
							cursor = CursorUtil.GetCursor(CursorType.BezieUp);
						}
						break;
					case PolyLineItem.edit_mode.BezieL:
						if (0 <= this._editTargetIndex)
						{
							cursor = CursorUtil.GetCursor(CursorType.BezieLUp);
						}
						break;
					default:
						if (0 <= this._editTargetIndex)
						{
							cursor = CursorUtil.GetCursor(CursorType.CrossUp);
						}
						break;
				}
			}

			return cursor;
		}

		/// <summary>
		/// ポイントを移動させたポイント配列を作成します。
		/// </summary>
		/// <param name="panel">描画パネル</param>
		/// <param name="coordConv">座標コンバータのインスタンス</param>
		/// <param name="pt">移動先の座標</param>
		/// <returns>生成したポイント配列</returns>
		public virtual PointF[] MovePoint(IDrawPanel panel, CoordConverter coordConv, PointF pt)
		{
			PointF pts = pt;

			// Works on a copy, so _itemPoints stays untouched. Callers decide whether to commit
			// the result or keep it as a preview.
			PointF[] points = new PointF[this._itemPoints.Length];
			Array.Copy(this._itemPoints, points, this._itemPoints.Length);

			int sel = this._editSelectIndex % 3;

			// The target is passed through panel.GetForcedPoint. For a rotated item it is then
			// rotated by -Angle about SpinPoint, into the unrotated coordinates that _itemPoints
			// uses.
			pts = panel.GetForcedPoint(pts);

			if (this.Angle != 0)
			{
				pts = CoordUtil.SpinPoint(this.SpinPoint, pts, -this.Angle);
			}

			// sel gives the role of the selected index: 0 an anchor, 1 the handle after anchor
			// index-1, 2 the handle before anchor index+1.
			switch (sel)
			{
				case 0:
					{
						int i = this._editSelectIndex;
						int k = this._editSelectIndex + 1;
						int j = this._editSelectIndex - 1;

						// i is the anchor, k its outgoing handle and j its incoming handle.
						switch (this._editMode)
						{
							case PolyLineItem.edit_mode.Bezie:
								// In Bezie mode, a handle that still lies on its anchor is pulled
								// out to the target, and the selection moves onto that handle. The
								// first and last anchors have only one handle. When both handles
								// are already apart from the anchor, nothing changes.
								if (i == 0)
								{
									if (points[i] == points[k])
									{
										points[k] = pts;
										this._editSelectIndex++;
									}
								}
								else if (i == (points.Length - 1))
								{
									if (points[i] == points[j])
									{
										points[j] = pts;
										this._editSelectIndex--;
									}
								}
								else if (points[i] == points[k])
								{
									// For an interior anchor, the opposite handle becomes the
									// target mirrored about the anchor. Example: anchor (10,10)
									// and target (14,12) give k = (14,12) and j = (6,8).
									points[k] = pts;
									points[j] = new PointF(points[i].X - (pts.X - points[i].X), points[i].Y - (pts.Y - points[i].Y));

									this._editSelectIndex++;
								}
								else if (points[i] == points[j])
								{
									// Same as above, but the incoming handle was the collapsed
									// one. It takes the target, and the outgoing handle takes the
									// mirror.
									points[k] = new PointF(points[i].X - (pts.X - points[i].X), points[i].Y - (pts.Y - points[i].Y));
									points[j] = pts;

									this._editSelectIndex--;
								}
								break;
							case PolyLineItem.edit_mode.BezieL:
								// BezieL pulls out one collapsed handle without moving the other
								// one.
								if (i == 0)
								{
									if (points[i] == points[k])
									{
										points[k] = pts;
										this._editSelectIndex++;
									}
								}
								else if (i == (points.Length - 1))
								{
									if (points[i] == points[j])
									{
										points[j] = pts;
										this._editSelectIndex--;
									}
								}
								else if (points[i] == points[k])
								{
									points[k] = pts;
									this._editSelectIndex++;
								}
								else if (points[i] == points[j])
								{
									points[j] = pts;
									this._editSelectIndex--;
								}
								break;
							default:
								{
									// Default mode moves the anchor and shifts both of its handles
									// by the same offset, so the curve keeps its shape around the
									// anchor. Example: moving the anchor from (10,10) to (12,15)
									// gives dx=-2, dy=-5, and a handle at (13,10) goes to (15,15).
									float dx = points[i].X - pts.X;
									float dy = points[i].Y - pts.Y;

									points[i] = pts;

									if (k < points.Length)
									{
										points[k].X -= dx;
										points[k].Y -= dy;
									}

									// j is -1 only for the first anchor, so this skips that
									// anchor's missing incoming handle.
									if (0 < j)
									{
										points[j].X -= dx;
										points[j].Y -= dy;
									}
								}
								break;
						}
					}
					break;
				case 1:
					{
						// The selected point is the handle after anchor i. j is the handle on the
						// anchor's other side, or -1 when i is the first anchor.
						int i = this._editSelectIndex - 1;
						int k = this._editSelectIndex;
						int j = this._editSelectIndex - 2;

						switch (this._editMode)
						{
							case PolyLineItem.edit_mode.Bezie:
								// Bezie mirrors the opposite handle about the anchor, giving a
								// symmetric joint. BezieL moves only this handle.
								points[k] = pts;
								if (0 < j)
								{
									points[j] = new PointF(points[i].X - (pts.X - points[i].X), points[i].Y - (pts.Y - points[i].Y));
								}
								break;
							case PolyLineItem.edit_mode.BezieL:
								points[k] = pts;
								break;
							default:
								{
									// Default mode turns the opposite handle about the anchor by
									// the angle CoordUtil.GetAngle returns for the old and new
									// handle positions. The handle keeps its distance from the
									// anchor. The angle is read before points[k] is overwritten.
									float ang = CoordUtil.GetAngle(points[i], points[k], pts);

									points[k] = pts;

									if (0 < j)
									{
										points[j] = CoordUtil.SpinPoint(points[i], points[j], ang);
									}
								}
								break;
						}
					}
					break;
				case 2:
					{
						// Mirror of case 1: the selected point is the handle before anchor i. k is
						// the handle beyond that anchor, which lies past the array when i is the
						// last anchor.
						int i = this._editSelectIndex + 1;
						int k = this._editSelectIndex + 2;
						int j = this._editSelectIndex;

						switch (this._editMode)
						{
							case PolyLineItem.edit_mode.Bezie:
								if (k < points.Length)
								{
									points[k] = new PointF(points[i].X - (pts.X - points[i].X), points[i].Y - (pts.Y - points[i].Y));
								}
								points[j] = pts;
								break;
							case PolyLineItem.edit_mode.BezieL:
								points[j] = pts;
								break;
							default:
								{
									// The angle uses the dragged handle's old position at j, read
									// before it is replaced.
									float ang = CoordUtil.GetAngle(points[i], points[j], pts);

									if (k < points.Length)
									{
										points[k] = CoordUtil.SpinPoint(points[i], points[k], ang);
									}

									points[j] = pts;
								}
								break;
						}
					}
					break;
			}

			return points;
		}

		/// <summary>
		/// ポイントを削除したポイント配列を作成します。
		/// </summary>
		/// <param name="coordConv">座標コンバータのインスタンス</param>
		/// <returns>生成したポイント配列</returns>
		public virtual PointF[] RemovePoint(CoordConverter coordConv)
		{
			// Returns null, removing nothing, when there is no selection or the index is past the
			// array.
			if (this._editSelectIndex < 0 || this._itemPoints.Length <= this._editSelectIndex)
			{
				return null;
			}

			PointF[] points = null;

			int sel = this._editSelectIndex % 3;

			switch (sel)
			{
				case 0:
					// Removing an anchor also removes two handles, and this needs at least three
					// anchors (7 points). With two anchors (4 points), nothing is removed.
					if (this._itemPoints.Length <= 4)
					{
						return null;
					}

					points = new PointF[this._itemPoints.Length - 3];

					int j = 0;

					// For an interior anchor, the anchor and its own handles i-1 and i+1 are
					// removed, and the neighbours' remaining handles form the joined segment.
					// Example: A,a1,b0,B,b1,c0,C with B at index 3 selected becomes A,a1,c0,C.
					int i = this._editSelectIndex;
					int k = i + 1;
					int m = i - 1;

					// For the last anchor, k falls past the end, so the previous anchor's outgoing
					// handle (i-2) is removed instead. For the first anchor, m would be -1, so the
					// next anchor's incoming handle (i+2) is removed, and that anchor becomes the
					// first.
					if (this._itemPoints.Length <= k)
					{
						k = i - 2;
					}

					if (m < 0)
					{
						m = i + 2;
					}

					for (int n = 0; n < this._itemPoints.Length; n++)
					{
						if (n != i && n != k && n != m)
						{
							points[j++] = this._itemPoints[n];
						}

						// Stops as soon as the shorter array is full.
						if (points.Length <= j)
						{
							break;
						}
					}
					break;
				case 1:
					// Deleting a handle moves it onto its anchor, which straightens that side of
					// the curve. The array length stays the same.
					points = new PointF[this._itemPoints.Length];
					Array.Copy(this._itemPoints, points, this._itemPoints.Length);

					points[this._editSelectIndex] = this._itemPoints[this._editSelectIndex - 1];
					break;
				case 2:
					points = new PointF[this._itemPoints.Length];
					Array.Copy(this._itemPoints, points, this._itemPoints.Length);

					points[this._editSelectIndex] = this._itemPoints[this._editSelectIndex + 1];
					break;
			}

			// When points were removed from the end, the selection is clamped to the new last
			// index, the new final anchor.
			if (points.Length - 1 < this._editSelectIndex)
			{
				this._editSelectIndex = points.Length - 1;
			}

			return points;
		}

		/// <summary>
		/// ポイントを追加したポイント配列を作成します。
		/// </summary>
		/// <param name="panel">描画パネル</param>
		/// <param name="coordConv">座標コンバータのインスタンス</param>
		/// <param name="pt">追加先の座標</param>
		/// <returns>生成したポイント配列</returns>
		public virtual PointF[] AddPoint(IDrawPanel panel, CoordConverter coordConv, PointF pt)
		{
			// The "beziers" selector is loaded with the curve points in UpdateSelector and reports
			// which segment a point lies near. Without it, nothing can be inserted.
			Selector sebiers = (from n in this._selectorList where n.Name == "beziers" select n).FirstOrDefault();

			if (sebiers == null)
			{
				return null;
			}

			// The hit tolerance is ADJUSTER_CENTER screen pixels in scale units, or the line width
			// when that is wider.
			float v = coordConv.ConvScreenToScaleSize(ADJUSTER_CENTER);

			if (v < this._lineDataSet.Width)
			{
				v = this._lineDataSet.Width;
			}

			int sel = sebiers.Contains(pt, v);

			if (sel < 0)
			{
				return null;
			}

			// Three new points make up one anchor and its two handles, all at the same place.
			PointF[] points = new PointF[this._itemPoints.Length + 3];

			// The inserted anchor goes through GetForcedPoint and unrotation as in MovePoint. The
			// segment hit test above used the unadjusted pt.
			PointF p = panel.GetForcedPoint(pt);

			if (this.Angle != 0)
			{
				p = CoordUtil.SpinPoint(this.SpinPoint, p, -this.Angle);
			}

			int s = 0;
			int k = 0;
			// For each segment the loop copies the anchor and its outgoing handle. In segment sel
			// it then inserts the new anchor group, followed by that segment's incoming handle.
			// Example: A,a1,b0,B hit in segment 0 becomes A,a1,P,P,P,b0,B, and the selection goes
			// to index 3, the new anchor.
			for (int i = 0; i < this._itemPoints.Length - 1; i += 3)
			{
				points[k++] = this._itemPoints[i];
				points[k++] = this._itemPoints[i + 1];

				if (s == sel)
				{
					points[k++] = p;
					this._editSelectIndex = k;
					points[k++] = p;
					points[k++] = p;
				}

				points[k++] = this._itemPoints[i + 2];

				s++;
			}

			// The loop only walks segment starts, so the final anchor is copied here.
			points[k] = this._itemPoints[this._itemPoints.Length - 1];

			return points;
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// デフォールトコンストラクタ
		/// </summary>
		public PolyLineItem()
		{
			// 派生クラスで実装してください
		}

		/// <summary>
		/// IDataReaderのインスタンスを引数に取るコンストラクタ
		/// </summary>
		/// <param name="dataReader">IDataReaderのインスタンス</param>
		public PolyLineItem(IDataReader dataReader)
			: base(dataReader)
		{
			// 派生クラスで実装してください
		}

		/// <summary>
		/// シリアライズ処理を行うためのコンストラクタ
		/// </summary>
		/// <param name="info">SerializationInfo型のシリアライズ情報</param>
		/// <param name="context">StreamingContext型のシリアライズコンテキスト</param>
		public PolyLineItem(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// 派生クラスで実装してください
		}

		#endregion

		#region DrawItemBase メソッド

		/// <summary>
		/// 初期化処理
		/// </summary>
		protected override void Initialize()
		{
			// The point array starts empty, and OnPlace fills it.
			this._itemPoints = new PointF[] { };

			this._lineDataSet = new LineDataSet(0.5f, Color.Black, PenStyle.Solid, PenCap.Flat);
			this._startAnchorDataSet = new AnchorDataSet();
			this._endAnchorDataSetDataSet = new AnchorDataSet();

			// By default, text on the line is centered, with zero margins and a 10-point font.
			this._textDataSet = new TextDataSet(
				new LineDataSet(0.0f, Color.Black, PenStyle.Solid, PenCap.Round),
				new FillDataSet(Color.Black, Color.Gray, BrushStyle.Solid),
				new Font("MS UI Gothic", 10.0f),
				new MarginsF(0.0f, 0.0f, 0.0f, 0.0f),
				StringAlignment.Center
			);
			this._text = String.Empty;

			// The datasets are created before base.Initialize. SetEventHandle subscribes to them,
			// so they must exist by the time it runs.
			base.Initialize();

			// 継承設定情報
			this.InheritanceDataSet.Status = InheritanceStatus.Default;
			// GetLineDataSet, GetTextDataSet and GetText resolve the effective settings through
			// these inheritance flags wherever the item measures or draws.
			this.InheritanceDataSet.LineDataSet = InheritanceLineDataSet.Default;
			this.InheritanceDataSet.TextDataSet = InheritanceTextDataSet.Default;

			// カスタムエディット
			this.CanCustomEdit = true;
		}

		/// <summary>
		/// イベントハンドルの設定
		/// </summary>
		protected override void SetEventHandle()
		{
			// These handlers keep bounds, selectors and repainting in step when a dataset's own
			// properties change. The setters below move the subscriptions when a dataset is
			// replaced.
			base.SetEventHandle();

			// LineDataSet
			this._lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.lineDataSet_PropertyChanged);

			// StartAnchorDataSet
			this._startAnchorDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.startAnchorDataSet_PropertyChanged);

			// EndAnchorDataSetDataSet
			this._endAnchorDataSetDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.endAnchorDataSetDataSet_PropertyChanged);

			// TextDataSet
			this._textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.textDataSet_PropertyChanged);
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~PolyLineItem()
		{
			// On the finalizer path, Dispose(false) only clears references.
			Dispose(false);
		}

		/// <summary>
		/// 配置種類
		/// </summary>
		public override PlaceStyle PlaceStyle
		{
			get
			{
				return PlaceStyle.PolyLine;
			}
		}


		/// <summary>
		/// 表示矩形
		/// </summary>
		[Description("アイテムの矩形を取得または設定します。"), Category("アイテム")]
		public override RectangleF ItemRect
		{
			get
			{
				return base.ItemRect;
			}
			set
			{
				// Each point keeps its offset from the old rect's top-left, scaled by the width
				// and height ratios. A zero old or new dimension leaves that ratio at 1. Example:
				// old X=0, W=10 and new X=5, W=20 move x=4 to 5 + 4*2 = 13.
				if (this._itemRect != value)
				{
					float mlpw = 1.0f;
					float mlph = 1.0f;
					if (0.0 < value.Width && 0.0 < this._itemRect.Width)
					{
						mlpw = value.Width / this._itemRect.Width;
					}

					if (0.0 < value.Height && 0.0 < this._itemRect.Height)
					{
						mlph = value.Height / this._itemRect.Height;
					}

					if (this._itemPoints != null)
					{
						for (int i = 0; i < this._itemPoints.Length; i++)
						{
							this._itemPoints[i] = new PointF(value.X + (this._itemPoints[i].X - this._itemRect.X) * mlpw, value.Y + (this._itemPoints[i].Y - this._itemRect.Y) * mlph);
						}
					}

					// The points are moved before base.ItemRect is set, because the scaling reads
					// the old _itemRect.
					base.ItemRect = value;
				}
			}
		}

		/// <summary>
		/// 表示位置
		/// </summary>
		[Description("アイテムの位置を取得または設定します。"), TypeConverter(typeof(PropertyConverter.PointF_PropertyConverter)), Category("アイテム")]
		public override PointF Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				// Points move by the shift of the rect's top-left, read from ItemRect before
				// base.Location updates it.
				if (base.Location != value)
				{
					if (this._itemPoints != null)
					{
						for (int i = 0; i < this._itemPoints.Length; i++)
						{
							this._itemPoints[i] = new PointF(value.X + (this._itemPoints[i].X - this.ItemRect.X), value.Y + (this._itemPoints[i].Y - this.ItemRect.Y));
						}
					}
					base.Location = value;
				}
			}
		}

		/// <summary>
		/// 表示サイズ
		/// </summary>
		[Description("アイテムのサイズを取得または設定します。"), TypeConverter(typeof(PropertyConverter.SizeF_PropertyConverter)), Category("アイテム")]
		public override SizeF Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				if (base.Size != value)
				{
					// Resizing keeps the top-left fixed, and points scale about it with the same
					// ratio rule as ItemRect.
					float mlpw = (0.0 < value.Width && 0.0 < this._itemRect.Width) ? value.Width / this._itemRect.Width : 1.0f;
					float mlph = (0.0 < value.Height && 0.0 < this._itemRect.Height) ? value.Height / this._itemRect.Height : 1.0f;
					if (this._itemPoints != null)
					{
						for (int i = 0; i < this._itemPoints.Length; i++)
						{
							this._itemPoints[i] = new PointF(this._itemRect.X + (this._itemPoints[i].X - this._itemRect.X) * mlpw, this._itemRect.Y + (this._itemPoints[i].Y - this._itemRect.Y) * mlph);
						}
					}

					base.Size = value;
				}
			}
		}

		/// <summary>
		/// アイテムポイント配列
		/// </summary>
		[Description("アイテムのポイントを取得または設定します"), Category("アイテム")]
		public virtual PointF[] ItemPoints
		{
			get
			{
				return _itemPoints;
			}
			set
			{
				// Arrays with fewer than 3 points are ignored, and no event is raised.
				if (3 <= value.Length)
				{
					PointF[] saveItemPoints = this._itemPoints;

					// The old repaint area is captured before the change, so the union below
					// covers both the old and the new shape.
					RectangleF orgRect = GetRefleshBounds();

					this._itemPoints = value;
					// The rect comes from the points via ConvBeziersToRect. The spin point,
					// bounds, selectors and adjusters that follow all depend on it, so this step
					// must come first.
					this._itemRect = JsDrawControl.Util.CoordUtil.ConvBeziersToRect(this._itemPoints);

					// 回転情報再設定
					SetSpinPoint();

					// 描画範囲更新
					UpdateBounds();

					// セレクター更新
					UpdateSelector();

					// アジャスター更新
					UpdateAdjuster();

					orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

					// Listeners receive the new and previous arrays. Then only the union of the
					// old and new areas is repainted.
					OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ItemPoints", new DataBox(value), new DataBox(saveItemPoints)));

					// 再描画
					Reflesh(orgRect);
				}
			}
		}



		/// <summary>
		/// Line描画情報
		/// </summary>
		[Description("アイテムのラインデータセットを取得または設定します。"), Category("描画")]
		public virtual LineDataSet LineDataSet
		{
			get
			{
				return _lineDataSet;
			}
			set
			{
				// Unsubscribing from the old dataset and subscribing to the new one ties
				// lineDataSet_PropertyChanged only to the dataset in use. A null value leaves no
				// subscription.
				if (!object.Equals(this._lineDataSet, value))
				{
					if (this._lineDataSet != null)
					{
						this._lineDataSet.PropertyChanged -= new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.lineDataSet_PropertyChanged);
					}

					LineDataSet saveLineDataSet = this._lineDataSet;

					RectangleF orgRect = GetRefleshBounds();

					this._lineDataSet = value;

					if (this._lineDataSet != null)
					{
						this._lineDataSet.PropertyChanged += new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.lineDataSet_PropertyChanged);
					}

					// 回転情報再設定
					SetSpinPoint();

					// 描画範囲更新
					UpdateBounds();

					// セレクター更新
					UpdateSelector();

					// アジャスター更新
					UpdateAdjuster();

					orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

					OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "LineDataSet", new DataBox(value), new DataBox(saveLineDataSet)));

					// 再描画
					Reflesh(orgRect);
				}
			}
		}

		/// <summary>
		/// AnchorDataSet描画情報
		/// </summary>
		[Description("アイテムの開始アンカーを取得または設定します。"), Category("描画")]
		public virtual AnchorDataSet StartAnchorDataSet
		{
			get
			{
				return _startAnchorDataSet;
			}
			set
			{
				// Same subscription swap as LineDataSet. Unlike LineDataSet, this setter does not
				// call SetSpinPoint.
				if (!object.Equals(this._startAnchorDataSet, value))
				{
					if (this._startAnchorDataSet != null)
					{
						this._startAnchorDataSet.PropertyChanged -= new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.startAnchorDataSet_PropertyChanged);
					}

					AnchorDataSet saveAnchorDataSet = this._startAnchorDataSet;

					RectangleF orgRect = GetRefleshBounds();

					this._startAnchorDataSet = value;

					if (this._startAnchorDataSet != null)
					{
						this._startAnchorDataSet.PropertyChanged += new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.startAnchorDataSet_PropertyChanged);
					}

					// 描画範囲更新
					UpdateBounds();

					// セレクター更新
					UpdateSelector();

					// アジャスター更新
					UpdateAdjuster();

					orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

					OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "StartAnchorDataSet", new DataBox(value), new DataBox(saveAnchorDataSet)));

					// 再描画
					Reflesh(orgRect);
				}
			}
		}

		/// <summary>
		/// AnchorDataSet描画情報
		/// </summary>
		[Description("アイテムの終了アンカーを取得または設定します。"), Category("描画")]
		public virtual AnchorDataSet EndAnchorDataSet
		{
			get
			{
				return _endAnchorDataSetDataSet;
			}
			set
			{
				// Same subscription swap, for the end anchor.
				if (!object.Equals(this._endAnchorDataSetDataSet, value))
				{
					if (this._endAnchorDataSetDataSet != null)
					{
						this._endAnchorDataSetDataSet.PropertyChanged -= new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.endAnchorDataSetDataSet_PropertyChanged);
					}

					AnchorDataSet saveAnchorDataSet = this._endAnchorDataSetDataSet;

					RectangleF orgRect = GetRefleshBounds();

					this._endAnchorDataSetDataSet = value;

					if (this._endAnchorDataSetDataSet != null)
					{
						this._endAnchorDataSetDataSet.PropertyChanged += new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.endAnchorDataSetDataSet_PropertyChanged);
					}

					// 描画範囲更新
					UpdateBounds();

					// セレクター更新
					UpdateSelector();

					// アジャスター更新
					UpdateAdjuster();

					orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

					OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "EndAnchorDataSet", new DataBox(value), new DataBox(saveAnchorDataSet)));

					// 再描画
					Reflesh(orgRect);
				}
			}
		}

		/// <summary>
		/// 文字列情報
		/// </summary>
		[Description("アイテムのテキストデータセットを取得または設定します。"), Category("描画")]
		public virtual TextDataSet TextDataSet
		{
			get
			{
				return _textDataSet;
			}
			set
			{
				// Same swap. The selector update also resizes the text hit rect from the new
				// padding.
				if (!object.Equals(this._textDataSet, value))
				{
					if (this._textDataSet != null)
					{
						this._textDataSet.PropertyChanged -= new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.textDataSet_PropertyChanged);
					}

					TextDataSet saveTextDataSet = this._textDataSet;

					RectangleF orgRect = GetRefleshBounds();

					this._textDataSet = value;

					if (this._textDataSet != null)
					{
						this._textDataSet.PropertyChanged += new JsDrawControl.DataSet.DataSetPropertyChanged_EventHandler(this.textDataSet_PropertyChanged);
					}

					// 回転情報再設定
					SetSpinPoint();

					this.UpdateBounds();
					this.UpdateSelector();
					this.UpdateAdjuster();

					orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

					OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet", new DataBox(value), new DataBox(saveTextDataSet)));

					// 再描画
					Reflesh(orgRect);
				}
			}
		}

		/// <summary>
		/// 文字列情報
		/// </summary>
		[Description("アイテムのテキストを取得または設定します。"), Category("描画")]
		public virtual string Text
		{
			get
			{
				return _text;
			}
			set
			{
				// Only the change event and a full repaint follow. Bounds and selectors are not
				// recomputed here.
				if (!object.Equals(this._text, value))
				{
					string saveText = this._text;

					this._text = value;

					OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Text", new DataBox(value), new DataBox(saveText)));

					// 再描画
					Reflesh();
				}
			}
		}

		// 一時保存用
		protected PointF[] _saveItemPoints;

		/// <summary>
		/// 移動移動ポイント配列保存用
		/// </summary>
		[Browsable(false)]
		public virtual PointF[] SaveItemPoints
		{
			get
			{
				return this._saveItemPoints;
			}
			set
			{
				this._saveItemPoints = value;
			}
		}


		/// <summary>
		/// アイテムポイントを設定します
		/// </summary>
		/// <param name="points">ポイント配列</param>
		protected virtual void SetItemPoints(PointF[] points)
		{
			// ポイント更新
			if (this._itemPoints != null)
			{
				// The caller's array is copied, so it is never stored.
				PointF[] ps = new PointF[points.Length];
				Array.Copy(points, ps, points.Length);

				if (this.Angle != 0)
				{
					// For a rotated item, every point is shifted by the size
					// GetSpinAdjustmentItemSize returns for the current spin point and the new
					// points' bezier rect. This happens before the ItemPoints setter recomputes
					// the rect and spin point.
					SizeF s = GetSpinAdjustmentItemSize(this.SpinPoint, CoordUtil.ConvBeziersToRect(points));

					for (int i = 0; i < points.Length; i++)
					{
						ps[i].X += s.Width;
						ps[i].Y += s.Height;
					}
				}

				// Assigning through the setter runs the full refresh and raises the change event.
				this.ItemPoints = ps;
			}
		}

		/// <summary>
		/// シリアライズ情報をセットします。
		/// </summary>
		/// <param name="info">SerializationInfo型のシリアライズ情報</param>
		/// <param name="context">StreamingContext型のシリアライズコンテキスト</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// アイテムのアジャスター移動開始処理を行います。
		/// </summary>
		/// <param name="moveAdjuster">移動アジャスター</param>
		/// <param name="selectedItemRect">選択中のアイテム矩形</param>
		protected override void BeginAdjusterMove(IAdjuster moveAdjuster, RectangleF selectedItemRect)
		{
			base.BeginAdjusterMove(moveAdjuster, selectedItemRect);

			// The snapshot is taken after the base starts the move, so RollbackAdjusterMove can
			// restore these exact points if the move is cancelled.
			this._saveItemPoints = new PointF[this._itemPoints.Length];
			Array.Copy(this._itemPoints, this._saveItemPoints, this._itemPoints.Length);
		}

		/// <summary>
		/// アイテムのアジャスター移動ロールバック処理を行います。
		/// </summary>
		protected override void RollbackAdjusterMove()
		{
			// There is nothing to restore unless a move has begun.
			if (!AdjusterMoveFlag)
			{
				return;
			}

			this.ItemPoints = this._saveItemPoints;

			base.RollbackAdjusterMove();
		}

		/// <summary>
		/// グループ関連アイテムの配置を更新します。
		/// </summary>
		/// <param name="groupItem">グループアイテム</param>
		/// <param name="moveItemRect">移動前のアイテム矩形</param>
		/// <returns>移動前のグループ関連アイテム矩形</returns>
		protected override RectangleF SyncroGroupItem(IGroupItem groupItem, RectangleF moveItemRect)
		{
			RectangleF orgRect = moveItemRect;
			// The base group sync runs only for an unrotated item. A rotated item returns the rect
			// it was given.
			if (this._angle == 0.0f)
			{
				orgRect = base.SyncroGroupItem(groupItem, moveItemRect);
			}

			return orgRect;
		}

		/// <summary>
		/// アイテムのアジャスターを移動に伴いの編集を行います。
		/// </summary>
		/// <param name="e">アジャスターを移動のイベントパラメータ</param>
		protected override void OnPlaceAdjuster(ItemPlaceAdjusterEventArgs e)
		{
			switch (e.Adjuster.AdjusterType)
			{
				// Edit
				case AdjusterType.LeftTop:
				case AdjusterType.LeftMid:
				case AdjusterType.LeftBtm:
				case AdjusterType.MiddleTop:
				case AdjusterType.MiddleBtm:
				case AdjusterType.RightTop:
				case AdjusterType.RightMid:
				case AdjusterType.RightBtm:
					// Resizing a rotated item in a synced group: the saved points are rotated to
					// where they were drawn and scaled by the ratio of the new rect to the saved
					// one. They are then rotated back by the saved angle about the equally scaled
					// spin point. Coordinates are multiplied directly, so scaling is about the
					// origin. Example: width 100 to 150 gives mlpW = 1.5. e.ItemRect then takes
					// the rect these points produce.
					if (e.SyncGroupItem != null && this._angle != 0.0f)
					{
						// 回転情報
						PointF[] p = CoordUtil.SpinPoints(this._saveSpinPoint, this._saveItemPoints, this._saveAngle);

						// 倍率
						float mlpW = e.ItemRect.Width / e.Adjuster.Parent.SaveItemRect.Width;
						float mlpH = e.ItemRect.Height / e.Adjuster.Parent.SaveItemRect.Height;

						// ポイント倍率
						for (int i = 0; i < p.Length; i++)
						{
							p[i].X = p[i].X * mlpW;
							p[i].Y = p[i].Y * mlpH;
						}

						// 回転中心
						PointF sp = new PointF(this._saveSpinPoint.X * mlpW, this._saveSpinPoint.Y * mlpH);

						// ポイント算出
						this.ItemPoints = CoordUtil.SpinPoints(sp, p, -this._saveAngle);


						// Rectangle再設定
						e.ItemRect = this._itemRect;
					}
					break;
				// Moving, spinning and selector adjusters are left to the base.
				case AdjusterType.Move:
					break;
				case AdjusterType.Spin:
					break;
				// Selector
				case AdjusterType.Point:
					break;
				case AdjusterType.Free:
					break;
			}

			base.OnPlaceAdjuster(e);
		}

		/// <summary>
		/// 引数で指定した座標位置がアイテム上かを返します。
		/// </summary>
		/// <param name="pt">座標位置</param>
		/// <param name="r">半径(この範囲内にアイテムが存在すればTrueを返す)</param>
		/// <returns>座標位置がアイテム上かを示すBoolean値</returns>
		public override bool Contains(PointF pt, float r)
		{
			bool cont = false;
			LineDataSet lineDataSet = this.InheritanceDataSet.GetLineDataSet(this._lineDataSet);

			// The tolerance is half the effective line width, or r when that is larger.
			float w = lineDataSet.Width / 2.0f;

			if (w < r)
			{
				w = r;
			}

			if (this._selectorList != null)
			{
				foreach (Selector item in this._selectorList)
				{
					if (item.Enabled)
					{
						switch (item.Name)
						{
							// Any hit on the curve counts. The inner break only leaves the switch;
							// the check below ends the loop.
							case "beziers":
								if (0 <= item.Contains(pt, w))
								{
									cont = true;
									break;
								}
								break;
							case "text":
								// The text area counts only when the text can be edited.
								if (this.CanTextEdit)
								{
									if (0 <= item.Contains(pt, w))
									{
										cont = true;
									}
								}
								break;
						}
					}

					if (cont)
					{
						break;
					}
				}
			}

			return cont;
		}

		/// <summary>
		/// 引数で指定した座標位置がアイテム上かを返します。(領域外エリア)
		/// </summary>
		/// <param name="pt">座標位置</param>
		/// <param name="r">半径(この範囲内にアイテムが存在すればTrueを返す)</param>
		/// <returns>座標位置がアイテム上かを示すBoolean値</returns>
		public override bool ContainsExclusionSubArea(PointF pt, float r)
		{
			// Like Contains, but only the curve is tested, never the text area.
			bool cont = false;
			LineDataSet lineDataSet = this.InheritanceDataSet.GetLineDataSet(this._lineDataSet);

			float w = lineDataSet.Width / 2.0f;

			if (w < r)
			{
				w = r;
			}

			if (this._selectorList != null)
			{
				foreach (Selector item in this._selectorList)
				{
					if (item.Enabled)
					{
						switch (item.Name)
						{
							case "beziers":
								if (0 <= item.Contains(pt, w))
								{
									cont = true;
								}
								break;
						}
					}

					if (cont)
					{
						break;
					}
				}
			}

			return cont;
		}

		/// <summary>
		/// 引数で指定した矩形にアイテムが重なっているか判定します。
		/// </summary>
		/// <param name="rect">矩形情報</param>
		/// <returns>矩形にアイテムが重なっているか示す値</returns>
		public override OverLapType Overlap(RectangleF rect)
		{
			// Only the "beziers" selector sets the result. The loop stops at the first enabled
			// selector that leaves the result at None, so the method returns the curve's overlap
			// or None.
			OverLapType ol = OverLapType.None;

			if (this._selectorList != null)
			{
				foreach (Selector item in this._selectorList)
				{
					if (item.Enabled)
					{
						switch (item.Name)
						{
							case "beziers":
								ol = item.Overlap(rect);
								break;
						}

						if (ol == OverLapType.None)
						{
							break;
						}
					}
				}
			}

			return ol;
		}

		/// <summary>
		/// アイテムが利用する描画領域情報を更新します。
		/// </summary>
		public override void UpdateBounds()
		{
			LineDataSet lineDataSet = this.InheritanceDataSet.GetLineDataSet(this._lineDataSet);
			TextDataSet textDataSet = this.InheritanceDataSet.GetTextDataSet(this._textDataSet);

			string text = this.InheritanceDataSet.GetText(this._text);

			// Draw bounds grow by the union of the margins that the line, the text and both
			// anchors need. Text counts only when some is shown, and anchor margins are sized from
			// the line width. Item bounds use the bare rect.
			MarginsF margins = lineDataSet.GetMargin();

			if (!String.IsNullOrEmpty(text))
			{
				margins = margins.Union(textDataSet.GetMargin());
			}

			margins = margins.Union(this._startAnchorDataSet.GetMargin(lineDataSet.Width));
			margins = margins.Union(this._endAnchorDataSetDataSet.GetMargin(lineDataSet.Width));

			this._itemBounds = MakeBounds(this._itemRect);
			this._drawBounds = MakeBounds(CoordUtil.Inflate(this._itemRect, margins));
		}

		/// <summary>
		/// 配置中のマウスカーソルを取得します。
		/// </summary>
		public override Cursor GetPlaceCursor(bool mouseDown)
		{
			Cursor cursor = Cursors.Default;

			if (mouseDown)
			{
				cursor = CursorUtil.GetCursor(CursorType.ItemPolyLineDn);
			}
			else
			{
				cursor = CursorUtil.GetCursor(CursorType.ItemPolyLineUp);
			}

			return cursor;
		}

		/// <summary>
		/// セレクターを作成します。
		/// </summary>
		protected override void CreateSelector()
		{
			// "beziers" is added first, so loops over _selectorList test the curve before the text
			// area.
			this._selectorList.Add(new Selector(this, SelectPointType.Beziers, "beziers"));
			this._selectorList.Add(new Selector(this, SelectPointType.Rectangle, "text"));
		}

		/// <summary>
		/// セレクターを更新します。
		/// </summary>
		public override void UpdateSelector()
		{
			// There is nothing to update before the item has points.
			if (this._itemPoints == null || this._itemPoints.Length == 0)
			{
				return;
			}

			TextDataSet textDataSet = this.InheritanceDataSet.GetTextDataSet(this._textDataSet);

			foreach (Selector item in this._selectorList)
			{
				switch (item.Name)
				{
					case "beziers":
						item.SetSelectPoints(this._itemPoints);
						break;
					case "text":
						if (textDataSet != null)
						{
							// The text hit area is the item rect shrunk by the text padding.
							item.SetSelectRect(CoordUtil.Dwindle(this._itemRect, textDataSet.Padding));
						}
						break;
				}
			}
		}

		#endregion

		#region IDrawItem メソッド

		#region Eventハンドラ

		/// <summary>
		/// シリアライズ時に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="e">SerializeEventArgsのインスタンス</param>
		protected override void OnSerialize(SerializeEventArgs e)
		{
			base.OnSerialize(e);

			// Base fields are written first, then each field of this class under its own column
			// ID.
			e.Writer.Write(SPD_LINEDATASET, this._lineDataSet);
			e.Writer.Write(SPD_STARTANCHORDATASET, this._startAnchorDataSet);
			e.Writer.Write(SPD_ENDANCHORDATASETDATASET, this._endAnchorDataSetDataSet);
			e.Writer.Write(SPD_TEXTDATASET, this._textDataSet);
			e.Writer.Write(SPD_TEXT, this._text);
			e.Writer.Write(SPD_ITEMPOINTS, this._itemPoints);
		}

		/// <summary>
		/// デシリアライズ時に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="e">DeSerializeEventArgsのインスタンス</param>
		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			switch (e.Column.ColumnID)
			{
				// Values go straight into the fields, bypassing the setters, so no events,
				// subscriptions or bounds updates happen here. An as-cast gives null when the
				// stored value has another type. IDs not handled here are passed to the base.
				case SPD_LINEDATASET:
					this._lineDataSet = e.Value.GetCustomValue() as LineDataSet;
					break;
				case SPD_STARTANCHORDATASET:
					this._startAnchorDataSet = e.Value.GetCustomValue() as AnchorDataSet;
					break;
				case SPD_ENDANCHORDATASETDATASET:
					this._endAnchorDataSetDataSet = e.Value.GetCustomValue() as AnchorDataSet;
					break;
				case SPD_TEXTDATASET:
					this._textDataSet = e.Value.GetCustomValue() as TextDataSet;
					break;
				case SPD_TEXT:
					this._text = e.Value.GetStringValue();
					break;
				case SPD_ITEMPOINTS:
					this._itemPoints = e.Value.GetPointFArrayValue();
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}

		/// <summary>
		/// アイテムの配置時に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="e">ItemPlaceEvetArgsのインスタンス</param>
		protected override void OnPlace(ItemPlaceEvetArgs e)
		{
			if (e.PlaceData.DataType == IODataType.PointFArray)
			{
				PointF[] placePoints = e.PlaceData.GetPointFArrayValue();

				// ベジェ用ポイント配列に変換
				int length = placePoints.Length * 3 - 2;
				PointF[] beziers = new PointF[length];

				int k = 0;
				foreach (PointF p in placePoints)
				{
					// Every point except the first gets an incoming handle before it, and every
					// point except the last gets an outgoing handle after it.
					if (0 < k)
					{
						beziers[k++] = p;
					}

					beziers[k++] = p;

					if (k < length)
					{
						beziers[k++] = p;
					}
				}

				this.ItemPoints = beziers;
			}
			else
			{
				// The item can only be placed from a point array. Any other data cancels
				// placement.
				e.Cancel = true;
			}

			base.OnPlace(e);
		}

		/// <summary>
		/// アイテムの描画時に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="e">アイテムの描画時のイベントパラメータ</param>
		protected override void OnPaint(ItemPaintEventArgs e)
		{
			// Fewer than 3 points cannot form a segment, so nothing is drawn.
			if (this._itemPoints == null || this._itemPoints.Length < 3)
			{
				return;
			}

			PointF[] points = this._itemPoints;

			TextDataSet textDataSet = this.InheritanceDataSet.GetTextDataSet(this._textDataSet);
			LineDataSet lineDataSet = this.InheritanceDataSet.GetLineDataSet(this._lineDataSet);

			string text = this.InheritanceDataSet.GetText(this._text);

			// During a drag, the preview is drawn in place of the stored points.
			if (IsEditing && EditMovePoitns != null)
			{
				points = EditMovePoitns;
			}

			// 線の描画
			DrawUtil.DrawBeziers(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, lineDataSet, this._startAnchorDataSet, this._endAnchorDataSetDataSet, points);

			// テキストの描画
			if (!IsTextEditing && !String.IsNullOrEmpty(text))
			{
				// Text is skipped while it is being edited, and otherwise drawn inside the item
				// rect.
				DrawUtil.DrawString(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, textDataSet, text, this._itemRect);
			}

			base.OnPaint(e);
		}

		/// <summary>
		/// アイテムの配置枠の描画時に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="e">アイテムの配置枠の描画時のイベントパラメータ</param>
		protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e)
		{
			PointF[] points = e.PlaceData.GetPointFArrayValue();
			if (points == null || points.Length < 2)
			{
				return;
			}

			LineDataSet lineDataSet = this.InheritanceDataSet.GetLineDataSet(this._lineDataSet);

			// The placement preview draws the collected points as a plain polyline in the frame
			// line style. Anchors are sized from the item's own line width.
			DrawUtil.DrawPolyLine(e.ScreenGraphics, e.CoordConv, ScaleCoordDirection.ScaleToScreen, e.FrameDrawDataSet.LineDataSet, this._startAnchorDataSet, this._endAnchorDataSetDataSet, lineDataSet.Width, points);

			base.OnPaintPlaceFrame(e);
		}

		#endregion

		#region DataSet Eventハンドラ

		/// <summary>
		/// ラインデータセットのプロパティーが変更された際に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">DataSetPropertyChangedEventArgsのインスタンス</param>
		private void lineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// Old bounds are captured before UpdateBounds, so the repaint covers both extents. The
			// event name is prefixed with the dataset's name.
			RectangleF orgRect = GetRefleshBounds();

			// 描画範囲更新
			UpdateBounds();

			orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

			OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "LineDataSet." + e.PropertyName, e.NewValue, e.OldValue));

			// 再描画
			Reflesh(orgRect);
		}

		/// <summary>
		/// 終了アンカーのプロパティーが変更された際に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">DataSetPropertyChangedEventArgsのインスタンス</param>
		private void endAnchorDataSetDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// Same bounds-and-repaint sequence as for the line dataset, with the event name
			// prefixed "EndAnchorDataSet.".
			RectangleF orgRect = GetRefleshBounds();

			// 描画範囲更新
			UpdateBounds();

			orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

			OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "EndAnchorDataSet." + e.PropertyName, e.NewValue, e.OldValue));

			// 再描画
			Reflesh(orgRect);
		}

		/// <summary>
		/// 開始アンカーのプロパティーが変更された際に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">DataSetPropertyChangedEventArgsのインスタンス</param>
		private void startAnchorDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// Same sequence, with the event name prefixed "StartAnchorDataSet.".
			RectangleF orgRect = GetRefleshBounds();

			// 描画範囲更新
			UpdateBounds();

			orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

			OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "StartAnchorDataSet." + e.PropertyName, e.NewValue, e.OldValue));

			// 再描画
			Reflesh(orgRect);
		}

		/// <summary>
		/// テキストデータセットのプロパティーが変更された際に発生するイベントの処理を行います。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">DataSetPropertyChangedEventArgsのインスタンス</param>
		private void textDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// Text dataset changes also refresh the selectors, because the text hit rect depends
			// on the padding.
			RectangleF orgRect = GetRefleshBounds();

			// 描画範囲更新
			this.UpdateBounds();

			orgRect = CoordUtil.Union(orgRect, GetRefleshBounds());

			// セレクター更新
			this.UpdateSelector();

			OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet." + e.PropertyName, e.NewValue, e.OldValue));

			// 再描画
			Reflesh(orgRect);
		}

		#endregion

		/// <summary>
		/// リソースの解放
		/// </summary>
		/// <param name="disposing">Disposeメソッドからの場合はTrue、ファイナライザからの場合はFalse</param>
		protected override void Dispose(bool disposing)
		{
			// ポイントIO
			this._itemPoints = null;

			// 描画情報
			this._lineDataSet = null;
			this._textDataSet = null;

			// アンカー
			this._startAnchorDataSet = null;
			this._endAnchorDataSetDataSet = null;

			// Once _itemPoints is null, SetItemPoints does nothing, because it checks that field
			// first.
			base.Dispose(disposing);
		}

		#endregion

		#endregion
	}
}
