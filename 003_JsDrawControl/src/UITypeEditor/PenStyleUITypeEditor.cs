/*
 * Paints a preview of a DashStyle property value: a 2-pixel black line across the full width of
 * the box at its vertical centre, drawn in the given dash style.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// ペンスタイルプロパティエディタクラス
    /// </summary>
    public class PenStyleUITypeEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// 表示編集が行えるかどうか
        /// </summary>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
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
                Pen p = new Pen(Color.Black, 2);
                // Unboxing cast: a value that is not a DashStyle throws InvalidCastException.
                p.DashStyle = (DashStyle)(e.Value);

                // Example: bounds at Y 2 with height 16 put the line at Y 10.
                int y = e.Bounds.Y + e.Bounds.Height / 2;
                e.Graphics.DrawLine(p, e.Bounds.X, y, e.Bounds.Right - 1, y);

            }
        }
    }
}
