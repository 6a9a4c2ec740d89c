using System;

namespace JsDrawControl.Item
{
    /// <summary>
    /// Item Getイベント情報
    /// </summary>
    public class ItemGetItemIndexEventArgs : System.EventArgs
    {
        /// <summary>
        /// 対象アイテム
        /// </summary>
        public IDrawItem Item { get; set; }
        /// <summary>
        /// アイテムINDEX
        /// </summary>
        public DrawItemIndex ItemIndex { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemGetItemIndexEventArgs(IDrawItem item, DrawItemIndex itemIndex)
        {
            // Both values are stored as given; null is not rejected.
            this.Item = item;
            ItemIndex = itemIndex;
        }
    }
}
