/*
 * Handler for group item find requests, taking ItemFindGroupItemRequestEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemFildGroupItemRequest_EventHandler(object sender, ItemFindGroupItemRequestEventArgs e);
}
