/*
 * Event data for drawing a placement frame. It carries the screen Graphics, the coordinate
 * converter, the frame's draw settings, the placement DataBox and the item's logical draw bounds
 * to the handler that draws the frame. The constructor sets all five values in parameter order,
 * and every property stays publicly settable, so a handler can read or replace any of them;
 * nothing here draws anything.
 */
using System;

using JsDrawControl.DataSet;
using JsDrawControl.IO;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテム配置枠描画イベント情報を保持します。
    /// </summary>
    public class ItemPaintPlaceFrameEventArgs : EventArgs
    {
        /// <summary>
        /// 描画先情報を保持します。
        /// </summary>
        public System.Drawing.Graphics ScreenGraphics
        {
            get;
            set;
        }

        /// <summary>
        /// 座標変換を保持します。
        /// </summary>
        public JsDrawControl.Util.CoordConverter CoordConv
        {
            get;
            set;
        }

        /// <summary>
        /// 枠の描画設定を保持します。
        /// </summary>
        public JsDrawControl.DataSet.DrawDataSet FrameDrawDataSet
        {
            get;
            set;
        }

        /// <summary>
        /// 配置データを保持します。
        /// </summary>
        public JsDrawControl.IO.DataBox PlaceData
        {
            get;
            set;
        }

        /// <summary>
        /// 対象アイテムの論理描画領域を保持します。
        /// </summary>
        public System.Drawing.RectangleF ScaleDrawBounds
        {
            get;
            set;
        }

        /// <summary>
        /// フレームイベント情報をコンストラクトします。
        /// </summary>
        /// <param name="screenGraphics">描画先情報</param>
        /// <param name="coordConv">座標変換</param>
        /// <param name="frameDrawDataSet">枠の描画設定</param>
        /// <param name="placeData">配置データ</param>
        /// <param name="scaleDrawBounds">対象アイテムの論理描画領域</param>
        public ItemPaintPlaceFrameEventArgs(System.Drawing.Graphics screenGraphics, CoordConverter coordConv, DrawDataSet frameDrawDataSet, DataBox placeData, System.Drawing.RectangleF scaleDrawBounds)
        {
            // No argument is checked: null values are stored as given, and the bounds rectangle,
            // being a struct, is copied into the property.
            ScreenGraphics = screenGraphics;
            CoordConv = coordConv;
            FrameDrawDataSet = frameDrawDataSet;
            PlaceData = placeData;
            ScaleDrawBounds = scaleDrawBounds;
        }
    }
}
