/*
 * Makes the property grid draw a small preview beside each BrushStyle value.
 * GetPaintValueSupported returns true, which tells the grid to call PaintValue for the value's
 * swatch. PaintValue builds a fill brush with DrawUtil.CreateFillBrush in black on white over the
 * swatch bounds and fills them. A null value or BrushStyle.None leaves the swatch empty.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

using JsDrawControl.Util;

namespace JsDrawControl.UITypeEditor
{
    #region 描画アイテム編集専用UITypeEditor クラス
    /// <summary>
    /// 描画アイテム編集専用UITypeEditor クラス
    /// </summary>
    public class BrushStyleUITypeEditor : System.Drawing.Design.UITypeEditor
    {
        #region Public ペイントのサポートフラグ 
        /// <summary>
        /// ペイントのサポートフラグ 
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        #endregion

        #region Public プロパティグリッドのブラシ列にブラシの外観を描画する
        /// <summary>
        /// プロパティグリッドのブラシ列にブラシの外観を描画する
        /// </summary>
        /// <param name="e"></param>
        public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
        {
            // A null value draws nothing; any other value is unboxed as BrushStyle.
            if (e.Value != null)
            {
                BrushStyle brushStyle = (BrushStyle)e.Value;
                // BrushStyle.None draws nothing, so the swatch stays blank.
                if (brushStyle == BrushStyle.None)
                {
                    return;
                }

                // The brush is sized to e.Bounds and disposed by using once the swatch is filled;
                // the colors are fixed, so the preview shows only the pattern.
                using (Brush brush = DrawUtil.CreateFillBrush(brushStyle, Color.Black, Color.White, e.Bounds))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }
        }
        #endregion

    }
    #endregion
}
