namespace JsDrawControl
{
	#region usgin

	using System.Windows.Forms;

	using JsDrawControl.IO;
	using JsDrawControl.Item;
	using JsDrawControl.JdsFile;

	#endregion
}
