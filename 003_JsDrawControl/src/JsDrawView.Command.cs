/*
 * Implements undo and redo for the drawing control by recording edits and replaying them, plus
 * ruler and context-menu state. Edits are queued into the pending _commandHistoryData through the
 * Add*Command helpers. AddCommandHistory stamps that entry with a name, scroll position, zoom,
 * control mode and selection, pushes it into _commnadHistory and starts a fresh one. BeginCommand
 * and EndCommand bracket a group of edits so they are stored as one entry, with _recordingFlag
 * holding back commits in between. The ReDoing and UnDoing handlers replay an entry's CommandData
 * forward or in reverse, then restore the selection or item-edit mode. Replay runs with
 * _commandStockFlag off, so it records nothing itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using JsDrawControl.History;
using JsDrawControl.IO;
using JsDrawControl.Item;
using JsDrawControl.Panel;
using System.Collections;

namespace JsDrawControl
{
    /// <summary>
    /// ２次元図形描画コントロールクラス（コマンド関連）
    /// </summary>
    public partial class JsDrawView
    {
        //--------------------------------------------------
        /// <summary>
        /// Ｒｅｄｏのコマンド操作前に発生するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void commnadHistory_ReDoing(object sender, ReDoingEventArgs e)
        {
            // The whole replay is skipped when the history count is zero or below, the same guard
            // every recording helper uses, so a control without history neither records nor
            // replays.
            if (_commandHistoryCount <= 0)
                return;

            // Remembers the last item whose property this entry changed while the entry was
            // recorded in item-edit mode; after replay that item alone is reselected and reopened
            // for editing.
            DrawItemBase uneditINI = null;
            try
            {
                this.WaitCursor = true;

                // BeginInit is paired with EndInit in the finally block, so the batch of changes
                // is always closed even if a command throws part way through.
                BeginInit();

                // With _commandStockFlag off, every Add*Command helper and AddCommandHistory
                // return early, so the inserts, removals and property sets done by replay are not
                // recorded as new history; all three flags are restored in the finally block.
                _commandStockFlag = false;
                _sendEventFlag = false;
                _reDoingFlag = true;

                // Ordering each command by its own position in the list keeps the recorded order,
                // so redo applies commands first to last; the undo handler uses the same query
                // with descending order.
                IEnumerable<CommandData> commandHist = from n in e.CommandHistoryData.ComanndDataList orderby e.CommandHistoryData.ComanndDataList.IndexOf(n) select n;
                foreach (CommandData commandData in commandHist)
                {
                    switch (commandData.Command)
                    {
                        // For Insert, NewValue holds the inserted item and a clone of it, not the
                        // stored object, is inserted at the recorded ItemIndex, so the history
                        // copy stays separate from the live list and can be replayed again.
                        case CommandType.Insert:

                            // 追加の場合はそのアイテムがカスタムアイテムであれば、
                            // 再度追加する
                            if (commandData.NewValue.DataType == IODataType.Custom)
                            {
                                //--------------------------------------------------
                                // パネルアイテムの文の処理
                                IDrawItem newValue = commandData.NewValue.GetCustomValue() as IDrawItem;
                                // The cast result is used without a null check, so a custom value
                                // here must be an IDrawItem.
                                _items.Insert(commandData.ItemIndex, newValue.Clone() as IDrawItem);
                            }

                            break;

                        // For Remove, the live item is located by ItemID rather than by the
                        // recorded index; if no item has that ID, or ItemIndexOf returns null, the
                        // command is skipped without error.
                        case CommandType.Remove:
                            // 削除の場合はそのアイテムを取り除く

                            if (commandData.OldValue.DataType == IODataType.Custom)
                            {
                                //--------------------------------------------------
                                // パネルアイテムの文の処理

                                IDrawItem obj = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                 where n.ItemID.Equals(commandData.ItemID) select n).FirstOrDefault();
                                if (obj != null)
                                {
                                    DrawItemIndex _Index = _items.ItemIndexOf(obj);
                                    if (_Index != null)
                                    {
                                        _items.RemoveAt(_Index);
                                    }
                                }
                            }
                            break;

                        // For Replace, the type of OldValue picks the branch: when it is an
                        // IDrawItem the live item with the same ID is removed and a clone is
                        // inserted back at the same index; otherwise the entry is a panel swap and
                        // a clone of NewValue's panel is installed through SetPanel.
                        case CommandType.Replace:

                            //--------------------------------------------------
                            // パネル文の処理

                            ISerializable custom = commandData.OldValue.GetCustomValue() as ISerializable;
                            if (custom is IDrawItem)
                            {
                                IDrawItem item = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                  where n.ItemID.Equals(commandData.ItemID)
                                                  select n).FirstOrDefault();
                                if (item != null)
                                {
                                    DrawItemIndex itemIndex = _items.ItemIndexOf(item);
                                    _items.RemoveAt(itemIndex);
                                    _items.Insert(itemIndex, item.Clone() as IDrawItem);
                                }
                            }
                            else
                            {
                                IDrawPanel panel = commandData.NewValue.GetCustomValue() as IDrawPanel;
                                SetPanel(panel.Clone() as IDrawPanel);
                            }
                            break;

                        // For ChangeOrder, NewValue carries the target DrawItemIndex and
                        // ChangeOrder moves the live item found by ItemID there; the undo handler
                        // passes OldValue instead, the position before the move.
                        case CommandType.ChangeOrder:

                            //--------------------------------------------------
                            // アイテムオーダ変更の処理

                            IDrawItem item1 = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                               where n.ItemID.Equals(commandData.ItemID)
                                               select n).FirstOrDefault();
                            if (item1 != null)
                            {
                                _items.ChangeOrder(item1, commandData.NewValue.GetCustomValue() as DrawItemIndex);
                            }
                            break;

                        // A non-null, non-empty ItemIndex means the change belonged to a drawn
                        // item, found by ItemID; otherwise the value is written to _panel.
                        // PropertyName may be a dotted path, which SetItemProperty walks.
                        case CommandType.ChangeProperty:

                            //--------------------------------------------------
                            // アイテムプロパティの処理

                            if (commandData.ItemIndex != null && !commandData.ItemIndex.IsEmpty)
                            {
                                IDrawItem item2 = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                   where n.ItemID.Equals(commandData.ItemID)
                                                   select n).FirstOrDefault();
                                if (item2 != null)
                                {
                                    SetItemProperty(item2, commandData.PropertyName, commandData.NewValue);

                                    // The item is remembered only when the entry was recorded in
                                    // item-edit mode; with several property commands in one entry,
                                    // the last one processed wins.
                                    if (e.CommandHistoryData.ControlMode == ControlMode.ItemEdit)
                                    {
                                        uneditINI = item2 as DrawItemBase;
                                    }
                                }
                            }
                            else
                            {
                                SetItemProperty(_panel, commandData.PropertyName, commandData.NewValue);
                            }
                            break;
                    }
                }
                // The old selection is dropped because it can refer to items that replay removed
                // or swapped for clones.
                _selectedItems.Clear();

                // In the edit case exactly one item is selected, the mode is switched with
                // SetControlMode first, and StartItemEdit is then called on that item.
                if (e.CommandHistoryData.ControlMode == ControlMode.ItemEdit && uneditINI != null)
                {
                    _selectedItems.Add(uneditINI);
                    SetControlMode(ControlMode.ItemEdit);
                    StartItemEdit(uneditINI);
                }
                else
                {
                    //--------------------------------------------------
                    // 選択を復元する

                    if ((0 <= _commnadHistory.CurrentIndex) && (e.CommandHistoryData.SelectedItemList != null))
                    {
                        IEnumerable<IDrawItem> restoretarget = from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                               join m in _commnadHistory.GetCurrent().SelectedItemList
                                                               on n.ItemID equals m
                                                               select n;

                        foreach (IDrawItem target in restoretarget)
                        {
                            _lastSelectedItemIndex = _selectedItems.Add(target);
                        }
                    }
                }
                //--------------------------------------------------


                _commandHistoryData.Clear();

                // The control's redo event is raised after items and selection are restored but
                // before the flags are reset in finally.
                OnReDoing(this, e);
            }
            finally
            {
                // Resetting the flags in finally means an exception during replay cannot leave
                // recording and events switched off for good.
                _reDoingFlag = false;
                _commandStockFlag = true;
                _sendEventFlag = true;

                EndInit();

                this.WaitCursor = false;
            }
        }

        //--------------------------------------------------
        /// <summary>
        /// Ｕｎｄｏのコマンド操作前に発生するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void commnadHistory_UnDoing(object sender, UnDoingEventArgs e)
        {
            // Same guard as redo: no history configured means nothing to undo.
            if (_commandHistoryCount <= 0)
                return;

            //--------------------------------------------------
            // Ｕｎｄｏ 実行前に今のコマンド状態を確定
            if (!String.IsNullOrEmpty(_histCmndName))
            {
                // A deferred entry, whose name sits in _histCmndName from a call with exec false,
                // is committed first, so those pending edits become a history entry and are not
                // lost when this handler later clears _commandHistoryData.
                AddCommandHistory(_histCmndName, true);
            }
            DrawItemBase uneditINI = null;
            try
            {
                this.WaitCursor = true;

                BeginInit();

                _commandStockFlag = false;
                _sendEventFlag = false;
                _unDoingFlag = true;

                // Commands are reversed, last to first, so each is undone against the state it
                // left behind; for an entry recorded as Insert A then ChangeProperty A, the
                // property is restored first and A is removed after.
                IEnumerable<CommandData> commandHist = from n in e.CommandHistoryData.ComanndDataList orderby e.CommandHistoryData.ComanndDataList.IndexOf(n) descending select n;

                foreach (CommandData commandData in commandHist)
                {
                    switch (commandData.Command)
                    {
                        // Undoing Insert removes the live item with the recorded ItemID, and does
                        // nothing if that item no longer exists.
                        case CommandType.Insert:

                            // 追加の場合はそのアイテムがカスタムアイテムであれば、
                            // 取り除く
                            if (commandData.NewValue.DataType == IODataType.Custom)
                            {
                                //--------------------------------------------------
                                // パネルアイテムの文の処理

                                IDrawItem obj = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                 where n.ItemID.Equals(commandData.ItemID) select n).FirstOrDefault();
                                if (obj != null)
                                {
                                    DrawItemIndex _Index = _items.ItemIndexOf(obj);
                                    if (_Index != null)
                                    {
                                        _items.RemoveAt(_Index);
                                    }
                                }
                            }

                            break;

                        // Undoing Remove reinserts a clone of the removed item held in OldValue at
                        // the recorded ItemIndex.
                        case CommandType.Remove:
                            // 削除の場合はそのアイテムを元の位置へ戻す

                            if (commandData.OldValue.DataType == IODataType.Custom)
                            {
                                //--------------------------------------------------
                                // パネルアイテムの文の処理
                                IDrawItem newValue = commandData.OldValue.GetCustomValue() as IDrawItem;
                                _items.Insert(commandData.ItemIndex, newValue.Clone() as IDrawItem);
                            }
                            break;

                        // Mirrors the redo branch, except that for a panel the OldValue panel
                        // already read into custom is cloned and installed.
                        case CommandType.Replace:

                            //--------------------------------------------------
                            // パネル文の処理

                            ISerializable custom = commandData.OldValue.GetCustomValue() as ISerializable;
                            if (custom is IDrawItem)
                            {
                                IDrawItem item = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                  where n.ItemID.Equals(commandData.ItemID)
                                                  select n).FirstOrDefault();
                                if (item != null)
                                {
                                    DrawItemIndex itemIndex = _items.ItemIndexOf(item);
                                    _items.RemoveAt(itemIndex);
                                    _items.Insert(itemIndex, item.Clone() as IDrawItem);
                                }
                            }
                            else
                            {
                                IDrawPanel panel = custom as IDrawPanel;
                                SetPanel(panel.Clone() as IDrawPanel);
                            }
                            break;

                        // OldValue holds the index the item had before the move, so ChangeOrder
                        // puts it back there.
                        case CommandType.ChangeOrder:

                            //--------------------------------------------------
                            // アイテムオーダ変更の処理

                            IDrawItem item1 = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                               where n.ItemID.Equals(commandData.ItemID)
                                               select n).FirstOrDefault();

                            if (item1 != null)
                            {
                                _items.ChangeOrder(item1, commandData.OldValue.GetCustomValue() as DrawItemIndex);
                            }
                            break;

                        // OldValue is written back to the item found by ItemID, or to _panel when
                        // the command has no usable ItemIndex.
                        case CommandType.ChangeProperty:

                            //--------------------------------------------------
                            // アイテムプロパティの処理

                            if (commandData.ItemIndex != null && !commandData.ItemIndex.IsEmpty)
                            {
                                IDrawItem item2 = (from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                   where n.ItemID.Equals(commandData.ItemID)
                                                   select n).FirstOrDefault();

                                if (item2 != null)
                                {
                                    SetItemProperty(item2, commandData.PropertyName, commandData.OldValue);

                                    if (e.CommandHistoryData.ControlMode == ControlMode.ItemEdit)
                                    {
                                        uneditINI = item2 as DrawItemBase;
                                    }
                                }
                            }
                            else
                            {
                                SetItemProperty(_panel, commandData.PropertyName, commandData.OldValue);
                            }
                            break;
                    }
                }
                // Selection is rebuilt exactly as in redo: either the single edited item in
                // item-edit mode, or the stored ID list joined with live items.
                _selectedItems.Clear();

                if (e.CommandHistoryData.ControlMode == ControlMode.ItemEdit && uneditINI != null)
                {
                    _selectedItems.Add(uneditINI);
                    SetControlMode(ControlMode.ItemEdit);
                    StartItemEdit(uneditINI);
                }
                else
                {
                    //--------------------------------------------------
                    // 選択を復元する
                    {
                        if ((0 <= _commnadHistory.CurrentIndex) && (e.CommandHistoryData.SelectedItemList != null))
                        {
                            IEnumerable<IDrawItem> restoretarget = from n in _items.ReadAllItems().Cast<IDrawItem>()
                                                                   join m in _commnadHistory.GetCurrent().SelectedItemList
                                                                   on n.ItemID equals m
                                                                   select n;
                            foreach (DrawItemBase target in restoretarget)
                            {
                                _lastSelectedItemIndex = _selectedItems.Add(target);
                            }
                        }
                    }
                    //--------------------------------------------------
                }

                // Leaves an empty pending entry, so the next user edit starts a new history entry.
                _commandHistoryData.Clear();

                OnUnDoing(this, e);
            }
            finally
            {
                // Flags and EndInit are restored in finally, matching the redo handler, so a
                // failing undo cannot leave recording disabled.
                _unDoingFlag = false;
                _commandStockFlag = true;
                _sendEventFlag = true;

                EndInit();

                this.WaitCursor = false;
            }
        }

        #region コマンド関連
        //--------------------------------------------------

        /// <summary>
        /// アイテム追加を記録する
        /// </summary>
        /// <param name="itemIndex">アイテムの位置情報</param>
        /// <param name="item">追加したアイテム</param>
        private void AddInsertCommand(DrawItemIndex itemIndex, IDrawItem item)
        {
            // Every recording helper has the same two guards: nothing is recorded when the history
            // count is zero or below, or while _commandStockFlag is off during undo or redo
            // replay.
            if (_commandHistoryCount <= 0)
                return;

            if (!_commandStockFlag)
                return;

            // The command only joins the pending entry; it reaches _commnadHistory when
            // AddCommandHistory commits that entry.
            _commandHistoryData.AddInsertCommand(itemIndex, item);
        }

        /// <summary>
        /// アイテム削除を記録する
        /// </summary>
        /// <param name="itemIndex">アイテムの位置情報</param>
        /// <param name="item">削除するアイテム</param>
        private void AddRemoveCommand(DrawItemIndex itemIndex, IDrawItem item)
        {
            if (_commandHistoryCount <= 0)
                return;

            if (!_commandStockFlag)
                return;

            // Undo reinserts from the command's OldValue at itemIndex, so the position passed here
            // must be where the item sat before removal.
            _commandHistoryData.AddRemoveCommand(itemIndex, item);
        }

        /// <summary>
        /// アイテムへのオーダ変更を記録する
        /// </summary>
        /// <param name="itemIndex">アイテムの位置情報</param>
        /// <param name="item">オーダ変更したアイテム</param>
        /// <param name="newItemIndex">変更後の位置情報</param>
        /// <param name="oldItemIndex">変更前の位置情報</param>
        private void AddChangeOrderCommand(DrawItemIndex itemIndex, IDrawItem item, DrawItemIndex newItemIndex, DrawItemIndex oldItemIndex)
        {
            if (_commandHistoryCount <= 0)
                return;

            if (!_commandStockFlag)
                return;

            // On replay, redo moves the item to the index read from NewValue and undo to the one
            // read from OldValue, so newItemIndex and oldItemIndex are the after and before
            // positions.
            _commandHistoryData.AddChangeOrderCommand(itemIndex, item, newItemIndex, oldItemIndex);
        }

        /// <summary>
        /// パネルの置き換えを記録する
        /// </summary>
        /// <param name="newPanel">置き換え後のパネル</param>
        /// <param name="oldPanel">置き換え前のパネル</param>
        private void AddReplaceCommand(IDrawPanel newPanel, IDrawPanel oldPanel)
        {
            if (_commandHistoryCount <= 0)
                return;

            if (!_commandStockFlag)
                return;

            // Replay branches on whether OldValue is an IDrawItem, so an entry from this helper
            // takes the SetPanel path.
            _commandHistoryData.AddReplaceCommand(newPanel, oldPanel);
        }

        /// <summary>
        /// アイテムプロパティ値変更を記録する
        /// </summary>
        /// <param name="itemIndex">アイテムの位置情報</param>
        /// <param name="item">アイテムへプロパティへ変更を加えたアイテム</param>
        /// <param name="propertyName">プロパティ名</param>
        /// <param name="newValue">変更後の値</param>
        /// <param name="oldValue">変更前の値</param>
        private void AddChangePropertyCommand(DrawItemIndex itemIndex, IDrawItem item, string propertyName, DataBox newValue, DataBox oldValue)
        {
            if (_commandHistoryCount <= 0)
                return;

            if (!_commandStockFlag)
                return;

            // propertyName must use the dotted form SetItemProperty resolves on replay; itemIndex
            // must be non-null and non-empty, or replay applies the value to the panel instead.
            _commandHistoryData.AddChangePropertyCommand(itemIndex, item, propertyName, newValue, oldValue);
        }

        /// <summary>
        /// アイテムプロパティ値変更を記録する（Drawパネル上のアイテムの変更ではない）
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        /// <param name="newValue">変更後の値</param>
        /// <param name="oldValue">変更前の値</param>
        private void AddChangePropertyCommand(string propertyName, DataBox newValue, DataBox oldValue)
        {
            if (_commandHistoryCount <= 0)
                return;

            if (!_commandStockFlag)
                return;

            // This overload records a change that replay applies to _panel rather than to a drawn
            // item.
            _commandHistoryData.AddChangePropertyCommand(propertyName, newValue, oldValue);
        }

        /// <summary>
        /// コマンド履歴へコマンドデータを記録する
        /// </summary>
        /// <param name="CommandName"></param>
        /// <param name="exec"></param>
        private void AddCommandHistory(string CommandName, bool exec)
        {
            // Commits are refused with no history configured, and while a BeginCommand bracket is
            // open, so every edit inside the bracket lands in one entry; EndCommand clears
            // _recordingFlag before calling here.
            if (_commandHistoryCount <= 0)
                return;

            if (_recordingFlag)
                return;

            //--------------------------------------------------
            // Ｕｎｄｏ／Ｒｅｄｏ動作中
            if (!_commandStockFlag)
                return;

            // An empty pending entry is never pushed; in that case _histCmndName is left unchanged
            // as well.
            if (_commandHistoryData.ComanndDataList.Count <= 0)
                return;

            // With exec true the entry is committed at once under CommandName; with exec false the
            // first name is only stored, a repeat of the same name keeps extending the same entry,
            // and a different name commits the entry under the stored name. For example "Move",
            // "Move", "Resize" stores Move, returns, then commits as Move and clears the name.
            // Scroll, zoom and mode are captured at commit time in both paths.
            if (exec)
            {
                _commandHistoryData.CommandName = CommandName;
                _commandHistoryData.ScrollPos = _scrollPos;
                _commandHistoryData.Zoom = _zoom;
                _commandHistoryData.ControlMode = _controlMode;
            }
            else
            {
                if (String.IsNullOrEmpty(_histCmndName))
                {
                    _histCmndName = CommandName;
                    return;
                }

                if (_histCmndName == CommandName)
                    return;

                _commandHistoryData.CommandName = _histCmndName;
                _commandHistoryData.ScrollPos = _scrollPos;
                _commandHistoryData.Zoom = _zoom;
                _commandHistoryData.ControlMode = _controlMode;
            }

            // Any Remove in the entry makes it store the selection captured by BeginCommand, taken
            // before the removal; without one, the current selection's IDs are stored.
            int removeCmdCount = (from n in _commandHistoryData.ComanndDataList where n.Command == CommandType.Remove select n).Select(n => n).Count();
            if (0 < removeCmdCount)
            {
                //--------------------------------------------------
                // Removeコマンドがある場合は
                // コマンド開始時の選択状態で記録する
                _commandHistoryData.SelectedItemList = _beginCmdSelectedItemList;
            }
            else
            {
                _commandHistoryData.SetSelectedItemIDList(_selectedItems);
            }

            // A new CommandHistoryData replaces the pushed one instead of clearing it, so later
            // recording cannot alter the stored entry; _histCmndName is reset so the next deferred
            // call starts fresh.
            _commnadHistory.AddCommandHistData(_commandHistoryData);

            _commandHistoryData = new CommandHistoryData();
            _histCmndName = String.Empty;
        }

        /// <summary>
        /// アイテムのプロパティに値を設定する
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <param name="propeertyName">プロパティ名</param>
        /// <param name="value">値</param>
        private void SetItemProperty(Object item, string propeertyName, DataBox value)
        {
            // The property name is a dot-separated path: "A.B.C" becomes three segments, resolved
            // one object at a time.
            string[] names = propeertyName.Split('.');
            // For one segment, a property named segment + "DirectProperty" is preferred over the
            // plain property; if neither exists, the value is not applied and no error is raised.
            if (names.Length == 1)
            {
                Type this_type = item.GetType();
                PropertyInfo _propertyInfo = this_type.GetProperty(names[0] + "DirectProperty");
                if (_propertyInfo != null)
                {
                    _propertyInfo.SetValue(item, value.GetValue(), null);
                    return;
                }
                else
                {
                    _propertyInfo = this_type.GetProperty(names[0]);
                    if (_propertyInfo != null)
                    {
                        _propertyInfo.SetValue(item, value.GetValue(), null);
                        return;
                    }
                }

            }
            else
            {
                // For a longer path the object held by the first segment is read and the rest is
                // applied to it recursively; for "A.B.C", prefixLength is 1 + 1 = 2 and
                // Substring(2, 3) gives "B.C".
                Type this_type = item.GetType();
                PropertyInfo _propertyInfo1 = this_type.GetProperty(names[0] + "DirectProperty");
                if (_propertyInfo1 != null)
                {
                    object parent = _propertyInfo1.GetValue(item, null);
                    if (parent != null)
                    {
                        int prefixLength = names[0].Length + 1;
                        SetItemProperty(parent, propeertyName.Substring(prefixLength, propeertyName.Length - prefixLength), value);
                        return;
                    }
                }
                else
                {
                    // Without a DirectProperty variant, the plain property supplies the parent
                    // object; if that object is null the walk stops without setting anything.
                    _propertyInfo1 = this_type.GetProperty(names[0]);
                    object parent = _propertyInfo1.GetValue(item, null);
                    if (parent != null)
                    {
                        int prefixLength = names[0].Length + 1;
                        SetItemProperty(parent, propeertyName.Substring(prefixLength, propeertyName.Length - prefixLength), value);
                        return;
                    }
                }
            }
        }
        #endregion

        #region コマンドとイベントの記録
        //--------------------------------------------------
        /// <summary>
        /// 一意なコマンド操作を開始する
        /// </summary>
        private void BeginCommand()
        {
            // A call while a bracket is already open is ignored, so only the outermost bracket's
            // selection is captured; the first EndCommand commits and later ones return early.
            if (_recordingFlag)
                return;

            // A deferred entry from an exec-false call is committed first, so it does not merge
            // with the edits of the new command.
            if (!String.IsNullOrEmpty(_histCmndName))
            {
                AddCommandHistory(_histCmndName, true);
            }

            // Snapshot of the selected items' IDs, which AddCommandHistory stores instead of the
            // current selection when the entry contains a Remove.
            _beginCmdSelectedItemList = new long[_selectedItems.Count];
            for (int i = 0; i < _selectedItems.Count; i++)
            {
                _beginCmdSelectedItemList[i] = _selectedItems[i].ItemID;
            }

            _recordingFlag = true;
        }

        /// <summary>
        /// 一意なコマンド操作を終了する
        /// </summary>
        /// <param name="CommandName">記録するコマンド名</param>
        private void EndCommand(string CommandName)
        {
            // Ending without a matching BeginCommand does nothing.
            if (!_recordingFlag)
                return;

            // The flag is cleared before committing because AddCommandHistory returns early while
            // it is set.
            _recordingFlag = false;
            AddCommandHistory(CommandName, true);
        }

        /// <summary>
        /// イベント記録制御フラグを変更する
        /// </summary>
        /// <param name="eventFlag">イベント記録制御フラグ</param>
        private void SetEventFlag(bool eventFlag)
        {
            // Only a real change of the flag has an effect. Turning events on raises one combined
            // ByUser event for each bit set in _eventFlag, in this order: insert (2), changed (4),
            // change order (16), panel changed, remove (8), then selection (1). Turning them off
            // resets _eventFlag to 0; turning them on leaves _eventFlag and the item lists as they
            // are.
            if (_sendEventFlag != eventFlag)
            {
                _sendEventFlag = eventFlag;
                if (eventFlag)
                {
                    if ((_eventFlag & 2) != 0)
                    {
                        OnDrawItemInsert(this, new DrawItemInsertEventArgs(_drawItemInsertEventItems.ToArray(), DrawItemAction.ByUser));
                    }

                    if ((_eventFlag & 4) != 0)
                    {
                        OnDrawItemChanged(this, new DrawItemChangedEventArgs(_drawItemChangedEventItems.ToArray(), DrawItemAction.ByUser));
                    }

                    if ((_eventFlag & 16) != 0)
                    {
                        OnDrawItemChangeOrder(this, new DrawItemChangeOrderEventArgs(_drawItemChangedEventItems.ToArray(), DrawItemAction.ByUser));
                    }

                    if ((_eventFlag & EVENT_PANEL_CHANGED) != 0)
                    {
                        OnPanelChanged(this, new PanelChangedEventArgs(_panel, DrawItemAction.ByUser));
                    }

                    if ((_eventFlag & 8) != 0)
                    {
                        OnDrawItemRemove(this, new DrawItemRemoveEventArgs(_drawItemRemoveEventItems.ToArray(), DrawItemAction.ByUser));
                    }

                    if ((_eventFlag & 1) != 0)
                    {
                        OnDrawItemSelectedChanged(this, new DrawItemSelectedChangedEventArgs(_selectedItems.ToArray(), DrawItemAction.ByUser));
                    }
                }
                else
                {
                    _eventFlag = 0;
                }
            }
        }

        #region ルーラーの制御
        //--------------------------------------------------
        /// <summary>
        ///  ルーラーの表示状態を設定する
        /// </summary>
        private void SetRuler()
        {
            // Nothing is done until both rulers exist.
            if (hRuler == null || vRuler == null)
                return;

            if (_showRuler == true)
            {
                rulerCorner.Visible = true;
                hRuler.Visible = true;
                vRuler.Visible = true;

                // The rulers take the panel's grid base only when a panel is set; otherwise they
                // keep their previous value.
                if (Panel != null)
                {
                    hRuler.GridBase = Panel.GridBase;
                    vRuler.GridBase = Panel.GridBase;
                }

                // Each ruler spans the control, less 17 pixels when the scroll bar on the opposite
                // axis is visible, so the ruler and the scroll bar do not overlap.
                hRuler.Width = this.Width - (vScrollBar.Visible ? 17 : 0);
                vRuler.Height = this.Height - (hScrollBar.Visible ? 17 : 0);
            }
            else
            {
                // The corner piece is hidden together with both rulers so no stray square remains.
                rulerCorner.Visible = false;
                hRuler.Visible = false;
                vRuler.Visible = false;
            }
        }

        /// <summary>
        /// ルーラーに値をセットする
        /// </summary>
        private void SetRulerValue()
        {
            // With rulers hidden, the mouse position is not pushed to them.
            if (!_showRuler)
                return;

            // In add mode the rulers follow the mouse frame using the item-frame draw data. In
            // other modes they follow the selected items' bounds while an adjuster is being
            // dragged (_targetAdjuster set and mouse down), and otherwise the mouse frame with the
            // mouse-frame draw data.
            switch (_controlMode)
            {
                case JsDrawControl.ControlMode.ItemAdd:
                    {
                        vRuler.SetCursorPos(_mouseMovePoint, _mouseFrameRect, _itemFrameDrawDataSet);
                        hRuler.SetCursorPos(_mouseMovePoint, _mouseFrameRect, _itemFrameDrawDataSet);
                    }
                    break;

                default:
                    {
                        if (_targetAdjuster != null && _mouseDown)
                        {
                            vRuler.SetCursorPos(_mouseMovePoint, _selectedItemBounds, _itemFrameDrawDataSet);
                            hRuler.SetCursorPos(_mouseMovePoint, _selectedItemBounds, _itemFrameDrawDataSet);
                        }
                        else
                        {
                            vRuler.SetCursorPos(_mouseMovePoint, _mouseFrameRect, _mouseFrameDrawDataSet);
                            hRuler.SetCursorPos(_mouseMovePoint, _mouseFrameRect, _mouseFrameDrawDataSet);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// ルーラーのプロパティをセットする
        /// </summary>
        private void SetRulerProperty()
        {
            if (!_showRuler)
                return;

            // Both rulers receive the same coordinate converter and panel bounds inside
            // BeginInit/EndInit; the finally block closes the init even if reading _panel or
            // _screenBuffer throws.
            try
            {
                hRuler.BeginInit();
                vRuler.BeginInit();
                hRuler.CoordConverter = _screenBuffer.CoordConv;
                hRuler.DrawBounds = _panel.GetDrawBounds();
                hRuler.InnerBounds = _panel.GetInnerBounds();
                vRuler.CoordConverter = _screenBuffer.CoordConv;
                vRuler.DrawBounds = _panel.GetDrawBounds();
                vRuler.InnerBounds = _panel.GetInnerBounds();
            }
            finally
            {
                hRuler.EndInit();
                vRuler.EndInit();
            }
        }
        #endregion

        /// <summary>
        ///  コンテキストメニューを表示する
        /// </summary>
        public void ShowContextMenu(Point location)
        {
            // With context menus switched off, nothing is shown.
            if (!_showContextMenu)
                return;

            // A menu assigned by the application replaces the built-in menu entirely, and none of
            // the built-in item states below are updated.
            if (_contextMenu != null)
            {
                //--------------------------------------------------
                // アプリケーション独自のコンテキストメニューを表示する

                _contextMenu.Show(this, location);
            }
            else
            {
                //--------------------------------------------------
                // 標準のコンテキストメニューを表示する

                #region 組み込み用コンテキストメニューを表示する
                if (0 < _selectedItems.Count)
                {
                    // Ordering commands need at least one selected item.
                    mnuOrderTop.Enabled = true;
                    mnuOrderBottom.Enabled = true;
                    mnuOrderUp.Enabled = true;
                    mnuOrderDown.Enabled = true;
                }
                else
                {
                    mnuOrderTop.Enabled = false;
                    mnuOrderBottom.Enabled = false;
                    mnuOrderUp.Enabled = false;
                    mnuOrderDown.Enabled = false;
                }

                // For a single item: one that can already edit text offers edit text; an ITextItem
                // that cannot yet offers add text; any other item hides both. Zero or several
                // selected items show add text disabled.
                if (_selectedItems.Count == 1)
                {
                    IDrawItem item = _selectedItems[0];
                    if (item.CanTextEdit)
                    {
                        mnuAddText.Visible = false;
                        mnuAddText.Enabled = false;
                        mnuEditText.Visible = true;
                        mnuEditText.Enabled = true;
                    }
                    else
                    {
                        if (item is ITextItem)
                        {
                            mnuAddText.Visible = true;
                            mnuAddText.Enabled = true;
                        }
                        else
                        {
                            mnuAddText.Visible = false;
                            mnuAddText.Enabled = false;
                        }
                        mnuEditText.Visible = false;
                        mnuEditText.Enabled = false;
                    }
                }
                else
                {
                    mnuAddText.Visible = true;
                    mnuAddText.Enabled = false;
                    mnuEditText.Visible = false;
                    mnuEditText.Enabled = false;
                }

                // For a single item, ItemEdit mode offers end-edit, and Default mode offers edit
                // only for an IEditable. In any other mode these four items keep the state from
                // the previous call.
                if (_selectedItems.Count == 1)
                {
                    IDrawItem item = _selectedItems[0];
                    if (_controlMode == ControlMode.ItemEdit)
                    {
                        mnuEditItem.Visible = false;
                        mnuEditItem.Enabled = false;
                        mnuEditItemEnd.Visible = true;
                        mnuEditItemEnd.Enabled = true;
                    }
                    else if (_controlMode == ControlMode.Default)
                    {
                        if (item is IEditable)
                        {
                            mnuEditItem.Visible = true;
                            mnuEditItem.Enabled = true;
                        }
                        else
                        {
                            mnuEditItem.Visible = false;
                            mnuEditItem.Enabled = false;
                        }
                        mnuEditItemEnd.Visible = false;
                        mnuEditItemEnd.Enabled = false;
                    }
                }
                else
                {
                    mnuEditItem.Visible = true;
                    mnuEditItem.Enabled = false;
                    mnuEditItemEnd.Visible = false;
                    mnuEditItemEnd.Enabled = false;
                }

                // One selected item can be ungrouped only if it is a GroupItem. Several can be
                // grouped unless some item's parent is also selected, for example a group together
                // with one of its own children.
                if (0 < _selectedItems.Count)
                {
                    if (_selectedItems.Count == 1)
                    {
                        if (_selectedItems[0] is GroupItem)
                        {
                            mnuUnGrouping.Enabled = true;
                        }
                        else
                        {
                            mnuUnGrouping.Enabled = false;
                        }
                        mnuGrouping.Enabled = false;
                    }
                    else
                    {
                        mnuUnGrouping.Enabled = false;
                        mnuGrouping.Enabled = true;
                        foreach (IDrawItem item in _selectedItems)
                        {
                            if ((item.Parent != null) && (_selectedItems.Contains(item.Parent)))
                            {
                                mnuGrouping.Enabled = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    mnuGrouping.Enabled = false;
                    mnuUnGrouping.Enabled = false;
                }

                if (0 < _selectedItems.Count)
                {
                    // Cut and copy need a selection; delete below follows the same rule.
                    mnuCut.Enabled = true;
                    mnuCopy.Enabled = true;
                }
                else
                {
                    mnuCut.Enabled = false;
                    mnuCopy.Enabled = false;
                }

                IDataObject iData = Clipboard.GetDataObject();
                // Paste follows the control's own _clipBoard.isItemSet().
                if (_clipBoard.isItemSet() == true)
                {
                    mnuPaste.Enabled = true;
                }
                else
                {
                    mnuPaste.Enabled = false;
                }


                // Undo and redo follow CommandHistory.CanUndo() and CanRedo() at the moment the
                // menu opens.
                if (CommandHistory.CanUndo() == true)
                {
                    mnuUndo.Enabled = true;
                }
                else
                {
                    mnuUndo.Enabled = false;
                }

                if (CommandHistory.CanRedo() == true)
                {
                    mnuRedo.Enabled = true;
                }
                else
                {
                    mnuRedo.Enabled = false;
                }

                if (0 < _selectedItems.Count)
                {
                    mnuDelete.Enabled = true;
                }
                else
                {
                    mnuDelete.Enabled = false;
                }

                // The built-in menu opens at location, relative to this control, after all item
                // states are set.
                menuItem.Show(this, location);
                #endregion
            }
        }
        //--------------------------------------------------
        #endregion
    }
}
