/*
 * Grid paint handler; shares PanelPaintEventArgs with paint and print handlers.
 */
namespace JsDrawControl.Panel
{
    public delegate void PanelGridPaint_EventHandler(object sender, PanelPaintEventArgs e);
}
