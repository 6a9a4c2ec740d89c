/*
 * Handler signature for item painting, taking sender and ItemPaintEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemPaint_EventHandler(object sender, ItemPaintEventArgs e);
}
