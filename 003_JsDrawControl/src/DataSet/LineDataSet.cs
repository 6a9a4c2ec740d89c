/*
 * Holds a line's width, color, dash style and end cap, and turns them into a GDI+ Pen or a margin.
 * Each setter raises PropertyChanged with the new and old values, but only when the value really
 * changes. The four values round-trip through the DataSetBase serialize flow under fixed column
 * IDs, and unknown IDs are passed to the base. Clone, which InheritanceDataSet uses to build
 * resolved copies, rebuilds the object from the four values.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using JsDrawControl.UITypeEditor;
using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// Line情報
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Editor(typeof(LineDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class LineDataSet : DataSetBase, ICloneable
	{
		private float _width;
		private Color _color;
		private PenStyle _style;
		private PenCap _cap;

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LineDataSet()
		{ }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="width">線幅</param>
		/// <param name="color">線色</param>
		/// <param name="style">線種</param>
		/// <param name="cap">線端形状</param>
		public LineDataSet(float width, Color color, PenStyle style, PenCap cap)
		{
			// The implicit base() call has already run Initialize, so these assignments replace
			// the defaults. Setting the fields directly raises no events.
			_width = width;
			_color = color;
			_style = style;
			_cap = cap;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LineDataSet(IDataReader dataReader)
			: base(dataReader)
		{
		}

		/// <summary>
		/// デシリアライズ用コンストラクタ
		/// </summary>
		public LineDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		/// <summary>
		/// 既定値：幅 1 の黒の実線、丸い線端
		/// </summary>
		protected override void Initialize()
		{
			// These values match the DefaultValue attributes on the four properties.
			_width = 1f;
			_color = Color.Black;
			_style = PenStyle.Solid;
			_cap = PenCap.Round;
		}

		/// <summary>
		/// 線幅
		/// </summary>
		[Category("ライン"),
		Description("線幅を取得または設定します。"),
		DefaultValue(1f)]
		public virtual float Width
		{
			get { return _width; }
			set
			{
				// Setting the current width raises nothing. NaN never equals itself, so assigning
				// NaN raises the event on every set.
				if (_width != value)
				{
					float tmp = _width;
					_width = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"Width", new DataBox(value), new DataBox(tmp)));
				}
			}
		}

		/// <summary>
		/// 線色
		/// </summary>
		[Category("ライン"),
		Description("線色を取得または設定します。"),
		DefaultValue(typeof(Color), "Black")]
		public virtual Color Color
		{
			get { return _color; }
			set
			{
				// Color equality also compares how the color was made. A named Black and an
				// ARGB-built black therefore count as different and raise the event.
				if (_color != value)
				{
					Color tmp = _color;
					_color = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"Color", new DataBox(value), new DataBox(tmp)));
				}
			}
		}

		/// <summary>
		/// 線種
		/// </summary>
		[Category("ライン"),
		Description("線種を取得または設定します。"),
		DefaultValue(typeof(PenStyle), "Solid"),
		Editor(typeof(PenStyleUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual PenStyle Style
		{
			get { return _style; }
			set
			{
				if (_style != value)
				{
					PenStyle tmp = _style;
					_style = value;

					// 列挙値は int で渡します（OnSerialize と同じ形）。
					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"Style", new DataBox((int)value), new DataBox((int)tmp)));
				}
			}
		}

		/// <summary>
		/// 線端形状
		/// </summary>
		[Category("ライン"),
		Description("線端形状を取得または設定します。"),
		DefaultValue(typeof(PenCap), "Round"),
		Editor(typeof(PenCapUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual PenCap Cap
		{
			get { return _cap; }
			set
			{
				if (_cap != value)
				{
					PenCap tmp = _cap;
					_cap = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"Cap", new DataBox((int)value), new DataBox((int)tmp)));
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
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// 幅・色・線種・線端が等しければ等値とします。
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is LineDataSet))
			{
				return false;
			}

			LineDataSet l = (LineDataSet)obj;

			// This uses the same Color equality as the setter, so a named color and an ARGB color
			// with the same value make two datasets unequal.
			return _width.Equals(l.Width) &&
						_color.Equals(l.Color) &&
						_style.Equals(l.Style) &&
						_cap.Equals(l.Cap);
		}

		/// <summary>
		/// 基底のハッシュを使います（FillDataSet と同じ）。
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#region ICloneable メンバ

		/// <summary>
		/// 4つの値から新しいデータセットを作成します。イベントのリスナーは引き継ぎません。
		/// </summary>
		public virtual object Clone()
		{
			// The four-argument constructor runs Initialize and then overwrites every field, so
			// nothing from the defaults survives in the copy.
			return new LineDataSet(_width, _color, _style, _cap);
		}

		#endregion

		public override string ToString()
		{
			return string.Format("{{Width={0},Color={1},Style={2},Cap={3}}}",
				_width, _color, _style, _cap);
		}

		#region メソッド（ペンの作成）
		/// <summary>
		/// Penを作成する
		/// </summary>
		/// <returns></returns>
		public virtual Pen CreatePen()
		{
			// Uses the stored width. The overload lets callers draw with another width while
			// keeping the same color, style and cap.
			return CreatePen(_width);
		}

		/// <summary>
		/// 線幅を指定してPenを作成する
		/// </summary>
		/// <param name="width">線幅</param>
		/// <returns></returns>
		public virtual Pen CreatePen(float width)
		{
			// PenStyle と DashStyle、PenCap と LineCap は同じ数値です。
			Pen pen = new Pen(_color, width);
			pen.DashStyle = (DashStyle)_style;
			// The same cap is applied to both the start and the end of the line.
			pen.StartCap = (LineCap)_cap;
			pen.EndCap = (LineCap)_cap;
			// Each call creates a new Pen, which holds a GDI+ resource. The caller owns it and
			// should dispose it.
			return pen;
		}
		#endregion

		#region シリアライズ・デシリアライズ

		protected override void OnSerialize(SerializeEventArgs e)
		{
			base.OnSerialize(e);

			// These IDs must match the cases in OnDeSerialize. An ID that no case matches is
			// passed to the base and ignored, so the field keeps its Initialize default.
			e.Writer.Write(16711697, _width);
			e.Writer.Write(16711698, _color);
			e.Writer.Write(16711699, (int)_style);
			e.Writer.Write(16711700, (int)_cap);
		}

		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			switch (e.Column.ColumnID)
			{
				case 16711697:
					// Fields are assigned directly, so restoring raises no PropertyChanged.
					_width = e.Value.GetFloatValue();
					break;
				case 16711698:
					_color = e.Value.GetColorValue();
					break;
				case 16711699:
					_style = (PenStyle)e.Value.GetIntValue();
					break;
				case 16711700:
					_cap = (PenCap)e.Value.GetIntValue();
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}

		#endregion

		/// <summary>
		/// 線幅の半分が図形の範囲の外へはみ出します。
		/// </summary>
		public override MarginsF GetMargin()
		{
			// Half the width sticks out because the stroke is centered on the path. Example: width
			// 3 gives 1.5 on every side.
			float half = _width / 2f;
			return new MarginsF(half, half, half, half);
		}
	}
}
