/*
 * Combines a line data set and a fill data set into one drawing style. Changes inside either child
 * are re-raised as this object's own PropertyChanged, with the name prefixed "LineDataSet." or
 * "FillDataSet.". Each property setter moves the forwarding handler from the old child to the new
 * one, then raises a change event that carries the new and old values boxed in DataBox.
 * Serialization writes both children under fixed column IDs, and deserialization puts each back by
 * matching that ID. Clone copies both children and builds the copy through the two-argument
 * constructor, so the copy forwards events only from its own children.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using JsDrawControl;
using JsDrawControl.IO;
using JsDrawControl.UITypeEditor;

namespace JsDrawControl.DataSet {
    /// <summary>
    /// Editor makes property-grid editing use DrawDataSetUITypeEditor. ExpandableObjectConverter
    /// lets the grid expand the two child sets in place.
    /// </summary>
    [Serializable, Editor(typeof(DrawDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(ExpandableObjectConverter))]
    public class DrawDataSet : DataSetBase, ICloneable {
        /// <summary>
        /// These IDs are the keys under which OnSerialize writes each child and by which
        /// OnDeSerialize picks the target field. They must stay distinct and unchanged, or
        /// previously written data lands in the wrong field or is skipped.
        /// </summary>
        private const int LineDataSetColumnID = 16711945;
        private const int FillDataSetColumnID = 16711745;

        /// <summary>
        /// Either field may hold null. Equals, Clone, ToString and both setters test for null
        /// before using it.
        /// </summary>
        private LineDataSet _lineDataSet;
        private FillDataSet _fillDataSet;

        public DrawDataSet() : base() { }
        /// <summary>
        /// Initialize creates default line and fill sets that are then replaced by the arguments
        /// before SetEventHandle runs, so handlers attach only to the passed sets. Either argument
        /// may be null; no handler is attached for a null set.
        /// </summary>
        public DrawDataSet(LineDataSet lineDataSet, FillDataSet fillDataSet) {
            this.Initialize();
            _lineDataSet = lineDataSet;
            _fillDataSet = fillDataSet;
            this.SetEventHandle();
        }
        public DrawDataSet(IDataReader dataReader) : base(dataReader) { }
        public DrawDataSet(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Overrides the base hook to give fresh, empty default children.
        /// </summary>
        protected override void Initialize() {
            _lineDataSet = new LineDataSet();
            _fillDataSet = new FillDataSet();
        }
        /// <summary>
        /// Skips a null set; called after construction, before any property setter
        /// has run.
        /// </summary>
        protected override void SetEventHandle() {
            if(_lineDataSet != null) _lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
            if(_fillDataSet != null) _fillDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(fillDataSet_PropertyChanged);
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~DrawDataSet() {
            this.Dispose(false);
        }

        /// <summary>
        /// 枠を描画するラインデータセットを取得または設定します。
        /// </summary>
        [Category("描画"), Description("枠を描画するラインデータセットを取得または設定します。")]
        public virtual LineDataSet LineDataSet {
            get { return _lineDataSet; }
            set {
                // A change is detected with Equals, not by reference. If the new value equals the
                // current one, for example a clone with identical settings, nothing is swapped, no
                // event fires and the current instance keeps its subscription.
                if(_lineDataSet == null ? value != null : !_lineDataSet.Equals(value)) {
                    if(_lineDataSet != null) {
                        // Removing with a newly created delegate works because delegate removal
                        // matches by target object and method, not by delegate instance.
                        _lineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
                    }
                    LineDataSet oldValue = _lineDataSet;
                    _lineDataSet = value;
                    if(_lineDataSet != null) {
                        _lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
                    }
                    // The event is raised only after the swap and re-subscription, so a handler
                    // that reads LineDataSet sees the new value.
                    this.OnPropertyChanged(new DataSetPropertyChangedEventArgs("LineDataSet", new DataBox(value), new DataBox(oldValue)));
                }
            }
        }
        /// <summary>
        /// 内部の塗りつぶしデータセットを取得または設定します。
        /// </summary>
        [Category("描画"), Description("内部の塗りつぶしデータセットを取得または設定します。")]
        public virtual FillDataSet FillDataSet {
            get { return _fillDataSet; }
            set {
                // Follows the same Equals test, handler swap and event order as the LineDataSet
                // setter.
                if(_fillDataSet == null ? value != null : !_fillDataSet.Equals(value)) {
                    if(_fillDataSet != null) {
                        _fillDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(fillDataSet_PropertyChanged);
                    }
                    FillDataSet oldValue = _fillDataSet;
                    _fillDataSet = value;
                    if(_fillDataSet != null) {
                        _fillDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(fillDataSet_PropertyChanged);
                    }
                    this.OnPropertyChanged(new DataSetPropertyChangedEventArgs("FillDataSet", new DataBox(value), new DataBox(oldValue)));
                }
            }
        }

        /// <summary>
        /// Adds nothing beyond the base class. The two children are written in OnSerialize.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }

        public override bool Equals(object obj) {
            if(obj == null || obj is DrawDataSet == false) return false;
            DrawDataSet target = obj as DrawDataSet;
            // While this line set is non-null, both children must match by their own Equals, and a
            // null fill matches only a null fill.
            if(_lineDataSet != null) {
                if(!_lineDataSet.Equals(target.LineDataSet)) {
                    return false;
                }
                if(_fillDataSet == null) {
                    return target.FillDataSet == null;
                }
                return _fillDataSet.Equals(target.FillDataSet);
            } else {
                return target.LineDataSet == null;
            }
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Makes a deep copy: each non-null child is cloned and a null child stays null. Passing
        /// the clones to the two-argument constructor attaches the handlers to the copies, so later
        /// edits to the original's children do not raise events on the clone.
        /// </summary>
        public virtual object Clone() {
            LineDataSet line = null;
            if(_lineDataSet != null) {
                line = _lineDataSet.Clone() as LineDataSet;
            }
            FillDataSet fill = null;
            if(_fillDataSet != null) {
                fill = _fillDataSet.Clone() as FillDataSet;
            }
            return new DrawDataSet(line, fill);
        }
        public override string ToString() {
            return string.Format("{{LineDataSet={0},FillDataSet={1}}}",
                _lineDataSet == null ? "<null>" : _lineDataSet.ToString(),
                _fillDataSet == null ? "<null>" : _fillDataSet.ToString()
            );
        }

        /// <summary>
        /// The base data is written first, then the two children under their column IDs.
        /// </summary>
        protected override void OnSerialize(SerializeEventArgs e) {
            base.OnSerialize(e);
            e.Writer.Write(LineDataSetColumnID, _lineDataSet);
            e.Writer.Write(FillDataSetColumnID, _fillDataSet);
        }
        /// <summary>
        /// The fields are assigned directly, not through the setters, so no PropertyChanged is
        /// raised while reading. Columns with any other ID are ignored.
        /// </summary>
        protected override void OnDeSerialize(DeSerializeEventArgs e) {
            switch(e.Column.ColumnID) {
                case LineDataSetColumnID:
                    _lineDataSet = (LineDataSet)e.Value.GetCustomValue();
                    break;
                case FillDataSetColumnID:
                    _fillDataSet = (FillDataSet)e.Value.GetCustomValue();
                    break;
            }
        }

        /// <summary>
        /// Example: if the fill child raises "ForeColor", this object raises
        /// "FillDataSet.ForeColor" with the same new and old values.
        /// </summary>
        protected virtual void fillDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e) {
            this.OnPropertyChanged(new DataSetPropertyChangedEventArgs("FillDataSet." + e.PropertyName, e.NewValue, e.OldValue));
        }
        protected virtual void lineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e) {
            this.OnPropertyChanged(new DataSetPropertyChangedEventArgs("LineDataSet." + e.PropertyName, e.NewValue, e.OldValue));
        }

        /// <summary>
        /// The margin comes only from the line set. The fill set does not affect it.
        /// </summary>
        public override MarginsF GetMargin() {
            return _lineDataSet.GetMargin();
        }

        #region IDisposable メンバ
        protected bool disposed = false;
        public void Dispose() {
            this.Dispose(true);
            // このオブジェクトのファイナライザを実行しないようにGCに要請
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only drops the references to the two children and does not call anything on them. The
        /// flag is set on every call.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(!this.disposed) {
                _lineDataSet = null;
                _fillDataSet = null;
            }
            disposed = true;
        }

        #endregion
    }
}
