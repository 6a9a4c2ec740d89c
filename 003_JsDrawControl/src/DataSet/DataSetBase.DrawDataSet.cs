/*
 * Bundles a LineDataSet and a FillDataSet into one drawing style and keeps this object subscribed
 * to each child's PropertyChanged event. Every path that replaces a child (Initialize, the
 * setters, and loading, which goes through the setters) detaches the handler from the old child
 * first. The object is stored over two channels, its own column stream and a child buffer. Both
 * use the LineDataSetColumn and FillDataSetColumn IDs and skip null children on write.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using JsDrawControl.UITypeEditor;
using System.Drawing.Design;
using JsDrawControl.Util;
using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// 描画データセット
	/// </summary>
	/// <remarks>
	/// ライン、塗りつぶし、文字列情報の塊
	/// </remarks>
	[Serializable]
	[Editor(typeof(DrawDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DrawDataSet : DataSetBase
	{
		/// <summary>
		/// Assign these through the setters: a direct field write would leave the handler on the
		/// old child and none on the new one.
		/// </summary>
		private LineDataSet _lineDataSet;
		private FillDataSet _fillDataSet;

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DrawDataSet()
		{ }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="lineDataSet"></param>
		/// <param name="fillDataSet"></param>
		public DrawDataSet(LineDataSet lineDataSet, FillDataSet fillDataSet) : this()
		{
			// The setters hook this object's handlers onto the given children; either may be null.
			LineDataSet = lineDataSet;
			FillDataSet = fillDataSet;
		}

		public DrawDataSet(IDataReader dataReader) : 
			base(dataReader)
		{
			
		}

		/// <summary>
		/// デシリアナイザコンストラクタ
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected DrawDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{

		}
		#endregion

		/// <summary>
		/// Detaches from any existing child before replacing it with a default one, so a discarded
		/// child no longer reports to this instance.
		/// </summary>
		protected override void Initialize()
		{
			if (_lineDataSet != null)
			{
				_lineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(LineDataSet_PropertyChanged);
			}

			_lineDataSet = new LineDataSet();

			_lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(LineDataSet_PropertyChanged);

			if (_fillDataSet != null)
			{
				_fillDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(FillDataSet_PropertyChanged);
			}

			_fillDataSet = new FillDataSet();

			_fillDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(FillDataSet_PropertyChanged);
		}

		#region インプリメント
		[Category("DataSet"),
		Description("ラインのデータセット"),
		Editor(typeof(LineDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual LineDataSet LineDataSet
		{
			get { return _lineDataSet; }
			set
			{
				// No change event is raised for the swap itself; null is stored as is and gets no
				// handler.
				if (_lineDataSet != null)
				{
					_lineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(LineDataSet_PropertyChanged);
				}

				_lineDataSet = value;

				if (_lineDataSet != null)
				{
					_lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(LineDataSet_PropertyChanged);
				}
			}
		}

		[Category("DataSet"),
		Description("塗りつぶしのデータセット"),
		Editor(typeof(FillDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual FillDataSet FillDataSet
		{
			get { return _fillDataSet; }
			set
			{
				if (_fillDataSet != null)
				{
					_fillDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(FillDataSet_PropertyChanged);
				}

				_fillDataSet = value;

				if (_fillDataSet != null)
				{
					_fillDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(FillDataSet_PropertyChanged);
				}
			}
		}

		/// <summary>
		/// Attaches handlers to each non-null child as it stands, without detaching anything first.
		/// </summary>
		public override void PostConstructor()
		{
			if (_lineDataSet != null)
			{
				_lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(LineDataSet_PropertyChanged);
			}

			if (_fillDataSet != null)
			{
				_fillDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(FillDataSet_PropertyChanged);
			}
		}
		#endregion

		#region シリアライズ・デシリアライズ

		/// <summary>
		/// Base columns come first; a null child writes no column, so on load that property keeps
		/// its prior value.
		/// </summary>
		protected override void OnSerialize(SerializeEventArgs e)
		{
			base.OnSerialize(e);

			if (_lineDataSet != null)
			{
				e.Writer.Write(DataColumn.LineDataSetColumn, _lineDataSet);
			}

			if (_fillDataSet != null)
			{
				e.Writer.Write(DataColumn.FillDataSetColumn, _fillDataSet);
			}
		}

		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			// Child columns are cast back and assigned through the setters so handlers are
			// rewired; other columns go to the base.
			switch (e.Column.ColumnID)
			{
				case (int)DataColumn.LineDataSetColumn :
					LineDataSet = (LineDataSet)e.Value.GetObjectBuffer();
					break;
				case (int)DataColumn.FillDataSetColumn :
					FillDataSet = (FillDataSet)e.Value.GetObjectBuffer();
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}
		#endregion

		protected override bool OnReadChildBuffer(DeSerializeEventArgs e)
		{
			// Unlike OnDeSerialize this keys on the cell's ObjectColumnID, ignores unknown columns
			// instead of passing them to the base, and always returns true.
			switch (e.Dr.Cell.ObjectColumnID)
			{
				case (int)DataColumn.LineDataSetColumn :
					LineDataSet = (LineDataSet)e.Value.GetObjectBuffer();
					break; 
				case (int)DataColumn.FillDataSetColumn :
					FillDataSet = (FillDataSet)e.Value.GetObjectBuffer();
					break;
				default:
					break;
			}

			return true;
		}

		protected override void OnWriteChildBuffer(WriteChildDataRowEventArgs e)
		{
			if (_lineDataSet != null)
			{
				e.Buffer.Write(DataColumn.LineDataSetColumn, _lineDataSet);
			}

			if (_fillDataSet != null)
			{
				e.Buffer.Write(DataColumn.FillDataSetColumn, _fillDataSet);
			}
		}


	
		#region Object共通操作のオーバーライド

		public override bool Equals(object obj)
		{
			// The is test lets derived instances compare equal when their children match;
			// base-class state is not compared.
			if (!(obj is DrawDataSet))
			{
				return false;
			}

			DrawDataSet d = (DrawDataSet)obj;

			// Compares both children by value; two null children count as equal.
			return object.Equals(_lineDataSet, d._lineDataSet) && object.Equals(_fillDataSet, d._fillDataSet);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Doubled braces print literal braces; a null child formats as empty text.
			return string.Format("{{LineDataSet={0},FillDataSet={1}}}",
				_lineDataSet, _fillDataSet);
		}

		#endregion

		/// <summary>
		/// Only the line child sets the margin; without one the result is MarginsF.Empty.
		/// </summary>
		public override MarginsF GetMargin()
		{
			if (_lineDataSet != null)
			{ 
				return _lineDataSet.GetMargin();
			}
			return MarginsF.Empty;
		}
	}
}
