/*
 * Visibility modes Hidden, Auto and Always, numbered 1 to 3.
 */
namespace JsDrawControl
{
    /// <summary>
    /// 表示タイプの列挙体
    /// </summary>
    public enum ShowType
    {
        Hidden = 0X1,
        Auto,
        Always
    }
}
