/*
 * Opens a modal dialog from the property grid to edit a list of ShortCutKey entries, and returns
 * the form's list as the new value.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

using JsDrawControl.ShortCut;

namespace JsDrawControl.UITypeEditor
{
  public class ShortCutMngUITypeEditor : System.Drawing.Design.UITypeEditor
  {
    /// <summary>
    /// The form is created on the first edit and reused by later edits through this editor
    /// instance.
    /// </summary>
    private ShortCutMngUITypeEditorForm _editorUi = null;

    /// <summary>
    /// 編集時スタイルを返す
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return System.Drawing.Design.UITypeEditorEditStyle.Modal;
    }


    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      // A null value returns null without opening the dialog.
      if (value == null)
        return null;

      IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)
          provider.GetService(typeof(IWindowsFormsEditorService));

      //画面オブジェクトがNULLの場合生成する。
      if (_editorUi == null)
        _editorUi = new ShortCutMngUITypeEditorForm();

      // A value that is not a List<ShortCutKey> reaches the form as null.
      _editorUi.CommandList = value as List<ShortCutKey>;
      edSvc.ShowDialog(_editorUi);

      // The form's list is returned whatever way the dialog was closed.
      return _editorUi.CommandList;
    }
  }
}
