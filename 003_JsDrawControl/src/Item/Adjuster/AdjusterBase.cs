/*
 * Base class for an item's handle (adjuster). It keeps the handle's position in its parent item's
 * relative space, hit-tests and clamps mouse points, works out the area a repaint of the handle
 * needs, and raises Paint, PaintFrame and MoveAdjuster. A drag is driven through the internal Do
 * methods: DoStartAdjusterMove, then DoMoveAdjuster and DoPaintFrame while the mouse moves, then
 * DoCommitAdjusterMove or DoCancelAdjusterMove. Each Do method calls a virtual hook that
 * subclasses override, and the base start, commit and cancel hooks do nothing. Contains and
 * GetDrawBounds go through the parent item's coordinate conversions, so Parent must be set before
 * they are called. Dispose disposes the two DrawDataSet instances the adjuster holds.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using JsDrawControl.Util;
using JsDrawControl.Panel;
using JsDrawControl.ShortCut;
using JsDrawControl.DataSet;
using JsDrawControl.Item.Adjuster.EventArgs;

namespace JsDrawControl.Item.Adjuster
{
    /// <summary>
    /// アイテムの調整点情報かつ調整点描画をサポートするクラスです。
    /// </summary>
    public abstract class AdjusterBase : IAdjuster, ICloneable, IDisposable
    {
        #region "定数定義"
        /// <summary>
        /// 調整点の大きさを定義します。
        /// </summary>
        protected const int ADJUSTER_SIZE = DefaultValue.SELECTOR_RADIUS + DefaultValue.SELECTOR_RADIUS - 1;
        /// <summary>
        /// 調整点の中心を定義します。
        /// </summary>
        protected const int ADJUSTER_CENTER = DefaultValue.SELECTOR_RADIUS;
        #endregion

        #region "メンバ変数"
        /// <summary>
        /// 名称
        /// </summary>
        protected string _name;

        /// <summary>
        /// この調整点に紐づくアイテム
        /// </summary>
        protected IDrawItem _parent;

        /// <summary>
        /// 拡張データ
        /// </summary>
        protected object _tag;

        /// <summary>
        /// 調整処理時に使用されます
        /// 調整点の現在位置
        /// </summary>
        protected PointF _adjusterPoint;

        /// <summary>
        /// 選択点
        /// この座標が調整点の中心になります
        /// </summary>
        protected PointF _selectPoint;

        /// <summary>
        /// 移動領域
        /// </summary>
        protected RectangleF _moveBounds;

        /// <summary>
        /// 調整点タイプ
        /// </summary>
        protected AdjusterType _adjusterType;

        /// <summary>
        /// 調整点の描画設定
        /// </summary>
        protected DrawDataSet _adjusterDrawDataSet;

        /// <summary>
        /// 調整点ロック時の描画設定
        /// </summary>
        protected DrawDataSet _lockAdjusterDrawDataSet;

        /// <summary>
        /// 調整点を丸ポイントに寄せ込む場合、<code>true</code>
        /// </summary>
        protected bool _isOptimizePanelPoint;

        /// <summary>
        /// 有効、無効
        /// </summary>
        protected bool _enabled;

        /// <summary>
        /// 調整点移動量
        /// </summary>
        protected SizeF _moveLength;

        /// <summary>
        /// 操作開始時の選択枠の論理描画範囲を保持します。
        /// </summary>
        protected RectangleF _saveSelectedItemRect;
        #endregion

        #region "イベント"

        /// <summary>
        /// 調整点描画イベントが発生した場合に通知。
        /// </summary>
        public event AdjusterPaint_EventHandler Paint;

        /// <summary>
        /// 調整点移動枠描画イベントが発生した場合に通知。
        /// </summary>
        public event AdjusterPaintFrame_EventHandler PaintFrame;

        /// <summary>
        /// 調整点移動処理を発生させる場合に通知。
        /// </summary>
        public event MoveAdjuster_EventHander MoveAdjuster;
        #endregion

        /// <summary>
        /// 引数無のコンストラクタ。
        /// 呼出し元で プロパティ で、parent を設定する必要があります。
        /// </summary>
        public AdjusterBase()
        {
            // Defaults are no parent, the Free handle type, enabled, and the snapping flag on.
            // Contains, GetMovePoint and GetDrawBounds all dereference the parent, so it must be
            // assigned through Parent before any of them runs.
            _parent = null;
            _tag = null;
            _adjusterType = AdjusterType.Free;

            _adjusterPoint = new PointF();
            _moveBounds = new RectangleF();

            _isOptimizePanelPoint = true;
            _name = string.Empty;
            _enabled = true;

            _moveLength = new SizeF();
            _saveSelectedItemRect = new RectangleF();

            // Normal handles draw as a white-filled shape with a 1-unit black, round-capped
            // outline; subclasses may recolour this instance after base construction, as
            // ResizeAdjuster does.
            _adjusterDrawDataSet = new DrawDataSet(
                new LineDataSet(1, System.Drawing.Color.Black, PenStyle.Solid, PenCap.Round),
                new FillDataSet(System.Drawing.Color.White, System.Drawing.Color.Transparent, BrushStyle.Solid)
            );
            // Locked handles use the same outline over a light gray fill; DrawLockAdjuster also
            // draws a cross over them.
            _lockAdjusterDrawDataSet = new DrawDataSet(
                new LineDataSet(1, System.Drawing.Color.Black, PenStyle.Solid, PenCap.Round),
                new FillDataSet(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, BrushStyle.Solid)
            );
        }

        /// <summary>
        /// フィールド情報を指定して、新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="parent">操作対象のアイテム</param>
        /// <param name="name">識別子</param>
        public AdjusterBase(IDrawItem parent, string name)
            : this()
        {
            // The parameterless constructor runs first, so all of its defaults are in place before
            // parent and name are stored.
            _parent = parent;
            _name = name;
        }

        #region "プロパティ"
        /// <summary>
        /// 名称を取得、設定します。
        /// </summary>
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// 所属先クラスを取得、設定します。
        /// </summary>
        public virtual IDrawItem Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// 拡張データを取得、設定します。
        /// </summary>
        public virtual object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        /// <summary>
        /// ハンドルが移動させるアイテムの座標番号を取得、設定します。
        /// 番号は拡張データ(Tag)に保持します(座標番号を持たないハンドルは-1)。
        /// </summary>
        public virtual int PointIndex
        {
            get
            {
                // The index lives in Tag as a boxed int. Any other Tag value, including null,
                // reads back as -1, and assigning PointIndex replaces whatever Tag held.
                return (_tag is int) ? (int)_tag : -1;
            }
            set
            {
                _tag = value;
            }
        }

        /// <summary>
        /// 調整点位置を取得、設定します。
        /// </summary>
        public virtual PointF AdjusterPoint
        {
            get
            {
                return _adjusterPoint;
            }
            set
            {
                _adjusterPoint = value;
            }
        }

        /// <summary>
        /// 選択点位置を取得、設定します。
        /// </summary>
        public virtual PointF SelectPoint
        {
            get
            {
                return _selectPoint;
            }
            set
            {
                _selectPoint = value;
            }
        }

        /// <summary>
        /// 調整点移動領域を取得、設定します。
        /// </summary>
        public virtual RectangleF MoveBounds
        {
            get
            {
                return _moveBounds;
            }
            set
            {
                _moveBounds = value;
            }
        }

        /// <summary>
        /// 調整点種別を取得、設定します。
        /// </summary>
        public virtual AdjusterType AdjusterType
        {
            get
            {
                return _adjusterType;
            }
            set
            {
                _adjusterType = value;
            }
        }

        /// <summary>
        /// 描画設定を取得、設定します。
        /// </summary>
        public virtual DrawDataSet AdjusterDrawDataSet
        {
            get
            {
                return _adjusterDrawDataSet;
            }
            set
            {
                _adjusterDrawDataSet = value;
            }
        }

        /// <summary>
        /// 調整点ロック時の描画設定を取得、設定します。
        /// </summary>
        public virtual DrawDataSet LockAdjusterDrawDataSet
        {
            get
            {
                return _lockAdjusterDrawDataSet;
            }
            set
            {
                _lockAdjusterDrawDataSet = value;
            }
        }

        /// <summary>
        /// 調整点を最適な位置に寄せ込む設定を取得、設定します。
        /// </summary>
        public virtual bool IsForcedPanelPoint
        {
            get
            {
                // This is the public face of _isOptimizePanelPoint, which starts as true.
                return _isOptimizePanelPoint;
            }
            set
            {
                _isOptimizePanelPoint = value;
            }
        }

        /// <summary>
        /// 有効、無効を取得、設定します。
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        /// <summary>
        /// 対象アイテムの移動量を取得、設定します。
        /// </summary>
        public virtual SizeF MoveLength
        {
            get
            {
                return _moveLength;
            }
            set
            {
                _moveLength = value;
            }
        }

        /// <summary>
        /// 対象アイテムの使用列論理描画領域を取得、設定します。
        /// </summary>
        public virtual RectangleF SaveSelectedItemRect
        {
            get
            {
                return _saveSelectedItemRect;
            }
            set
            {
                _saveSelectedItemRect = value;
            }
        }
        #endregion

        #region "調整点イベント ※原則、下記契機で発生する"
        /*
         * ① 調整点操作開始時
         * ② 調整点中時
         * ③ 調整点操作完了時
         * ④ 調整点操作取消時
         * 
         * 上記処理は、DoXXXXXX から保証される
         */

        /// <summary>
        /// 調整点描画処理
        /// </summary>
        /// <param name="itemGraphics">調整点描画先Scale＆Offset調整済</param>
        /// <param name="coordConv">座標変換(可能であれば使用して)</param>
        internal void DoPaint(Graphics itemGraphics, CoordConverter coordConv)
        {
            // Wraps the graphics and converter and forwards them to the virtual OnPaint, so a
            // subclass draws in its override and Paint subscribers run only when that override
            // calls the base.
            var ee = new AdjusterPaintEventArgs(itemGraphics, coordConv);
            OnPaint(ee);
        }

        /// <summary>
        /// 調整点移動枠描画処理
        /// </summary>
        /// <param name="screenGraphics">調整点枠描画先Scale＆Offset調整済</param>
        /// <param name="coordConv">座標変換(可能であれば使用して)</param>
        /// <param name="frameDrawDataSet">枠の描画設定</param>
        /// <param name="selectedItemRect">アイテム操作開始時の選択枠描画領域（操作空間）</param>
        /// <param name="mouseDownPoint">マウスDOWN時の座標(操作空間)</param>
        /// <param name="mouseLocation">マウス移動中座標(操作空間)</param>
        /// <param name="shortCut">ショートカット管理</param>
        /// <returns>描画した最大範囲(100%の論理空間)</returns>
        internal System.Drawing.RectangleF DoPaintFrame(Graphics screenGraphics, CoordConverter coordConv, DrawDataSet frameDrawDataSet, RectangleF selectedItemRect, PointF mouseDownPoint, PointF mouseLocation, ShortCutManager shortCut)
        {
            // The arguments are built with Rectangle.Empty as their bounds value, and
            // ee.DrawBounds is returned as it stands after OnPaintFrame. The reported area
            // therefore comes from whatever the override or the PaintFrame handlers set on the
            // arguments.
            var ee = new AdjusterPaintFrameEventArgs(screenGraphics, coordConv, frameDrawDataSet, selectedItemRect, mouseDownPoint, mouseLocation, System.Drawing.Rectangle.Empty, shortCut);
            OnPaintFrame(ee);
            return ee.DrawBounds;
        }

        /// <summary>
        /// 調整点操作開始時に動作します。
        /// </summary>
        /// <param name="selectedItemsRect">アイテム操作開始時の選択枠描画領域（操作空間）</param>
        internal virtual void DoStartAdjusterMove(RectangleF selectedItemsRect)
        {
            // Each Do method is a thin internal entry point over a protected hook. The base hooks
            // are empty, so nothing happens at drag start, commit or cancel unless a subclass
            // overrides them.
            BeginAdjusterMove(selectedItemsRect);
        }

        /// <summary>
        /// 調整点操作完了時に動作します。
        /// </summary>
        internal virtual void DoCommitAdjusterMove()
        {
            CommitAdjusterMove();
        }

        /// <summary>
        /// 調整点操作取消時に動作します。
        /// </summary>
        internal virtual void DoCancelAdjusterMove()
        {
            RollbackAdjusterMove();
        }

        /// <summary>
        /// 調整点移動時の処理
        /// </summary>
        /// <param name="panel">パネル</param>
        /// <param name="coordConv">座標変換(可能であれば使用して)</param>
        /// <param name="startPoint">移動開始座標(論理空間)</param>
        /// <param name="endPoint">移動後座標(論理空間)</param>
        /// <param name="shortCut">ショートカット管理</param>
        internal virtual void DoMoveAdjuster(IDrawPanel panel, CoordConverter coordConv, PointF startPoint, PointF endPoint, ShortCutManager shortCut)
        {
            // The base version ignores panel and shortCut and passes only the converter and the
            // two logical points on to OnMoveAdjuster; overrides can make use of the rest.
            OnMoveAdjuster(new MoveAdjusterEventArgs(coordConv, startPoint, endPoint));
        }
        #endregion

        #region "内部メソッド"
        /// <summary>
        /// マウスポインタがこのアイテムの領域に含まれているかを判断します
        /// </summary>
        /// <param name="coordConv">座標変換</param>
        /// <param name="scalePoint">マウスポイント</param>
        /// <returns>True(含まれている)</returns>
        public virtual bool Contains(CoordConverter coordConv, PointF scalePoint)
        {
            // The mouse point is mapped into the parent's relative space, which is the space
            // _selectPoint is kept in, so any transform the parent applies is undone before the
            // box test.
            var pp = _parent.ConvAbsoluteToRelativePoint(scalePoint);

            // Screen pixel sizes are converted to scale units so the hit box stays the same size
            // on screen at any zoom. ADJUSTER_CENTER is 4 and ADJUSTER_SIZE is 4 + 4 - 1 = 7.
            var offset = coordConv.ConvScreenToScaleSize(ADJUSTER_CENTER);
            var size = coordConv.ConvScreenToScaleSize(ADJUSTER_SIZE);

            // On each axis the box runs from 4 pixels before the select point to 3 pixels after
            // it, so it is not exactly centred. RectangleF.Contains includes the left and top
            // edges but excludes the right and bottom ones.
            var ptr = new RectangleF(
                _selectPoint.X - offset,
                _selectPoint.Y - offset,
                size,
                size
            );

            return ptr.Contains(pp);
        }

        /// <summary>
        /// マウスから指定された座標に移動します
        /// </summary>
        /// <param name="coordConv">座標変換</param>
        /// <param name="scalePoint">マウスの座標</param>
        /// <returns>移動量</returns>
        public virtual PointF GetMovePoint(CoordConverter coordConv, PointF scalePoint)
        {
            // pp is the point tested against MoveBounds and mp is the result. When no bounds are
            // set, the mouse point comes back unchanged.
            var pp = scalePoint;   //移動したマウス座標

            var mp = scalePoint;   //移動できない場合に移動後とする座標
            // Only an item that itself has a parent is converted into relative space; for a
            // top-level item the bounds are compared with the incoming scale coordinates directly.
            if (_parent.Parent != null)
            {
                pp = _parent.ConvAbsoluteToRelativePoint(scalePoint);
            }

            // RectangleF.Empty means no limit. A zero-size rectangle at the origin also equals
            // Empty, so it disables clamping as well.
            if (_moveBounds != RectangleF.Empty)
            {
                mp = pp;
                // Each axis is clamped on its own and the edges are inclusive. With bounds (0, 0,
                // 100, 50), the point (120, -10) becomes (100, 0), while (30, 20) stays as it is.
                if (_moveBounds.Left <= pp.X && pp.X <= _moveBounds.Right)
                {
                    mp.X = pp.X;
                }
                else if (pp.X < _moveBounds.Left)
                {
                    mp.X = _moveBounds.Left;
                }
                else
                {
                    mp.X = _moveBounds.Right;
                }
                if (_moveBounds.Top <= pp.Y && pp.Y <= _moveBounds.Bottom)
                {
                    mp.Y = pp.Y;
                }
                else if (pp.Y < _moveBounds.Top)
                {
                    mp.Y = _moveBounds.Top;
                }
                else
                {
                    mp.Y = _moveBounds.Bottom;
                }

                // The clamped point is mapped back to absolute space, so the caller gets
                // coordinates in the same space it passed in.
                if (_parent.Parent != null)
                {
                    mp = _parent.ConvRelativeToAbsolutePoint(mp);
                }
            }
            return mp;
        }

        /// <summary>
        /// 描画領域を取得します。
        /// </summary>
        /// <returns>このアイテムを描くのに必要な領域</returns>
        public virtual RectangleF GetDrawBounds(CoordConverter coordConv)
        {
            // The padding is the half-size 4, plus the outline width truncated to an int, plus 2
            // screen pixels, converted to scale units. With a 1-pixel outline that is 7 pixels on
            // each side of the select point, so the square is 14 pixels wide on screen.
            RectangleF ret = new RectangleF();

            //①調整点範囲
            float drawRange =
                coordConv.ConvScreenToScaleSize(
                   ADJUSTER_CENTER + (int)this.AdjusterDrawDataSet.LineDataSet.Width + 2);
            ret = new RectangleF(_selectPoint.X - drawRange, _selectPoint.Y - drawRange, drawRange + drawRange, drawRange + drawRange);
            // The square's four corners are converted from relative to absolute space and their
            // bounding rectangle is taken. A transformed parent still yields an axis-aligned box
            // that covers the whole handle.
            ret = CoordUtil.ConvPointsToRect(_parent.ConvRelativeToAbsolutePoints(CoordUtil.ConvRectToPoints(ret)));

            return ret;
        }
        #endregion

        #region "内部イベント"
        /// <summary>
        /// 調整点描画時に通知を行います。
        /// </summary>
        /// <param name="e">調整点描画時のパラメータ</param>
        protected virtual void OnPaint(AdjusterPaintEventArgs e)
        {
            // The event is raised only when there is a subscriber; overrides that draw the handle
            // call this base so subscribers run afterwards.
            if (this.Paint != null)
            {
                this.Paint(this, e);
            }
        }

        /// <summary>
        /// 調整点を描画します。
        /// </summary>
        /// <param name="e">対象空間</param>
        /// <param name="rect">調整点長方形</param>
        protected virtual void DrawAdjuster(Graphics e, RectangleF rect)
        {
            // Draws the handle as an ellipse that fills rect, using the normal style.
            DrawUtil.FillEllipse(e, _adjusterDrawDataSet, rect);
        }

        /// <summary>
        /// 調整点を描画します。
        /// </summary>
        /// <param name="e">対象空間</param>
        /// <param name="rect">調整点長方形</param>
        protected virtual void DrawLockAdjuster(Graphics e, RectangleF rect)
        {
            // The ellipse is filled with the locked style and then crossed by two diagonals inset
            // 1.5 units from each corner of rect.
            DrawUtil.FillEllipse(e, _lockAdjusterDrawDataSet, rect);
            DrawUtil.DrawLine(e, _lockAdjusterDrawDataSet.LineDataSet,
                new PointF(rect.Left + 1.5f, rect.Top + 1.5f), new PointF(rect.Right - 1.5f, rect.Bottom - 1.5f));
            DrawUtil.DrawLine(e, _lockAdjusterDrawDataSet.LineDataSet,
                new PointF(rect.Left + 1.5f, rect.Bottom - 1.5f), new PointF(rect.Right - 1.5f, rect.Top + 1.5f));
        }
        #endregion

        #region "調整点基本イベント"
        /// <summary>
        /// 調整マウス移動枠描画時に通知を行います。
        /// 移動枠表示が不要の場合、このメソッドは動作しません。
        /// </summary>
        /// <param name="e">調整点移動枠描画時のパラメータ</param>
        protected virtual void OnPaintFrame(AdjusterPaintFrameEventArgs e)
        {
            // With no PaintFrame subscriber and no override, nothing is drawn, and DoPaintFrame
            // returns the bounds the arguments were built with.
            if (this.PaintFrame != null)
            {
                this.PaintFrame(this, e);
            }
        }

        /// <summary>
        /// 調整点にマウスが乗った場合に マウスカーソル 種別を変更します。
        /// </summary>
        /// <param name="mouseDown">true:左ボタン押下状態</param>
        /// <returns>変更後のマウスカーソル</returns>
        public virtual Cursor GetCursor(bool mouseDown)
        {
            // The base handle shows the default cursor whatever the value of mouseDown;
            // ResizeAdjuster overrides this to show direction arrows.
            return CursorUtil.GetCursor(CursorType.Default);
        }

        /// <summary>
        /// 調整点移動操作を開始します
        /// </summary>
        /// <param name="selectedItemRect">アイテム操作開始時の選択枠描画領域（操作空間）</param>
        protected virtual void BeginAdjusterMove(RectangleF selectedItemRect)
        {
            //処理無し
        }

        /// <summary>
        /// 調整点移動確定を行います。
        /// </summary>
        protected virtual void CommitAdjusterMove()
        {
            //処理無し
        }

        /// <summary>
        /// 調整点移動キャンセルを行います。
        /// </summary>
        protected virtual void RollbackAdjusterMove()
        {
            //処理無し
        }

        /// <summary>
        /// 調整点移動時に通知を行います。
        /// </summary>
        /// <param name="e">調整点移動情報</param>
        protected virtual void OnMoveAdjuster(MoveAdjusterEventArgs e)
        {
            // The move is handed to MoveAdjuster subscribers. The base code does not change its
            // own select point or its parent in response.
            if (this.MoveAdjuster != null)
            {
                this.MoveAdjuster(this, e);
            }
        }
        #endregion

        #region "共通処理"
        /// <summary>
        /// クローンを作成して戻します
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // CreateInstance needs a public parameterless constructor on the runtime type, so each
            // subclass must keep one. The defaults that constructor sets are then overwritten
            // field by field below.
            AdjusterBase xClone = (AdjusterBase)System.Activator.CreateInstance(this.GetType());

            xClone.Name = this._name;
            // Parent and Tag are shared with the source rather than cloned, so the clone works on
            // the same item.
            xClone.Parent = this._parent;
            xClone.Tag = this._tag;
            xClone.AdjusterPoint = this._adjusterPoint;
            xClone.SelectPoint = this._selectPoint;
            xClone.MoveBounds = this._moveBounds;
            xClone.AdjusterType = this._adjusterType;
            // The draw settings are cloned rather than shared, because Dispose disposes the
            // instances each adjuster holds. MoveLength, SaveSelectedItemRect and event
            // subscribers are not carried over, so the clone keeps its constructor defaults for
            // them.
            xClone.AdjusterDrawDataSet = (_adjusterDrawDataSet.Clone()) as DrawDataSet;
            xClone.LockAdjusterDrawDataSet = (_lockAdjusterDrawDataSet.Clone()) as DrawDataSet;
            xClone.IsForcedPanelPoint = this._isOptimizePanelPoint;
            xClone.Enabled = this._enabled;

            return xClone;
        }

        /// <summary>
        /// Disposeメソッドが呼び出されたか
        /// </summary>
        protected bool disposed = false;

        /// <summary>
        /// リソースを破棄する
        /// </summary>
        public void Dispose()
        {
            // Dispose(bool) does the work only once; later calls change nothing.
            Dispose(true);
            // このオブジェクトは解放されたのでファイナライザの呼び出しは不要
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 継承先でリソースを破棄できるようにしている
        /// </summary>
        /// <param name="disposing">Dispose()で解放する場合はTrue、デストラクタで破棄する場合はFalseが指定される</param>
        protected virtual void Dispose(bool disposing)
        {
            // まだ、Dispose()していない場合
            if (!this.disposed)
            {
                // disposing：Dispose()で破棄する場合はTrue、デストラクタでの場合はFalseが指定される
                if (disposing)
                {
                    // 自分が保持するマネージリソースの開放
                    if (_adjusterDrawDataSet != null) { _adjusterDrawDataSet.Dispose(); }
                    if (_lockAdjusterDrawDataSet != null) { _lockAdjusterDrawDataSet.Dispose(); }
                }

                // These fields are cleared whether disposing is true or false. After disposal, any
                // call that uses the parent or the draw settings fails with a null reference.
                _adjusterDrawDataSet = null;
                _lockAdjusterDrawDataSet = null;
                _parent = null;
            }
            // Dispose()で解放したのでTrueにする
            this.disposed = true;
        }
        #endregion
    }
}
