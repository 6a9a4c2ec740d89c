/*
 * Carries the draw items affected by a change, together with the DrawItemAction that describes the
 * change, to event handlers.
 */
using System;

using JsDrawControl.Item;

namespace JsDrawControl
{
  /// <summary>
  /// 描画アイテム変更イベントの引数情報
  /// </summary>
  public class DrawItemChangedEventArgs : EventArgs
  {
    public IDrawItem[] Items { get; set; }
    public DrawItemAction Action { get; set; }

    public DrawItemChangedEventArgs(IDrawItem[] items, DrawItemAction action)
    {
      Items = items;
      Action = action;
    }
  }
}
