/*
 * Int64 bit flags for inherited line settings; None is -1, every bit set.
 */
using System;

namespace JsDrawControl
{
    public enum InheritanceLineDataSet : Int64
    {
        None = -1,

        Default = 0,

        Width = 0X1,
        Color = 0X2,
        Style = 0X4,
        Cap = 0X8 
    }
}
