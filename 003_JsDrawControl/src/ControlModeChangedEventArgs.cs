using System;

namespace JsDrawControl
{
	/// <summary>
	/// コントロールモード変更イベント引数
	/// </summary>
	public class ControlModeChangedEventArgs : EventArgs
	{
		/// <summary>
		/// コントロールモード取得または設定
		/// </summary>
		public ControlMode ControlMode
		{
			get;
			set;
		}

		//==========
		/// <summary>
		/// コンストラクタ
		/// </summary>
		//==========
		public ControlModeChangedEventArgs(ControlMode ctrlMode)
		{
			// Holds the mode the control has just changed to.
			this.ControlMode = ctrlMode;
		}
	}
}
