/*
 * Argument classes for item painting. ItemPaintEditEventArgs carries a screen Graphics and
 * screen-space bounds. ItemPaintEventArgs carries an item Graphics and item bounds. Both also
 * carry the CoordConverter and the scale-space bounds, and every property has a public setter.
 */
using System;
using System.Drawing;
using JsDrawControl.Util;

namespace JsDrawControl.Item {
    public class ItemPaintEditEventArgs : EventArgs {
        public Graphics ScreenGraphics { get; set; }
        public CoordConverter CoordConv { get; set; }
        public RectangleF ScaleDrawBounds { get; set; }
        public RectangleF ScreenDrawBounds { get; set; }

        public ItemPaintEditEventArgs(Graphics screenGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF screenDrawBounds) {
            this.ScreenGraphics = screenGraphics;
            this.CoordConv = coordConv;
            this.ScaleDrawBounds = scaleDrawBounds;
            this.ScreenDrawBounds = screenDrawBounds;
        }
    }
    public class ItemPaintEventArgs : EventArgs {
        public Graphics ItemGraphics { get; set; }
        public CoordConverter CoordConv { get; set; }
        public RectangleF ScaleDrawBounds { get; set; }
        public RectangleF ItemDrawBounds { get; set; }

        /// <summary>
        /// The itemDrBounds parameter is stored as ItemDrawBounds.
        /// </summary>
        public ItemPaintEventArgs(Graphics itemGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF itemDrBounds) {
            this.ItemGraphics = itemGraphics;
            this.CoordConv = coordConv;
            this.ScaleDrawBounds = scaleDrawBounds;
            this.ItemDrawBounds = itemDrBounds;
        }
    }
}
