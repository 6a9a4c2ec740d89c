/*
 * Property-grid editor that paints an "Aa" sample of a text data set in the value box.
 */
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// テキストデータセットのＵＩ型エディターを実装したクラスです。
    /// </summary>
    public class TextDataSetUITypeEditor : System.Drawing.Design.UITypeEditor
    {
        #region UITypeEditor メンバ

        /// <summary>
        /// 値の表示を行うかどうかを取得します。
        /// </summary>
        /// <param name="context">型記述子コンテキスト</param>
        /// <returns>常に true</returns>
        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// 値の表示を行います。
        /// </summary>
        /// <param name="e">値を表示するためのデータ</param>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value != null)
            {
                DataSet.TextDataSet textDataSet = (DataSet.TextDataSet)e.Value;
                
                // The sample outline is 1 when the data set's line width is positive and 0
                // otherwise, so the preview shows whether text is outlined without using the real,
                // possibly large, width.
                float drawLineWidth = (0 >= textDataSet.LineDataSet.Width) ? 0 : 1;

                Util.DrawUtil.DrawString(e.Graphics, textDataSet, drawLineWidth,
                    12F, MarginsF.Empty, "Aa", e.Bounds);
            }
        }
        #endregion
    }
}
