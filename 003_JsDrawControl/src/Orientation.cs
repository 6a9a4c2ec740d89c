namespace JsDrawControl
{
    /// <summary>
    /// 方向指定用の列挙体
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid value.
        /// </summary>
        Horizontal = 0X1,
        Vertical
    }
}
