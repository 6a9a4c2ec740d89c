/*
 * Handler signature for item adjuster moves, taking ItemMoveAdjusterEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemMoveAdjuster_EventHander(object sender, ItemMoveAdjusterEventArgs e);
}
