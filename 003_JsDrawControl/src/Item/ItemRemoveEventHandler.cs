/*
 * Handler signature for item removal, taking sender and ItemRemoveEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemRemove_EventHandler(object sender, ItemRemoveEventArgs e);
}
