/*
 * Loads each cursor type once from an embedded resource and caches it in a static dictionary for
 * reuse.
 */
using System.Collections.Generic;

namespace JsDrawControl.Util
{
  /// <summary>
  /// カーソルユーティリティー
  /// </summary>
  public static class CursorUtil
  {
    /// <summary>
    /// カーソル
    /// </summary>
    private static Dictionary<CursorType, System.Windows.Forms.Cursor> _cursors = new Dictionary<CursorType, System.Windows.Forms.Cursor>();

    /// <summary>
    /// カーソルタイプに従ってカーソルを取得
    /// </summary>
    /// <param name="cursor"></param>
    /// <returns></returns>
    public static System.Windows.Forms.Cursor GetCursor(JsDrawControl.CursorType cursor)
    {
      // On the first request for a type, its cursor is loaded and cached; later calls return the
      // same Cursor object.
      if (!_cursors.ContainsKey(cursor))
      {
        // カーソルファイルはリソースから取得する
        System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
        // The resource name is built from the enum name; for example, CursorType.ItemEllipseDn
        // becomes JsDrawControl.Cursor.ItemEllipseDn.cur.
        string resId = string.Format("JsDrawControl.Cursor.{0}.cur", cursor.ToString());
        // GetManifestResourceStream returns null when no resource has that exact name.
        System.IO.Stream srm = asm.GetManifestResourceStream(resId);

        _cursors.Add(cursor, new System.Windows.Forms.Cursor(srm));
      }
      return _cursors[cursor];
    }
  }
}
