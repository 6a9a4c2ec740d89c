/*
 * Base for every drawable item: it holds the rectangle, angle, lock, visibility and edit flags,
 * the selector and adjuster lists, the inheritance data set and a snapshot used during adjuster
 * drags, and it reaches the panel only through request events for repainting, selection state, the
 * coordinate converter, frame style, index and group lookup. Property setters share one pattern:
 * clamp or normalise, take the old repaint area, store, recompute spin point, bounds, selector and
 * adjusters, then raise PropertyChanged and request a repaint of old and new areas together.
 * During a drag the saved fields freeze the start state; GetAppliedAdjusterItemRect rebuilds the
 * rectangle from them on each step, and the Save conversions use them while the drag flag is set.
 * The conversion methods walk the parent chain recursively, each level adding its offset and
 * rotation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using JsDrawControl.IO;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
    /// <summary>
    /// 描画アイテムの基底クラスです。
    /// </summary>
    [Serializable()]
    public abstract partial class DrawItemBase : IDrawItem, ICloneable, IDisposable, IO.ISerializable
    {
        #region デリゲート(DrawItemBase専用)

        /// <summary>
        /// パネルに対してアイテム画面更新を要求するイベントデリゲートです。
        /// </summary>
        public event ItemRefleshRequest_EventHandler RefleshRequest;

        /// <summary>
        /// 描画パネルクラスに対してアイテムの選択確認を要求するイベントデリゲートです。
        /// </summary>
        public event ItemSelectConfirmRequest_EventHandler SelectConfirmRequest;

        /// <summary>
        /// 描画パネルクラスに対して座標変換クラスを要求するイベントデリゲートです。
        /// </summary>
        public event ItemGetCoordConverterRequest_EventHandler GetCoordConverterRequest;

        /// <summary>
        /// 描画パネルクラスに対して枠描画用の描画セットを要求するイベントデリゲートです。
        /// </summary>
        public event ItemGetFrameDrawDataSetRequest_EventHandler GetFrameDrawDataSetRequest;

        /// <summary>
        /// 描画パネルクラスに対してアイテムのインデックスを要求するイベントデリゲートです。
        /// </summary>
        public event ItemGetItemIndexRequest_EventHandler GetItemIndexRequest;

        /// <summary>
        /// 描画パネルクラスに対してグループアイテムを要求するイベントデリゲートです。
        /// </summary>
        public event ItemFildGroupItemRequest_EventHandler FindGroupItemRequest;

        /// <summary>
        /// 描画アイテムクラスのプロパティが変更されたときに発生するイベントデリゲートです。
        /// </summary>
        public event ItemPropertyChanged_EventHandler PropertyChanged;

        #region イベント / 配置
        /// <summary>
        /// アイテムを配置中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemPlace_EventHandler Place;
        /// <summary>
        /// アジャスターによるアイテム移動時に発生するイベントデリゲートです。
        /// </summary>
        public event ItemMoveAdjuster_EventHander MoveAdjuster;
        /// <summary>
        /// アジャスターによるアイテム変形時に発生するイベントデリゲートです。
        /// </summary>
        public event ItemPlaceAdjuster_EventHandler PlaceAdjuster;

        #endregion イベント / 配置

        #region イベント / 描画
        /// <summary>
        /// アイテムを描画中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemPaint_EventHandler Paint;
        /// <summary>
        /// アジャスターを描画中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemPaintAdjuster_EventHandler PaintAdjuster;
        /// <summary>
        /// 配置枠を描画中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemPaintPlaceFrame_EventHandler PaintPlaceFrame;

        #endregion イベント / 描画

        #region イベント / ファイル入出力
        /// <summary>
        /// アイテムのシリアライズ中に発生するイベントデリゲートです。
        /// </summary>
        /// <remarks>アイテム情報をファイルに出力中に発生するイベントデリゲートです。</remarks>
        public event IO.SerializeEvent_Handler Serialize;
        /// <summary>
        /// アイテムのデシリアライズ中に発生するイベントデリゲートです。
        /// </summary>
        /// <remarks>ファイルからアイテム情報を読み込み中に発生するイベントデリゲートです。</remarks>
        public event IO.DeSerializeEvent_Handler DeSerialize;

        #endregion イベント / ファイル入出力

        #region イベント / 編集
        /// <summary>
        /// カスタム編集の開始中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditStart_Eventhandler EditStart;
        /// <summary>
        /// カスタム編集の終了中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditEnd_EventHandler EditEnd;
        /// <summary>
        /// 編集内容を反映中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditReflect_EventHandler EditReflect;
        /// <summary>
        /// 編集枠の描画中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemPaintEdit_EventHandler EditPaint;
        /// <summary>
        /// マウスが移動中に発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditMouseMove_EventHandler EditMouseMove;
        /// <summary>
        /// マウスボタンが押されたときに発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditMouseDown_EventHandler EditMouseDown;
        /// <summary>
        /// マウスボタンが離されたときに発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditMouseUp_EventHandler EditMouseUp;
        /// <summary>
        /// マウスのダブルクリック時に発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditMouseDoubleClick_EventHandler EditMouseDoubleClick;
        /// <summary>
        /// マウスホイール操作時に発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditMouseWheel_EventHandler EditMouseWheel;
        /// <summary>
        /// キーボードのキーが押されたときに発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditKeyDown_EventHandler EditKeyDown;
        /// <summary>
        /// キーボードのキーが離されたときに発生するイベントデリゲートです。
        /// </summary>
        public event ItemEditKeyUp_EventHandler EditKeyUp;

        #endregion イベント / 編集

        #endregion デリゲート(DrawItemBase専用)

        #region フィールドⅠ(DrawItemBase専用)

        #region データフィールド
        /// <summary>
        /// アイテムの識別子データです。
        /// </summary>
        protected long _itemID;
        /// <summary>
        /// カスタム編集の可否データです。
        /// </summary>
        protected bool _canCustomEdit;
        /// <summary>
        /// テキスト編集の可否データです。
        /// </summary>
        protected bool _canTextEdit;
        /// <summary>
        /// 編集中かの状態データです。
        /// </summary>
        protected bool _isEditing;
        /// <summary>
        /// テキスト編集中かの状態データです。
        /// </summary>
        protected bool _isTextEditing;
        #endregion データフィールド

        #region 実体ベースフィールド
        /// <summary>
        /// アイテム名データです。
        /// </summary>
        protected string _name;
        /// <summary>
        /// 親アイテムのデータです。
        /// </summary>
        protected IGroupItem _parent;
        /// <summary>
        /// 親アイテムからの相対的な矩形情報データです。
        /// </summary>
        protected RectangleF _itemRect;
        /// <summary>
        /// _itemRect情報を含む矩形情報データです。
        /// </summary>
        protected RectangleF _itemBounds;
        /// <summary>
        /// アイテムの描画矩形情報データです。
        /// </summary>
        protected RectangleF _drawBounds;
        /// <summary>
        /// アイテムのロック状態のデータです。
        /// </summary>
        protected bool _lock;
        /// <summary>
        /// アイテムの可視状態のデータです。
        /// </summary>
        protected bool _visible;
        /// <summary>
        /// アイテムの角度を取得または設定します。単位は度です。
        /// </summary>
        protected float _angle;
        /// <summary>
        /// アイテムの回転中心点を取得または設定します。
        /// </summary>
        protected PointF _spinPoint;
        /// <summary>
        /// アイテムのセレクターリストデータです。
        /// </summary>
        protected List<Selector> _selectorList;
        /// <summary>
        /// アイテムのアジャスターリストデータです。
        /// </summary>
        protected List<Adjuster.IAdjuster> _adjusterList;
        /// <summary>
        /// アイテムのセレクターの状態を取得または設定します。
        /// </summary>
        protected SelectorStatus _selectorStatus;
        /// <summary>
        /// アイテムのアジャスターの状態を取得または設定します。
        /// </summary>
        protected AdjusterStatus _adjusterStatus;
        /// <summary>
        /// アイテムが親アイテムにより値が継承されるデータセットです。
        /// </summary>
        protected DataSet.InheritanceDataSet _inheritanceDataSet;
        /// <summary>
        /// 親アイテムにより移動可能か判定するフラグです。
        /// </summary>
        protected ItemMoveStyle _itemMoveStyle;
        /// <summary>
        /// アイテムの付加情報です。
        /// </summary>
        protected object _tag;
        #endregion 実体ベースフィールド

        #region フィールド(アジャスター用)
        /// <summary>
        /// アイテムのアジャスター移動中かのフラグです。
        /// </summary>
        protected bool _adjusterMoveFlag;
        /// <summary>
        /// 移動保存用回転中心点フィールドです。
        /// </summary>
        protected PointF _saveSpinPoint;
        /// <summary>
        /// 移動保存用矩形フィールドです。
        /// </summary>
        protected RectangleF _saveItemRect;
        /// <summary>
        /// 移動保存用矩形フィールドです。
        /// </summary>
        protected RectangleF _saveItemBounds;
        /// <summary>
        /// 移動保存用角度フィールドです。
        /// </summary>
        protected float _saveAngle;
        /// <summary>
        /// 移動に使用したアジャスターフィールドです。
        /// </summary>
        protected Adjuster.IAdjuster _saveMoveAdjuster;
        /// <summary>
        /// アジャスター移動時の回転中心点フィールドです。
        /// </summary>
        protected PointF _saveAdjusterSpinPoint;
        /// <summary>
        /// アジャスター移動時の選択アイテムの矩形フィールドです。
        /// </summary>
        protected RectangleF _saveSelectedItemRect;
        #endregion フィールド(アジャスター用)

        /// <summary>
        /// オブジェクトが破棄されたかのフラグです。
        /// </summary>
        protected bool disposed;

        #endregion フィールド(DrawItemBase専用)

        #region プロパティ

        #region プロパティⅠ(DrawItemBase専用)

        #region プロパティ具象
        /// <summary>
        /// アイテムの名前を取得または設定します。
        /// </summary>
        [Description("アイテムの名前を取得または設定します。")]
        [Category("アイテム")]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                // Setting the same name raises nothing. Unlike Location or Size, no repaint is
                // requested, and no geometry is recomputed.
                if (_name != value)
                {
                    string oldValue = _name;
                    _name = value;

                    // Handlers receive the new value first and the old one second, each wrapped in
                    // a DataBox.
                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "Name", new DataBox(value), new DataBox(oldValue)));
                }
            }
        }

        /// <summary>
        /// アイテムの位置を取得または設定します。
        /// </summary>
        [Description("アイテムの位置を取得または設定します。")]
        [Category("アイテム")]
        [TypeConverter(typeof(PropertyConverter.PointF_PropertyConverter))]
        public virtual PointF Location
        {
            get { return _itemRect.Location; }
            set
            {
                // Only the origin changes; the size is kept. An equal value returns early with no
                // event and no repaint.
                if (_itemRect.Location != value)
                {
                    PointF oldValue = _itemRect.Location;
                    // The repaint area is taken before the change, so the area the item leaves is
                    // repainted together with the area it enters.
                    RectangleF refleshBounds = GetRefleshBounds();
                    _itemRect.Location = value;

                    // The spin point is set first because UpdateBounds rotates around it and
                    // UpdateAdjuster places the spin handle on it.
                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    // The new area is read after all recomputation, so it includes rebuilt
                    // adjusters when the item is selected.
                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "Location", new DataBox(value), new DataBox(oldValue)));
                    // PropertyChanged is raised before the repaint request, so handlers see the
                    // new value before the panel redraws.
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// アイテムのサイズを取得または設定します。
        /// </summary>
        [Description("アイテムのサイズを取得または設定します。")]
        [Category("アイテム")]
        [TypeConverter(typeof(PropertyConverter.SizeF_PropertyConverter))]
        public virtual SizeF Size
        {
            get { return _itemRect.Size; }
            set
            {
                SizeF newValue = value;
                // Negative sizes are clamped to zero before the comparison, so setting (-5, 10) on
                // an item already sized 0 by 10 changes nothing and raises nothing.
                if (newValue.Width < 0f) { newValue.Width = 0f; }
                if (newValue.Height < 0f) { newValue.Height = 0f; }

                if (_itemRect.Size != newValue)
                {
                    SizeF oldValue = _itemRect.Size;
                    RectangleF refleshBounds = GetRefleshBounds();
                    _itemRect.Size = newValue;

                    // A size change moves the centre, so the spin point is recomputed along with
                    // the bounds.
                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    // The event reports the clamped value, not the one the caller passed.
                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "Size", new DataBox(newValue), new DataBox(oldValue)));
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// アイテムのロック状態を取得または設定します。
        /// ロックプロパティを true に設定すると画面操作によるアイテムの選択、移動がロックされます。
        /// </summary>
        [Description("アイテムのロック状態を取得または設定します。\n" + 
            "ロックプロパティを true に設定すると画面操作によるアイテムの選択、移動がロックされます。")]
        [Category("アイテム")]
        [DefaultValue(false)]
        public virtual bool Lock
        {
            get { return _lock; }
            set
            {
                // No geometry is recomputed for a lock change; the repaint covers only the current
                // area.
                if (value.Equals(_lock) == false)
                {
                    bool oldValue = _lock;
                    _lock = value;

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "Lock", new DataBox(value), new DataBox(oldValue)));
                    this.Reflesh(GetRefleshBounds());
                }
            }
        }

        /// <summary>
        /// アイテムの可視状態を取得または設定します。
        /// 不可視状態でもアイテムの操作は可能です。
        /// </summary>
        [Description("アイテムの可視状態を取得または設定します。\n不可視状態でもアイテムの操作は可能です。")]
        [Category("アイテム")]
        [DefaultValue(true)]
        public virtual bool Visible
        {
            get { return _visible; }
            set
            {
                // GetRefleshBounds consults the inheritance data set's GetVisible rather than this
                // field when deciding whether to include the draw area.
                if (value.Equals(_visible) == false)
                {
                    bool oldValue = _visible;
                    _visible = value;

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "Visible", new DataBox(value), new DataBox(oldValue)));
                    this.Reflesh(GetRefleshBounds());
                }
            }
        }

        /// <summary>
        /// アイテムの角度を -180°～ 180°の間で取得または設定します。
        /// </summary>
        [Description("アイテムの角度を -180°～ 180°の間で取得または設定します。")]
        [Category("アイテム")]
        [DefaultValue(0)]
        public virtual float Angle
        {
            get { return _angle; }
            set
            {
                float newValue = value;
                // Values beyond plus or minus 360 are not wrapped but reset to 0 before
                // normalising; for example 370 becomes 0, while 350 is passed to OptimizationAngle
                // as it is.
                if (newValue < -360f || 360f < newValue)
                {
                    newValue = 0f;
                }
                newValue = CoordUtil.OptimizationAngle(newValue);
                // The comparison uses the normalised value, so setting an angle that normalises to
                // the current one raises nothing.
                if (!_angle.Equals(newValue))
                {
                    float oldValue = _angle;
                    RectangleF refleshBounds = GetRefleshBounds();
                    _angle = newValue;

                    // SetSpinPoint is not called: rotation does not move the rectangle, so the
                    // centre stays and only the rotated bounds, selector and adjusters are
                    // rebuilt.
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "Angle", new DataBox(newValue), new DataBox(oldValue)));
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// アイテムのカスタム編集を許可するかを設定します。
        /// カスタム編集属性のないアイテムでは true に設定できません。
        /// </summary>
        [Description("アイテムのカスタム編集を許可するかを設定します。\n" + 
            "カスタム編集属性のないアイテムでは true に設定できません。")]
        [Category("編集")]
        [DefaultValue(false)]
        public virtual bool CanCustomEdit
        {
            get { return _canCustomEdit; }
            set
            {
                if (_canCustomEdit != value)
                {
                    bool oldValue = _canCustomEdit;

                    // Only items implementing IEditable store the value. Setting true on any other
                    // item throws UnableToEditException before any event is raised.
                    if (this is IEditable)
                    {
                        _canCustomEdit = value;
                    }
                    else
                    {
                        if (value)
                        {
                            throw new UnableToEditException(MessageMng.GetExpMessage("E030001"));
                        }
                    }

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "CanCustomEdit", new DataBox(value), new DataBox(oldValue)));
                }
            }
        }

        /// <summary>
        /// アイテムのテキスト編集を許可するかどうかを設定します。
        /// テキスト属性のないアイテムでは true に設定できません。
        /// </summary>
        [Description("アイテムのテキスト編集を許可するかどうかを設定します。\n" + 
            "テキスト属性のないアイテムでは true に設定できません。")]
        [Category("編集")]
        [DefaultValue(false)]
        public virtual bool CanTextEdit
        {
            get { return _canTextEdit; }
            set
            {
                if (_canTextEdit != value)
                {
                    bool oldValue = _canTextEdit;

                    // The same rule as CanCustomEdit, keyed on ITextItem: true on an item without
                    // that interface throws before any event.
                    if (this is ITextItem)
                    {
                        _canTextEdit = value;
                    }
                    else
                    {
                        if (value)
                        {
                            throw new UnableToEditException(MessageMng.GetExpMessage("E030002"));
                        }
                    }

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "CanTextEdit", new DataBox(value), new DataBox(oldValue)));
                }
            }
        }

        /// <summary>
        /// セレクターの状態を取得または設定します。
        /// </summary>
        [Description("セレクターの状態を取得または設定します。")]
        [Category("編集")]
        public virtual SelectorStatus Selector
        {
            get { return _selectorStatus; }
            // Assigning a status object copies only its int status into this item's own
            // SelectorStatus through the int property; the passed object itself is not kept.
            set { this.SelectorStatus = value.GetStatus(); }
        }

        /// <summary>
        /// セレクターの状態を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual int SelectorStatus
        {
            get { return _selectorStatus.GetStatus(); }
            set
            {
                int lastValue = _selectorStatus.GetStatus();
                // A selector change raises PropertyChanged but requests no repaint, unlike an
                // adjuster status change.
                if (lastValue != value)
                {
                    _selectorStatus.SetStatus(value);
                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "SelectorStatus", new DataBox(value), new DataBox(lastValue)));
                }
            }
        }

        /// <summary>
        /// アジャスターの状態を取得または設定します。
        /// </summary>
        [Description("アジャスターの状態を取得または設定します。")]
        [Category("編集")]
        public virtual AdjusterStatus Adjuster
        {
            get { return _adjusterStatus; }
            // As with Selector, only the int status is taken over, through the AdjusterStatus
            // property and its repaint logic.
            set { this.AdjusterStatus = value.GetStatus(); }
        }

        /// <summary>
        /// アジャスターの状態を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual int AdjusterStatus
        {
            get { return _adjusterStatus.GetStatus(); }
            set
            {
                // Adjuster state changes which handles are drawn, and the selected repaint area
                // includes adjuster bounds, so old and new areas are joined below.
                RectangleF refleshBounds = GetRefleshBounds();
                int lastValue = _adjusterStatus.GetStatus();
                if (lastValue != value)
                {
                    _adjusterStatus.SetStatus(value);
                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "AdjusterStatus", new DataBox(value), new DataBox(lastValue)));
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// アイテムがグループ内にある場合、継承するプロパティの値を取得また設定します。
        /// </summary>
        [Description("アイテムがグループ内にある場合、継承するプロパティの値を取得また設定します。")]
        [Category("アイテム")]
        public virtual DataSet.InheritanceDataSet InheritanceDataSet
        {
            get { return _inheritanceDataSet; }
            set
            {
                // The change test covers null on either side and otherwise uses the data set's
                // Equals, so assigning an equal data set does nothing.
                if ((_inheritanceDataSet == null) ? (value != null) : !_inheritanceDataSet.Equals(value))
                {
                    // プロパティ変更イベントを削除
                    if (_inheritanceDataSet != null)
                    {
                        // Removing with a fresh delegate works because delegates compare by target
                        // and method; afterwards changes to the outgoing data set no longer reach
                        // this item.
                        _inheritanceDataSet.PropertyChanged -= new DataSet.DataSetPropertyChanged_EventHandler(inheritanceDataSet_PropertyChanged);
                    }

                    DataSet.InheritanceDataSet oldValue = _inheritanceDataSet;
                    RectangleF refleshBounds = GetRefleshBounds();
                    _inheritanceDataSet = value;

                    _inheritanceDataSet.Item = this;
                    // プロパティ変更イベントを追加
                    if (_inheritanceDataSet != null)
                    {
                        _inheritanceDataSet.PropertyChanged += new DataSet.DataSetPropertyChanged_EventHandler(inheritanceDataSet_PropertyChanged);
                    }

                    // Inherited values can change how the item is laid out, so everything is
                    // recomputed as in the ItemRect setter.
                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    // The old data set is reported as the old value; it is no longer linked to
                    // this item's handler.
                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "InheritanceDataSet", new DataBox(value), new DataBox(oldValue)));
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// グループ内のアイテムの移動スタイルを取得または設定します。
        /// </summary>
        [DefaultValue(typeof(ItemMoveStyle), "Free")]
        [Category("アイテム")]
        [Description("グループ内のアイテムの移動スタイルを取得または設定します。")]
        public ItemMoveStyle ItemMoveStyle
        {
            get { return _itemMoveStyle; }
            set
            {
                // The move style is stored as an int in the event's DataBox values, matching how
                // OnSerialize writes it.
                if (_itemMoveStyle.Equals(value) == false)
                {
                    ItemMoveStyle oldValue = _itemMoveStyle;
                    RectangleF refleshBounds = GetRefleshBounds();
                    _itemMoveStyle = value;

                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "ItemMoveStyle", new DataBox((int)value), new DataBox((int)oldValue)));
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// アイテムに関連付けされたデータオブジェクトを設定します。この
        /// プロパティの値はシリアライズされません。
        /// </summary>
        [Category("アイテム"), Description("アイテムに関連付けされたデータオブジェクトを設定します。このプロパティの値はシリアライズされません。")]
        public object Tag
        {
            get { return _tag; }
            set
            {
                // No change event and no serialization; Clone copies the reference, so a clone and
                // its original share one tag object.
                _tag = value;
            }
        }

        #endregion プロパティ具象

        #region プロパティ抽象
        /// <summary>
        /// アイテムの配置スタイルを取得します。
        /// </summary>
        [Description("アイテムの配置スタイルを取得します。")]
        [Browsable(false)]
        [Category("アイテム")]
        public virtual PlaceStyle PlaceStyle
        {
            // Base items are placed as rectangles; a subclass overrides this to report another
            // style.
            get { return PlaceStyle.Rectangle; }
        }

        #endregion プロパティ抽象

        #region プロパティ実装

        #region プロパティ実体ベース
        /// <summary>
        /// このアイテムが所有する識別子を取得します。
        /// </summary>
        [Browsable(false)]
        public virtual long ItemID
        {
            get { return _itemID; }
            // A plain field with no event. OnSerialize does not write it, so only Clone carries it
            // across to a copy.
            set { _itemID = value; }
        }

        /// <summary>
        /// アイテムの矩形を取得します。
        /// </summary>
        [Browsable(false)]
        [Category("アイテム")]
        [Description("アイテムの矩形を取得または設定します。")]
        public virtual RectangleF ItemRect
        {
            get { return _itemRect; }
            set
            {
                // Negative width or height is clamped to zero as in Size, but location and size
                // change together here. OnPlaceAdjuster routes every move and resize handle result
                // through this setter.
                RectangleF newValue = value;
                if (newValue.Width < 0f) { newValue.Width = 0f; }
                if (newValue.Height < 0f) { newValue.Height = 0f; }
                if (_itemRect != newValue)
                {
                    RectangleF oldValue = _itemRect;
                    RectangleF refleshBounds = GetRefleshBounds();
                    _itemRect = newValue;
                    
                    // Recompute order matches the other geometry setters: spin point, bounds,
                    // selector, adjusters.
                    SetSpinPoint();
                    UpdateBounds();
                    UpdateSelector();
                    UpdateAdjuster();

                    refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());

                    OnPropertyChanged(new ItemPropertyChangedEventArgs(
                        this, "ItemRect", new DataBox(newValue), new DataBox(oldValue)));
                    this.Reflesh(refleshBounds);
                }
            }
        }

        /// <summary>
        /// アイテムのセレクターリストを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual List<Selector> SelectorList
        {
            get { return _selectorList; }
            protected set
            {
                // The status object keeps its own list reference, so it is repointed in the same
                // step; changing only the field would leave the status working on the old list.
                _selectorList = value;
                _selectorStatus.SelectorList = _selectorList;
            }
        }

        /// <summary>
        /// アイテムのアジャスターリストを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual List<Adjuster.IAdjuster> AdjusterList
        {
            get { return _adjusterList; }
            protected set
            {
                // As for selectors, the status object is repointed together with the field.
                _adjusterList = value;
                _adjusterStatus.AdjusterList = _adjusterList;
            }
        }

        /// <summary>
        /// アイテムの回転中心点を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual PointF SpinPoint
        {
            get { return _spinPoint; }
            // A raw setter: nothing is recomputed, and the next SetSpinPoint call from Location,
            // Size, ItemRect or InheritanceDataSet overwrites the value.
            set { _spinPoint = value; }
        }

        /// <summary>
        /// このアイテムが選択状態かどうかのデータを取得します。
        /// </summary>
        /// <remarks>値を取得するときは描画パネルクラスに対して要求イベントが発生します。</remarks>
        [Browsable(false)]
        public virtual bool IsSelected
        {
            // Not stored: every read raises SelectConfirmRequest, and with no subscriber the
            // answer is false.
            get { return ItemSelecteConfirm(this); }
        }

        /// <summary>
        /// アイテムの編集中かのフラグを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEditing
        {
            get { return _isEditing; }
            // Read by GetRefleshBounds to switch to edit bounds; setting it requests no repaint by
            // itself.
            set { _isEditing = value; }
        }

        /// <summary>
        /// アイテムのテキスト編集中かのフラグを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual bool IsTextEditing
        {
            get { return _isTextEditing; }
            set { _isTextEditing = value; }
        }
        #endregion プロパティ実体ベース
        #region プロパティ用具象
        /// <summary>
        /// このアイテムが所属している親アイテムを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual IGroupItem Parent
        {
            get { return _parent; }
            set
            {
                // The spin point is not recomputed, since it lies in the item's own frame. Bounds,
                // selector and adjusters are rebuilt because the total angle used by MakeBounds
                // now includes the new parent chain. No event or repaint follows.
                _parent = value;
                UpdateBounds();
                UpdateSelector();
                UpdateAdjuster();
            }
        }
        #endregion プロパティ用具象
        #region プロパティアジャスター用
        /// <summary>
        /// アイテムのアジャスター移動準備開始時点の回転中心点のデータを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual PointF SaveSpinPoint
        {
            // The Save properties expose the drag snapshot that BeginAdjusterMove fills, so a
            // group can be read by its members and a member by its group; they are plain fields
            // with no events.
            get { return _saveSpinPoint; }
            set { _saveSpinPoint = value; }
        }

        /// <summary>
        /// アイテムのアジャスター移動準備開始時点の矩形のデータを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual RectangleF SaveItemRect
        {
            get { return _saveItemRect; }
            set { _saveItemRect = value; }
        }

        /// <summary>
        /// アイテムのアジャスター移動準備開始時点の矩形のデータを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public RectangleF SaveItemBounds
        {
            get { return _saveItemBounds; }
            set { _saveItemBounds = value; }
        }

        /// <summary>
        /// アイテムのアジャスター移動準備開始時点の角度のデータを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual float SaveAngle
        {
            get { return _saveAngle; }
            set { _saveAngle = value; }
        }

        /// <summary>
        /// アジャスターによる移動中に使用したアジャスタークラスを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual Adjuster.IAdjuster SaveMoveAdjuster
        {
            get { return _saveMoveAdjuster; }
            set { _saveMoveAdjuster = value; }
        }

        /// <summary>
        /// アイテムのアジャスター移動準備開始時点の回転中心点を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual PointF SaveAdjusterSpinPoint
        {
            get { return _saveAdjusterSpinPoint; }
            set { _saveAdjusterSpinPoint = value; }
        }

        /// <summary>
        /// アイテムのアジャスター移動準備開始時点の選択中の親アイテムの矩形を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual RectangleF SaveSelectedItemRect
        {
            get { return _saveSelectedItemRect; }
            set { _saveSelectedItemRect = value; }
        }

        /// <summary>
        /// アジャスターによる移動中かのフラグを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public virtual bool AdjusterMoveFlag
        {
            // Children read this through their parent in GetTotalAngle and the Save conversions to
            // choose between saved and live values; only this class and subclasses set it.
            get { return _adjusterMoveFlag; }
            protected set { _adjusterMoveFlag = value; }
        }

        #endregion プロパティアジャスター用

        #endregion プロパティ実装

        #endregion プロパティⅠ(DrawItemBase専用)

        #endregion プロパティ

        #region 継承先向けイベント発生メソッドフィールド(protected)

        #region 画面制御

        /// <summary>
        /// パネルに対してアイテム画面更新を要求するイベントを発生させます。
        /// </summary>
        /// <param name="e">更新するアイテムと更新領域</param>
        protected virtual void OnRefleshRequest(ItemRefleshEventRequestArgs e)
        {
            // With no subscriber the repaint request is dropped silently.
            if (this.RefleshRequest != null) { this.RefleshRequest(this, e); }
        }

        /// <summary>
        /// 描画パネルクラスに対してアイテムの選択確認を要求するイベントを発生させます。
        /// </summary>
        /// <param name="e">対象のアイテム情報を含んだ、パネルに依頼処理が必要ない場合の既定の戻り値を格納しているクラス</param>
        protected virtual void OnSelectConfirmRequest(ItemSelectConfirmRequestEventArgs e)
        {
            // Handlers answer by setting Selected on the arguments; ItemSelecteConfirm supplies
            // false as the value kept when nobody answers.
            if (this.SelectConfirmRequest != null) { this.SelectConfirmRequest(this, e); }
        }

        /// <summary>
        /// 描画パネルクラスに対して座標変換クラスを要求するイベントを発生させます。
        /// </summary>
        /// <param name="e">依頼処理が必要ない場合の既定の戻り値を格納しているクラス</param>
        protected virtual void OnGetCoordConverterRequest(ItemGetCoordConvRequestEventArgs e)
        {
            // The converter stays null when nobody handles the request; GetRefleshBounds passes
            // that null on to its helpers.
            if (this.GetCoordConverterRequest != null) { this.GetCoordConverterRequest(this, e); }
        }

        /// <summary>
        /// 描画パネルクラスに対して枠描画用の描画セットを要求するイベントを発生させます。
        /// </summary>
        /// <param name="e">依頼処理が必要ない場合の既定の戻り値を格納しているクラス</param>
        protected virtual void OnGetFrameDrawDataSetRequest(ItemGetFrameDrawDataSetRequestArgs e)
        {
            if (this.GetFrameDrawDataSetRequest != null) { this.GetFrameDrawDataSetRequest(this, e); }
        }

        /// <summary>
        /// 描画パネルクラスに対してアイテムのインデックスを要求するイベントを発生させます。
        /// </summary>
        /// <param name="e">対象のアイテム情報を含んだ、パネルに依頼処理が必要ない場合の既定の戻り値を格納しているクラス</param>
        protected virtual void OnGetItemIndexRequest(ItemGetItemIndexEventArgs e)
        {
            if (this.GetItemIndexRequest != null) { this.GetItemIndexRequest(this, e); }
        }

        /// <summary>
        /// 描画パネルクラスに対してグループアイテムを要求するイベントを発生させます。
        /// </summary>
        /// <param name="e">アイテムの予定矩形情報を含んだ、パネルに依頼処理が必要ない場合の既定の戻り値を格納しているクラス</param>
        protected virtual void OnFindGroupItemRequest(ItemFindGroupItemRequestEventArgs e)
        {
            // The group lookup result stays null without a subscriber, so FindGroupItem then
            // reports no containing group.
            if (this.FindGroupItemRequest != null) { this.FindGroupItemRequest(this, e); }
        }
        #endregion 画面制御

        #region 描画ルール
        /// <summary>
        /// アイテムのプロパティ変更時に呼ばれます。
        /// </summary>
        /// <param name="e">アクセスされたアイテム、アクセスされたプロパティ名、新しい値、古い値のデータを含んだクラス</param>
        protected virtual void OnPropertyChanged(ItemPropertyChangedEventArgs e)
        {
            // The drag flag is OR-ed in, so every change raised during an adjuster drag is marked
            // as moving, and a flag the caller already set is never cleared.
            e.IsAdjusterMoving = e.IsAdjusterMoving || this._adjusterMoveFlag;
            if (this.PropertyChanged != null) { this.PropertyChanged(this, e); }
        }

        /// <summary>
        /// 配置枠走査中に呼ばれます。
        /// </summary>
        /// <param name="e">配置データ、座標変換クラス、中断フラグ</param>
        protected virtual void OnPlace(ItemPlaceEvetArgs e)
        {
            // Handlers may set Cancel on the arguments; DoPlace reads it back after this returns.
            if (this.Place != null) { this.Place(this, e); }
        }

        /// <summary>
        /// アジャスター移動中イベントを発生させます。
        /// </summary>
        /// <param name="e">アジャスター移動中イベントの引数</param>
        protected virtual void OnMoveAdjuster(ItemMoveAdjusterEventArgs e)
        {
            if (this.MoveAdjuster != null) { this.MoveAdjuster(this, e); }
        }

        /// <summary>
        /// アジャスター移動完了イベントを発生させます。
        /// </summary>
        /// <param name="e">アジャスター移動完了イベントの引数</param>
        protected virtual void OnPlaceAdjuster(ItemPlaceAdjusterEventArgs e)
        {
            // The drag result is applied through the public setters, so the usual recompute,
            // PropertyChanged and repaint happen on each step. The spin handle sets only Angle,
            // the move and eight resize handles set only ItemRect, and Free changes nothing here.
            switch (e.Adjuster.AdjusterType)
            {
                case AdjusterType.Spin:
                    // Goes through the Angle setter, so the value is range-checked and normalised
                    // again.
                    this.Angle = e.Angle;
                    break;
                case AdjusterType.Move:
                case AdjusterType.LeftTop:
                case AdjusterType.LeftMid:
                case AdjusterType.LeftBtm:
                case AdjusterType.MiddleTop:
                case AdjusterType.MiddleBtm:
                case AdjusterType.RightTop:
                case AdjusterType.RightMid:
                case AdjusterType.RightBtm:
                    // Goes through the ItemRect setter, so negative width or height is clamped to
                    // zero once more.
                    this.ItemRect = e.ItemRect;
                    break;
                case AdjusterType.Free:
                    //必要ならば、サブクラスでoverrideして対応
                    break;
            }

            // Subscribers run after the item has already taken the new values.
            if (this.PlaceAdjuster != null) { this.PlaceAdjuster(this, e); }
        }

        /// <summary>
        /// アイテム描画イベントを発生させます。
        /// </summary>
        /// <param name="e">アイテム描画イベントの引数</param>
        protected virtual void OnPaint(ItemPaintEventArgs e)
        {
            if (this.Paint != null) { this.Paint(this, e); }
        }

        /// <summary>
        /// アジャスター描画イベントを発生させます。
        /// </summary>
        /// <param name="e">アジャスター描画イベントの引数</param>
        protected virtual void OnPaintAdjuster(ItemPaintAdjusterEventArgs e)
        {
            // Each entry is cast to AdjusterBase by the foreach, so an entry of another IAdjuster
            // type throws InvalidCastException here. Handles are drawn in list order, resize,
            // spin, then move as CreateAdjuster adds them.
            foreach (JsDrawControl.Item.Adjuster.AdjusterBase adjuster in this._adjusterList)
            {
                if (adjuster.Enabled)
                {
                    // Disabled adjusters are not drawn, matching FindAdjuster, which also ignores
                    // them for hit-testing.
                    adjuster.DoPaint(e.ItemGraphics, e.CoordConv);
                }
            }
            // Subscribers draw after the built-in handles, so their output lies on top of them.
            if (this.PaintAdjuster != null) { this.PaintAdjuster(this, e); }
        }

        /// <summary>
        /// 配置枠描画イベントを発生させます。
        /// </summary>
        /// <param name="e">配置枠描画イベントの引数</param>
        protected virtual void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e)
        {
            if (this.PaintPlaceFrame != null) { this.PaintPlaceFrame(this, e); }
        }

        #endregion 描画ルール

        #region 編集ルール

        /// <summary>
        /// 編集枠描画イベントを発生させます。
        /// </summary>
        /// <param name="e">編集枠描画イベントの引数</param>
        protected virtual void OnPaintEdit(ItemPaintEditEventArgs e)
        {
            // Raised from DoEditPaint with the Graphics already rotated by the item's angle.
            if (this.EditPaint != null) { this.EditPaint(this, e); }
        }

        /// <summary>
        /// カスタム編集開始イベントを発生させます。
        /// </summary>
        /// <param name="e">カスタム編集開始イベントの引数</param>
        protected virtual void OnEditStart(ItemEditStartEventArgs e)
        {
            if (this.EditStart != null) { this.EditStart(this, e); }
        }

        /// <summary>
        /// カスタム編集終了イベントを発生させます。
        /// </summary>
        /// <param name="e">カスタム編集終了イベントの引数</param>
        protected virtual void OnEditEnd(ItemEditEndEventArgs e)
        {
            // Reached from DoEditKeyDown when the end-edit shortcut matches; the key-down event is
            // not raised in that case.
            if (this.EditEnd != null) { this.EditEnd(this, e); }
        }

        /// <summary>
        /// カスタム編集中反映イベントを発生させます。
        /// </summary>
        /// <param name="e">カスタム編集中反映イベントの引数</param>
        protected virtual void OnEditReflect(ItemEditReflectEventArgs e)
        {
            if (this.EditReflect != null) { this.EditReflect(this, e); }
        }

        /// <summary>
        /// マウス移動イベントを発生させます。
        /// </summary>
        /// <param name="e">マウス移動イベントの引数</param>
        protected virtual void OnEditMouseMove(ItemEditMouseEventArgs e)
        {
            // Each edit mouse event is raised only through its Do method, so subclass overrides of
            // these raisers see every mouse event the panel forwards.
            if (this.EditMouseMove != null) { this.EditMouseMove(this, e); }
        }
        /// <summary>
        /// マウスボタン押下イベントを発生させます。
        /// </summary>
        /// <param name="e">マウスボタン押下イベントの引数</param>
        protected virtual void OnEditMouseDown(ItemEditMouseEventArgs e)
        {
            if (this.EditMouseDown != null) { this.EditMouseDown(this, e); }
        }

        /// <summary>
        /// マウスボタン離すイベントを発生させます。
        /// </summary>
        /// <param name="e">マウスボタン離すイベントの引数</param>
        protected virtual void OnEditMouseUp(ItemEditMouseEventArgs e)
        {
            if (this.EditMouseUp != null) { this.EditMouseUp(this, e); }
        }

        /// <summary>
        /// マウスダブルクリックイベントを発生させます。
        /// </summary>
        /// <param name="e">マウスダブルクリックイベントの引数</param>
        protected virtual void OnEditMouseDoubleClick(ItemEditMouseEventArgs e)
        {
            if (this.EditMouseDoubleClick != null) { this.EditMouseDoubleClick(this, e); }
        }

        /// <summary>
        /// マウスホイールイベントを発生させます。
        /// </summary>
        /// <param name="e">マウスホイールイベントの引数</param>
        protected virtual void OnEditMouseWheel(ItemEditMouseEventArgs e)
        {
            if (this.EditMouseWheel != null) { this.EditMouseWheel(this, e); }
        }

        /// <summary>
        /// キーダウンイベントを発生させます。
        /// </summary>
        /// <param name="e">キーダウンイベントの引数</param>
        protected virtual void OnEditKeyDown(ItemKeyEventArgs e)
        {
            if (this.EditKeyDown != null) { this.EditKeyDown(this, e); }
        }

        /// <summary>
        /// キーアップイベントを発生させます。
        /// </summary>
        /// <param name="e">キーアップイベントの引数</param>
        protected virtual void OnEditKeyUp(ItemKeyEventArgs e)
        {
            if (this.EditKeyUp != null) { this.EditKeyUp(this, e); }
        }
        #endregion 編集ルール

        #endregion 継承先向けイベント発生メソッドフィールド(protected)

        #region 内蔵処理メソッドフィールド(protected)

        #region グループ移動規則
        /// <summary>
        /// アジャスター移動量を適用したアイテム矩形を取得します。
        /// </summary>
        /// <param name="item">取得するアイテム</param>
        /// <param name="panel">移動対象アイテムを描画しているパネル</param>
        /// <param name="coordConv">座標変換クラス</param>
        /// <param name="shortCut">ショートカットキー情報</param>
        /// <param name="moveInfo">アジャスターの移動情報</param>
        protected virtual RectangleF GetAppliedAdjusterItemRect(IDrawItem item, Panel.IDrawPanel panel, Util.CoordConverter coordConv, ShortCut.ShortCutManager shortCut, AdjusterMoveInfo moveInfo)
        {
            // All arithmetic starts from the given item's saved rectangle, not its live one, so
            // every mouse move recomputes the whole drag from the start and steps never
            // accumulate.
            float x = item.SaveItemRect.X,
                y = item.SaveItemRect.Y,
                w = item.SaveItemRect.Width,
                h = item.SaveItemRect.Height;
            // rect keeps the saved rectangle as the reference for the flip and anchor steps below
            // until it is rebuilt at the end.
            RectangleF rect = item.SaveItemRect;

            // The switch uses the item's saved adjuster, a copy made at drag start, so
            // BeginAdjusterMove must have run on that item first.
            switch (item.SaveMoveAdjuster.AdjusterType)
            {
                case AdjusterType.Move:
                    // This item's total angle including ancestors is used even when item is the
                    // sync group; while dragging, GetTotalAngle takes the saved angle.
                    float spinAngle = GetTotalAngle();
                    SizeF subtractSize = moveInfo.MoveLength;

                    if (spinAngle != 0f)
                    {
                        // The drag end point is turned back by the total angle around the start
                        // point, converting a screen-space drag into the item's unrotated axes; at
                        // 180 degrees a drag of (+10,0) becomes (-10,0).
                        PointF endPoint = CoordUtil.SpinPoint(moveInfo.MoveStartPoint, moveInfo.MoveEndPoint, -spinAngle);
                        subtractSize = new SizeF(endPoint.X - moveInfo.MoveStartPoint.X, endPoint.Y - moveInfo.MoveStartPoint.Y);
                    }

                    // With the parallel-move shortcut held only the larger component is kept: a
                    // drag of (3,-8) moves y by -8 only, and a tie such as (5,5) moves x.
                    if (shortCut.ContainsCurKey(ShortCutCommand.MouseParallelMove))
                    {//上下左右移動のみ
                        if (Math.Abs(subtractSize.Width) < Math.Abs(subtractSize.Height))
                        {//横移動無視
                            y += subtractSize.Height;
                        }
                        else
                        {//縦移動無視
                            x += subtractSize.Width;
                        }
                    }
                    else
                    {//自由移動
                        y += subtractSize.Height;
                        x += subtractSize.Width;
                    }
                    break;
                // The top-left handle moves the origin by the drag and shrinks the size by the
                // same amount; saved (10,10,100,50) dragged by (20,5) gives x 30, y 15, width 80,
                // height 45.
                case AdjusterType.LeftTop:
                    x += moveInfo.MoveLength.Width;
                    y += moveInfo.MoveLength.Height;
                    w -= moveInfo.MoveLength.Width;
                    h -= moveInfo.MoveLength.Height;

                    #region 左右反転処理
                    // Dragging past the opposite edge pins the width at zero on the saved right
                    // edge instead of flipping the rectangle.
                    if (w < 0)
                    {
                        w = 0f;
                        x = rect.Right;
                    }
                    #endregion 左右反転処理
                    #region 上下反転処理
                    if (h < 0)
                    {
                        h = 0f;
                        y = rect.Bottom;
                    }
                    #endregion 上下反転処理
                    #region 固定リサイズ処理
                    // The origin is then recomputed from the saved right and bottom edges, which
                    // stay fixed while a fixed-ratio size grows toward the handle. In the example
                    // without the shortcut, x = 10 + 100 - 80 = 30 and y = 10 + 50 - 45 = 15,
                    // unchanged.
                    SizeF newSize1 = item.GetAdjusterItemSize(MoveItemSizeBase.narrow, new SizeF(w, h), shortCut);
                    x = rect.Left + rect.Width - newSize1.Width;
                    y = rect.Top + rect.Height - newSize1.Height;
                    w = newSize1.Width;
                    h = newSize1.Height;
                    #endregion 固定リサイズ処理
                    break;
                // The left-middle handle changes only x and width.
                case AdjusterType.LeftMid:
                    x += moveInfo.MoveLength.Width;
                    w -= moveInfo.MoveLength.Width;

                    #region 左右反転処理
                    if (w < 0)
                    {
                        w = 0f;
                        x = rect.Right;
                    }
                    #endregion 左右反転処理
                    #region 固定リサイズ処理
                    // y is recomputed from the saved bottom edge, which leaves it unchanged unless
                    // the fixed-ratio step altered the height; then the rectangle keeps its bottom
                    // edge.
                    SizeF newSize2 = item.GetAdjusterItemSize(MoveItemSizeBase.width, new SizeF(w, h), shortCut);
                    x = rect.Left + rect.Width - newSize2.Width;
                    y = rect.Top + rect.Height - newSize2.Height;
                    w = newSize2.Width;
                    h = newSize2.Height;
                    #endregion 固定リサイズ処理
                    break;
                // The left edge follows the drag while the bottom grows with it; the top edge
                // stays fixed.
                case AdjusterType.LeftBtm:
                    x += moveInfo.MoveLength.Width;
                    w -= moveInfo.MoveLength.Width;
                    h += moveInfo.MoveLength.Height;

                    #region 左右反転処理
                    if (w < 0)
                    {
                        w = 0f;
                        x = rect.Right;
                    }
                    #endregion 左右反転処理
                    #region 上下反転処理
                    // Height clamps at zero without moving y, because the top edge is the fixed
                    // one for this handle.
                    if (h < 0)
                    {
                        h = 0f;
                    }
                    #endregion 上下反転処理
                    #region 固定リサイズ処理
                    // Only x is re-anchored on the saved right edge; y is left alone, so the top
                    // stays where it was.
                    SizeF newSize3 = item.GetAdjusterItemSize(MoveItemSizeBase.narrow, new SizeF(w, h), shortCut);
                    x = rect.Left + rect.Width - newSize3.Width;
                    w = newSize3.Width;
                    h = newSize3.Height;
                    #endregion 固定リサイズ処理
                    break;
                // The top-middle handle changes only y and height.
                case AdjusterType.MiddleTop:
                    y += moveInfo.MoveLength.Height;
                    h -= moveInfo.MoveLength.Height;

                    #region 上下反転処理
                    if (h < 0)
                    {
                        h = 0f;
                        y = rect.Bottom;
                    }
                    #endregion 上下反転処理
                    #region 固定リサイズ処理
                    SizeF newSize4 = item.GetAdjusterItemSize(MoveItemSizeBase.height, new SizeF(w, h), shortCut);
                    // y is re-anchored on the saved bottom edge; x is untouched, so a fixed-ratio
                    // width change extends to the right.
                    y = rect.Top + rect.Height - newSize4.Height;
                    w = newSize4.Width;
                    h = newSize4.Height;
                    #endregion 固定リサイズ処理
                    break;
                // The bottom-middle handle changes only the height; the top edge stays fixed.
                case AdjusterType.MiddleBtm:
                    h += moveInfo.MoveLength.Height;

                    #region 上下反転処理
                    if (h < 0)
                    {
                        h = 0f;
                    }
                    #endregion 上下反転処理
                    #region 固定リサイズ処理
                    SizeF newSize5 = item.GetAdjusterItemSize(MoveItemSizeBase.height, new SizeF(w, h), shortCut);
                    // x is re-anchored on the saved right edge, so a fixed-ratio width change
                    // extends to the left while the top stays.
                    x = rect.Left + rect.Width - newSize5.Width;
                    w = newSize5.Width;
                    h = newSize5.Height;
                    #endregion 固定リサイズ処理
                    break;
                // The right edge and top edge follow the drag; left and bottom stay fixed.
                case AdjusterType.RightTop:
                    y += moveInfo.MoveLength.Height;
                    w += moveInfo.MoveLength.Width;
                    h -= moveInfo.MoveLength.Height;

                    #region 左右反転処理
                    if (w < 0)
                    {
                        w = 0f;
                    }
                    #endregion 左右反転処理
                    #region 上下反転処理
                    if (h < 0)
                    {
                        h = 0f;
                        y = rect.Bottom;
                    }
                    #endregion 上下反転処理
                    #region 固定リサイズ処理
                    SizeF newSize6 = item.GetAdjusterItemSize(MoveItemSizeBase.narrow, new SizeF(w, h), shortCut);
                    // y is re-anchored on the saved bottom edge and x is untouched, so the
                    // bottom-left corner stays put.
                    y = rect.Top + rect.Height - newSize6.Height;
                    w = newSize6.Width;
                    h = newSize6.Height;
                    #endregion 固定リサイズ処理
                    break;
                // The right-middle handle changes only the width; the origin never moves.
                case AdjusterType.RightMid:
                    w += moveInfo.MoveLength.Width;

                    #region 左右反転処理
                    if (w < 0)
                    {
                        w = 0f;
                    }
                    #endregion 左右反転処理
                    #region 固定リサイズ処理
                    // Height is derived from the new width when the fixed-resize shortcut is held,
                    // growing downward from the unchanged top.
                    SizeF newSize7 = item.GetAdjusterItemSize(MoveItemSizeBase.width, new SizeF(w, h), shortCut);
                    w = newSize7.Width;
                    h = newSize7.Height;
                    #endregion 固定リサイズ処理
                    break;
                // The origin never moves for this handle; saved (10,10,100,50) dragged by
                // (-120,20) gives width -20, clamped to 0, and height 70.
                case AdjusterType.RightBtm:
                    w += moveInfo.MoveLength.Width;
                    h += moveInfo.MoveLength.Height;

                    #region 左右反転処理
                    if (w < 0)
                    {
                        w = 0f;
                    }
                    #endregion 左右反転処理
                    #region 上下反転処理
                    if (h < 0)
                    {
                        h = 0f;
                    }
                    #endregion 上下反転処理
                    #region 固定リサイズ処理
                    SizeF newSize8 = item.GetAdjusterItemSize(MoveItemSizeBase.narrow, new SizeF(w, h), shortCut);
                    w = newSize8.Width;
                    h = newSize8.Height;
                    #endregion 固定リサイズ処理
                    break;
                // A free adjuster leaves the saved rectangle unchanged before the rotation
                // correction below.
                case AdjusterType.Free:
                    break;

            }

            rect = new RectangleF(x, y, w, h);

            // The correction is computed around the spin point saved at drag start rather than the
            // current one, so it stays consistent across every step of the same drag.
            if (_angle != 0f)
            {//回転アジャスターで加算された分を元に戻す margin
                SizeF correctMargin = item.GetSpinAdjustmentItemSize(_saveSpinPoint, rect);

                rect.X += correctMargin.Width;
                rect.Y += correctMargin.Height;
            }
            return rect;
        }
        #endregion グループ移動規則
        #endregion 内蔵処理メソッドフィールド(protected)

        #region アジャスターの処理

        #region インターフェイス
        /// <summary>
        /// 指定した座標に一致するアジャスタークラスを取得します。
        /// </summary>
        /// <param name="coordConv">座標変換クラス</param>
        /// <param name="pt">座標（スクリーン）</param>
        /// <returns>一致した場合はそのアジャスタークラスを返します。それ以外は null を返します。</returns>
        public virtual Adjuster.IAdjuster FindAdjuster(Util.CoordConverter coordConv, PointF pt)
        {
            Adjuster.IAdjuster adjuster = null;
            // After Dispose the list is null and no adjuster is found.
            if (_adjusterList != null)
            {
                // The first enabled adjuster whose Contains matches wins, so list order sets
                // priority: resize before spin before move as CreateAdjuster adds them.
                foreach (Adjuster.IAdjuster item in _adjusterList)
                {
                    if (item.Enabled)
                    {
                        if (item.Contains(coordConv, pt)) { adjuster = item; }

                        if (adjuster != null) { break; }
                    }
                }
            }
            return adjuster;
        }
        #endregion インターフェイス

        #region 描画規則

        #region グループ移動規則
        /// <summary>
        /// アジャスターによるアイテム移動を開始します。
        /// </summary>
        /// <param name="moveAdjuster">移動を行ったアジャスタークラス</param>
        /// <param name="selectedItemRect">エリア選択時のアイテムの矩形</param>
        protected virtual void BeginAdjusterMove(Adjuster.IAdjuster moveAdjuster, RectangleF selectedItemRect)
        {
            // Snapshot of everything GetAppliedAdjusterItemRect, the Save conversions and
            // RollbackAdjusterMove read later.
            _saveSpinPoint = this._spinPoint;
            _saveItemRect = this._itemRect;
            // Unlike the other saved values, the bounds are taken through GetItemBounds and so are
            // converted to layout coordinates when the item has a parent.
            _saveItemBounds = GetItemBounds();
            _saveAngle = this._angle;
            // The adjuster is cloned, so the drag works from its own copy rather than the live
            // handle that UpdateAdjuster keeps repositioning.
            _saveMoveAdjuster = moveAdjuster.Clone() as Adjuster.IAdjuster;
            // The spin point comes from the adjuster's parent, which may be a group rather than
            // this item.
            _saveAdjusterSpinPoint = moveAdjuster.Parent.SpinPoint;
            _saveSelectedItemRect = selectedItemRect;
        }

        /// <summary>
        /// アジャスターによる移動を終了します。
        /// </summary>
        protected virtual void CommitAdjusterMove()
        {
            // Only acts during a drag; a second commit does nothing.
            if (!this._adjusterMoveFlag) { return; }
            // The flag is cleared before the recompute, so GetTotalAngle switches from the saved
            // angle to the live one for the final bounds.
            this._adjusterMoveFlag = false;
            // The bounds made during the drag used the saved angle.
            UpdateBounds();

            // The setters already raised per-step events marked as adjuster moving; these report
            // the whole drag once, with the start value as the old value and the moving flag now
            // clear.
            if (!_saveItemRect.Equals(_itemRect))
            {
                OnPropertyChanged(new ItemPropertyChangedEventArgs(
                    this, "ItemRect", new DataBox(_itemRect), new DataBox(_saveItemRect)));
            }
            if (!_saveAngle.Equals(_angle))
            {
                OnPropertyChanged(new ItemPropertyChangedEventArgs(
                    this, "Angle", new DataBox(_angle), new DataBox(_saveAngle)));
            }
        }

        /// <summary>
        /// アジャスターによるアイテム移動を終了し、移動前の状態へ戻します。
        /// </summary>
        protected virtual void RollbackAdjusterMove()
        {
            // Nothing to undo outside a drag.
            if (!this._adjusterMoveFlag) { return; }

            // The flag is still set while these setters run, so their PropertyChanged events are
            // marked as adjuster moving; it is cleared only afterwards.
            this.ItemRect = _saveItemRect;
            this.Angle = _saveAngle;
            this._adjusterMoveFlag = false;
        }

        /// <summary>
        /// アジャスタークラスの移動終了位置を取得します。
        /// </summary>
        /// <param name="movePoint">移動後の地点（スクリーン）</param>
        /// <param name="moveLength">移動距離（スクリーン）</param>
        /// <param name="shortCut">ショートカットキー情報</param>
        public virtual PointF GetAdjusterMoveEndPoint(PointF movePoint, SizeF moveLength, ShortCut.ShortCutManager shortCut) { return movePoint; }

        /// <summary>
        /// 移動時の大きさをアジャスターの形状に合わせて取得します。
        /// </summary>
        /// <param name="sizeBase">ベースの辺を指定</param>
        /// <param name="itemSize">アイテムの行いたい逐次の大きさ</param>
        /// <param name="shortCut">ショートカットキー情報</param>
        public virtual SizeF GetAdjusterItemSize(MoveItemSizeBase sizeBase, SizeF itemSize, ShortCut.ShortCutManager shortCut)
        {
            SizeF actualSize = itemSize;
            // Without the fixed-resize shortcut the requested size passes through unchanged.
            if (!shortCut.ContainsCurKey(ShortCutCommand.MouseFixedResize)) { return actualSize; }

            switch (sizeBase)
            {
                // Saved 100 by 50 has aspect 2. A request of 120 by 40 is wider (aspect 3), so
                // height becomes 120 / 2 = 60; a request of 80 by 60 is taller, so width becomes
                // 60 * 2 = 120.
                case MoveItemSizeBase.narrow:
                    float currentAspect = itemSize.Width / itemSize.Height;
                    float orgAspect = _saveItemRect.Width / _saveItemRect.Height;

                    if (currentAspect > orgAspect)
                    {//幅が長い場合
                        actualSize.Height = itemSize.Width / orgAspect;
                    }
                    else
                    {//高さが長いか同じ場合
                        actualSize.Width = itemSize.Height * orgAspect;
                    }
                    break;
                case MoveItemSizeBase.width:
                    // Height follows the width ratio: saved 100 by 50 with requested width 150
                    // gives height 75.
                    actualSize.Height = itemSize.Width / _saveItemRect.Width * _saveItemRect.Height;
                    break;
                case MoveItemSizeBase.height:
                    // Width follows the height ratio: saved 100 by 50 with requested height 25
                    // gives width 50.
                    actualSize.Width = itemSize.Height / _saveItemRect.Height * _saveItemRect.Width;
                    break;
            }

            return actualSize;
        }

        /// <summary>
        /// アイテムの移動先矩形情報を包み内グループアイテムの移動スタイルに合わせて補正します。
        /// </summary>
        /// <param name="groupItem">包み内グループアイテム</param>
        /// <param name="moveItemRect">自分の予定矩形</param>
        protected virtual RectangleF SyncroGroupItem(IGroupItem groupItem, RectangleF moveItemRect)
        {
            RectangleF realRect = moveItemRect;
            // The ratios compare the group's new size with its saved size; a group saved 200 wide
            // and now 300 wide gives xRatio 1.5.
            float xRatio = moveItemRect.Width / groupItem.SaveItemRect.Width;
            float yRatio = moveItemRect.Height / groupItem.SaveItemRect.Height;

            if (this._angle == 0f)
            {
                // Unrotated, this item's saved rectangle, relative to the group, is scaled in both
                // position and size; saved (20,10,40,30) with ratios 1.5 and 2 becomes
                // (30,20,60,60).
                realRect = new RectangleF(
                    _saveItemRect.X * xRatio, _saveItemRect.Y * yRatio,
                    _saveItemRect.Width * xRatio, _saveItemRect.Height * yRatio);
            }
            else
            {
                // Rotated, the saved corners are turned by the saved angle into the group's frame,
                // scaled there, then turned back around the scaled spin point, so the stretch
                // follows the group's axes rather than the item's.
                PointF[] points = CoordUtil.SpinPoints(_saveSpinPoint, CoordUtil.ConvRectToPoints(_saveItemRect), _saveAngle);
                for (int i = 0; i < points.Length; i++)
                {
                    points[i].X *= xRatio;
                    points[i].Y *= yRatio;
                }
                PointF spin = new PointF(_saveSpinPoint.X * xRatio, _saveSpinPoint.Y * yRatio);
                points = CoordUtil.SpinPoints(spin, points, -_saveAngle);

                if (moveItemRect.Width <= moveItemRect.Height)
                {//幅優先
                    if (points[0].Y < points[1].Y)
                    {//回転による逆さま状態判定
                        realRect = new RectangleF(points[0].X, points[1].Y, points[2].X - points[0].X, points[3].Y - points[1].Y);
                    }
                    else
                    {
                        realRect = new RectangleF(points[3].X, points[0].Y, points[1].X - points[3].X, points[2].Y - points[0].Y);
                    }
                }
                else if (moveItemRect.Height < moveItemRect.Width)
                {//高さ優先
                    if (points[0].Y < points[1].Y)
                    {//回転による逆さま状態判定
                        realRect = new RectangleF(points[3].X, points[0].Y, points[1].X - points[3].X, points[2].Y - points[0].Y);
                    }
                    else
                    {
                        realRect = new RectangleF(points[0].X, points[1].Y, points[2].X - points[0].X, points[3].Y - points[1].Y);
                    }
                }
                // The returned rectangle is built from the four back-rotated corners by
                // CoordUtil.ConvPointsToRect.
                realRect = CoordUtil.ConvPointsToRect(points);
            }
            return realRect;
        }
        #endregion グループ移動規則
        #endregion 描画規則

        #endregion アジャスターの処理

        #region 基本処理メソッド(public)

        #region 基本的規則メソッド

        #region 当たり判定
        /// <summary>
        /// 指定した座標の範囲が、セレクタ領域と重なるか判定します。
        /// </summary>
        /// <param name="pt">座標（アイテム）</param>
        /// <param name="r">セレクタ領域の判定幅の短径/2（※角は各辺の対角までの真円）</param>
        /// <returns>重なっていればtrue、でなければfalseを返します。</returns>
        /// <remarks>サブクラスで拡張することを念頭においている為、他の判定メソッド同士の連携はありません。</remarks>
        public virtual bool Contains(PointF pt, float r)
        {
            bool rt = false;
            if (this._selectorList != null)
            {
                // Only enabled selectors named "rectangle" are tested, and the first hit ends the
                // loop. A result of zero or more from the selector counts as a hit.
                foreach (Selector item in _selectorList)
                {
                    if (item.Enabled)
                    {
                        switch (item.Name)
                        {
                            case "rectangle":
                                if (0 <= item.Contains(pt, r)) { rt = true; }
                                break;
                        }
                        if (rt) { break; }
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// 指定した座標の範囲が、アイテム内部で除外エリアとして設定されている領域と重なるか判定します。
        /// </summary>
        /// <param name="pt">座標（アイテム）</param>
        /// <param name="r">セレクタ領域の判定幅の短径/2（※角は各辺の対角までの真円）</param>
        /// <returns>重なっていればtrue、でなければfalseを返します。</returns>
        /// <remarks>サブクラスで拡張することを念頭においている為、他の判定メソッド同士の連携はありません。</remarks>
        public virtual bool ContainsExclusionSubArea(PointF pt, float r)
        {
            // By default the exclusion area is the whole selectable area, so a subclass overrides
            // this to exclude only part of the item.
            return this.Contains(pt, r);
        }

        /// <summary>
        /// 指定した座標の範囲が、セレクタ領域と重なるか判定します。
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <returns>重なっていればOverLapType、でなければ（None）を返します。</returns>
        /// <remarks>サブクラスで拡張することを念頭においている為、他の判定メソッド同士の連携はありません。</remarks>
        public virtual OverLapType Overlap(RectangleF rect)
        {
            // type is checked after every enabled selector, so the loop ends at the first point
            // where it is None; with the single rectangle selector from CreateSelector the result
            // is that selector's Overlap.
            OverLapType type = OverLapType.None;
            if (this._selectorList != null)
            {
                foreach (Selector item in _selectorList)
                {
                    if (item.Enabled)
                    {
                        switch (item.Name)
                        {
                            case "rectangle":
                                type = item.Overlap(rect);
                                break;
                        }
                        if (type == OverLapType.None) { break; }
                    }
                }
            }
            return type;
        }
        #endregion 当たり判定
        #region カーソル取得
        /// <summary>
        /// 配置中に指定した座標に表示するカーソルを取得します。
        /// </summary>
        /// <param name="mouseDown">マウスボタンが押されているか</param>
        /// <returns>カーソルを返します。</returns>
        public virtual Cursor GetPlaceCursor(bool mouseDown)
        {
            Cursor cursor = Cursors.Default;
            // A cross cursor with pressed and released variants; the Cursors.Default assigned
            // above is always replaced.
            if (mouseDown) { cursor = Util.CursorUtil.GetCursor(CursorType.CrossDn); }
            else { cursor = Util.CursorUtil.GetCursor(CursorType.CrossUp); }
            return cursor;
        }

        /// <summary>
        /// 編集中に指定した座標に表示するカーソルを取得します。
        /// </summary>
        /// <param name="coordConv">座標変換クラス</param>
        /// <param name="location">描画パネルのマウス座標</param>
        /// <param name="mouseDown">マウスボタンが押されているか</param>
        /// <returns>カーソルを返します。</returns>
        public virtual Cursor GetEditCursor(Util.CoordConverter coordConv, System.Drawing.Point location, bool mouseDown)
        {
            // Base items show the default cursor everywhere while editing; the location and button
            // state are ignored.
            return Cursors.Default;
        }
        #endregion カーソル取得

        #endregion 基本的規則メソッド

        #region 座標処理メソッド(RectangleF)

        #region 統合的メソッド
        /// <summary>
        /// 回転処理も含めた最大のサイズを取得します。
        /// </summary>
        /// <returns>回転処理も含めた最大のサイズ情報</returns>
        public virtual RectangleF GetItemBounds()
        {//相対的
            // _itemBounds is in the parent's frame. With a parent only its location is converted
            // by ConvLocalToAbsoluteRect and the size kept, so a rotated parent moves the box but
            // does not turn it.
            RectangleF rect = _itemBounds;
            if (_parent != null)
            {
                rect = ConvLocalToAbsoluteRect(_itemBounds);
            }
            return rect;
        }

        /// <summary>
        /// 描画矩形情報を取得します。
        /// </summary>
        /// <returns>現在の描画矩形</returns>
        public virtual RectangleF GetDrawBounds()
        {//相対的
            RectangleF rect = _drawBounds;
            if (_parent != null)
            {
                // With a parent all four corners are converted and boxed again, so a rotated
                // parent's turn is reflected here, unlike GetItemBounds.
                rect = CoordUtil.ConvPointsToRect(ConvLocalToAbsolutePoints(CoordUtil.ConvRectToPoints(_drawBounds)));
            }
            return rect;
        }

        /// <summary>
        /// アジャスター描画矩形情報を取得します。
        /// </summary>
        /// <returns>アジャスターの現在の描画矩形</returns>
        public virtual RectangleF GetAdjusterBounds(Util.CoordConverter coordConv)
        {
            // Starts empty; each adjuster's non-empty draw area is joined in, and with no
            // adjusters, or after Dispose, the result stays Empty.
            RectangleF rect = Rectangle.Empty;
            if (_adjusterList != null)
            {
                foreach (Adjuster.IAdjuster item in _adjusterList)
                {
                    RectangleF itemRect = item.GetDrawBounds(coordConv);
                    if (itemRect != RectangleF.Empty)
                    {
                        rect = CoordUtil.Union(rect, itemRect);
                    }
                }
            }
            return rect;
        }

        /// <summary>
        /// 編集枠矩形情報を取得します。
        /// </summary>
        /// <returns>編集枠矩形情報</returns>
        public virtual RectangleF GetEditBounds(Util.CoordConverter coordConv)
        {
            RectangleF rect = _drawBounds;
            if (_parent != null)
            {
                // Uses ConvRelativeToAbsolutePoints, which applies this item's own rotation as
                // well as the parent chain, whereas GetDrawBounds uses the local-to-absolute
                // conversion.
                rect = CoordUtil.ConvPointsToRect(ConvRelativeToAbsolutePoints(CoordUtil.ConvRectToPoints(_drawBounds)));
            }
            return rect;
        }

        /// <summary>
        /// 画面更新情報を取得します。
        /// </summary>
        /// <returns>画面更新情報</returns>
        public virtual RectangleF GetRefleshBounds()
        {
            // Raises two panel requests, one for selection and one for the converter; without
            // subscribers selection is false and the converter null, so only the draw or edit area
            // is returned.
            return this.GetRefleshBounds(this.IsSelected, this.GetCoordConverter());
        }

        /// <summary>
        /// 画面更新情報を取得します。
        /// </summary>
        /// <param name="selected">アジャスターを含むか</param>
        /// <param name="coordConv">座標変換クラス</param>
        /// <returns>画面更新情報</returns>
        public virtual RectangleF GetRefleshBounds(bool selected, Util.CoordConverter coordConv)
        {//相対的
            RectangleF rect = RectangleF.Empty;

            // Hidden according to the inheritance data set gives Empty, unless editing or
            // selection supplies an area below.
            if (_inheritanceDataSet.GetVisible())
            {
                rect = GetDrawBounds();
            }

            // Editing replaces the draw area with the edit area rather than joining them.
            if (IsEditing)
            {
                rect = GetEditBounds(coordConv);
            }

            // Selection adds the adjuster area on top, so selected items repaint their handles as
            // well.
            if (selected)
            {
                rect = CoordUtil.Union(rect, GetAdjusterBounds(coordConv));
            }

            return rect;

        }

        /// <summary>
        /// 回転中心点座標を初期化処理として設定します。
        /// </summary>
        protected virtual void SetSpinPoint() { _spinPoint = GetSpinPoint(_itemRect); }

        /// <summary>
        /// 回転中心点座標を取得します。
        /// </summary>
        /// <param name="rect">回転処理を行うグラフィック情報を作る為に必要な情報を含んだ矩形情報</param>
        /// <returns>回転中心点の座標</returns>
        /// <remarks>サブクラスで回転中心点が矩形の中央でない所に取りたい時のみ拡張する目的です。</remarks>
        protected virtual PointF GetSpinPoint(RectangleF rect)
        {
            // The centre of the rectangle; (10,20,100,40) gives (60,40).
            return new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
        }

        /// <summary>
        /// 関連する矩形情報を更新します。
        /// </summary>
        public virtual void UpdateBounds()
        {
            // The item bounds are the box around _itemRect rotated by the total angle; draw bounds
            // start equal to them, and a subclass override can set _drawBounds differently.
            _itemBounds = MakeBounds(_itemRect);
            _drawBounds = _itemBounds;
        }

        /// <summary>
        /// 移動中のアイテム群に含まれる場合、指定の領域を再描画対象にします
        /// </summary>
        /// <param name="items">移動中のアイテム群</param>
        /// <param name="refleshBounds">再描画する領域</param>
        public virtual void ResetDrawBounds(IDrawItem[] items, RectangleF refleshBounds)
        {
            // Searches items by reference; when this item is not in the moving set nothing is
            // repainted.
            if (Array.IndexOf(items, this) < 0) { return; }
            this.Reflesh(refleshBounds);
        }

        /// <summary>
        /// 角度情報を含めた矩形情報を作成して取得します
        /// </summary>
        /// <param name="rect">指定の矩形情報</param>
        /// <returns>作成した矩形情報</returns>
        protected virtual RectangleF MakeBounds(RectangleF rect)
        {
            // The four corners are turned by the total angle including ancestors, around this
            // item's own spin point, and boxed again; a 100 by 50 rectangle at 90 degrees with its
            // centre as spin point becomes a 50 by 100 box with the same centre.
            PointF[] points = CoordUtil.ConvRectToPoints(rect);
            // While dragging, GetTotalAngle uses the saved angle, so bounds built mid-drag reflect
            // the start angle.
            float totalAngle = this.GetTotalAngle();
            if (totalAngle != 0f)
            {
                points = CoordUtil.SpinPoints(this._spinPoint, points, totalAngle);
            }

            return CoordUtil.ConvPointsToRect(points);
        }
        #endregion 統合的メソッド

        #region セレクター
        /// <summary>
        /// セレクタークラスのインスタンスを生成して、持ちます。
        /// </summary>
        protected virtual void CreateSelector()
        {
            // One selector named "rectangle" is added; Contains, Overlap and UpdateSelector match
            // on that name, so a selector with any other name is ignored by them.
            _selectorList.Add(new Selector(this, SelectPointType.Rectangle, "rectangle"));
        }

        /// <summary>
        /// セレクタークラスのインスタンスを更新します。
        /// </summary>
        public virtual void UpdateSelector()
        {
            foreach (Selector item in _selectorList)
            {
                switch (item.Name)
                {
                    case "rectangle":
                        // Selectors receive the unrotated rectangle in the parent's frame, not the
                        // rotated bounds.
                        item.SetSelectRect(_itemRect);
                        break;
                }
            }
        }
        #endregion セレクター

        #region アジャスター
        /// <summary>
        /// アジャスタークラスのインスタンスを生成して、持ちます。
        /// </summary>
        protected virtual void CreateAdjuster()
        {
            // リサイズアジャスター生成
            _adjusterList.Add(new Adjuster.ResizeAdjuster(this, "resize"));
            // 回転アジャスター生成
            _adjusterList.Add(new Adjuster.SpinAdjuster(this, "spin"));
            // 移動アジャスター生成
            _adjusterList.Add(new Adjuster.MoveAdjuster(this, "move"));
        }

        /// <summary>
        /// アジャスタークラスのインスタンスを更新します。
        /// </summary>
        public virtual void UpdateAdjuster()
        {
            // Dispatch is by name with a cast to the concrete class, so an adjuster named "resize"
            // or "spin" must be that class; "move" needs no update and any other name is skipped.
            foreach (Adjuster.IAdjuster adjuster in _adjusterList)
            {
                switch (adjuster.Name)
                {
                    case "move":
                        break;
                    // Resize handles are laid out on the unrotated item rectangle.
                    case "resize":
                        ((Adjuster.ResizeAdjuster)adjuster).SetAdjusterRect(_itemRect);
                        break;
                    // The spin handle is placed on the current spin point, which is why the
                    // setters call SetSpinPoint before UpdateAdjuster.
                    case "spin":
                        ((Adjuster.SpinAdjuster)adjuster).SetAdjusterPoint(_spinPoint);
                        break;
                }
            }
        }

        #endregion アジャスター
        #endregion 座標処理メソッド(RectangleF)

        #region 座標処理メソッド(PointF)
        /// <summary>
        /// アイテム座標（相対的）をレイアウト座標（絶対的）に変換します。
        /// </summary>
        /// <param name="localPoint">アイテム座標（相対的）</param>
        /// <returns>レイアウト座標（絶対的）</returns>
        public virtual PointF ConvRelativeToAbsolutePoint(PointF localPoint)
        {
            PointF convPoint = localPoint;
            // Own rotation around own spin point comes first, then the parent's location is added
            // and the parent repeats the step for its frame; with nothing rotated and a top-level
            // parent at (10,5), (3,4) maps to (13,9).
            if (_angle != 0d)
            {//アイテムの回転処理（親から自分の回転処理）
                convPoint = CoordUtil.SpinPoint(this._spinPoint, convPoint, this._angle);
            }
            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                convPoint.X = convPoint.X + this._parent.Location.X;
                convPoint.Y = convPoint.Y + this._parent.Location.Y;
                convPoint = this._parent.ConvRelativeToAbsolutePoint(convPoint);
            }
            return convPoint;
        }

        /// <summary>
        /// アイテム座標（相対的）をレイアウト座標（絶対的）に変換します。
        /// </summary>
        /// <param name="localPoints">アイテム座標（相対的）</param>
        /// <returns>レイアウト座標（絶対的）</returns>
        public virtual PointF[] ConvRelativeToAbsolutePoints(PointF[] localPoints)
        {
            // Works on a copy, so the caller's array is not changed by the in-place offsets below.
            PointF[] convPoints = new PointF[localPoints.Length];
            Array.Copy(localPoints, convPoints, localPoints.Length);
            if (_angle != 0d)
            {//アイテムの回転処理（親から自分の回転処理）
                convPoints = CoordUtil.SpinPoints(this._spinPoint, convPoints, this._angle);
            }
            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                for (int i = 0; i < localPoints.Length; i++)
                {
                    convPoints[i].X += this._parent.Location.X;
                    convPoints[i].Y += this._parent.Location.Y;
                }
                // The parent handles its own rotation and its ancestors in the recursive call.
                convPoints = this._parent.ConvRelativeToAbsolutePoints(convPoints);
            }
            return convPoints;
        }

        /// <summary>
        /// アイテム座標（相対的）をレイアウト座標（絶対的）に変換します。
        /// </summary>
        /// <param name="localPoint">アイテム座標（相対的）</param>
        /// <returns>レイアウト座標（絶対的）</returns>
        public virtual PointF ConvSaveRelativeToAbsolutePoint(PointF localPoint)
        {
            PointF convPoint = localPoint;

            // While dragging, the saved angle, saved spin point and the parent's saved location
            // replace the live ones, so points map through the frame as it was when the drag
            // began; otherwise this is ConvRelativeToAbsolutePoint.
            if (_adjusterMoveFlag)
            {
                if (_saveAngle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    convPoint = CoordUtil.SpinPoint(this._saveSpinPoint, convPoint, this._saveAngle);
                }
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    convPoint.X = convPoint.X + this._parent.SaveItemRect.Location.X;
                    convPoint.Y = convPoint.Y + this._parent.SaveItemRect.Location.Y;
                    // The parent decides by its own drag flag whether it uses saved or live
                    // values.
                    convPoint = this._parent.ConvSaveRelativeToAbsolutePoint(convPoint);
                }
            }
            else
            {
                convPoint = ConvRelativeToAbsolutePoint(localPoint);
            }
            return convPoint;
        }

        /// <summary>
        /// アイテム座標（相対的）をレイアウト座標（絶対的）に変換します。
        /// </summary>
        /// <param name="localPoints">アイテム座標（相対的）</param>
        /// <returns>レイアウト座標（絶対的）</returns>
        public virtual PointF[] ConvSaveRelativeToAbsolutePoints(PointF[] localPoints)
        {
            PointF[] convPoints = null;

            // The same choice as the single-point form; the result is a new array in the dragging
            // branch as well.
            if (_adjusterMoveFlag)
            {
                convPoints = new PointF[localPoints.Length];
                Array.Copy(localPoints, convPoints, localPoints.Length);
                if (_saveAngle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    convPoints = CoordUtil.SpinPoints(this._saveSpinPoint, convPoints, this._saveAngle);
                }
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    for (int i = 0; i < localPoints.Length; i++)
                    {
                        convPoints[i].X += this._parent.SaveItemRect.Location.X;
                        convPoints[i].Y += this._parent.SaveItemRect.Location.Y;
                    }
                    convPoints = this._parent.ConvSaveRelativeToAbsolutePoints(convPoints);
                }
            }
            else
            {
                convPoints = ConvRelativeToAbsolutePoints(localPoints);
            }
            return convPoints;
        }

        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoint">レイアウト座標（絶対的）</param>
        /// <returns>アイテム座標（相対的）</returns>
        public virtual PointF ConvAbsoluteToRelativePoint(PointF absolutePoint)
        {
            // The reverse of ConvRelativeToAbsolutePoint: undo the parent chain, subtract the
            // parent's location, then rotate by the negative angle; with nothing rotated and a
            // top-level parent at (10,5), (13,9) maps back to (3,4).
            PointF convPoint = absolutePoint;

            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                // The parent's full conversion runs first, so outer frames come off before this
                // level's offset is subtracted.
                convPoint = this._parent.ConvAbsoluteToRelativePoint(convPoint);
                convPoint.X = convPoint.X - this._parent.Location.X;
                convPoint.Y = convPoint.Y - this._parent.Location.Y;
            }
            if (_angle != 0d)
            {//アイテムの回転処理（親から自分の回転処理）
                convPoint = CoordUtil.SpinPoint(this._spinPoint, convPoint, -this._angle);
            }

            return convPoint;
        }

        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoints">レイアウト座標（絶対的）</param>
        /// <returns>アイテム座標（相対的）</returns>
        public virtual PointF[] ConvAbsoluteToRelativePoints(PointF[] absolutePoints)
        {
            PointF[] convPoints = new PointF[absolutePoints.Length];
            Array.Copy(absolutePoints, convPoints, absolutePoints.Length);

            // As in the single-point form, the parent chain is undone first, then the offset,
            // then this item's rotation.
            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                convPoints = this._parent.ConvAbsoluteToRelativePoints(convPoints);
                for (int i = 0; i < absolutePoints.Length; i++)
                {
                    convPoints[i].X -= this._parent.Location.X;
                    convPoints[i].Y -= this._parent.Location.Y;
                }
            }
            if (_angle != 0d)
            {//アイテムの回転処理（親から自分の回転処理）
                // The inverse rotation uses the live angle and spin point, matching
                // ConvRelativeToAbsolutePoints.
                convPoints = CoordUtil.SpinPoints(this._spinPoint, convPoints, -this._angle);
            }

            return convPoints;
        }

        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoint">レイアウト座標（絶対的）</param>
        /// <returns>アイテム座標（相対的）</returns>
        public virtual PointF ConvSaveAbsoluteToRelativePoint(PointF absolutePoint)
        {
            PointF convPoint = absolutePoint;

            // While dragging, the parent's saved location and this item's saved angle and spin
            // point are used, mirroring ConvSaveRelativeToAbsolutePoint.
            if (_adjusterMoveFlag)
            {
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    convPoint = this._parent.ConvSaveAbsoluteToRelativePoint(convPoint);
                    convPoint.X = convPoint.X - this._parent.SaveItemRect.Location.X;
                    convPoint.Y = convPoint.Y - this._parent.SaveItemRect.Location.Y;
                }
                if (_saveAngle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    convPoint = CoordUtil.SpinPoint(this._saveSpinPoint, convPoint, -this._saveAngle);
                }
            }
            else
            {
                convPoint = ConvAbsoluteToRelativePoint(absolutePoint);
            }
            return convPoint;
        }

        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoints">レイアウト座標（絶対的）</param>
        /// <returns>アイテム座標（相対的）</returns>
        public virtual PointF[] ConvSaveAbsoluteToRelativePoints(PointF[] absolutePoints)
        {
            PointF[] convPoints = null;

            if (_adjusterMoveFlag)
            {
                convPoints = new PointF[absolutePoints.Length];
                Array.Copy(absolutePoints, convPoints, absolutePoints.Length);
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    convPoints = this._parent.ConvSaveAbsoluteToRelativePoints(convPoints);
                    for (int i = 0; i < absolutePoints.Length; i++)
                    {
                        convPoints[i].X -= this._parent.SaveItemRect.Location.X;
                        convPoints[i].Y -= this._parent.SaveItemRect.Location.Y;
                    }
                }
                if (_saveAngle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    convPoints = CoordUtil.SpinPoints(this._saveSpinPoint, convPoints, -this._saveAngle);
                }
            }
            else
            {
                convPoints = ConvAbsoluteToRelativePoints(absolutePoints);
            }

            return convPoints;
        }

        /// <summary>
        /// 指定の座標（アイテム座標。相対的）を指定の座標（レイアウト座標。絶対的）に変換します
        /// </summary>
        /// <param name="itemPoint">アイテム座標</param>
        /// <returns>レイアウト座標</returns>
        public virtual PointF ConvLocalToAbsolutePoint(PointF itemPoint)
        {
            // Maps a point in the parent's frame, the frame of _itemRect, to layout coordinates;
            // unlike the relative form, this item's own angle is not applied.
            PointF convPoint = itemPoint;

            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                // The parent's spin point is in its own parent's frame, so the parent's location
                // is subtracted before rotating; a parent at (10,10) with spin point (60,35)
                // rotates around (50,25).
                if (_parent.Angle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    PointF parentSpin = _parent.SpinPoint;
                    convPoint = CoordUtil.SpinPoint(
                        new PointF(parentSpin.X - _parent.Location.X, _parent.SpinPoint.Y - _parent.Location.Y),
                        convPoint, _parent.Angle);
                }
                convPoint.X = convPoint.X + _parent.Location.X;
                convPoint.Y = convPoint.Y + _parent.Location.Y;
                // A parent without a parent of its own ends the chain once its location has been
                // added.
                if (_parent.Parent != null)
                {
                    convPoint = _parent.ConvLocalToAbsolutePoint(convPoint);
                }
            }
            return convPoint;
        }

        /// <summary>
        /// 指定の座標（アイテム座標。相対的）を指定の座標（レイアウト座標。絶対的）に変換します
        /// </summary>
        /// <param name="itemPoints">アイテム座標</param>
        /// <returns>レイアウト座標</returns>
        public virtual PointF[] ConvLocalToAbsolutePoints(PointF[] itemPoints)
        {
            // Copies first, so the caller's array is untouched.
            PointF[] convPoints = new PointF[itemPoints.Length];
            Array.Copy(itemPoints, convPoints, itemPoints.Length);
            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                if (_parent.Angle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    PointF parentSpin = _parent.SpinPoint;
                    convPoints = CoordUtil.SpinPoints(
                        new PointF(parentSpin.X - _parent.Location.X, _parent.SpinPoint.Y - _parent.Location.Y),
                        convPoints, _parent.Angle);
                }
                for (int i = 0; i < itemPoints.Length; i++)
                {
                    convPoints[i].X += _parent.Location.X;
                    convPoints[i].Y += _parent.Location.Y;
                }
                if (_parent.Parent != null)
                {
                    convPoints = _parent.ConvLocalToAbsolutePoints(convPoints);
                }
            }
            return convPoints;
        }
        #endregion 座標処理メソッド(PointF)

        #region 座標処理メソッド(RectangleF)
        /// <summary>
        /// 指定の矩形（アイテム座標。相対的）を指定の座標（レイアウト座標。絶対的）に変換します
        /// </summary>
        /// <param name="itemRect">アイテム座標</param>
        /// <returns>レイアウト座標</returns>
        public virtual RectangleF ConvLocalToAbsoluteRect(RectangleF itemRect)
        {
            // Only the location is converted and the size kept, so under a rotated parent the
            // result is not the rotated footprint.
            return new RectangleF(ConvLocalToAbsolutePoint(itemRect.Location), itemRect.Size);
        }

        /// <summary>
        /// 指定の座標（保存時。アイテム座標。相対的）を指定の座標（レイアウト座標。絶対的）に変換します
        /// </summary>
        /// <param name="itemPoint">アイテム座標</param>
        /// <returns>レイアウト座標</returns>
        public virtual PointF ConvSaveLocalToAbsolutePoint(PointF itemPoint)
        {
            PointF convPoint = itemPoint;

            // While dragging, the parent's saved angle and saved spin point drive the rotation;
            // otherwise this is ConvLocalToAbsolutePoint.
            if (_adjusterMoveFlag)
            {
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    if (_parent.SaveAngle != 0d)
                    {//アイテムの回転処理（親から自分の回転処理）
                        PointF parentSpin = _parent.SaveSpinPoint;
                        convPoint = CoordUtil.SpinPoint(
                            new PointF(parentSpin.X - _parent.SaveItemRect.X, _parent.SaveSpinPoint.Y - _parent.SaveItemRect.Y),
                            convPoint, _parent.SaveAngle);
                    }
                    convPoint.X = convPoint.X + _parent.Location.X;
                    convPoint.Y = convPoint.Y + _parent.Location.Y;
                    if (_parent.Parent != null)
                    {
                        convPoint = _parent.ConvSaveLocalToAbsolutePoint(convPoint);
                    }
                }
            }
            else
            {
                convPoint = ConvLocalToAbsolutePoint(itemPoint);
            }
            return convPoint;
        }

        /// <summary>
        /// 指定の座標（アイテム座標。相対的）を指定の座標（レイアウト座標。絶対的）に変換します
        /// </summary>
        /// <param name="itemPoints">アイテム座標</param>
        /// <returns>レイアウト座標</returns>
        public virtual PointF[] ConvSaveLocalToAbsolutePoints(PointF[] itemPoints)
        {
            PointF[] convPoints = null;

            // Same choice as the single-point form, applied to every point.
            if (_adjusterMoveFlag)
            {
                convPoints = new PointF[itemPoints.Length];
                Array.Copy(itemPoints, convPoints, itemPoints.Length);
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    if (_parent.SaveAngle != 0d)
                    {//アイテムの回転処理（親から自分の回転処理）
                        PointF parentSpin = _parent.SaveSpinPoint;
                        convPoints = CoordUtil.SpinPoints(
                            new PointF(parentSpin.X - _parent.SaveItemRect.X, _parent.SaveSpinPoint.Y - _parent.SaveItemRect.Y),
                            convPoints, _parent.SaveAngle);
                    }
                    for (int i = 0; i < itemPoints.Length; i++)
                    {
                        convPoints[i].X += _parent.Location.X;
                        convPoints[i].Y += _parent.Location.Y;
                    }
                    if (_parent.Parent != null)
                    {
                        convPoints = _parent.ConvSaveLocalToAbsolutePoints(convPoints);
                    }
                }
            }
            else
            {
                convPoints = ConvLocalToAbsolutePoints(itemPoints);
            }
            return convPoints;
        }

        /// <summary>
        /// 指定の矩形（アイテム座標。相対的）を指定の座標（レイアウト座標。絶対的）に変換します
        /// </summary>
        /// <param name="itemRect">アイテム座標</param>
        /// <returns>レイアウト座標</returns>
        public virtual RectangleF ConvSaveLocalToAbsoluteRect(RectangleF itemRect)
        {
            RectangleF convRect = itemRect;

            // While dragging, only the location goes through the saved conversion; the size is
            // kept as given.
            if (_adjusterMoveFlag)
            {
                convRect = new RectangleF(ConvSaveLocalToAbsolutePoint(itemRect.Location), itemRect.Size);
            }
            else
            {
                convRect = ConvLocalToAbsoluteRect(itemRect);
            }
            return convRect;
        }

        /// <summary>
        /// 指定の矩形（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absoluteRect">レイアウト座標</param>
        /// <returns>アイテム座標</returns>
        public virtual RectangleF ConvAbsoluteToLocalRect(RectangleF absoluteRect)
        {//相対的
            // The counterpart of ConvLocalToAbsoluteRect: only the location is converted.
            return new RectangleF(ConvAbsoluteToLocalPoint(absoluteRect.Location), absoluteRect.Size);
        }

        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoint">レイアウト座標</param>
        /// <returns>アイテム座標</returns>
        public virtual PointF ConvAbsoluteToLocalPoint(PointF absolutePoint)
        {
            // Undoes ConvLocalToAbsolutePoint in reverse order: outer ancestors first, then
            // subtract the parent's location, then rotate by minus the parent's angle.
            PointF convPoint = absolutePoint;
            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                if (_parent.Parent != null)
                {
                    convPoint = _parent.ConvAbsoluteToLocalPoint(convPoint);
                }
                convPoint.X = convPoint.X - _parent.Location.X;
                convPoint.Y = convPoint.Y - _parent.Location.Y;
                if (_parent.Angle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    PointF parentSpin = _parent.SpinPoint;
                    convPoint = CoordUtil.SpinPoint(
                        new PointF(parentSpin.X - _parent.Location.X, _parent.SpinPoint.Y - _parent.Location.Y),
                        convPoint, -_parent.Angle);
                }
            }
            return convPoint;
        }

        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoints">レイアウト座標</param>
        /// <returns>アイテム座標</returns>
        public virtual PointF[] ConvAbsoluteToLocalPoints(PointF[] absolutePoints)
        {
            // Copies the input, so the caller's array keeps its values.
            PointF[] convPoints = new PointF[absolutePoints.Length];
            Array.Copy(absolutePoints, convPoints, absolutePoints.Length);
            if (_parent != null)
            {//アイテムを入れているパネルが使う座標系の取得
                if (_parent.Parent != null)
                {
                    convPoints = _parent.ConvAbsoluteToLocalPoints(convPoints);
                }
                for (int i = 0; i < absolutePoints.Length; i++)
                {
                    convPoints[i].X -= _parent.Location.X;
                    convPoints[i].Y -= _parent.Location.Y;
                }
                if (_parent.Angle != 0d)
                {//アイテムの回転処理（親から自分の回転処理）
                    PointF parentSpin = _parent.SpinPoint;
                    convPoints = CoordUtil.SpinPoints(
                        new PointF(parentSpin.X - _parent.Location.X, _parent.SpinPoint.Y - _parent.Location.Y),
                        convPoints, -_parent.Angle);
                }

            }
            return convPoints;
        }

        /// <summary>
        /// 指定の矩形（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absoluteRect">レイアウト座標</param>
        /// <returns>アイテム座標</returns>
        public virtual RectangleF ConvSaveAbsoluteToLocalRect(RectangleF absoluteRect)
        {
            RectangleF convRect = absoluteRect;

            // While dragging, only the location goes through the saved conversion; the size is
            // kept.
            if (_adjusterMoveFlag)
            {
                convRect = new RectangleF(ConvSaveAbsoluteToLocalPoint(absoluteRect.Location), absoluteRect.Size);
            }
            else
            {
                convRect = ConvAbsoluteToLocalRect(absoluteRect);
            }
            return convRect;
        }


        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoint">レイアウト座標</param>
        /// <returns>アイテム座標</returns>
        public virtual PointF ConvSaveAbsoluteToLocalPoint(PointF absolutePoint)
        {
            PointF convPoint = absolutePoint;

            // While dragging, the parent's saved origin, saved angle and saved spin point are used
            // throughout; otherwise this is ConvAbsoluteToLocalPoint.
            if (_adjusterMoveFlag)
            {
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    if (_parent.Parent != null)
                    {
                        convPoint = _parent.ConvSaveAbsoluteToLocalPoint(convPoint);
                    }
                    convPoint.X = convPoint.X - _parent.SaveItemRect.Location.X;
                    convPoint.Y = convPoint.Y - _parent.SaveItemRect.Location.Y;
                    if (_parent.SaveAngle != 0d)
                    {//アイテムの回転処理（親から自分の回転処理）
                        PointF parentSpin = _parent.SaveSpinPoint;
                        convPoint = CoordUtil.SpinPoint(
                            new PointF(
                                parentSpin.X - _parent.SaveItemRect.Location.X,
                                _parent.SaveSpinPoint.Y - _parent.SaveItemRect.Location.Y),
                            convPoint, -_parent.SaveAngle);
                    }
                }
            }
            else
            {
                convPoint = ConvAbsoluteToLocalPoint(absolutePoint);
            }
            return convPoint;
        }

        /// <summary>
        /// 指定の座標（レイアウト座標。絶対的）をアイテム座標（相対的）に変換します
        /// </summary>
        /// <param name="absolutePoints">レイアウト座標</param>
        /// <returns>アイテム座標</returns>
        public virtual PointF[] ConvSaveAbsoluteToLocalPoints(PointF[] absolutePoints)
        {
            // The array form of the saved conversion, with the same per-level choice between saved
            // and live values.
            PointF[] convPoints = null;

            if (_adjusterMoveFlag)
            {
                convPoints = new PointF[absolutePoints.Length];
                Array.Copy(absolutePoints, convPoints, absolutePoints.Length);
                if (_parent != null)
                {//アイテムを入れているパネルが使う座標系の取得
                    if (_parent.Parent != null)
                    {
                        convPoints = _parent.ConvSaveAbsoluteToLocalPoints(convPoints);
                    }
                    for (int i = 0; i < absolutePoints.Length; i++)
                    {
                        convPoints[i].X -= _parent.SaveItemRect.Location.X;
                        convPoints[i].Y -= _parent.SaveItemRect.Location.Y;
                    }
                    if (_parent.SaveAngle != 0d)
                    {//アイテムの回転処理（親から自分の回転処理）
                        PointF parentSpin = _parent.SaveSpinPoint;
                        convPoints = CoordUtil.SpinPoints(
                            new PointF(
                                parentSpin.X - _parent.SaveItemRect.Location.X,
                                _parent.SaveSpinPoint.Y - _parent.SaveItemRect.Location.Y),
                            convPoints, -_parent.SaveAngle);
                    }

                }
            }
            else
            {
                convPoints = ConvAbsoluteToLocalPoints(absolutePoints);
            }
            return convPoints;
        }

        /// <summary>
        /// 指定の座標（アイテム座標）を指定の座標（相対座標）に変換します
        /// </summary>
        /// <param name="itemPoint">アイテム座標</param>
        /// <returns>相対座標</returns>
        public virtual PointF ConvLocalToRelativePoint(PointF itemPoint)
        {
            // Goes up from the parent's frame to layout coordinates and back down into this item's
            // own rotated frame.
            return ConvAbsoluteToRelativePoint(ConvLocalToAbsolutePoint(itemPoint));
        }

        /// <summary>
        /// 移動開始時に保存した、指定番号の調整点の座標（アイテム座標）を取得します
        /// </summary>
        /// <param name="pointIndex">調整点の番号（保存した矩形の頂点番号）</param>
        /// <returns>調整点の座標</returns>
        public virtual PointF GetSaveAdjusterPoint(int pointIndex)
        {
            // The index picks a corner of the saved rectangle in the order
            // CoordUtil.ConvRectToPoints returns them; an index outside that array throws
            // IndexOutOfRangeException.
            return CoordUtil.ConvRectToPoints(_saveItemRect)[pointIndex];
        }

        #endregion 座標処理メソッド(RectangleF)

        #region 角度処理メソッド
        /// <summary>
        /// オブジェクトの角度と親の角度と回転を計算し、アイテムの相対的な角度を取得します。
        /// </summary>
        /// <returns>アイテムの相対的な角度</returns>
        public virtual float GetTotalAngle()
        {
            // Adds this item's angle to every ancestor's, taking each level's saved angle when
            // that level is mid-drag, and normalises after each addition; an item at 30 in a group
            // at 45 gives OptimizationAngle(75).
            float angle = _adjusterMoveFlag ? _saveAngle : _angle;
            for (IDrawItem par = _parent; par != null; par = par.Parent)
            {
                if (par.AdjusterMoveFlag)
                {
                    angle = CoordUtil.OptimizationAngle(angle + par.SaveAngle);
                }
                else
                {
                    angle = CoordUtil.OptimizationAngle(angle + par.Angle);
                }
            }
            return angle;
        }

        /// <summary>
        /// 親の角度と回転を計算し、アイテムの相対的な角度を取得します。
        /// </summary>
        /// <returns>アイテムの相対的な角度</returns>
        public virtual float GetParentAngle()
        {
            // The same walk as GetTotalAngle but starting from 0, so this item's own angle is left
            // out.
            float angle = 0f;
            for (IDrawItem par = _parent; par != null; par = par.Parent)
            {
                if (par.AdjusterMoveFlag)
                {
                    angle = CoordUtil.OptimizationAngle(angle + par.SaveAngle);
                }
                else
                {
                    angle = CoordUtil.OptimizationAngle(angle + par.Angle);
                }
            }
            return angle;
        }

        #endregion 角度処理メソッド

        #endregion 基本処理メソッド(public)

        #region 継承先向け処理メソッド(protected)
        /// <summary>
        /// アイテムの選択判定
        /// </summary>
        /// <param name="item">対象のアイテム</param>
        /// <returns>選択していればTrueそうでなければFalse</returns>
        protected virtual bool ItemSelecteConfirm(IDrawItem item)
        {
            // false is the answer kept when no handler sets Selected.
            ItemSelectConfirmRequestEventArgs e = new ItemSelectConfirmRequestEventArgs(item, false);
            this.OnSelectConfirmRequest(e);
            return e.Selected;
        }

        /// <summary>
        /// 座標変換クラスを取得します。
        /// </summary>
        /// <returns>座標変換クラス</returns>
        public virtual Util.CoordConverter GetCoordConverter()
        {
            // Returns null when nobody answers the request.
            ItemGetCoordConvRequestEventArgs e = new ItemGetCoordConvRequestEventArgs(null);
            this.OnGetCoordConverterRequest(e);
            return e.CoordConv;
        }

        /// <summary>
        /// 枠描画用の描画セットを取得します。
        /// </summary>
        /// <returns>枠描画用の描画セット</returns>
        public virtual DataSet.DrawDataSet GetFrameDrawDataSet()
        {
            // Returns null when nobody supplies a frame style.
            ItemGetFrameDrawDataSetRequestArgs e = new ItemGetFrameDrawDataSetRequestArgs(null);
            this.OnGetFrameDrawDataSetRequest(e);
            return e.FrameDrawDataSet;
        }

        /// <summary>
        /// 指定のアイテムのインデックスを取得します。
        /// </summary>
        /// <param name="item">対象のアイテム</param>
        /// <returns>アイテムのインデックス</returns>
        public virtual DrawItemIndex GetItemIndex(IDrawItem item)
        {
            // The index stays null when nobody answers the request.
            ItemGetItemIndexEventArgs e = new ItemGetItemIndexEventArgs(item, null);
            this.OnGetItemIndexRequest(e);
            return e.ItemIndex;
        }

        /// <summary>
        /// 指定した範囲を含んでいるグループアイテムを取得します。
        /// </summary>
        /// <param name="selectedItemRect">選択された矩形</param>
        protected virtual IGroupItem FindGroupItem(RectangleF selectedItemRect)
        {
            // Passes the selected rectangle to the panel and returns null when no group is
            // reported.
            ItemFindGroupItemRequestEventArgs e = new ItemFindGroupItemRequestEventArgs(selectedItemRect, null);
            this.OnFindGroupItemRequest(e);
            return e.GroupItem;
        }

        /// <summary>
        /// 継承データセットのプロパティが変更されたときに呼ばれます。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">変更されたプロパティ名、新しい値、古い値</param>
        protected virtual void inheritanceDataSet_PropertyChanged(object sender, DataSet.DataSetPropertyChangedEventArgs e)
        {
            // The old area is taken before the recompute, so the joined area covers where the item
            // was and where it is now.
            RectangleF refleshBounds = GetRefleshBounds();
            SetSpinPoint();
            UpdateBounds();
            refleshBounds = CoordUtil.Union(refleshBounds, GetRefleshBounds());
            UpdateSelector();
            UpdateAdjuster();

            // The data set's property name is prefixed, so handlers can tell inherited changes
            // apart from the item's own properties.
            OnPropertyChanged(new ItemPropertyChangedEventArgs(
                this, "InheritanceDataSet." + e.PropertyName, e.NewValue, e.OldValue));
            this.Reflesh(refleshBounds);
        }

        #endregion 継承先向け処理メソッド(protected)

        #region 破棄
        /// <summary>
        /// アイテムが使用しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // After a full dispose the finalizer is suppressed, so Dispose(false) does not run
            // again from it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// アイテムが使用しているリソースを解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースも解放するか</param>
        protected virtual void Dispose(bool disposing)
        {
            // Later calls do nothing once the first has run.
            if (!this.disposed)
            {
                // Adjusters and selectors are disposed only on an explicit Dispose; from the
                // finalizer only the references below are dropped.
                if (disposing)
                {
                    if (_adjusterList != null)
                    {
                        // Each entry is cast to AdjusterBase, as in OnPaintAdjuster.
                        foreach (Adjuster.AdjusterBase adjuster in _adjusterList)
                        {
                            adjuster.Dispose();
                        }
                        _adjusterList.Clear();
                    }
                    if (_selectorList != null)
                    {
                        foreach (Selector selector in _selectorList)
                        {
                            selector.Dispose();
                        }
                        _selectorList.Clear();
                    }
                }
                // With the lists null, FindAdjuster, GetAdjusterBounds, Contains, Overlap and
                // DoPaintAdjuster return no hit, empty or nothing.
                _adjusterList = null;
                _selectorList = null;
                _parent = null;
                _tag = null;
            }
            // Set outside the check, so it is true after any call.
            this.disposed = true;
        }
        #endregion 破棄
    }
}
