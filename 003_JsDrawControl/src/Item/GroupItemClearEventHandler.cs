/*
 * Handler signature for group item clearing, reusing ItemClearEventArgs with
 * ItemClear_EventHandler.
 */
namespace JsDrawControl.Item
{
    public delegate void GroupItemClear_EventHandler(object sender, ItemClearEventArgs e);
}
