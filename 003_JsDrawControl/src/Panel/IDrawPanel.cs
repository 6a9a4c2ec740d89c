using System;
using System.Drawing;
using System.ComponentModel;

namespace JsDrawControl.Panel
{
    /// <summary>
    /// ExpandableObjectConverter lets the panel be expanded in a property grid.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IDrawPanel:IDisposable,ICloneable
    {
        #region イベント定義
        /// <summary>
        /// リサイズイベント
        /// </summary>
        event PanelResize_EventHandler Resize;

        /// <summary>
        /// 再描画イベント
        /// </summary>
        event PanelReflesh_EventHandler Reflesh;
        
        /// <summary>
        /// プロパティー変更イベント
        /// </summary>
        event PanelPropertyChanged_EventHandler PropertyChanged;

        /// <summary>
        /// 描画要求イベント
        /// </summary>
        event PanelPaint_EventHandler Paint;

        /// <summary>
        /// グリッド描画要求イベント
        /// </summary>
        event PanelGridPaint_EventHandler GridPaint;
        #endregion

        #region プロパティ定義
        /// <summary>
        /// キャンパスのサイズを取得又は設定します。
        /// </summary>
        SizeF PanelSize { get; set; }

        #endregion

        #region メソッド定義
        /// <summary>
        /// キャンパス全体の描画領域を取得します。
        /// </summary>
        /// <returns></returns>
        RectangleF GetDrawBounds();

        /// <summary>
        /// キャンパスの内部領域を取得します。
        /// </summary>
        /// <returns></returns>
        RectangleF GetInnerBounds();

        /// <summary>
        /// 対象座標が移動制限座標範囲内に収まるように強制移動してその座標を返します。
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        PointF GetForcedPoint(PointF pt);

        /// <summary>
        /// 対象領域が移動制限領域範囲内に収まるように強制移動してその領域を返します。
        /// </summary>
        /// <param name="absoluteRect"></param>
        /// <returns></returns>
        RectangleF GetForcedRect(RectangleF absoluteRect);

        #endregion
    }
}
