using System;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテム編集開始イベント引数クラス
    /// </summary>
    public class ItemEditStartEventArgs : EventArgs
    {
        /// <summary>
        /// 座標変換オブジェクト
        /// </summary>
        public Util.CoordConverter CoordConv { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="coordConv">座標変換オブジェクト</param>
        public ItemEditStartEventArgs(Util.CoordConverter coordConv)
        {
            this.CoordConv = coordConv;
        }
    }
}
