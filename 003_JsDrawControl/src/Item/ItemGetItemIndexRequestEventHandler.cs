/*
 * Handler for item index requests, taking sender and ItemGetItemIndexEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemGetItemIndexRequest_EventHandler(object sender, ItemGetItemIndexEventArgs e);
}
