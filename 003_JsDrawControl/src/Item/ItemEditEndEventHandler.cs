/*
 * Handler signature for edit end, taking sender and ItemEditEndEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemEditEnd_EventHandler(object sender, ItemEditEndEventArgs e);
}
