/*
 * Draws one or more freehand polylines, held as a jagged point array, with optional text laid out
 * inside the item rectangle. Setting ItemPointsList derives the item rectangle from the points,
 * updates spin point, bounds, selectors and adjusters, raises a property change and repaints the
 * old and new areas together. ItemRect, Location and Size do the reverse: they rewrite the points
 * against the old rectangle before the base stores the new one. Hit tests and selector updates are
 * keyed by the selector names "freeLine" and "text" made in CreateSelector. Adjuster moves work
 * from a deep copy of the points taken at the start, and EraseLine cuts lines apart with eraser
 * rectangles and stores the surviving pieces.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using JsDrawControl.IO;
using JsDrawControl.Util;
using JsDrawControl.DataSet;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item
{
  /// <summary>
  ///フリーラインアイテムを管理するクラスです。
  /// </summary>
  [Serializable]
  public class FreeLineItem : DrawItemBase, ITextItem
  {
    #region  フィールド変数

    //罫線のハンドラ
    protected LineDataSet _lineDataSet;
    //テキスト描画用のハンドラ 
    protected TextDataSet _textDataSet;
    //テキスト
    protected string _text;
    //フリーライン配置用ポイント
    protected PointF[][] _itemPointsList;
    //描画エリア調整用　現処理でのポイント配列保存用の元ポインタ
    protected PointF[][] _saveItemPointsList;

    #endregion

    # region コンストラク

    /// <summary>
    /// FreeLineItemのインスタンス化
    /// </summary>
    public FreeLineItem()
    {

    }

    /// <summary>
    /// FreeLineItemのインスタンス化
    /// </summary>
    /// <param name="dataReader">シリアライズしたアイテム</param>
    public FreeLineItem(IDataReader dataReader)
      : base(dataReader)
    {

    }

    /// <summary>
    /// FreeLineItemのインスタンス化
    /// </summary>
    /// <param name="info">SerializationInfo</param>
    /// <param name="context">StreamingContext</param>
    public FreeLineItem(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {

    }
    #endregion

    # region initialize 関連
    /// <summary>
    /// Fields are filled before base.Initialize() runs, and the inheritance settings are reset
    /// after it, so they end as Default whatever the base assigned.
    /// </summary>
    protected override void Initialize()
    {
      _itemPointsList = new PointF[0][];
      _lineDataSet = new LineDataSet(0.5f, Color.Black, PenStyle.Solid, PenCap.Flat);
      _textDataSet = new TextDataSet(new LineDataSet(0f, Color.Black, PenStyle.Solid, PenCap.Round),
                                      new FillDataSet(Color.Black, Color.Gray, BrushStyle.Solid),
                                      new Font("MS UI Gothic", 10f),
                                      new MarginsF(0, 0, 0, 0),
                                      StringAlignment.Center);
      _text = string.Empty;
      base.Initialize();

      InheritanceDataSet.Status = InheritanceStatus.Default;
      InheritanceDataSet.LineDataSet = InheritanceLineDataSet.Default;
      InheritanceDataSet.TextDataSet = (InheritanceTextDataSet.Default);
    }

    /// <summary>
    /// Subscribing to both data sets means an edit inside them, such as a line width change,
    /// reaches the handlers at the end of the class. Both fields must be non-null at this point or
    /// the subscription throws.
    /// </summary>
    protected override void SetEventHandle()
    {
      base.SetEventHandle();
      _lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
      _textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
    }
    #endregion

    # region ~FreeLineItem()

    /// <summary>
    /// The finalizer goes through Dispose(false), which here drops the point array and data sets
    /// before passing on to the base.
    /// </summary>
    ~FreeLineItem()
    {
      Dispose(false);
    }
    #endregion

    # region 公開プロパティ

    /// <summary>
    /// アイテムの矩形
    /// </summary>
    public override RectangleF ItemRect
    {
      get
      {
        return base.ItemRect;
      }
      set
      {
        // Each point keeps its position relative to the rectangle and is scaled with it. For
        // example, old (10,10,20,20) and new (0,0,40,40) give factors of 2, so point (20,15)
        // becomes (0+10*2, 0+5*2) = (20,10).
        if (base.ItemRect != value)
        {
          float xLen = 1f;
          float yLen = 1f;
          // A zero width on either the new or the old rectangle keeps the factor at 1, so no point
          // is multiplied by zero or divided by zero; the same holds for height below.
          if (0f < value.Width && 0f < _itemRect.Width)
            xLen = (float)(value.Width / _itemRect.Width);
          if (0f < value.Height && 0f < _itemRect.Height)
            yLen = (float)(value.Height / _itemRect.Height);

          if (_itemPointsList != null)
          {
            for (int i = 0; i < _itemPointsList.Length; i++)
            {
              for (int j = 0; j < _itemPointsList[i].Length; j++)
              {
                // base.ItemRect still holds the old rectangle here, which is why base.ItemRect is
                // assigned only after the loop; assigning it first would make every offset
                // relative to the new origin.
                _itemPointsList[i][j] = new PointF(value.X + (_itemPointsList[i][j].X - base.ItemRect.X) * xLen,
                                                   value.Y + (_itemPointsList[i][j].Y - base.ItemRect.Y) * yLen);
              }
            }
          }

          base.ItemRect = value;
        }
      }
    }

    /// <summary>
    /// アイテム座標を設定します
    /// </summary>
    public override PointF Location
    {
      get
      {
        return base.Location;
      }
      set
      {
        // Points are shifted so their offset from the current ItemRect origin is kept at the new
        // location. For example, origin (10,10), new location (30,5) and point (12,14) give
        // (32,9).
        if (base.Location != value)
        {
          if (_itemPointsList != null)
          {
            for (int i = 0; i < _itemPointsList.Length; i++)
            {
              for (int j = 0; j < _itemPointsList[i].Length; j++)
              {
                _itemPointsList[i][j] = new PointF(value.X + (_itemPointsList[i][j].X - base.ItemRect.X),
                                                   value.Y + (_itemPointsList[i][j].Y - base.ItemRect.Y));
              }
            }
          }

          base.Location = value;
        }
      }
    }

    /// <summary>
    /// アイテムの大きさを設定します
    /// </summary>
    public override SizeF Size
    {
      get
      {
        return base.Size;
      }
      set
      {
        // The rectangle is scaled about its top-left corner, which stays fixed. For example, X 10
        // with width 20 shrinking to 10 gives a factor of 0.5, so a point at x 30 moves to
        // 10+20*0.5 = 20.
        if (base.Size != value)
        {
          float xLen = 1f;
          float yLen = 1f;
          if (0f < value.Width && 0f < _itemRect.Width)
            xLen = (float)(value.Width / _itemRect.Width);
          if (0f < value.Height && 0f < _itemRect.Height)
            yLen = (float)(value.Height / _itemRect.Height);

          if (_itemPointsList != null)
          {
            for (int i = 0; i < _itemPointsList.Length; i++)
            {
              for (int j = 0; j < _itemPointsList[i].Length; j++)
              {
                _itemPointsList[i][j] = new PointF(_itemRect.X + (_itemPointsList[i][j].X - _itemRect.X) * xLen,
                                                   _itemRect.Y + (_itemPointsList[i][j].Y - _itemRect.Y) * yLen);
              }
            }
          }

          base.Size = value;
        }
      }
    }
    # endregion


    #region アイテム個別プロパティ

    /// <summary>
    /// 設置スタイルを取得します
    /// </summary>
    public override PlaceStyle PlaceStyle
    {
      // The placement style is fixed for this item type and has no setter.
      get { return PlaceStyle.FreeLine; }
    }

    /// <summary>
    /// アイテムポイントリストを取得または設定します。
    /// </summary>
    [Category("アイテム"),
    Description("アイテムのポイントリストを設定します")]
    public virtual PointF[][] ItemPointsList
    {
      get
      {
        return _itemPointsList;
      }
      set
      {
        // The previous array is kept as the old value for the change event.
        PointF[][] addVal = _itemPointsList;
        RectangleF itemRect = RectangleF.Empty;
        // The refresh area is taken before anything changes, so the repaint also clears where the
        // old lines were.
        RectangleF newRect = GetRefleshBounds();

        // The new rectangle is the union of each line's bounding rectangle, starting from
        // RectangleF.Empty. An empty value leaves it Empty, and a null value throws here.
        for (int i = 0; i < value.Length; i++)
          itemRect = CoordUtil.Union(itemRect, CoordUtil.ConvPointsToRect(value[i]));

        // The array is kept as given, not copied, and the Location and Size setters later rewrite
        // its elements in place.
        _itemPointsList = value;
        // The field is written directly rather than through ItemRect, whose setter would scale the
        // points that were just set.
        _itemRect = itemRect;
        // The spin point and bounds come from the new rectangle before the selectors and adjusters
        // are rebuilt from them.
        SetSpinPoint();
        UpdateBounds();
        UpdateSelector();
        UpdateAdjuster();

        // The old and new refresh areas are joined, so a single repaint covers both.
        newRect = CoordUtil.Union(newRect, GetRefleshBounds());
        OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ItemPointsList", new DataBox(value), new DataBox(addVal)));
        Reflesh(newRect);
      }
    }

    /// <summary>
    /// アイテムのラインデータセットを取得または設定します。 
    /// </summary>
    [Category("描画"), Description("アイテムのラインデータセットを取得または設定します。")]
    public virtual LineDataSet LineDataSet
    {
      get { return _lineDataSet; }
      set
      {
        // The comparison treats two nulls as equal and otherwise uses Equals; an equal value
        // changes nothing and raises no event.
        if (!(_lineDataSet == null ? value == null : _lineDataSet.Equals(value)))
        {
          // The handler is taken off the old data set so that later edits to it no longer reach
          // this item.
          if (_lineDataSet != null)
            _lineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);

          LineDataSet addVal = _lineDataSet;
          RectangleF oldRect = GetRefleshBounds();
          _lineDataSet = value;

          if (_lineDataSet != null)
            _lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
          // Bounds depend on the line margin, so everything derived from them is recomputed before
          // the combined area is repainted.
          SetSpinPoint();
          UpdateBounds();
          UpdateSelector();
          UpdateAdjuster();

          oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());
          OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "LineDataSet", new DataBox(value), new DataBox(addVal)));
          Reflesh(oldRect);
        }
      }
    }


    /// <summary>
    /// アイテムのテキストデータセットを取得または設定します。 
    /// </summary>
    [Category("描画"), Description("アイテムのテキストデータセットを取得または設定します。")]
    public virtual TextDataSet TextDataSet
    {
      get { return _textDataSet; }
      set
      {
        // This follows the same steps as LineDataSet: a null-aware check, moving the handler from
        // the old data set to the new one, recomputing the derived state, then raising the event
        // and repainting old and new areas.
        if (!(_textDataSet == null ? value == null : _textDataSet.Equals(value)))
        {
          if (_textDataSet != null)
            _textDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);

          TextDataSet addVal = _textDataSet;
          RectangleF oldRect = GetRefleshBounds();
          _textDataSet = value;

          if (_textDataSet != null)
            _textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
          SetSpinPoint();
          UpdateBounds();
          UpdateSelector();
          UpdateAdjuster();

          oldRect = CoordUtil.Union(oldRect, GetRefleshBounds());
          OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet", new DataBox(value), new DataBox(addVal)));
          Reflesh(oldRect);
        }
      }
    }

    /// <summary>
    /// アイテムのテキストを取得または設定します。
    /// </summary>
    [Category("描画"), Description("アイテムのテキストを取得または設定します。")]
    public virtual string Text
    {
      get
      {
        return _text;
      }
      set
      {
        // Only an actual change raises the event, and Reflesh is called without an area; the
        // bounds are not recomputed here.
        if (!(_text == null ? value == null : _text.Equals(value)))
        {
          string addVal = _text;
          _text = value;
          OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Text", new DataBox(value), new DataBox(addVal)));
          Reflesh();
        }
      }
    }



    /// <summary>
    /// 現処理過程で使用する、ポイントセットを退避する配列を取得または設定します。
    /// </summary>
    [Browsable(false)]
    public virtual PointF[][] SaveItemPointsList
    {
      // Holds the deep copy made in BeginAdjusterMove, which RollbackAdjusterMove restores and
      // OnPlaceAdjuster reads.
      get { return _saveItemPointsList; }
      set { _saveItemPointsList = value; }
    }
    #endregion

    # region  override 関連メソッド


    /// <summary>
    /// Adds nothing to the base data; this class's own fields are written in OnSerialize.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }


    /// <summary>
    /// 範囲内にアイテムが存在する場合、TRUEを返す
    /// </summary>
    /// <param name="pt"></param>
    /// <param name="r"></param>
    /// <returns></returns>
    public override bool Contains(PointF pt, float r)
    {
      // The hit radius is the larger of half the line width and r. For example, width 4 with r 1
      // gives 2, and width 1 with r 3 gives 3.
      bool blFlg = false;
      float tglR = _lineDataSet.Width / 2f;
      if (tglR < r) tglR = r;


      if (_selectorList != null)
      {
        foreach (Selector selector in _selectorList)
        {
          if (selector.Enabled == false)
            continue;
          switch (selector.Name)
          {
            case "freeLine":
              // Selector.Contains signals a hit with a value of zero or more.
              if (0 <= selector.Contains(pt, tglR))
                blFlg = true;
              break;
            case "text":
              // The text area counts as a hit only while CanTextEdit is true.
              if (CanTextEdit)
              {
                if (0 <= selector.Contains(pt, tglR))
                  blFlg = true;
              }
              break;
            default :break;
          }
          // The search stops at the first selector that reports a hit.
          if (blFlg)
            break;
        }
      }
      return blFlg;
    }



    /// <summary>
    /// スペシャルスポットが指定ポイントに存在するかを返す
    /// TRUEを返す場合、イベント用のメソッド対象から除外される
    /// </summary>
    /// <param name="pt"></param>
    /// <param name="r"></param>
    /// <returns></returns>
    public override bool ContainsExclusionSubArea(PointF pt, float r)
    {
      // This uses the same radius rule as Contains, but only the "freeLine" selector is checked,
      // so the text area never counts here.
      bool blFlg = false;
      float tglR = _lineDataSet.Width / 2f;
      if (tglR < r) tglR = r;

      if (_selectorList != null)
      {
        foreach (Selector selector in _selectorList)
        {
          if (selector.Enabled == false)
            continue;
          switch (selector.Name)
          {
            case "freeLine":
              if (0 <= selector.Contains(pt, tglR))
                blFlg = true;
              break;
          }
          if (blFlg)
            break;
        }
      }
      return blFlg;
    }

    /// <summary>
    /// アイテムのオーバーラップ判定
    /// </summary>
    /// <param name="rect"></param>
    /// <returns></returns>
    public override OverLapType Overlap(RectangleF rect)
    {
      // The result is what the "freeLine" selector returns. Other selectors leave the value
      // unchanged, and the loop stops as soon as it is None; if "freeLine" is disabled, the result
      // is None.
      OverLapType ovType = OverLapType.None;
      if (_selectorList != null)
      {
        foreach (Selector selector in _selectorList)
        {
          if (selector.Enabled == false)
            continue;
          switch (selector.Name)
          {
            case "freeLine":
              ovType = selector.Overlap(rect);
              break;
            default: break;
          }
          if (ovType == OverLapType.None)
            break;
        }
      }
      return ovType;
    }



    /// <summary>
    /// 描画エリアを更新する
    /// </summary>
    public override void UpdateBounds()
    {
      //LineDataSetのマージン
      MarginsF margin = _lineDataSet.GetMargin();

      //テキスト描画用のTextDataSet
      TextDataSet wkTextDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
      // The text and text data set come through InheritanceDataSet rather than the raw fields,
      // which matches what OnPaint draws.
      string wkText = InheritanceDataSet.GetText(this._text);

      //テキスト領域が取得できた場合、マージンを拡張する
      if (!string.IsNullOrEmpty(wkText))
      {
        // The text margin is added only when there is text to draw.
        margin = margin.Union(wkTextDataSet.GetMargin());
      }

      // The item bounds cover the bare rectangle, and the draw bounds are widened by the margin so
      // line width and text fit inside.
      _itemBounds = MakeBounds(_itemRect);
      _drawBounds = MakeBounds(CoordUtil.Inflate(_itemRect, margin));
    }
    #endregion

    #region Place関連

    /// <summary>
    /// 配置中のカーソル指定
    /// </summary>
    /// <param name="mouseDown">TRUE説明中。FALSE:配置中</param>
    /// <returns>カーソル</returns>
    public override Cursor GetPlaceCursor(bool mouseDown)
    {
      // The cursor depends on the mouse state: the "Dn" cursor while the button is down and the
      // "Up" cursor otherwise.
      Cursor cursor = Cursors.Default;
      if (mouseDown)
        cursor = CursorUtil.GetCursor(CursorType.ItemFreeLineDn);
      else
        cursor = CursorUtil.GetCursor(CursorType.ItemFreeLineUp);
      return cursor;
    }
    #endregion


    # region selector　関連


    /// <summary>
    /// アイテムのセレクター作成処理
    /// 実装クラスにてオーバーライド処理を作成すること。
    /// </summary>
    protected override void CreateSelector()
    {

      // These names are the keys that the switches in Contains, ContainsExclusionSubArea, Overlap
      // and UpdateSelector match on, and "freeLine" being added first is what Overlap relies on.
      _selectorList.Add(new Selector(this, SelectPointType.FreeLine, "freeLine"));
      _selectorList.Add(new Selector(this, SelectPointType.Rectangle, "text"));
    }
    #endregion


    # region selector関連メソッド


    /// <summary>
    /// アイテムのセレクター内の各ポイントを更新
    /// </summary>
    public override void UpdateSelector()
    {
      // With no lines, neither selector is updated, so the text selector keeps its previous
      // rectangle.
      if (_itemPointsList == null || _itemPointsList.Length == 0)
        return;

      TextDataSet wkTextDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);

      foreach (Selector selector in _selectorList)
      {
        switch (selector.Name)
        {
          case "freeLine":
            selector.SetSelectPointsList(_itemPointsList);
            break;
          case "text":
            if (wkTextDataSet != null)
            {
              // The text selector covers the item rectangle shrunk by the text padding.
              selector.SetSelectRect(CoordUtil.Dwindle(_itemRect, wkTextDataSet.Padding));
            }
            break;
          default: break;
        }
      }
    }
    #endregion

    #region シリアライズ/デシリアライズ関連メソッド

    protected override void OnSerialize(SerializeEventArgs e)
    {
      base.OnSerialize(e);
      // Each value is written under a numeric column ID that the OnDeSerialize switch matches, so
      // the two lists must stay in step.
      e.Writer.Write(16711945, _lineDataSet);
      e.Writer.Write(16711942, _textDataSet);
      e.Writer.Write(16711943, _text);
      e.Writer.Write(16711949, _itemPointsList);
    }

    protected override void OnDeSerialize(DeSerializeEventArgs e)
    {
      // IDs this class does not handle are passed on to the base.
      switch (e.Column.ColumnID)
      {
        case 16711945:
          // If the stored value is not a LineDataSet, the as cast leaves the field null; the same
          // applies to the TextDataSet below.
          _lineDataSet = e.Value.GetCustomValue() as LineDataSet;
          break;
        case 16711942:
          _textDataSet = e.Value.GetCustomValue() as TextDataSet;
          break;
        case 16711943:
          _text = e.Value.GetStringValue();
          break;
        case 16711949:
          _itemPointsList = e.Value.GetPointFArrayArrayValue();
          break;
        default:
          base.OnDeSerialize(e);
          break;
      }
    }


    #endregion

    #region 配置処理関連メソッド

    protected override void OnPlace(ItemPlaceEvetArgs e)
    {
      // Only data of type PointFArrayArray is accepted, and it goes through ItemPointsList so the
      // rectangle and bounds follow. Any other data cancels the placement, and the base is called
      // in both cases.
      if (e.PlaceData.DataType == IODataType.PointFArrayArray)
      {
        ItemPointsList = e.PlaceData.GetPointFArrayArrayValue();
      }
      else
      {
        e.Cancel = true;
      }
      base.OnPlace(e);
    }
    #endregion


    #region アダプター移動処理関連メソッド


    /// <summary>
    /// アダプターによる自アイテム移動開始
    /// </summary>
    /// <param name="moveAdjuster"></param>
    /// <param name="selectedItemRect"></param>
    protected override void BeginAdjusterMove(IAdjuster moveAdjuster, RectangleF selectedItemRect)
    {
      base.BeginAdjusterMove(moveAdjuster, selectedItemRect);
      // Each inner array is copied on its own because the Location and Size setters rewrite
      // elements in place during a move; copying only the outer array would let the snapshot
      // change as well.
      _saveItemPointsList = new PointF[_itemPointsList.Length][];

      for (int i = 0; i < _itemPointsList.Length; i++)
      {
        _saveItemPointsList[i] = new PointF[_itemPointsList[i].Length];
        Array.Copy(_itemPointsList[i], _saveItemPointsList[i], _itemPointsList[i].Length);
      }
    }

    /// <summary>
    /// アダプター移動終了処理
    /// </summary>
    protected override void RollbackAdjusterMove()
    {
      // With no adjuster move in progress, nothing is restored.
      if (!AdjusterMoveFlag)
        return;

      // The snapshot is restored through the property so the rectangle, bounds and selectors are
      // rebuilt, and the snapshot array becomes the live array.
      ItemPointsList = _saveItemPointsList;
      base.RollbackAdjusterMove();
    }


    /// <summary>
    /// アイテムの変形が他アイテムに影響を及ぼす場合のフォローを行う。
    /// 本メソッド内で、変形による影響を別アイテムにフォロー連動させる。
    /// </summary>
    /// <param name="groupItem">移動するアイテムのグループアイテム</param>
    /// <param name="moveItemRect"></param>
    /// <returns>移動するアイテムの矩形</returns>
    protected override RectangleF SyncroGroupItem(IGroupItem groupItem, RectangleF moveItemRect)
    {
      RectangleF retRect = moveItemRect;
      // Group syncing runs only when the item is not rotated; a rotated item returns moveItemRect
      // unchanged.
      if (_angle == 0)
        retRect = base.SyncroGroupItem(groupItem, moveItemRect);

      return retRect;
    }

    /// <summary>
    /// アダプターの移動処理
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPlaceAdjuster(ItemPlaceAdjusterEventArgs e)
    {
      switch (e.Adjuster.AdjusterType)
      {
        // The eight edge and corner adjusters resize the item. Only when a synced group item
        // exists and the item is rotated are the points rebuilt below.
        case AdjusterType.LeftTop:
        case AdjusterType.LeftMid:
        case AdjusterType.LeftBtm:
        case AdjusterType.MiddleTop:
        case AdjusterType.MiddleBtm:
        case AdjusterType.RightTop:
        case AdjusterType.RightMid:
        case AdjusterType.RightBtm:
          //変形する際自アイテムに連動させている他アイテムが存在する場合
          if (e.SyncGroupItem != null && _angle != 0)
          {
            //加算するポイントのテンポラリを作成する
            PointF[][] addPoints = new PointF[_saveItemPointsList.Length][];

            //adjusterの保持しているムービングアイテムの矩形ーが変わっている
            float xLen = e.ItemRect.Width / e.Adjuster.Parent.SaveItemRect.Width;
            // The scale factors are the new item size divided by the parent's saved size, for
            // example 150/100 = 1.5. A zero saved width or height gives an infinite or NaN factor
            // under float division.
            float yLen = e.ItemRect.Height / e.Adjuster.Parent.SaveItemRect.Height;

            //逆回転して修正。
            PointF wkspinPnt = new PointF(this._saveSpinPoint.X * xLen, this._saveSpinPoint.Y * yLen);
            // Each saved line is rotated by the saved angle about the saved spin point, scaled,
            // and then rotated back by the negative angle about the spin point scaled by the same
            // factors.
            for (int inLoop = 0; inLoop < _saveItemPointsList.Length; inLoop++)
            {
              //サイズ変更の際、スピンポイントが位置を変えるのが本処理非対応の原因。
              PointF[] spinPoints = CoordUtil.SpinPoints(this._saveSpinPoint, _saveItemPointsList[inLoop], this._saveAngle);
              for (int i = 0; i < spinPoints.Length; i++)
              {
                spinPoints[i].X *= xLen;
                spinPoints[i].Y *= yLen;
              }
              addPoints[inLoop] = CoordUtil.SpinPoints(wkspinPnt, spinPoints, -this._saveAngle);
            }

            // Setting the property recomputes the rectangle from the new points, and that
            // rectangle is then written back to e.ItemRect.
            ItemPointsList = addPoints;

            //矩形はポイントをセットした際に、再計算を行うように処理されている為、制御に加える必要はなし。
            e.ItemRect = _itemRect;
          }
          break;
        // Move, spin, point and free adjusters leave the points to the base handling.
        case AdjusterType.Move:
        case AdjusterType.Spin:
        case AdjusterType.Point:
        case AdjusterType.Free:
          break;
      }
      // The base runs for every adjuster type, after e.ItemRect may have been replaced.
      base.OnPlaceAdjuster(e);
    }
    #endregion


    # region Draw関連
    protected override void OnPaint(ItemPaintEventArgs e)
    {
      // With no lines, nothing is drawn, and base.OnPaint is not called either.
      if (_itemPointsList == null || _itemPointsList.Length == 0)
        return;

      TextDataSet wkTextDataSet = InheritanceDataSet.GetTextDataSet(_textDataSet);
      string wkText = InheritanceDataSet.GetText(this._text);

      //アイテムを描画する
      foreach (PointF[] points in _itemPointsList)
      {
        // Each inner array is drawn as its own polyline with the same line data set.
        DrawUtil.DrawPolyLine(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem,
                               _lineDataSet, points);
      }


      //テキストを描画する（エディット中は除く）
      if (!this.IsTextEditing && !string.IsNullOrEmpty(wkText))
      {
        // While the text is being edited it is not drawn here; otherwise it is laid out in the
        // item rectangle.
        DrawUtil.DrawString(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem,
                             wkTextDataSet, wkText, this._itemRect);
      }

      base.OnPaint(e);
    }





    protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e)
    {
      // During placement, the lines drawn so far are previewed in screen coordinates with the
      // frame line style at this item's line width.
      if (e.PlaceData.DataType == IODataType.PointFArrayArray)
      {
        PointF[][] pointsList = e.PlaceData.GetPointFArrayArrayValue();
        foreach (PointF[] points in pointsList)
        {
          DrawUtil.DrawPolyLine(e.ScreenGraphics, e.CoordConv, ScaleCoordDirection.ScaleToScreen,
            e.FrameDrawDataSet.LineDataSet, _lineDataSet.Width, points);
        }
      }

      base.OnPaintPlaceFrame(e);
    }
    #endregion

    #region へこむメソッド
    /// <summary>
    /// LineDataSetの内容が変更された場合に実行したい処理
    /// Updateメソッド並びに、アイテムの再描画を実行する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void lineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
    {
      // The area is taken before and after UpdateBounds, so a width change repaints both the old
      // and the new extent.
      RectangleF addVal = GetRefleshBounds();

      UpdateBounds();

      addVal = CoordUtil.Union(addVal, GetRefleshBounds());
      // The property name is prefixed with "LineDataSet." so listeners can tell that the change
      // came from the nested data set.
      OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "LineDataSet." + e.PropertyName, e.NewValue, e.OldValue));
      Reflesh(addVal);
    }

    /// <summary>
    /// TextDataSetの内容が変更された場合に実行したい処理
    /// Updateメソッド並びに、アイテムの再描画を実行する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void textDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
    {
      RectangleF addVal = GetRefleshBounds();

      UpdateBounds();
      addVal = CoordUtil.Union(addVal, GetRefleshBounds());
      // Selectors are updated here but not in the line handler, because the text padding sets the
      // text selector's rectangle.
      UpdateSelector();

      OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet." + e.PropertyName, e.NewValue, e.OldValue));
      Reflesh(addVal);
    }
    #endregion

    /// <summary>
    /// ライン消し
    /// </summary>
    /// <param name="eraseRects"></param>
    public void EraseLine(RectangleF[] eraseRects)
    {
      // Collects the surviving pieces, in unrotated storage coordinates.
      List<PointF[]> lstPoints = new List<PointF[]>();

      Func<PointF, bool> eraseContains = new Func<PointF, bool>((pt) =>
      {
        foreach (RectangleF rect in eraseRects)
        {
          if (rect.Contains(pt))
            return true;
        }
        return false;
      });

      // Copies points from stIndex to edIndex inclusive and, for a rotated item, turns them back
      // by -Angle about SpinPoint.
      Func<int, int, PointF[], PointF[]> getAddPoints = new Func<int, int, PointF[], PointF[]>((stIndex, edIndex, points) =>
      {
        List<PointF> wkLst = new List<PointF>();
        for (int i = stIndex; i <= edIndex; i++)
          wkLst.Add(points[i]);

        PointF[] addPoints = wkLst.ToArray();
        if (this.Angle != 0)
          addPoints = CoordUtil.SpinPoints(this.SpinPoint, addPoints, -this.Angle);
        return addPoints;
      });

      // Splits a run of kept points again wherever a segment cuts through an eraser rectangle,
      // meaning CheckCrossLineSegment reports a crossing with both of its diagonals. For points p0
      // to p4 with only segment p2-p3 cut, the result is [p0,p1,p2] and [p3,p4].
      Action<PointF[]> wkAct = new Action<PointF[]>((points) =>
      {

        //カウント位置指定
        int stIndex = 0;
        int edIndex = 0;
        for (int pt = 1; pt < points.Length; pt++)
        {
          //検証ライン
          PointF ptSt = points[pt - 1];
          PointF ptEd = points[pt];

          edIndex = pt;
          bool blFlg = false;
          foreach (RectangleF rect in eraseRects)
          {
            PointF leftTop = new PointF(rect.Left, rect.Top);
            PointF rightTop = new PointF(rect.Right, rect.Top);
            PointF rightBottom = new PointF(rect.Right, rect.Bottom);
            PointF leftBottom = new PointF(rect.Left, rect.Bottom);

            //線分が長方形を横断している場合
            if (CoordUtil.CheckCrossLineSegment(ptSt, ptEd, leftTop, rightBottom) &&
                CoordUtil.CheckCrossLineSegment(ptSt, ptEd, rightTop, leftBottom))
            {
              blFlg = true;
              break;
            }
          }

          if (blFlg)
          {
            //カウント値は2位以上を指定
            if (2 <= edIndex - stIndex)
            {
              lstPoints.Add(getAddPoints(stIndex, edIndex - 1, points));
            }
            stIndex = pt;
          }
        }
        // The final piece needs at least two points.
        if (1 <= edIndex - stIndex)
        {
          lstPoints.Add(getAddPoints(stIndex, edIndex, points));
        }
      });


      // Each stored line is first turned into displayed coordinates, rotated by Angle, so it can
      // be tested against the eraser rectangles.
      foreach (PointF[] pts in _itemPointsList)
      {
        PointF[] spinPoints = pts;
        if (Angle != 0)
          spinPoints = CoordUtil.SpinPoints(this.SpinPoint, pts, this.Angle);

        List<PointF> lstWrk = new List<PointF>();

        foreach (PointF pt in spinPoints)
        {
          // A point inside any eraser rectangle ends the current run.
          if (eraseContains(pt))
          {
            // At least two kept points are needed before a run is drawn; a single kept point
            // before an erased one is dropped.
            if (2 <= lstWrk.Count)
            {
              wkAct(lstWrk.ToArray());
            }
            lstWrk.Clear();

          }
          else
          {
            lstWrk.Add(pt);
          }

        }
        if (2 <= lstWrk.Count)
        {
          wkAct(lstWrk.ToArray());
        }

      }
      // For a rotated item, every surviving point is shifted by the offset
      // GetSpinAdjustmentItemSize returns for the bounds of all the pieces together.
      if (this.Angle != 0)
      {
        RectangleF wkRect = RectangleF.Empty;
        for (int i = 0; i < lstPoints.Count; i++)
        {
          wkRect = CoordUtil.Union(wkRect, CoordUtil.ConvPointsToRect(lstPoints[i]));
        }

        SizeF spinOffset = GetSpinAdjustmentItemSize(this.SpinPoint, wkRect);
        for (int i = 0; i < lstPoints.Count; i++)
        {
          for (int j = 0; j < lstPoints[i].Length; j++)
          {
            lstPoints[i][j].X += spinOffset.Width;
            lstPoints[i][j].Y += spinOffset.Height;
          }
        }
      }

      // Storing through the property rebuilds the rectangle and selectors. If everything is
      // erased, the array is empty and the rectangle becomes Empty.
      ItemPointsList = lstPoints.ToArray();
    }

    /// <summary>
    /// Drops the point array and both data sets before the base disposes.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      _itemPointsList = null;
      _lineDataSet = null;
      _textDataSet = null;
      base.Dispose(disposing);
    }

  }
}
