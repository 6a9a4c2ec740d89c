using System;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテム編集終了イベント情報を保持します。
    /// </summary>
    public class ItemEditEndEventArgs : EventArgs
    {
        /// <summary>
        /// 座標変換を保持します。
        /// </summary>
        public CoordConverter CoordConv;

        /// <summary>
        /// コンストラクタ処理。
        /// </summary>
        /// <param name="coordConv">座標変換クラス</param>
        public ItemEditEndEventArgs(CoordConverter coordConv)
        {
            // Handlers read the converter from this public field, not a property. It is stored as
            // passed, with no null check.
            CoordConv = coordConv;
        }
    }
}
