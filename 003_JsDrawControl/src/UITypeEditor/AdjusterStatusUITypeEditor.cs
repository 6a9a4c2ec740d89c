/*
 * Property-grid drop-down editor for an AdjusterStatus. It fills a reused check-list control with
 * each adjuster's name and Enabled flag and shows it under the property. When the drop-down
 * closes, it writes each row's check state back onto the adjuster at the same index. It returns
 * the same status object it was given.
 */
using System;
using JsDrawControl.Item;
using JsDrawControl.Item.Adjuster;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// AdjusterStatusの設定用エディタUI
    /// </summary>
    public class AdjusterStatusUITypeEditor : System.Drawing.Design.UITypeEditor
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
            // DropDown makes the grid show an arrow button and call EditValue, which opens the
            // control in place under the property.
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
            if (value == null)
            {
                return null;
            }
            IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // The control is created on first use and kept for later edits by this editor
            // instance; ListClear is called before every refill.
            if (_editorUi == null)
            {
                _editorUi = new StatusUITypeEditorControl();
            }
            _editorUi.ListClear();
            AdjusterStatus status = value as AdjusterStatus;
            foreach (IAdjuster adjuster in status.AdjusterList)
            {
                _editorUi.AddList(adjuster.Enabled, adjuster.Name);
            }
            // ドロップダウンが閉じた後、チェック状態を表示した順にアジャスタへ戻す
            wfes.DropDownControl(_editorUi);
            // Row i maps to AdjusterList[i] because the rows were added in list order by the loop
            // above.
            for (int i = 0; i < status.AdjusterList.Count; i++)
            {
                status.AdjusterList[i].Enabled = _editorUi.GetListCheckd(i);
            }
            return status;
        }
    }
}
