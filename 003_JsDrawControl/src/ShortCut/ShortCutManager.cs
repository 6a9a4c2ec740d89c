/*
 * Maps key presses to short-cut commands. Registered ShortCutKey entries are kept in a flat list
 * and in a lookup table keyed by a number packed from control mode, modifier combination and key,
 * with one command dictionary per combination. SetKey turns a KeyEventArgs into the current
 * modifier combination and key, looks up the packed number, and stores the matching command
 * dictionary. ContainsCurKey then answers whether a given command is bound to that press and
 * enabled. ClearKey and disabling reset the current state, and Clone and the CommandKeyList setter
 * rebuild both collections from cloned entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using JsDrawControl.Panel;
using JsDrawControl.UITypeEditor;

namespace JsDrawControl.ShortCut
{
    /// <summary>
    /// ショートカットキー制御クラス
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ShortCutManager : IDisposable, ICloneable
    {
        /// <summary>キーの値から下位3ビットを取り除くマスク値</summary>
        protected const int KEY_MASK = 2147483640;

        /// <summary>有効フラグ</summary>
        protected bool _enabled;
        /// <summary>ショットカットキー登録リスト</summary>
        protected List<ShortCutKey> _commandKeyList;
        /// <summary>ショートカットキー登録リスト（形式変更済み）</summary>
        protected Dictionary<long, Dictionary<ShortCutCommand, ShortCutKey>> _shortCutKeyList;
        /// <summary>対象コマンド</summary>
        protected Dictionary<ShortCutCommand, ShortCutKey> _curCommandList;
        /// <summary>対象コントロールキー情報</summary>
        protected ControlKey _curControkKey;
        /// <summary>対象ショートカットキー情報</summary>
        protected Keys _curShortCutKey;


        #region プロパティ

        /// <summary>
        /// ショットカットキー有効フラグ
        /// </summary>
        [Description("ショートカットを有効にするかどうかを設定します。")]
        [Editor(typeof(ShortCutMngUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("ショートカット")]
        public virtual bool Enabled { 
            get { return _enabled; }
            set 
            { 
                // Disabling also clears the current press, so ContainsCurKey returns false until
                // keys are set again; while disabled, SetKey ignores input.
                _enabled = value;
                if (_enabled == false)
                {
                    ClearKey();
                }
            }
        }

        /// <summary>
        /// ショットカットコマンドキーリストを設定
        /// </summary>
        [Category("ショートカット")]
        [Description("ショートカットコマンドキーを設定します。")]
        [Editor(typeof(ShortCutMngUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual List<ShortCutKey> CommandKeyList { 
            // Returns the live list; adding to it directly does not update the lookup table, which
            // only AddCommandKey and RemoveCommnadKey maintain.
            get { return _commandKeyList; }
            set
            {
                // Setting replaces both collections and the current match, then re-adds a clone of
                // each entry so the manager holds no ShortCutKey objects from the caller's list.
                // Null leaves the manager with no keys.
                _commandKeyList = new List<ShortCutKey>();
                if (_shortCutKeyList != null)
                {
                    _shortCutKeyList.Clear();
                }
                _curCommandList = null;
                if (value != null)
                {
                    foreach (ShortCutKey cmd in value)
                    {
                        AddCommandKey(cmd.Clone() as ShortCutKey);
                    }
                }
            }
        }

        #endregion

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ShortCutManager()
        {
            // Starts enabled, with empty collections and no current press.
            _enabled = true;
            _commandKeyList = new List<ShortCutKey>();
            _shortCutKeyList = new Dictionary<long, Dictionary<ShortCutCommand, ShortCutKey>>();
            _curCommandList = null;
            _curControkKey = ControlKey.None;
            _curShortCutKey = Keys.None;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ShortCutManager()
        {
            // The finalizer path passes false, so the lookup table is only dropped.
            Dispose(false);
        }
        #endregion

        #region 公開メソッド


        /// <summary>
        /// 現コマンドリスト取得
        /// </summary>
        /// <returns>コマンドリスト</returns>
        public virtual Dictionary<ShortCutCommand, ShortCutKey> GetCurCommandList()
        {
            // Null until SetKey finds a match, and null again after ClearKey or after a press with
            // no registered combination.
            return _curCommandList;
        }

        /// <summary>
        /// 現ショートカットキー取得
        /// </summary>
        /// <returns>現コントロールキー</returns>
        public virtual ControlKey GetCurControkKey()
        {
            return _curControkKey;
        }

        /// <summary>
        /// 現ショートカットキー取得
        /// </summary>
        /// <returns>現ショートカットキー</returns>
        public virtual Keys GetCurShortCutKey()
        {
            return _curShortCutKey;
        }

        /// <summary>
        ///  コマンドキー追加
        /// </summary>
        /// <param name="value">追加コマンドキー</param>
        public virtual void AddCommandKey(ShortCutKey value)
        {
            // The entry always goes into the flat list. If the same combination already maps the
            // same command, the lookup keeps the earlier entry, so SetKey and ContainsCurKey never
            // consult the new one.
            long key = GetFindKey(value.ControlMode, value.ControlKey, value.Key);
            _commandKeyList.Add(value);
            if (_shortCutKeyList.ContainsKey(key))
            {
                Dictionary<ShortCutCommand, ShortCutKey> list = _shortCutKeyList[key];
                if (list.ContainsKey(value.ShortCutCommand) == false)
                {
                    _shortCutKeyList[key].Add(value.ShortCutCommand,value);
                }
            }
            else
            {
                Dictionary<ShortCutCommand, ShortCutKey> list = new Dictionary<ShortCutCommand, ShortCutKey>();
                list.Add(value.ShortCutCommand, value);
                _shortCutKeyList.Add(key, list);
            }
        }

        /// <summary>
        ///  コマンドキー削除
        /// </summary>
        /// <param name="value">削除コマンドキー</param>
        public virtual void RemoveCommnadKey(ShortCutKey value)
        {
            // The entry leaves the flat list first, then is removed from the lookup by its command
            // under the packed key.
            _commandKeyList.Remove(value);
            long key = GetFindKey(value.ControlMode, value.ControlKey, value.Key);
            if (_shortCutKeyList.ContainsKey(key))
            {
                Dictionary<ShortCutCommand, ShortCutKey> list = _shortCutKeyList[key];
                // With one or zero commands left under the combination, the whole entry is dropped
                // instead of removing by command.
                if (list.Count <= 1)
                {
                    _shortCutKeyList.Remove(key);
                    return;
                }
                // The key is removed from both the flat list and the lookup table.
                list.Remove(value.ShortCutCommand);
            }
        }

        /// <summary>
        /// キー情報登録
        /// </summary>
        /// <param name="e">イベント情報</param>
        public virtual void SetKey(ControlMode controlMode, KeyEventArgs e)
        {
            // While disabled, the current state is left as it is, which after disabling is the
            // cleared state.
            if (_enabled == false)
            {
                return ;
            }
            // The modifier flags fold into one ControlKey value, with Shift tested first.
            // Shift+Ctrl+Alt gives ShiftCtrlAlt, and Ctrl+Alt without Shift gives CtrlAlt.
            if (e.Shift)
            {
                if (e.Control)
                {
                    if (e.Alt)
                    {
                        _curControkKey = ControlKey.ShiftCtrlAlt;
                    }
                    else
                    {
                        _curControkKey = ControlKey.ShiftCtrl;
                    }
                }
                else if (e.Alt)
                {
                    _curControkKey = ControlKey.ShiftAlt;
                }
                else
                {
                    _curControkKey = ControlKey.Shift;
                }
            }
            else if (e.Control)
            {
                if (e.Alt)
                {
                    _curControkKey = ControlKey.CtrlAlt;
                }
                else
                {
                    _curControkKey = ControlKey.Control;
                }
            }
            else if (e.Alt)
            {
                _curControkKey = ControlKey.Alt;
            }
            else
            {
                _curControkKey = ControlKey.None;
            }

            // Return is stored as is, without masking.
            if (e.KeyCode == Keys.Return)
            {
                _curShortCutKey = e.KeyCode;
            }
            else
            {
                // KEY_MASK (0x7FFFFFF8) clears the low three bits, so key codes 16 to 23 fold onto
                // 16, which matches Keys.ShiftKey. Ctrl (17) or Alt (Menu, 18) pressed alone
                // therefore give Keys.None and a modifier-only combination. Other codes, such as A
                // (65, masked to 64), fall to the default, which stores the unmasked KeyCode.
                Keys key = e.KeyCode & (Keys)KEY_MASK;

                switch (key)
                {
                    case Keys.ShiftKey:
                    case Keys.ControlKey:
                    case Keys.Shift:
                    case Keys.Control:
                    case Keys.Alt:
                        _curShortCutKey = Keys.None;
                        break;
                    default:
                        _curShortCutKey = e.KeyCode;
                        break;
                }
            }
            // Looks up the combination within the given control mode; a miss clears the current
            // command dictionary.
            long find = GetFindKey(controlMode, _curControkKey, _curShortCutKey);

            if (_shortCutKeyList.ContainsKey(find))
            {
                _curCommandList = _shortCutKeyList[find];
            }
            else
            {
                _curCommandList = null;
            }
        }
        
        /// <summary>
        /// キー情報クリア
        /// </summary>
        public virtual void ClearKey()
        {
            // Also called when Enabled is set to false.
            _curCommandList = null;
            _curControkKey = ControlKey.None;
            _curShortCutKey = Keys.None;
        }

        #endregion

        #region 内部クラス定義

        /// <summary>
        /// 検索用KEY情報取得
        /// </summary>
        /// <param name="controlMode">コントロールモード</param>
        /// <param name="controlKey">コントロールキー情報</param>
        /// <param name="shortCutKey">ショートカットキー</param>
        /// <returns></returns>
        protected virtual long GetFindKey(ControlMode controlMode, ControlKey controlKey, Keys shortCutKey)
        {
            // Packs the key code into bits 16 and up, the control mode's low byte into bits 8 to
            // 15, and the modifier combination's low byte into bits 0 to 7. The long mask widens
            // the int first, so the shift does not overflow. Example: key 65 with mode value 1 and
            // modifier value 2 gives (65 << 16) + (1 << 8) + 2 = 4260098.
            long key = ((int)shortCutKey & 0xFFFFFFFFFFFF) << 16;
            key += ((int)controlMode & 0xFF) << 8;
            key += (int)controlKey & 0xFF;
            return key;
        }

        /// <summary>
        /// ショートカットキー判定
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <returns>ショートカットの場合はtrue</returns>
        public virtual bool ContainsCurKey(ShortCutCommand command)
        {
            bool ret = false;
            // Needs a prior SetKey. A command bound to the press returns its own Enabled flag, so
            // a registered but disabled key gives false.
            if ((_curCommandList != null) && (_curCommandList.ContainsKey(command)))
            {
                ret = _curCommandList[command].Enabled;
            }
            return ret;
        }

        #endregion

        #region ICloneable メンバ

        /// <summary>
        /// インスタンスのクローン生成
        /// </summary>
        /// <returns>インスタンス</returns>
        public virtual object Clone()
        {
            // Only Enabled and cloned entries are copied; the clone starts with no current press.
            ShortCutManager clone = new ShortCutManager();
            clone.Enabled = _enabled;
            foreach (ShortCutKey key in _commandKeyList)
            {
                clone.AddCommandKey(key.Clone() as ShortCutKey);
            }
            return clone;
        }

        #endregion

        #region IDisposable メンバ

        /// <summary>終了したかどうか保持するフィールド</summary>
        protected bool disposed = false;

        /// <summary>
        /// 後始末を行うメソッド
        /// </summary>
        /// <remarks>Disposeメソッドが呼び出されないと、ファイルやリソースなどが解放されず、メモリリークの危険性があります</remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose処理の実処理部
        /// </summary>
        /// <param name="disposing">Disposeメソッド呼び出し時はtrue,デストラクタからの呼び出し時はfalse</param>
        /// <remarks>disposingがfalseの時は、内部フィールドのDisposeを呼び出さない。<br/>
        /// これは、ファイナライザからの呼び出しの際にフィールドのオブジェクトが解放されている可能性があるため。</remarks>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                if (disposing == true)
                {
                    // Only the lookup table is cleared and released; the flat list and current
                    // state are left as they are.
                    if (_shortCutKeyList != null)
                    {
                        _shortCutKeyList.Clear();
                    }
                }
                _shortCutKeyList = null;
            }
            disposed = true;
        }

        #endregion

    }
}
