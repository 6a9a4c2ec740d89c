using System;
using System.Drawing;
using JsDrawControl.IO;
using JsDrawControl.Util;
using JsDrawControl.ShortCut;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item
{
    /// <summary>
    /// グループアイテム用インターフェース定義
    /// </summary>
    public interface IGroupItem:IDrawItem, ICloneable, IDisposable
    {
        #region イベント定義
        /// <summary>
        /// 挿入イベント
        /// </summary>
        event GroupItemInsert_EventHandler GroupItemInsert;

        /// <summary>
        /// 削除イベント
        /// </summary>
        event GroupItemRemove_EventHandler GroupItemRemove;

        /// <summary>
        /// 順序整列イベント
        /// </summary>
        event GroupItemOrderChanged_EventHandler GroupItemOrderChanged;

        /// <summary>
        /// クリアイベント
        /// </summary>
        event GroupItemClear_EventHandler GroupItemClear;

        #endregion

        #region プロパティ定義
        /// <summary>
        /// アイテムリストを取得又は設定します。
        /// <para key="showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        DrawItemCollection Items { get; set; }

        /// <summary>
        /// グループアイテムの描画レイアウトを取得又は設定します。
        /// <para key="showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        ItemDrawStyle GroupItemDrawStyle { get; set; }

        /// <summary>
        /// グループアイテムの配置レイアウトを取得又は設定します。
        /// <para key="showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        ItemLayout GroupItemLayout { get; set; }

        /// <summary>
        /// グループアイテムのマージン領域を取得又は設定します。
        /// <para key="showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        MarginsF GroupItemMargin { get; set; }

        /// <summary>
        /// ドラッグアンドドロップ操作での移動可能かをを設定します。
        /// <para key="showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        bool DragAndDrop { get; set; }

        #endregion

        #region　メソッド定義
        /// <summary>
        /// 指定された領域がアイテム移動可能範囲に納まるように領域を調整し、その領域を返します。
        /// </summary>
        /// <param name="absoluteRect"></param>
        /// <returns></returns>
        RectangleF GetForcedRect(RectangleF absoluteRect);

        /// <summary>
        /// 指定のアイテムを、このグループアイテムの移動可能範囲に合わせて配置します。
        /// </summary>
        void FitGroupItem(IDrawItem item);

        #endregion
    }
}
