using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using JsDrawControl.Utility;
using JsDrawControl.Drawing;
using JsDrawControl.History;
using JsDrawControl.IO;
using JsDrawControl.Item;
using JsDrawControl.Panel;
using JsDrawControl.Resources;
using JsDrawControl.Script;

namespace JsDrawControl
{
    /// <summary>
    /// ２次元図形描画コントロールクラス
    /// </summary>
    [ToolboxBitmap(typeof(JsDrawView), "JsDrawView.bmp")]
    public partial class JsDrawView : UserControl, ISupportInitialize
    {
    }
}
