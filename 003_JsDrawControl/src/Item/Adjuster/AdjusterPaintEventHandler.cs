/*
 * Handler signature for adjuster paint requests, taking sender and AdjusterPaintEventArgs.
 */
using JsDrawControl.Item.Adjuster.EventArgs;

namespace JsDrawControl.Item.Adjuster
{
    public delegate void AdjusterPaint_EventHandler(object sender, AdjusterPaintEventArgs e);
}
