using JsDrawControl.IO;
using System.Windows.Forms;
using JsDrawControl.Panel;
using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.Item.Adjuster.EventArgs;

namespace JsDrawControl
{
    /// <summary>
    /// 描画タイプ指定
    /// </summary>
    public enum ItemDrawStyle
    {
        /// <summary>
        /// グループアイテムの全部品をグループ内で描画
        /// </summary>
        Inside = 1,
        /// <summary>
        /// グループアイテムの全部品を外部で描画
        /// </summary>
        Over
    }
}
