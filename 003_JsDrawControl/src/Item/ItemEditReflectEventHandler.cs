/*
 * Handler signature for edit reflect, taking sender and ItemEditReflectEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemEditReflect_EventHandler(object sender, ItemEditReflectEventArgs e);
}
