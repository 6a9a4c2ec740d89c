/*
 * Handler signature for data set property changes, taking sender and
 * DataSetPropertyChangedEventArgs.
 */
namespace JsDrawControl.DataSet
{
    public delegate void DataSetPropertyChanged_EventHandler(object sender, DataSetPropertyChangedEventArgs e);
}
