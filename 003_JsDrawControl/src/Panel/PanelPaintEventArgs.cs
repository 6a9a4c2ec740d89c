using System;
using System.Drawing;

namespace JsDrawControl.Panel
{
    /// <summary>
    /// パネルの描画要求イベント引数クラス
    /// </summary>
    public class PanelPaintEventArgs : EventArgs
    {
        /// <summary>
        /// パネルの描画に使われるグラフィックスを取得します。
        /// </summary>
        public Graphics PanelGraphics { get; set; }

        /// <summary>
        /// パネルの座標変換オブジェクトを取得します。
        /// </summary>
        public Util.CoordConverter CoordConv { get; set; }

        /// <summary>
        /// 倍率値に対応した描画範囲を取得します。
        /// 倍率値が１の場合は PanelRendStretchBounds と同値になります。
        /// </summary>
        public RectangleF ScaleDrawBounds { get; set; }

        /// <summary>
        /// ページ位置に対応した描画範囲を取得します。
        /// PanelRendStretchBounds.Left = PanelRendClipBounds.Left - ItemDrawBounds.Left
        /// PanelRendStretchBounds.Top = PanelRendClipBounds.Top - ItemDrawBounds.Top
        /// </summary>
        public RectangleF ItemDrawBounds { get; set; }

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="panelGraphics">描画に使われるグラフィックス</param>
        /// <param name="coordConv">座標変換オブジェクト</param>
        /// <param name="scaleDrawBounds">倍率値に対応した描画範囲</param>
        /// <param name="itemDrawBounds">ページ位置に対応した描画範囲</param>
        public PanelPaintEventArgs(Graphics panelGraphics, Util.CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF itemDrawBounds)
        {
            // Values are stored as given; ScaleDrawBounds equals the stretch bounds only when the
            // scale is 1.
            PanelGraphics = panelGraphics;
            CoordConv = coordConv;
            ScaleDrawBounds = scaleDrawBounds;
            ItemDrawBounds = itemDrawBounds;
        }

    }


}
