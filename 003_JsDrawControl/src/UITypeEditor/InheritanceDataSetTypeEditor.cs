/*
 * Property-grid dropdown editor for InheritanceDataSet values. EditValue loads the value into one
 * InheritanceDataSetTypeEditorControl kept per editor instance, shows it through the Windows Forms
 * editor service, and returns what the control holds once the dropdown closes.
 */
using JsDrawControl.Item;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using JsDrawControl.DataSet;
using System.Drawing.Drawing2D;

namespace JsDrawControl.UITypeEditor
{
  /// <summary>
  /// DrawItemBaseから派生したクラスのBackGround用UITypeEditorクラス
  /// </summary>
  public class InheritanceDataSetTypeEditor : System.Drawing.Design.UITypeEditor
  {
    /// <summary>スタイルを変更するコントロール</summary>
    private InheritanceDataSetTypeEditorControl _editorUi = null;

    /// <summary>
    /// 編集スタイルを返す
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      // ドロップダウンスタイルを使用。
      return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
    }

    /// <summary>
    /// 値の設定を行う
    /// </summary>
    /// <param name="context"></param>
    /// <param name="provider"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
      // A null value is returned unchanged without opening the dropdown.
      if (value == null)
      {
        return null;
      }
      // 編集サービスを取得する
      IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

      // The control is created on first use and reused on later edits, so SetValue must reload it
      // each time. A value that is not an InheritanceDataSet is passed in as null.
      if (_editorUi == null)
      {
        // UI作成
        _editorUi = new InheritanceDataSetTypeEditorControl();
      }

      // 初期値設定
      _editorUi.SetValue(value as InheritanceDataSet);

      // コントロールをドロップダウンで表示
      edSvc.DropDownControl(_editorUi);

      // 結果を返す
      return _editorUi.GetValue();
    }
  }
}
