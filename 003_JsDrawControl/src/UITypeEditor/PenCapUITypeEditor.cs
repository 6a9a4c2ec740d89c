/*
 * Paints a preview of a LineCap property value in the property grid by drawing a 5-pixel black
 * line at the vertical centre of the box, with the value applied as its start cap.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// 線端キャッププロパティエディタクラス
    /// </summary>
    public class PenCapUITypeEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// 表示編集が行えるかどうか
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// プロパティビュー描画処理
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value != null)
            {
                Pen pen = new Pen(Color.Black, 5);
                // The cast unboxes e.Value, so the value must be a LineCap. The line starts 6
                // pixels in from the left, where the cap is drawn.
                pen.StartCap = (System.Drawing.Drawing2D.LineCap)(e.Value);

                int y = e.Bounds.Y + e.Bounds.Height / 2;
                e.Graphics.DrawLine(pen, e.Bounds.X + 6, y, e.Bounds.Right - 1, y);
            }
        }
    }
}
