/*
 * Handler signature for panel repaint, taking sender and PanelRefleshEventArgs.
 */
namespace JsDrawControl.Panel
{
    public delegate void PanelReflesh_EventHandler(object sender, PanelRefleshEventArgs e);
}
