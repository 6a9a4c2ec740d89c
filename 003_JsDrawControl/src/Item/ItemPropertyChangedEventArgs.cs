/*
 * Describes a change to one property of a drawing item: the item, the property name, and the new
 * and old values as DataBox objects. The two constructors differ only in IsAdjusterMoving, which
 * tells handlers whether the change came from moving an adjuster.
 */
using System;


namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテム内容変更時のイベント引数クラス
    /// </summary>
    public class ItemPropertyChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// 描画対象アイテム
        /// </summary>
        public IDrawItem Item
        {
            get;
            set;
        }

        /// <summary>
        /// プロパティ名
        /// </summary>
        public string PropertyName
        {
            get;
            set;
        }
        ///<summary>
        ///変更後の値
        ///</summary>
        public IO.DataBox NewValue 
        {
            get;
            set;
        }
        ///<summary>
        ///変更前の値
        ///</summary>
        public IO.DataBox OldValue
        {
            get;
            set;
        }

        /// <summary>
        /// アジャスタの位置移動が原因で変更される場合はTrue
        /// </summary>
        public bool IsAdjusterMoving
        {
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemPropertyChangedEventArgs(IDrawItem item, string propertyName, IO.DataBox newValue, IO.DataBox oldValue)
        {
            this.Item = item;
            this.PropertyName = propertyName;
            this.NewValue = newValue;
            this.OldValue = oldValue;
            // The default for ordinary property edits, so handlers see the change as not caused by
            // an adjuster move.
            this.IsAdjusterMoving = false;
        }

        /// <summary>
        /// コンストラクタ（アジャスタの位置移動による値変更の場合）
        /// </summary>
        public ItemPropertyChangedEventArgs(IDrawItem item, string propertyName, IO.DataBox newValue, IO.DataBox oldValue, bool isAdjusterMoving)
        {
            this.Item = item;
            this.PropertyName = propertyName;
            this.NewValue = newValue;
            this.OldValue = oldValue;
            // Only this constructor lets the caller mark the change as coming from an adjuster
            // move; the other values are stored the same way as in the four-argument form.
            this.IsAdjusterMoving = isAdjusterMoving;
        }
    }
}
