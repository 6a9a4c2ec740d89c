/*
 * Handler for frame draw data set requests, taking ItemGetFrameDrawDataSetRequestArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemGetFrameDrawDataSetRequest_EventHandler(object sender, ItemGetFrameDrawDataSetRequestArgs e);
}
