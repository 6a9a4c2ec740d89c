using System;
using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// データセットプロパティ変更時のイベントデリゲート
	/// </summary>
	public delegate void DataSetPropertyChanged_EventHandler(object sender, DataSetPropertyChangedEventArgs e);

	/// <summary>
	/// データセットプロパティ変更時のイベント引数
	/// </summary>
	public class DataSetPropertyChangedEventArgs : EventArgs
	{
		/// <summary>
		/// 変更されたプロパティ名
		/// </summary>
		public string PropertyName { get; set; }
		/// <summary>
		/// 変更された新しい値
		/// </summary>
		public DataBox NewValue { get; set; }
		/// <summary>
		/// 変更された古い値
		/// </summary>
		public DataBox OldValue { get; set; }

		/// <summary>
		/// Holds the changed property name with its new and old values.
		/// </summary>
		public DataSetPropertyChangedEventArgs(string propertyName, DataBox newValue, DataBox oldValue)
		{
			PropertyName = propertyName;
			NewValue = newValue;
			OldValue = oldValue;
		}
	}
}
