/*
 * Handler signature for item clearing, taking sender and ItemClearEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemClear_EventHandler(object sender, ItemClearEventArgs e);
}
