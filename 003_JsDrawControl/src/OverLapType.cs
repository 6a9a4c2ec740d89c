/*
 * Overlap test results, as IDrawItem.Overlap returns; numbering starts at 1.
 */
namespace JsDrawControl
{
    /// <summary>
    /// 領域の重なり判定結果の列挙体
    /// </summary>
    public enum OverLapType
    {
        None = 0X1,
        Overlap,
        Include
    }
}
