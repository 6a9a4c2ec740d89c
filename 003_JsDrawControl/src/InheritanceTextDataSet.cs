/*
 * Int64 bit flags for inherited text settings, grouped by hex digit: layout in the lowest, brush
 * from 0x10, pen from 0x1000, font from 0x100000; None is -1.
 */
using System;

namespace JsDrawControl
{
    public enum InheritanceTextDataSet : Int64
    {
        None = -1,

        Default = 0,

        Padding = 0X1,
        Alignment = 0X2,
        
        BrushForeColor = 0X10,
        BrushBackColor = 0X20,
        BrushStyle = 0X40,
       
        PenWidth = 0X1000,
        PenColor = 0X2000,
        PenStyle = 0X4000,
        PenCap = 0X8000,

        FontName = 0X100000,
        FontSize = 0X200000,
        FontStyle = 0X400000 
    }
}
