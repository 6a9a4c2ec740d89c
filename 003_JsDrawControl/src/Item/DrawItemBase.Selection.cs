/*
 * Requests repaints from whoever handles RefleshRequest and computes how far a rectangle's own
 * spin point moves when turned around another point by this item's angle.
 */
using System.Drawing;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
    public abstract partial class DrawItemBase
    {
        #region メソッド内通知制御メソッド(private)
        #region 画面制御
        /// <summary>
        /// 指定範囲を更新します。
        /// </summary>
        public virtual void Reflesh() {this.OnRefleshRequest(new ItemRefleshEventRequestArgs(this, this.GetRefleshBounds()));}

        /// <summary>
        /// 指定範囲を更新します。
        /// </summary>
        public virtual void Reflesh(RectangleF refleshBounds) { this.OnRefleshRequest(new ItemRefleshEventRequestArgs(this, refleshBounds)); }

        #endregion 画面制御
        #endregion メソッド内通知制御メソッド(private)

        #region 基本処理メソッド(public)

        #region 座標処理メソッド(SizeF)
        /// <summary>
        /// 回転処理の追加分を補佐する人為的な大きさを取得します。
        /// </summary>
        /// <param name="spinPoint">回転軸となる座標</param>
        /// <param name="rect">回転処理を行うグラフィック情報を作る為に必要な情報を含んだ矩形情報</param>
        /// <returns>回転による位置のずれ</returns>
        public virtual SizeF GetSpinAdjustmentItemSize(PointF spinPoint, RectangleF rect)
        {
            // An unrotated item needs no correction, so the shift stays (0,0).
            SizeF margin = new SizeF(0f, 0f);

            if (_angle != 0f)
            {
                PointF originalSpin = this.GetSpinPoint(rect);
                // The rectangle's own spin point, its centre unless GetSpinPoint is overridden, is
                // turned by _angle around spinPoint. For example centre (10,0), spinPoint (0,0)
                // and 180 degrees gives (-10,0), a margin of (-20,0).
                PointF newSpin = CoordUtil.SpinPoint(spinPoint, originalSpin, _angle);
                margin = new SizeF(newSpin.X - originalSpin.X, newSpin.Y - originalSpin.Y);
            }

            return margin;
        }

        #endregion 座標処理メソッド(SizeF)

        #endregion 基本処理メソッド(public)
    }
}
