/*
 * Handler signature for adjuster placement, taking sender and ItemPlaceAdjusterEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemPlaceAdjuster_EventHandler(object sender, ItemPlaceAdjusterEventArgs e);
}
