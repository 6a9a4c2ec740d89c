/*
 * Int64 bit flags, one distinct bit per member group, combinable with bitwise OR.
 */
using System;

namespace JsDrawControl
{
    public enum InheritanceMember : Int64
    {
        Status = 0X1,
        Font = 0X2,
        LineDataSet = 0X4,
        FillDataSet = 0X8,
        DrawDataSet = 0X10,
        TextDataSet = 0X20,
        ImageDataSet = 0X40
    }
}
