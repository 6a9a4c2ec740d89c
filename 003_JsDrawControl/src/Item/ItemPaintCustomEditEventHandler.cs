/*
 * Handler signature for edit painting, taking sender and ItemPaintEditEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemPaintEdit_EventHandler(object sender, ItemPaintEditEventArgs e);
}
