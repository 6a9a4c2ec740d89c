/*
 * Draws an ellipse item whose interior can be filled or can show an image clipped to the ellipse,
 * with optional text laid over it. The item holds three data sets (draw, text, image) and a text
 * string. Each data set setter, and each data set's own change event, recomputes bounds and
 * selectors, raises a property-change event and then repaints the region covered before and after
 * the change. Hit testing and rubber-band overlap go through the selector list that CreateSelector
 * builds. UpdateSelector refreshes those selector shapes from GetDrawPoints and the padded item
 * rectangle. Draw and text settings are read through the InheritanceDataSet getters rather than
 * straight from the fields, while the image data set is used directly.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.ComponentModel;
using JsDrawControl.DataSet;
using System.Drawing.Design;
using JsDrawControl.UITypeEditor;
using System.Windows.Forms;
using JsDrawControl.Util;

using JsDrawControl.IO;

namespace JsDrawControl.Item
{
  /// <summary>
  /// Ellipseアイテム
  /// </summary>
  [Serializable()]
  public class EllipseItem : DrawItemBase, ITextItem
  {
    #region フィールド
    /// <summary>作画データセット</summary>
    protected DrawDataSet _drawDataSet;
    /// <summary>テキストデータセット</summary>
    protected TextDataSet _textDataSet;
    /// <summary>イメージデータセット</summary>
    protected ImageDataSet _imageDataSet;
    /// <summary>テキスト</summary>
    private string _text;

    /// <summary>円のポイント</summary>
    protected readonly PointF[] CIRCLE_POINTS =
      new PointF[] { 
        new PointF(-1, 0), 
        new PointF(-1, -0.09f),
        new PointF(-0.98f, -0.17f),
        new PointF(-0.97f, -0.26f),
        new PointF(-0.94f, -0.34f),
        new PointF(-0.91f, -0.42f),
        new PointF(-0.87f, -0.5f),
        new PointF(-0.82f, -0.57f),
        new PointF(-0.77f, -0.64f),
        new PointF(-0.71f, -0.71f),
        new PointF(-0.64f, -0.77f),
        new PointF(-0.57f, -0.82f),
        new PointF(-0.5f, -0.87f),
        new PointF(-0.42f, -0.91f),
        new PointF(-0.34f, -0.94f),
        new PointF(-0.26f, -0.97f),
        new PointF(-0.17f, -0.98f),
        new PointF(-0.09f, -1),
        new PointF(0, -1),
        new PointF(0.09f, -1),
        new PointF(0.17f, -0.98f),
        new PointF(0.26f, -0.97f),
        new PointF(0.34f, -0.94f),
        new PointF(0.42f, -0.91f),
        new PointF(0.5f, -0.87f),
        new PointF(0.57f, -0.82f),
        new PointF(0.64f, -0.77f),
        new PointF(0.71f, -0.71f),
        new PointF(0.77f, -0.64f),
        new PointF(0.82f, -0.57f),
        new PointF(0.87f, -0.5f),
        new PointF(0.91f, -0.42f),
        new PointF(0.94f, -0.34f),
        new PointF(0.97f, -0.26f),
        new PointF(0.98f, -0.17f),
        new PointF(1, -0.09f),
        new PointF(1, 0),
        new PointF(1, 0.09f),
        new PointF(0.98f, 0.17f),
        new PointF(0.97f, 0.26f),
        new PointF(0.94f, 0.34f),
        new PointF(0.91f, 0.42f),
        new PointF(0.87f, 0.5f),
        new PointF(0.82f, 0.57f),
        new PointF(0.77f, 0.64f),
        new PointF(0.71f, 0.71f),
        new PointF(0.64f, 0.77f),
        new PointF(0.57f, 0.82f),
        new PointF(0.5f, 0.87f),
        new PointF(0.42f, 0.91f),
        new PointF(0.34f, 0.94f),
        new PointF(0.26f, 0.97f),
        new PointF(0.17f, 0.98f),
        new PointF(0.09f, 1),
        new PointF(0, 1),
        new PointF(-0.09f, 1),
        new PointF(-0.17f, 0.98f),
        new PointF(-0.26f, 0.97f),
        new PointF(-0.34f, 0.94f),
        new PointF(-0.42f, 0.91f),
        new PointF(-0.5f, 0.87f),
        new PointF(-0.57f, 0.82f),
        new PointF(-0.64f, 0.77f),
        new PointF(-0.71f, 0.71f),
        new PointF(-0.77f, 0.64f),
        new PointF(-0.82f, 0.57f),
        new PointF(-0.87f, 0.5f),
        new PointF(-0.91f, 0.42f),
        new PointF(-0.94f, 0.34f),
        new PointF(-0.97f, 0.26f),
        new PointF(-0.98f, 0.17f),
        new PointF(-1, 0.09f),
        new PointF(-1, 0),
      };
    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EllipseItem()
      : base()
    {
    }

    /// <summary>
    /// シリアル化のためのコンストラクタ
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public EllipseItem(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// 個別データ用シリアル化のためのコンストラクタ
    /// </summary>
    /// <param name="dataReader"></param>
    public EllipseItem(IDataReader dataReader)
      : base(dataReader)
    {
    }
    #endregion

    #region 初期化

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Initialize()
    {
      // Default outline is width 0.5, black, solid with round caps, and the default fill is solid
      // white/gray. Contains uses half the line width as its minimum hit radius, so 0.25 with
      // these defaults.
      _drawDataSet = new DrawDataSet(new LineDataSet(0.5F, Color.Black, PenStyle.Solid, PenCap.Round),
                                     new FillDataSet(Color.White, Color.Gray, BrushStyle.Solid));
      // The text defaults are a zero-width line, black solid fill, zero margins and centred
      // alignment.
      _textDataSet = new TextDataSet(new LineDataSet(0.0F, Color.Black, PenStyle.Solid, PenCap.Round),
                                     new FillDataSet(Color.Black, Color.Gray, BrushStyle.Solid),
                                     new Font("MS UI Gothic", 10),
                                     new MarginsF(0.0F, 0.0F, 0.0F,0.0F),
                                       StringAlignment.Center);

      // UpdateBounds, Contains, ContainsExclusionSubArea, Overlap and OnPaint all read
      // _imageDataSet.Image without a null check, so an empty image data set must exist from the
      // start.
      _imageDataSet = new ImageDataSet();

      // This is the item's own text. UpdateBounds and OnPaint decide on text margin and drawing
      // from InheritanceDataSet.GetText, not from this field directly.
      _text = String.Empty;

      // 共通の基本プロパティー初期化処理
      base.Initialize();

      // 継承状態を初期化
      InheritanceDataSet.Status = InheritanceStatus.Default;
      // These three defaults are set after base.Initialize, so they are the values the item starts
      // with whatever the base call assigned.
      InheritanceDataSet.DrawDataSet = InheritanceDrawDataSet.Default;
      InheritanceDataSet.ImageDataSet = InheritanceImageDataSet.Default;
      InheritanceDataSet.TextDataSet = InheritanceTextDataSet.Default;
    }
    #endregion

    #region イベントの生成

    /// <summary>
    /// イベントの生成
    /// </summary>
    protected override void SetEventHandle()
    {
      // 基本処理
      base.SetEventHandle();

      // データセットメンバープロパティー変更イベントハンドルを設定
      _drawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
      // Together with the draw subscription above, these are the only subscriptions made outside
      // the setters. Each setter removes the handler from the outgoing instance and adds it to the
      // incoming one, so a replaced data set no longer notifies this item.
      _textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
      _imageDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
    }
    #endregion

    #region デストラクタ
    /// <summary>
    /// デストラクタ
    /// </summary>
    ~EllipseItem()
    {
      // ファイナライザから呼ばれた場合はマネージリソースの開放は不要
      Dispose(false);
    }
    #endregion

    #region プロパティー

    /// <summary>
    /// アイテムの配置方法を表すスタイルを取得。
    /// </summary>
    public override PlaceStyle PlaceStyle
    {
      // Placement is by rectangle, which matches OnPlace accepting only RectangleF place data.
      get { return PlaceStyle.Rectangle; }
    }

    /// <summary>
    /// 作画データセットを取得
    /// </summary>
    [Description("アイテムの描画データセットを取得または設定します。")]
    [Category("描画")]
    public virtual DrawDataSet DrawDataSet
    {
      get
      {
        return _drawDataSet;
      }
      // The setter's order is: detach the old handler, capture the old repaint area, assign,
      // attach the new handler, then recompute spin point, bounds, selectors and adjuster, raise
      // the event, and finally repaint.
      set
      {
        // When the field is null, only a non-null value counts as a change. Otherwise nothing
        // happens when _drawDataSet.Equals(value) returns true, so no event is raised and no
        // repaint is done.
        if (_drawDataSet == null ? value != null : _drawDataSet.Equals(value) == false)
        {
          // The handler is detached before the reference is replaced; otherwise the old instance
          // would still call drawDataSet_PropertyChanged on this item.
          if (_drawDataSet != null)
          {
            // メンバープロパティー変更イベントハンドルを削除
            _drawDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
          }


          // The previous instance is kept only so it can be reported as the old value in the
          // change event.
          DrawDataSet oldValue = _drawDataSet;
          // 変更前の再描画領域を取得
          RectangleF oldRegion = GetRefleshBounds();

          // 作画データセット設定
          _drawDataSet = value;

          // A null value is stored as is, and in that case no handler is attached.
          if (_drawDataSet != null)
          {
            // メンバープロパティー変更イベントハンドルを設定
            _drawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
          }

          // スピンポイント設定
          SetSpinPoint();

          // アイテム四角領域計算
          UpdateBounds();

          // 選択点更新
          UpdateSelector();

          // 境界線実体更新
          UpdateAdjuster();

          // 再描画
          oldRegion = CoordUtil.Union(oldRegion, GetRefleshBounds());
          // The event is raised after geometry and selectors are up to date, so listeners see the
          // new bounds. It fires before the repaint.
          OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DrawDataSet", new DataBox(value), new DataBox(oldValue)));
          // The area repainted is the union of the bounds before and after the change. For
          // example, if old bounds of (0,0,100,100) shrink to (0,0,50,50), the vacated part is
          // redrawn too.
          Reflesh(oldRegion);
        }
      }
    }

    /// <summary>
    /// テキストデータセットを取得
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
        // Uses the same change test and update sequence as DrawDataSet, with TextDataSet as the
        // property name in the event.
        if (_textDataSet == null ? value != null : _textDataSet.Equals(value) == false)
        {
          if (_textDataSet != null)
          {
            // メンバープロパティー変更イベントハンドルを削除
            _textDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
          }

          TextDataSet oldValue = _textDataSet;
          // 変更前の再描画領域を取得
          RectangleF oldRegion = GetRefleshBounds();

          // テキストデータセット設定
          _textDataSet = value;

          if (_textDataSet != null)
          {
            // メンバープロパティー変更イベントハンドルを設定
            _textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
          }

          // スピンポイント設定
          SetSpinPoint();

          // アイテム四角領域計算
          UpdateBounds();

          // 選択点更新
          UpdateSelector();

          // 境界線実体更新
          UpdateAdjuster();

          // 再描画
          oldRegion = CoordUtil.Union(oldRegion, GetRefleshBounds());
          // The event carries the new and old text data sets boxed in DataBox, and is raised
          // before the combined region is repainted.
          OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet", new DataBox(value), new DataBox(oldValue)));
          Reflesh(oldRegion);
        }
      }
    }

    /// <summary>
    /// イメージデータセットを取得
    /// </summary>
    [Description("アイテムのイメージデータセットを取得または設定します。")]
    [Category("描画")]
    public virtual ImageDataSet ImageDataSet
    {
      get
      {
        return _imageDataSet;
      }
      set
      {
        // Uses the same change test and update sequence as DrawDataSet. The image affects bounds
        // through UpdateBounds, which adds the image margin only while an image is set.
        if (_imageDataSet == null ? value != null : _imageDataSet.Equals(value) == false)
        {
          if (_imageDataSet != null)
          {
            // メンバープロパティー変更イベントハンドルを削除
            _imageDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
          }

          ImageDataSet oldValue = _imageDataSet;
          // 変更前の再描画領域を取得
          RectangleF oldRegion = GetRefleshBounds();

          // イメージ設定
          _imageDataSet = value;

          if (_imageDataSet != null)
          {
            // メンバープロパティー変更イベントハンドルを設定
            _imageDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
          }

          // スピンポイント設定
          SetSpinPoint();

          // アイテム四角領域計算
          UpdateBounds();

          // 選択点更新
          UpdateSelector();

          // 境界線実体更新
          UpdateAdjuster();

          // 再描画
          oldRegion = CoordUtil.Union(oldRegion, GetRefleshBounds());
          // The event is raised under the name ImageDataSet, and the repaint that follows covers
          // both the old and the new area.
          OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet", new DataBox(value), new DataBox(oldValue)));
          Reflesh(oldRegion);
        }
      }
    }

    /// <summary>
    /// テキストを取得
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
        // This is a null-safe comparison. string.Equals is ordinal and case-sensitive, so changing
        // only the letter case counts as a change.
        if (_text == null ? value != null : _text.Equals(value) == false)
        {
          string oldValue = _text;
          // テキスト設定
          _text = value;
          OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Text", new DataBox(value), new DataBox(oldValue)));
          // Only raises the change event and repaints the item's current area; bounds and
          // selectors are left as they are.
          Reflesh();
        }
      }
    }
    #endregion

    #region 公開メソッド

    /// <summary>
    /// シリアル化のためのデータ取得
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // ここで基本データを書き込んでおく
      base.GetObjectData(info, context);
    }
    #endregion

    #region 基底からのオーバーライド

    /// <summary>
    /// 指定された指定された座標（正規化座標系）とオブジェクトの一部または全部が重なっているか。
    /// </summary>
    /// <param name="pt">判定位置(正規化座標系の座標)</param>
    /// <param name="r">半径</param>
    /// <returns>判定結果(True/False)</returns>
    public override bool Contains(PointF pt, float r)
    {
      // Reports a hit when the point lies within radius of an enabled selector. The outline always
      // counts, the interior only when it is filled or shows an image, and the text rectangle only
      // while text editing is allowed.
      bool contains = false;
      DrawDataSet drawDs = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
      // The hit radius is the larger of half the effective line width and r. For example, width
      // 0.5 and r 3 give 3, while width 10 and r 3 give 5.
      float drawR = drawDs.LineDataSet.Width / 2;

      if (drawR < r)
      {
        drawR = r;
      }

      // Selectors are visited in the order CreateSelector added them: polyline, polygon, then
      // text.
      foreach (Selector selector in _selectorList)
      {
        if (selector.Enabled)
        {
          switch (selector.Name)
          {
            case "polyline":
              {
                // Selector.Contains returns an integer, and any value of 0 or more counts as a
                // hit.
                if (0 <= selector.Contains(pt, drawR))
                {
                  contains = true;
                }
              }
              break;
            case "polygon":
              {
                // An unfilled ellipse with no image is hollow, so a click inside it does not
                // select the item; only its outline does.
                if (drawDs.FillDataSet.Style != BrushStyle.None || _imageDataSet.Image != null)
                {
                  if (0 <= selector.Contains(pt, drawR))
                  {
                    contains = true;
                  }
                }
              }
              break;
            case "text":
              {
                // The text rectangle counts for hits only when _canTextEdit is set.
                if (_canTextEdit)
                {
                  if (0 <= selector.Contains(pt, drawR))
                  {
                    contains = true;
                  }
                }
              }
              break;

          }
          // The loop stops at the first hit, so later selectors are not tested.
          if (contains)
          {
            break;
          }
        }
      }
      return contains;
    }

    /// <summary>
    /// 指定された指定された座標がアイテムの除外領域にあるか。
    /// 除外領域とは、子アイテムを持つ場合、子アイテムの親となる領域を除いた当アイテムだけの領域を指す。
    /// </summary>
    /// <param name="pt">判定位置</param>
    /// <param name="r">半径</param>
    /// <returns>判定結果(True/False)</returns>
    public override bool ContainsExclusionSubArea(PointF pt, float r)
    {
      // Same as Contains except that the text rectangle never counts; only the outline and the
      // filled or imaged interior do.
      bool contains = false;
      DrawDataSet drawDs = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
      float drawR = drawDs.LineDataSet.Width / 2;

      if (drawR < r)
      {
        drawR = r;
      }

      // Any selector named other than polyline or polygon falls to the empty default branch and
      // cannot produce a hit.
      foreach (Selector selector in _selectorList)
      {
        if (selector.Enabled)
        {
          switch (selector.Name)
          {
            case "polyline":
              {
                if (0 <= selector.Contains(pt, drawR))
                {
                  contains = true;
                }
              }
              break;
            case "polygon":
              {
                if (drawDs.FillDataSet.Style != BrushStyle.None || _imageDataSet.Image != null)
                {
                  if (0 <= selector.Contains(pt, drawR))
                  {
                    contains = true;
                  }
                }
              }
              break;
            default:
              {
              }
              break;
          }
          if (contains)
          {
            break;
          }
        }
      }
      return contains;
    }

    /// <summary>
    /// 指定された矩形と重なる範囲を判定
    /// </summary>
    /// <param name="rect">矩形</param>
    /// <returns></returns>
    public override OverLapType Overlap(RectangleF rect)
    {
      // Returns the result of the first enabled selector whose overlap is not None. The text
      // selector is ignored, and the interior is checked only when it is filled or shows an image.
      OverLapType overlap = OverLapType.None;

      DrawDataSet drawDs = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

      foreach (Selector selector in _selectorList)
      {
        if (selector.Enabled)
        {
          switch (selector.Name)
          {
            case "polyline":
              {
                // The outline result is taken as is; if it is None the loop goes on to the
                // interior.
                overlap = selector.Overlap(rect);
              }
              break;
            case "polygon":
              {
                if (drawDs.FillDataSet.Style != BrushStyle.None || _imageDataSet.Image != null)
                {
                  overlap = selector.Overlap(rect);
                }
              }
              break;
            default:
              {
              }
              break;
          }
          // The first non-None overlap ends the loop, so an outline result takes precedence over
          // the interior one.
          if (overlap != OverLapType.None)
          {
            break;
          }
        }
      }
      return overlap;
    }

    /// <summary>
    /// アイテム四角領域計算
    /// </summary>
    public override void UpdateBounds()
    {
      // Builds two rectangles. _itemBounds is the bare item rectangle. _drawBounds is that
      // rectangle grown by the merged margins of the outline, the text (only when there is text)
      // and the image (only when there is one).
      DrawDataSet drawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
      TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
      // The inherited text decides whether text margin is added, so an empty or null result adds
      // no text margin.
      string text = InheritanceDataSet.GetText(_text);

      // 四角形拡張部分の初期化
      MarginsF itemMargin = drawDataSet.GetMargin();

      // テキストのマージン
      if (!String.IsNullOrEmpty(text))
      {
        // テキストのマージン（余白）と合成する
        itemMargin = itemMargin.Union(textDataSet.GetMargin());
      }

      // ビットマップ分の拡張
      if (_imageDataSet.Image != null)
      {
        // ビットマップのマージン（余白）と合成する
        itemMargin = itemMargin.Union(_imageDataSet.GetMargin());
      }

      // _itemBounds ignores every margin; only _drawBounds is inflated.
      _itemBounds = MakeBounds(_itemRect);

      // 四角形を加工
      _drawBounds = MakeBounds(CoordUtil.Inflate(_itemRect, itemMargin));
    }

    /// <summary>
    /// 配置中のマウスのカーソルを取得
    /// </summary>
    /// <returns></returns>
    public override Cursor GetPlaceCursor(bool mouseDown)
    {
      // デフォルト
      Cursor cursor = Cursors.Default;

      // Uses the pressed cursor while the mouse button is down and the released one otherwise.
      // Both come from CursorUtil's cache.
      if (mouseDown)
      {
        cursor = CursorUtil.GetCursor(CursorType.ItemEllipseDn);
      }
      else
      {
        cursor = CursorUtil.GetCursor(CursorType.ItemEllipseUp);
      }
      return cursor;
    }
    #endregion

    #region 継承クラスでのオーバーライド
    /// <summary>
    /// セレクター作成
    /// </summary>
    /// <returns></returns>
    protected override void CreateSelector()
    {
      // The selector names must match the case labels in Contains, ContainsExclusionSubArea,
      // Overlap and UpdateSelector. The order fixes which selector Contains and Overlap test
      // first.
      _selectorList.Add(new Selector(this, SelectPointType.Polyline, "polyline"));
      // This selector shares the outline's point list but stands for the closed interior.
      _selectorList.Add(new Selector(this, SelectPointType.Polygon, "polygon"));
      // The text selector is a rectangle, set in UpdateSelector to the item rectangle shrunk by
      // the text padding.
      _selectorList.Add(new Selector(this, SelectPointType.Rectangle, "text"));
    }

    /// <summary>
    /// セレクター内部でアイテムの領域が設定済で、セレクターに選択用の多角形情報が設定されていないときに設定する。
    /// UpdateBoundsメソッドから呼ばれるため、
    /// UpdateBoundsメソッドの取り決めに従う（新たに再描画指示を出してはいけない。など。）
    /// </summary>
    public override void UpdateSelector()
    {
      // Outline and interior get the same ellipse points from GetDrawPoints. The text selector
      // gets _itemRect reduced by the effective text padding.
      TextDataSet textDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);

      // セレクター設定
      foreach (Selector selector in _selectorList)
      {
        switch (selector.Name)
        {
          case "polyline":
          case "polygon":
            {
              // Recomputes the points from the current _itemRect each time, so it must run after
              // the item rectangle changes.
              selector.SetSelectPoints(GetDrawPoints(_itemRect));
            }
            break;
          case "text":
            {
              // When no text data set resolves, the text selector keeps whatever rectangle it had
              // before.
              if (textDataSet != null)
              {
                selector.SetSelectRect(CoordUtil.Dwindle(_itemRect, textDataSet.Padding));
              }
            }
            break;
          default:
            {
            }
            break;
        }
      }
    }

    /// <summary>
    /// シリアル化を行う場合のデータ出力イベント
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSerialize(SerializeEventArgs e)
    {
      // 基本データ
      base.OnSerialize(e);

      // OnDeSerialize dispatches on these same column IDs. Each ID written here must keep its
      // matching case there, or the value falls through to the base reader.
      e.Writer.Write(16711941, _drawDataSet);
      e.Writer.Write(16711942, _textDataSet);
      e.Writer.Write(16711944, _imageDataSet);
      e.Writer.Write(16711943, _text);
    }

    /// <summary>
    /// デシリアル化領域からデータ読み込みイベント
    /// </summary>
    /// <param name="e"></param>
    protected override void OnDeSerialize(DeSerializeEventArgs e)
    {
      // Each recognised column fills one field. Every other column goes to base.OnDeSerialize,
      // which is how the base data written by base.OnSerialize is read back.
      switch (e.Column.ColumnID)
      {
        case 16711941:
          {
            // The cast uses as, so a stored value of another type leaves the field null.
            _drawDataSet = e.Value.GetCustomValue() as DrawDataSet;
          }
          break;
        case 16711942:
          {
            _textDataSet = e.Value.GetCustomValue() as TextDataSet;
          }
          break;
        case 16711944:
          {
            _imageDataSet = e.Value.GetCustomValue() as ImageDataSet;
          }
          break;
        case 16711943:
          {
            // Reads the text column as a string into _text directly, without going through the
            // Text setter, so no change event or repaint is raised.
            _text = e.Value.GetStringValue();
          }
          break;
        default:
          {
            // 基本データ
            base.OnDeSerialize(e);
          }
          break;
      }
    }

    /// <summary>
    /// 配置中に配置線を表示する際に発生。
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPlace(ItemPlaceEvetArgs e)
    {
      // Only rectangle place data is accepted; any other data type cancels placement. base.OnPlace
      // runs in both cases.
      if (e.PlaceData.DataType == IODataType.RectangleF)
      {
        // データセットの取得
        this.ItemRect = e.PlaceData.GetRectangleFValue();
      }
      else
      {
        e.Cancel = true;
      }

      // 以降の処理へ
      base.OnPlace(e);
    }

    /// <summary>
    /// 再描画時
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(ItemPaintEventArgs e)
    {
      // With no image, the full draw data set fills and outlines the ellipse in one call. With an
      // image, the fill, the clipped image and the outline are drawn in three steps so the outline
      // stays on top of the image.
      DrawDataSet drawDataset = InheritanceDataSet.GetDrawDataSet(_drawDataSet);
      TextDataSet textDataset = InheritanceDataSet.GetTextDataSet(_textDataSet);
      string text = InheritanceDataSet.GetText(_text);

      // The image data set is used directly here, not through InheritanceDataSet.
      if (_imageDataSet.Image == null)
      {
        // 円を描画
        DrawUtil.FillEllipse(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, drawDataset, _itemRect);
      }
      else
      {
        // 塗りつぶし
        DrawUtil.FillEllipse(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, drawDataset.FillDataSet, _itemRect);

        // クリッピング領域を退避
        Region clip = e.ItemGraphics.Clip;
        // The ellipse is built from the item rectangle converted to item-graphics coordinates, so
        // the clip matches the ellipse drawn with ScaleToItem.
        GraphicsPath clipPath = new GraphicsPath();
        clipPath.AddEllipse(e.CoordConv.ConvScaleToItemRect(_itemRect));

        // クリッピング領域を円の内側にする
        e.ItemGraphics.SetClip(clipPath, CombineMode.Intersect);

        // 画像を描画
        DrawUtil.DrawImage(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, _imageDataSet, _itemRect);

        // クリッピング領域を戻す
        e.ItemGraphics.Clip = clip;

        // 枠線描画
        DrawUtil.DrawEllipse(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, drawDataset.LineDataSet, _itemRect);
      }

      // テキスト編集中はテキストを表示しない
      if ((IsTextEditing == false) && String.IsNullOrEmpty(text) == false)
      {
        // テキストを描画
        DrawUtil.DrawString(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem,
                            textDataset, text, _itemRect);
      }

      // 継承元クラスに以降の処理を伝える。
      base.OnPaint(e);
    }

    /// <summary>
    /// 配置中の配置線を再描画
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e)
    {
      // アイテムの作画データセット
      DrawDataSet itemDrawDataSet = InheritanceDataSet.GetDrawDataSet(_drawDataSet);

      // 円を描く
      DrawUtil.FillEllipse(e.ScreenGraphics, e.CoordConv, ScaleCoordDirection.ScaleToScreen,
                           e.FrameDrawDataSet, itemDrawDataSet.LineDataSet.Width, e.PlaceData.GetRectangleFValue());

      // The frame is drawn with the frame data set from the event but with the item's own line
      // width, over the rectangle being placed.
      base.OnPaintPlaceFrame(e);
    }

    /// <summary>
    /// 作画データセットメンバープロパティー変更イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void drawDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
    {
      // The repaint area is captured before and after UpdateBounds. The event name is prefixed
      // with DrawDataSet., so a member named X is reported as DrawDataSet.X. Unlike the setter,
      // the area is combined before selectors and adjuster are updated.
      RectangleF oldRegion = GetRefleshBounds();

      // スピンポイント設定
      SetSpinPoint();

      // アイテム四角領域計算
      UpdateBounds();

      // 再描画
      oldRegion = CoordUtil.Union(oldRegion, GetRefleshBounds());

      // 選択点更新
      UpdateSelector();

      // 境界線実体更新
      UpdateAdjuster();

      // プロパティー変更イベント発生
      OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DrawDataSet." + e.PropertyName, e.NewValue, e.OldValue));

      // 再描画
      Reflesh(oldRegion);
    }

    /// <summary>
    /// テキスト作画データセットメンバープロパティー変更イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void textDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
    {
      // A text change recomputes only bounds and selectors; the spin point and adjuster are not
      // touched, unlike the draw data set handler.
      RectangleF oldRegion = GetRefleshBounds();

      // アイテム四角領域計算
      UpdateBounds();

      // 再描画
      oldRegion = CoordUtil.Union(oldRegion, GetRefleshBounds());

      // 選択点更新
      UpdateSelector();

      // プロパティー変更イベント発生
      OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet." + e.PropertyName, e.NewValue, e.OldValue));

      // 再描画
      Reflesh(oldRegion);
    }

    /// <summary>
    /// イメージ作画データセットメンバープロパティー変更イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void imageDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
    {
      // An image change recomputes bounds (the image margin) and selectors. The event is reported
      // with the ImageDataSet. prefix.
      RectangleF oldRegion = GetRefleshBounds();

      // アイテム四角領域計算
      UpdateBounds();

      // 再描画
      oldRegion = CoordUtil.Union(oldRegion, GetRefleshBounds());

      // 選択点更新
      UpdateSelector();

      // プロパティー変更イベント発生
      OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet." + e.PropertyName, e.NewValue, e.OldValue));

      // 再描画
      Reflesh(oldRegion);
    }

    /// <summary>
    /// 描画ポイントを取得する
    /// </summary>
    /// <param name="rect">アイテム領域</param>
    /// <returns>描画ポイント</returns>
    protected virtual PointF[] GetDrawPoints(RectangleF rect)
    {
      // The output has one point per CIRCLE_POINTS entry. Each entry is scaled by the half-width
      // and half-height and shifted to the rectangle's centre.
      PointF[] pts = new PointF[CIRCLE_POINTS.Length];
      float yr = rect.Height / 2;
      float xr = rect.Width / 2;

      // 点を登録
      for (int i = 0; i < CIRCLE_POINTS.Length; i++)
      {
        // For example, with rect (10,20,100,50), xr is 50 and yr is 25. The entry (-1,0) maps to
        // (10+50-50, 20+25+0) = (10,45), and (0,-1) maps to (60,20).
        pts[i] = new PointF(rect.X + xr + CIRCLE_POINTS[i].X * xr,
                            rect.Y + yr + CIRCLE_POINTS[i].Y * yr);
      }

      return pts;
    }
    #endregion

    #region Dispose

    /// <summary>
    /// リソースを開放する
    /// </summary>
    /// <param name="disposing">マネージリソースとアンマネージリソース両方を開放するならTrue</param>
    protected override void Dispose(bool disposing)
    {
      // Runs once, guarded by the disposed flag. Only the image data set is disposed, and only
      // when disposing is true; on the finalizer path it is just dropped.
      if (disposed == false)
      {
        if (disposing)
        {
          // マネージオブジェクトの開放
          if (_imageDataSet != null)
          {
            // Disposing the image data set is the only managed release this class does itself.
            _imageDataSet.Dispose();
          }
        }

        // マネージ再確保不可オブジェクトのヌル設定
        _imageDataSet = null;

        // All three data set references are cleared on both paths. After that, members that read
        // them directly, such as UpdateBounds or OnPaint, can no longer be used.
        _textDataSet = null;
        _drawDataSet = null;
      }
      // The base Dispose is called every time, even when this class's part had already run.
      base.Dispose(disposing);
    }

    #endregion
  }
}
