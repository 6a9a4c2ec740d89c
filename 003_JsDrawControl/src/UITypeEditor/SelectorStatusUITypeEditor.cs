/*
 * Edits a SelectorStatus in the property grid through a drop-down checklist. Each selector appears
 * as an entry with its name and enabled state, and after the drop-down closes the checked states
 * are written back to the selectors' Enabled flags.
 */
using System;
using JsDrawControl.Item;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// SelectorStatusの設定用エディタUI
    /// </summary>
    public class SelectorStatusUITypeEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>editor UI</summary>
        private StatusUITypeEditorControl _editorUi;

        /// <summary>
        /// エディタスタイル取得メソッド
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <returns>エディタスタイル情報</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// 編集値処理メソッド
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <param name="provider">属性の取得などを行うためのサービス</param>
        /// <param name="value">編集する際、編集対象のオブジェクト</param>
        /// <returns>編集後の値を返す</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null value has nothing to edit and stays null.
            if (value == null)
            {
                return null;
            }
            // The editor service comes from the property grid's provider. A value that is not a
            // SelectorStatus makes status null, and the loop below then throws.
            IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // The drop-down control is created once per editor instance and reused; it is cleared
            // before each edit so entries from an earlier value do not remain.
            if (_editorUi == null)
            {
                _editorUi = new StatusUITypeEditorControl();
            }
            _editorUi.ListClear();
            SelectorStatus status = value as SelectorStatus;
            foreach (Selector sel in status.SelectorList)
            {
                _editorUi.AddList(sel.Enabled, sel.Name);
            }
            // Returns only after the drop-down has closed.
            wfes.DropDownControl(_editorUi);
            // States are read back by position, relying on the list having been filled in
            // SelectorList order. The same status object is changed in place and returned.
            for (int i = 0; i < status.SelectorList.Count; i++)
            {
                status.SelectorList[i].Enabled = _editorUi.GetListCheckd(i);
            }
            return status;
        }
    }
}
