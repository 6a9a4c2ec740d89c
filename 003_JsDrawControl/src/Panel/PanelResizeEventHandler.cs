/*
 * Handler signature for panel resize, taking sender and PanelResizeEventArgs.
 */
namespace JsDrawControl.Panel
{
    public delegate void PanelResize_EventHandler(object sender, PanelResizeEventArgs e);
}
