/*
 * Line dash styles; values 0 to 4 match System.Drawing's DashStyle numbers.
 */
namespace JsDrawControl
{
    /// <summary>
    /// 線種の列挙体
    /// </summary>
    public enum PenStyle
    {
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4
    }
}
