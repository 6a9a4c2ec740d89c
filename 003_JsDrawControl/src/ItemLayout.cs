using JsDrawControl.IO;
using System.Windows.Forms;

namespace JsDrawControl
{
    /// <summary>
    /// アイテム配置タイプ指定
    /// </summary>
    public enum ItemLayout
    {
        /// <summary>
        /// 配置しない
        /// </summary>
        Free = 0,
        /// <summary>
        /// グループ内全アイテム
        /// </summary>
        Inside = 2,
        /// <summary>
        /// グループ境界左上
        /// </summary>
        LeftTop = 3,
        /// <summary>
        /// グループ境界左中央
        /// </summary>
        LeftCenter,
        /// <summary>
        /// グループ境界左下
        /// </summary>
        LeftBottom,
        /// <summary>
        /// グループ境界上中央
        /// </summary>
        CenterTop,
        /// <summary>
        /// グループ境界中央
        /// </summary>
        Center,
        /// <summary>
        /// グループ境界下中央
        /// </summary>
        CenterBottom,
        /// <summary>
        /// グループ境界右上
        /// </summary>
        RightTop,
        /// <summary>
        /// グループ境界右中央
        /// </summary>
        RightTopCenter,
        /// <summary>
        /// グループ境界右下央
        /// </summary>
        RightBottom,
    }
}
