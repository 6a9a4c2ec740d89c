/*
 * Measurement units Pixel, Inch and Millimeter, numbered 1 to 3.
 */
namespace JsDrawControl
{
    /// <summary>
    /// 単位の列挙体
    /// </summary>
    public enum UnitType
    {
        Pixel = 0X1,
        Inch,
        Millimeter
    }
}
