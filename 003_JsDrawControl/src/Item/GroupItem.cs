/*
 * Groups other drawing items inside a rectangle item. The group keeps a DrawItemCollection of
 * children and adds layout, margin and draw-style options that apply to them. When a child arrives
 * through the Items setter, SetEventHandle or the collection's insert event, the group subscribes
 * to the child's request and property events and makes itself the child's Parent; removal,
 * clearing and replacement undo both. Child requests are passed on through the group's own On*
 * methods, so they climb through nested groups one level at a time. Hit testing and repaint bounds
 * fall back to the children or take in their areas, GetForcedRect and FitGroupItem place a child
 * inside the group rectangle, and the group settings are written and read under numeric column
 * IDs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;

using JsDrawControl.IO;
using JsDrawControl.Util;
using JsDrawControl.DataSet;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item
{
    /// <summary>
    /// グループアイテムを表します。
    /// </summary>
    [Serializable]
    public class GroupItem : RectItem, IGroupItem, ITextItem
    {
        //======================================================================
        #region イベントハンドラ
        //======================================================================

        /// <summary>
        /// グループにアイテムを挿入した時に発生します。
        /// </summary>
        public event GroupItemInsert_EventHandler GroupItemInsert;

        /// <summary>
        /// グループからアイテムを削除した時に発生します。
        /// </summary>
        public event GroupItemRemove_EventHandler GroupItemRemove;

        /// <summary>
        /// グループないのアイテムの順序を変更した時に発生します。
        /// </summary>
        public event GroupItemOrderChanged_EventHandler GroupItemOrderChanged;

        /// <summary>
        /// グループからアイテムを全削除した時に発生します。
        /// </summary>
        public event GroupItemClear_EventHandler GroupItemClear;

        #endregion

        //======================================================================
        #region メンバ変数
        //======================================================================

        protected DrawItemCollection _items;                      //グループ内のアイテム

        /// <summary>
        /// Starts as Inside in Initialize; when it is Over, GetRefleshBounds also takes in each
        /// child's repaint area.
        /// </summary>
        protected ItemDrawStyle _groupItemDrawStyle;              //グループアイテムの描画方法
        /// <summary>
        /// Starts as Free, which makes GetForcedRect return its input unchanged and FitGroupItem
        /// return at once.
        /// </summary>
        protected ItemLayout _groupItemLayout;                    //グループアイテムのレイアウト方法
        /// <summary>
        /// Starts as MarginsF.Empty; GetForcedRect grows a child's rectangle by it before placing
        /// it and shrinks it back afterwards.
        /// </summary>
        protected MarginsF _groupItemMargin;                      //グループアイテムのマージン
        /// <summary>
        /// Starts as true; changing it through the property raises PropertyChanged but asks for no
        /// redraw.
        /// </summary>
        protected bool _dragAndDrop;                              //ドラッグアンドドロップを行うかどうか
        #endregion

        //======================================================================
        #region コンストラクタ
        //======================================================================

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public GroupItem()
        {
        }

        /// <summary>
        /// ビットリーダを使ってオブジェクトの初期化を、指定したストリームから逆シリアライズしたデータで行います。
        /// </summary>
        /// <param name="dataReader">ビットリーダを示すオブジェクト。</param>
        public GroupItem(IDataReader dataReader) : base(dataReader)
        {
        }

        /// <summary>
        /// 逆シリアライズを使ってオブジェクトの初期化を、指定したストリームから逆シリアライズしたデータで行います。
        /// </summary>
        /// <param name="info">シリアライズに必要なデータを保持しているオブジェクト。</param>
        /// <param name="context">保存先に関する情報。</param>
        public GroupItem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

        //======================================================================
        #region 初期化
        //======================================================================
        
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        protected override void Initialize()
        {
            // The group fields are set before base.Initialize() so they already exist when the
            // base step runs; SetEventHandle in particular attaches handlers to this collection
            // without checking it for null first.
            this._items = new DrawItemCollection();
            this._groupItemDrawStyle = ItemDrawStyle.Inside;
            this._groupItemLayout = ItemLayout.Free;
            this._groupItemMargin = MarginsF.Empty;
            this._dragAndDrop = true;

            // Called last, after every group default is in place.
            base.Initialize();
        }

        /// <summary>
        /// オブジェクトのイベントとイベントハンドラを結び付けます。
        /// </summary>
        protected override void SetEventHandle()
        {
            // Base handlers go first, then the collection's four events, then each child already
            // in the collection, such as children restored from saved data.
            base.SetEventHandle();

            //アイテムコレクションのイベントハンドラ設定
            this._items.ItemInsert += new ItemInsert_EventHandler(items_ItemInsert);
            // Remove events let items_ItemRemove detach a child that this group owns.
            this._items.ItemRemove += new ItemRemove_EventHandler(items_ItemRemove);
            // Order changes are only passed on as GroupItemOrderChanged.
            this._items.ItemOrderChanged += new ItemOrderChanged_EventHandler(items_ItemOrderChanged);
            // Clear events give items_ItemClear the list of removed children so each one can be
            // released.
            this._items.ItemClear += new ItemClear_EventHandler(items_ItemClear);

            //グループが所有するアイテムのイベントハンドラ設定
            if (this._items != null)
            {
                // This is the same wiring that items_ItemInsert and the Items setter apply, so
                // every child ends up with the same seven handlers whichever way it joined.
                foreach (DrawItemBase item in this._items)
                {
                    // Redraw requests from the child are raised again as this group's own request,
                    // so they reach the group's owner.
                    item.RefleshRequest += new ItemRefleshRequest_EventHandler(item_RefleshRequest);
                    item.SelectConfirmRequest += new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);

                    // The child asks for its coordinate converter through the group, which passes
                    // the question on to its own owner.
                    item.GetCoordConverterRequest += new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);
                    item.GetFrameDrawDataSetRequest += new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);
                    item.GetItemIndexRequest += new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
                    item.FindGroupItemRequest += new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);
                    item.PropertyChanged += new ItemPropertyChanged_EventHandler(item_PropertyChanged);
                    // Setting Parent runs the child's own Parent setter, so the child can
                    // recompute its bounds against this group.
                    item.Parent = this;
                }
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~GroupItem()
        {
            // Only the unmanaged part is cleaned up here, since disposing is false.
            this.Dispose(false);
        }

        #endregion

        //======================================================================
        #region プロパティ
        //======================================================================
        
        /// <summary>
        /// アイテムの角度を -180°～ 180°の間で取得または設定します。
        /// </summary>
        [Description("アイテムの角度を -180°～ 180°の間で取得または設定します。"),
        DefaultValue(0),
        Category("アイテム")]
        public override float Angle
        {
            // The stored angle has already been through the limit check and
            // CoordUtil.OptimizationAngle in the setter.
            get { return this._angle; }
            set
            {
                // Values below -360 or above 360 are replaced by 0 before the optimisation step.
                // For example, 400 becomes 0, while -300 goes to OptimizationAngle as it is.
                float newAngle = value;
                if (newAngle < -360.0 || 360.0 < newAngle)
                {
                    newAngle = 0.0f;
                }

                //角度を最適化
                newAngle = CoordUtil.OptimizationAngle(newAngle);
                // Nothing happens when the optimised angle equals the current one, so no event is
                // raised and no redraw is requested.
                if (!this._angle.Equals(newAngle))
                {
                    float oldAngle = this._angle;
                    // The old repaint area is taken before the angle changes, so that the area the
                    // item used to cover is also redrawn.
                    RectangleF refleshBounds = this.GetRefleshBounds();

                    this._angle = newAngle;

                    // The bounds are rebuilt first, then the selectors, then the adjusters,
                    // because the resize adjuster reads _itemRect.
                    this.UpdateBounds();
                    this.UpdateSelector();
                    this.UpdateAdjuster();

                    // The union of the old and new areas covers both where the item was and where
                    // it is now.
                    refleshBounds = CoordUtil.Union(refleshBounds, this.GetRefleshBounds());
                    this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Angle", new DataBox(newAngle), new DataBox(oldAngle)));

                    //描画範囲更新（再描画）
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// アイテムの親を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public override IGroupItem Parent
        {
            // Holds whatever group or container was last assigned; ReleaseItem sets it to null.
            get
            {
                return this._parent;
            }
            set
            {
                // No change check: every assignment recomputes the group's geometry and the
                // geometry of all its children.
                this._parent = value;

                // The group's own bounds, selectors and adjusters are rebuilt before the
                // children's, so the children update against a group that is already current.
                this.UpdateBounds();
                this.UpdateSelector();
                this.UpdateAdjuster();

                //アイテムの範囲更新
                foreach (IDrawItem item in this._items)
                {
                    // Each child recomputes only its bounds and adjusters here; nothing is redrawn
                    // and no event is raised.
                    item.UpdateBounds();
                    item.UpdateAdjuster();
                }
            }
        }

        /// <summary>
        /// グループのアイテムを取得または設定します。
        /// </summary>
        [Category("グループ")]
        [Description("グループのアイテムを取得または設定します。")]
        public virtual DrawItemCollection Items
        {
            // Returns the live collection, so inserting, removing or clearing through it reaches
            // this group through the collection events.
            get
            {
                return this._items;
            }
            set
            {
                // Replacement only happens when the new collection differs from the current one by
                // Equals. Setting null while the field is already null does nothing.
                if (!(this._items == null ? value == null : this._items.Equals(value)))
                {
                    #region 既存のコレクションのイベントハンドラ解除

                    // The old collection's events are detached first, so the Clear below does not
                    // call back into items_ItemClear.
                    if (this._items != null)
                    {
                        this._items.ItemInsert -= new ItemInsert_EventHandler(items_ItemInsert);
                        this._items.ItemRemove -= new ItemRemove_EventHandler(items_ItemRemove);
                        this._items.ItemOrderChanged -= new ItemOrderChanged_EventHandler(items_ItemOrderChanged);
                        this._items.ItemClear -= new ItemClear_EventHandler(items_ItemClear);
                    }

                    #endregion

                    // The current text is captured here and passed as the old value of the Items
                    // change event.
                    string oldText = this._text;

                    // The repaint area is taken while the old children still count, so the area
                    // they leave is redrawn too.
                    RectangleF refleshBounds = this.GetRefleshBounds();

                    #region 既存のコレクションのアイテムのイベントハンドラ解除

                    if (this._items != null)
                    {
                        // Clear runs after the collection's own handlers were detached in the step
                        // above. items_ItemClear therefore does not run for these children, so
                        // their per-item handlers and Parent are released here first.
                        foreach (IDrawItem item in this._items)
                        {
                            // Each old child loses the seven handlers and its Parent before the
                            // collection is emptied.
                            ReleaseItem(item);
                        }
                        // This empties the previous collection object itself, so anything else
                        // that still refers to it sees it empty afterwards.
                        this._items.Clear();
                    }

                    #endregion

                    // A null value is stored as given, and the steps that attach handlers are then
                    // skipped.
                    this._items = value;

                    #region 新しいコレクションのイベントハンドラ設定

                    if (this._items != null)
                    {
                        // The new collection's events are attached before its children are wired,
                        // so later inserts and removals reach this group.
                        this._items.ItemInsert += new ItemInsert_EventHandler(items_ItemInsert);
                        this._items.ItemRemove += new ItemRemove_EventHandler(items_ItemRemove);
                        this._items.ItemOrderChanged += new ItemOrderChanged_EventHandler(items_ItemOrderChanged);
                        this._items.ItemClear += new ItemClear_EventHandler(items_ItemClear);

                        // Each child of the new collection gets the same wiring that
                        // items_ItemInsert gives to a single inserted child.
                        foreach (DrawItemBase item in this._items)
                        {
                            item.RefleshRequest += new ItemRefleshRequest_EventHandler(item_RefleshRequest);
                            item.SelectConfirmRequest += new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);

                            item.GetCoordConverterRequest += new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);
                            item.GetFrameDrawDataSetRequest += new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);
                            item.GetItemIndexRequest += new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
                            item.FindGroupItemRequest += new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);
                            item.PropertyChanged += new ItemPropertyChanged_EventHandler(item_PropertyChanged);
                            // Setting Parent here runs each child's Parent setter, so every child
                            // updates its geometry against this group.
                            item.Parent = this;
                        }
                    }

                    #endregion

                    //グループアイテムの範囲を更新
                    this.UpdateBounds();
                    // The group's bounds are rebuilt above, then the selectors and adjusters
                    // follow in that order.
                    this.UpdateSelector();
                    this.UpdateAdjuster();

                    // The union covers both the area of the old children and the area of the new
                    // ones.
                    refleshBounds = CoordUtil.Union(refleshBounds, this.GetRefleshBounds());
                    // The new value is the collection itself, but the old value is the text
                    // captured earlier, not the previous collection.
                    this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Items", new DataBox(value), new DataBox(oldText)));

                    //描画範囲更新（再描画）
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// グループ内のアイテムの描画方法を取得または設定します。
        /// </summary>
        [Category("グループ")]
        [Description("グループ内のアイテムの描画方法を取得または設定します。")]
        [DefaultValue(typeof(ItemDrawStyle), "InsideOnly")]
        public ItemDrawStyle GroupItemDrawStyle
        {
            // Read by GetRefleshBounds, where Over widens the repaint area to include the
            // children.
            get
            {
                return this._groupItemDrawStyle;
            }
            set
            {
                // When the value is unchanged, no event is raised and no redraw is requested.
                if (!this._groupItemDrawStyle.Equals(value))
                {
                    ItemDrawStyle oldItemDrawStyle = this._groupItemDrawStyle;

                    // The repaint area is taken before and after the change because the style can
                    // decide whether children count toward it.
                    RectangleF refleshBounds = this.GetRefleshBounds();

                    this._groupItemDrawStyle = value;

                    refleshBounds = CoordUtil.Union(refleshBounds, this.GetRefleshBounds());
                    // The enum values are boxed as int in the change event.
                    this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "GroupItemDrawStyle", new DataBox((int)value), new DataBox((int)oldItemDrawStyle)));

                    //描画範囲更新（再描画）
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// グループ内のアイテムのレイアウト方法を取得または設定します。
        /// </summary>
        [Category("グループ")]
        [DefaultValue(typeof(ItemLayout), "Free")]
        [Description("グループ内のアイテムのレイアウト方法を取得または設定します。")]
        public ItemLayout GroupItemLayout
        {
            // Read by GetForcedRect and FitGroupItem whenever a child is placed.
            get
            {
                return this._groupItemLayout;
            }
            set
            {
                // A change only records the new layout and redraws; children already in the group
                // are not moved by this setter.
                if (!this._groupItemLayout.Equals(value))
                {
                    ItemLayout oldItemLayout = this._groupItemLayout;

                    // The old area is combined with the new one so that both are repainted.
                    RectangleF refleshBounds = this.GetRefleshBounds();

                    this._groupItemLayout = value;

                    refleshBounds = CoordUtil.Union(refleshBounds, this.GetRefleshBounds());
                    // The old and new layouts are carried as int values in the event.
                    this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "GroupItemLayout", new DataBox((int)value), new DataBox((int)oldItemLayout)));

                    //描画範囲更新（再描画）
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// グループ内のアイテムのマージンを取得または設定します。
        /// </summary>
        [Category("グループ")]
        [Description("グループ内のアイテムのマージンを取得または設定します。")]
        public MarginsF GroupItemMargin
        {
            // Applied in GetForcedRect, where it pads the child's rectangle before placement and
            // is taken off again afterwards.
            get
            {
                return this._groupItemMargin;
            }
            set
            {
                // Compared by Equals, so only a real change raises the event and redraws.
                if (!this._groupItemMargin.Equals(value))
                {
                    MarginsF oldGroupItemMargin = this._groupItemMargin;

                    RectangleF refleshBounds = this.GetRefleshBounds();

                    this._groupItemMargin = value;

                    refleshBounds = CoordUtil.Union(refleshBounds, this.GetRefleshBounds());
                    // The margins travel as MarginsF values in the event, unlike the enum
                    // properties, which send int values.
                    this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "GroupItemMargin", new DataBox(value), new DataBox(oldGroupItemMargin)));

                    //描画範囲更新（再描画）
                    this.Reflesh(refleshBounds);
                }
            }
        }
        /// <summary>
        /// Returns true when any side of the margin differs from 10.0; the Empty margin set in
        /// Initialize therefore returns true.
        /// </summary>
        protected virtual bool ShouldGroupItemMargin()
        {
            return this._groupItemMargin.Left != 10.0f || this._groupItemMargin.Right != 10.0f || this._groupItemMargin.Top != 10.0f || this._groupItemMargin.Bottom != 10.0f;
        }

        /// <summary>
        /// アイテムをドラッグアンドドロップすることによってグルーピングできるように設定します。
        /// </summary>
        [Category("グループ")]
        [Description("アイテムをドラッグアンドドロップすることによってグルーピングできるように設定します。")]
        public virtual bool DragAndDrop
        {
            // Stored and saved under its own column ID; the group's own code does not read it
            // anywhere else.
            get
            {
                return this._dragAndDrop;
            }
            set
            {
                // When the value is unchanged, no event is raised.
                if (!this._dragAndDrop.Equals(value))
                {
                    bool oldDragAndDrop = this._dragAndDrop;

                    this._dragAndDrop = value;
                    this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DragAndDrop", new DataBox(value), new DataBox(oldDragAndDrop)));
                }
            }
        }
        #endregion

        //======================================================================
        #region シリアライズ
        //======================================================================

        /// <summary>
        /// シリアライズ時に必要となるデータをシリアライズする関数。
        /// </summary>
        /// <param name="info">シリアライズに必要なデータを保持しているオブジェクト。</param>
        /// <param name="context">保存先に関する情報。</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the base data is added here; the group settings are written in OnSerialize
            // through the data writer instead.
            base.GetObjectData(info, context);
        }
        #endregion

        //======================================================================
        #region パブリックメソッド
        //======================================================================
        
        /// <summary>
        /// 指定した座標上に調整ハンドルがあれば取得します。
        /// </summary>
        /// <param name="coordConv">座標変換オブジェクト。</param>
        /// <param name="pt">判定する座標。</param>
        /// <returns>指定した座標上にある調整ハンドル。なければ null。</returns>
        public override IAdjuster FindAdjuster(CoordConverter coordConv, PointF pt)
        {
            // Handles on the group itself take priority; the children are only checked when the
            // base finds nothing.
            IAdjuster adjuster = base.FindAdjuster(coordConv, pt);

            //見つからなかった場合、グループ内のアイテム上であれば移動の調整ハンドルを返す。
            if (adjuster == null)
            {
                // The move adjuster is looked up by the name "move", which must match the name
                // given in CreateAdjuster.
                var moveAdjuster = AdjusterList.Select(n => n).Where(n => n.Name.Equals("move")).FirstOrDefault();
                if (moveAdjuster != null)
                {
                    //判定マージン
                    float margin = coordConv.ConvScreenToScaleSize(4.0f);

                    // The margin is 4 screen units converted to the current scale, so the
                    // tolerance stays the same on screen at any zoom.
                    foreach (IDrawItem item in _items)
                    {
                        // Only a child whose inherited data set reports locked, and which contains
                        // the point, hands the group's move adjuster back. The first such child
                        // found ends the search.
                        if (item.InheritanceDataSet.GetLock() && item.Contains(pt, margin))
                        {
                            adjuster = moveAdjuster;
                            break;
                        }
                    }
                }
            }
            return adjuster;
        }

        /// <summary>
        /// 指定した座標でアイテムを含んでいたらを取得します。
        /// アイテムの内部であるかどうかを判定する。
        /// </summary>
        /// <param name="pt">判定する座標。</param>
        /// <param name="r">判定する半径。</param>
        /// <returns>含んでいる場合は true。含んでいない場合は false。</returns>
        public override bool Contains(PointF pt, float r)
        {
            // The group's own shape is tested first; the children are only tried when it misses.
            bool contains = base.Contains(pt, r);
            if (!contains)
            {
                //＜グループ内のアイテムのContainsを返す＞

                //グループ内のアイテム
                foreach (IDrawItem item in this._items)
                {
                    // Any child hit makes the whole group count as hit, and the loop stops at the
                    // first one.
                    contains = item.Contains(pt, r);
                    if (contains)
                    {
                        break;
                    }
                }
            }

            return contains;
        }

        /// <summary>
        /// アイテムの座標上に指定した座標が含まれているかを返します。
        /// ただし、線状、面状のセレクタ上に指定した座標が含まれているものは除く。
        /// </summary>
        /// <param name="pt">判定する座標。</param>
        /// <param name="r">判定する半径。</param>
        /// <returns></returns>
        public override bool ContainsExclusionSubArea(PointF pt, float r)
        {
            bool contains = false;
            // The draw data set comes from InheritanceDataSet combined with this item's own set,
            // so the line width can come from a parent.
            DrawDataSet drawDataSet = this.InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

            //線幅が半径より大きければ半径に線幅を適用。
            float margin1 = drawDataSet.LineDataSet.Width / 2;
            // The hit radius is the larger of half the line width and r. For example, a line width
            // of 6 with r = 2 gives 3, while a line width of 2 with r = 5 gives 5.
            if (margin1 < r)
            {
                margin1 = r;
            }

            // Disabled selectors are skipped, and selectors with other names never set the result.
            foreach (Selector selector in this._selectorList)
            {
                if (selector.Enabled)
                {
                    switch (selector.Name)
                    {
                        case "line":        //線状のセレクタ。
                            // A selector's Contains returns a value of 0 or more when the point is
                            // on it within the margin.
                            if (0 <= selector.Contains(pt, margin1))
                            {
                                contains = true;
                            }
                            break;

                        case "rectangle":   //面状のセレクタ。
                            if (0 <= selector.Contains(pt, margin1))
                            {
                                contains = true;
                            }
                            break;
                    }
                    // The loop stops at the first enabled selector that is hit.
                    if (contains)
                    {
                        break;
                    }
                }
            }
            return contains;
        }
        
        /// <summary>
        /// 再描画範囲を取得します。
        /// </summary>
        /// <param name="selected">選択中かどうに関わらず選択調整ハンドルの範囲を含める場合は true。選択中は含める場合のみ選択調整ハンドルの範囲を含める場合は false。</param>
        /// <param name="coordConv">座標変換オブジェクト。</param>
        /// <returns>範囲を示す RectangleF 構造体。</returns>
        public override RectangleF GetRefleshBounds(bool selected, CoordConverter coordConv)
        {
            // An invisible, unselected group returns RectangleF.Empty, unless children add to it
            // under the Over style.
            RectangleF result = RectangleF.Empty;

            // The item's own drawing area only counts when it is visible through the inherited
            // data set.
            if (this.InheritanceDataSet.GetVisible())
            {
                result = this.GetDrawBounds();
            }
            if (selected)
            {
                // When selected is true, the adjuster handles are added so that their area is
                // repainted too.
                result = CoordUtil.Union(result, this.GetAdjusterBounds(coordConv));
            }

            //描画方法が Over の場合は 内包するアイテムのマージン分範囲を更新する
            if (this._groupItemDrawStyle == ItemDrawStyle.Over)
            {
                // Each child's repaint area is asked for with the same selected flag and
                // coordinate converter, and the areas are combined.
                foreach (IDrawItem item in this._items)
                {
                    result = CoordUtil.Union(result, item.GetRefleshBounds(selected, coordConv));
                }
            }

            return result;
        }
        #endregion

        //======================================================================
        #region プロテクトメソッド
        //======================================================================

        /// <summary>
        /// グループアイテムの調整ハンドルインスタンスを生成し
        /// 調整ハンドルインスタンスのコレクションに追加します。
        /// </summary>
        protected override void CreateAdjuster()
        {
            // The names "resize" and "move" are the keys that UpdateAdjuster and FindAdjuster
            // search for.
            this._adjusterList.Add(new ResizeAdjuster(this, "resize"));
            this._adjusterList.Add(new MoveAdjuster(this, "move"));
        }

        /// <summary>
        /// 調整ハンドルインスタンスのプロパティを更新します。
        /// </summary>
        public override void UpdateAdjuster()
        {
            // Only the resize adjuster depends on the geometry; the move adjuster needs no update.
            foreach (IAdjuster adjuster in this._adjusterList)
            {
                switch (adjuster.Name)
                {
                    case "resize":
                        //リサイズの調整ハンドルのプロパティ更新
                        (adjuster as ResizeAdjuster).SetAdjusterRect(this._itemRect);
                        break;

                    default: //他
                        break;
                }
            }
        }

        /// <summary>
        /// シリアライズ時に呼び出されます。
        /// </summary>
        /// <param name="e">シリアライズ発生時に渡すデータ構造のオブジェクト。</param>
        protected override void OnSerialize(SerializeEventArgs e)
        {
            // The base fields are written first, then the group fields under their own column IDs.
            base.OnSerialize(e);

            // Each column ID here must match the matching case in OnDeSerialize, or the value will
            // not be read back.
            e.Writer.Write(16711956, (int)this._groupItemDrawStyle);         //グループアイテムの描画方法
            e.Writer.Write(16711957, (int)this._groupItemLayout);            //グループアイテムのレイアウト方法

            e.Writer.Write(16711958, this._groupItemMargin);                 //グループアイテムのマージン
            // The whole child collection is written as one value.
            e.Writer.Write(16711684, this._items);                           //グループのアイテム
            e.Writer.Write(16711968, this._dragAndDrop);                     //ドラッグアンドドロップを行うかどうか
        }

        /// <summary>
        /// DataReader から値を解析した時に呼び出されます。
        /// </summary>
        /// <param name="e">デシリアライズ発生時に渡すデータ構造のオブジェクト。</param>
        protected override void OnDeSerialize(DeSerializeEventArgs e)
        {
            // Each known column ID sets a group field; any other ID is passed to the base.
            switch (e.Column.ColumnID)
            {
                case 16711956:    //グループアイテムの描画方法
                    // The stored int is cast back to the enum without a range check.
                    this._groupItemDrawStyle = (ItemDrawStyle)e.Value.GetIntValue();
                    break;

                case 16711957:    //グループアイテムのレイアウト方法
                    this._groupItemLayout = (ItemLayout)e.Value.GetIntValue();
                    break;

                case 16711958:    //グループアイテムのマージン
                    this._groupItemMargin = e.Value.GetMarginsFValue();
                    break;

                case 16711684:    //グループのアイテム
                    // The field is assigned directly, bypassing the Items setter, so no handlers
                    // are attached and no events are raised here. A value that is not a
                    // DrawItemCollection becomes null.
                    this._items = e.Value.GetCustomValue() as DrawItemCollection;
                    break;

                case 16711968:    //ドラッグアンドドロップを行うかどうか
                    this._dragAndDrop = e.Value.GetBoolValue();
                    break;

                default:
                    base.OnDeSerialize(e);
                    break;
            }
        }
        #endregion

        //======================================================================
        #region プライベートメソッド
        //======================================================================
        
        /// <summary>
        /// ItemCollection.ItemInsertイベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void items_ItemInsert(Object sender, ItemInsertEventArgs e)
        {
            //子要素を持っていたら子要素のイベントを追加する
            if (this._items.Contains(e.Item))
            {
                // Wiring only happens when the collection really holds the item; the
                // GroupItemInsert event is raised in either case.
                IDrawItem item = e.Item;

                item.RefleshRequest += new ItemRefleshRequest_EventHandler(item_RefleshRequest);
                item.SelectConfirmRequest += new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);
                item.GetCoordConverterRequest += new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);
                item.GetFrameDrawDataSetRequest += new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);
                item.GetItemIndexRequest += new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
                item.FindGroupItemRequest += new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);
                item.PropertyChanged += new ItemPropertyChanged_EventHandler(item_PropertyChanged);
                // Sets this group as the child's Parent before asking for its index.
                item.Parent = this;

                // Writes the child's index into the event arguments so that subscribers of
                // GroupItemInsert receive it.
                e.ItemIndex = this.GetItemIndex(item);
            }

            this.OnItemInsert(e);
        }

        /// <summary>
        /// ItemCollection.ItemRemoveイベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void items_ItemRemove(Object sender, ItemRemoveEventArgs e)
        {
            //子要素を持っていたら子要素のイベントを削除する
            if (e.Item.Parent == this)
            {
                // Only a child whose Parent is this group is released; the GroupItemRemove event
                // is raised in either case.
                IDrawItem item = e.Item;
                RectangleF refleshBounds = e.Item.GetRefleshBounds();

                // Detaches the group's handlers from the child and clears its Parent.
                ReleaseItem(item);
            }

            this.OnItemRemove(e);
        }

        /// <summary>
        /// 子アイテムからこのグループのイベントハンドラを外し、親を解除します。
        /// </summary>
        /// <param name="item">外す子アイテム。</param>
        private void ReleaseItem(IDrawItem item)
        {
            // Each removal builds a new delegate for the same method on this instance; it removes
            // the matching handler because C# compares delegates by target and method.
            item.RefleshRequest -= new ItemRefleshRequest_EventHandler(item_RefleshRequest);
            item.SelectConfirmRequest -= new ItemSelectConfirmRequest_EventHandler(item_SelectConfirmRequest);
            item.GetCoordConverterRequest -= new ItemGetCoordConverterRequest_EventHandler(item_GetCoordConverterRequest);
            item.GetFrameDrawDataSetRequest -= new ItemGetFrameDrawDataSetRequest_EventHandler(item_GetFrameDrawDataSetRequest);
            item.GetItemIndexRequest -= new ItemGetItemIndexRequest_EventHandler(item_GetItemIndexRequest);
            item.FindGroupItemRequest -= new ItemFildGroupItemRequest_EventHandler(item_FindGroupItemRequest);
            item.PropertyChanged -= new ItemPropertyChanged_EventHandler(item_PropertyChanged);

            // Clearing the Parent runs the child's Parent setter, so the child recomputes its
            // geometry without the group.
            item.Parent = null;
        }

        /// <summary>
        /// ItemCollection.ItemClearイベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void items_ItemClear(Object sender, ItemClearEventArgs e)
        {
            // Every item named in the event arguments is released, whichever group it currently
            // reports as its Parent.
            foreach (IDrawItem item in e.Items)
            {
                ReleaseItem(item);
            }

            // Raised after every released child is detached.
            this.OnItemClear(e);
        }

        /// <summary>
        /// ItemCollection.ItemOrderChangedイベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void items_ItemOrderChanged(Object sender, ItemOrderChangedEventArgs e)
        {
            // Only passed on; the children keep their handlers when their order changes.
            this.OnItemOrderChanged(e);
        }

        /// <summary>
        /// アイテムの再描画要求イベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void item_RefleshRequest(Object sender, ItemRefleshEventRequestArgs e)
        {
            // A child's redraw request is raised again as this group's own, so a nested child's
            // request climbs one level at each group.
            this.OnRefleshRequest(e);
        }
        
        /// <summary>
        /// アイテムの選択確定要求イベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void item_SelectConfirmRequest(Object sender, ItemSelectConfirmRequestEventArgs e)
        {
            // Selection confirm requests are passed upward in the same way.
            this.OnSelectConfirmRequest(e);
        }

        /// <summary>
        /// アイテムのプロパティ値が変更されたイベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void item_PropertyChanged(Object sender, ItemPropertyChangedEventArgs e)
        {
            // A child's property change is raised as this group's change, keeping the child's own
            // event arguments, sender included.
            this.OnPropertyChanged(e);
        }

        /// <summary>
        /// アイテムの描画色要求イベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void item_GetFrameDrawDataSetRequest(Object sender, ItemGetFrameDrawDataSetRequestArgs e)
        {
            // The frame draw data set request is answered by whatever is listening above this
            // group.
            this.OnGetFrameDrawDataSetRequest(e);
        }

        /// <summary>
        /// アイテムの座標変換オブジェクト要求イベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void item_GetCoordConverterRequest(Object sender, ItemGetCoordConvRequestEventArgs e)
        {
            // Coordinate converter requests are handled above this group.
            this.OnGetCoordConverterRequest(e);
        }
        /// <summary>
        /// アイテムの指定したアイテムのコレクション内のインデックスを要求するイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void item_GetItemIndexRequest(object sender, ItemGetItemIndexEventArgs e)
        {
            // Index requests are forwarded to the group's owner with the same event arguments.
            this.OnGetItemIndexRequest(e);
        }
        /// <summary>
        /// アイテムが含んでいるアイテムのGroupItemを要求するイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト</param>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void item_FindGroupItemRequest(object sender, ItemFindGroupItemRequestEventArgs e)
        {
            // Group lookups are forwarded upward unchanged.
            this.OnFindGroupItemRequest(e);
        }

        /// <summary>
        /// 指定のアイテムを、このグループアイテムの整形した座標に合わせて移動します。
        /// </summary>
        /// <param name="item">配置するアイテム。</param>
        public virtual void FitGroupItem(IDrawItem item)
        {
            // Under the Free layout the child is left where it is.
            if (this._groupItemLayout == ItemLayout.Free) { return; }

            // The child's drawing area is compared with its placed rectangle, and the child is
            // moved by the difference.
            RectangleF sourceRect = item.GetDrawBounds();
            RectangleF forcedRect = this.GetForcedRect(sourceRect);
            // For example, a child drawn at X = 90 that GetForcedRect places at X = 80 has its
            // Location.X reduced by 10; only the position changes, never the size.
            item.Location = new PointF(item.Location.X + (forcedRect.X - sourceRect.X), item.Location.Y + (forcedRect.Y - sourceRect.Y));
        }

        /// <summary>
        /// 整形した座標を取得します。
        /// </summary>
        /// <param name="absoluteRect">絶対座標の矩形。</param>
        /// <returns>整形した座標。</returns>
        public virtual RectangleF GetForcedRect(RectangleF absoluteRect)
        {
            // Free returns the input rectangle as it is, so no margin is applied.
            if (this._groupItemLayout == ItemLayout.Free)
            {
                return absoluteRect;
            }

            // The margin is added around the child before placement, so the padded rectangle is
            // what gets aligned against the group edges.
            RectangleF forcedRect = CoordUtil.Inflate(absoluteRect, this._groupItemMargin);

            // The group rectangle is converted from relative to absolute points, then back into a
            // bounding rectangle, so it shares the child's coordinate space.
            RectangleF groupItemRect = CoordUtil.ConvPointsToRect(this.ConvRelativeToAbsolutePoints(CoordUtil.ConvRectToPoints(this._itemRect)));

            #region X座標を整形
            switch (this._groupItemLayout)
            {
                case ItemLayout.Inside:
                    // A child wider than the group is centred and hangs over both sides. For
                    // example, with the group at X = 0, width 100, and a padded child of width
                    // 120, X becomes -10.
                    if (groupItemRect.Width < forcedRect.Width)
                    {
                        forcedRect.X = groupItemRect.X + ((groupItemRect.Width - forcedRect.Width) / 2.0f);
                    }
                    else
                    {
                        // Otherwise the child is pushed in from the left edge first and then from
                        // the right. For example, a child at X = 90 with width 20 ends at 110 >
                        // 100, so X becomes 80.
                        if (forcedRect.X < groupItemRect.X)
                        {
                            forcedRect.X = groupItemRect.X;
                        }
                        if (groupItemRect.Right < forcedRect.Right)
                        {
                            forcedRect.X = groupItemRect.Right - forcedRect.Width;
                        }
                    }
                    break;

                // The three Left layouts line the child's padded left edge up with the group's
                // left edge.
                case ItemLayout.LeftTop:
                case ItemLayout.LeftCenter:
                case ItemLayout.LeftBottom:
                    forcedRect.X = groupItemRect.X;
                    break;

                case ItemLayout.CenterTop:
                case ItemLayout.Center:
                case ItemLayout.CenterBottom:
                    // For example, a group at X = 0, width 100, and a padded child of width 20
                    // give X = 40.
                    forcedRect.X = groupItemRect.X + ((groupItemRect.Width - forcedRect.Width) / 2.0f);
                    break;

                // RightTopCenter is grouped with the right-aligned layouts for the X axis.
                case ItemLayout.RightTop:
                case ItemLayout.RightTopCenter:
                case ItemLayout.RightBottom:
                    // The child's padded right edge lines up with the group's right edge. For
                    // example, a width-20 child in a width-100 group at 0 gets X = 80.
                    forcedRect.X = groupItemRect.X + (groupItemRect.Width - forcedRect.Width);
                    break;
            }
            #endregion

            #region Y座標を整形
            // The same rules are applied to the vertical axis, using the height, the top and the
            // bottom.
            switch (this._groupItemLayout)
            {
                case ItemLayout.Inside:
                    // A child taller than the group is centred vertically and hangs over both the
                    // top and the bottom.
                    if (groupItemRect.Height < forcedRect.Height)
                    {
                        forcedRect.Y = groupItemRect.Y + ((groupItemRect.Height - forcedRect.Height) / 2.0f);
                    }
                    else
                    {
                        // Otherwise the child is pushed down from the top, then up from the
                        // bottom.
                        if (forcedRect.Y < groupItemRect.Y)
                        {
                            forcedRect.Y = groupItemRect.Y;
                        }
                        if (groupItemRect.Bottom < forcedRect.Bottom)
                        {
                            forcedRect.Y = groupItemRect.Bottom - forcedRect.Height;
                        }
                    }
                    break;

                // The three Top layouts put the child's padded top edge on the group's top edge.
                case ItemLayout.LeftTop:
                case ItemLayout.CenterTop:
                case ItemLayout.RightTop:
                    forcedRect.Y = groupItemRect.Y;
                    break;

                case ItemLayout.LeftCenter:
                case ItemLayout.Center:
                // RightTopCenter is grouped with the centred layouts for the Y axis, so it
                // combines right alignment with vertical centring.
                case ItemLayout.RightTopCenter:
                    forcedRect.Y = groupItemRect.Y + ((groupItemRect.Height - forcedRect.Height) / 2.0f);
                    break;

                case ItemLayout.LeftBottom:
                case ItemLayout.CenterBottom:
                case ItemLayout.RightBottom:
                    // The child's padded bottom edge lines up with the group's bottom edge.
                    forcedRect.Y = groupItemRect.Y + (groupItemRect.Height - forcedRect.Height);
                    break;
            }
            #endregion

            // The margin added at the start is taken off again, so the returned rectangle has the
            // child's original size at its new position.
            return CoordUtil.Dwindle(forcedRect, this._groupItemMargin);
        }
        #endregion

        //======================================================================
        #region イベント発生メソッド
        //======================================================================

        /// <summary>
        /// アイテムを挿入した時に発生します。
        /// </summary>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void OnItemInsert(ItemInsertEventArgs e)
        {
            // The event is only raised when at least one subscriber is attached.
            if (this.GroupItemInsert != null)
            {
                this.GroupItemInsert(this, e);
            }
        }

        /// <summary>
        /// アイテムを削除した時に発生します。
        /// </summary>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void OnItemRemove(ItemRemoveEventArgs e)
        {
            // Receives the same event arguments that the collection passed to items_ItemRemove.
            if (this.GroupItemRemove != null)
            {
                this.GroupItemRemove(this, e);
            }
        }

        /// <summary>
        /// アイテムの順序を変更した時に発生します。
        /// </summary>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void OnItemOrderChanged(ItemOrderChangedEventArgs e)
        {
            // Subscribers get the collection's own order-change arguments.
            if (this.GroupItemOrderChanged != null)
            {
                this.GroupItemOrderChanged(this, e);
            }
        }

        /// <summary>
        /// アイテムを全削除した時に発生します。
        /// </summary>
        /// <param name="e">イベント発生時に渡すデータ構造のオブジェクト。</param>
        protected virtual void OnItemClear(ItemClearEventArgs e)
        {
            // Raised after items_ItemClear has released the cleared children.
            if (this.GroupItemClear != null)
            {
                this.GroupItemClear(this, e);
            }
        }

        #endregion

        //======================================================================
        #region IDisposeオーバーライド
        //======================================================================

        /// <summary>
        /// オブジェクトによって使用されているすべてのリソースを解放します。
        /// </summary>
        /// <param name="disposing">リソースを解放する場合は true、解放しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // The disposed flag keeps the group's cleanup from running twice, but base.Dispose is
            // called every time.
            if (!this.disposed)
            {
                // アンマネージ リソースだけを解放する場合、disposing は false です。
                if (disposing && this._imageDataSet != null)
                {
                    this._imageDataSet.Dispose();
                }
                // The data set references are cleared in both paths.
                this._imageDataSet = null;
                this._textDataSet = null;
                this._drawDataSet = null;
            }
            // The base cleanup runs whether or not this level has already been disposed.
            base.Dispose(disposing);
        }
        #endregion
    }
}
