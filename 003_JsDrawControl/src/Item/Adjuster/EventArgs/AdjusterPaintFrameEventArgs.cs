/*
 * Bundles what a frame-painting handler needs into one object: the screen Graphics, a coordinate
 * converter, a data set, the selected item's rectangle, two mouse points, the drawing bounds and a
 * shortcut manager. The constructor copies each argument into its settable property without
 * checks, so null references pass through as given.
 */
using System.Drawing;
using JsDrawControl.DataSet;
using JsDrawControl.ShortCut;
using JsDrawControl.Util;

namespace JsDrawControl.Item.Adjuster.EventArgs {
	/// <summary>
	/// 外枠描画イベント引数
	/// </summary>
	public class AdjusterPaintFrameEventArgs {
		/// <summary>
		/// 描画対象のDrawControlのCreateGraphicsで取得したGraphicsオブジェクト
		/// </summary>
		public Graphics ScreenGraphics {
			set;
			get;
		}

		/// <summary>
		/// 座標変換クラス
		/// </summary>
		public CoordConverter CoordConv {
			set;
			get;
		}

		/// <summary>
		/// 図形データセット
		/// </summary>
		public DrawDataSet frameDrawDataSet {
			set;
			get;
		}

		/// <summary>
		/// 選択された図形の矩形
		/// </summary>
		public RectangleF SelectedItemRect {
			set;
			get;
		}

		public PointF MouseDownPoint {
			set;
			get;
		}

		/// <summary>
		/// マウスのロケーション
		/// </summary>
		public PointF MouseLocation {
			set;
			get;
		}

		/// <summary>
		/// 描画範囲
		/// </summary>
		public RectangleF DrawBounds {
			set;
			get;
		}

		public ShortCutManager shortCut {
			set;
			get;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdjusterPaintFrameEventArgs(
			  Graphics screenGraphics
			, CoordConverter coordConv
			, DrawDataSet frameDrawDataSet
			, RectangleF selectedItemRect
			, PointF mouseDownPoint
			, PointF mouseLocation
			, Rectangle drawBounds
			, ShortCutManager shortCut
		) {
			this.ScreenGraphics = screenGraphics;
			this.CoordConv = coordConv;
			this.frameDrawDataSet = frameDrawDataSet;
			this.SelectedItemRect = selectedItemRect;
			this.MouseDownPoint = mouseDownPoint;
			this.MouseLocation = mouseLocation;
			// The Rectangle argument widens implicitly to RectangleF, so DrawBounds starts with
			// whole-number values.
			this.DrawBounds = drawBounds;
			this.shortCut = shortCut;
		}
	}
}
