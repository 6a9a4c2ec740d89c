/*
 * Renders a drawing surface through off-screen images: two ImageBuffrer objects each hold a panel
 * layer and an item layer sized as a multiple of the screen, and a screen-sized bitmap receives
 * the visible part copied from whichever buffer is current. The owner supplies the actual content
 * through the DrawPanelImageRequest, DrawItemImageRequest and DrawScreenImageRequest delegates and
 * receives finished screen areas through DrawScreenRequest; this class only prepares Graphics
 * objects, coordinate converters and regions. Redraws flow panel layer, item layer, screen image,
 * then DrawScreenRequest, and between BeginUpdate and EndUpdate each step only records bit flags
 * or unioned bounds that EndUpdate flushes. Zoom changes, and scroll changes the current buffer
 * does not cover, are rendered into the other buffer on a background thread that then swaps
 * _currentItemImageIndex.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Threading;
using JsDrawControl.Item;
using JsDrawControl.Util;


namespace JsDrawControl.Buffer
{
    /// <summary>
    /// ScreenBuffer
    /// </summary>
    public class ScreenBuffer : IDisposable
    {
        /// <summary>
        /// Number of image buffers. GetWorkItemImageIndex cycles modulo this value, so with 2 the
        /// work buffer is always the one not on display. The parameterless constructor also uses it
        /// as the default buffer size multiplier.
        /// </summary>
        private const int ITEM_IMAGE_COUNT = 2;

        /// <summary>
        /// Scroll position computed by SetZoom for the new zoom level; the draw thread uses it
        /// instead of _scrollPos when it has to prepare another buffer while _isZoomChange is set.
        /// </summary>
        protected Point _zoomScrollPos = Point.Empty;

        #region 描画対象バッファ(サンプル実装)
        /// <summary>
        /// Bit values combined in _lockCreateFlag and _lockAllDrawFlag while updates are deferred;
        /// they must stay distinct powers of two for the masks in EndUpdate to work.
        /// </summary>
        int PANEL_IMAGE = 1;
        int ITEM_IMAGE = 2;
        int SCREEN_IMAGE = 4;
        #endregion
                
        

        #region デリゲート
        /// <summary>
        /// Panel delegate: receives the panel-layer Graphics, the buffer's converter, the drawn
        /// area in scale coordinates and the same area in item-image pixels.
        /// </summary>
        internal delegate void delegate_DrawPanelImageRequest(Graphics panelGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, Rectangle itemDrawBounds);
        internal delegate void delegate_DrawItemlmageRequest(Graphics itemGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF itemDrawBounds);
        /// <summary>
        /// Pushes a finished screen-image area, in screen pixels, to the owner; async is true only
        /// when called from the background draw thread.
        /// </summary>
        internal delegate void delegate_DrawScreenRequest(RectangleF drawBounds,bool async);
        /// <summary>
        /// The RectangleF returned by this delegate is passed back to the caller by
        /// DrawScreenImage, and UpdateScreenImage with bounds uses it as the area to push, so it
        /// decides what reaches the screen after a partial redraw.
        /// </summary>
        internal delegate RectangleF delegate_DrawScreenImageRequest(Graphics screenGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF screenDrawBounds);
        internal delegate RectangleF delegate_DrawScreenImageCallback(Graphics screenGraphics, CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF screenDrawBounds);
        #endregion

        /// <summary>
        /// パネル(スクリーン)描画イベントデリゲート
        /// </summary>
        internal delegate_DrawPanelImageRequest DrawPanelImageRequest;
        /// <summary>
        /// アイテム描画イベントデリゲート
        /// </summary>
        internal delegate_DrawItemlmageRequest DrawItemImageRequest;
        /// <summary>
        /// 画像スクリーン描画イベントデリゲート
        /// </summary>
        internal delegate_DrawScreenImageRequest DrawScreenImageRequest;
        /// <summary>
        /// スクリーン描画イベントデリゲート
        /// </summary>
        internal delegate_DrawScreenRequest DrawScreenRequest;

        /// <summary>
        /// 画面サイズ
        /// </summary>
        protected Size _screenSize;
        
        /// <summary>
        /// パネルサイズ
        /// </summary>
        protected SizeF _panelSize;

        /// <summary>
        /// 描画に使用する単位
        /// </summary>
        protected UnitType _unit;

        /// <summary>
        /// 描画ズーム値
        /// </summary>
        protected float _zoom;

        /// <summary>
        /// 描画スクロール位置
        /// </summary>
        protected Point _scrollPos;

        /// <summary>
        /// DPI
        /// </summary>
        protected int _dpi;

        /// <summary>
        /// 描画相対位置
        /// </summary>
        protected Point _drawOffset;

        /// <summary>
        /// ズームチェンジフラグ
        /// </summary>
        protected bool _isZoomChange;

        /// <summary>
        /// バッファサイズ係数
        /// </summary>
        protected int _screenBufferSize;

        /// <summary>
        /// 背景色
        /// </summary>
        protected Color _backColor;
        
        /// <summary>
        /// 描画イメージ品質
        /// </summary>
        protected InterpolationMode _imageQuarity;

        /// <summary>
        /// 平滑化モード
        /// </summary>
        protected SmoothingMode _smoothingMode;

        /// <summary>
        /// スクリーンの範囲
        /// </summary>
        protected Rectangle _screenBounds;

        /// <summary>
        /// スクリーンイメージ
        /// </summary>
        protected Bitmap _screenImage;

        /// <summary>
        /// アイテム描画用イメージバッファ
        /// </summary>
        protected ImageBuffrer[] _imageBufferList;

        /// <summary>
        /// 表示イメージアイテムインデックス
        /// </summary>
        protected int _currentItemImageIndex;

        /// <summary>
        /// 作成処理実行中フラグ
        /// </summary>
        protected bool _runDrawItemImageThreadFlag;

        /// <summary>
        /// 作画スレッド
        /// </summary>
        protected Thread _drawItemImageThread;

        /// <summary>
        /// AutoResetEvent
        /// </summary>
        protected AutoResetEvent _drawItemAutoResetEvent;

        /// <summary>
        /// ロックカウンター
        /// </summary>
        protected int _lockCounter;

        /// <summary>
        /// バッファ作成フラグ
        /// </summary>
        protected int _lockCreateFlag;

        /// <summary>
        /// 全描画フラグ
        /// </summary>
        protected int _lockAllDrawFlag;

        /// <summary>
        /// アイテム描画領域
        /// </summary>
        protected RectangleF _lockItemDrowBounds;

        /// <summary>
        /// スクリーン描画領域
        /// </summary>
        protected RectangleF _lockScreenDrawBounds;

        /// <summary>
        /// スレッド終了フラグ
        /// </summary>
        bool _drawPanelImageThreadEndFlag;

        /// <summary>
        /// 破棄済み判定フラグ
        /// </summary>
        protected bool disposed;

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// 引数なしコンストラクタ
        /// </summary>
        public ScreenBuffer()
        {
            // Parameterless construction creates the buffer objects but no images; with an empty
            // screen size nothing is drawable until ScreenSize is set or the full constructor
            // runs.
            this._screenSize = Size.Empty;
            this._panelSize = SizeF.Empty;
            this._unit = UnitType.Pixel;
            this._zoom = 1.0f;
            this._scrollPos = new Point(0, 0);
            this._dpi = 96;
            this._drawOffset = new Point(0, 0);
            this._screenBufferSize = ITEM_IMAGE_COUNT;
            this._backColor = Color.Gray;
            this._imageQuarity = InterpolationMode.HighQualityBicubic;
            this._smoothingMode = SmoothingMode.AntiAlias;
            this._screenBounds = System.Drawing.Rectangle.Empty;
            this._screenImage = null;
            // The buffer count is fixed at ITEM_IMAGE_COUNT; _screenBufferSize only scales each
            // buffer's image size in CreateImageBuffer.
            this._imageBufferList = new ImageBuffrer[ITEM_IMAGE_COUNT];
            this._currentItemImageIndex = 0;
            this._runDrawItemImageThreadFlag = false;
            this._drawItemImageThread = null;
            // Starts unsignalled, so after each finished pass the draw thread blocks in WaitOne
            // until StartDrawItemImageThread or Dispose calls Set.
            this._drawItemAutoResetEvent = new AutoResetEvent(false);

            for (int i = 0; i < ITEM_IMAGE_COUNT; i++)
            {
                this._imageBufferList[i] = new ImageBuffrer();
            }

            //ロックカウンタ
            this._lockCounter = 0;
            //ロック描画要求フラグ初期化
            this._lockCreateFlag = 0;
            this._lockAllDrawFlag = 0;
            //スクリーン描画領域初期化
            this._lockScreenDrawBounds = RectangleF.Empty;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="screenSize"></param>
        /// <param name="unit"></param>
        /// <param name="zoom"></param>
        /// <param name="dpi"></param>
        /// <param name="offset"></param>
        /// <param name="scrollPos"></param>
        /// <param name="backColor"></param>
        /// <param name="screenBufferSize"></param>
        public ScreenBuffer(Size screenSize, SizeF panelSize, UnitType unit, float zoom,
            int dpi, Point offset, Point scrollPos, Color backColor, InterpolationMode imageQuarity, SmoothingMode smoothingMode, int screenBufferSize)
            : this()
        {
            // The lock counter is still 0 here, so the create calls below build images at once
            // instead of only setting flags.
            this._screenSize = screenSize;
            this._panelSize = panelSize;
            this._unit = unit;
            this._zoom = zoom;
            this._dpi = dpi;
            this._drawOffset = offset;
            this._scrollPos = scrollPos;		//スクリーン描画位置
            this._backColor = backColor;
            this._imageQuarity = imageQuarity;
            this._smoothingMode = smoothingMode;
            this._screenBufferSize = screenBufferSize;
            
            // Buffer images are created before the screen image; CreateScreenImage returns without
            // a bitmap if either screen dimension is zero or negative.
            CreateImageBuffer();
            CreateScreenImage();

            // Only the current buffer (index 0) is configured here; the work buffer's converter is
            // filled in by StartDrawItemImageThread before it is drawn into.
            CoordConverter coordConv;
            ImageBuffrer imageBuffer;
            imageBuffer = GetCurrentImageBuffer();
            coordConv = imageBuffer.CoordConv;
            coordConv.DrawOffset = this._drawOffset;
            coordConv.Unit = this._unit;
            coordConv.Zoom = this._zoom;
            coordConv.Dpi = this._dpi;
            coordConv.ScrollPos = this._scrollPos;

            // The item offset and draw bounds are recomputed after the converter values are set,
            // the same order every setter below follows.
            imageBuffer.SetItemOffset();
            imageBuffer.SetDrawBounds(this._panelSize);
        }


        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ScreenBuffer()
        {
            // Finalization passes false, so only the fields are cleared; buffers, bitmap and
            // thread are not touched from the finalizer thread.
            Dispose(false);
        }
        #endregion

        #region プロパティ(読み取り専用)
        /// <summary>
        /// 現在タイミングでの描画領域
        /// </summary>
        public virtual RectangleF DrawBounds
        {
            // Reads the current buffer, which changes when the draw thread swaps
            // _currentItemImageIndex, so consecutive reads may come from different buffers.
            get { return GetCurrentImageBuffer().DrawBounds; }
        }

        /// <summary>
        /// 表示バッファの描画領域
        /// </summary>
        public virtual RectangleF BufferImageDrawBounds
        {
            // Like DrawBounds, this follows whichever buffer is current at the moment of the call.
            get { return GetCurrentImageBuffer().ItemDrawBounds; }
        }

        /// <summary>
        /// スクリーンの範囲
        /// </summary>
        public virtual Rectangle ScreenBounds
        {
            get { return this._screenBounds; }
        }
        #endregion

        #region プロパティ(外部パラメータ)
        /// <summary>
        /// 画面サイズを取得・設定
        /// デフォルト：Empty
        /// </summary>
        public virtual Size ScreenSize
        {
            get { return this._screenSize; }
            set
            {
                // Setting the same size is a no-op; otherwise both buffers and the screen bitmap
                // are rebuilt and fully redrawn, or only flagged for EndUpdate while an update is
                // open.
                if (this._screenSize != value)
                {
                    this._screenSize = value;                             
                    CreateImageBuffer();
                    CreateScreenImage();
                    UpdatePanelItemImage();
                }
            }
        }

        /// <summary>
        /// パネルのサイズを取得・設定
        /// デフォルト：SizeF.Empty
        /// </summary>
        public virtual SizeF PanelSize
        {
            get { return this._panelSize; }
            set
            {
                if (this._panelSize != value)
                {
                    this._panelSize = value;                    
                    // Only the current buffer's draw bounds change here; the work buffer receives
                    // the panel size when StartDrawItemImageThread or the draw thread prepares it.
                    GetCurrentImageBuffer().SetDrawBounds(this._panelSize);
                    UpdatePanelItemImage();
                }
            }
        }

        /// <summary>
        /// 描画に使用する単位を取得・設定
        /// デフォルト：UnitType.Pixel
        /// </summary>
        public virtual UnitType Unit
        {
            get { return this._unit; }
            set
            {
                if (this._unit != value)
                {
                    // Unit, Zoom, Offset and Dpi setters share one pattern: store the value, push
                    // it into the current buffer's converter, recompute offset and bounds, then
                    // redraw everything synchronously on the caller's thread.
                    this._unit = value;

                    ImageBuffrer imageBuffer;
                    imageBuffer = GetCurrentImageBuffer();
                    imageBuffer.CoordConv.Unit = this._unit;

                    imageBuffer.SetItemOffset();
                    imageBuffer.SetDrawBounds(this._panelSize);
                    UpdatePanelItemImage();                                       
                }
            }
        }

        /// <summary>
        /// スクリーンズームの値を取得・設定
        /// デフォルト：1.0f
        /// </summary>
        public virtual float Zoom
        {
            get { return this._zoom; }
            set
            {
                if (this._zoom != value)
                {
                    // Unlike SetZoom, this setter changes zoom in place without adjusting scroll
                    // and redraws the current buffer on the calling thread.
                    this._zoom = value;

                    ImageBuffrer imageBuffer;
                    imageBuffer = GetCurrentImageBuffer();                    
                    imageBuffer.CoordConv.Zoom = this._zoom;

                    imageBuffer.SetItemOffset();
                    imageBuffer.SetDrawBounds(this._panelSize);
                    UpdatePanelItemImage();                    
                }
            }
        }

        /// <summary>
        /// アイテム描画用のパネルのスクロールを取得・設定
        /// デフォルト：0,0
        /// </summary>
        public virtual Point Offset
        {
            get { return this._drawOffset; }
            set
            {
                if (this._drawOffset != value)
                {
                    this._drawOffset = value;

                    ImageBuffrer imageBuffer;
                    imageBuffer = GetCurrentImageBuffer();
                    imageBuffer.CoordConv.DrawOffset = this._drawOffset;

                    imageBuffer.SetItemOffset();
                    imageBuffer.SetDrawBounds(this._panelSize);
                    UpdatePanelItemImage();                    
                }
            }
        }

        /// <summary>
        /// 対象デバイスのDPI値を取得・設定
        /// デフォルト：96
        /// </summary>
        public virtual int Dpi
        {
            get { return this._dpi; }
            set
            {
                if (this._dpi != value)
                {
                    this._dpi = value;

                    ImageBuffrer imageBuffer;
                    imageBuffer = GetCurrentImageBuffer();
                    imageBuffer.CoordConv.Dpi = this._dpi;

                    imageBuffer.SetItemOffset();
                    imageBuffer.SetDrawBounds(this._panelSize);
                    UpdatePanelItemImage();                    
                }
            }
        }

        /// <summary>
        /// スクリーンのスクロールを取得・設定
        /// デフォルト：0,0
        /// </summary>
        public virtual System.Drawing.Point ScrollPos
        {
            get { return this._scrollPos; }
            set
            {
                if (this._scrollPos != value)
                {
                    this._scrollPos = value;

                    ImageBuffrer imageBuffer;
                    imageBuffer = GetCurrentImageBuffer();
                    // The current buffer's converter is updated before the redraw so the panel,
                    // item and screen steps all use the new scroll position.
                    imageBuffer.CoordConv.ScrollPos = this._scrollPos;

                    // This setter recomputes the item offset but not the draw bounds, then redraws
                    // the whole current buffer; SetScrollPos instead reuses the buffer when it
                    // already covers the new position.
                    imageBuffer.SetItemOffset();
                    UpdatePanelItemImage();
                }
            }
        }

        /// <summary>
        /// 背景色を取得・設定
        /// デフォルト：Gray
        /// </summary>
        public virtual System.Drawing.Color BackColor
        {
            get { return this._backColor; }
            set
            {
                if (this._backColor != value)
                {
                    this._backColor = value;
                    // Colour, interpolation and smoothing changes need no buffer rebuild; they
                    // take effect on the full redraw that follows.
                    UpdatePanelItemImage();
                }
            }
        }

        /// <summary>
        /// 描画品質を取得・設定
        /// デフォルト：InterpolationMode.HighQualityBicubic
        /// </summary>
        public virtual InterpolationMode ImageQuarity
        {
            get { return this._imageQuarity; }
            set
            {
                if (this._imageQuarity != value)
                {
                    this._imageQuarity = value;
                    UpdatePanelItemImage();
                }
            }
        }

        /// <summary>
        /// 平滑化形式を取得・設定
        /// デフォルト：SmoothingMode.AntiAlias
        /// </summary>
        public virtual SmoothingMode SmoothingMode
        {
            get { return this._smoothingMode; }
            set
            {
                if (this._smoothingMode != value)
                {
                    this._smoothingMode = value;
                    UpdatePanelItemImage();
                }
            }
        }

        /// <summary>
        /// スクリーンバッファサイズを取得・設定
        /// デフォルト：2
        /// </summary>
        public virtual int ScreenBufferSize
        {
            get { return this._screenBufferSize; }
            set
            {
                if (this._screenBufferSize != value)
                {
                    this._screenBufferSize = value;
                    // Only the buffer images are rebuilt, each sized screen size times the new
                    // multiplier; the screen bitmap keeps its size.
                    CreateImageBuffer();

                    ImageBuffrer imageBuffer;
                    imageBuffer = GetCurrentImageBuffer();
                    imageBuffer.SetItemOffset();
                    UpdatePanelItemImage();
                }
            }
        }
        
        /// <summary>
        /// 現在の座標変換情報
        /// </summary>
        public virtual CoordConverter CoordConv
        {
            // Returns the current buffer's converter object; after a background swap the other
            // buffer's converter becomes current, so a held reference may stop being the live one.
            get { return GetCurrentImageBuffer().CoordConv; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 更新処理開始
        /// </summary>
        public virtual void BeginUpdate()
        {
            // Only the outermost BeginUpdate clears pending flags and bounds; nested calls just
            // raise the counter, so requests from every nesting level collect until the last
            // EndUpdate.
            if (this._lockCounter == 0)
            {
                //作画領域初期化
                //全描画フラグ初期化
                this._lockCreateFlag = 0;
                this._lockAllDrawFlag = 0;

                this._lockItemDrowBounds = RectangleF.Empty;
                this._lockScreenDrawBounds = RectangleF.Empty;
            }
            //ロックカウンタ
            this._lockCounter++;
        }

        /// <summary>
        /// 更新処理終了
        /// </summary>
        public virtual void EndUpdateFull()
        {
            // Setting the counter to 0 makes EndUpdate decrement it to -1, which its <= 0 branch
            // clamps back to 0 before flushing, so all pending work runs regardless of nesting
            // depth.
            _lockCounter = 0;
            this.EndUpdate();
        }

        /// <summary>
        /// 更新処理終了
        /// </summary>
        public virtual void EndUpdate()
        {
            //ロックカウンタ
            this._lockCounter--;
            // Flushing happens only when the counter returns to zero; for example after two
            // BeginUpdate calls the first EndUpdate just lowers the counter to 1 and draws
            // nothing.
            if (this._lockCounter <= 0)
            {
                // The counter is zeroed before the flush so the create and draw methods called
                // below do real work instead of recording flags again.
                this._lockCounter = 0;
                //ビットフラグ、処理があるかどうか判定（1 and 2 or 4)

                //サイズ変更によるバッファ再作成
                if ((this._lockCreateFlag & PANEL_IMAGE) != 0 || (this._lockCreateFlag & ITEM_IMAGE) != 0)
                {
                    // Rebuilt buffers hold blank images, so every later stage is marked for a full
                    // redraw.
                    CreateImageBuffer();
                    this._lockAllDrawFlag = this._lockAllDrawFlag | PANEL_IMAGE | ITEM_IMAGE | SCREEN_IMAGE;
                }

                //スクリーンサイズ変更
                if ((this._lockCreateFlag & SCREEN_IMAGE) != 0)
                {
                    CreateScreenImage();
                    this._lockAllDrawFlag = this._lockAllDrawFlag | SCREEN_IMAGE;
                }

                //全描画処理
                if ((this._lockAllDrawFlag & PANEL_IMAGE) != 0)
                {
                    // A full panel redraw forces the item layer and the screen image to be redrawn
                    // too, since both are built from the panel layer.
                    DrawPanelItemImage();
                    this._lockAllDrawFlag = this._lockAllDrawFlag | ITEM_IMAGE | SCREEN_IMAGE;
                }
                if ((this._lockAllDrawFlag & ITEM_IMAGE) != 0)
                {
                    DrawItemImage();
                    this._lockAllDrawFlag = this._lockAllDrawFlag | SCREEN_IMAGE;
                }
                else if (this._lockItemDrowBounds != RectangleF.Empty)
                {
                    DrawItemImage(this._lockItemDrowBounds);
                    this._lockScreenDrawBounds = CoordUtil.Union(this._lockScreenDrawBounds, this._lockItemDrowBounds);
                }
                // A full screen update wins over any pending partial screen area, which is then
                // discarded by the reset below.
                if ((this._lockAllDrawFlag & SCREEN_IMAGE) != 0)
                {
                    UpdateScreenImage();
                }
                else if(this._lockScreenDrawBounds != RectangleF.Empty)
                {
                    UpdateScreenImage(this._lockScreenDrawBounds);
                }

                //ロックカウンタ
                this._lockCounter = 0;
                //ロック描画要求フラグ初期化
                this._lockCreateFlag = 0;
                // All deferred state is cleared so the next BeginUpdate starts from nothing.
                this._lockAllDrawFlag = 0;
                this._lockItemDrowBounds = RectangleF.Empty;
                this._lockScreenDrawBounds = RectangleF.Empty;
            }
        }

        /// <summary>
        /// スクリーンの描画
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="screenDrawBounds"></param>
        internal virtual void DrawScreen(Graphics graphics, RectangleF screenDrawBounds)
        {
            // Copies the screen bitmap to the caller's Graphics with identical source and
            // destination rectangles, so screenDrawBounds is in screen pixels.
            if (this._screenImage == null)
            {
                return;
            }

            // スクリーン領域外を描画しないよう補正
            RectangleF boundBounds = RectangleF.Intersect(this._screenBounds, screenDrawBounds);
            // Requests entirely outside the screen bitmap draw nothing.
            if (boundBounds != Rectangle.Empty)
            {
                // The bitmap is locked because the draw thread rewrites it in DrawScreenImage and
                // CreateScreenImage disposes the old one under the same lock.
                lock (this._screenImage)
                {
                    graphics.DrawImage(this._screenImage, boundBounds, boundBounds, GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// パネルとアイテムのイメージを更新
        /// </summary>
        internal virtual void UpdatePanelItemImage()
        {
            // Full rebuild in dependency order: panel layer, item layer on top of it, copy to the
            // screen bitmap, then push the whole screen.
            DrawPanelItemImage();
            DrawItemImage();
            DrawScreenImage();
            DrawScreen(false);
        }

        /// <summary>
        /// アイテム描画を更新
        /// </summary>
        internal virtual void UpdateDrawItemImage()
        {
            // Keeps the existing panel layer and redraws only the item layer and what depends on
            // it.
            DrawItemImage();
            DrawScreenImage();
            DrawScreen(false);            
        }

        /// <summary>
        /// アイテム描画を更新
        /// </summary>
        internal virtual void UpdateDrawItemImage(RectangleF scaleDrawBounds)
        {
            // An empty area means nothing changed, so no drawing or push happens.
            if (scaleDrawBounds == RectangleF.Empty)
            {
                return;
            }

            DrawItemImage(scaleDrawBounds);
            // The pushed area is whatever DrawScreenImageRequest returned, not the requested area
            // itself.
            RectangleF screenDrawBounds = DrawScreenImage(scaleDrawBounds);
            DrawScreen(screenDrawBounds, false);
        }

        /// <summary>
        /// スクリーンバッファを全描画
        /// </summary>
        internal virtual void UpdateScreenImage()
        {
            // Redraws the screen bitmap from the current buffer and pushes the whole screen; the
            // rectangle returned by DrawScreenImage is not used here.
            DrawScreenImage();
            DrawScreen(false);
        }

        /// <summary>
        /// スクリーンバッファを更新
        /// </summary>
        /// <param name="scaleDrawBounds">スクリーン領域</param>
        internal virtual void UpdateScreenImage(RectangleF scaleDrawBounds)
        {
            if (scaleDrawBounds == RectangleF.Empty)
            {
                return;
            }

            // Area is in scale coordinates; DrawScreenImage converts it to screen pixels, and the
            // delegate's returned area is what gets pushed.
            RectangleF screenDrawBounds = DrawScreenImage(scaleDrawBounds);
            DrawScreen(screenDrawBounds, false);            
        }

        /// <summary>
        /// スクリーンバッファを更新
        /// </summary>
        /// <param name="scaleDrawBounds">スクリーン領域</param>
        /// <param name="callback"></param>
        internal virtual void UpdateScreenImage(RectangleF screenDrawBounds, delegate_DrawScreenImageCallback callback)
        {
            // This overload goes through DrawScreenImage with a callback, which does not check the
            // lock counter, so it draws even between BeginUpdate and EndUpdate; only the final
            // push is suppressed then.
            RectangleF boundBounds = DrawScreenImage(screenDrawBounds, callback);
            DrawScreen(boundBounds, false);                       
        }

        /// <summary>
        /// スクリーンズームの変更
        /// </summary>
        /// <param name="zoom">ズーム値</param>
        /// <param name="targetPoint">中心位置</param>
        internal virtual void SetZoom(float zoom, Point targetPoint)
        {            
            if (this._zoom != zoom)
            {
                // Marks the coming background pass as a zoom change so the thread adopts the
                // prepared buffer's scroll position instead of overwriting it with _scrollPos.
                _isZoomChange = true;

                ImageBuffrer currntImageBuffer;
                // The old zoom is read from the current buffer's converter, not from _zoom, so the
                // ratio stays correct if _zoom was changed by an earlier SetZoom whose render has
                // not finished.
                currntImageBuffer = GetCurrentImageBuffer();

                // スクロールを同じ割合で調整
                float newOffXRate = zoom / currntImageBuffer.CoordConv.Zoom;
                // Keeps the content under targetPoint fixed on screen. Example: zoom 1.0 to 2.0
                // gives rate 2; scroll (100,50) and target (200,150) give X = (100+200)*2-200 =
                // 400 and Y = (50+150)*2-150 = 250.
                _zoomScrollPos = new Point((int)((currntImageBuffer.CoordConv.ScrollPos.X + targetPoint.X) * newOffXRate) - targetPoint.X,
                                    (int)((currntImageBuffer.CoordConv.ScrollPos.Y + targetPoint.Y) * newOffXRate) - targetPoint.Y);

                //range
                if (this._zoomScrollPos.X < 0)
                {
                    // Scroll is clamped to 0 when negative, or when the scaled draw width would be
                    // narrower than the screen.
                    this._zoomScrollPos.X = 0;
                }
                else
                {
                    RectangleF drawBounds;
                    drawBounds = currntImageBuffer.DrawBounds;
                    if ((drawBounds.Width * newOffXRate) < this._screenSize.Width)
                    {
                        this._zoomScrollPos.X = 0;
                    }
                }
                if (this._zoomScrollPos.Y < 0)
                {
                    // The vertical clamp mirrors the horizontal one, using the current draw height
                    // multiplied by the same rate.
                    this._zoomScrollPos.Y = 0;
                }
                else if (currntImageBuffer.DrawBounds.Height * newOffXRate < this._screenSize.Height)
                {
                    this._zoomScrollPos.Y = 0;
                }
                // _zoom changes now but _scrollPos and the displayed buffer do not; the background
                // thread renders the new zoom into the work buffer and only then updates
                // _scrollPos and swaps buffers.
                _zoom = zoom;

                //イメージバッファ描画
                this.StartDrawItemImageThread(this._zoomScrollPos,zoom);
            }
        }

        /// <summary>
        /// スクロール位置の変更
        /// </summary>
        /// <param name="scrollPos">スクロールバー位置</param>
        internal virtual void SetScrollPos(Point scrollPos)
        {
            //スクロール位置
            if (this._scrollPos != scrollPos)
            {
                // Clearing the zoom marker makes the draw thread carry the latest _scrollPos into
                // the buffer it shows, so scrolling during a render is not lost.
                _isZoomChange = false;

                this._scrollPos = scrollPos;

                ImageBuffrer currentImageBuffer = GetCurrentImageBuffer();                
                // The displayed buffer's converter moves immediately, so the screen update below
                // copies from the new position inside the existing buffer image.
                currentImageBuffer.CoordConv.ScrollPos = this._scrollPos;

                // A background render starts only when the current buffer image does not cover the
                // new scroll position; otherwise copying from the existing buffer is enough.
                if (!currentImageBuffer.isInclusiveScreen(scrollPos))
                {
                    this.StartDrawItemImageThread(scrollPos, _zoom);
                }

                // スクリーンバッファ描画
                UpdateScreenImage();
            }
        }

        #region 非公開メソッド

        /// <summary>
        /// アイテム描画スレッド起動
        /// </summary>
        /// <param name="scrollPos"></param>
        protected virtual void StartDrawItemImageThread(Point scrollPos, float zoom)
        {
            //描画スレッド実行中は描画しない
            if (this._runDrawItemImageThreadFlag)
            {
                // Only one render pass runs at a time; a request arriving during a pass is not
                // lost, because the thread compares the buffer with the latest _scrollPos and
                // _zoom after each pass and renders again if they differ.
                return;
            }

            //描撮スレッド起動
            if (this._drawItemImageThread!=null && this._drawItemImageThread.ThreadState==System.Threading.ThreadState.Stopped)
            {
                // A thread that has stopped cannot be woken again, so it is joined and dropped and
                // a fresh one is created below.
                this._drawItemImageThread.Join(1000);
                this._drawItemImageThread = null;
            }

            // The work buffer is the one not on display, so configuring it here does not disturb
            // what DrawScreen and the UI read.
            ImageBuffrer workBuffer = GetWorkItemImage();
            // Cleared so a newly started or reawakened thread keeps looping instead of treating
            // the wake-up as a shutdown.
            this._drawPanelImageThreadEndFlag = false;
            workBuffer.CoordConv.DrawOffset = this._drawOffset;
            workBuffer.CoordConv.Unit = this._unit;
            workBuffer.CoordConv.Zoom = zoom;
            workBuffer.CoordConv.Dpi = this._dpi;
            workBuffer.CoordConv.ScrollPos = scrollPos;
            workBuffer.SetItemOffset();
            workBuffer.SetDrawBounds(this._panelSize);

            if (this._drawItemImageThread == null)
            {
                // The running flag is raised before Start so a second request arriving before the
                // thread runs returns early instead of starting another thread.
                this._runDrawItemImageThreadFlag = true;
                this._drawItemImageThread = new Thread(this.DrawItemImageThreadProc);
                this._drawItemImageThread.Start();
            }
            else
            {
                // An existing thread is waiting in WaitOne; Set releases it for another outer
                // iteration using the work buffer prepared above.
                this._drawItemAutoResetEvent.Set();
            }
        }
       
        #region スレッド処理
        /// <summary>
        /// Runs on the background thread: renders the work buffer completely, swaps it in, and
        /// repeats with the other buffer until one matches the latest scroll and zoom, then sleeps
        /// until woken or told to end.
        /// </summary>
        protected virtual void DrawItemImageThreadProc()
        {
            try
            {
                do
                {                                
                    this._runDrawItemImageThreadFlag = true;

                    // Recomputed on each wake-up; because the current index has not changed since
                    // StartDrawItemImageThread, this is the buffer that method prepared.
                    int workItemImageIndex = GetWorkItemImageIndex();
                    ImageBuffrer workItemImage = this._imageBufferList[workItemImageIndex]; 
                                            
                    while (true)
                    {                            
                        // Background passes always redraw the whole buffer image, not a partial
                        // area.
                        Rectangle itemDrawBounds = new Rectangle(0, 0, workItemImage.ImageSize.Width, workItemImage.ImageSize.Height);
                        RectangleF scaleDrawAreaRect = workItemImage.CoordConv.ConvItemToScaleRect(itemDrawBounds);

                        try
                        {
                            // The buffer stays locked across both the panel and the item drawing
                            // so CreateImageBuffer cannot replace its images mid-pass.
                            workItemImage.Lock();

                            // Same sequence as DrawPanelItemImage followed by DrawItemImage, but
                            // applied to the work buffer and its converter.
                            using (Graphics panelGraphics = workItemImage.GetPanelGraphics())
                            {
                                panelGraphics.PageUnit = GraphicsUnit.Pixel;
                                panelGraphics.InterpolationMode = this._imageQuarity;
                                panelGraphics.SmoothingMode = this._smoothingMode;
                                panelGraphics.Clear(this._backColor);
                    
                                //パネル描画要求イベント
                                DrawPanelImageRequest(panelGraphics, workItemImage.CoordConv, scaleDrawAreaRect, itemDrawBounds);
                            }

                            using (Graphics itemGraphics = workItemImage.GetItemGraphics())
                            {
                                itemGraphics.PageUnit = GraphicsUnit.Pixel;
                                itemGraphics.InterpolationMode = this._imageQuarity;
                                itemGraphics.SmoothingMode = this._smoothingMode;

                                //パネルイメージを描画用イメージにコピー
                                workItemImage.DrawPanelImage(itemGraphics, itemDrawBounds, itemDrawBounds);
                       
                                //描画
                                itemGraphics.SetClip(workItemImage.GetItemImageClipBounds());
                                //アイテム描画要求イベント
                                DrawItemImageRequest(itemGraphics, workItemImage.CoordConv, scaleDrawAreaRect, itemDrawBounds);
                            }
                        }
                        finally
                        {
                            workItemImage.Unlock();
                        }
                        
                        // A zoom pass adopts the scroll position computed by SetZoom; a scroll
                        // pass instead moves the buffer to the latest _scrollPos, which may have
                        // changed while rendering.
                        if (this._isZoomChange)
                        {
                            this._scrollPos = workItemImage.CoordConv.ScrollPos;
                        }
                        else
                        {
                            workItemImage.CoordConv.ScrollPos = this._scrollPos;
                        }
                        
                        // Swapping the index makes this buffer current for GetCurrentImageBuffer
                        // and turns the previously shown one into the next work buffer.
                        this._currentItemImageIndex = workItemImageIndex;
                        DrawScreenImage();
                        // async is true because this push comes from the background thread rather
                        // than the caller of a public method.
                        DrawScreen(true);

                        // Stops when the fresh buffer covers the current scroll position at the
                        // current zoom; otherwise the user moved or zoomed again during the pass
                        // and the other buffer is prepared with the latest values.
                        if (workItemImage.isInclusiveScreen(this._scrollPos) && workItemImage.CoordConv.Zoom == this._zoom)
                        {
                            //描画が完了したら抜ける
                            break;
                        }
                        else
                        {
                            workItemImageIndex = GetWorkItemImageIndex();
                            workItemImage = this._imageBufferList[workItemImageIndex];
                            
                            // 画面サイズ
                            workItemImage.CoordConv.DrawOffset = this._drawOffset;
                            workItemImage.CoordConv.Unit = this._unit;
                            workItemImage.CoordConv.Zoom = this._zoom;
                            workItemImage.CoordConv.Dpi = this._dpi;
                            // During a zoom pass the next buffer uses _zoomScrollPos, which
                            // SetZoom may have recomputed for a newer zoom level.
                            workItemImage.CoordConv.ScrollPos = this._isZoomChange ? this._zoomScrollPos : this._scrollPos;
                            workItemImage.SetItemOffset();
                            workItemImage.SetDrawBounds(this._panelSize);
                        }
                    }
                    
                    // The flag is lowered before waiting so StartDrawItemImageThread wakes this
                    // thread with Set instead of returning early.
                    this._runDrawItemImageThreadFlag = false;
                    // Blocks until StartDrawItemImageThread or Dispose signals; Dispose sets the
                    // end flag first, so the loop condition then ends the thread.
                    this._drawItemAutoResetEvent.WaitOne();
                }
                while (!_drawPanelImageThreadEndFlag);      //Dispose()で終了フラグを立ててイベントを通知するとスレッドを終了
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit path so a thread that ended or failed does not leave later
                // requests blocked by the running flag.
                this._runDrawItemImageThreadFlag = false;
            }
        }
        #endregion

        /// <summary>
        /// 現在描画中の表示アイテムバッファインデックス値取得
        /// </summary>
        /// <returns></returns>
        protected virtual int GetWorkItemImageIndex()
        {
            // Next buffer in the ring: with two buffers, current 0 gives 1 and current 1 gives 0.
            return (this._currentItemImageIndex + 1) % ITEM_IMAGE_COUNT;
        }

        /// <summary>
        /// 表示アイテムバッファ取得
        /// </summary>
        /// <returns></returns>
        protected virtual ImageBuffrer GetCurrentImageBuffer()
        {
            return _imageBufferList[_currentItemImageIndex];
        }

        /// <summary>
        /// 次の表示アイテムバッファ取得
        /// </summary>
        /// <returns></returns>
        protected virtual ImageBuffrer GetWorkItemImage()
        {
            return _imageBufferList[GetWorkItemImageIndex()];
        }

        /// <summary>
        /// イメージバッファ作成
        /// </summary>
        protected virtual void CreateImageBuffer()
        {
            //ロック中は作成だけ処理して描画はフラグで判定し最後に処理
            if (0 < this._lockCounter)
            {
                // During an update only both layers are flagged; EndUpdate recreates the buffers
                // and marks everything for redraw.
                this._lockCreateFlag = this._lockCreateFlag | ITEM_IMAGE | PANEL_IMAGE;
                return;
            }

            // Each buffer is the screen size times the multiplier; for example an 800x600 screen
            // with multiplier 2 gives 1600x1200 images.
            Size createSize = new Size(this._screenSize.Width * this._screenBufferSize, 
                this._screenSize.Height * this._screenBufferSize);

            foreach (ImageBuffrer imageBuffer in this._imageBufferList)
            {
                try
                {
                    // Each buffer is locked while its images are replaced so the draw thread
                    // cannot render into it at the same time.
                    imageBuffer.Lock();
                    imageBuffer.CreateImage(this._screenSize, createSize);
                    // The item offset is recomputed because it depends on the new image size.
                    imageBuffer.SetItemOffset();
                }
                finally
                {
                    imageBuffer.Unlock();
                }               
            }
        }

        /// <summary>
        /// スクリーンイメージ作成
        /// </summary>
        protected virtual void CreateScreenImage()
        {
            // ロック中は作成だけ処理して描画はフラグで判定し最後に処理
            if (0 < this._lockCounter)
            {
                // During an update the screen rebuild is only flagged; EndUpdate creates it and
                // marks the screen for redraw.
                this._lockCreateFlag = this._lockCreateFlag | SCREEN_IMAGE;
                return;
            }

            // A zero or negative size leaves the existing bitmap and _screenBounds unchanged,
            // possibly still null.
            if (this._screenSize.Width <= 0 || this._screenSize.Height <= 0)
            {
                return;
            }

            // The new bitmap is installed before the old one is disposed, and disposal waits on
            // the old bitmap's lock so a DrawScreen or DrawScreenImage still using it finishes
            // first.
            Bitmap oldImage = this._screenImage;
            this._screenImage = new Bitmap(this._screenSize.Width, this._screenSize.Height, PixelFormat.Format32bppArgb);                
            if (oldImage != null)
            {
                lock (oldImage)
                {
                    oldImage.Dispose();
                }
            }
            // Screen bounds always start at the origin, matching the bitmap's pixel coordinates.
            this._screenBounds = new Rectangle(0, 0, this._screenSize.Width, this._screenSize.Height);
        }

        /// <summary>
        /// パネル描画(アイテム描画も内部でよびだされる)
        /// </summary>
        protected virtual void DrawPanelItemImage()
        {
            //ロック中は描画だけフラグ処理
            if (0 < this._lockCounter)
            {
                // During an update only the flag is set; EndUpdate redraws the panel and cascades
                // to items and screen.
                this._lockAllDrawFlag = this._lockAllDrawFlag | PANEL_IMAGE;
                return;
            }

            //描画処理が無い場合は処理なし
            if (this.DrawPanelImageRequest == null)
            {
                // Without a panel handler the existing panel layer is left as it is.
                return;
            }

            Rectangle itemDrawBounds;
            RectangleF scaleDrawBounds;
            ImageBuffrer currentItemImage = GetCurrentImageBuffer();        

            // The whole buffer image is redrawn; the converter turns its pixel rectangle into
            // scale coordinates for the delegate.
            itemDrawBounds = new Rectangle(0,0,currentItemImage.ImageSize.Width,currentItemImage.ImageSize.Height);
            scaleDrawBounds = currentItemImage.CoordConv.ConvItemToScaleRect(itemDrawBounds);

            try
            {
                currentItemImage.Lock();

                using (Graphics panelGraphics = currentItemImage.GetPanelGraphics())
                {
                    panelGraphics.PageUnit = GraphicsUnit.Pixel;
                    panelGraphics.InterpolationMode = this._imageQuarity;
                    panelGraphics.SmoothingMode = this._smoothingMode;
                    // The panel layer is cleared to the background colour first, so the delegate
                    // draws onto a blank image.
                    panelGraphics.Clear(this._backColor);
                    //パネル描画要求イベント
                    DrawPanelImageRequest(panelGraphics, currentItemImage.CoordConv, scaleDrawBounds, itemDrawBounds);
                }                
            }
            finally
            {
                currentItemImage.Unlock();
            }
        }

        /// <summary>
        /// アイテム描画
        /// </summary>
        protected virtual void DrawItemImage()
        {
            //ロック中は描画だけフラグ処理
            if (0 < this._lockCounter)
            {
                // During an update only the flag is set; the full item redraw happens in
                // EndUpdate.
                this._lockAllDrawFlag = this._lockAllDrawFlag | ITEM_IMAGE;
                return;
            }

            ImageBuffrer currentItemImage = GetCurrentImageBuffer();

            Rectangle itemDrawBounds;
            RectangleF scaleDrawBounds;

            itemDrawBounds = new Rectangle(0, 0, currentItemImage.ImageSize.Width, currentItemImage.ImageSize.Height);
            scaleDrawBounds = currentItemImage.CoordConv.ConvItemToScaleRect(itemDrawBounds);

            try
            {
                currentItemImage.Lock();

                using (Graphics itemGraphics = currentItemImage.GetItemGraphics())
                {
                    itemGraphics.PageUnit = GraphicsUnit.Pixel;
                    itemGraphics.InterpolationMode = this._imageQuarity;
                    itemGraphics.SmoothingMode = this._smoothingMode;
                    
                    // The item layer is rebuilt from the panel layer first, so items are drawn
                    // over a fresh background rather than over old items.
                    currentItemImage.DrawPanelImage(itemGraphics, itemDrawBounds, itemDrawBounds);

                    // アイテム描画
                    itemGraphics.SetClip(currentItemImage.GetItemImageClipBounds());
                    DrawItemImageRequest(itemGraphics, currentItemImage.CoordConv, scaleDrawBounds, itemDrawBounds);
                    // The clip is removed before the Graphics is disposed.
                    itemGraphics.ResetClip();
                }                
            }
            finally
            {
                currentItemImage.Unlock();
            }
        }

        /// <summary>
        /// アイテム描画
        /// </summary>
        /// <param name="scaleDrawBounds">描画要求領域</param>
        protected virtual void DrawItemImage(RectangleF scaleDrawBounds)
        {
            //ロック中は描画だけフラグ処理
            if (0 < this._lockCounter)
            {
                // During an update partial requests accumulate as one union rectangle, which
                // EndUpdate redraws in a single call.
                this._lockItemDrowBounds = CoordUtil.Union(this._lockItemDrowBounds, scaleDrawBounds);
                return;
            }

            ImageBuffrer currentItemImage = GetCurrentImageBuffer();

            //描画依頼領域を+α座標取得
            float margin;
            RectangleF scaleOffSiteDrawBounds;
            RectangleF itemOffSidetDrawBounds;
            // The requested area is widened by one item pixel on each side, expressed in scale
            // units; for example if one pixel is 0.5 units, (10,10,20,20) becomes (9.5,9.5,21,21).
            margin = currentItemImage.CoordConv.ConvItemToScaleSize(1);
            scaleOffSiteDrawBounds = new RectangleF(
                scaleDrawBounds.X - margin,
                scaleDrawBounds.Y - margin,
                scaleDrawBounds.Width + (margin + margin),
                scaleDrawBounds.Height + (margin + margin));

            //描画依頼に該当するアイテム座標を取得
            itemOffSidetDrawBounds = currentItemImage.CoordConv.ConvScaleToItemRect(scaleOffSiteDrawBounds);

            try
            {
                currentItemImage.Lock();

                using (Graphics itemGraphics = currentItemImage.GetItemGraphics())
                {
                    itemGraphics.PageUnit = GraphicsUnit.Pixel;
                    itemGraphics.InterpolationMode = this._imageQuarity;
                    itemGraphics.SmoothingMode = this._smoothingMode;
                    
                    //パネルイメージを描画用イメージにコピー
                    currentItemImage.DrawPanelImage(itemGraphics, itemOffSidetDrawBounds, itemOffSidetDrawBounds);
                    
                    // 描画
                    DrawItemImageRequest(itemGraphics, currentItemImage.CoordConv, scaleOffSiteDrawBounds,
                        RectangleF.Intersect(currentItemImage.GetItemImageClipBounds(), itemOffSidetDrawBounds));
                    itemGraphics.ResetClip();
                }
            }
            finally
            {
                // The buffer is unlocked even if a delegate throws, so later redraws and the draw
                // thread are not blocked.
                currentItemImage.Unlock();
            }
        }

        /// <summary>
        /// スクリーン描画
        /// </summary>
        protected virtual RectangleF DrawScreenImage()
        {
            RectangleF boundBounds = Rectangle.Empty;

            // ロック中は作成だけ処理して描画はフラグで判定し最後に処理
            if (0 < this._lockCounter)
            {
                // During an update only the flag is set and an empty rectangle is returned.
                this._lockAllDrawFlag = this._lockAllDrawFlag | SCREEN_IMAGE;
                return boundBounds;
            }

            ImageBuffrer currentItemImage = GetCurrentImageBuffer();

            //描画依頼アイテム座標取得
            PointF scrollItemDrawBounds = currentItemImage.CoordConv.ConvScreenToItemPoint(new PointF(0, 0));

            // 描画コピーサイズを取得
            float copyW = currentItemImage.ImageSize.Width - scrollItemDrawBounds.X;
            // The copy size is what remains of the buffer past the scroll origin, capped at the
            // screen size; for example a 1600-pixel-wide buffer scrolled to item X 300 leaves
            // 1300, capped to an 800 screen width.
            float copyH = currentItemImage.ImageSize.Height - scrollItemDrawBounds.Y;
            if (this._screenSize.Width < copyW)
            {
                copyW = (float)this._screenSize.Width;
            }
            if (this._screenSize.Height < copyH)
            {
                copyH = (float)this._screenSize.Height;
            }

            // Checked after the size calculation; without a screen bitmap nothing is drawn and an
            // empty rectangle is returned.
            if (this._screenImage == null)
            {
                return boundBounds;
            }

            // The lock covers the whole redraw so DrawScreen never copies a half-drawn bitmap.
            lock (this._screenImage)
            
            using (Graphics sg = Graphics.FromImage(this._screenImage))
            {
                sg.PageUnit = GraphicsUnit.Pixel;
                sg.InterpolationMode = this._imageQuarity;
                sg.SmoothingMode = this._smoothingMode;
                // The whole bitmap is cleared first, so any part the buffer cannot supply (copy
                // size zero or negative) shows the background colour.
                sg.Clear(this._backColor);

                if (0 < copyW && 0 < copyH)
                {
                    try
                    {
                        currentItemImage.Lock();

                        // 描画コピー
                        currentItemImage.DrawDrawItemImage(sg,
                            new RectangleF(0, 0, copyW, copyH),
                            new RectangleF(scrollItemDrawBounds.X, scrollItemDrawBounds.Y, copyW, copyH));
                    }
                    finally
                    {
                        currentItemImage.Unlock();
                    }
                }

                // The delegate receives the whole screen both in scale units and in screen pixels
                // and may draw over the copied image; its returned rectangle becomes this method's
                // result.
                RectangleF screenDrawBounds = currentItemImage.CoordConv.ConvScreenToScaleRect(this._screenBounds);
                boundBounds = this.DrawScreenImageRequest(sg, currentItemImage.CoordConv,
                    screenDrawBounds, this._screenBounds);
            }

            return boundBounds;
        }

        /// <summary>
        /// スクリーン描画
        /// </summary>
        protected virtual RectangleF DrawScreenImage(RectangleF scaleDrawBounds)
        {
            RectangleF boundBounds = Rectangle.Empty;
            if (0 < this._lockCounter)
            {
                // During an update partial screen areas are unioned for EndUpdate, and an empty
                // rectangle is returned.
                this._lockScreenDrawBounds = CoordUtil.Union(this._lockScreenDrawBounds, scaleDrawBounds);
                return boundBounds;
            }

            ImageBuffrer itemDrawImage = GetCurrentImageBuffer();

            // The scale area becomes screen pixels, then Inflate grows it by one pixel per side,
            // for example (10,10,20,20) to (9,9,22,22), matching the margin DrawItemImage adds.
            RectangleF screenDrawBounds = itemDrawImage.CoordConv.ConvScaleToScreenRect(scaleDrawBounds);
            // One pixel wider on each side, as DrawItemImage redraws the item image.
            screenDrawBounds.Inflate(1, 1);
            //描画依頼アイテム座標取得
            PointF scrollItemDrawBounds = itemDrawImage.CoordConv.ConvScreenToItemPoint(new Point(0, 0));

            // 描画コピーサイズを取得
            float copyW = itemDrawImage.ImageSize.Width - (scrollItemDrawBounds.X + screenDrawBounds.X);
            // Copy size is measured from the area's own origin inside the buffer and capped at the
            // area's size, so only that part of the buffer is copied.
            float copyH = itemDrawImage.ImageSize.Height - (scrollItemDrawBounds.Y + screenDrawBounds.Y);
            if (screenDrawBounds.Width < copyW)
            {
                copyW = screenDrawBounds.Width;
            }
            if (screenDrawBounds.Height < copyH)
            {
                copyH = screenDrawBounds.Height;
            }

            if (this._screenImage == null)
            {
                return boundBounds;
            }

            lock (this._screenImage)
            //スクリーンイメージ描画・領域初期化
            using (Graphics sg = Graphics.FromImage(this._screenImage))
            {
                sg.PageUnit = GraphicsUnit.Pixel;
                sg.InterpolationMode = this._imageQuarity;
                sg.SmoothingMode = this._smoothingMode;
                // Clipping to the area means the clear and copy below change only that part of the
                // screen bitmap.
                sg.SetClip(screenDrawBounds);
                sg.Clear(this._backColor);

                if (0 < copyW && 0 < copyH)
                {
                    try
                    {
                        itemDrawImage.Lock();

                        itemDrawImage.DrawDrawItemImage(sg,
                            new RectangleF(screenDrawBounds.X, screenDrawBounds.Y, copyW, copyH),
                            new RectangleF(scrollItemDrawBounds.X + screenDrawBounds.X, scrollItemDrawBounds.Y + screenDrawBounds.Y, copyW, copyH));
                    }
                    finally
                    {
                        itemDrawImage.Unlock();
                    }
                }

                // The delegate draws within the same clip, receiving the original scale area and
                // the widened screen area.
                boundBounds = 
                    this.DrawScreenImageRequest(sg, itemDrawImage.CoordConv,
                    scaleDrawBounds, screenDrawBounds);
                sg.ResetClip();
            }
            return boundBounds;
        }

        /// <summary>
        /// スクリーン描画
        /// </summary>
        internal virtual RectangleF DrawScreenImage(RectangleF screenDrawBounds, ScreenBuffer.delegate_DrawScreenImageCallback callback)
        {
            //キャッシュを使用しない直接描画
            RectangleF boundBounds = RectangleF.Empty;
            // Draws with a caller-supplied callback instead of DrawScreenImageRequest, skips the
            // lock-counter check, and does not widen the area.
            ImageBuffrer itemDrawImage = GetCurrentImageBuffer();


            //描画依頼アイテム座標取得
            PointF scrollItemDrawBounds = itemDrawImage.CoordConv.ConvScreenToItemPoint(new PointF(0, 0));
            
            //描画コピーサイズを取得
            float copyW = itemDrawImage.ImageSize.Width - (scrollItemDrawBounds.X + screenDrawBounds.X);
            // Same copy-size rule as the scale-area overload, but screenDrawBounds is already in
            // screen pixels.
            float copyH = itemDrawImage.ImageSize.Height - (scrollItemDrawBounds.Y + screenDrawBounds.Y);
            if (screenDrawBounds.Width < copyW)
            {
                copyW = screenDrawBounds.Width;
            }
            if (screenDrawBounds.Height < copyH)
            {
                copyH = screenDrawBounds.Height;
            }

            if (this._screenImage == null)
            {
                return boundBounds;
            }

            lock (this._screenImage)

            //スクリーンイメージ描画・領域初期化
            using (Graphics sg = Graphics.FromImage(this._screenImage))
            {
                sg.PageUnit = GraphicsUnit.Pixel;
                sg.InterpolationMode = this._imageQuarity;
                sg.SmoothingMode = this._smoothingMode;
                // Only the given screen area is cleared and refilled from the current buffer.
                sg.SetClip(screenDrawBounds);
                sg.Clear(this._backColor);

                if (0 < copyW && 0 < copyH)
                {
                    try
                    {
                        itemDrawImage.Lock();

                        itemDrawImage.DrawDrawItemImage(sg,
                            new RectangleF(screenDrawBounds.X, screenDrawBounds.Y, copyW, copyH),
                            new RectangleF(scrollItemDrawBounds.X + screenDrawBounds.X, scrollItemDrawBounds.Y + screenDrawBounds.Y, copyW, copyH));
                    }
                    finally
                    {
                        itemDrawImage.Unlock();
                    }
                }
                // The clip is removed before the callback, so the callback can draw anywhere on
                // the screen bitmap.
                sg.ResetClip();

                // The callback gets the area converted back to scale coordinates, and its returned
                // rectangle is what UpdateScreenImage pushes.
                boundBounds = callback(sg, itemDrawImage.CoordConv, itemDrawImage.CoordConv.ConvScreenToScaleRect(screenDrawBounds), screenDrawBounds);                		        
            }
            return boundBounds;
        }

        /// <summary>
        /// スクリーン描画
        /// </summary>
        protected virtual void DrawScreen(bool async)
        {
            //ロック中は作成だけ処理して描画はフラグで判定し最後に処理
            if (0 < this._lockCounter)
            {
                // During an update nothing is pushed; the EndUpdate flush ends with
                // UpdateScreenImage, which pushes the result.
                return;
            }

            if (this._screenImage == null)
            {
                return;
            }

            // Pushes the entire screen area to the owner.
            DrawScreenRequest(this._screenBounds, async);
        }

        /// <summary>
        /// スクリーン描画
        /// </summary>
        protected virtual void DrawScreen(RectangleF screenDrawBounds, bool async)
        {
            //ロック中は作成だけ処理して描画はフラグで判定し最後に処理
            if (0 < this._lockCounter)
            {
                return;
            }

            if (this._screenImage == null)
            {
                return;
            }

            ImageBuffrer currentItemImage = GetCurrentImageBuffer();

            // The pushed area is clipped to the screen bitmap's bounds.
            RectangleF boundBounds = RectangleF.Intersect(this._screenBounds, screenDrawBounds);

            this.DrawScreenRequest(boundBounds, async);
        }
        #endregion
        #endregion

        #region Dispose
        /// <summary>
        /// インスタンスを破棄する
        /// </summary>
        public void Dispose()
        {
            // このメソッドは呼ばれた順序によれず一回だけ呼び出されるべきです。
            Dispose(true);

            // ファイナライザの呼び出しを抑止します。
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// インスタンスを破棄する
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // 使用中のステートフルオブジェクトのファイナライザと競合状態を
                    // 避けるため、ここに解放処理を記述します。

                    try
                    {
                        // The end flag is set before Set so the woken thread leaves its loop; Join
                        // waits up to three seconds for it to finish.
                        if (this._drawItemImageThread != null)
                        {
                            this._drawPanelImageThreadEndFlag = true;
                            this._drawItemAutoResetEvent.Set();

                            this._drawItemImageThread.Join(3000);
                        }
                    }
                    catch
                    {
                    }

                    if (this._imageBufferList != null)
                    {
                        foreach (ImageBuffrer imageBuffer in this._imageBufferList)
                        {
                            // Every buffer is disposed after the thread has been asked to stop.
                            imageBuffer.Dispose();
                        }
                    }
                    if (this._screenImage != null)
                    {
                        this._screenImage.Dispose();
                    }
                }
            }

            // Fields are cleared on both the Dispose and finalizer paths, and disposed is set so a
            // second call skips the release block.
            this._screenImage = null;
            this._imageBufferList = null;
            this._drawItemImageThread = null;

            this.disposed = true;
        }

        #endregion
    }
}
