/*
 * Kinds of selection point layout, numbered 1 to 7, so 0 names none.
 */
namespace JsDrawControl
{
    /// <summary>
    /// 選択点タイプの列挙体
    /// </summary>
    public enum SelectPointType
    {
        Line = 0X1,
        Polyline,
        Beziers,
        FreeLine,
        Rectangle,
        Polygon,
        CloseBeziers
    }
}
