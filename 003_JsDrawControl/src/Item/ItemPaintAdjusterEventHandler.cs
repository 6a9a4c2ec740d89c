/*
 * Handler signature for adjuster painting, taking sender and ItemPaintAdjusterEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemPaintAdjuster_EventHandler(object sender, ItemPaintAdjusterEventArgs e);
}
