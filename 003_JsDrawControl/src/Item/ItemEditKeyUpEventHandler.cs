/*
 * Handler for key up during editing; shares ItemKeyEventArgs with key down.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemEditKeyUp_EventHandler(object sender, ItemKeyEventArgs e);
}
