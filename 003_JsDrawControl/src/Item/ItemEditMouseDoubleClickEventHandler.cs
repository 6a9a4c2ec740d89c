/*
 * Handler for double clicks during editing, taking ItemEditMouseEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemEditMouseDoubleClick_EventHandler(object sender, ItemEditMouseEventArgs e);
}
