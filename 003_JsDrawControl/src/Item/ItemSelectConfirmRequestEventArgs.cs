using System;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテムの選択/非選択要求確認イベント引数クラス
    /// </summary>
    public class ItemSelectConfirmRequestEventArgs : EventArgs
    {
        /// <summary>
        /// 選択/非選択のアイテムを取得します。
        /// </summary>
        public IDrawItem Item { get; set; }
        /// <summary>
        /// 選択かどうかを取得します。true: 選択、false: 非選択
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="item">選択/非選択のアイテム</param>
        /// <param name="selected">選択選択フラグ</param>
        public ItemSelectConfirmRequestEventArgs(IDrawItem item, bool selected)
        {
            // Both values are stored as given; a null item is not rejected here, so handlers must
            // allow for it.
            Item = item;
            Selected = selected;
        }
    }

}
