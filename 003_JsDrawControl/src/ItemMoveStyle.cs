namespace JsDrawControl
{
    /// <summary>
    /// Used as a plain choice of one value, not as flags.
    /// </summary>
    public enum ItemMoveStyle
    {
        /// <summary>
        /// 矩形にそって個別移動
        /// </summary>
        Free = 0x0,
        /// <summary>
        /// グループ全体と個別移動
        /// </summary>
        Adhesive = 0x01,
        /// <summary>
        /// グループ全体のみ移動
        /// </summary>
        Group = 0x02
    }
}
