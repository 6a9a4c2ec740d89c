/*
 * Paints a thumbnail of an ImageDataSet's image in the property grid. The whole image is scaled
 * into the swatch bounds, and nothing is drawn when there is no value or no image.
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
  public class ImageDataSetUITypeEditor : System.Drawing.Design.UITypeEditor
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
      if (e.Value != null)
      {
        // イメージデータセット
        ImageDataSet ids = (ImageDataSet)e.Value;

        // An image data set with no image leaves the swatch blank.
        if (ids.Image != null)
        {
          // The source rectangle is the full image in pixels, so the whole picture is squeezed
          // into the swatch whatever its aspect ratio.
          e.Graphics.DrawImage(ids.Image, e.Bounds, new Rectangle(0, 0, ids.Image.Width, ids.Image.Height), GraphicsUnit.Pixel);
        }
      }
    }
  }
}
