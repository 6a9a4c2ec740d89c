/*
 * Handler signature for selection confirm requests, taking ItemSelectConfirmRequestEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemSelectConfirmRequest_EventHandler(object sender, ItemSelectConfirmRequestEventArgs e);
}
