/*
 * Converts positions and sizes between scale coordinates, screen pixels and item-image pixels
 * using one shared state: page origin, scroll position, item-image offset, unit, zoom and DPI.
 * Each scaled conversion gets a rate from unit, DPI and zoom in GetRate, multiplies or divides by
 * it, then adds or subtracts offsets; sizes use the rate alone. Screen and item pixels differ only
 * in which offset is subtracted, so ConvScreenToItemPoint is a plain shift. Callers set the
 * properties before converting. Clone takes a snapshot of every field, and Equals and GetHashCode
 * compare them.
 */
using System;
using System.Drawing;

namespace JsDrawControl.Util
{
    /// <summary>
    /// 座標変換クラス
    /// </summary>
    /// <remarks>
    /// スケール座標(Unit 単位のページ座標)、スクリーン座標(コントロールのピクセル)、
    /// アイテム座標(アイテムイメージのピクセル)の間で座標を変換します。
    /// 仮想キャンバス上のピクセル位置を c とすると、
    /// c = スケール × 倍率 + DrawOffset、スクリーン = c - ScrollPos、アイテム = c - ItemOffset です。
    /// </remarks>
    public class CoordConverter : ICloneable
    {
        #region フィールド

        /// <summary>描画オフセット(キャンバス上のページ原点)</summary>
        private Point _drawOffset;
        /// <summary>スクロール位置</summary>
        private Point _scrollPos;
        /// <summary>アイテムイメージのオフセット</summary>
        private Point _itemOffset;
        /// <summary>単位</summary>
        private UnitType _unit;
        /// <summary>ズーム倍率</summary>
        private float _zoom;
        /// <summary>DPI</summary>
        private int _dpi;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ(ピクセル単位、倍率 1、96 DPI)
        /// </summary>
        public CoordConverter()
            : this(Point.Empty, Point.Empty, Point.Empty, UnitType.Pixel, 1f, 96)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="drawOffset">描画オフセット</param>
        /// <param name="scrollPos">スクロール位置</param>
        /// <param name="itemOffset">アイテムイメージのオフセット</param>
        /// <param name="unit">単位</param>
        /// <param name="zoom">ズーム倍率</param>
        /// <param name="dpi">DPI</param>
        public CoordConverter(Point drawOffset, Point scrollPos, Point itemOffset, UnitType unit, float zoom, int dpi)
        {
            // Values are stored as given, with no range check.
            _drawOffset = drawOffset;
            _scrollPos = scrollPos;
            _itemOffset = itemOffset;
            _unit = unit;
            _zoom = zoom;
            _dpi = dpi;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 描画オフセット
        /// </summary>
        public Point DrawOffset
        {
            get { return _drawOffset; }
            set { _drawOffset = value; }
        }

        /// <summary>
        /// スクロール位置
        /// </summary>
        public Point ScrollPos
        {
            get { return _scrollPos; }
            set { _scrollPos = value; }
        }

        /// <summary>
        /// アイテムイメージのオフセット
        /// </summary>
        public Point ItemOffset
        {
            get { return _itemOffset; }
            set { _itemOffset = value; }
        }

        /// <summary>
        /// 単位
        /// </summary>
        public UnitType Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// ズーム倍率
        /// </summary>
        public float Zoom
        {
            get { return _zoom; }
            set { _zoom = value; }
        }

        /// <summary>
        /// DPI
        /// </summary>
        public int Dpi
        {
            get { return _dpi; }
            set { _dpi = value; }
        }

        #endregion

        #region 倍率

        /// <summary>
        /// スケール 1 単位あたりのピクセル数(ズーム込み)
        /// </summary>
        private float GetRate()
        {
            float pixelPerUnit;
            // Example: Millimeter at 96 DPI and zoom 2 gives 96 / 25.4 ≈ 3.78 pixels per mm, times
            // 2 ≈ 7.56. Inch at 96 DPI and zoom 1 gives 96.
            switch (_unit)
            {
                case UnitType.Inch:
                    pixelPerUnit = _dpi;
                    break;
                case UnitType.Millimeter:
                    pixelPerUnit = _dpi / 25.4f;
                    break;
                // Every unit other than Inch and Millimeter lands here. At 96 DPI and zoom 1 the
                // rate is 1, so scale equals pixels.
                default:
                    // ピクセルは 96 DPI の画面で 1 ピクセル
                    pixelPerUnit = _dpi / 96f;
                    break;
            }
            // With zoom or DPI 0 the rate is 0, and the methods that divide by it return infinity
            // or NaN.
            return pixelPerUnit * _zoom;
        }

        #endregion

        #region スケール → スクリーン

        /// <summary>
        /// スケールサイズからスクリーンサイズに変換
        /// </summary>
        public float ConvScaleToScreenSize(float scaleSize)
        {
            return scaleSize * GetRate();
        }

        /// <summary>
        /// スケール座標からスクリーン座標に変換
        /// </summary>
        public PointF ConvScaleToScreenPoint(PointF scalePoint)
        {
            float rate = GetRate();
            // Example: rate 2, point (10, 5), DrawOffset (20, 20) and ScrollPos (0, 30) give
            // (10*2+20-0, 5*2+20-30) = (40, 0).
            return new PointF(scalePoint.X * rate + _drawOffset.X - _scrollPos.X,
                              scalePoint.Y * rate + _drawOffset.Y - _scrollPos.Y);
        }

        /// <summary>
        /// スケール座標配列からスクリーン座標配列に変換
        /// </summary>
        public PointF[] ConvScaleToScreenPoints(PointF[] scalePoints)
        {
            // Array.ConvertAll builds a new array and leaves the input unchanged; a null array
            // throws ArgumentNullException.
            return Array.ConvertAll(scalePoints, ConvScaleToScreenPoint);
        }

        /// <summary>
        /// スケール矩形からスクリーン矩形に変換
        /// </summary>
        public RectangleF ConvScaleToScreenRect(RectangleF scaleRect)
        {
            // The location goes through the point conversion with its offsets, while width and
            // height use only the rate because offsets do not change a length.
            return new RectangleF(ConvScaleToScreenPoint(scaleRect.Location),
                new SizeF(ConvScaleToScreenSize(scaleRect.Width), ConvScaleToScreenSize(scaleRect.Height)));
        }

        #endregion

        #region スクリーン → スケール

        /// <summary>
        /// スクリーンサイズからスケールサイズに変換
        /// </summary>
        public float ConvScreenToScaleSize(float screenSize)
        {
            // The exact inverse of ConvScaleToScreenSize.
            return screenSize / GetRate();
        }

        /// <summary>
        /// スクリーン座標からスケール座標に変換
        /// </summary>
        public PointF ConvScreenToScalePoint(PointF screenPoint)
        {
            float rate = GetRate();
            // The exact inverse of ConvScaleToScreenPoint: it undoes the scroll and page offsets,
            // then divides by the rate. With the values above, (40, 0) returns (10, 5).
            return new PointF((screenPoint.X + _scrollPos.X - _drawOffset.X) / rate,
                              (screenPoint.Y + _scrollPos.Y - _drawOffset.Y) / rate);
        }

        /// <summary>
        /// スクリーン座標配列からスケール座標配列に変換
        /// </summary>
        public PointF[] ConvScreenToScalePoints(PointF[] screenPoints)
        {
            return Array.ConvertAll(screenPoints, ConvScreenToScalePoint);
        }

        /// <summary>
        /// スクリーン矩形からスケール矩形に変換
        /// </summary>
        public RectangleF ConvScreenToScaleRect(RectangleF screenRect)
        {
            return new RectangleF(ConvScreenToScalePoint(screenRect.Location),
                new SizeF(ConvScreenToScaleSize(screenRect.Width), ConvScreenToScaleSize(screenRect.Height)));
        }

        #endregion

        #region スケール ⇔ アイテム

        /// <summary>
        /// スケールサイズからアイテムサイズに変換
        /// </summary>
        public float ConvScaleToItemSize(float scaleSize)
        {
            // Item pixels use the same rate as screen pixels, since both share zoom and DPI.
            return scaleSize * GetRate();
        }

        /// <summary>
        /// スケール座標からアイテム座標に変換
        /// </summary>
        public PointF ConvScaleToItemPoint(PointF scalePoint)
        {
            float rate = GetRate();
            // Same as the screen conversion but with ItemOffset in place of ScrollPos, so item
            // pixel 0 is the canvas pixel at ItemOffset.
            return new PointF(scalePoint.X * rate + _drawOffset.X - _itemOffset.X,
                              scalePoint.Y * rate + _drawOffset.Y - _itemOffset.Y);
        }

        /// <summary>
        /// スケール座標配列からアイテム座標配列に変換
        /// </summary>
        public PointF[] ConvScaleToItemPoints(PointF[] scalePoints)
        {
            return Array.ConvertAll(scalePoints, ConvScaleToItemPoint);
        }

        /// <summary>
        /// スケール矩形からアイテム矩形に変換
        /// </summary>
        public RectangleF ConvScaleToItemRect(RectangleF scaleRect)
        {
            return new RectangleF(ConvScaleToItemPoint(scaleRect.Location),
                new SizeF(ConvScaleToItemSize(scaleRect.Width), ConvScaleToItemSize(scaleRect.Height)));
        }

        /// <summary>
        /// アイテムサイズからスケールサイズに変換
        /// </summary>
        public float ConvItemToScaleSize(float itemSize)
        {
            // The exact inverse of ConvScaleToItemSize.
            return itemSize / GetRate();
        }

        /// <summary>
        /// アイテム矩形からスケール矩形に変換
        /// </summary>
        public RectangleF ConvItemToScaleRect(RectangleF itemRect)
        {
            float rate = GetRate();
            // The inverse of ConvScaleToItemRect: offsets are undone before dividing, and the size
            // is only divided.
            return new RectangleF((itemRect.X + _itemOffset.X - _drawOffset.X) / rate,
                                  (itemRect.Y + _itemOffset.Y - _drawOffset.Y) / rate,
                                  itemRect.Width / rate,
                                  itemRect.Height / rate);
        }

        #endregion

        #region スクリーン → アイテム

        /// <summary>
        /// スクリーン座標からアイテム座標に変換(倍率は掛からない)
        /// </summary>
        public PointF ConvScreenToItemPoint(PointF screenPoint)
        {
            // No rate is involved because both sides are canvas pixels shifted by different
            // offsets. Screen plus ScrollPos is the canvas pixel, and minus ItemOffset is the item
            // pixel. Example: screen (5, 5), ScrollPos (0, 100) and ItemOffset (0, 90) give (5,
            // 15).
            return new PointF(screenPoint.X + _scrollPos.X - _itemOffset.X,
                              screenPoint.Y + _scrollPos.Y - _itemOffset.Y);
        }

        #endregion

        #region Object メソッド

        /// <summary>
        /// 複製を作成します。
        /// </summary>
        public object Clone()
        {
            // Every field is a value type, so the memberwise copy does not share state with this
            // instance.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// 変換の状態がすべて等しいかどうかを返します。
        /// </summary>
        public override bool Equals(object obj)
        {
            CoordConverter c = obj as CoordConverter;
            if (c == null)
            {
                return false;
            }
            // Zoom is compared with exact float equality, so zooms that differ only by rounding
            // count as different.
            return _drawOffset == c._drawOffset &&
                   _scrollPos == c._scrollPos &&
                   _itemOffset == c._itemOffset &&
                   _unit == c._unit &&
                   _zoom == c._zoom &&
                   _dpi == c._dpi;
        }

        /// <summary>
        /// ハッシュコードを返します。
        /// </summary>
        public override int GetHashCode()
        {
            // The shifts keep equal offsets in different fields from cancelling under XOR. Every
            // field compared by Equals feeds in, so a property change also changes the hash.
            return _drawOffset.GetHashCode() ^ (_scrollPos.GetHashCode() << 1) ^ (_itemOffset.GetHashCode() << 2) ^
                   (int)_unit ^ _zoom.GetHashCode() ^ _dpi;
        }

        #endregion
    }
}
