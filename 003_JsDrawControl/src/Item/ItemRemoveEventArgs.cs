using System;
using System.Drawing;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテムの削除要求イベント引数クラス
    /// </summary>
    public class ItemRemoveEventArgs : EventArgs
    {
        /// <summary>
        /// 要求アイテムのインデックスを取得します。
        /// </summary>
        public DrawItemIndex ItemIndex { get; set; }

        /// <summary>
        /// 要求アイテムを取得します。
        /// </summary>
        public IDrawItem Item { get; set; }

        /// <summary>
        /// 要求アイテムが削除された際の描画範囲を取得します。
        /// </summary>
        public RectangleF DrawBounds { get; set; }

        /// <summary>
        /// アイテムが削除された場合に、配置順が変更されるかどうかを取得します。
        /// true の場合は配置順が変更されます。
        /// </summary>
        public bool ChangeOrderFlag { get; set; }

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="itemIndex">要求アイテムのインデックス</param>
        /// <param name="item">要求アイテム</param>
        /// <param name="drawBounds">描画範囲</param>
        public ItemRemoveEventArgs(DrawItemIndex itemIndex, IDrawItem item, RectangleF drawBounds, bool changeOrder)
        {
            // Values are stored as given; ChangeOrderFlag set to true tells handlers that the item
            // order changes on removal.
            ItemIndex = itemIndex;
            Item = item;
            DrawBounds = drawBounds;
            ChangeOrderFlag = changeOrder;
        }
    }
}
