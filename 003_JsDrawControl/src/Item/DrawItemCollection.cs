/*
 * Holds draw items in stacking order, where a later item is drawn in front. Group items nest
 * further collections, and DrawItemIndex paths address items through them. GetOwner follows all
 * levels of a path except the last to reach the collection that actually holds the item, and
 * InsertItem or RemoveItemAt then changes that collection. Insert and remove events therefore fire
 * on the owning nested collection, not necessarily on the one the call was made on. ChangeOrder
 * removes an item and inserts it elsewhere, then raises ItemOrderChanged on the collection it was
 * called on, with an index that can undo the move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace JsDrawControl.Item
{
    /// <summary>
    /// 描画アイテムの順序付きコレクションです。
    /// グループアイテムの子アイテムは、<see cref="DrawItemIndex" /> の階層で指定します。
    /// </summary>
    public class DrawItemCollection : IEnumerable<IDrawItem>
    {
        #region Private アイテムリスト
        /// <summary>
        /// この階層のアイテム（配置順。後ろほど前面）
        /// </summary>
        private List<IDrawItem> _list;
        #endregion

        #region Public イベント
        /// <summary>
        /// アイテムを挿入した時に発生します。
        /// </summary>
        public event ItemInsert_EventHandler ItemInsert;

        /// <summary>
        /// アイテムを削除した時に発生します。
        /// </summary>
        public event ItemRemove_EventHandler ItemRemove;

        /// <summary>
        /// アイテムを全削除した時に発生します。
        /// </summary>
        public event ItemClear_EventHandler ItemClear;

        /// <summary>
        /// アイテムの配置順を変更した時に発生します。
        /// </summary>
        public event ItemOrderChanged_EventHandler ItemOrderChanged;
        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        public DrawItemCollection()
        {
            // Position in this list is the stacking order: index 0 is the back-most item.
            _list = new List<IDrawItem>();
        }
        #endregion

        #region Public プロパティ
        /// <summary>
        /// この階層のアイテム数を取得します。
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// この階層のアイテムを配置順で取得します。
        /// </summary>
        /// <param name="index">配置順</param>
        public IDrawItem this[int index]
        {
            get { return _list[index]; }
        }

        /// <summary>
        /// 階層の配置順で指定したアイテムを取得します。
        /// </summary>
        /// <param name="index">アイテムの配置順</param>
        public IDrawItem this[DrawItemIndex index]
        {
            // For example, [2,1] walks into the group at position 2 and returns its child at
            // position 1.
            get { return GetOwner(index)._list[index.LastIndex]; }
        }
        #endregion

        #region Public メソッド
        /// <summary>
        /// アイテムを最前面に追加します。
        /// </summary>
        /// <param name="item">追加するアイテム</param>
        /// <returns>追加したアイテムの配置順</returns>
        public DrawItemIndex Add(IDrawItem item)
        {
            // The new item's position equals the count before insertion, e.g. with 3 items it
            // becomes [3].
            return InsertItem(_list.Count, item, new DrawItemIndex(new int[] { _list.Count }), false);
        }

        /// <summary>
        /// 指定した配置順にアイテムを挿入します。
        /// </summary>
        /// <param name="index">挿入先の配置順（子アイテムの場合は階層で指定）</param>
        /// <param name="item">挿入するアイテム</param>
        public void Insert(DrawItemIndex index, IDrawItem item)
        {
            // Every level of the index except the last must point to a group, or GetOwner throws
            // an InvalidCastException. LastIndex may equal the owner's count to append.
            GetOwner(index).InsertItem(index.LastIndex, item, (DrawItemIndex)index.Clone(), false);
        }

        /// <summary>
        /// この階層からアイテムを削除します。
        /// </summary>
        /// <param name="item">削除するアイテム</param>
        public void Remove(IDrawItem item)
        {
            // Only this level is searched, so items inside groups are not found and nothing
            // happens.
            int i = _list.IndexOf(item);
            if (0 <= i)
            {
                RemoveItemAt(i, new DrawItemIndex(new int[] { i }), false);
            }
        }

        /// <summary>
        /// 指定した配置順のアイテムを削除します。
        /// </summary>
        /// <param name="index">削除するアイテムの配置順（子アイテムの場合は階層で指定）</param>
        public void RemoveAt(DrawItemIndex index)
        {
            GetOwner(index).RemoveItemAt(index.LastIndex, (DrawItemIndex)index.Clone(), false);
        }

        /// <summary>
        /// この階層のアイテムを全て削除します。子アイテムはグループアイテムに残ります。
        /// </summary>
        public void Clear()
        {
            // A snapshot is taken first so the event still gets the items in their former order.
            // Only ItemClear fires; no per-item ItemRemove is raised.
            IDrawItem[] items = _list.ToArray();
            _list.Clear();
            OnItemClear(new ItemClearEventArgs(items));
        }

        /// <summary>
        /// この階層にアイテムが含まれるかどうかを判定します。
        /// </summary>
        /// <param name="item">アイテム</param>
        public bool Contains(IDrawItem item)
        {
            return _list.Contains(item);
        }

        /// <summary>
        /// 指定した配置順のアイテムが存在するかどうかを判定します。
        /// </summary>
        /// <param name="index">アイテムの配置順</param>
        public bool Contains(DrawItemIndex index)
        {
            // Unlike GetOwner, this walk returns false instead of throwing when a level is out of
            // range or a non-group is in the middle of the path.
            if (index == null || index.IsEmpty) return false;

            DrawItemCollection owner = this;
            for (int depth = 0; depth <= index.Depth; depth++)
            {
                // For example, [1,5] is false when the group at position 1 has only 3 children.
                if (owner == null || index[depth] < 0 || owner._list.Count <= index[depth]) return false;
                if (depth == index.Depth) break;

                IGroupItem group = owner._list[index[depth]] as IGroupItem;
                owner = (group == null) ? null : group.Items;
            }
            return true;
        }

        /// <summary>
        /// この階層でのアイテムの配置順を取得します。
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <returns>配置順。含まれない場合は -1。</returns>
        public int IndexOf(IDrawItem item)
        {
            return _list.IndexOf(item);
        }

        /// <summary>
        /// 子アイテムを含めてアイテムを検索し、階層の配置順を取得します。
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <returns>配置順。含まれない場合は null。</returns>
        public DrawItemIndex ItemIndexOf(IDrawItem item)
        {
            // This level is checked first, so a top-level match wins over one inside a group.
            int i = _list.IndexOf(item);
            if (0 <= i)
            {
                return new DrawItemIndex(new int[] { i });
            }

            for (i = 0; i < _list.Count; i++)
            {
                IGroupItem group = _list[i] as IGroupItem;
                if (group == null || group.Items == null) continue;

                // The search recurses depth-first in stacking order. On a match, the group's
                // position is put in front of the child's path, e.g. the second child of the group
                // at 4 gives [4,1].
                DrawItemIndex childIndex = group.Items.ItemIndexOf(item);
                if (childIndex != null)
                {
                    childIndex.IndexList.Insert(0, i);
                    return childIndex;
                }
            }
            return null;
        }

        /// <summary>
        /// 子アイテムを含めて全てのアイテムを描画順（グループの後にその子アイテム）で取得します。
        /// </summary>
        public IDrawItem[] ReadAllItems()
        {
            // The order is pre-order: each group comes right before its children.
            List<IDrawItem> items = new List<IDrawItem>();
            ReadAllItems(items);
            return items.ToArray();
        }

        /// <summary>
        /// 子アイテムを含めた全体での描画順を取得します。値が大きいほど前面です。
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <returns>描画順。含まれない場合は -1。</returns>
        public double SortOrder(IDrawItem item)
        {
            // The result is the item's position in the ReadAllItems order. For example, with A,
            // G{B,C}, D this gives A=0, G=1, B=2, C=3, D=4.
            int order = 0;
            return FindOrder(item, ref order) ? order : -1;
        }

        /// <summary>
        /// アイテムの配置順を変更します。子アイテムの場合は別のグループ（または最上位）へ移動します。
        /// </summary>
        /// <param name="item">移動するアイテム</param>
        /// <param name="newIndex">移動先の配置順。階層の親は移動前の配置で指定します。</param>
        public void ChangeOrder(IDrawItem item, DrawItemIndex newIndex)
        {
            DrawItemIndex beforeIndex = ItemIndexOf(item);
            if (beforeIndex == null) return;

            // Both owners are resolved before the removal, so the parent levels of newIndex refer
            // to the layout before the move.
            DrawItemCollection from = GetOwner(beforeIndex);
            DrawItemCollection to = GetOwner(newIndex);
            int fromIndex = beforeIndex.LastIndex;

            // 取り除いてから移動先へ挿入する（同じ階層では取り除いた後の位置になる）
            from.RemoveItemAt(fromIndex, beforeIndex, true);
            // LastIndex counts positions after the removal. For example, moving B to 3 in
            // [A,B,C,D] removes it to give [A,C,D], then inserts it at 3 to give [A,C,D,B].
            DrawItemIndex afterIndex = (DrawItemIndex)newIndex.Clone();
            // The remove and insert raise ItemRemove on the source and ItemInsert on the target,
            // both with changeOrder true, before ItemOrderChanged fires here.
            to.InsertItem(afterIndex.LastIndex, item, afterIndex, true);

            // 元に戻す時の配置順は、移動後の配置で移動元の階層を指す
            DrawItemIndex undoIndex = (from == this) ? new DrawItemIndex() : FindOwnerIndex(from);
            undoIndex.AddIndex(fromIndex);

            OnItemOrderChanged(new ItemOrderChangedEventArgs(item, undoIndex, afterIndex));
        }

        /// <summary>
        /// この階層のアイテムを列挙します。
        /// </summary>
        public IEnumerator<IDrawItem> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
        #endregion

        #region Protected イベント発生メソッド
        /// <summary>
        /// アイテムを挿入した時に呼び出されます。
        /// </summary>
        protected virtual void OnItemInsert(ItemInsertEventArgs e)
        {
            if (this.ItemInsert != null) { this.ItemInsert(this, e); }
        }

        /// <summary>
        /// アイテムを削除した時に呼び出されます。
        /// </summary>
        protected virtual void OnItemRemove(ItemRemoveEventArgs e)
        {
            if (this.ItemRemove != null) { this.ItemRemove(this, e); }
        }

        /// <summary>
        /// アイテムを全削除した時に呼び出されます。
        /// </summary>
        protected virtual void OnItemClear(ItemClearEventArgs e)
        {
            if (this.ItemClear != null) { this.ItemClear(this, e); }
        }

        /// <summary>
        /// アイテムの配置順を変更した時に呼び出されます。
        /// </summary>
        protected virtual void OnItemOrderChanged(ItemOrderChangedEventArgs e)
        {
            if (this.ItemOrderChanged != null) { this.ItemOrderChanged(this, e); }
        }
        #endregion

        #region Private メソッド
        /// <summary>
        /// 配置順の最後の階層を持つコレクションを取得します。
        /// </summary>
        private DrawItemCollection GetOwner(DrawItemIndex index)
        {
            DrawItemCollection owner = this;
            for (int depth = 0; depth < index.Depth; depth++)
            {
                // Each step casts to IGroupItem, so every level except the last must name a group
                // item.
                owner = ((IGroupItem)owner._list[index[depth]]).Items;
            }
            return owner;
        }

        /// <summary>
        /// 指定したコレクションを持つグループアイテムの配置順を取得します。
        /// </summary>
        private DrawItemIndex FindOwnerIndex(DrawItemCollection items)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                IGroupItem group = _list[i] as IGroupItem;
                if (group == null || group.Items == null) continue;

                // Groups are matched by reference, and the path runs to the group that owns the
                // collection. An empty index stands for a direct child group, and the group's
                // position is then put in front.
                DrawItemIndex index = (group.Items == items) ? new DrawItemIndex() : group.Items.FindOwnerIndex(items);
                if (index != null)
                {
                    index.IndexList.Insert(0, i);
                    return index;
                }
            }
            return null;
        }

        /// <summary>
        /// この階層にアイテムを挿入し、挿入イベントを発生させます。
        /// </summary>
        private DrawItemIndex InsertItem(int index, IDrawItem item, DrawItemIndex itemIndex, bool changeOrder)
        {
            _list.Insert(index, item);
            // 描画範囲の取得はアイテムにイベントを発生させるため、通知先がある場合だけ行う
            if (this.ItemInsert != null)
            {
                OnItemInsert(new ItemInsertEventArgs(itemIndex, item, item.GetRefleshBounds(), changeOrder));
            }
            // The index is returned so that Add can hand the same index back to its caller.
            return itemIndex;
        }

        /// <summary>
        /// この階層からアイテムを削除し、削除イベントを発生させます。
        /// </summary>
        private void RemoveItemAt(int index, DrawItemIndex itemIndex, bool changeOrder)
        {
            IDrawItem item = _list[index];
            // 描画範囲は親が変わる前（削除前）の位置で取得する
            RectangleF drawBounds = (this.ItemRemove != null) ? item.GetRefleshBounds() : RectangleF.Empty;
            _list.RemoveAt(index);
            // OnItemRemove is always called, and it checks for handlers itself; the bounds are
            // empty when nobody listens.
            OnItemRemove(new ItemRemoveEventArgs(itemIndex, item, drawBounds, changeOrder));
        }

        /// <summary>
        /// 子アイテムを含めたアイテムを描画順にリストへ追加します。
        /// </summary>
        private void ReadAllItems(List<IDrawItem> items)
        {
            foreach (IDrawItem item in _list)
            {
                items.Add(item);
                IGroupItem group = item as IGroupItem;
                if (group != null && group.Items != null)
                {
                    group.Items.ReadAllItems(items);
                }
            }
        }

        /// <summary>
        /// 描画順を数えながらアイテムを検索します。
        /// </summary>
        private bool FindOrder(IDrawItem target, ref int order)
        {
            foreach (IDrawItem item in _list)
            {
                // The equality check comes before the increment, so order ends up as the number of
                // items drawn before the target.
                if (item == target) return true;
                order++;
                IGroupItem group = item as IGroupItem;
                if (group != null && group.Items != null && group.Items.FindOrder(target, ref order))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
