/*
 * Carries what an item-order change reports: the item that moved and its DrawItemIndex before and
 * after the move. The constructor stores all three arguments as given, with no null check or
 * comparison between the two indexes. The properties have public setters, so a handler can read
 * the values and can also replace them.
 */
using System;

using JsDrawControl.IO;

namespace JsDrawControl.Item
{
    #region アイテム順序変更発生イベント引数クラス
    /// <summary>
    /// アイテム順序変更発生イベント引数クラス
    /// </summary>
    public class ItemOrderChangedEventArgs : EventArgs
    {
        #region Public アイテム
        /// <summary>
        /// アイテム
        /// </summary>
        public IDrawItem Item { get; set; }
        #endregion

        #region Public 順序変更前のアイテムインデックス
        /// <summary>
        /// 順序変更前のアイテムインデックス
        /// </summary>
        public DrawItemIndex BeforeItemIndex { get; set; }
        #endregion

        #region Public 順序変更後のアイテムインデックス
        /// <summary>
        /// 順序変更後のアイテムインデックス
        /// </summary>
        public DrawItemIndex AfterItemIndex { get; set; }
        #endregion


        #region Public コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemOrderChangedEventArgs(IDrawItem item, DrawItemIndex beforeItemIndex, DrawItemIndex afterItemIndex)
        {
            this.BeforeItemIndex = beforeItemIndex;
            this.AfterItemIndex = afterItemIndex;
            this.Item = item;
        }
        #endregion
    }
    #endregion
}
