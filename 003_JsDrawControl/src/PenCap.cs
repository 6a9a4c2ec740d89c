/*
 * Line end shapes; values 0, 2 and 3 match System.Drawing's LineCap numbers.
 */
namespace JsDrawControl
{
    /// <summary>
    /// 線端形状の列挙体
    /// </summary>
    public enum PenCap
    {
        Flat = 0,
        Round = 2,
        Triangle = 3
    }
}
