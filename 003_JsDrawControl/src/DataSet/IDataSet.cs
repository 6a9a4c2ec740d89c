/*
 * Contract for data sets: raise PropertyChanged and report margins as MarginsF.
 */
namespace JsDrawControl.DataSet
{
    public interface IDataSet
    {
        event DataSetPropertyChanged_EventHandler PropertyChanged;

        MarginsF GetMargin();
    }
}
