/*
 * Panel paint handler; shares PanelPaintEventArgs with grid paint and print.
 */
namespace JsDrawControl.Panel
{
    public delegate void PanelPaint_EventHandler(object sender, PanelPaintEventArgs e);
}
