/*
 * Holds a brush description (fore color, back color and BrushStyle) and turns it into a Brush
 * through DrawUtil.CreateFillBrush. The three setters raise PropertyChanged with old and new
 * values in DataBox only on a real change, which is what owners such as DrawDataSet subscribe to.
 * OnSerialize and OnDeSerialize store the values under three fixed column IDs, and loading writes
 * the fields directly, so it raises no change events.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using JsDrawControl;
using JsDrawControl.UITypeEditor;
using JsDrawControl.Util;
using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// Fill情報
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Editor(typeof(FillDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class FillDataSet : DataSetBase, ICloneable
	{
		/// <summary>
		/// Initialize sets these to White, Gray and Solid, matching the DefaultValue attributes on
		/// the properties.
		/// </summary>
		private Color _foreColor;
		private Color _backColor;
		private BrushStyle _style;
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FillDataSet()
		{ }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FillDataSet(Color foreColor, Color backColor, BrushStyle brushStyle)
		{
			_foreColor = foreColor;
			_backColor = backColor;
			_style = brushStyle;
		}

		public FillDataSet(IDataReader dataReader)
			: base(dataReader)
		{
		}

		public FillDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{

		}


		#endregion


		protected override void Initialize()
		{
			_foreColor = Color.White;
			_backColor = Color.Gray;
			_style = BrushStyle.Solid;
		}

		/// <summary>
		/// ブラシの前面色
		/// </summary>
		[Category("ブラシ"),
		Description("ブラシの前面色を取得または設定します。"),
		DefaultValue(typeof(Color), "White")]
		public virtual Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				// The old value is kept so listeners get both sides; assigning the current value
				// raises nothing.
				if (_foreColor != value)
				{
					Color tmp = _foreColor;
					_foreColor = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"ForeColor", new DataBox(value), new DataBox(tmp)));
				}
			}
		}

		/// <summary>
		/// ブラシの背面色
		/// </summary>
		[Category("ブラシ"),
		Description("ブラシの背面色を取得または設定します。"),
		DefaultValue(typeof(Color), "Gray")]
		public virtual Color BackColor
		{
			get { return _backColor; }
			set
			{
				if (_backColor != value)
				{
					Color tmp = _backColor;
					_backColor = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"BackColor", new DataBox(value), new DataBox(tmp)));
				}
			}
		}

		/// <summary>
		/// 塗りつぶしのスタイル
		/// </summary>
		[Category("ブラシ"),
		Description("塗りつぶしのスタイルを取得または設定します。"),
		DefaultValue(typeof(BrushStyle), "Solid"),
		Editor(typeof(BrushStyleUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual BrushStyle Style
		{
			get { return _style; }
			set
			{
				if (_style != value)
				{
					BrushStyle tmp = _style;
					_style = value;

					// The values are boxed as int.
					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"Style", new DataBox((int)value), new DataBox((int)tmp)));
				}
			}
		}

		/// <summary>
		/// シリアライズ用
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Adds no fields of its own to the SerializationInfo.
			base.GetObjectData(info, context);
		}

		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is FillDataSet))
			{
				return false;
			}

			FillDataSet f = (FillDataSet)obj;

			// The other side is read through its virtual properties, so a derived getter override
			// affects the result; base-class state is not compared.
			return _foreColor.Equals(f.ForeColor) && 
						_backColor.Equals(f.BackColor) &&
						_style.Equals(f.Style);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#region ICloneable メンバ

		/// <summary>
		/// Copies only the three brush values, through the value constructor.
		/// </summary>
		public virtual object Clone()
		{
			FillDataSet f = new FillDataSet(_foreColor, _backColor, _style);
			
			return f;
		}

		#endregion

		public override string ToString()
		{
			// For the defaults this gives {ForeColor=Color [White],BackColor=Color
			// [Gray],Style=Solid}.
			return string.Format("{{ForeColor={0},BackColor={1},Style={2}}}",
				_foreColor, _backColor, _style);
		}

		#region メソッド（ブラシの作成）
		/// <summary>
		/// Brushを作成する
		/// </summary>
		/// <returns></returns>
		public virtual Brush CreateBrush(RectangleF fillBounds)
		{
			return DrawUtil.CreateFillBrush(_style, _foreColor, _backColor, fillBounds);
		}
		#endregion

		#region シリアライズ・デシリアライズ

		protected override void OnSerialize(SerializeEventArgs e)
		{
			// The style is stored as its int value; each ID here must match a case in
			// OnDeSerialize or that value is skipped on load.
			base.OnSerialize(e);

			e.Writer.Write(16711713, _foreColor);
			e.Writer.Write(16711714, _backColor);
			e.Writer.Write(16711715, (int)_style);
		}

		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			// Unknown IDs fall through to the base class.
			switch (e.Column.ColumnID)
			{
				case 16711713:
					_foreColor = e.Value.GetColorValue();
					break;
				case 16711714:
					_backColor = e.Value.GetColorValue();
					break;
				case 16711715:
					_style = (BrushStyle)e.Value.GetIntValue();
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}

		#endregion

		/// <summary>
		/// Always empty, so within a DrawDataSet only the line child sets the margin.
		/// </summary>
		public override MarginsF GetMargin()
		{
			return MarginsF.Empty;
		}
	}
}
