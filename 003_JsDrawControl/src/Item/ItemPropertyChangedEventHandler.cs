/*
 * Handler signature for item property changes, taking ItemPropertyChangedEventArgs.
 */
namespace JsDrawControl.Item
{
    public delegate void ItemPropertyChanged_EventHandler(object sender, ItemPropertyChangedEventArgs e);
}
