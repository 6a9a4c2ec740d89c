/*
 * Handler signature for item insertion, taking sender and ItemInsertEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemInsert_EventHandler(object sender, ItemInsertEventArgs e);
}
