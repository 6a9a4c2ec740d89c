/*
 * Handler for key down during editing; shares ItemKeyEventArgs with key up.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemEditKeyDown_EventHandler(object sender, ItemKeyEventArgs e);
}
