/*
 * Event data for painting the drawing screen: the Graphics to draw on, the coordinate converter,
 * and the area to paint in two forms, a floating-point logical rectangle and an integer screen
 * rectangle. The constructor stores the four values as given, and every property stays settable.
 */
using System;
using System.Drawing;

using JsDrawControl.Util;

namespace JsDrawControl
{
    /// <summary>
    /// 描画画面描画イベント情報を保持します。
    /// </summary>
    public class ScreenDrawEventArgs : EventArgs
    {
        /// <summary>
        /// 描画先情報を保持します。
        /// </summary>
        public System.Drawing.Graphics ScreenGraphics
        {
            get;
            set;
        }

        /// <summary>
        /// 座標変換を保持します。
        /// </summary>
        public JsDrawControl.Util.CoordConverter CoordConv
        {
            get;
            set;
        }

        /// <summary>
        /// 論理描画範囲を保持します。
        /// </summary>
        public System.Drawing.RectangleF ScaleDrawBounds
        {
            get;
            set;
        }

        /// <summary>
        /// 画面描画範囲を保持します。
        /// </summary>
        public System.Drawing.Rectangle ScreenDrawBounds
        {
            get;
            set;
        }

        /// <summary>
        /// 描画画面描画イベント情報をコンストラクトします。
        /// </summary>
        /// <param name="screenGraphics">描画先情報</param>
        /// <param name="coordConv">座標変換</param>
        /// <param name="scaleDrawBounds">論理描画範囲</param>
        /// <param name="screenDrawBounds">画面描画範囲</param>
        public ScreenDrawEventArgs(System.Drawing.Graphics screenGraphics, CoordConverter coordConv, System.Drawing.RectangleF scaleDrawBounds, System.Drawing.Rectangle screenDrawBounds)
        {
            // No conversion between ScaleDrawBounds and ScreenDrawBounds happens here; the caller
            // supplies both, and a handler can use CoordConv to relate them.
            ScreenGraphics = screenGraphics;
            CoordConv = coordConv;
            ScaleDrawBounds = scaleDrawBounds;
            ScreenDrawBounds = screenDrawBounds;
        }
    }
}
