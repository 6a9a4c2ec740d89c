/*
 * Bundles the Graphics target, the coordinate converter and two bounds rectangles used when an
 * item's adjusters are painted; every value can also be set afterwards.
 */
using System;
using System.Drawing;

namespace JsDrawControl.Item
{
  //アイテムを描画する際に使用する引数情報
  public class ItemPaintAdjusterEventArgs : EventArgs
  {
    # region プロパティ

    public Graphics ItemGraphics { get; set; }

    public Util.CoordConverter CoordConv { get; set; }

    /// <summary>
    /// Holds the constructor's third argument, while ItemDrawBounds holds the fourth.
    /// </summary>
    public RectangleF ScaleDrawBounds { get; set; }

    public RectangleF ItemDrawBounds { get; set; }
    #endregion

    # region  コンストラク
    public ItemPaintAdjusterEventArgs(Graphics itemGraphics, Util.CoordConverter coordConv, RectangleF scaleDrawBounds,RectangleF itemDrBounds)
    {
      ItemGraphics = itemGraphics;
      CoordConv = coordConv;
      ScaleDrawBounds = scaleDrawBounds;
      ItemDrawBounds = itemDrBounds;
    }
    #endregion

  }

}
