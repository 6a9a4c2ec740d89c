/*
 * Defines a rectangle drawing item that fills and outlines its item rectangle, can paint an image
 * clipped to it, and draws text inside it, with its settings held in draw, text and image data
 * sets plus a text string. Each data set setter and each data set PropertyChanged handler follows
 * one sequence: capture the current refresh area, store or update state, recompute bounds and
 * selectors, raise an item property change, then repaint the union of the old and new areas. Hit
 * testing and overlap checks walk the three named selectors built by CreateSelector. Draw
 * settings, text settings and the text are resolved through InheritanceDataSet before use, while
 * the image data set is used directly. Serialization writes each data set and the text under fixed
 * column IDs that OnDeSerialize matches, passing unknown IDs to the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Serialization = System.Runtime.Serialization;
using Permissions = System.Security.Permissions;
using System.Windows.Forms;

using JsDrawControl.Util;
using JsDrawControl.IO;
using JsDrawControl.DataSet;


namespace JsDrawControl.Item
{
    /// <summary>
    /// 矩形アイテムクラス
    /// </summary>
    [System.Serializable]
    public class RectItem : DrawItemBase, ITextItem, ISerializable
    {
        /// <summary>
        /// 描画情報
        /// </summary>
        protected DrawDataSet _drawDataSet;

        /// <summary>
        /// テキスト情報
        /// </summary>
        protected TextDataSet _textDataSet;

        /// <summary>
        /// イメージ情報
        /// </summary>
        protected ImageDataSet _imageDataSet;

        /// <summary>
        /// テキスト文字列
        /// </summary>
        protected string _text;

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public RectItem()
            : base()
        {
        }

        /// <summary>
        /// データ読込みオブジェクトからクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="dataReader">データ読込みオブジェクト</param>
        public RectItem(IDataReader dataReader)
            : base(dataReader)
        {
        }


        /// <summary>
        /// 逆シリアル化済みオブジェクトからクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="info">オブジェクトのシリアル化に必要なデータを格納している Serialization.SerializationInfo</param>
        /// <param name="context">転送元または転送先を表す Serialization.StreamingContext </param>
        public RectItem(Serialization.SerializationInfo info, Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        #region メンバの初期化

        /// <summary>
        /// メンバの初期化を行います。
        /// </summary>
        protected override void Initialize()
        {
            _drawDataSet = new DrawDataSet( new LineDataSet(0.5F, Color.Black, PenStyle.Solid, PenCap.Round),
                                            new FillDataSet( Color.White, Color.Gray, BrushStyle.Solid));
            
            _textDataSet = new TextDataSet( new LineDataSet(0, Color.Black, PenStyle.Solid, PenCap.Round), 
                                            new FillDataSet( Color.Black, Color.Gray, BrushStyle.Solid),
                                            new Font( "MS UI Gothic", 10F), 
                                            new MarginsF( 0F, 0F, 0F, 0F), 
                                            StringAlignment.Center);
            
            // _text starts empty, so UpdateBounds adds no text margins and OnPaint draws no text
            // until a text is set.
            _imageDataSet = new ImageDataSet();
            _text = string.Empty;

            // The item's own data sets already exist when base.Initialize runs, and the
            // inheritance settings are assigned after it returns, so any values the base call left
            // in _inheritanceDataSet are overwritten here.
            base.Initialize();

            _inheritanceDataSet.Status = InheritanceStatus.Default;
            _inheritanceDataSet.DrawDataSet = InheritanceDrawDataSet.Default;
            _inheritanceDataSet.ImageDataSet = InheritanceImageDataSet.Default;
            _inheritanceDataSet.TextDataSet = InheritanceTextDataSet.Default;
        }

        /// <summary>
        /// イベントハンドルを設定します。
        /// </summary>
        protected override void SetEventHandle()
        {
            // Handlers are attached to the data sets created in Initialize; the property setters
            // below detach and reattach them whenever a data set is replaced.
            base.SetEventHandle();

            _drawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
            _textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
            _imageDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
        }
        #endregion

        /// <summary>
        /// ファイナライザ
        /// </summary>
        ~RectItem()
        {
            // The finalizer passes false, so Dispose skips disposing the image data set and only
            // clears the references.
            Dispose(false);
        }

        /// <summary>
        /// アイテムの配置形式を取得します。
        /// </summary>
        public override PlaceStyle PlaceStyle
        {
            get
            {
                return PlaceStyle.Rectangle;
            }
        }

        /// <summary>
        /// アイテムの描画データセットを取得または設定します。
        /// </summary>
        [Category("描画"), Description("アイテムの描画データセットを取得または設定します。")]
        virtual public DrawDataSet DrawDataSet
        {
            get { return _drawDataSet; }
            set
            {
                // Change test: with a null field, only a non-null value counts as a change;
                // otherwise Equals decides, so assigning an equal data set does nothing and raises
                // no event.
                if (_drawDataSet == null ? value != null : !_drawDataSet.Equals(value))
                {
                    if (_drawDataSet != null)
                    {
                        // Removing with a fresh delegate instance works because delegate removal
                        // compares target and method, not the delegate object.
                        _drawDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
                    }

                    DrawDataSet old = _drawDataSet;

                    // The refresh area is taken before the new value is stored, so the region
                    // covered by the old settings is repainted as well.
                    RectangleF reflesh = GetRefleshBounds();
            
                    _drawDataSet = value;

                    if (_drawDataSet != null)
                    {
                        _drawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
                    }
                   
                    // These updates run after the new value is stored because UpdateBounds and
                    // UpdateSelector read the current data sets through InheritanceDataSet.
                    SetSpinPoint();

                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    // The final repaint covers both the area before and the area after the change,
                    // so a shrinking outline leaves no stale pixels.
                    reflesh = CoordUtil.Union(reflesh, GetRefleshBounds());

                    // The event carries the new and old data sets boxed in DataBox and is raised
                    // before the repaint.
                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DrawDataSet", new DataBox(value), new DataBox(old)));

                    Reflesh(reflesh);
                }
            }
        }

        /// <summary>
        /// アイテムのテキストデータセットを取得または設定します。
        /// </summary>
        [Category("描画"), Description("アイテムのテキストデータセットを取得または設定します。")]
        virtual public TextDataSet TextDataSet
        {
            get { return _textDataSet; }
            set
            {
                // Same sequence as the DrawDataSet setter: compare, detach, capture the old area,
                // store, reattach, recompute, notify, repaint.
                if (_textDataSet == null ? value != null : !_textDataSet.Equals(value))
                {
                    if (_textDataSet != null)
                    {
                        _textDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
                    }

                    TextDataSet old = _textDataSet;

                    RectangleF reflesh = GetRefleshBounds();

                    _textDataSet = value;

                    if (_textDataSet != null)
                    {
                        _textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
                    }
                    
                    SetSpinPoint();

                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    reflesh = CoordUtil.Union(reflesh, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet", new DataBox(value), new DataBox(old)));

                    Reflesh(reflesh);
                }
            }
        }

        /// <summary>
        /// アイテムのイメージデータセットを取得または設定します。
        /// </summary>
        [Category("描画"), Description("アイテムのイメージデータセットを取得または設定します。")]
        virtual public ImageDataSet ImageDataSet
        {
            get { return _imageDataSet; }
            set
            {
                // Same sequence as the DrawDataSet setter, applied to the image data set.
                if (_imageDataSet == null ? value != null : !_imageDataSet.Equals(value))
                {
                    if (_imageDataSet != null)
                    {
                        _imageDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
                    }

                    ImageDataSet old = _imageDataSet;

                    RectangleF reflesh = GetRefleshBounds();

                    _imageDataSet = value;

                    if (_imageDataSet != null)
                    {
                        _imageDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
                    }
                    
                    SetSpinPoint();

                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    reflesh = CoordUtil.Union(reflesh, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet", new DataBox(value), new DataBox(old)));

                    Reflesh(reflesh);
                }
            }
        }

        /// <summary>
        /// アイテムのテキストを取得または設定します。
        /// </summary>
        [Category("描画"), Description("アイテムのテキストを取得または設定します。")]
        virtual public string Text
        {
            get { return _text; }
            set
            {
                // A string Equals check, so setting the same text raises nothing; the repaint uses
                // the no-argument Reflesh rather than a computed area.
                if (_text == null ? value != null : !_text.Equals(value))
                {
                    string old = _text;

                    _text = value;

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Text", new DataBox(value), new DataBox(old)));

                    Reflesh();
                }
            }
        }

        /// <summary>
        /// シリアライズに必要な情報を提供します。
        /// </summary>
        /// <param name="info">データをシリアル化して格納する情報を保有している Serialization.SerializationInfo</param>
        /// <param name="context">シリアル化ストリームの送信先を表す Serialization.StreamingContext</param>
        [Permissions.SecurityPermission(Permissions.SecurityAction.LinkDemand, Flags = Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(Serialization.SerializationInfo info, Serialization.StreamingContext context)
        {
            // Only base state goes into info here; the data sets and text are written by
            // OnSerialize instead.
            base.GetObjectData(info, context);
        }

        #region ヒットテスト

        /// <summary>
        /// アイテムが指定された座標を含んでいるか判定します。
        /// </summary>
        /// <param name="pt">判定する座標</param>
        /// <param name="r">半径</param>
        /// <returns>ヒット状態</returns>
        public override bool Contains(PointF pt, float r)
        {
            bool hit = false;

            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            // Hit tolerance is half the outline width but never less than r. Example: width 4 and
            // r 1 give 2; width 1 and r 3 give 3.
            float lineW = drawDataSet.LineDataSet.Width / 2;
            if (lineW < r)
                lineW = r;
            
            // Selectors are tested in list order (line, rectangle, text), disabled ones are
            // skipped, and the loop stops at the first hit.
            foreach (Selector selector in _selectorList)
            {
                if (selector.Enabled)
                {
                    switch (selector.Name)
                    {
                        case "line":
                            // Selector.Contains signals a hit with a non-negative result.
                            if (0 <= selector.Contains(pt, lineW))
                                hit = true;
                            break;

                        case "text":
                            // The text area counts as a hit only while CanTextEdit is true.
                            if (CanTextEdit)
                                if (0 <= selector.Contains(pt, lineW))
                                    hit = true;
                            break;

                        case "rectangle":
                            // The interior counts only when it is filled or holds an image, so an
                            // unfilled rectangle without an image is hit only on its outline or
                            // text area.
                            if ((BrushStyle.None != drawDataSet.FillDataSet.Style) || (null != _imageDataSet.Image))
                            {
                                if (0 <= selector.Contains(pt, lineW))
                                    hit = true;
                            }
                            break;
                    }

                    if (hit)
                        break;
                }
            }

            return hit;
        }

        /// <summary>
        /// 非ヒットの判定エリアとして、アイテムが指定された座標を含んでいるか判定します。
        /// </summary>
        /// <param name="pt">判定する座標</param>
        /// <param name="r">半径</param>
        /// <returns>ヒット状態</returns>
        public override bool ContainsExclusionSubArea(PointF pt, float r)
        {
            // Same test as Contains but without the text selector, so the text area never counts
            // here.
            bool hit = false;

            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            float lineW = drawDataSet.LineDataSet.Width / 2;
            if (lineW < r)
                lineW = r;
            
            foreach (Selector selector in _selectorList)
            {
                if (selector.Enabled)
                {
                    switch (selector.Name)
                    {
                        case "line":
                            if (0 <= selector.Contains(pt, lineW))
                                hit = true;
                            break;

                        case "rectangle":
                            if ((BrushStyle.None != drawDataSet.FillDataSet.Style) || (null != _imageDataSet.Image))
                            {
                                if (0 <= selector.Contains(pt, lineW))
                                    hit = true;
                            }
                            break;
                    }

                    if (hit)
                        break;
                }
            }

            return hit;
        }

        /// <summary>
        /// 当該アイテムが指定された矩形で重なっているか判定します。
        /// 全てのセレクター要素に対して判定され、もっとも強い重なりを返します。
        /// </summary>
        /// <param name="rect">判定に使われる矩形</param>
        /// <returns>重なり状態</returns>
        public override OverLapType Overlap(RectangleF rect)
        {
            // Returns the result of the first enabled line or rectangle selector, in list order,
            // whose Overlap is not None; the text selector is not consulted, and an unfilled
            // imageless rectangle overlaps only through its outline.
            OverLapType overLap = OverLapType.None;

            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            foreach (Selector selector in _selectorList)
            {
                if (selector.Enabled)
                {
                    switch (selector.Name)
                    {
                        case "line":
                            overLap = selector.Overlap(rect);
                            break;

                        case "rectangle":
                            if ((BrushStyle.None != drawDataSet.FillDataSet.Style) || (null != _imageDataSet.Image))
                            {
                                overLap = selector.Overlap(rect);
                            }
                            break;
                    }

                    if (overLap != OverLapType.None)
                        break;
                }
            }

            return overLap;
        }
        #endregion

        #region アイテム情報の更新

        /// <summary>
        /// 選択矩形の情報を更新します。
        /// </summary>
        public override void UpdateBounds()
        {
            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
            TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
            string text = InheritanceDataSet.GetText(_text);

            // Margins start from the draw settings and are widened by the text margins only when
            // text is non-empty and by the image margins only when an image is set.
            MarginsF padding = drawDataSet.GetMargin();

            if (!string.IsNullOrEmpty(text))
            {
                padding = padding.Union(textDataSet.GetMargin());
            }

            if (null != _imageDataSet.Image)
            {
                padding = padding.Union(_imageDataSet.GetMargin());
            }

            // _itemBounds follows the bare item rectangle, while _drawBounds follows the rectangle
            // inflated by the combined margins, so repaint areas include outline, text and image
            // overhang.
            _itemBounds = MakeBounds(_itemRect);
            _drawBounds = MakeBounds(CoordUtil.Inflate(_itemRect, padding));
        }

        /// <summary>
        /// 配置用のカーソルを取得します。
        /// </summary>
        /// <param name="mouseDown">マウスボタン状態</param>
        /// <returns>マウスボタン状態に応じた配置用カーソル</returns>
        public override Cursor GetPlaceCursor(bool mouseDown)
        {
            Cursor cursor = Cursors.Default;
            if (mouseDown)
            {
                cursor = CursorUtil.GetCursor(CursorType.ItemRectDn);
            }
            else
            {
                cursor = CursorUtil.GetCursor(CursorType.ItemRectUp);
            }

            return cursor;
        }

        /// <summary>
        /// 選択矩形を作成します。
        /// </summary>
        protected override void CreateSelector()
        {
            // These names are the keys every switch in this class matches on; renaming one
            // disables its branches. The insertion order is the order Contains and Overlap test
            // them.
            _selectorList.Add( new Selector( this, SelectPointType.Line, "line"));
            _selectorList.Add( new Selector( this, SelectPointType.Rectangle, "rectangle"));
            _selectorList.Add( new Selector( this, SelectPointType.Rectangle, "text"));
        }

        /// <summary>
        /// 選択矩形の情報を更新します。
        /// </summary>
        public override void UpdateSelector()
        {
            // Line and rectangle selectors take the full item rectangle; the text selector takes
            // it shrunk by the text padding, and keeps its previous rectangle if the resolved text
            // data set is null.
            TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
            
            foreach (Selector selector in _selectorList)
            {
                switch (selector.Name)
                {
                    case "line":
                    case "rectangle":
                        selector.SetSelectRect(_itemRect);
                        break;

                    case "text":
                        if (null != textDataSet)
                        {
                            selector.SetSelectRect(CoordUtil.Dwindle(_itemRect, textDataSet.Padding));
                        }
                        break;
                }
            }
        }
        #endregion

        #region 入出力
        /// <summary>
        /// 出力処理を行います。
        /// </summary>
        /// <param name="e">出力イベント引数</param>
        protected override void OnSerialize(SerializeEventArgs e)
        {
            base.OnSerialize(e);

            // Each ID here must match a case in OnDeSerialize; reading matches by ID, so the write
            // order need not follow the numeric order.
            e.Writer.Write(0x00FF0105, _drawDataSet);
            e.Writer.Write(0x00FF0106, _textDataSet);
            e.Writer.Write(0x00FF0108, _imageDataSet);
            e.Writer.Write(0x00FF0107, _text);
        }

        /// <summary>
        /// 入力処理を行います。
        /// </summary>
        /// <param name="e">入力イベント引数</param>
        protected override void OnDeSerialize(DeSerializeEventArgs e)
        {
            // Values go straight into the fields without the property setters, so no
            // PropertyChanged subscriptions are moved and no item events are raised; an as cast
            // leaves a field null if the stored value has another type.
            switch (e.Column.ColumnID)
            {
                case 0x00FF0105:
                    _drawDataSet = e.Value.GetCustomValue() as DrawDataSet;
                    break;

                case 0x00FF0106:
                    _textDataSet = e.Value.GetCustomValue() as TextDataSet;
                    break;

                case 0x00FF0108:
                    _imageDataSet = e.Value.GetCustomValue() as ImageDataSet;
                    break;

                case 0x00FF0107:
                    _text = e.Value.GetStringValue();
                    break;

                default:
                    base.OnDeSerialize(e);
                    break;
            }
        }
        #endregion

        #region 配置

        /// <summary>
        /// 配置時に発生するイベントに処理を追加し処理を行います。
        /// </summary>
        /// <param name="e">配置イベント引数</param>
        protected override void OnPlace(ItemPlaceEvetArgs e)
        {
            // Only rectangle placement data is accepted; any other data type sets Cancel, and the
            // base handler runs in both cases.
            if (IODataType.RectangleF == e.PlaceData.DataType)
            {
                ItemRect = e.PlaceData.GetRectangleFValue();
            }
            else
            {
                e.Cancel = true;
            }

            base.OnPlace(e);
        }
        #endregion

        #region イベントハンドラ・オーバーライド
        /// <summary>
        /// 再描画時に発生するイベントに処理を追加し処理を行います。
        /// </summary>
        /// <param name="e">再描画イベント引数</param>
        protected override void OnPaint(ItemPaintEventArgs e)
        {
            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
            TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
            string text = InheritanceDataSet.GetText(_text);

            // Without an image, one call fills and outlines the rectangle; with an image, fill,
            // image and outline are drawn as separate steps so the outline lies over the image.
            if (null == _imageDataSet.Image)
            {
                DrawUtil.FillRectangle(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, drawDataSet, _itemRect);
            }
            else
            {
                DrawUtil.FillRectangle(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, drawDataSet.FillDataSet, _itemRect);

                // The clip is saved, narrowed to the item rectangle in item coordinates so the
                // image cannot paint outside it, and restored before the outline is drawn.
                Region save = e.ItemGraphics.Clip;
                e.ItemGraphics.SetClip(e.CoordConv.ConvScaleToItemRect(_itemRect), CombineMode.Intersect);

                DrawUtil.DrawImage(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, _imageDataSet, _itemRect);

                e.ItemGraphics.Clip = save;

                DrawUtil.DrawRectangle(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, drawDataSet.LineDataSet, _itemRect);
            }

            // Text is not painted while in-place text editing is active, and empty text is
            // skipped.
            if ((IsTextEditing == false) && (!string.IsNullOrEmpty(text)))
            {
                DrawUtil.DrawString(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, textDataSet, text, _itemRect);
            }

            // base.OnPaint runs last, so whatever it draws lies over the fill, image, outline and
            // text.
            base.OnPaint(e);
        }

        /// <summary>
        /// 配置フレームを描画時に発生するイベントに処理を追加し処理を行います。
        /// </summary>
        /// <param name="e">配置フレームを描画のイベント引数</param>
        protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e)
        {
            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            // The placement frame uses the frame style from the event with this item's resolved
            // line width, over the rectangle being placed.
            DrawUtil.FillRectangle(e.ScreenGraphics, e.CoordConv, ScaleCoordDirection.ScaleToScreen, e.FrameDrawDataSet, drawDataSet.LineDataSet.Width, e.PlaceData.GetRectangleFValue());
           
            base.OnPaintPlaceFrame(e);
        }
        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 再描画型の描画データセットのデータセット値が変更された時の処理を行います。
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">イベント引数</param>
        virtual protected void drawDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
        {
            // Unlike the setter, the union is taken right after UpdateBounds, before selectors and
            // adjusters are updated; the property name is prefixed with "DrawDataSet." so
            // listeners can tell nested changes from whole replacements.
            RectangleF reflesh = GetRefleshBounds();

            SetSpinPoint();
 
            UpdateBounds();
            reflesh = CoordUtil.Union(reflesh, GetRefleshBounds());

            UpdateSelector();
            UpdateAdjuster();

            OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DrawDataSet." + e.PropertyName, e.NewValue,e.OldValue));

            Reflesh( reflesh);
        }

        /// <summary>
        /// 再描画型のテキストデータセットのデータセット値が変更された時の処理を行います。
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">イベント引数</param>
        virtual protected void textDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
        {
            // Text changes recompute bounds and selectors only; SetSpinPoint and UpdateAdjuster
            // are not called here.
            RectangleF reflesh = GetRefleshBounds();

            UpdateBounds();
            reflesh = CoordUtil.Union(reflesh, GetRefleshBounds());

            UpdateSelector();

            OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet." + e.PropertyName, e.NewValue, e.OldValue));

            Reflesh(reflesh);
        }

        /// <summary>
        /// 再描画型のイメージデータセットのデータセット値が変更された時の処理を行います。
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">イベント引数</param>
        virtual protected void imageDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
        {
            // Image changes follow the text handler: bounds and selectors only, with the name
            // prefixed by "ImageDataSet.".
            RectangleF reflesh = GetRefleshBounds();

            UpdateBounds();
            reflesh = CoordUtil.Union(reflesh, GetRefleshBounds());

            UpdateSelector();

            OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet." + e.PropertyName, e.NewValue, e.OldValue));

            Reflesh(reflesh);
        }
        #endregion

        #region IDisposable メンバ

        /// <summary>
        /// オブジェクトを破棄します。
        /// </summary>
        /// <param name="disposing">破棄されているかどうか</param>
        protected override void Dispose(bool disposing)
        {
            // Only the image data set is disposed, and only on the managed path; all three
            // references are cleared on both paths.
            if (!disposed)
            {
                if (disposing)
                {
                    // マネージ リソースの開放
                    if (_imageDataSet !=null)
                    {
                        _imageDataSet.Dispose();
                    }
                }

                _imageDataSet = null;
                _textDataSet = null;
                _drawDataSet = null;
            }

            // base.Dispose runs whether or not this instance was already disposed.
            base.Dispose(disposing);
        }
        #endregion
    }


}
