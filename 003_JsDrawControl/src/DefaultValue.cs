namespace JsDrawControl
{

    /// <summary>
    /// デフォルト値をまとめた定数クラス
    /// </summary>
    public class DefaultValue
    {
        /// <summary>
        /// 基本調整点のデフォルトの大きさを定義します。
        /// </summary>
        public const int SELECTOR_RADIUS = 4;

        /// <summary>
        /// スクロールバーのデフォルトの幅を定義します。
        /// </summary>
        public const int SCROLLBAR_WIDTH = 17;

        /// <summary>
        /// 原寸表示画面の目盛りのデフォルトの幅を定義します。
        /// </summary>
        public const int RULER_WIDTH = SCROLLBAR_WIDTH + 4 + 1;

        /// <summary>
        /// 自動スクロールのデフォルトのスクロール量を定義します。
        /// 32px
        /// </summary>
        public const int AUTO_SCROLL_VALUE = SCROLLBAR_WIDTH + 7 * 2 + 1;

        /// <summary>
        /// 自動スクロールのデフォルトのスクロール間隔(ms)を定義します。
        /// </summary>
        public const int AUTO_SCROLL_INTERVAL = 100;
    }
}
