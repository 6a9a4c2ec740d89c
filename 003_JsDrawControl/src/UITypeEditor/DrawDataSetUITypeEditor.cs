/*
 * Draws a small swatch of a DrawDataSet in the property grid next to its value. The fill is drawn
 * first and the outline on top, each only when its data set exists and is visible.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using JsDrawControl.DataSet;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// DrawDataSetプロパティエディタクラス
    /// </summary>
    public class DrawDataSetUITypeEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// 表示編集が行えるかどうか
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid reserve the swatch box and call PaintValue for the
            // value.
            return true;
        }

        /// <summary>
        /// プロパティビュー描画処理（塗りつぶしの上に枠線を描画）
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value != null)
            {
                DrawDataSet ds = (DrawDataSet)e.Value;

                // 塗りつぶし（BrushStyle.None は描画しない）
                if (ds.FillDataSet != null && ds.FillDataSet.Style != BrushStyle.None)
                {
                    using (Brush brush = ds.FillDataSet.CreateBrush(e.Bounds))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                    }
                }

                // 枠線：線幅 0 は枠なし。小さな見本が潰れないよう、線があれば幅 1 で描画する
                if (ds.LineDataSet != null && 0 < ds.LineDataSet.Width)
                {
                    using (Pen pen = ds.LineDataSet.CreatePen(1))
                    {
                        // Width and height are reduced by 1 because DrawRectangle covers one pixel
                        // past the right and bottom edges. Without it, those two sides would fall
                        // outside the swatch box.
                        e.Graphics.DrawRectangle(pen, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
                    }
                }
            }
        }
    }
}
