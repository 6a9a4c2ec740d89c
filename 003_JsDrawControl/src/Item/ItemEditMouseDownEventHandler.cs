/*
 * Handler for mouse down during editing, taking ItemEditMouseEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemEditMouseDown_EventHandler(object sender, ItemEditMouseEventArgs e);
}
