/*
 * Handler signature for adjuster frame painting, taking sender and AdjusterPaintFrameEventArgs.
 */
using JsDrawControl.Item.Adjuster.EventArgs;

namespace JsDrawControl.Item.Adjuster
{
    public delegate void AdjusterPaintFrame_EventHandler(object sender, AdjusterPaintFrameEventArgs e);
}
