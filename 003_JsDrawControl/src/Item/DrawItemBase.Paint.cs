using System.Collections.Generic;
using System.Drawing;

namespace JsDrawControl.Item
{
    public abstract partial class DrawItemBase 
    {
        #region 描画補助
        /// <summary>
        /// 親アイテムの位置と回転を描画コンテキストに適用します。
        /// </summary>
        /// <param name="itemGraphics">描画コンテキスト情報</param>
        /// <param name="coordConv">座標変換クラス</param>
        internal virtual void SetPaintGraphicsOffset(Graphics itemGraphics, Util.CoordConverter coordConv)
        {
            // The transforms are applied from the outermost parent inward, so that the direct
            // parent's transform acts on the item first, matching how
            // ConvLocalToAbsolutePoint nests the parent offsets.
            List<IGroupItem> parents = new List<IGroupItem>();
            for (IGroupItem p = _parent; p != null; p = p.Parent)
            {
                parents.Insert(0, p);
            }
            foreach (IGroupItem parent in parents)
            {
                float offsetX = coordConv.ConvScaleToItemSize(parent.Location.X);
                float offsetY = coordConv.ConvScaleToItemSize(parent.Location.Y);
                itemGraphics.TranslateTransform(offsetX, offsetY);

                if (parent.Angle != 0d)
                {//親アイテムの回転処理
                    PointF spin = coordConv.ConvScaleToItemPoint(parent.SpinPoint);
                    // The spin point is made relative to the offset that has just been applied,
                    // because the graphics origin now sits at the parent's location.
                    float spinX = spin.X - offsetX;
                    float spinY = spin.Y - offsetY;
                    itemGraphics.TranslateTransform(spinX, spinY);
                    itemGraphics.RotateTransform(parent.Angle);
                    itemGraphics.TranslateTransform(-spinX, -spinY);
                }
            }
        }
        #endregion 描画補助
    }
}
