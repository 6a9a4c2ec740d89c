/*
 * Holds everything a handler needs to draw an item's outline frame: a Graphics object, the
 * coordinate converter, the frame's DrawDataSet, the selected item's rectangle, the mouse-down and
 * current mouse points, the area to draw, and the shortcut manager. The constructor copies each
 * argument into a public property that has a setter, so handlers can read or replace any value.
 */
using System;
using System.Drawing;
using JsDrawControl.DataSet;
using JsDrawControl.ShortCut;
using JsDrawControl.Util;

namespace JsDrawControl.Item {
	/// <summary>
	/// アイテム外枠描画イベント引数
	/// </summary>
	public class ItemPaintFrameEventArgs : EventArgs {
		/// <summary>
		/// 描画対象のDrawControlのCreateGraphicsで取得したGraphicsオブジェクト
		/// </summary>
		public Graphics ScreenGraphics {
			// This class never disposes the Graphics, so its creator keeps that responsibility.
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
		/// 外枠の図形データセット
		/// </summary>
		public DrawDataSet FrameDrawDataSet {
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

		/// <summary>
		/// マウスダウン時の座標
		/// </summary>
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

		/// <summary>
		/// ショートカット管理クラス
		/// </summary>
		public ShortCutManager ShortCut {
			set;
			get;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ItemPaintFrameEventArgs(
			  Graphics screenGraphics
			, CoordConverter coordConv
			, DrawDataSet frameDrawDataSet
			, RectangleF selectedItemRect
			, PointF mouseDownPoint
			, PointF mouseLocation
			, RectangleF drawBounds
			, ShortCutManager shortCut
		) {
			// No argument is checked, so null references or empty rectangles pass through
			// unchanged to the handler.
			this.ScreenGraphics = screenGraphics;
			this.CoordConv = coordConv;
			this.FrameDrawDataSet = frameDrawDataSet;
			this.SelectedItemRect = selectedItemRect;
			this.MouseDownPoint = mouseDownPoint;
			this.MouseLocation = mouseLocation;
			this.DrawBounds = drawBounds;
			this.ShortCut = shortCut;
		}
	}
}
