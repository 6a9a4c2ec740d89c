using JsDrawControl.Util;
using System.Windows.Forms;

namespace JsDrawControl.Item.Adjuster
{
    /// <summary>
    /// Limits how a handle moves. The Free types let the handle follow the mouse on the allowed
    /// axes, while the Fixed types lock its movement to a single axis.
    /// </summary>
    public enum AdjusterType
    {
        /// <summary>
        /// フリーな移動
        /// </summary>
        Free,
        /// <summary>
        /// X軸のみ移動
        /// </summary>
        FreeX,
        /// <summary>
        /// Y軸のみ移動
        /// </summary>
        FreeY,
        /// <summary>
        /// 上下軸のみ強制固定移動
        /// </summary>
        FixedVertical,
        /// <summary>
        /// 左右軸のみ強制固定移動
        /// </summary>
        FixedHorizontal
    }
}
