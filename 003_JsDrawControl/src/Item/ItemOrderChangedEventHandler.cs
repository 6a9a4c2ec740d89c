/*
 * Handler signature for item order changes, taking ItemOrderChangedEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemOrderChanged_EventHandler(object sender, ItemOrderChangedEventArgs e);
}
