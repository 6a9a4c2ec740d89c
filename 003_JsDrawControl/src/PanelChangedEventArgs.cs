using JsDrawControl.Panel;
using System;

namespace JsDrawControl
{
  /// <summary>
  /// IDrawPanelのパネル選択の変更の状態イベント引数クラス
  /// </summary>
  public class PanelChangedEventArgs : EventArgs
  {
    /// <summary>パネル</summary>
    public IDrawPanel Panel { get; set; }
    /// <summary>アクション(選択状態)</summary>
    public DrawItemAction Action { get; set; }

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="action"></param>
    public PanelChangedEventArgs(IDrawPanel panel, DrawItemAction action)
    {
      // Both values are settable afterwards, so handlers may change them.
      Panel = panel;
      Action = action;
    }
    #endregion
  }
}
