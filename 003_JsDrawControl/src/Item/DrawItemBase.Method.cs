/*
 * Declares the delegate shape for adjuster move routines and the enum telling GetAdjusterItemSize
 * which side drives a fixed-ratio resize.
 */
using System.Drawing;

namespace JsDrawControl.Item
{
    public abstract partial class DrawItemBase 
    {
        #region 継承先向け内部処理メソッド
        #region アジャスター処理
        #region 統合的メソッドフィールド

        /// <summary>
        /// アジャスター移動に使用する移動方法のデリゲートです。
        /// </summary>
        protected delegate void MoveAdjuster_Delegater(RectangleF itemRect, float itemAngle, PointF moveStartPoint, PointF moveEndPoint, SizeF moveSize);

        /// <summary>
        /// 固定リサイズ時に基準とする辺
        /// </summary>
        public enum MoveItemSizeBase
        {
            /// <summary>
            /// narrow keeps the saved aspect ratio, letting the relatively longer side win; width
            /// and height derive the other side from the named one.
            /// </summary>
            narrow = 0,//!<縦横比を保って合わせる
            width = 1,//!<幅優先
            height = 2//!<高さ優先
        }
        #endregion 統合的メソッドフィールド
        #endregion アジャスター処理
        #endregion 継承先向け内部処理メソッド
    }
}
