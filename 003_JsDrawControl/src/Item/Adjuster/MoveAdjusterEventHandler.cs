/*
 * Handler signature for adjuster move requests, taking sender and MoveAdjusterEventArgs.
 */
using JsDrawControl.Item.Adjuster.EventArgs;

namespace JsDrawControl.Item.Adjuster
{
    public delegate void MoveAdjuster_EventHander(object sender, MoveAdjusterEventArgs e);
}
