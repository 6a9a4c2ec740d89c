/*
 * Handler signature for group item removal, reusing ItemRemoveEventArgs with
 * ItemRemove_EventHandler.
 */
namespace JsDrawControl.Item
{
    public delegate void GroupItemRemove_EventHandler(object sender, ItemRemoveEventArgs e);
}
