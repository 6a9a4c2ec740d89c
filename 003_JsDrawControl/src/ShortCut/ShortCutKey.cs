/*
 * Describes one shortcut binding: a command, the control mode it applies to, a modifier
 * combination, a key and an enabled flag. An empty instance can be created for deserialization.
 * GetShortCutKeys merges the modifier and the key into one Keys value for menus, and Clone copies
 * every property.
 */
using System;
using System.Windows.Forms;

namespace JsDrawControl.ShortCut
{
    /// <summary>
    /// ショートカットキー情報クラス（コマンドとモード・コントロールキー・キーの組合せ）
    /// </summary>
    [Serializable()]
    public class ShortCutKey : ICloneable
    {
        #region プロパティ

        /// <summary>
        /// 実行するコマンド
        /// </summary>
        public ShortCutCommand ShortCutCommand { get; set; }

        /// <summary>
        /// コマンドが有効になるコントロールモード
        /// </summary>
        public ControlMode ControlMode { get; set; }

        /// <summary>
        /// 同時に押すコントロールキー（Shift・Ctrl・Alt の組合せ）
        /// </summary>
        public ControlKey ControlKey { get; set; }

        /// <summary>
        /// キー
        /// </summary>
        public Keys Key { get; set; }

        /// <summary>
        /// 有効フラグ
        /// </summary>
        public bool Enabled { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ（XmlSerializer での復元用）
        /// </summary>
        public ShortCutKey()
            : this(ShortCutCommand.None, ControlMode.Default, ControlKey.None, Keys.None)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <param name="controlMode">コントロールモード</param>
        /// <param name="controlKey">コントロールキー</param>
        /// <param name="key">キー</param>
        public ShortCutKey(ShortCutCommand command, ControlMode controlMode, ControlKey controlKey, Keys key)
        {
            // The values are stored as given, with no check for None; the parameterless
            // constructor relies on this to build an empty binding.
            this.ShortCutCommand = command;
            this.ControlMode = controlMode;
            this.ControlKey = controlKey;
            this.Key = key;
            // 登録したキーは有効で始まる
            this.Enabled = true;
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 修飾キーを含めたキー値を取得（メニューの ShortcutKeys 用）
        /// </summary>
        /// <returns>キーと修飾キーの組合せ</returns>
        public virtual Keys GetShortCutKeys()
        {
            // Starting from None means ControlKey.None, or any value not listed below, adds no
            // modifier and returns the bare key.
            Keys modifiers = Keys.None;
            // Each combination maps to its Keys modifier flags; for example, ShiftCtrl with Keys.S
            // gives Keys.S | Keys.Shift | Keys.Control.
            switch (this.ControlKey)
            {
                case ControlKey.Shift:
                    modifiers = Keys.Shift;
                    break;
                case ControlKey.Control:
                    modifiers = Keys.Control;
                    break;
                case ControlKey.Alt:
                    modifiers = Keys.Alt;
                    break;
                case ControlKey.ShiftCtrl:
                    modifiers = Keys.Shift | Keys.Control;
                    break;
                case ControlKey.ShiftAlt:
                    modifiers = Keys.Shift | Keys.Alt;
                    break;
                case ControlKey.CtrlAlt:
                    modifiers = Keys.Control | Keys.Alt;
                    break;
                case ControlKey.ShiftCtrlAlt:
                    modifiers = Keys.Shift | Keys.Control | Keys.Alt;
                    break;
            }
            // Keys holds the modifiers in bits separate from the key code, so OR-ing them gives
            // the combined value that menu items accept.
            return this.Key | modifiers;
        }

        #endregion

        #region ICloneable メンバ

        /// <summary>
        /// インスタンスのクローン生成
        /// </summary>
        /// <returns>インスタンス</returns>
        public virtual object Clone()
        {
            ShortCutKey clone = new ShortCutKey(this.ShortCutCommand, this.ControlMode, this.ControlKey, this.Key);
            // Enabled is copied separately because the constructor always sets it to true;
            // otherwise a disabled key would clone as enabled.
            clone.Enabled = this.Enabled;
            return clone;
        }

        #endregion
    }
}
