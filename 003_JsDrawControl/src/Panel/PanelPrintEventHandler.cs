/*
 * Panel print handler; shares PanelPaintEventArgs with paint and grid paint.
 */
namespace JsDrawControl.Panel
{
    public delegate void PanelPrint_EventHandler(object sender, PanelPaintEventArgs e);
}
