/*
 * RoundItem is a hand-drawn rounded shape placed from a rectangle, with an outline, a fill, an
 * optional image clipped to the shape, and optional text. Its outline is one closed run of cubic
 * Bezier curves. GetDrawPoints derives it from the item rectangle and a corner ratio from 0 to 1
 * on each axis, and painting, hit testing, the selectors and the "corner" adjuster all use that
 * same point list. The property setters and the data set change handlers recompute the spin point,
 * bounds, selectors and adjuster, then raise a property change event and repaint the union of the
 * old and new areas. OnSerialize and OnDeSerialize store the three data sets, the text and the
 * corner point under matching column IDs.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using JsDrawControl.DataSet;
using JsDrawControl.IO;
using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item {
    /// <summary>
    /// 手書き丸アイテムのクラスです。
    /// </summary>
    [Serializable]
    public class RoundItem : DrawItemBase, ITextItem, IO.ISerializable {
        /// <summary>
        /// アイテムの描画データセットです。
        /// </summary>
        protected DrawDataSet _drawDataSet;

        /// <summary>
        /// アイテムのテキストデータセットです。
        /// </summary>
        protected TextDataSet _textDataSet;

        /// <summary>
        /// アイテムのテキストです。
        /// </summary>
        protected string _text;

        /// <summary>
        /// アイテムのイメージデータセットです。
        /// </summary>
        protected ImageDataSet _imageDataSet;

        /// <summary>
        /// コーナーポイントです。
        /// </summary>
        protected PointF _cornerPoint;

        /// <summary>
        /// コーナーポイントを退避しておくワーク変数です。
        /// </summary>
        private PointF _saveCornerPoint;

        /// <summary>
        /// 引数なしのインスタンス作成用です。
        /// </summary>
        public RoundItem() : base() {
            // All state is prepared by the base constructor, so this constructor has nothing of
            // its own to do.
            return;
        }

        /// <summary>
        /// シリアライズされたデータからインスタンス作成用です。
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public RoundItem(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
            // Restores the item through the base serialization constructor; RoundItem adds no
            // fields to the SerializationInfo itself.
            return;
        }

        /// <summary>
        /// XMLから読み込んだデータからインスタンス作成用です。
        /// </summary>
        /// <param name="dataReader">IDataReader</param>
        public RoundItem(IDataReader dataReader) : base(dataReader) {
            // Field values read from XML arrive through OnDeSerialize, which the base reading path
            // is expected to drive; nothing else is set here.
            return;
        }

        /// <summary>
        /// アイテムを初期化します。
        /// </summary>
        protected override void Initialize() {
            // SetEventHandle dereferences all three data sets when it subscribes to them, so each
            // must be non-null before that runs.
            _drawDataSet = new DrawDataSet(
                new LineDataSet(0.5f, Color.Black, PenStyle.Solid, PenCap.Round),
                new FillDataSet(Color.White, Color.Gray, BrushStyle.Solid));

            _textDataSet = new TextDataSet(
                new LineDataSet(0f, Color.Black, PenStyle.Solid, PenCap.Round),
                new FillDataSet(Color.Black, Color.Gray, BrushStyle.Solid),
                new Font("MS UI Gothic", 10f),
                new MarginsF(0f, 0f, 0f, 0f), StringAlignment.Center);

            // The image data set starts with no image, so painting takes the plain fill path and
            // the closeBeziers hit test depends on the fill style alone.
            _imageDataSet = new ImageDataSet();

            // Text starts empty rather than null, so UpdateBounds adds no text margin and OnPaint
            // draws no string until text is set.
            _text = string.Empty;

            // A corner ratio of 0.5 on both axes gives each corner curve half of the available
            // half-width and half-height; with a 100 x 60 rectangle the curves span 25 units
            // across and 15 down.
            _cornerPoint = new PointF(0.5f, 0.5f);

            // The inheritance settings below are assigned after the base initialization, so these
            // Default values take the place of anything the base set.
            base.Initialize();

            // Every inherited aspect starts as Default; the InheritanceDataSet.Get... calls in
            // painting and bounds code read through these settings.
            InheritanceDataSet.Status =
                InheritanceStatus.Default;
            InheritanceDataSet.DrawDataSet =
                InheritanceDrawDataSet.Default;
            InheritanceDataSet.ImageDataSet =
                InheritanceImageDataSet.Default;
            InheritanceDataSet.TextDataSet =
                InheritanceTextDataSet.Default;
            return;
        }

        /// <summary>
        /// 描画アイテムのイベントに対するイベントハンドルを結びつけます。
        /// </summary>
        protected override void SetEventHandle() {
            // The base handlers are connected first; each of this item's data sets then gets its
            // own handler, and every setter below moves that subscription whenever the data set is
            // replaced.
            base.SetEventHandle();

            _drawDataSet.PropertyChanged +=
                new DataSetPropertyChanged_EventHandler(
                drawDataSet_PropertyChanged);

            _textDataSet.PropertyChanged +=
                new DataSetPropertyChanged_EventHandler(
                textDataSet_PropertyChanged);

            _imageDataSet.PropertyChanged +=
                new DataSetPropertyChanged_EventHandler(
                imageDataSet_PropertyChanged);
            return;
        }

        /// <summary>
        /// アイテムのデストラクタです。
        /// </summary>
        ~RoundItem() {
            // Finalization passes false, so Dispose only drops the data set references and does
            // not dispose the image data set.
            Dispose(false);
            return;
        }

        /// <summary>
        /// アイテムの配置スタイルを取得します。
        /// </summary>
        public override PlaceStyle PlaceStyle {
            // Rectangle placement matches OnPlace, which accepts only RectangleF place data.
            get { return PlaceStyle.Rectangle; }
        }

        /// <summary>
        /// アイテムの描画データセットを取得または設定します。
        /// </summary>
        [Category("描画"),
        Description("アイテムの描画データセットを取得または設定します。")]
        public virtual DrawDataSet DrawDataSet {
            // May be null after Dispose, or after OnDeSerialize when the stored value is not a
            // DrawDataSet.
            get { return _drawDataSet; }
            set {
                // Assigning the same data set, or null when the field is already null, returns at
                // once, so no event or repaint is produced.
                if ((_drawDataSet == null && value == null) ||
                    (_drawDataSet != null && _drawDataSet.Equals(value))) {
                    return;
                }

                // The handler is removed from the outgoing data set so that later edits to it no
                // longer update or repaint this item.
                if (_drawDataSet != null) {
                    _drawDataSet.PropertyChanged -=
                        new DataSetPropertyChanged_EventHandler(
                        drawDataSet_PropertyChanged);
                }

                // The old data set is kept so the change event can report both values.
                DrawDataSet oldDataSet = _drawDataSet;

                // The repaint area is taken before the swap; a thicker line can grow the drawn
                // bounds, and uniting this with the area after the swap makes sure both old and
                // new pixels are repainted.
                RectangleF refleshBounds = GetRefleshBounds();

                _drawDataSet = value;

                // A null value leaves the item with no subscription, but the update calls below
                // still run.
                if (_drawDataSet != null) {
                    _drawDataSet.PropertyChanged +=
                        new DataSetPropertyChanged_EventHandler(
                        drawDataSet_PropertyChanged);
                }

                // 回転の中心座標を再設定します。
                SetSpinPoint();

                // 境界領域を更新します。
                UpdateBounds();

                // 選択枠座標を更新します。
                UpdateSelector();

                // 調整枠座標を更新します。
                UpdateAdjuster();

                // For example, an area of (0,0,10,10) before and (0,0,20,20) after unite to
                // (0,0,20,20), so the repaint also clears anything the old outline covered beyond
                // the new one.
                refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                // アイテムが書き換えられた事を知らせるイベントを発生させます。
                OnPropertyChanged(new ItemPropertyChangedEventArgs(
                    this, "DrawDataSet",
                    new DataBox(value), new DataBox(oldDataSet)));

                // キャンパスを描き直します。
                Reflesh(refleshBounds);
                return;
            }
        }

        /// <summary>
        /// アイテムのテキストデータセットを取得または設定します。
        /// </summary>
        [Category("描画"),
        Description("アイテムのテキストデータセットを取得または設定します。")]
        public virtual TextDataSet TextDataSet {
            get { return _textDataSet; }
            set {
                // Same pattern as DrawDataSet: an equal value is ignored, the handler moves to the
                // new data set, and the old and new repaint areas are united.
                if ((_textDataSet == null && value == null) ||
                    (_textDataSet != null && _textDataSet.Equals(value))) {
                    return;
                }

                if (_textDataSet != null) {
                    _textDataSet.PropertyChanged -=
                        new DataSetPropertyChanged_EventHandler(
                        textDataSet_PropertyChanged);
                }

                TextDataSet oldDataSet = _textDataSet;

                // Text margins enter UpdateBounds only when the text is non-empty, so a new text
                // data set can change the drawn bounds.
                RectangleF refleshBounds = GetRefleshBounds();

                _textDataSet = value;

                if (_textDataSet != null) {
                    _textDataSet.PropertyChanged +=
                        new DataSetPropertyChanged_EventHandler(
                        textDataSet_PropertyChanged);
                }

                // 回転の中心座標を再設定します。
                SetSpinPoint();

                // 境界領域を更新します。
                UpdateBounds();

                // 選択枠座標を更新します。
                UpdateSelector();

                // 調整枠座標を更新します。
                UpdateAdjuster();

                refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                // アイテムが書き換えられた事を知らせるイベントを発生させます。
                OnPropertyChanged(new ItemPropertyChangedEventArgs(
                    this, "TextDataSet",
                    new DataBox(value), new DataBox(oldDataSet)));

                // キャンパスを描き直します。
                Reflesh(refleshBounds);
                return;
            }
        }

        /// <summary>
        /// アイテムのイメージデータセットを取得または設定します。
        /// </summary>
        [Category("描画"),
        Description("アイテムのイメージデータセットを取得または設定します。")]
        public virtual ImageDataSet ImageDataSet {
            get { return _imageDataSet; }
            set {
                // Same pattern as the other data set setters; an image margin enters the bounds
                // only while ImageDataSet.Image is not null.
                if ((_imageDataSet == null && value == null) ||
                    (_imageDataSet != null && _imageDataSet.Equals(value))) {
                    return;
                }

                if (_imageDataSet != null) {
                    _imageDataSet.PropertyChanged -=
                        new DataSetPropertyChanged_EventHandler(
                        imageDataSet_PropertyChanged);
                }

                ImageDataSet oldDataSet = _imageDataSet;

                // With an image present the image margin is part of the drawn bounds, so the area
                // before the swap must be captured here.
                RectangleF refleshBounds = GetRefleshBounds();

                _imageDataSet = value;

                if (_imageDataSet != null) {
                    _imageDataSet.PropertyChanged +=
                        new DataSetPropertyChanged_EventHandler(
                        imageDataSet_PropertyChanged);
                }

                // 回転の中心座標を再設定します。
                SetSpinPoint();

                // 境界領域を更新します。
                UpdateBounds();

                // 選択枠座標を更新します。
                UpdateSelector();

                // 調整枠座標を更新します。
                UpdateAdjuster();

                refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                // アイテムが書き換えられた事を知らせるイベントを発生させます。
                OnPropertyChanged(new ItemPropertyChangedEventArgs(
                    this, "ImageDataSet",
                    new DataBox(value), new DataBox(oldDataSet)));

                // キャンパスを描き直します。
                Reflesh(refleshBounds);
                return;
            }
        }

        /// <summary>
        /// アイテムのテキストを取得または設定します。
        /// </summary>
        [Category("描画"),
        Description("アイテムのテキストを取得または設定します。")]
        public virtual string Text {
            get { return _text; }
            set {
                // String equality is by value, so assigning an equal string raises no event.
                if ((_text == null && value == null) ||
                    (_text != null && _text.Equals(value))) {
                    return;
                }

                string oldString = _text;

                // Only the text is stored here; bounds, selectors and the adjuster are left as
                // they are, and the whole item is repainted through Reflesh() rather than a
                // computed area.
                _text = value;

                // アイテムが書き換えられた事を知らせるイベントを発生させます。
                OnPropertyChanged(new ItemPropertyChangedEventArgs(
                    this, "Text",
                    new DataBox(value), new DataBox(oldString)));

                // キャンパスを描き直します。
                Reflesh();
                return;
            }
        }

        /// <summary>
        /// 各コーナーの位置を 0.0 ～ 1.0 で取得または設定します。
        /// </summary>
        [Category("アイテム"),
        Description("各コーナーの位置を 0.0 ～ 1.0 で設定します。"),
        TypeConverter(typeof(JsDrawControl.PropertyConverter.PointF_PropertyConverter))]
        public virtual PointF CornerPoint {
            get { return _cornerPoint; }
            set {
                // The change test compares the raw value before clamping.
                if (_cornerPoint != value) {
                    PointF oldPoint = _cornerPoint;

                    RectangleF refleshBounds = GetRefleshBounds();

                    _cornerPoint = value;

                    // Each axis is clamped to the range 0 to 1; for example (1.4, -0.2) is stored
                    // as (1, 0).
                    if (_cornerPoint.X < 0f) {
                        _cornerPoint.X = 0f;
                    }

                    if (_cornerPoint.Y < 0f) {
                        _cornerPoint.Y = 0f;
                    }

                    // At 1 the straight edge segments from GetDrawPoints have zero length, and at
                    // 0 the corner curves collapse onto the rectangle corners.
                    if (1f < _cornerPoint.X) {
                        _cornerPoint.X = 1f;
                    }

                    if (1f < _cornerPoint.Y) {
                        _cornerPoint.Y = 1f;
                    }

                    // 回転の中心座標を再設定します。
                    SetSpinPoint();

                    // 境界領域を更新します。
                    UpdateBounds();

                    // 選択枠座標を更新します。
                    UpdateSelector();

                    // 調整枠座標を更新します。
                    UpdateAdjuster();

                    // The corner ratio moves the outline inside the item rectangle, so the areas
                    // before and after are united for the repaint.
                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    // アイテムが書き換えられた事を知らせるイベントを発生させます。
                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "CornerPoint",
                        new DataBox(value), new DataBox(oldPoint)));

                    // キャンパスを描き直します。
                    Reflesh(refleshBounds);
                }
                return;
            }
        }

        /// <summary>
        /// ジオメトリデータを作成します。
        /// </summary>
        /// <param name="info">作成先</param>
        /// <param name="context">ストリーム先</param>
        public override void GetObjectData(
            SerializationInfo info, StreamingContext context) {
            // Only base data goes into the SerializationInfo; this item's own fields are written
            // through OnSerialize.
            base.GetObjectData(info, context);
            return;
        }

        /// <summary>
        /// 引数で指定された座標が描画座標内か判定します。
        /// </summary>
        /// <param name="pt">座標</param>
        /// <param name="r">判定を広げる半径</param>
        /// <returns>座標が描画座標内の場合は true</returns>
        public override bool Contains(PointF pt, float r) {
            // Hit test against the enabled selectors in list order; the first selector that
            // reports a hit ends the search.
            bool containResult = false;
            // The inherited draw data set decides below whether the filled interior counts as a
            // hit.
            DrawDataSet drowDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            // 太さを調べます。
            float max = DrawDataSet.LineDataSet.Width / 2f;

            // The tolerance is the larger of half the line width and r; for example, a line width
            // of 0.5 gives 0.25, and with r = 3 the tolerance becomes 3.
            if (max < r) {
                max = r;
            }

            // The selector names are set in CreateSelector, and the string cases here must match
            // them.
            foreach (Selector sel in _selectorList) {
                if (sel.Enabled == false) {
                    continue;
                }

                switch (sel.Name) {
                    case "beziers":
                        // Selector.Contains reports a hit with a value of zero or more, and the
                        // code treats any negative value as a miss.
                        if (0 <= sel.Contains(pt, max)) {
                            containResult = true;
                        }
                        break;

                    case "closeBeziers":
                        // An interior with no fill and no image is not clickable, so only the
                        // outline catches the point.
                        if (drowDataSet.FillDataSet.Style == BrushStyle.None &&
                            _imageDataSet.Image == null) {
                            break;
                        }

                        if (0 <= sel.Contains(pt, max)) {
                            containResult = true;
                        }
                        break;

                    case "text":
                        // The text rectangle counts only while text editing is possible.
                        if (!CanTextEdit) {
                            break;
                        }

                        if (0 <= sel.Contains(pt, max)) {
                            containResult = true;
                        }
                        break;
                }

                // Ends the loop on the first hit, so later selectors are never tested.
                if (containResult == true) {
                    break;
                }
            }
            return containResult;
        }

        /// <summary>
        /// 除外する座標内の指定された座標が描画座標内か判定します。
        /// </summary>
        /// <param name="pt">座標</param>
        /// <param name="r">判定を広げる半径</param>
        /// <returns>座標が除外する座標内の描画座標内の場合は true</returns>
        public override bool ContainsExclusionSubArea(PointF pt, float r) {
            // Same as Contains but without the "text" selector, so only the outline and the filled
            // interior count here.
            bool containResult = false;
            DrawDataSet drowDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            // 太さを調べます。
            float max = DrawDataSet.LineDataSet.Width / 2f;

            if (max < r) {
                max = r;
            }

            foreach (Selector sel in _selectorList) {
                if (sel.Enabled == false) {
                    continue;
                }

                switch (sel.Name) {
                    case "beziers":
                        if (0 <= sel.Contains(pt, max)) {
                            containResult = true;
                        }
                        break;

                    case "closeBeziers":
                        if (drowDataSet.FillDataSet.Style == BrushStyle.None &&
                            _imageDataSet.Image == null) {
                            break;
                        }

                        if (0 <= sel.Contains(pt, max)) {
                            containResult = true;
                        }
                        break;
                }

                if (containResult == true) {
                    break;
                }
            }
            return containResult;
        }

        /// <summary>
        /// 引数で指定された領域内に描画座標の部分が重なっているか判定します。
        /// </summary>
        /// <param name="rect">領域</param>
        /// <returns>OverLap の値</returns>
        public override OverLapType Overlap(RectangleF rect) {
            // Each enabled selector overwrites overLapType, and the loop stops at the first result
            // that is not None, so that result is the one returned.
            OverLapType overLapType = OverLapType.None;
            DrawDataSet drowDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            foreach (Selector sel in _selectorList) {
                if (sel.Enabled == false) {
                    continue;
                }

                switch (sel.Name) {
                    case "beziers":
                        // The outline selector is checked against the rectangle regardless of the
                        // fill.
                        overLapType = sel.Overlap(rect);
                        break;

                    case "closeBeziers":
                        // With no fill and no image the interior is skipped and overLapType keeps
                        // its value from the previous selector.
                        if (drowDataSet.FillDataSet.Style == BrushStyle.None &&
                            _imageDataSet.Image == null) {
                            break;
                        }

                        overLapType = sel.Overlap(rect);
                        break;
                }

                // Stops at the first selector that reports any overlap.
                if (overLapType != OverLapType.None) {
                    break;
                }
            }
            return overLapType;
        }

        /// <summary>
        /// 境界領域を更新します。
        /// </summary>
        public override void UpdateBounds() {
            // Bounds use the inherited data sets and text, so an item that inherits its appearance
            // is measured by what it actually draws.
            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
            TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
            string drawText = InheritanceDataSet.GetText(_text);

            // マージンを取得します。
            MarginsF marginsF = drawDataSet.GetMargin();

            // The text margin is added only when there is text to draw.
            if (!string.IsNullOrEmpty(drawText)) {
                marginsF = marginsF.Union(textDataSet.GetMargin());
            }

            // The image margin is added only while an image is set.
            if (_imageDataSet.Image != null) {
                marginsF = marginsF.Union(_imageDataSet.GetMargin());
            }

            // _itemBounds covers the bare rectangle; _drawBounds also includes the combined
            // margins for the line, the text and the image.
            _itemBounds = MakeBounds(_itemRect);
            _drawBounds = MakeBounds(CoordUtil.Inflate(_itemRect, marginsF));
            return;
        }

        /// <summary>
        /// 配置中の配置状態に応じたカーソルを取得します。
        /// </summary>
        /// <param name="mouseDown">マウスのボタン状態。
        /// マウスを押されている場合は true。</param>
        /// <returns>配置中カーソル</returns>
        public override Cursor GetPlaceCursor(bool mouseDown) {
            Cursor cursor = Cursors.Default;

            // Placing shows one cursor while the button is held and another while it is up.
            if (mouseDown == true) {
                cursor = CursorUtil.GetCursor(CursorType.ItemRoundDn);
            }
            else {
                cursor = CursorUtil.GetCursor(CursorType.ItemRoundUp);
            }
            return cursor;
        }

        /// <summary>
        /// 選択枠のオブジェクトを生成します。
        /// </summary>
        protected override void CreateSelector() {
            // Both Bezier selectors receive the same points in UpdateSelector; "beziers" is always
            // hit-tested, while "closeBeziers" counts only when the interior is filled or holds an
            // image.
            _selectorList.Add(new Selector(this, SelectPointType.Beziers, "beziers"));
            _selectorList.Add(new Selector(this, SelectPointType.CloseBeziers, "closeBeziers"));
            // The "text" selector is a rectangle set from the item rectangle minus the text
            // padding.
            _selectorList.Add(new Selector(this, SelectPointType.Rectangle, "text"));
            return;
        }

        /// <summary>
        /// 選択枠を更新します。
        /// </summary>
        public override void UpdateSelector() {
            // The inherited text data set supplies the padding used for the text selector.
            TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);

            foreach (Selector sel in _selectorList) {
                switch (sel.Name) {
                    case "beziers":
                    case "closeBeziers":
                        // The selectors get the same 25 points that OnPaint draws, so hits follow
                        // the visible outline.
                        sel.SetSelectPoints(GetDrawPoints(_itemRect, _cornerPoint));
                        break;

                    case "text":
                        // With no text data set the text selector keeps its previous rectangle;
                        // continue moves on to the next selector.
                        if (textDataSet == null) {
                            continue;
                        }

                        // テキスト選択枠を設定します。
                        sel.SetSelectRect(CoordUtil.Dwindle(_itemRect, textDataSet.Padding));
                        break;
                }
            }
            return;
        }

        /// <summary>
        /// 調整点のオブジェクトを生成します。
        /// </summary>
        protected override void CreateAdjuster() {
            // ポイント調整点を作成して調整リストに加えます。
            PointAdjuster pointAdjuster = new PointAdjuster(this, "corner");
            // The handle is offset by 10 screen pixels on each axis; OnPlaceAdjuster subtracts the
            // same offset, converted to scale units, before it turns the drop point back into a
            // ratio.
            pointAdjuster.Offset = new Point(10, 10);
            // The name "corner" is what UpdateAdjuster matches on, and the handle is added to
            // AdjusterList before base.CreateAdjuster runs.
            pointAdjuster.IsForcedPanelPoint = false;
            AdjusterList.Add(pointAdjuster);

            base.CreateAdjuster();
            return;
        }

        /// <summary>
        /// 調整枠を更新します。
        /// </summary>
        public override void UpdateAdjuster() {
            // Only the adjuster named "corner" gets special handling here; every adjuster still
            // goes through base.UpdateAdjuster afterwards.
            foreach (IAdjuster adjuster in AdjusterList) {
                switch (adjuster.Name) {
                    case "corner":
                        // 描画座標のサイズを調べます。
                        float width = _itemRect.Width / 2f;
                        // The handle range is the top-left quarter of the rectangle; for a
                        // rectangle (0,0,100,60) with corner (0.5,0.5) the point is (25,15) and
                        // MoveBounds is (0,0,50,30), which keeps the ratio between 0 and 1.
                        float height = _itemRect.Height / 2f;

                        // ポイント調整点を設定します。
                        PointF newPoint = new PointF(
                            _itemRect.X + width * _cornerPoint.X,
                            _itemRect.Y + height * _cornerPoint.Y);

                        // アジャスタに新しい点をセットします。
                        ((PointAdjuster)adjuster).SetAdjusterPoint(newPoint);

                        // アジャスタの移動可能領域を求めます。
                        adjuster.MoveBounds = new RectangleF(
                            _itemRect.X, _itemRect.Y, width, height);
                        break;
                }
            }
            // The base class updates its own adjusters after the corner handle has been placed.
            base.UpdateAdjuster();
            return;
        }

        /// <summary>
        /// Serializeデータイベントを発生させます。
        /// </summary>
        /// <param name="e">SerializeEventArgs</param>
        protected override void OnSerialize(SerializeEventArgs e) {
            // The base data is written first, then each field of this item under its own column
            // ID, which OnDeSerialize must match.
            base.OnSerialize(e);

            // 描画データセットを書き込みます。
            e.Writer.Write(0x00ff0105,
                _drawDataSet as IO.ISerializable);

            // 文字データセットを書き込みます。
            e.Writer.Write(0x00ff0106,
                _textDataSet as IO.ISerializable);

            // イメージデータセットを書き込みます。
            e.Writer.Write(0x00ff0108,
                _imageDataSet as IO.ISerializable);

            // テキストを書き込みます。
            e.Writer.Write(0x00ff0107, _text);

            // コーナーポイントを書き込みます。
            e.Writer.Write(0x00ff010f, _cornerPoint);
            return;
        }

        /// <summary>
        /// DeSerializeデータイベントを発生させます。
        /// </summary>
        /// <param name="e">DeSerializeEventArgs</param>
        protected override void OnDeSerialize(DeSerializeEventArgs e) {
            // Values are assigned straight to the fields, so no setter runs, no handler is moved
            // and no event or repaint happens; a value of another type cast with as becomes null.
            switch (e.Column.ColumnID) {
                case 0x00ff0105:
                    // 描画データセットを読み込みます。
                    _drawDataSet =
                        e.Value.GetCustomValue() as DrawDataSet;
                    break;

                case 0x00ff0106:
                    // 文字データセットを読み込みます。
                    _textDataSet =
                        e.Value.GetCustomValue() as TextDataSet;
                    break;

                case 0x00ff0108:
                    // イメージデータセットを読み込みます。
                    _imageDataSet =
                        e.Value.GetCustomValue() as ImageDataSet;
                    break;

                case 0x00ff0107:
                    // テキストを読み込みます。
                    _text = e.Value.GetStringValue();
                    break;

                case 0x00ff010f:
                    // コーナーポイントを読み込みます。
                    _cornerPoint = e.Value.GetPointFValue();
                    break;

                // Any column ID not listed here belongs to the base class.
                default:
                    base.OnDeSerialize(e);
                    break;
            }
            return;
        }

        /// <summary>
        /// 調整枠を移動後、再配置をするとき発生するイベントです。
        /// </summary>
        /// <param name="e">ItemPlaceAdjusterEventArgs</param>
        protected override void OnPlaceAdjuster(ItemPlaceAdjusterEventArgs e) {
            // The drop point becomes a ratio by subtracting the rectangle origin and the handle
            // offset, then dividing by half the size; for example, X = 35 on a rectangle at X 0
            // with width 100 and an offset of 10 scale units gives (35 - 0 - 10) / 50 = 0.5.
            if (e.Adjuster.AdjusterType == AdjusterType.Point) {
                // 移動調整点を取得します。
                PointAdjuster pointAdjuster = (PointAdjuster)e.Adjuster;

                // 親の描画領域を取得します。
                RectangleF parentRect = e.Adjuster.Parent.ItemRect;

                // アイテムの回転角度を調べます。
                float angle = e.Adjuster.Parent.GetTotalAngle();

                // 移動後のアジャスタ座標を取得します。
                PointF endPoint = e.MoveEndPoint;

                // 回転されている場合は、移動座標から回転を打ち消します。
                if (angle != 0f) {
                    // On a rotated item the drop point is turned back by -angle around the saved
                    // spin point, converted to absolute coordinates, so the ratio is measured in
                    // the unrotated rectangle.
                    endPoint = CoordUtil.SpinPoint(
                        e.Adjuster.Parent.ConvLocalToAbsolutePoint(
                            e.Adjuster.Parent.SaveSpinPoint), endPoint, -angle);
                }

                // 移動後の座標を基にコーナー点を再設定します。
                CornerPoint = new PointF(
                    (endPoint.X - parentRect.X - e.CoordConv.ConvScreenToScaleSize(pointAdjuster.Offset.X)) / (parentRect.Width / 2f),
                    (endPoint.Y - parentRect.Y - e.CoordConv.ConvScreenToScaleSize(pointAdjuster.Offset.Y)) / (parentRect.Height / 2f));
            }

            // The CornerPoint setter has already clamped the ratio, updated the item and repainted
            // before the base handling runs.
            base.OnPlaceAdjuster(e);
            return;
        }

        #region 調整枠移動操作ヘルパ

        /// <summary>
        /// コーナーポイントを退避しておくワーク変数です。
        /// </summary>
        protected virtual PointF SaveCornerPoint {
            // Holds the corner ratio captured by BeginAdjusterMove until the move is committed or
            // rolled back.
            get { return _saveCornerPoint; }
            set { _saveCornerPoint = value; }
        }

        /// <summary>
        /// 調整枠を移動するときを発生します。
        /// </summary>
        /// <param name="moveAdjuster">移動を担当する調整枠</param>
        /// <param name="selectedItemRect">選択されているアイテムの矩形</param>
        protected override void BeginAdjusterMove(
            IAdjuster moveAdjuster, RectangleF selectedItemRect) {
            // コーナーポイントを保存します。
            _saveCornerPoint = _cornerPoint;

            // The snapshot is taken before the base begins the move, so it holds the value from
            // before any dragging.
            base.BeginAdjusterMove(moveAdjuster, selectedItemRect);
            return;
        }

        /// <summary>
        /// 調整枠を移動を完了するときに発生するイベントです。
        /// </summary>
        protected override void CommitAdjusterMove() {
            // While dragging, each step goes through the CornerPoint setter; this final event
            // reports the whole change from the saved value to the current one, and only if the
            // two differ.
            base.CommitAdjusterMove();

            // コーナーポイントが変更されていた場合は、変更通知をします。
            if (!_saveCornerPoint.Equals(_cornerPoint)) {
                OnPropertyChanged(new ItemPropertyChangedEventArgs(
                    this, "CornerPoint",
                    new DataBox(_cornerPoint), new DataBox(_saveCornerPoint)));
            }
            return;
        }

        /// <summary>
        /// 調整枠の移動をキャンセルするときに発生するイベントです。
        /// </summary>
        protected override void RollbackAdjusterMove() {
            // コーナーポイントを退避したものに戻します。
            CornerPoint = _saveCornerPoint;

            // The CornerPoint setter restores the saved value, so the item updates, repaints and
            // raises its own change event before the base rollback runs.
            base.RollbackAdjusterMove();
            return;
        }

        #endregion

        #region 配置、描画をするときに発生するイベント

        /// <summary>
        /// 配置を処理するときに発生する内部イベントです。
        /// </summary>
        /// <param name="e">ItemPlaceEvetArgs</param>
        protected override void OnPlace(ItemPlaceEvetArgs e) {
            // Only rectangle place data can position this item; any other data type sets Cancel,
            // and the base is called in both cases.
            if (e.PlaceData.DataType == IODataType.RectangleF) {
                // 矩形を取得して、アイテムを配置します。
                ItemRect = e.PlaceData.GetRectangleFValue();
            }
            else {
                // それ以外、キャンセルします。
                e.Cancel = true;
            }

            // The base sees e.Cancel, which has already been set when the data was not a
            // rectangle.
            base.OnPlace(e);
            return;
        }

        /// <summary>
        /// アイテムを描画するときに発生するイベントです。
        /// </summary>
        /// <param name="e">ItemPaintEventArgs</param>
        protected override void OnPaint(ItemPaintEventArgs e) {
            // ポイント群を取得します。
            PointF[] drawPoints = GetDrawPoints(_itemRect, _cornerPoint);
            // Painting uses the inherited data sets and text, the same ones UpdateBounds measured.
            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
            TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
            string drawText = InheritanceDataSet.GetText(_text);

            // With no image the whole draw data set fills and outlines the shape in one call.
            if (_imageDataSet.Image == null) {
                DrawUtil.FillCloseBeziers(e.ItemGraphics, e.CoordConv,
                    ScaleCoordDirection.ScaleToItem, drawDataSet,
                    drawPoints);
            }
            else {
                // 塗りつぶしを描画します。
                DrawUtil.FillCloseBeziers(e.ItemGraphics, e.CoordConv,
                    ScaleCoordDirection.ScaleToItem, drawDataSet.FillDataSet,
                    drawPoints);

                // 描画部のクリップ領域を作成します。
                Region oldClip = e.ItemGraphics.Clip;
                // With an image, the shape is filled first, then the image is clipped to the
                // closed curve, and the outline is drawn last so that it stays on top of the
                // image.
                System.Drawing.Drawing2D.GraphicsPath clipePath =
                    new System.Drawing.Drawing2D.GraphicsPath();

                clipePath.AddBeziers(e.CoordConv.ConvScaleToItemPoints(drawPoints));
                clipePath.CloseFigure();
                // Intersect keeps any clip already on the Graphics, and the saved clip is put back
                // after the image is drawn.
                e.ItemGraphics.SetClip(clipePath,
                    System.Drawing.Drawing2D.CombineMode.Intersect);

                // The image is drawn over the whole item rectangle; the clip trims it to the
                // rounded shape.
                DrawUtil.DrawImage(e.ItemGraphics, e.CoordConv,
                    ScaleCoordDirection.ScaleToItem, _imageDataSet, _itemRect);

                // クリップ領域を戻します。
                e.ItemGraphics.Clip = oldClip;

                // 線の描画は後にします。
                DrawUtil.DrawCloseBeziers(e.ItemGraphics, e.CoordConv,
                    ScaleCoordDirection.ScaleToItem, drawDataSet.LineDataSet,
                    drawPoints);
            }

            // Text is skipped while it is being edited, and also when there is none.
            if (!IsTextEditing && !string.IsNullOrEmpty(drawText)) {
                DrawUtil.DrawString(e.ItemGraphics, e.CoordConv,
                    ScaleCoordDirection.ScaleToItem, textDataSet, drawText, _itemRect);
            }

            base.OnPaint(e);
            return;
        }

        /// <summary>
        /// 配置フレームを描画するときに発生するイベントです。
        /// </summary>
        /// <param name="e">ItemPaintPlaceFrameEventArgs</param>
        protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e) {
            // The frame follows the rectangle being placed, using the item's current corner ratio,
            // so the preview has the shape the placed item will have.
            PointF[] drawPoints = GetDrawPoints(e.PlaceData.GetRectangleFValue(),
                CornerPoint);
            DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

            // The frame's own style is used, sized by the line width of the item's inherited draw
            // data set.
            DrawUtil.FillCloseBeziers(e.ScreenGraphics, e.CoordConv,
                ScaleCoordDirection.ScaleToScreen, e.FrameDrawDataSet,
                drawDataSet.LineDataSet.Width, drawPoints);

            base.OnPaintPlaceFrame(e);
            return;
        }

        #endregion

        #region プロパティの値が変わったイベントへのハンドラ

        /// <summary>
        /// 描画データセットのプロパティに対するハンドラです。
        /// </summary>
        /// <param name="sender">イベント送出しオブジェクト</param>
        /// <param name="e">DataSetPropertyChangedEventArgs</param>
        protected virtual void drawDataSet_PropertyChanged(
            object sender, DataSetPropertyChangedEventArgs e) {
            // 描画に必要な座標を取得しておきます。
            RectangleF refleshBounds = GetRefleshBounds();

            // 回転の中心座標を再設定します。
            SetSpinPoint();

            // 境界領域を更新します。
            UpdateBounds();

            // 描画に必要な座標を合わせます。
            refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

            // 選択枠座標を更新します。
            UpdateSelector();

            // 調整枠座標を更新します。
            UpdateAdjuster();

            // アイテムが書き換えられた事を知らせるイベントを発生させます。
            OnPropertyChanged(new ItemPropertyChangedEventArgs(
                this, "DrawDataSet." + e.PropertyName,
                e.NewValue, e.OldValue));

            // キャンパスを描き直します。
            Reflesh(refleshBounds);
            // A change to a property named Width, for example, is reported as "DrawDataSet.Width"
            // with the data set's own old and new values.
            return;
        }

        /// <summary>
        /// 文書データセットのプロパティに対するハンドラです。
        /// </summary>
        /// <param name="sender">イベント送出しオブジェクト</param>
        /// <param name="e">DataSetPropertyChangedEventArgs</param>
        protected virtual void textDataSet_PropertyChanged(
            object sender, DataSetPropertyChangedEventArgs e) {
            // 描画に必要な座標を取得しておきます。
            RectangleF refleshBounds = GetRefleshBounds();

            // 境界領域を更新します。
            UpdateBounds();

            // 描画に必要な座標を合わせます。
            refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

            // 選択枠座標を更新します。
            UpdateSelector();

            // アイテムが書き換えられた事を知らせるイベントを発生させます。
            OnPropertyChanged(new ItemPropertyChangedEventArgs(
                this, "TextDataSet." + e.PropertyName,
                e.NewValue, e.OldValue));

            // キャンパスを描き直します。
            Reflesh(refleshBounds);
            // Unlike the draw data set handler, this one neither resets the spin point nor updates
            // the adjuster, because text settings affect only the margins and the text selector.
            return;
        }

        /// <summary>
        /// イメージデータセットのプロパティに対するハンドラです。
        /// </summary>
        /// <param name="sender">イベント送出しオブジェクト</param>
        /// <param name="e">DataSetPropertyChangedEventArgs</param>
        protected virtual void imageDataSet_PropertyChanged(
            object sender, DataSetPropertyChangedEventArgs e) {
            // 描画に必要な座標を取得しておきます。
            RectangleF refleshBounds = GetRefleshBounds();

            // 境界領域を更新します。
            UpdateBounds();

            // 描画に必要な座標を合わせます。
            refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

            // 選択枠座標を更新します。
            UpdateSelector();

            // アイテムが書き換えられた事を知らせるイベントを発生させます。
            OnPropertyChanged(new ItemPropertyChangedEventArgs(
                this, "ImageDataSet." + e.PropertyName,
                e.NewValue, e.OldValue));

            // キャンパスを描き直します。
            Reflesh(refleshBounds);
            // Like the text handler, this changes only the margins and the selectors, so the spin
            // point and adjuster are left as they are.
            return;
        }

        #endregion

        /// <summary>
        /// 描画に必要なポイント群を取得します。
        /// </summary>
        /// <param name="rect">基本矩形</param>
        /// <param name="cornerPoint">コーナーポイント</param>
        /// <returns>座標の配列</returns>
        protected PointF[] GetDrawPoints(RectangleF rect, PointF cornerPoint) {
            // Builds 25 points for AddBeziers: one start point plus eight cubic segments of three
            // points each, alternating a corner curve with a straight edge, with points[24] equal
            // to points[0] so that the figure closes.
            PointF stdPoint = PointF.Empty;
            PointF curPoint = PointF.Empty;
            // The corner reach is half the width or height times the ratio; for a rectangle
            // (0,0,100,60) with corner (0.5,0.5), marginX = 25 and marginY = 15.
            float marginX = rect.Width / 2f * cornerPoint.X;
            float marginY = rect.Height / 2f * cornerPoint.Y;

            // Each corner curve places its control points 0.57 of the reach back from the edge
            // midpoint of that corner; with the numbers above, moveX = 14.25 and moveY = 8.55.
            float moveX = marginX * 0.57f;
            float moveY = marginY * 0.57f;

            // 座標集合を作ります。
            PointF[] points = new PointF[25];

            // 基準点を求めます。
            stdPoint.X = rect.X + marginX;
            // The top-left reference point is (25,15) in the example, and the working point is
            // (10.75,6.45).
            stdPoint.Y = rect.Y + marginY;

            // 現在点を求めます。
            curPoint.X = stdPoint.X - moveX;
            curPoint.Y = stdPoint.Y - moveY;

            // 左上の座標を作成します。
            points[23] = new PointF(rect.X,
                stdPoint.Y);
            // points[23] and points[24] repeat the start point, so the last segment, the left
            // edge, is a straight line from points[21] back to points[0].
            points[24] = new PointF(rect.X,
                stdPoint.Y);
            points[0] = new PointF(rect.X,
                stdPoint.Y);

            // 左上外から内への座標を作成します。
            points[1] = new PointF(rect.X,
                curPoint.Y);
            // Top-left corner curve: it starts at (0,15), its controls are (0,6.45) and (10.75,0),
            // and it ends at (25,0) on the top edge.
            points[2] = new PointF(curPoint.X,
                rect.Y);
            points[3] = new PointF(stdPoint.X,
                rect.Y);
            points[4] = new PointF(stdPoint.X,
                rect.Y);

            // 基準点を求めます。
            stdPoint.X = rect.Right - marginX;
            // The top-right reference point mirrors the top-left one across the vertical center;
            // in the example it is (75,15).
            stdPoint.Y = rect.Y + marginY;

            // 現在点を求めます。
            curPoint.X = stdPoint.X + moveX;
            curPoint.Y = stdPoint.Y - moveY;

            // 右上の座標を作成します。
            points[5] = new PointF(stdPoint.X,
                rect.Y);
            // Segment 3 to 6 is the top edge: its controls equal its end points, so it is drawn
            // straight from (25,0) to (75,0).
            points[6] = new PointF(stdPoint.X,
                rect.Y);
            points[7] = new PointF(curPoint.X,
                rect.Y);
            points[8] = new PointF(rect.Right,
                curPoint.Y);
            points[9] = new PointF(rect.Right,
                stdPoint.Y);
            points[10] = new PointF(rect.Right,
                stdPoint.Y);

            // 基準点を求めます。
            stdPoint.X = rect.Right - marginX;
            // The bottom-right reference point is (75,45) in the example, and the working point
            // lies further out toward the corner.
            stdPoint.Y = rect.Bottom - marginY;

            // 現在点を求めます。
            curPoint.X = stdPoint.X + moveX;
            curPoint.Y = stdPoint.Y + moveY;

            // 右下の座標を作成します。
            points[11] = new PointF(rect.Right,
                stdPoint.Y);
            // Segment 9 to 12 is the right edge, straight from (100,15) to (100,45); the corner
            // curve then runs through points 13 and 14 to the bottom edge.
            points[12] = new PointF(rect.Right,
                stdPoint.Y);
            points[13] = new PointF(rect.Right,
                curPoint.Y);
            points[14] = new PointF(curPoint.X,
                rect.Bottom);
            points[15] = new PointF(stdPoint.X,
                rect.Bottom);
            points[16] = new PointF(stdPoint.X,
                rect.Bottom);

            // 基準点を求めます。
            stdPoint.X = rect.X + marginX;
            // The bottom-left reference point is (25,45) in the example.
            stdPoint.Y = rect.Bottom - marginY;

            // 現在点を求めます。
            curPoint.X = stdPoint.X - moveX;
            curPoint.Y = stdPoint.Y + moveY;

            // 左下左の座標を作成します。
            points[17] = new PointF(stdPoint.X,
                rect.Bottom);
            // Segment 15 to 18 is the bottom edge, and 18 to 21 is the last corner curve, ending
            // on the left edge at (0,45).
            points[18] = new PointF(stdPoint.X,
                rect.Bottom);
            points[19] = new PointF(curPoint.X,
                rect.Bottom);
            points[20] = new PointF(rect.X,
                curPoint.Y);
            points[21] = new PointF(rect.X,
                stdPoint.Y);
            points[22] = new PointF(rect.X,
                stdPoint.Y);

            // At corner 0 every point lies on a rectangle corner or edge, so the outline is the
            // plain rectangle; at corner 1 all four edges have zero length and the outline
            // consists of the corner curves alone.
            return points;
        }

        /// <summary>
        /// 明示的に資源を保放します。
        /// </summary>
        /// <param name="disposing">マネージドリソースも保放する場合は
        /// true を指定します。</param>
        protected override void Dispose(bool disposing) {
            // The disposed flag keeps this body from running more than once.
            if (!disposed) {
                // The image data set is disposed only on an explicit Dispose, not from the
                // finalizer.
                if (disposing) {
                    // イメージデータセットが存在する場合
                    if (_imageDataSet != null) {
                        // イメージデータセットを解放します。
                        _imageDataSet.Dispose();
                    }
                }

                // The references are dropped in both cases; afterwards the getters return null.
                _imageDataSet = null;
                _textDataSet = null;
                _drawDataSet = null;
            }

            // The base is always given the call, including on a repeated Dispose.
            base.Dispose(disposing);
            return;
        }
    }
}
