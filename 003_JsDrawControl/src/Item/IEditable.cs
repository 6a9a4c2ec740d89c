using System.Drawing;
using System.Windows.Forms;
using JsDrawControl.Util;
using JsDrawControl.ShortCut;

namespace JsDrawControl.Item
{
    /// <summary>
    /// Implemented by items that support in-place editing. Only while IsEditing is set should the
    /// edit bounds and cursor apply.
    /// </summary>
    public interface IEditable
    {
        /// <summary>
        /// 編集中かどうかを判定、設定を行います。
        /// </summary>
        bool IsEditing { get; set; }

        /// <summary>
        /// 編集用の選択領域領域を取得します。
        /// </summary>
        /// <returns>編集用の選択枠描画用領域</returns>
        RectangleF GetEditBounds(JsDrawControl.Util.CoordConverter coordConv);

        /// <summary>
        /// 編集用カーソル形状を返します。
        /// </summary>
        /// <param name="coordConv">座標変換システム</param>
        /// <param name="location">マウスポイント</param>
        /// <param name="mouseDown">マウスボタンのおし下げ有無</param>
        /// <returns>描画用カーソル形状</returns>
        Cursor GetEditCursor(CoordConverter coordConv, Point location, bool mouseDown);
    }
}
