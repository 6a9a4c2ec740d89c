/*
 * Carries two rectangles for a change of the text input area: the region to repaint and the new
 * input rectangle, both stored as passed. It is internal to the assembly and does not derive from
 * EventArgs.
 */
using System.Drawing;

namespace JsDrawControl
{
    /// <summary>
    /// テキスト入力部分変更時のイベント引数クラス
    /// </summary>
    internal class TextEditorDrawRectChangedEventArgs
    {
        /// <summary>
        /// 再描画する矩形領域
        /// </summary>
        public Rectangle RefleshBounds { get; set; }

        /// <summary>
        /// 新しい入力範囲
        /// </summary>
        public Rectangle DrawRect { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TextEditorDrawRectChangedEventArgs(Rectangle refleshBounds, Rectangle drawRect)
        {
            this.RefleshBounds = refleshBounds;
            this.DrawRect = drawRect;
        }
    }
}
