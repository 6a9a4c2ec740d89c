using System;
using System.Drawing;
using JsDrawControl.Util;

namespace JsDrawControl.Item.Adjuster
{
    /// <summary>
    /// 調整ハンドルのインターフェース定義
    /// </summary>
    public interface IAdjuster:ICloneable
    {
        #region イベント定義

        /// <summary>
        /// ハンドル描画要求イベント
        /// </summary>
        event AdjusterPaint_EventHandler Paint;

        /// <summary>
        /// ハンドルの描画枠要求イベント
        /// </summary>
        event AdjusterPaintFrame_EventHandler PaintFrame;

        /// <summary>
        /// ハンドル移動要求イベント
        /// </summary>
        event MoveAdjuster_EventHander MoveAdjuster;
        
        #endregion

        #region プロパティ定義

        /// <summary>
        /// ハンドルの名前を取得又は設定します。
        /// <para key = "showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        string Name { get; set; }
        
        /// <summary>
        /// 親アイテムを取得又は設定します。
        /// </summary>
        IDrawItem Parent { get; set; }

        /// <summary>
        /// 任意データを取得又は設定します。
        /// </summary>
        Object Tag { get; set; }

        /// <summary>
        /// ハンドルの使用可否を取得又は設定します。
        /// <para key = "showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// 論理座標系（相対座標）のハンドル位置を取得又は設定します。
        /// </summary>
        PointF AdjusterPoint { get; set; }

        /// <summary>
        /// ハンドルの移動領域を取得又は設定します。
        /// <para key = "showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        RectangleF MoveBounds { get; set; }

        /// <summary>
        /// ハンドルの移動タイプを取得又は設定します。
        /// <para key = "showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        AdjusterType AdjusterType { get; set; }

        /// <summary>
        /// 図形移動の強制移動の有無を取得又は設定します。
        /// <para key = "showInPropertyGrid">ShowInPropertyGrid</para>
        /// </summary>
        bool IsForcedPanelPoint { get; set; }

        /// <summary>
        /// ハンドル移動量を取得又は設定します。
        /// </summary>
        SizeF MoveLength { get; set; }

        /// <summary>
        /// ハンドルが移動させるアイテムの座標番号を取得又は設定します。
        /// </summary>
        int PointIndex { get; set; }

        #endregion

        #region メソッド定義
        /// <summary>
        /// 指定された座標がハンドル位置に含まれるかどうかを判定します。
        /// </summary>
        /// <param name="coordConv"></param>
        /// <param name="scalePoint"></param>
        /// <returns></returns>
        bool Contains(CoordConverter coordConv, PointF scalePoint);

        /// <summary>
        /// 指定された座標に対するハンドル移動座標を返します。
        /// </summary>
        /// <param name="coordConv"></param>
        /// <param name="scalePoint"></param>
        /// <returns></returns>
        PointF GetMovePoint(CoordConverter coordConv, PointF scalePoint);

        /// <summary>
        /// 指定されたスケール変換オブジェクトで変換された描画領域を返します。
        /// </summary>
        /// <param name="coordConv"></param>
        /// <returns></returns>
        RectangleF GetDrawBounds(CoordConverter coordConv);

        /// <summary>
        /// 描画用カーソルを取得します。
        /// </summary>
        /// <param name="mouseDown">現在のマウスボタン状態</param>
        /// <returns></returns>
        System.Windows.Forms.Cursor GetCursor(bool mouseDown);

        #endregion
    }
}
