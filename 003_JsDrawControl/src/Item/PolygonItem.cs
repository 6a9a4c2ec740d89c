/*
 * Implements a closed, fillable polygon item whose outline is one flat cubic Bezier point list.
 * Anchors sit at every third index; the point after an anchor is its outgoing control, the point
 * before it is its incoming control, and the last entry repeats the first anchor. OnPlace builds
 * that list from the clicked vertices. The ItemPoints setter then derives the item rectangle,
 * selectors, bounds and repaint area from it, while the ItemRect, Location and Size setters scale
 * or shift the same array. Painting fills the closed curve, clips an optional image to it and
 * draws text in the padded rectangle. Point editing shares the _edit* fields: GetEditCursor
 * hit-tests on hover, mouse down turns the hit into the selection, and MovePoint, AddPoint and
 * RemovePoint build new arrays that SetItemPoints commits.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Linq;
using System.Runtime.Serialization;

using JsDrawControl.IO;
using JsDrawControl.DataSet;
using JsDrawControl.Panel;
using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item
{
    /// <summary>
    /// ポリゴンアイテムクラス
    /// </summary>
    [Serializable]
    public class PolygonItem : DrawItemBase, ITextItem, JsDrawControl.IO.ISerializable, System.Runtime.Serialization.ISerializable, IEditable
    {
        // アジャスタ中心ポイント
        protected const int ADJUSTER_CENTER = 4;
        // アジャスタサイズ
        protected const int ADJUSTER_SIZE = 7;

        #region フィールド

        /// <summary>
        /// アイテムのポイント
        /// </summary>
        protected PointF[] _itemPoints;

        /// <summary>
        /// アイテム描画データセット
        /// </summary>
        protected DrawDataSet _drawDataSet;
        /// <summary>
        /// ◎テキストデータセット
        /// </summary>
        protected TextDataSet _textDataSet;
        /// <summary>
        /// ◎アイテムイメージデータセット
        /// </summary>
        protected ImageDataSet _imageDataSet;
      
        /// <summary>
        /// ◎テキスト
        /// </summary>
        protected string _text;

        ////////// 以下 Save or Work用////////////////////


        /// <summary>
        /// セーブ用アイテムのポイント
        /// </summary>
        protected PointF[] _saveItemPoints;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PolygonItem()
            : base()
        {

        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataReader"></param>
        public PolygonItem(IDataReader dataReader)
            : base(dataReader)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PolygonItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// メンバ変数初期化
        /// </summary>
        protected override void Initialize()
        {
            _itemPoints = new PointF[0];

            // Default look of a new polygon: a 0.5-wide black solid outline with round caps over a
            // solid white fill. Text is black with no outline width, zero margins and centered
            // alignment, and the image data set starts empty, so OnPaint takes the plain fill path
            // until an image is assigned.
            _drawDataSet = new DrawDataSet(new LineDataSet(0.5f, Color.Black, PenStyle.Solid, PenCap.Round),
                                           new FillDataSet(Color.White, Color.Gray, BrushStyle.Solid));
            _textDataSet = new TextDataSet(new LineDataSet(0, Color.Black, PenStyle.Solid, PenCap.Round),
                                           new FillDataSet(Color.Black, Color.Gray, BrushStyle.Solid), new Font("MS UI Gothic", 10f), new MarginsF(0, 0, 0, 0), StringAlignment.Center);
            _imageDataSet = new ImageDataSet();

            // The item's own text starts empty. UpdateBounds and OnPaint test the inherited text
            // with IsNullOrEmpty, so no text margin is added and no text is drawn until one is
            // set.
            _text = string.Empty;

            _itemPoints = null;

            base.Initialize();

            // These four assignments come after base.Initialize() and set the status and the draw,
            // image and text modes that the later InheritanceDataSet.GetDrawDataSet,
            // GetTextDataSet and GetText calls use to pick the effective values.
            _inheritanceDataSet.Status = InheritanceStatus.Default;
            _inheritanceDataSet.DrawDataSet = InheritanceDrawDataSet.Default;
            _inheritanceDataSet.ImageDataSet = InheritanceImageDataSet.Default;
            _inheritanceDataSet.TextDataSet = InheritanceTextDataSet.Default;


            // Enables custom editing for this item; the OnEdit* overrides later in this class
            // carry out the point editing.
            CanCustomEdit = true;
        }

        /// <summary>
        /// イベントハンドラ設定
        /// </summary>
        protected override void SetEventHandle()
        {
            // After the base hooks, the item subscribes to the three data sets it created in
            // Initialize. The DrawDataSet, TextDataSet and ImageDataSet setters later move these
            // subscriptions whenever a data set is replaced.
            base.SetEventHandle();

            _drawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
            _textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
            _imageDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PolygonItem()
        {
            // The finalizer passes false, so Dispose skips _imageDataSet.Dispose() and only clears
            // the field references before calling the base.
            this.Dispose(false);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// アイテムを配置する方向を取得します
        /// </summary>
        public override PlaceStyle PlaceStyle
        {
            // Fixed for this class; the value does not depend on any field.
            get { return PlaceStyle.Polygon; }
        }

        /// <summary>
        /// アイテムの矩形を取得または設定します。
        /// </summary>
        [Category("アイテム")]
        [Description("アイテムの矩形を取得または設定します。")]
        public override RectangleF ItemRect
        {
            get
            {
                return base.ItemRect;
            }
            set
            {
                // Maps every point from the old rectangle into the new one, scaling each axis by
                // the size ratio. Example: old rect (0,0,10,10) and new rect (5,5,20,10) give wp =
                // 2 and hp = 1, so the point (10,5) becomes (5 + 10*2, 5 + 5*1) = (25,10).
                if (_itemRect != value)
                {
                    float wp = 1;
                    float hp = 1;
                    // A zero or negative width on either side leaves the ratio at 1, which avoids
                    // a division by zero; the points are then only shifted on that axis, not
                    // stretched.
                    if (0 < value.Width && 0 < _itemRect.Width)
                    {
                        wp = value.Width / _itemRect.Width;
                    }
                    if (0 < value.Height && 0 < _itemRect.Height)
                    {
                        hp = value.Height / _itemRect.Height;
                    }
                    if (_itemPoints != null)
                    {
                        for (int i = 0; i < _itemPoints.Length; i++)
                        {
                            _itemPoints[i] = new PointF(value.X + (_itemPoints[i].X - _itemRect.X) * wp, value.Y + (_itemPoints[i].Y - _itemRect.Y) * hp);
                        }
                    }
                    // The loop above measures each point against the old _itemRect, so the points
                    // must be mapped before the base setter receives the new rectangle.
                    base.ItemRect = value;
                }
            }
        }

        /// <summary>
        /// アイテムの位置を取得または設定します
        /// </summary>
        [Category("アイテム")]
        [TypeConverterAttribute(typeof(JsDrawControl.PropertyConverter.PointF_PropertyConverter))]
        [Description("アイテムの位置を取得または設定します。")]
        public override PointF Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                // A pure translation: each point keeps its offset from the current rectangle's
                // top-left corner. Example: rect at (10,10), point (15,20) and new location
                // (30,10) give (30 + 5, 10 + 10) = (35,20).
                if (this.Location != value)
                {
                    if (_itemPoints != null)
                    {
                        for (int i = 0; i < _itemPoints.Length; i++)
                        {
                            _itemPoints[i] = new PointF(value.X + (_itemPoints[i].X - base.ItemRect.X), value.Y + (_itemPoints[i].Y - base.ItemRect.Y));
                        }
                    }
                    base.Location = value;
                }
            }
        }


        /// <summary>
        /// アイテムのサイズを取得または設定します。
        /// </summary>
        [Category("アイテム")]
        [TypeConverterAttribute(typeof(JsDrawControl.PropertyConverter.SizeF_PropertyConverter))]
        [Description("アイテムのサイズを取得または設定します。")]
        public override SizeF Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                // Scales the points about the rectangle's top-left corner, which stays fixed.
                // Example: rect (0,0,10,20) resized to (30,20) gives wp = 3 and hp = 1, so the
                // point (4,10) becomes (12,10). A non-positive width or height keeps that ratio at
                // 1.
                if (this.Size != value)
                {
                    float wp = 1;
                    float hp = 1;
                    if (0 < value.Width && 0 < _itemRect.Width)
                    {
                        wp = value.Width / _itemRect.Width;
                    }
                    if (0 < value.Height && 0 < _itemRect.Height)
                    {
                        hp = value.Height / _itemRect.Height;
                    }
                    if (_itemPoints != null)
                    {
                        for (int i = 0; i < _itemPoints.Length; i++)
                        {
                            _itemPoints[i] = new PointF(_itemRect.X + (_itemPoints[i].X - _itemRect.X) * wp, _itemRect.Y + (_itemPoints[i].Y - _itemRect.Y) * hp);
                        }
                    }
                    base.Size = value;
                }
            }
        }

        /// <summary>
        /// アイテムのポイントを取得または設定します
        /// </summary>
        [Category("アイテム")]
        [Description("アイテムのポイントを取得または設定します")]
        public virtual PointF[] ItemPoints
        {
            get
            {
                return _itemPoints;
            }
            set
            {
                // Arrays with fewer than three entries are ignored silently, with no event and no
                // repaint. A null value throws here, because Length is read first.
                if (3 <= value.Length)
                {
                    PointF[] saveValue = _itemPoints;

                    // The old refresh area is captured before the swap. It is later united with
                    // the new one, so the repaint covers both where the shape was and where it now
                    // is.
                    RectangleF oldRect = GetRefleshBounds();
                    // The setter stores the caller's array reference itself; SetItemPoints and the
                    // edit methods therefore always pass a freshly built array.
                    _itemPoints = value;

                    // The item rectangle is always derived from the Bezier points here, never the
                    // other way round. The spin point, bounds, selectors and adjusters below are
                    // all recomputed from this new rectangle, in that order.
                    _itemRect = CoordUtil.ConvBeziersToRect(_itemPoints);

                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());

                    // The change event carries both the new and the previous array, so a listener
                    // can restore the old shape by assigning the old array back.
                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ItemPoints", new DataBox(value), new DataBox(saveValue)));

                    Reflesh(oldRect);
                }
            }
        }

        /// <summary>
        /// アイテムの描画データセットを取得または設定します。
        /// </summary>
        [Category("描画")]
        [Description("アイテムの描画データセットを取得または設定します。")]
        public virtual DrawDataSet DrawDataSet
        {
            get
            {
                return _drawDataSet;
            }
            set
            {
                // Null-aware equality: two nulls count as equal, and otherwise the current set's
                // Equals decides. An equal value therefore causes no event and no resubscription.
                if (!(_drawDataSet == null ? value == null : _drawDataSet.Equals(value)))
                {
                    if (_drawDataSet != null)
                    {
                        // The handler is detached from the outgoing set so that later edits to it
                        // no longer repaint or raise events on this item.
                        _drawDataSet.PropertyChanged -= drawDataSet_PropertyChanged;
                    }

                    DrawDataSet saveValue = _drawDataSet;

                    RectangleF oldRect = GetRefleshBounds();
                    _drawDataSet = value;
                    if (_drawDataSet != null)
                    {
                        // A null data set is accepted and simply left without a subscription.
                        _drawDataSet.PropertyChanged += drawDataSet_PropertyChanged;
                    }

                    // Line width changes the drawn extent, so the same recompute sequence as the
                    // ItemPoints setter runs before the union of old and new refresh areas is
                    // repainted.
                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DrawDataSet", new DataBox(value), new DataBox(saveValue)));

                    Reflesh(oldRect);
                }
            }
        }
        /// <summary>
        /// アイテムのテキストデータセットを取得または設定します。
        /// </summary>
        [Category("描画")]
        [Description("アイテムのテキストデータセットを取得または設定します。")]
        public virtual TextDataSet TextDataSet
        {
            get
            {
                return _textDataSet;
            }
            set
            {
                // Same replace, resubscribe, recompute and repaint sequence as DrawDataSet,
                // applied to the text settings.
                if (!(_textDataSet == null ? value == null : _textDataSet.Equals(value)))
                {
                    if (_textDataSet != null)
                    {
                        _textDataSet.PropertyChanged -= textDataSet_PropertyChanged;
                    }

                    TextDataSet saveValue = _textDataSet;

                    RectangleF oldRect = GetRefleshBounds();
                    _textDataSet = value;
                    if (_textDataSet != null)
                    {
                        _textDataSet.PropertyChanged += textDataSet_PropertyChanged;
                    }

                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet", new DataBox(value), new DataBox(saveValue)));

                    Reflesh(oldRect);
                }
            }
        }
        /// <summary>
        /// アイテムのイメージデータセットを取得または設定します
        /// </summary>
        [Category("描画")]
        [Description("アイテムのイメージデータセットを取得または設定します。")]
        public virtual ImageDataSet ImageDataSet
        {
            get
            {
                return _imageDataSet;
            }
            set
            {
                // Same sequence again for the image data set; OnPaint and UpdateBounds read
                // _imageDataSet directly rather than through the inheritance settings.
                if (!(_imageDataSet == null ? value == null : _imageDataSet.Equals(value)))
                {
                    if (_imageDataSet != null)
                    {
                        _imageDataSet.PropertyChanged -= imageDataSet_PropertyChanged;
                    }

                    ImageDataSet saveValue = _imageDataSet;

                    RectangleF oldRect = this.GetRefleshBounds();
                    _imageDataSet = value;
                    if (_imageDataSet != null)
                    {
                        _imageDataSet.PropertyChanged += imageDataSet_PropertyChanged;
                    }

                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet", new DataBox(value), new DataBox(saveValue)));

                    Reflesh(oldRect);
                }
            }
        }

        /// <summary>
        /// アイテムのテキストを取得または設定します。
        /// </summary>
        [Category("描画")]
        [Description("アイテムのテキストを取得または設定します。")]
        public virtual string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Unlike the data set setters, a text change only raises the change event and
                // repaints the whole item; no bounds are recomputed here.
                if (!(_text == null ? value == null : _text.Equals(value)))
                {
                    string saveValue = _text;

                    _text = value;

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Text", new DataBox(value), new DataBox(saveValue)));

                    Reflesh();
                }
            }
        }

        /// <summary>
        /// 保存用アイテムのポイントを取得または設定します
        /// </summary>
        [Browsable(false)]
        public virtual PointF[] SaveItemPoints
        {
            // The snapshot taken by BeginAdjusterMove, which RollbackAdjusterMove and the rotated
            // branch of OnPlaceAdjuster read.
            get { return _saveItemPoints; }
            set { _saveItemPoints = value; }
        }

        /// <summary>
        /// アイテムポイントを設定
        /// </summary>
        /// <param name="points"></param>
        protected virtual void SetItemPoints(PointF[] points)
        {
            // Does nothing while the item has no point array. Otherwise it copies the input, so
            // the caller's array is never stored, and commits the copy through the ItemPoints
            // setter.
            if (_itemPoints != null)
            {
                PointF[] newItemPoints = new PointF[points.Length];
                Array.Copy(points, newItemPoints, points.Length);

                // For a rotated item, every point is shifted by the offset that
                // GetSpinAdjustmentItemSize returns for the current spin point and the rectangle
                // of the new points. The same offset is added to all points, so the shape itself
                // is unchanged and only its position is adjusted.
                if (Angle != 0)
                {
                    SizeF disp = GetSpinAdjustmentItemSize(SpinPoint, CoordUtil.ConvBeziersToRect(points));

                    for (int i = 0; i < points.Length; i++)
                    {
                        newItemPoints[i].X += disp.Width;
                        newItemPoints[i].Y += disp.Height;
                    }
                }

                this.ItemPoints = newItemPoints;
            }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// シリアライズ
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing of its own; the points and data sets travel through OnSerialize
            // instead.
            base.GetObjectData(info, context);

        }

        #endregion

        #region 内部処理

        /// <summary>
        /// アジャスタの移動開始処理
        /// </summary>
        /// <param name="moveAdjuster"></param>
        /// <param name="selectedItemRect"></param>
        protected override void BeginAdjusterMove(IAdjuster moveAdjuster, RectangleF selectedItemRect)
        {
            // The points are copied after the base has started the move. RollbackAdjusterMove and
            // OnPlaceAdjuster work from this copy, not from the live array that the move keeps
            // changing.
            base.BeginAdjusterMove(moveAdjuster, selectedItemRect);

            _saveItemPoints = new PointF[_itemPoints.Length];
            Array.Copy(_itemPoints, _saveItemPoints, _itemPoints.Length);
        }
        /// <summary>
        /// アジャスタの移動中断処理
        /// </summary>
        protected override void RollbackAdjusterMove()
        {
            // A rollback outside an adjuster move leaves everything untouched, including the base
            // state.
            if (!AdjusterMoveFlag)
                return;

            // The saved points are restored through the setter, so the rectangle, selectors and
            // repaint follow. This happens before the base rolls back its own state.
            ItemPoints = _saveItemPoints;

            base.RollbackAdjusterMove();
        }
        /// <summary>
        /// グループアイテムと同期をとる
        /// </summary>
        /// <param name="groupItem"></param>
        /// <param name="moveItemRect"></param>
        /// <returns></returns>
        protected override RectangleF SyncroGroupItem(IGroupItem groupItem, RectangleF moveItemRect)
        {
            RectangleF _moveItemRect = moveItemRect;

            // Only an unrotated item is resized with its group by the base logic; a rotated item
            // keeps the rectangle it was given, and OnPlaceAdjuster reshapes it instead.
            if (_angle == 0)
            {
                _moveItemRect = base.SyncroGroupItem(groupItem, moveItemRect);
            }

            return _moveItemRect;
        }


        /// <summary>
        /// 枠移動イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPlaceAdjuster(ItemPlaceAdjusterEventArgs e)
        {
            switch (e.Adjuster.AdjusterType)
            {
                case AdjusterType.LeftTop:
                case AdjusterType.LeftMid:
                case AdjusterType.LeftBtm:
                case AdjusterType.MiddleTop:
                case AdjusterType.MiddleBtm:
                case AdjusterType.RightTop:
                case AdjusterType.RightMid:
                case AdjusterType.RightBtm:
                    // For a rotated item inside a resized group, the saved points are first turned
                    // into their displayed positions and then scaled by the group's size ratio.
                    // The spin point is scaled the same way before the result is turned back by
                    // the saved angle, which keeps the rotation itself while stretching the shape.
                    if (e.SyncGroupItem != null && _angle != 0)
                    {
                        // 回転ポイントを移動
                        // 回転解除した状態でアイテムポイントを移動
                        // 戻す
                        PointF[] spinPoints = CoordUtil.SpinPoints(_saveSpinPoint, _saveItemPoints, _saveAngle);
                        // Example: a saved group rect 100 wide stretched to 200 gives wp = 2, so
                        // every displayed x coordinate doubles, measured from the coordinate
                        // origin.
                        float wp = e.ItemRect.Width / e.Adjuster.Parent.SaveItemRect.Width;
                        float hp = e.ItemRect.Height / e.Adjuster.Parent.SaveItemRect.Height;
                        for (int i = 0; i < spinPoints.Length; i++)
                        {
                            spinPoints[i].X *= wp;
                            spinPoints[i].Y *= hp;
                        }
                        PointF spinPoint = new PointF(_saveSpinPoint.X * wp, _saveSpinPoint.Y * hp);
                        // Rotating by the negative saved angle around the scaled spin point gives
                        // unrotated points again, which the setter stores and turns into a new
                        // _itemRect.
                        ItemPoints = CoordUtil.SpinPoints(spinPoint, spinPoints, -_saveAngle);

                        // The rectangle passed on to the base is replaced by the one derived from
                        // the new points.
                        e.ItemRect = _itemRect;
                    }
                    break;
            }
            base.OnPlaceAdjuster(e);
        }

        /// <summary>
        /// 指定したポイントがアイテムに含まれるかどうかを返す
        /// </summary>
        /// <param name="pt">アイテムスケール座標のポイント</param>
        /// <param name="r">半径</param>
        /// <returns></returns>
        public override bool Contains(PointF pt, float r)
        {
            bool retValue = false;

            // The hit tolerance is the larger of half the effective line width and r. Example: a
            // line width of 3 gives 1.5, so r = 2 wins and 2 is used; with r = 1 the tolerance is
            // 1.5.
            DrawDataSet inheritanceDataSet = this.InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

            float size = inheritanceDataSet.LineDataSet.Width / 2f;
            if (size < r)
            {
                size = r;
            }

            if (this._selectorList != null)
            {
                foreach (Selector selector in this._selectorList)
                {
                    if (selector.Enabled)
                    {
                        // These names must match the ones given in CreateSelector; a selector with
                        // any other name never produces a hit.
                        switch (selector.Name)
                        {
                            case "beziers":
                                if (0 <= selector.Contains(pt, size))
                                {
                                    retValue = true;
                                }
                                break;
                            case "text":
                                // The text rectangle counts as a hit only when text editing is
                                // allowed.
                                if (this.CanTextEdit)
                                {
                                    if (0 <= selector.Contains(pt, size))
                                    {
                                        retValue = true;
                                    }
                                }
                                break;
                            case "closeBeziers":
                                // The interior counts only when it is visibly filled or shows an
                                // image, so an unfilled polygon is hit only on its outline.
                                if (inheritanceDataSet.FillDataSet.Style != BrushStyle.None ||
                                    _imageDataSet.Image != null)
                                {
                                    if (0 <= selector.Contains(pt, size))
                                    {
                                        retValue = true;
                                    }
                                }
                                break;
                        }
                        // The first enabled selector that reports a hit ends the search.
                        if (retValue)
                        {
                            break;
                        }
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// 指定したポイントが除外領域を考慮してアイテムに含まれるかどうかを返す
        /// </summary>
        /// <param name="pt">アイテムスケール座標のポイント</param>
        /// <param name="r">半径</param>
        /// <returns></returns>
        public override bool ContainsExclusionSubArea(PointF pt, float r)
        {
            bool retValue = false;

            // Same tests as Contains, but without the text selector, so the text rectangle never
            // counts as a hit here.
            DrawDataSet inheritanceDataSet = this.InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

            float size = inheritanceDataSet.LineDataSet.Width / 2f;
            if (size < r)
            {
                size = r;
            }

            if (this._selectorList != null)
            {
                foreach (Selector selector in this._selectorList)
                {
                    if (selector.Enabled)
                    {
                        switch (selector.Name)
                        {
                            case "beziers":
                                if (0 <= selector.Contains(pt, size))
                                {
                                    retValue = true;
                                }
                                break;
                            case "closeBeziers":
                                if (inheritanceDataSet.FillDataSet.Style != BrushStyle.None ||
                                    _imageDataSet.Image != null)
                                {
                                    if (0 <= selector.Contains(pt, size))
                                    {
                                        retValue = true;
                                    }
                                }
                                break;
                        }
                        if (retValue)
                        {
                            break;
                        }
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// 指定した矩形とアイテムの重なり状態を返す
        /// </summary>
        /// <param name="rect">アイテムスケール座標の矩形</param>
        /// <returns></returns>
        public override OverLapType Overlap(RectangleF rect)
        {
            OverLapType retValue = OverLapType.None;

            // Returns the first non-None overlap from the enabled selectors in list order. The
            // outline is always tested, and the interior only when it is filled or shows an image.
            DrawDataSet inheritanceDataSet = this.InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

            if (this._selectorList != null)
            {
                foreach (Selector selector in this._selectorList)
                {
                    if (selector.Enabled)
                    {
                        switch (selector.Name)
                        {
                            case "beziers":
                                retValue = selector.Overlap(rect);
                                break;
                            case "closeBeziers":
                                if (inheritanceDataSet.FillDataSet.Style != BrushStyle.None ||
                                    _imageDataSet.Image != null)
                                {
                                    retValue = selector.Overlap(rect);
                                }
                                break;
                        }
                        if (retValue != OverLapType.None)
                        {
                            break;
                        }
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// アイテムの外接矩形を更新する
        /// </summary>
        public override void UpdateBounds()
        {
            // The effective drawing, text and text settings decide the margin. _itemBounds covers
            // the bare rectangle, while _drawBounds grows it by the union of the line margin, the
            // text margin when text is present, and the image margin when an image is set.
            DrawDataSet inheritanceDrawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
            TextDataSet inheritanceTextDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
            string inheritanceText = InheritanceDataSet.GetText(_text);

            MarginsF margin = inheritanceDrawDataSet.GetMargin();
            if (!string.IsNullOrEmpty(inheritanceText))
            {
                margin = margin.Union(inheritanceTextDataSet.GetMargin());
            }
            if (_imageDataSet.Image != null)
            {
                margin = margin.Union(_imageDataSet.GetMargin());
            }

            _itemBounds = MakeBounds(_itemRect);
            _drawBounds = MakeBounds(CoordUtil.Inflate(_itemRect, margin));
        }

        /// <summary>
        /// 配置用のカーソルを取得する
        /// </summary>
        /// <param name="mouseDown"></param>
        /// <returns></returns>
        public override Cursor GetPlaceCursor(bool mouseDown)
        {
            // Only the pressed state changes the cursor; the item's own state plays no part.
            Cursor ret = Cursors.Default;

            if (mouseDown)
            {
                ret = CursorUtil.GetCursor(CursorType.ItemPolygonDn);
            }
            else
            {
                ret = CursorUtil.GetCursor(CursorType.ItemPolygonUp);
            }

            return ret;
        }

        /// <summary>
        /// セレクタを作成する
        /// </summary>
        protected override void CreateSelector()
        {
            // Three selectors are created in this order: open outline, closed interior and text
            // rectangle. Contains, Overlap, UpdateSelector and AddPoint all find them by these
            // names.
            _selectorList.Add(new Selector(this, SelectPointType.Beziers, "beziers"));
            _selectorList.Add(new Selector(this, SelectPointType.CloseBeziers, "closeBeziers"));
            _selectorList.Add(new Selector(this, SelectPointType.Rectangle, "text"));
        }
        /// <summary>
        /// セレクタを更新する
        /// </summary>
        public override void UpdateSelector()
        {
            // Without points, the selectors keep whatever they held before.
            if (_itemPoints == null || _itemPoints.Length == 0)
                return;

            TextDataSet inheritanceDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);

            foreach (Selector selector in _selectorList)
            {
                switch (selector.Name)
                {
                    case "beziers":
                    case "closeBeziers":
                        // Both curve selectors receive the same point array; they differ only by
                        // their SelectPointType.
                        selector.SetSelectPoints(_itemPoints);
                        break;
                    case "text":
                        if (inheritanceDataSet != null)
                        {
                            // The text selector covers the item rectangle shrunk by the effective
                            // text padding, and is left unchanged when no text data set is
                            // available.
                            selector.SetSelectRect(CoordUtil.Dwindle(_itemRect, inheritanceDataSet.Padding));
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// シリアライズ
        /// </summary>
        protected override void OnSerialize(SerializeEventArgs e)
        {
            base.OnSerialize(e);

            // Each value is written under a column ID that OnDeSerialize switches on; a changed ID
            // on one side only hands that column to base.OnDeSerialize and leaves the field
            // unread.
            e.Writer.Write(0xFF0105, _drawDataSet);
            e.Writer.Write(0xFF0106, _textDataSet);
            e.Writer.Write(0xFF0108, _imageDataSet);
            e.Writer.Write(0xFF0107, _text);
            e.Writer.Write(0xFF010C, _itemPoints);
        }

        /// <summary>
        /// デシリアライズ
        /// </summary>
        protected override void OnDeSerialize(DeSerializeEventArgs e)
        {
            // The fields are assigned directly, bypassing the setters, so no change events,
            // resubscription or bounds recalculation happen here. The `as` casts give null when
            // the stored value has another type.
            switch (e.Column.ColumnID)
            {
                case 0xFF0105:
                    _drawDataSet = (e.Value.GetCustomValue() as DrawDataSet);
                    break;
                case 0xFF0106:
                    _textDataSet = (e.Value.GetCustomValue() as TextDataSet);
                    break;
                case 0xFF0108:
                    _imageDataSet = (e.Value.GetCustomValue() as ImageDataSet);
                    break;
                case 0xFF0107:
                    _text = e.Value.GetStringValue();
                    break;
                case 0xFF010C:
                    _itemPoints = e.Value.GetPointFArrayValue();
                    break;
                default:
                    base.OnDeSerialize(e);
                    break;
            }
        }

        /// <summary>
        /// アイテム配置イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPlace(ItemPlaceEvetArgs e)
        {
            // The raw vertices become the Bezier layout with each control point placed on its
            // anchor, so every edge starts out straight.
            if (e.PlaceData.DataType == IODataType.PointFArray)
            {
                PointF[] points = e.PlaceData.GetPointFArrayValue();

                // Example: three vertices A, B, C give 3*3+1 = 10 entries: A,A,B,B,B,C,C,C,A,A,
                // with anchors at 0, 3, 6 and 9.
                int size = points.Length * 3 + 1;
                PointF[] itemPoints = new PointF[size];

                int idx = 0;
                foreach (PointF pt in points)
                {
                    // The first vertex has no incoming control at the start of the array, so it is
                    // written only twice, as anchor and outgoing control.
                    if (0 < idx)
                    {
                        itemPoints[idx++] = pt;
                    }
                    itemPoints[idx++] = pt;
                    itemPoints[idx++] = pt;
                }
                // 最後の点からの結び
                itemPoints[idx++] = points[0];
                // The closing incoming control and the final anchor both repeat the first vertex,
                // which closes the curve.
                itemPoints[idx++] = points[0];

                // Any non-empty input gives at least four entries, so the setter's minimum of
                // three is always met.
                ItemPoints = itemPoints;
            }
            else
            {
                // Placement data of any other type cancels the placement, and no points are set.
                e.Cancel = true;
            }
            base.OnPlace(e);
        }

        /// <summary>
        /// アイテム描画イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(ItemPaintEventArgs e)
        {
            // Seven entries is the smallest closed curve this method will draw, two Bezier
            // segments; shorter arrays draw nothing, not even the base decoration.
            if (_itemPoints == null || _itemPoints.Length < 7)
                return;

            PointF[] points = _itemPoints;

            DrawDataSet inheritanceDrawDataSet = InheritanceDataSet.GetDrawDataSet(this._drawDataSet);
            TextDataSet inheritanceTextDataSet = InheritanceDataSet.GetTextDataSet(this._textDataSet);
            string inheritanceText = InheritanceDataSet.GetText(this._text);

            // While a point is being dragged, the preview array is painted instead of the
            // committed points.
            if (IsEditing)
            {
                // 編集中は編集中の座標を使用
                if (EditMovePoitns != null)
                {
                    points = EditMovePoitns;
                }
            }

            // Without an image, the utility fills and outlines the closed curve in one call using
            // the whole effective draw data set.
            if (_imageDataSet.Image == null)
            {
                DrawUtil.FillCloseBeziers(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, inheritanceDrawDataSet, points);
            }
            else
            {
                // With an image, the fill is drawn first, then the image clipped to the curve,
                // then the outline last, so the line stays on top of the picture.
                DrawUtil.FillCloseBeziers(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, inheritanceDrawDataSet.FillDataSet, points);

                // The existing clip is saved and restored around the image, so later painting is
                // not limited to this shape. The path is built from item-space points converted
                // with the same converter the draw calls use.
                Region saveClip = e.ItemGraphics.Clip;
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddBeziers(e.CoordConv.ConvScaleToItemPoints(points));
                path.CloseFigure();
                e.ItemGraphics.SetClip(path, System.Drawing.Drawing2D.CombineMode.Intersect);
                DrawUtil.DrawImage(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, _imageDataSet, _itemRect);
                e.ItemGraphics.Clip = saveClip;

                DrawUtil.DrawCloseBeziers(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, inheritanceDrawDataSet.LineDataSet, points);
            }

            // Text is skipped while it is being edited in place, and when the effective text is
            // empty; it is laid out in the unshrunk item rectangle.
            if (!IsTextEditing && !string.IsNullOrEmpty(inheritanceText))
            {
                DrawUtil.DrawString(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, inheritanceTextDataSet, inheritanceText, _itemRect);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// 配置中フレーム描画イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e)
        {
            // The preview is a straight-edged polygon through the raw placement points, drawn in
            // screen space with the frame style; at least two points are needed.
            PointF[] points = e.PlaceData.GetPointFArrayValue();
            if (points == null || points.Length < 2)
                return;

            DrawDataSet inheritanceDrawDataSet = this.InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

            DrawUtil.FillPolygon(e.ScreenGraphics, e.CoordConv, ScaleCoordDirection.ScaleToScreen, e.FrameDrawDataSet, inheritanceDrawDataSet.LineDataSet.Width, points);

            base.OnPaintPlaceFrame(e);
        }
        /// <summary>
        /// 描画データセットのプロパティの変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void drawDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
        {
            // A draw setting can change the line width and therefore the extent, so the spin point
            // and adjusters are recomputed along with the bounds. The text and image handlers
            // below skip those two steps.
            RectangleF oldRect = GetRefleshBounds();

            SetSpinPoint();
            UpdateBounds();
            oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());
            UpdateSelector();
            UpdateAdjuster();

            // The forwarded property name is prefixed with "DrawDataSet." so listeners can tell
            // which nested set changed.
            OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DrawDataSet." + e.PropertyName, e.NewValue, e.OldValue));

            Reflesh(oldRect);
        }

        /// <summary>
        /// テキストデータセットのプロパティの変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void textDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
        {
            // Text changes affect only the margin and the text selector, so bounds and selectors
            // are recomputed before the union of old and new areas is repainted.
            RectangleF oldRect = GetRefleshBounds();

            UpdateBounds();
            oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());
            UpdateSelector();

            OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet." + e.PropertyName, e.NewValue, e.OldValue));

            Reflesh(oldRect);
        }

        /// <summary>
        /// イメージデータセットのプロパティの変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void imageDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
        {
            // Image changes affect the image margin and the interior hit test, so the same bounds,
            // selector, event and repaint steps run.
            RectangleF oldRect = GetRefleshBounds();

            UpdateBounds();
            oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());
            UpdateSelector();

            OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet." + e.PropertyName, e.NewValue, e.OldValue));

            Reflesh(oldRect);
        }

        /// <summary>
        /// Disposeの実装
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The image data set is disposed only on an explicit dispose; from the finalizer it is
            // just dropped. Either way all four references are cleared once, guarded by the
            // disposed flag, before the base runs.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // アンマネージ リソースの解放
                    if (_imageDataSet != null)
                    {
                        _imageDataSet.Dispose();
                    }
                }
                _itemPoints = null;

                _imageDataSet = null;
                _textDataSet = null;
                _drawDataSet = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 編集用メンバ
        /// <summary>
        /// 編集モード
        /// </summary>
        protected enum edit_mode
        {
            /// <summary>
            /// デフォルト
            /// </summary>
            Default,
            /// <summary>
            /// ポイント追加
            /// </summary>
            AddPoint,
            /// <summary>
            /// ベジェ
            /// </summary>
            Bezie,
            /// <summary>
            /// ベジェL
            /// </summary>
            BezieL,
        };

        /// <summary>
        /// 編集モードを取得または設定します
        /// </summary>
        protected virtual edit_mode EditMode
        {
            // The held-key mode. OnEditKeyDown sets it and OnEditKeyUp resets it to Default, and
            // MovePoint, OnEditMouseDown and GetEditCursor branch on it.
            get { return _editMode; }
            set { _editMode = value; }
        }
        /// <summary>
        /// 編集移動中ポイント
        /// </summary>
        protected virtual PointF[] EditMovePoitns
        {
            // The uncommitted result of a drag; null whenever no drag preview exists. OnPaint,
            // OnPaintEdit and GetEditBounds prefer it over _itemPoints.
            get { return _editMovePoitns; }
            set { _editMovePoitns = value; }
        }
        /// <summary>
        /// 編集対象アジャスタインデックス
        /// </summary>
        protected virtual int EditTargetIndex
        {
            // The index of the point under the mouse, found by GetEditCursor while the button is
            // up; -1 means none.
            get { return _editTargetIndex; }
            set { _editTargetIndex = value; }
        }
        /// <summary>
        /// 編集対象選択アジャスタインデックス
        /// </summary>
        protected virtual int EditSelectIndex
        {
            // The index of the selected point in _itemPoints; -1 means none. MovePoint and
            // AddPoint can move it to another index.
            get { return _editSelectIndex; }
            set { _editSelectIndex = value; }
        }
        /// <summary>
        /// 編集アジャスタポイント
        /// </summary>
        protected virtual PointF[] EditAdjusterPoints
        {
            // The points turned by the item's angle around the spin point, that is, as shown on
            // screen. GetEditCursor hit-tests against them.
            get { return _editAdjusterPoints; }
            set { _editAdjusterPoints = value; }
        }

        #region メンバ
        /// <summary>
        /// 編集モード
        /// </summary>
        protected edit_mode _editMode;
        /// <summary>
        /// 編集移動中ポイント
        /// </summary>
        protected PointF[] _editMovePoitns;
        /// <summary>
        /// 編集対象アジャスタインデックス
        /// </summary>
        protected int _editTargetIndex;
        /// <summary>
        /// 編集選択アジャスタインデックス
        /// </summary>
        protected int _editSelectIndex;
        /// <summary>
        /// 編集アジャスタポイント
        /// </summary>
        protected PointF[] _editAdjusterPoints;
        #endregion

        #region 編集用実装

        /// <summary>
        /// 編集開始イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditStart(ItemEditStartEventArgs e)
        {
            // Each edit session starts with no selection, no hover target and no preview. The
            // adjuster points are rotated once here and refreshed after every committed change.
            _editMode = edit_mode.Default;
            _editTargetIndex = -1;
            _editSelectIndex = -1;
            _editMovePoitns = null;
            _editAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);

            base.OnEditStart(e);
        }
        /// <summary>
        /// キー押下時イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditKeyDown(ItemKeyEventArgs e)
        {
            PointF[] points = null;

            // 編集モードクリア
            _editMode = edit_mode.Default;

            // The mode is cleared before any shortcut is read, so arrow-key moves below always run
            // MovePoint in Default mode.
            if (e.ShortCutMng.GetCurCommandList() != null)
            {
                if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.RemovePoint))
                {
                    // RemovePoint returns null when nothing may be removed; the shape and the
                    // adjuster points are then left alone.
                    points = RemovePoint(e.CoordConv);
                    if (points != null)
                    {
                        SetItemPoints(points);
                        EditAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);
                    }
                }
                else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.MouseAddPoint))
                {
                    // ポイント追加モード

                    _editMode = edit_mode.AddPoint;
                }
                else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.MouseBeziePoint))
                {
                    // ベジェモード

                    _editMode = edit_mode.Bezie;
                }
                else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.MouseBezieLPoint))
                {
                    // ベジェLモード

                    _editMode = edit_mode.BezieL;
                }
                else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveUp))
                {
                    // ポイント選択中の時のみ移動
                    if (0 <= _editSelectIndex)
                    {
                        // The selected point is turned into its displayed position and shifted by
                        // one item pixel converted to scale units. MovePoint turns it back, so the
                        // step follows the screen axes even on a rotated item. The three other
                        // arrow branches differ only in axis and sign.
                        PointF pt = CoordUtil.SpinPoint(SpinPoint, _itemPoints[_editSelectIndex], Angle);
                        // アイテムの１ピクセル分移動
                        float d = e.CoordConv.ConvItemToScaleSize(1);
                        pt.Y -= d;

                        points = MovePoint(e.Panel, e.CoordConv, pt);
                        if (points != null)
                        {
                            SetItemPoints(points);
                            EditAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);
                        }
                    }
                }
                else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveDown))
                {
                    // ポイント選択中の時のみ移動
                    if (0 <= _editSelectIndex)
                    {
                        PointF pt = CoordUtil.SpinPoint(SpinPoint, _itemPoints[_editSelectIndex], Angle);
                        // アイテムの１ピクセル分移動
                        float d = e.CoordConv.ConvItemToScaleSize(1);
                        pt.Y += d;

                        points = MovePoint(e.Panel, e.CoordConv, pt);
                        if (points != null)
                        {
                            SetItemPoints(points);
                            EditAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);
                        }
                    }
                }
                else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveLeft))
                {
                    // ポイント選択中の時のみ移動
                    if (0 <= _editSelectIndex)
                    {
                        PointF pt = CoordUtil.SpinPoint(SpinPoint, _itemPoints[_editSelectIndex], Angle);
                        // アイテムの１ピクセル分移動
                        float d = e.CoordConv.ConvItemToScaleSize(1);
                        pt.X -= d;

                        points = MovePoint(e.Panel, e.CoordConv, pt);
                        if (points != null)
                        {
                            SetItemPoints(points);
                            EditAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);
                        }
                    }
                }
                else if (e.ShortCutMng.ContainsCurKey(ShortCutCommand.PointMoveRight))
                {
                    // ポイント選択中の時のみ移動
                    if (0 <= _editSelectIndex)
                    {
                        PointF pt = CoordUtil.SpinPoint(SpinPoint, _itemPoints[_editSelectIndex], Angle);
                        // アイテムの１ピクセル分移動
                        float d = e.CoordConv.ConvItemToScaleSize(1);
                        pt.X += d;

                        points = MovePoint(e.Panel, e.CoordConv, pt);
                        if (points != null)
                        {
                            SetItemPoints(points);
                            EditAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);
                        }
                    }
                }
            }

            base.OnEditKeyDown(e);
        }
        /// <summary>
        /// キーが放された時のイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditKeyUp(ItemKeyEventArgs e)
        {
            // 編集モードクリア
            _editMode = edit_mode.Default;
            // Releasing any key returns to Default, so Add, Bezie and BezieL modes last only while
            // their key is held.
            base.OnEditKeyUp(e);
        }

        /// <summary>
        /// マウス押下時のイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditMouseDown(ItemEditMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only the left button acts. The screen location is converted to scale coordinates
                // for AddPoint, which un-rotates the point itself.
                PointF pt = e.CoordConv.ConvScreenToScalePoint(e.Location);
                PointF[] points;
                switch (_editMode)
                {
                    case edit_mode.AddPoint:
                        points = AddPoint(e.Panel, e.CoordConv, pt);
                        if (points != null)
                        {
                            SetItemPoints(points);
                            EditAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);
                        }
                        break;
                    default:
                        // In every other mode, a click selects the point GetEditCursor found under
                        // the mouse, or clears the selection when the target is -1. The item
                        // repaints only when the selection actually changes.
                        if (_editSelectIndex != _editTargetIndex)
                        {
                            _editSelectIndex = _editTargetIndex;
                            this.Reflesh();
                        }
                        break;
                }

                // Any leftover preview is dropped on each left press, so a new drag always starts
                // from the committed points.
                _editMovePoitns = null;
            }
            base.OnEditMouseDown(e);

        }
        /// <summary>
        /// マウス移動時のイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditMouseMove(ItemEditMouseEventArgs e)
        {
            if (e.MouseDown)
            {
                if (0 <= _editSelectIndex)
                {
                    // 移動前の

                    RectangleF oldRect = GetRefleshBounds(true, e.CoordConv);

                    // スケール座標に変換
                    PointF pt = e.CoordConv.ConvScreenToScalePoint(e.Location);

                    // MovePoint always starts from the committed _itemPoints, so each move event
                    // replaces the preview rather than adding to it. In Bezie modes the first call
                    // can move _editSelectIndex onto a pulled-out control, and later moves then
                    // drag that control.
                    _editMovePoitns = MovePoint(e.Panel, e.CoordConv, pt);
                    this.Reflesh(CoordUtil.Union(oldRect, GetRefleshBounds(true, e.CoordConv)));
                }
            }
            base.OnEditMouseMove(e);
        }
        /// <summary>
        /// マウス押下終了時のイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditMouseUp(ItemEditMouseEventArgs e)
        {
            if (e.MouseDown)
            {
                if (0 <= _editSelectIndex)
                {
                    if (_editMovePoitns != null)
                    {
                        // A release within 200 ms of the press counts as a click: the preview is
                        // thrown away and nothing is committed.
                        if ((DateTime.Now - e.MouseDownTime).TotalMilliseconds < 200)
                        {
                            _editMovePoitns = null;
                            this.Reflesh();

                        }
                        else
                        {
                            // A longer drag commits the preview through SetItemPoints and
                            // refreshes the rotated adjuster points.
                            SetItemPoints(_editMovePoitns);
                            _editMovePoitns = null;
                            _editAdjusterPoints = CoordUtil.SpinPoints(SpinPoint, _itemPoints, Angle);
                        }
                    }
                }
            }
            base.OnEditMouseUp(e);
        }
        /// <summary>
        /// マウスダブルクリック押下終了時のイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditMouseDoubleClick(ItemEditMouseEventArgs e)
        {
            ItemEditEndEventArgs _e = new ItemEditEndEventArgs(e.CoordConv);

            // A double click ends editing at once, before the base handler runs.
            OnEditEnd(_e);

            base.OnEditMouseDoubleClick(e);
        }
        /// <summary>
        /// 編集中アイテムを描画する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintEdit(ItemPaintEditEventArgs e)
        {
            // The handles are placed on screen points converted from the preview when one exists,
            // otherwise from the committed points.
            PointF[] points;
            if (IsEditing)
            {
                // 編集中は編集中の座標を使用
                if (EditMovePoitns != null)
                {
                    points = e.CoordConv.ConvScaleToScreenPoints(_editMovePoitns);
                }
                else
                {
                    points = e.CoordConv.ConvScaleToScreenPoints(_itemPoints);
                }
            }
            else
            {
                points = e.CoordConv.ConvScaleToScreenPoints(_itemPoints);
            }


            Brush fillbrush = new SolidBrush(Color.FromArgb(200, 255, 255, 255));
            Brush fillMousebrush = new SolidBrush(Color.FromArgb(200, 255, 100, 100));

            // Only anchors, every third index, get a circle. The loop stops before the last entry,
            // which repeats the first anchor, so that anchor is drawn once.
            for (int i = 0; i < points.Length - 1; i += 3)
            {
                // Neighbour indices wrap like MovePoint's: past the end the outgoing control is
                // index 1, and before the start the incoming control is the second-to-last entry.
                int _i = i + 1;
                int _pi = i - 1;
                if (points.Length <= _i)
                {
                    _i = 1;
                }
                if (_pi < 0)
                {
                    _pi = points.Length - 2;
                }

                RectangleF centerRect = new RectangleF(points[i].X - ADJUSTER_CENTER, points[i].Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

                // The anchor of the selected point, or the anchor whose control is selected, shows
                // its control handles; the selected point itself is filled red.
                if (0 <= _editSelectIndex &&
                    (i == _editSelectIndex || _i == _editSelectIndex || _pi == _editSelectIndex))
                {
                    if (_editSelectIndex == i)
                    {
                        e.ScreenGraphics.FillEllipse(fillMousebrush, centerRect);
                        e.ScreenGraphics.DrawEllipse(Pens.Black, centerRect);
                    }
                    else
                    {
                        e.ScreenGraphics.FillEllipse(fillbrush, centerRect);
                        e.ScreenGraphics.DrawEllipse(Pens.Black, centerRect);
                    }

                    // A control is drawn, with a line to its anchor, only when it differs from the
                    // anchor, so straight edges show no handles.
                    if (_i < points.Length - 1 && points[i] != points[_i])
                    {
                        RectangleF _Rect = new RectangleF(points[_i].X - ADJUSTER_CENTER, points[_i].Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

                        if (_editSelectIndex == _i)
                        {
                            e.ScreenGraphics.FillEllipse(fillMousebrush, _Rect);
                            e.ScreenGraphics.DrawEllipse(Pens.Black, _Rect);
                        }
                        else
                        {
                            e.ScreenGraphics.FillEllipse(fillbrush, _Rect);
                            e.ScreenGraphics.DrawEllipse(Pens.Black, _Rect);
                        }

                        e.ScreenGraphics.DrawLine(Pens.Black, points[i], points[_i]);
                    }
                    // The same rule applies to the incoming control; it is skipped when its index
                    // is 0.
                    if (0 < _pi && points[i] != points[_pi])
                    {
                        RectangleF _Rect = new RectangleF(points[_pi].X - ADJUSTER_CENTER, points[_pi].Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

                        if (_editSelectIndex == _pi)
                        {
                            e.ScreenGraphics.FillEllipse(fillMousebrush, _Rect);
                            e.ScreenGraphics.DrawEllipse(Pens.Black, _Rect);
                        }
                        else
                        {
                            e.ScreenGraphics.FillEllipse(fillbrush, _Rect);
                            e.ScreenGraphics.DrawEllipse(Pens.Black, _Rect);
                        }

                        e.ScreenGraphics.DrawLine(Pens.Black, points[i], points[_pi]);
                    }
                }
                else
                {
                    // Anchors unrelated to the selection show only a plain white circle.
                    e.ScreenGraphics.FillEllipse(fillbrush, centerRect);
                    e.ScreenGraphics.DrawEllipse(Pens.Black, centerRect);
                }
            }

            base.OnPaintEdit(e);
        }

        /// <summary>
        /// 編集時の矩形を取得する
        /// </summary>
        /// <param name="coordConv">座標変換</param>
        /// <returns></returns>
        public override RectangleF GetEditBounds(CoordConverter coordConv)
        {
            TextDataSet inheritanceTextDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
            string inheritanceText = InheritanceDataSet.GetText(_text);

            // The adjuster size is converted to scale units and used as a minimum margin on all
            // sides, so the handles drawn around the points stay inside the edit bounds.
            float adjusterMergin = coordConv.ConvScreenToScaleSize(ADJUSTER_SIZE);
            MarginsF margin = new MarginsF(adjusterMergin, adjusterMergin, adjusterMergin, adjusterMergin);

            margin = margin.Union(DrawDataSet.GetMargin());
            if (!string.IsNullOrEmpty(inheritanceText))
            {
                margin = margin.Union(inheritanceTextDataSet.GetMargin());
            }
            if (_imageDataSet.Image != null)
            {
                margin = margin.Union(_imageDataSet.GetMargin());
            }

            // Without rotation the bounds come from the rectangle of the points. With rotation the
            // points are turned by the angle first and the rectangle is taken around them, so the
            // bounds follow the displayed shape.
            RectangleF editRect = CoordUtil.ConvPointsToRect(_editMovePoitns == null ? _itemPoints : _editMovePoitns);
            PointF[] spinPoints = CoordUtil.ConvRectToPoints(editRect);
            if (Angle != 0)
            {
                spinPoints = CoordUtil.SpinPoints(SpinPoint, (_editMovePoitns == null ? _itemPoints : _editMovePoitns), Angle);
            }

            RectangleF ret = CoordUtil.Inflate(CoordUtil.ConvPointsToRect(spinPoints), margin);

            return ret;
        }


        /// <summary>
        /// 編集用カーソルを取得する
        /// </summary>
        /// <param name="coordConv">座標変換</param>
        /// <param name="location">矩形</param>
        /// <param name="mouseDown">マウス押下フラグ</param>
        /// <returns></returns>
        public override Cursor GetEditCursor(CoordConverter coordConv, Point location, bool mouseDown)
        {
            // While the button is down, the target found on the last hover only picks the cursor.
            // With the button up, this method also performs the hit test that OnEditMouseDown
            // later reads.
            Cursor ret = CursorUtil.GetCursor(CursorType.Default);

            if (mouseDown)
            {
                switch (_editMode)
                {
                    case edit_mode.AddPoint:
                        ret = CursorUtil.GetCursor(CursorType.AddPointDn);
                        break;
                    case edit_mode.Bezie:
                        if (0 <= _editTargetIndex)
                        {
                            ret = CursorUtil.GetCursor(CursorType.BezieDn);
                        }
                        break;
                    case edit_mode.BezieL:
                        if (0 <= _editTargetIndex)
                        {
                            ret = CursorUtil.GetCursor(CursorType.BezieLDn);
                        }
                        break;
                    default:
                        if (0 <= _editTargetIndex)
                        {
                            ret = CursorUtil.GetCursor(CursorType.CrossDn);
                        }
                        break;
                }
            }
            else
            {
                // デフォルトターゲットなし
                _editTargetIndex = -1;

                // The hit test uses the rotated adjuster points against a 7-pixel screen square
                // starting 4 pixels left of and above each point. The first match wins; with none,
                // the target stays -1.
                if (_editAdjusterPoints != null)
                {

                    // 調整点候補
                    for (int i = 0; i < _editAdjusterPoints.Length; i += 3)
                    {
                        int ni = i + 1;
                        int pi = i - 1;
                        if (_itemPoints.Length <= ni)
                        {
                            ni = 1;
                        }
                        if (pi < 0)
                        {
                            pi = _itemPoints.Length - 2;
                        }

                        // 選択ポイントに関連する点
                        if (i == _editSelectIndex || pi == _editSelectIndex || _editSelectIndex == ni)
                        {
                            // ベジェ移動候補
                            if (ni < _editAdjusterPoints.Length - 1 && _editAdjusterPoints[i] != _editAdjusterPoints[ni])
                            {
                                // Control handles are tested only near the current selection and
                                // only where they differ from their anchor, which matches the
                                // handles OnPaintEdit draws.
                                PointF nicp = coordConv.ConvScaleToScreenPoint(_editAdjusterPoints[ni]);
                                RectangleF nirp = new RectangleF(nicp.X - ADJUSTER_CENTER, nicp.Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

                                if (nirp.Contains(location))
                                {
                                    _editTargetIndex = ni;
                                    break;
                                }
                            }
                            // The incoming-control test mirrors the outgoing one, and index 0 is
                            // never a candidate here.
                            if (0 < pi && _editAdjusterPoints[i] != _editAdjusterPoints[pi])
                            {
                                // ベジェ移動候補
                                PointF picp = coordConv.ConvScaleToScreenPoint(_editAdjusterPoints[pi]);
                                RectangleF pirp = new RectangleF(picp.X - ADJUSTER_CENTER, picp.Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

                                if (pirp.Contains(location))
                                {
                                    _editTargetIndex = pi;
                                    break;
                                }
                            }
                        }

                        // Every anchor is tested, after the controls of the selected anchor, so a
                        // visible control takes priority over an anchor under it.
                        PointF cp = coordConv.ConvScaleToScreenPoint(_editAdjusterPoints[i]);
                        RectangleF rp = new RectangleF(cp.X - ADJUSTER_CENTER, cp.Y - ADJUSTER_CENTER, ADJUSTER_SIZE, ADJUSTER_SIZE);

                        if (rp.Contains(location))
                        {
                            _editTargetIndex = i;
                            break;
                        }
                    }
                }
            
                // Bezie and BezieL cursors appear only over a point; the AddPoint cursor is shown
                // anywhere.
                switch (_editMode)
                {
                    case edit_mode.AddPoint:
                        ret = CursorUtil.GetCursor(CursorType.AddPointUp);
                        break;
                    case edit_mode.Bezie:
                        if (0 <= _editTargetIndex)
                        {
                            ret = CursorUtil.GetCursor(CursorType.BezieUp);
                        }
                        break;
                    case edit_mode.BezieL:
                        if (0 <= _editTargetIndex)
                        {
                            ret = CursorUtil.GetCursor(CursorType.BezieLUp);
                        }
                        break;
                    default:
                        if (0 <= _editTargetIndex)
                        {
                            ret = CursorUtil.GetCursor(CursorType.CrossUp);
                        }
                        break;
                }
            }

            return ret;
        }
        #region 実装
        /// <summary>
        /// 指定したポイントへポイントを移動する
        /// </summary>
        /// <param name="panel">描画パネル</param>
        /// <param name="coordConv">座標変換</param>
        /// <param name="pt">移動先</param>
        /// <returns></returns>
        public virtual PointF[] MovePoint(IDrawPanel panel, CoordConverter coordConv, PointF pt)
        {
            // Works on a copy of the committed points, so the live shape changes only when the
            // caller commits the result.
            PointF setPoint = pt;

            PointF[] ret = new PointF[_itemPoints.Length];
            Array.Copy(_itemPoints, ret, _itemPoints.Length);

            // 0 means an anchor, 1 the anchor's outgoing control (anchor at index-1), and 2 the
            // incoming control (anchor at index+1).
            int m = _editSelectIndex % 3;

            // The target is passed through the panel's GetForcedPoint and then turned back by the
            // item's angle, so every case below works in unrotated item coordinates.
            setPoint = panel.GetForcedPoint(pt);

            if (Angle != 0)
            {
                setPoint = CoordUtil.SpinPoint(SpinPoint, setPoint, -Angle);
            }

            switch (m)
            {
                case 0:
                    {
                        int p0 = _editSelectIndex;
                        int p1 = _editSelectIndex + 1;
                        int p2 = _editSelectIndex - 1;
                        // For the anchor at the end of the array, the outgoing control wraps to
                        // index 1; for the anchor at 0, the incoming control wraps to the
                        // second-to-last index.
                        if (_itemPoints.Length <= p1)
                        {
                            p1 = 1;
                        }
                        if (p2 < 0)
                        {
                            p2 = _itemPoints.Length - 2;
                        }
                        switch (_editMode)
                        {
                            case edit_mode.Bezie:
                                // Bezie on a collapsed control pulls it out to the target and
                                // mirrors the other control through the anchor. Example: anchor
                                // (10,10) and target (15,10) give controls (15,10) and (5,10), and
                                // the selection moves to the pulled control.
                                if (ret[p0] == ret[p1])
                                {
                                    ret[p1] = setPoint;
                                    ret[p2] = new PointF(ret[p0].X - (setPoint.X - ret[p0].X), ret[p0].Y - (setPoint.Y - ret[p0].Y));
                                    _editSelectIndex++;
                                }
                                if (ret[p0] == ret[p2])
                                {
                                    ret[p1] = new PointF(ret[p0].X - (setPoint.X - ret[p0].X), ret[p0].Y - (setPoint.Y - ret[p0].Y));
                                    ret[p2] = setPoint;
                                    _editSelectIndex--;
                                }
                                break;
                            case edit_mode.BezieL:
                                // BezieL pulls out only the collapsed side and leaves the other
                                // control where it is.
                                if (ret[p0] == ret[p1])
                                {
                                    ret[p1] = setPoint;
                                    _editSelectIndex++;
                                }
                                if (ret[p0] == ret[p2])
                                {
                                    ret[p2] = setPoint;
                                    _editSelectIndex--;
                                }
                                break;
                            default:
                                {
                                    // Default moves the anchor by the drag delta. Example: anchor
                                    // (10,10) dragged to (12,13) gives dx = -2 and dy = -3, so
                                    // both controls also move by (+2,+3) and the edge shapes are
                                    // kept.
                                    float dx = ret[p0].X - setPoint.X;
                                    float dy = ret[p0].Y - setPoint.Y;

                                    // 現在の点
                                    ret[p0] = setPoint;

                                    // 始点を考慮
                                    if (p0 == 0)
                                    {
                                        // The first and last entries are the same anchor, so
                                        // moving either one also rewrites its duplicate.
                                        ret[ret.Length - 1] = setPoint;
                                    }
                                    if (p0 == ret.Length - 1)
                                    {
                                        ret[0] = setPoint;
                                    }

                                    ret[p1].X -= dx;
                                    ret[p1].Y -= dy;
                                    ret[p2].X -= dx;
                                    ret[p2].Y -= dy;
                                }
                                break;
                        }
                    }
                    break;
                case 1:
                    {
                        // The outgoing control's anchor is the entry before it. p2 is the anchor's
                        // incoming control, wrapping to the second-to-last entry when the control
                        // is index 1.
                        int p0 = _editSelectIndex - 1;
                        int p1 = _editSelectIndex;
                        int p2 = _editSelectIndex - 2;
                        if (ret.Length <= p1)
                        {
                            p1 = 1;
                        }
                        if (p2 < 0)
                        {
                            p2 = ret.Length - 2;
                        }
                        switch (_editMode)
                        {
                            case edit_mode.Bezie:
                                // Bezie keeps the two controls symmetric: the opposite one is the
                                // target mirrored through the anchor.
                                ret[p1] = setPoint;
                                ret[p2] = new PointF(ret[p0].X - (setPoint.X - ret[p0].X), ret[p0].Y - (setPoint.Y - ret[p0].Y));
                                break;
                            case edit_mode.BezieL:
                                ret[p1] = setPoint;
                                break;
                            default:
                                {
                                    // Default turns the opposite control around the anchor by the
                                    // angle the dragged control swept. This keeps the opposite
                                    // control's length and keeps the two handles at the same
                                    // relative angle.
                                    float r = CoordUtil.GetAngle(ret[p0], ret[p1], setPoint);

                                    // 現在の点
                                    ret[p1] = setPoint;

                                    if (0 < p2)
                                    {
                                        ret[p2] = CoordUtil.SpinPoint(ret[p0], ret[p2], r);
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case 2:
                    {
                        // The incoming control's anchor is the entry after it. p1 is the anchor's
                        // outgoing control, wrapping to index 1 when the anchor is the last entry.
                        int p0 = _editSelectIndex + 1;
                        int p1 = _editSelectIndex + 2;
                        int p2 = _editSelectIndex;
                        if (ret.Length <= p1)
                        {
                            p1 = 1;
                        }
                        if (p2 < 0)
                        {
                            p2 = ret.Length - 2;
                        }
                        switch (_editMode)
                        {
                            case edit_mode.Bezie:
                                // Bezie mirrors the target through the anchor onto the outgoing
                                // control.
                                ret[p1] = new PointF(ret[p0].X - (setPoint.X - ret[p0].X), ret[p0].Y - (setPoint.Y - ret[p0].Y));
                                ret[p2] = setPoint;
                                break;
                            case edit_mode.BezieL:
                                ret[p2] = setPoint;
                                break;
                            default:
                                {
                                    // Default turns the outgoing control by the swept angle before
                                    // the dragged control is stored.
                                    float r = CoordUtil.GetAngle(ret[p0], ret[p2], setPoint);

                                    if (p1 < ret.Length)
                                    {
                                        ret[p1] = CoordUtil.SpinPoint(ret[p0], ret[p1], r);
                                    }

                                    // 現在の点
                                    ret[p2] = setPoint;

                                }
                                break;
                        }
                    }
                    break;
            }

            return ret;
        }
        /// <summary>
        /// 指定したポイントを削除する
        /// </summary>
        /// <param name="coordConv">座標変換</param>
        /// <returns></returns>
        public virtual PointF[] RemovePoint(CoordConverter coordConv)
        {
            // Without a valid selection nothing is removed, and null tells the caller to leave the
            // shape alone.
            if (_editSelectIndex < 0 || _itemPoints.Length <= _editSelectIndex)
            {
                return null;
            }

            PointF[] ret = null;
            int m = _editSelectIndex % 3;    // 種類
            switch (m)
            {
                case 0:
                    // 最低リング数
                    if (_itemPoints.Length < 11)
                    {
                        return null;
                    }

                    // Lengths under 11 returned null above. Ten entries are three vertices, so a
                    // polygon never drops below three; removing an anchor drops three entries, for
                    // example 13 to 10.
                    ret = new PointF[_itemPoints.Length - 3];
                    PointF[] src = (PointF[])_itemPoints.Clone();
                    int r = 0;

                    int it0 = _editSelectIndex;
                    int it1 = it0 + 1;
                    int it2 = it0 - 1;
                    // Removing the first or last anchor removes the closing triple instead and
                    // makes the previous anchor the new start. Example with 13 entries: indices 10
                    // to 12 go, src[0] and src[1] take the anchor at 9 and its outgoing control,
                    // and the result still ends on that anchor.
                    if (it0 == 0 || it0 == _itemPoints.Length - 1)
                    {
                        it0 = _itemPoints.Length - 1;
                        it1 = it0 - 1;
                        it2 = it0 - 2;

                        // A copy is changed, so _itemPoints stays as it was until the caller applies
                        // the result.
                        src[0] = src[it0 - 3];
                        src[1] = src[it0 - 2];
                    }
                    // Every entry except the anchor and its two controls is copied in order.
                    for (int i = 0; i < src.Length; i++)
                    {
                        if (i != it0 && i != it1 && i != it2)
                        {
                            ret[r++] = src[i];
                        }
                    }
                    break;
                case 1:
                    // Removing a control collapses it onto its anchor, the entry before it, which
                    // makes that side of the edge straight again; the length is unchanged.
                    ret = new PointF[_itemPoints.Length];
                    Array.Copy(_itemPoints, ret, _itemPoints.Length);
                    ret[_editSelectIndex] = _itemPoints[_editSelectIndex - 1];
                    break;
                case 2:
                    // An incoming control collapses onto the anchor after it.
                    ret = new PointF[_itemPoints.Length];
                    Array.Copy(_itemPoints, ret, _itemPoints.Length);
                    ret[_editSelectIndex] = _itemPoints[_editSelectIndex + 1];
                    break;
            }

            if (_editSelectIndex < ret.Length - 1)
            {
                _editSelectIndex = ret.Length - 1;
            }
            return ret;
        }
        /// <summary>
        /// 指定したポイントにポイントを追加する
        /// </summary>
        /// <param name="panel">描画パネル</param>
        /// <param name="coordConv">座標変換</param>
        /// <param name="pt">追加先ポイント</param>
        /// <returns></returns>
        public virtual PointF[] AddPoint(IDrawPanel panel, CoordConverter coordConv, PointF pt)
        {
            // The new point goes onto the outline only: the "beziers" selector reports which
            // segment is within the tolerance, and a miss returns null.
            Selector beziers = _selectorList.Select(n => n).Where(n => n.Name == "beziers").FirstOrDefault();
            if (beziers == null)
            {
                return null;
            }

            // The tolerance is the adjuster half-size in scale units, raised to the item's own
            // line width when that is larger; it uses _drawDataSet directly, not the effective
            // set.
            float size = coordConv.ConvScreenToScaleSize(ADJUSTER_CENTER);
            if (size < _drawDataSet.LineDataSet.Width)
            {
                size = _drawDataSet.LineDataSet.Width;
            }
            int p = beziers.Contains(pt, size);
            if (p < 0)
            {
                return null;
            }

            // One new anchor with two collapsed controls adds three entries.
            PointF[] ret = new PointF[_itemPoints.Length + 3];

            PointF addPoint = panel.GetForcedPoint(pt);
            // The point is turned back by the item's angle, like in MovePoint, so it is stored in
            // unrotated coordinates.
            if (Angle != 0)
            {
                addPoint = CoordUtil.SpinPoint(SpinPoint, addPoint, -Angle);
            }

            int r = 0;
            int q = 0;
            // Each pass copies one segment (anchor, outgoing control, incoming control) and
            // inserts the new triple after the outgoing control of segment p. Example: 10 entries
            // and p = 1 give 13 entries with the new anchor at index 6.
            for (int i = 0; i < _itemPoints.Length - 1; i += 3)
            {
                ret[r++] = _itemPoints[i];
                ret[r++] = _itemPoints[i + 1];
                if (q == p)
                {
                    ret[r++] = addPoint;
                    // The selection moves to the new anchor, the middle of the inserted triple.
                    _editSelectIndex = r;
                    ret[r++] = addPoint;
                    ret[r++] = addPoint;
                }
                ret[r++] = _itemPoints[i + 2];

                q++;
            }
            // The closing anchor is copied last, so the array still ends on the first anchor.
            ret[r] = _itemPoints[_itemPoints.Length - 1];

            return ret;
        }
        #endregion
        #endregion
        #endregion
    }
}
