/*
 * Keeps two off-screen 32-bit ARGB bitmaps of the same size, one for items and one for the panel,
 * from which visible regions are copied to the screen. CreateImage allocates both buffers. Callers
 * draw into them through the Graphics objects from GetItemGraphics and GetPanelGraphics, then copy
 * regions out with DrawPanelImage and DrawDrawItemImage. SetItemOffset centres the buffer on the
 * scroll position held in the shared CoordConverter, and isInclusiveScreen tells whether a scroll
 * position still falls inside what the buffer covers. SetDrawBounds and GetItemImageClipBounds
 * work out which part of the item buffer lies on screen, while Lock and Unlock bracket access to
 * the buffers across threads.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using JsDrawControl.Panel;
using JsDrawControl.Util;

namespace JsDrawControl.Buffer
{
    /// <summary>
    /// 書き込みバッファ情報制御
    /// </summary>
    public class ImageBuffrer : IDisposable
    {
        #region フィールド

        /// <summary>スクリーンのサイズ</summary>
        protected Size _screenSize;
        /// <summary>描画バッファ（アイテム）</summary>
        protected Bitmap _itemImage;
        /// <summary>描画バッファ（パネル）</summary>
        protected Bitmap _panelImage;
        /// <summary>描画イベント（パネル）描画範囲</summary>
        protected RectangleF _drawBounds;
        /// <summary>描画イベント（アイテム）描画範囲</summary>
        protected RectangleF _itemDrawBounds;
        /// <summary>描画中かどうかを示す</summary>
        protected bool _isDrawIt;
        /// <summary>表示情報</summary>
        protected CoordConverter _coordConv;
        /// <summary>イメージサイズ</summary>
        protected Size _imageSize;

        #endregion
        #region プロパティ

        /// <summary>描画範囲を取得/設定</summary>
        public virtual RectangleF DrawBounds
        {
            get { return _drawBounds; }
            set { _drawBounds = value; }
        }
        /// <summary>アイテム描画範囲を取得/設定</summary>
        public virtual RectangleF ItemDrawBounds
        {
            get { return _itemDrawBounds; }
            set { _itemDrawBounds = value; }
        }
        /// <summary>描画中かどうかを取得/設定</summary>
        public virtual bool IsDrawIt
        {
            get { return _isDrawIt; }
            set { _isDrawIt = value; }
        }
        /// <summary>座標変換表示情報取得/設定</summary>
        public virtual CoordConverter CoordConv
        {
            get { return _coordConv; }
            set { _coordConv = value; }
        }
        /// <summary>イメージサイズ</summary>
        public virtual Size ImageSize
        {
            // Changed only by CreateImage; stays Size.Empty until a buffer is created with a
            // positive screen size.
            get { return _imageSize; }
        }

        #endregion

        #region コンストラクタ・デストラクタ


        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        public ImageBuffrer()
        {
            _imageSize = Size.Empty;
            _screenSize = Size.Empty;
            _itemDrawBounds = Rectangle.Empty;
            _drawBounds = Rectangle.Empty;
            // Both bitmaps stay null until CreateImage runs, so the graphics and draw methods need
            // that call first.
            _itemImage = null;
            _panelImage = null;
            _isDrawIt = false;
            // Each buffer starts with its own converter; the CoordConv setter can replace it with
            // one held elsewhere.
            _coordConv = new CoordConverter();
        }

        /// <summary>
        /// インスタンスの終了処理
        /// </summary>
        ~ImageBuffrer()
        {
            // The finalizer path passes false, so the bitmaps are only dropped here, not disposed.
            Dispose(false);
        }

        #endregion

        #region 同時実行制御

        /// <summary>オブジェクトロック</summary>
        protected object _lock = new object();

        /// <summary>
        /// 排他制御用メソッド
        /// </summary>
        public virtual void Lock()
        {
            // Waits up to 5000 ms for the lock object; Lock and Unlock are meant to bracket access
            // to the buffers on the same thread.
            Monitor.TryEnter(_lock, 5000);
        }

        /// <summary>
        /// 排他制御用メソッド
        /// </summary>
        public virtual void Unlock()
        {
            // Monitor.Exit throws SynchronizationLockException when the calling thread does not
            // hold _lock, so each call must follow a Lock on this thread that obtained it.
            Monitor.Exit(_lock);
        }

        #endregion

        #region イメージバッファ
        
        /// <summary>
        /// アイテム用イメージの取得
        /// </summary>
        /// <returns></returns>
        public virtual Graphics GetItemGraphics()
        {
            // Returns a new Graphics over the item bitmap on every call, and the caller must
            // dispose it. CreateImage must have run first, because Graphics.FromImage rejects a
            // null image.
            return Graphics.FromImage(_itemImage);
        }

        /// <summary>
        /// パネル用イメージの取得
        /// </summary>
        /// <returns></returns>
        public virtual Graphics GetPanelGraphics()
        {
            // Same contract as GetItemGraphics, but over the panel bitmap.
            return Graphics.FromImage(_panelImage);
        }

        /// <summary>
        /// イメージ生成
        /// </summary>
        /// <param name="screenSize">スクリーンサイズ</param>
        /// <param name="bufferSize">イメージサイズ</param>
        public virtual void CreateImage(Size screenSize, Size bufferSize)
        {
            // A non-positive screen size leaves the current buffers and sizes unchanged.
            if(screenSize.Width <= 0 || screenSize.Height <= 0)
            {
                return;
            }

            _screenSize = screenSize;
            // bufferSize is not checked, so its width and height must be positive or the Bitmap
            // constructor throws ArgumentException.
            _imageSize = bufferSize;

            //アイテムバッファ確保
            if (_itemImage != null) { _itemImage.Dispose(); _itemImage = null; }
            // The old bitmap is disposed before reallocating, so repeated calls such as on resize
            // do not keep the previous buffer alive.
            _itemImage = new Bitmap(_imageSize.Width, _imageSize.Height, PixelFormat.Format32bppArgb);

            //パネルバッファ確保
            if (_panelImage != null) { _panelImage.Dispose(); _panelImage = null; }
            _panelImage = new Bitmap(_imageSize.Width, _imageSize.Height, PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// 描画対象バッファへ描画する
        /// </summary>
        public virtual void DrawPanelImage(Graphics graphics, RectangleF destRect, RectangleF srcRect)
        {
            // An empty or inverted destination skips the copy. srcRect is read in buffer pixels,
            // so the two rectangles may differ in size and the image is then scaled.
            if (destRect.Width <= 0 || destRect.Height <= 0)
            {
                return;
            }
            graphics.DrawImage(_panelImage, destRect, srcRect, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// 描画対象バッファへ描画する
        /// </summary>
        public virtual void DrawDrawItemImage(Graphics graphics, RectangleF destRect, RectangleF srcRect)
        {
            // Same rule as DrawPanelImage, but copies from the item buffer.
            if (destRect.Width <= 0 || destRect.Height <= 0)
            {
                return;
            }
            graphics.DrawImage(_itemImage, destRect, srcRect, GraphicsUnit.Pixel);
        }
        #endregion

        #region 書き込みイメージの設定

 
        /// <summary>
        /// スクリーン内に存在するかどうか
        /// </summary>
        /// <returns>スクリーン内にある場合はTrue</returns>
        public virtual bool isInclusiveScreen(Point scrollPos)
        {
            // True when the scroll position lies from ItemOffset up to ItemOffset plus the surplus
            // of buffer over screen on each axis. Example: buffer width 3000, screen width 1000
            // and ItemOffset.X 500 accept X from 500 to 2500 inclusive, while 2501 returns false.
            if (_coordConv.ItemOffset.X <= scrollPos.X && _coordConv.ItemOffset.Y <= scrollPos.Y &&
                scrollPos.X <= _coordConv.ItemOffset.X + (_imageSize.Width - _screenSize.Width) &&
                scrollPos.Y <= _coordConv.ItemOffset.Y + (_imageSize.Height - _screenSize.Height))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// アイテムイメージ描画範囲情報（スクリーンに表示される領域）を返す
        /// </summary>
        /// <returns>アイテムイメージ描画範囲（左上からの座標で返す）</returns>
        public virtual RectangleF GetItemImageClipBounds()
        {
            // Converts the item draw bounds into buffer coordinates by subtracting ItemOffset,
            // insets them by one pixel on each side, and clamps the origin to the buffer's
            // top-left.
            float img_x = _itemDrawBounds.X + 1 - _coordConv.ItemOffset.X;
            float img_y = _itemDrawBounds.Y + 1 - _coordConv.ItemOffset.Y;
            if (img_x < 0) { img_x = 0; }
            if (img_y < 0) { img_y = 0; }

            // Width and height run from the clamped origin to the inset right and bottom edges,
            // then are capped at the buffer size. Example: bounds X 600, width 800 and
            // ItemOffset.X 500 give img_x 101 and w 1399 - 601 = 798. With X 400, img_x clamps
            // from -99 to 0 and w becomes 1199 - 500 = 699.
            float w = _itemDrawBounds.Right - 1 - (_coordConv.ItemOffset.X + img_x);
            float h = _itemDrawBounds.Bottom - 1 - (_coordConv.ItemOffset.Y + img_y);

            if (_imageSize.Width < w) { w = _imageSize.Width; }
            if (_imageSize.Height < h) { h = _imageSize.Height; }
            return new RectangleF(img_x, img_y,w, h);
        }

        #endregion

        #region 表示範囲の設定

        /// <summary>
        /// スクロール位置基準に表示範囲の変更
        /// </summary>
        public virtual void SetItemOffset()
        {
            // Centres the buffer on the scroll position so the surplus is split evenly on both
            // sides. Example: scroll X 1500, buffer 3000 and screen 1000 give ItemOffset.X = 1500
            // - 1000 = 500, so isInclusiveScreen accepts scroll X 500 to 2500. An odd surplus is
            // halved with integer division.
            _coordConv.ItemOffset = new Point(
                _coordConv.ScrollPos.X - (_imageSize.Width - _screenSize.Width) / 2,
                _coordConv.ScrollPos.Y - (_imageSize.Height - _screenSize.Height) / 2);
        }

        /// <summary>
        /// 描画描画範囲情報を設定する。
        /// </summary>
        public virtual void SetDrawBounds(SizeF panelSize)
        {
            // Item bounds start at the converter's DrawOffset and take the panel size converted
            // through ConvScaleToItemSize. The panel bounds then span from the origin to the item
            // bounds' right and bottom edges, so they include DrawOffset.
            _itemDrawBounds = new RectangleF(_coordConv.DrawOffset.X,
                _coordConv.DrawOffset.Y,
                _coordConv.ConvScaleToItemSize(panelSize.Width),
                _coordConv.ConvScaleToItemSize(panelSize.Height));
            _drawBounds = new RectangleF(0, 0, _itemDrawBounds.Right, _itemDrawBounds.Bottom);
        }
        #endregion


        #region IDisposable メンバ

        /// <summary>終了したかどうか保持するフィールド</summary>
        protected bool disposed = false;

        /// <summary>
        /// インスタンス開放
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after an explicit dispose keeps the finalizer from running
            // Dispose(false) later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// インスタンス開放
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing further.
            if (disposed == false)
            {
                // Bitmaps are disposed only on the explicit path; from the finalizer they may
                // already have been collected, so they are just dropped.
                if (disposing)
                {
                    if (_itemImage != null)
                    {
                        _itemImage.Dispose();
                    }
                    if (_panelImage != null)
                    {
                        _panelImage.Dispose();
                    }
                }
                _itemImage = null;
                _panelImage = null;
            }
            disposed = true;
        }

        #endregion
    }
}
