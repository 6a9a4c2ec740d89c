/*
 * Records one undo/redo step: an ordered list of CommandData entries plus the view state to
 * restore with it (selected item IDs, command name, scroll position, zoom and control mode). Each
 * Add method builds one entry from a CommandType, a cloned DrawItemIndex, an item ID, a property
 * name and cloned new and old values boxed in DataBox. Because everything is cloned, later edits
 * to live items or indices do not change the recorded history. Insert entries carry only a new
 * value and Remove entries only an old one, and panel-level entries use a null index and ID 0.
 * Clear and Dispose each dispose every entry in the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using JsDrawControl.IO;
using JsDrawControl.Item;
using JsDrawControl.Panel;
using JsDrawControl.Util;

namespace JsDrawControl.History {
    /// <summary>
    /// CommandHistoryData クラスのインスタンスをIDrawControlに格納するためのクラス
    /// </summary>
    /// <remarks>
    /// Undo時に格納したCommandHistoryDataのIDrawControlを呼び出すことにより、Undo/Redoを行う
    /// </remarks>
    public class CommandHistoryData : IDisposable, ICloneable {
        protected List<CommandData> _commandDataList;
        /// <summary>
        /// Holds null from construction until a value is assigned. After that, both the setter and
        /// SetSelectedItemIDList replace it with a new array, which is empty for null input.
        /// </summary>
        protected long[] _selectedItemList;
        protected string _commandName;
        protected Point _scrollPos;
        /// <summary>
        /// Starts at 1.0, together with an empty scroll position and ControlMode.Default.
        /// </summary>
        protected float _zoom;
        protected ControlMode _controlMode;

        /// <summary>
        /// デフォルトのコンストラクタ
        /// </summary>
        public CommandHistoryData() {
            _commandDataList = new List<CommandData>();
            _selectedItemList = null;
            _commandName = string.Empty;
            _scrollPos = Point.Empty;
            _zoom = 1.0f;
            _controlMode = ControlMode.Default;
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CommandHistoryData() {
            this.Dispose(false);
        }

        /// <summary>
        /// コマンドデータのリストを取得または設定します。
        /// </summary>
        public virtual List<CommandData> ComanndDataList {
            get { return _commandDataList; }
            // The setter stores the given list as is, without copying. Clear and Dispose later
            // dispose the entries of whatever list is held at that time.
            set { _commandDataList = value; }
        }
        /// <summary>
        /// アイテムIDの選択リストを取得または設定します。
        /// </summary>
        public virtual long[] SelectedItemList {
            get { return _selectedItemList; }
            set {
                // The array is copied, so later changes to the caller's array do not alter the
                // stored selection. For example, setting {5, 9} stores a separate two-element
                // array. Null becomes an empty array, not null.
                if(value != null) {
                    _selectedItemList = new long[value.Length];
                    Array.Copy(value, _selectedItemList, value.Length);
                } else {
                    _selectedItemList = new long[0];
                }
            }
        }
        /// <summary>
        /// コマンド名を取得または設定します。
        /// </summary>
        /// <remarks>
        /// Undo/Redo実行時に、コントロールに挿入するコマンド名
        /// </remarks>
        public virtual string CommandName {
            get { return _commandName; }
            set { _commandName = value; }
        }
        /// <summary>
        /// スクロール位置を取得または設定します。
        /// </summary>
        /// <remarks>
        /// Undo/Redo実行時に、コントロールにDoubleBufferのスクロール位置をリストアする
        /// </remarks>
        public virtual Point ScrollPos {
            get { return _scrollPos; }
            set { _scrollPos = value; }
        }
        /// <summary>
        /// 拡大率を取得または設定します。
        /// </summary>
        /// <remarks>
        /// Undo/Redo実行時に、表示する画像の拡大率をリストアする
        /// </remarks>
        public virtual float Zoom {
            get { return _zoom; }
            set { _zoom = value; }
        }
        /// <summary>
        /// コントロールモードを取得または設定します。
        /// </summary>
        /// <remarks>
        /// Undo/Redo実行時に、コントロールモードをリストアする
        /// </remarks>
        public virtual ControlMode ControlMode {
            get { return _controlMode; }
            set { _controlMode = value; }
        }

        /// <summary>
        /// Each CommandData is cloned, and the selection goes through the SelectedItemList setter,
        /// so the copy owns its own array.
        /// </summary>
        public virtual object Clone() {
            CommandHistoryData obj = new CommandHistoryData();
            foreach(CommandData data in _commandDataList) {
                obj.ComanndDataList.Add((CommandData)data.Clone());
            }
            obj.SelectedItemList = _selectedItemList;
            obj.CommandName = _commandName;
            obj.ScrollPos = _scrollPos;
            obj.Zoom = _zoom;
            return obj;
        }

        /// <summary>
        /// 描画アイテム履歴データ（CommandData）のインデックス
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <returns></returns>
        public virtual CommandData this[int index] {
            // Indexes straight into the list, so an index outside 0 to Count-1 throws the List<T>
            // out-of-range exception.
            get { return _commandDataList[index]; }
        }

        /// <summary>
        /// リストに「挿入アイテム」のコマンドデータを追加します。
        /// </summary>
        /// <param name="itemIndex">アイテムインデックス</param>
        /// <param name="item">描画アイテム</param>
        public virtual void AddInsertCommand(DrawItemIndex itemIndex, IDrawItem item) {
            // Insert entry: the cloned item is the new value and the old value is null.
            _commandDataList.Add(new CommandData(CommandType.Insert, itemIndex.Clone() as DrawItemIndex, item.ItemID, string.Empty, new DataBox(item.Clone() as ISerializable), null));
        }
        /// <summary>
        /// リストに「削除アイテム」のコマンドデータを追加します。
        /// </summary>
        /// <param name="itemIndex">アイテムインデックス</param>
        /// <param name="item">描画アイテム</param>
        public virtual void AddRemoveCommand(DrawItemIndex itemIndex, IDrawItem item) {
            // Remove entry: the new value is null and the cloned item is the old value.
            _commandDataList.Add(new CommandData(CommandType.Remove, itemIndex.Clone() as DrawItemIndex, item.ItemID, string.Empty, null, new DataBox(item.Clone() as ISerializable)));
        }
        /// <summary>
        /// リストに「アイテム順序の変更」のコマンドデータを追加します。
        /// </summary>
        /// <param name="itemIndex">アイテムインデックス</param>
        /// <param name="item">描画アイテム</param>
        /// <param name="newItemIndex">新しい描画アイテムインデックス</param>
        /// <param name="oldItemIndex">現在の描画アイテムインデックス</param>
        public virtual void AddChangeOrderCommand(DrawItemIndex itemIndex, IDrawItem item, DrawItemIndex newItemIndex, DrawItemIndex oldItemIndex) {
            // ChangeOrder boxes the cloned new and old indices rather than the item itself. The
            // item is identified only by its ID.
            _commandDataList.Add(new CommandData(CommandType.ChangeOrder, itemIndex.Clone() as DrawItemIndex, item.ItemID, string.Empty, new DataBox(newItemIndex.Clone() as DrawItemIndex), new DataBox(oldItemIndex.Clone() as DrawItemIndex)));
        }
        /// <summary>
        /// リストに「アイテム置換」のコマンドデータを追加します。
        /// </summary>
        /// <param name="itemIndex">アイテムインデックス</param>
        /// <param name="newItem">新しい描画アイテム</param>
        /// <param name="oldItem">現在の描画アイテム</param>
        public virtual void AddReplaceCommand(DrawItemIndex itemIndex, IDrawItem newItem, IDrawItem oldItem) {
            // The entry takes its item ID from the new item. The new and old items are cloned into
            // the new and old values.
            _commandDataList.Add(new CommandData(CommandType.Replace, itemIndex.Clone() as DrawItemIndex, newItem.ItemID, string.Empty, new DataBox(newItem.Clone() as ISerializable), new DataBox(oldItem.Clone() as ISerializable)));
        }
        /// <summary>
        /// リストに「パネル置換」のコマンドデータを追加します。
        /// </summary>
        /// <param name="newPanel">新しい描画パネル</param>
        /// <param name="oldPanel">現在の描画パネル</param>
        public virtual void AddReplaceCommand(IDrawPanel newPanel, IDrawPanel oldPanel) {
            // A null index and item ID 0 mark this entry as a panel-level replace rather than an
            // item replace.
            _commandDataList.Add(new CommandData(CommandType.Replace, null, 0, string.Empty, new DataBox(newPanel.Clone() as ISerializable), new DataBox(oldPanel.Clone() as ISerializable)));
        }
        /// <summary>
        /// リストに「プロパティ変更」のコマンドデータを追加します。
        /// </summary>
        /// <param name="itemIndex">アイテムインデックス</param>
        /// <param name="item">描画アイテム</param>
        /// <param name="propertyName">プロパティ名</param>
        /// <param name="newValue">変更後の値</param>
        /// <param name="oldValue">変更前の値</param>
        public virtual void AddChangePropertyCommand(DrawItemIndex itemIndex, IDrawItem item, string propertyName, DataBox newValue, DataBox oldValue) {
            // Both DataBox arguments must be non-null, because each is cloned before it is stored.
            _commandDataList.Add(new CommandData(CommandType.ChangeProperty, itemIndex.Clone() as DrawItemIndex, item.ItemID, propertyName, newValue.Clone() as DataBox, oldValue.Clone() as DataBox));
        }
        /// <summary>
        /// リストに「プロパティ変更」のコマンドデータを追加します。
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        /// <param name="newValue">変更後の値</param>
        /// <param name="oldValue">変更前の値</param>
        public virtual void AddChangePropertyCommand(string propertyName, DataBox newValue, DataBox oldValue) {
            // Uses the same null-index, ID-0 panel-level form as the panel replace, with the
            // property name kept.
            _commandDataList.Add(new CommandData(CommandType.ChangeProperty, null, 0, propertyName, newValue.Clone() as DataBox, oldValue.Clone() as DataBox));
        }

        /// <summary>
        /// 格納しているリストを空にします。
        /// </summary>
        public virtual void Clear() {
            // The entries are disposed before the list is emptied, and the object stays usable
            // afterwards. Dispose, by contrast, also releases the list itself.
            foreach(CommandData data in _commandDataList) {
                data.Dispose();
            }
            _commandDataList.Clear();
        }

        /// <summary>
        /// 選択リストを指定して、アイテムIDを格納します。
        /// </summary>
        /// <param name="selectedItemList">選択リスト</param>
        public virtual void SetSelectedItemIDList(DrawItemCollection selectedItemList) {
            // Only each item's ItemID is kept, in collection order. For example, items with IDs 3
            // and 7 give {3, 7}. Null input gives an empty array.
            if(selectedItemList != null) {
                _selectedItemList = new long[selectedItemList.Count];
                for(int ii = 0; ii < selectedItemList.Count; ++ii) {
                    _selectedItemList[ii] = selectedItemList[ii].ItemID;
                }
            } else {
                _selectedItemList = new long[0];
            }
        }
        /// <summary>
        /// 選択リストを指定して、アイテムIDを格納します。
        /// </summary>
        /// <param name="selectedItemList">選択リスト</param>
        public virtual void SetSelectedItemIDList(IDrawItem[] selectedItemList) {
            // Works like the collection overload: IDs in array order, and an empty array for null.
            if(selectedItemList != null) {
                _selectedItemList = new long[selectedItemList.Length];
                for(int ii = 0; ii < selectedItemList.Length; ++ii) {
                    _selectedItemList[ii] = selectedItemList[ii].ItemID;
                }
            } else {
                _selectedItemList = new long[0];
            }
        }

        #region IDisposable メンバ
        protected bool disposed = false;
        public void Dispose() {
            this.Dispose(true);
            // このオブジェクトのファイナライザを実行しないようにGCに要請
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// デストラクタからの呼び出し
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing) {
            // Entries are disposed and references dropped only on an explicit Dispose call. When
            // the finalizer calls with disposing false, only the flag is set.
            if(!this.disposed) {
                if(disposing) {
                    if(_commandDataList != null) {
                        foreach(CommandData data in _commandDataList) {
                            data.Dispose();
                        }
                        _commandDataList.Clear();
                    }
                    _commandDataList = null;
                    _selectedItemList = null;
                }
            }
            disposed = true;
        }
        #endregion
    }
}
