/*
 * Handler signature for item frame painting, taking sender and ItemPaintFrameEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemPaintFrame_EventHandler(object sender, ItemPaintFrameEventArgs e);
}
