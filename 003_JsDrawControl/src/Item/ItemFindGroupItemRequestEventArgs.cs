/*
 * Event data holding a selected item's rectangle and a group item; both properties can be set
 * after construction.
 */
using System;
using System.Drawing;

namespace JsDrawControl.Item
{
  public class ItemFindGroupItemRequestEventArgs : EventArgs
  {
    public RectangleF SelectedItemRect { get; set; }
    public IGroupItem GroupItem { get; set; }

    public ItemFindGroupItemRequestEventArgs(RectangleF selectedItemRect, IGroupItem groupItem)
    {
      SelectedItemRect = selectedItemRect;
      GroupItem = groupItem;
    }
  }

}
