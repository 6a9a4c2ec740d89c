/*
 * Carries, as event data, the items affected by a selection change together with the action taken;
 * both values are stored exactly as passed, including a null array.
 */
using System;
using JsDrawControl.Item;

namespace JsDrawControl
{
    /// <summary>
    /// アイテム選択変更時イベント情報
    /// </summary>
    
    public class DrawItemSelectedChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// 選択アイテム
        /// </summary>
        public IDrawItem[] Items { get; set; }
        /// <summary>
        /// 操作
        /// </summary>
        public DrawItemAction Action { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DrawItemSelectedChangedEventArgs(IDrawItem[] items ,DrawItemAction action)
        {
            this.Items = items;
            this.Action = action;
        }
    }
}
