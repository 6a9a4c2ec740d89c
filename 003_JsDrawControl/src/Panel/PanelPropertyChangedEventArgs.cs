using System;
using JsDrawControl.IO;

namespace JsDrawControl.Panel
{
	/// <summary>
	/// パネルプロパティ変更時のイベント引数
	/// </summary>
	public class PanelPropertyChangedEventArgs : EventArgs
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
		/// コンストラクタ
		/// </summary>
		public PanelPropertyChangedEventArgs(string propertyName, DataBox newValue, DataBox oldValue)
		{
			PropertyName = propertyName;
			NewValue = newValue;
			OldValue = oldValue;
		}
	}
}
