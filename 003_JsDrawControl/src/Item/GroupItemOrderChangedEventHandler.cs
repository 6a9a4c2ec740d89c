/*
 * Handler signature for group order changes, reusing ItemOrderChangedEventArgs with
 * ItemOrderChanged_EventHandler.
 */
namespace JsDrawControl.Item
{
    public delegate void GroupItemOrderChanged_EventHandler(object sender, ItemOrderChangedEventArgs e);
}
