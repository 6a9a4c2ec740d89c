/*
 * Paints a swatch for a FillDataSet value in the property grid. Because GetPaintValueSupported
 * returns true, the grid calls PaintValue, which fills the swatch bounds with a brush created from
 * the data set.
 */
using JsDrawControl.Item;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using JsDrawControl.DataSet;
using System.Drawing.Drawing2D;

namespace JsDrawControl.UITypeEditor
{
  /// <summary>
  /// DrawItemBaseから派生したクラスのBackGround用UITypeEditorクラス
  /// </summary>
  public class FillDataSetUITypeEditor : System.Drawing.Design.UITypeEditor
  {
    /// <summary>
    /// プロパティー一覧の項目にアイコンを表示するか。
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
    {
      // アイコンを表示する
      return true;
    }

    /// <summary>
    /// アイコンの描画
    /// </summary>
    /// <param name="e"></param>
    public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
    {
      // A null value leaves the swatch blank.
      if (e.Value != null)
      {
        // フィールデータセット
        FillDataSet fds = (FillDataSet)e.Value;
        // A BrushStyle.None data set paints nothing, so the swatch stays empty.
        if (fds.Style != BrushStyle.None)
        {
          // ブラシ作成
          using (Brush brush = fds.CreateBrush(e.Bounds))
          {
            // The brush is created for the swatch bounds and disposed by the using block right
            // after the fill.
            e.Graphics.FillRectangle(brush, e.Bounds);
          }
        }
      }
    }
  }
}
