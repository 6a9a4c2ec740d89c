/*
 * Handler for coordinate converter requests, taking ItemGetCoordConvRequestEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemGetCoordConverterRequest_EventHandler(object sender, ItemGetCoordConvRequestEventArgs e);
}
