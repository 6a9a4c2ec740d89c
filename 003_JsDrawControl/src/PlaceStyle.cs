/*
 * How an item is placed, numbered from 1; read through IDrawItem.PlaceStyle.
 */
using System;

namespace JsDrawControl
{
    /// <summary>
    /// アイテム配置方法の列挙体
    /// </summary>
    public enum PlaceStyle
    {
        Single = 0X1,
        Line,
        PolyLine,
        Rectangle,
        Polygon,
        FreeLine
    }
}
