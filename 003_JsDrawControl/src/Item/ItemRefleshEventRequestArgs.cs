using System;
using System.Drawing;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテムの再描画要求イベント引数クラス
    /// </summary>
    public class ItemRefleshEventRequestArgs : EventArgs
    {
        /// <summary>
        /// 再描画を要求したアイテムを取得します。
        /// </summary>
        public DrawItemBase Item { get; set; }

        /// <summary>
        /// 再描画範囲（スケール座標）を取得します。
        /// </summary>
        public RectangleF RefleshBounds { get; set; }

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="item">要求アイテム</param>
        /// <param name="refleshBounds">再描画範囲</param>
        public ItemRefleshEventRequestArgs(DrawItemBase item, RectangleF refleshBounds)
        {
            Item = item;
            RefleshBounds = refleshBounds;
        }
    }
}
