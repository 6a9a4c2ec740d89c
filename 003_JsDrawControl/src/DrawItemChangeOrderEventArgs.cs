using System;

using JsDrawControl.Item;

namespace JsDrawControl
{
    /// <summary>
    /// アイテム描画順変更イベント情報を保持します。
    /// </summary>
    public class DrawItemChangeOrderEventArgs : EventArgs
    {

        /// <summary>
        /// 編集対象アイテムを保持します。
        /// </summary>
        public IDrawItem[] Items
        {
            get;
            set;
        }

        /// <summary>
        /// 操作履歴を保持します。
        /// </summary>
        public DrawItemAction Action
        {
            get;
            set;
        }

        /// <summary>
        /// 要素順変更イベント情報をコンストラクトします。
        /// </summary>
        /// <param name="items">対象アイテム</param>
        /// <param name="action">操作履歴</param>
        public DrawItemChangeOrderEventArgs(IDrawItem[] items, DrawItemAction action)
        {
            // The array is stored by reference, so later changes by the caller show through Items.
            // Null or empty arrays are not rejected.
            Items = items;
            Action = action;
        }
    }
}
