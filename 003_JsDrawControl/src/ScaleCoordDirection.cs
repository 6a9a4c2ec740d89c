/*
 * Coordinate conversion directions, numbered 1 to 3, so 0 names none.
 */
namespace JsDrawControl
{
    /// <summary>
    /// 座標変換方向の列挙体
    /// </summary>
    public enum ScaleCoordDirection
    {
        ScaleToItem = 0X1,
        ScaleToScreen,
        ScaleToScreenCoordOnly
    }
}
