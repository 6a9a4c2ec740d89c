/*
 * Creates items and moves their state to and from a column-keyed data stream. The default
 * constructor sets defaults and derives geometry from them, while the two restore constructors
 * fill the selector and adjuster lists first, replay the stored columns into fields, re-attach the
 * inheritance data set, and then recompute spin point, bounds, selector and adjusters from the
 * restored rectangle. OnSerialize writes built-in fields under fixed column IDs and OnDeSerialize
 * switches on the same IDs, so the two must be changed together. Both then raise the public event,
 * letting subclasses and subscribers add or read their own columns.
 */
using System.Drawing;
using System.Runtime.Serialization;
using JsDrawControl.DataSet;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.IO;

namespace JsDrawControl.Item
{
    public abstract partial class DrawItemBase 
    {
        #region コンストラクタ(public)
        /// <summary>
        /// 描画アイテムの基底クラスのデフォルト初期化をして、クラスのインスタンスを生成します。
        /// </summary>
        public DrawItemBase()
        {
            // Initialize must come first: every later step reads the lists, status objects and
            // inheritance data set it allocates.
            Initialize();
            // In the default path the handler attaches to the data set Initialize just created,
            // which nothing replaces afterwards.
            SetEventHandle();

            // The spin point is set before UpdateBounds because MakeBounds rotates the corners
            // around it.
            SetSpinPoint();
            UpdateBounds();
            // Both calls append to the lists created in Initialize; calling them twice would add
            // duplicate selectors and adjusters.
            CreateSelector();
            CreateAdjuster();
        }

        /// <summary>
        /// IDataSetから描画アイテムクラスを初期化して、クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="dataReader">描画アイテムクラスを初期化する為に必要なデータを実装したクラスを指定します。</param>
        /// <remarks>基本的にこのコンストラクターが使用されるのはファイルから復元する時です。</remarks>
        public DrawItemBase(IDataReader dataReader)
        {
            // In the restore path the lists are filled before any data is read, so the selector
            // and adjuster status columns read below meet lists that already hold their entries.
            Initialize();
            CreateSelector();
            CreateAdjuster();

            // Reads columns until the end marker and assigns each known one to its field; geometry
            // fields that are not stored stay at their Initialize values until recomputed below.
            DeSerializeData(dataReader);

            // A stored inheritance data set replaces the one from Initialize, so its
            // back-reference to the owning item is pointed at this instance again.
            _inheritanceDataSet.Item = this;

            // Spin point, bounds, selectors and adjusters are all derived from the restored
            // rectangle and angle, since none of them are written to the stream.
            SetSpinPoint();
            UpdateBounds();
            UpdateSelector();
            // Attaching the handler only now means it goes onto the restored data set rather than
            // the default one that deserialization discarded.
            SetEventHandle();
            UpdateAdjuster();
        }

        /// <summary>
        /// シリアル化したデータから描画アイテムクラスを初期化して、クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="info">デシリアライズに必要なデータ</param>
        /// <param name="context">転送先のシリアライズ ストリームに関するコンテキスト</param>
        public DrawItemBase(SerializationInfo info, StreamingContext context)
        {
            // The same sequence as the IDataReader constructor; only the reader differs, wrapping
            // the SerializationInfo.
            Initialize();
            CreateSelector();
            CreateAdjuster();

            DeSerializeData(SerializerFactory.CreateObjectDataReader(info));
            
            _inheritanceDataSet.Item = this;

            SetSpinPoint();
            UpdateBounds();
            UpdateSelector();
            SetEventHandle();
            UpdateAdjuster();
        }

        #endregion コンストラクタ(public)

        #region コンストラクタ実装処理(protected)
        /// <summary>
        /// アイテムの初期化予約語です。
        /// </summary>
        protected virtual void Initialize()
        {
            // Every field is reset here, including the drag snapshot. The lists and status objects
            // created in this method are what CreateSelector, CreateAdjuster and the constructors
            // rely on next.
            this._name = string.Empty;
            this._parent = null;
            // A new item starts at the origin with a 5 by 5 size, so its spin point and bounds are
            // non-empty from the start.
            this._itemRect = new RectangleF(0, 0, 5, 5);

            this._angle = 0f;

            this._lock = false;
            this._visible = true;

            this._selectorList = new System.Collections.Generic.List<Selector>();
            this._adjusterList = new System.Collections.Generic.List<IAdjuster>();

            this._isEditing = false;
            this._isTextEditing = false;

            this._canCustomEdit = false;
            this._canTextEdit = false;

            // The status objects hold the same list references as the fields; the SelectorList and
            // AdjusterList setters keep the two in step.
            this._selectorStatus = new SelectorStatus(_selectorList);
            this._adjusterStatus = new AdjusterStatus(_adjusterList);
            this._inheritanceDataSet = new InheritanceDataSet(this, InheritanceStatus.None,
                InheritanceFillDataSet.None, InheritanceLineDataSet.None, InheritanceDrawDataSet.None,
                InheritanceTextDataSet.None, InheritanceImageDataSet.None);//親を記憶させたいので this を渡す
            // Free is also the value the ItemMoveStyle property declares as its default.
            this._itemMoveStyle = ItemMoveStyle.Free;

            this._tag = null;

            // The drag snapshot starts empty and the moving flag false, so Save conversions fall
            // through to the live conversions until a drag begins.
            this._adjusterMoveFlag = false;
            this._saveItemRect = RectangleF.Empty;
            this._saveItemBounds = System.Drawing.RectangleF.Empty;
            this._saveAngle = 0f;
            this._saveMoveAdjuster = null;
            this._saveAdjusterSpinPoint = PointF.Empty;
            this._saveSelectedItemRect = RectangleF.Empty;
        }

        /// <summary>
        /// 一部の内包物にイベント ハンドラを設定します。
        /// </summary>
        protected virtual void SetEventHandle()
        {
            // The handler is added with +=, so each call subscribes once more; the constructors
            // call it once per data set, and the InheritanceDataSet setter moves it when the data
            // set is replaced.
            _inheritanceDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(inheritanceDataSet_PropertyChanged);
        }

        #endregion コンストラクタ実装処理(protected)

        #region デストラクタ
        /// <summary>
        /// DrawItemBase クラスの Finalize メソッドです。
        /// </summary>
        ~DrawItemBase()
        {
            // The finalizer passes false, so adjusters and selectors are not disposed from here;
            // only the references are dropped.
            Dispose(false);
        }

        #endregion デストラクタ

        #region 継承先向けイベント発生メソッドフィールド(protected)

        #region シリアライズ
        /// <summary>
        /// シリアライズイベントを発生させます。
        /// </summary>
        /// <param name="e">SerializeEventArgs</param>
        protected virtual void OnSerialize(SerializeEventArgs e)
        {
            //--------------------
            // ビルトイン
            e.Writer.Write(16711937, _name);
            // Column IDs are fixed and must match the cases in OnDeSerialize. The reader
            // dispatches on the ID, so the order of these writes does not matter to it. _itemID
            // and _tag are not written, which is why Clone copies them separately.
            e.Writer.Write(16711938, _angle);
            e.Writer.Write(16711939, _itemRect);
            e.Writer.Write(16711940, _lock);
            e.Writer.Write(16711952, _canCustomEdit);
            e.Writer.Write(16711953, _canTextEdit);
            e.Writer.Write(16711954, _visible);
            // Selector and adjuster state each travel as one int from GetStatus and are restored
            // with SetStatus.
            e.Writer.Write(16711959, _selectorStatus.GetStatus());
            e.Writer.Write(16711960, _adjusterStatus.GetStatus());
            // The whole inheritance data set is written as a single custom value and read back
            // with GetCustomValue.
            e.Writer.Write(16711961, _inheritanceDataSet);
            // The enum is stored as its int value and cast back on reading.
            e.Writer.Write(16711955, (int)_itemMoveStyle);

            //--------------------
            // ユーザー
            if (this.Serialize != null) { this.Serialize(this, e); }
        }

        /// <summary>
        /// デシリアライズイベントを発生させます。
        /// </summary>
        /// <param name="e">DeSerializeEventArgs</param>
        protected virtual void OnDeSerialize(DeSerializeEventArgs e)
        {
            // Called once per column. An ID not listed here is ignored by the switch, and every
            // column, built-in or not, is then passed to the DeSerialize event below, so subclass
            // columns reach their handlers unchanged.
            switch (e.Column.ColumnID)
            {
                //--------------------
                // ビルトイン
                case 16711937:
                    _name = e.Value.GetStringValue(); break;
                case 16711938:
                    _angle = e.Value.GetFloatValue(); break;
                case 16711939:
                    _itemRect = e.Value.GetRectangleFValue(); break;
                case 16711940:
                    _lock = e.Value.GetBoolValue(); break;
                case 16711952:
                    _canCustomEdit = e.Value.GetBoolValue(); break;
                case 16711953:
                    _canTextEdit = e.Value.GetBoolValue(); break;
                case 16711954:
                    _visible = e.Value.GetBoolValue(); break;
                case 16711959:
                    _selectorStatus.SetStatus(e.Value.GetIntValue()); break;
                case 16711960:
                    _adjusterStatus.SetStatus(e.Value.GetIntValue()); break;
                case 16711961:
                    // The restored data set replaces the field directly, bypassing the
                    // InheritanceDataSet setter, so no PropertyChanged event or handler move
                    // happens here; the constructors re-attach it afterwards.
                    _inheritanceDataSet = (e.Value.GetCustomValue() as InheritanceDataSet); break;
                case 16711955:
                    _itemMoveStyle = (ItemMoveStyle)e.Value.GetIntValue(); break;
            }

            //--------------------
            // ユーザー
            if (this.DeSerialize != null) { this.DeSerialize(this, e); }
        }

        #endregion シリアライズ
        #endregion 継承先向けイベント発生メソッドフィールド(protected)

        #region 内蔵処理メソッドフィールド(protected)
        #region DataID
        /// <summary>
        /// シリアライズ記述予約語です。
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Wraps the SerializationInfo in a writer, so this path and SerializeData share
            // OnSerialize and the same column IDs.
            IDataWriter dw = SerializerFactory.CreateObjectDataWriter(info);
            SerializeEventArgs args = new SerializeEventArgs(dw);
            this.OnSerialize(args);
        }

        /// <summary>
        /// データセットをファイルに記録する予約語です。
        /// </summary>
        /// <param name="dw">記録する為に必要なデータを実装したクラス</param>
        public virtual void SerializeData(IDataWriter dw)
        {
            // File saving goes through the same OnSerialize as GetObjectData, only with a
            // caller-supplied writer.
            SerializeEventArgs args = new SerializeEventArgs(dw);
            this.OnSerialize(args);
        }

        /// <summary>
        /// データセットを復元する予約語です。
        /// </summary>
        /// <param name="dr">復元する為に必要なデータを実装したクラス</param>
        public virtual void DeSerializeData(IDataReader dr)
        {
            // Reads until the reader runs out, reports an error, or yields a column with ID 0,
            // which ends this item's data; anything after that marker is left unread in the
            // reader.
            while (dr.Read())
            {
                // On an error the loop stops quietly; fields read so far keep their values and the
                // rest keep their Initialize defaults.
                if (dr.HasError) { break; }

                if (dr.CurrentColumn.ColumnID == 0)
                {//ColumnID無し = END
                    return;
                }
                else
                {
                    // A column with a null value is skipped entirely and reaches neither
                    // OnDeSerialize nor the DeSerialize event.
                    if (dr.CurrentValue != null)
                    {
                        DeSerializeEventArgs ev = new DeSerializeEventArgs(dr.CurrentColumn, dr.CurrentValue);
                        this.OnDeSerialize(ev);
                    }
                }
            }
        }
        #endregion DataID
        #endregion 内蔵処理メソッドフィールド(protected)
    }
}
