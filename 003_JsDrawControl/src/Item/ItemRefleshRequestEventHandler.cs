/*
 * Handler signature for repaint requests, taking sender and ItemRefleshEventRequestArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemRefleshRequest_EventHandler(object sender, ItemRefleshEventRequestArgs e);
}
