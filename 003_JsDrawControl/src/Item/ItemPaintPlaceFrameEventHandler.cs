/*
 * Handler signature for place frame painting, taking ItemPaintPlaceFrameEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemPaintPlaceFrame_EventHandler(object sender, ItemPaintPlaceFrameEventArgs e);
}
