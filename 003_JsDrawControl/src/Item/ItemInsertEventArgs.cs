/*
 * Event data for inserting a draw item, holding its index, the item itself, its rectangle before
 * insertion, and whether the order changes.
 */
using System;

namespace JsDrawControl.Item
{
  public class ItemInsertEventArgs : EventArgs
  {
    public DrawItemIndex ItemIndex { get; set; }

    public IDrawItem Item { get; set; }
    /// <summary>
    /// 挿入前のアイテムの矩形
    /// </summary>
    public System.Drawing.RectangleF drawBounds { get; set; }

    /// <summary>
    /// Set from the constructor's changeOrder argument.
    /// </summary>
    public bool ChangeOrderFlag { get; set; }

    public ItemInsertEventArgs(DrawItemIndex itemIndex, IDrawItem item, System.Drawing.RectangleF drawBounds, bool changeOrder)
    {
      ItemIndex = itemIndex;
      Item = item;
      this.drawBounds = drawBounds;
      ChangeOrderFlag = changeOrder;
    }
  }
}
