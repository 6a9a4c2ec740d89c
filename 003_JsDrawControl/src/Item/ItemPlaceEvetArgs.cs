/*
 * Event data for placing an item: the data to place, the coordinate converter in use, and a Cancel
 * flag. Cancel starts at the value given to the constructor and is settable, so a handler can
 * change it.
 */
using System;
using JsDrawControl.IO;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテム配置イベント引数情報
    /// </summary>
    public class ItemPlaceEvetArgs : System.EventArgs
    {
        /// <summary>
        /// 配置対象DATA
        /// </summary>
        public IO.DataBox PlaceData { get; set; }

        /// <summary>
        /// 座標変換クラス
        /// </summary>
        public Util.CoordConverter CoordConv { get; set; }

        /// <summary>
        /// 配置中止
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemPlaceEvetArgs(DataBox placeData, CoordConverter coordConv, bool cancel)
        {
            this.PlaceData = placeData;
            this.CoordConv = coordConv;
            this.Cancel = cancel;
        }
    }
}
