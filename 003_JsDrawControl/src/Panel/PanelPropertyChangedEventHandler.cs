/*
 * Handler signature for panel property changes, taking PanelPropertyChangedEventArgs.
 */
namespace JsDrawControl.Panel
{
    public delegate void PanelPropertyChanged_EventHandler(object sender, PanelPropertyChangedEventArgs e);
}
