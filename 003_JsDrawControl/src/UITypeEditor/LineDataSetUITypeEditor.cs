/*
 * Paints a preview of a LineDataSet value in the property grid. Returning true from
 * GetPaintValueSupported makes the grid call PaintValue with a small bounds box, where a
 * horizontal line is drawn at its vertical centre, starting 5 pixels in, with the pen the data set
 * creates for width 5.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.ComponentModel;
using JsDrawControl.DataSet;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// LineDataSetプロパティエディタクラス
    /// </summary>
    public class LineDataSetUITypeEditor : System.Drawing.Design.UITypeEditor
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
                // The value must be a LineDataSet, or the cast throws InvalidCastException.
                LineDataSet ds = (LineDataSet)e.Value;
                int y = e.Bounds.Y + e.Bounds.Height / 2;

                using (Pen pen = ds.CreatePen(5)){
                    // A flat end cap ends the stroke exactly at its end point, whatever cap the
                    // data set's pen carries.
                    pen.EndCap = LineCap.Flat;
                    e.Graphics.DrawLine(pen, new Point(e.Bounds.X + 5, y), new Point(e.Bounds.Right - 1, y));
                }
            }
        }
    }
}
