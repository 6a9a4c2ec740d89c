using System;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテム全消去イベント引数クラス
    /// </summary>
    public class ItemClearEventArgs : EventArgs
    {
        /// <summary>
        /// 消去されたアイテムを消去前の並び順で取得します。
        /// </summary>
        public IDrawItem[] Items { get; set; }

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="items">消去されたアイテム</param>
        public ItemClearEventArgs(IDrawItem[] items)
        {
            Items = items;
        }
    }
}
