/*
 * Handler signature for group item insertion, reusing ItemInsertEventArgs with
 * ItemInsert_EventHandler.
 */
namespace JsDrawControl.Item
{
    public delegate void GroupItemInsert_EventHandler(object sender, ItemInsertEventArgs e);
}
