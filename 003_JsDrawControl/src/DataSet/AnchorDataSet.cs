/*
 * Holds the decoration drawn at a line's start and end points: a shape, and a size given as a
 * multiple of the line width. Each setter raises PropertyChanged with the new and old values, but
 * only when the value really changes. The two values are written and read back under fixed column
 * IDs through the DataSetBase serialize flow. GetMargin(float) turns the size into how far the
 * anchor reaches past the line for a given width.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// 線の始点・終点のアンカー（線端の飾り）情報
	/// </summary>
	/// <remarks>
	/// Size は線幅に対する倍率です（GDI+ のカスタム線端と同じ扱い）。
	/// </remarks>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AnchorDataSet : DataSetBase
	{
		private AnchorStyle _style;
		private float _size;

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AnchorDataSet()
		{ }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AnchorDataSet(IDataReader dataReader)
			: base(dataReader)
		{
		}

		/// <summary>
		/// デシリアライズ用コンストラクタ
		/// </summary>
		public AnchorDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		/// <summary>
		/// 既定値：アンカーなし、大きさは線幅の 5 倍
		/// </summary>
		protected override void Initialize()
		{
			_style = AnchorStyle.None;
			// 5 matches DefaultValue(5f) on Size, so the property grid treats the initial value as
			// the default.
			_size = 5f;
		}

		/// <summary>
		/// アンカーの形状
		/// </summary>
		[Category("アンカー"),
		Description("アンカーの形状を取得または設定します。"),
		DefaultValue(typeof(AnchorStyle), "None")]
		public virtual AnchorStyle Style
		{
			get { return _style; }
			set
			{
				if (_style != value)
				{
					AnchorStyle tmp = _style;
					_style = value;

					// The enum goes into DataBox as int, the same form OnSerialize writes.
					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"Style", new DataBox((int)value), new DataBox((int)tmp)));
				}
			}
		}

		/// <summary>
		/// アンカーの大きさ（線幅に対する倍率）
		/// </summary>
		[Category("アンカー"),
		Description("アンカーの大きさを線幅に対する倍率で取得または設定します。"),
		DefaultValue(5f)]
		public virtual float Size
		{
			get { return _size; }
			set
			{
				if (_size != value)
				{
					float tmp = _size;
					_size = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs(
					"Size", new DataBox(value), new DataBox(tmp)));
				}
			}
		}

		/// <summary>
		/// 形状と大きさが等しければ等値とします。
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is AnchorDataSet))
			{
				return false;
			}

			AnchorDataSet a = (AnchorDataSet)obj;

			return _style.Equals(a.Style) && _size.Equals(a.Size);
		}

		/// <summary>
		/// 基底のハッシュを使います（FillDataSet と同じ）。
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#region シリアライズ・デシリアライズ

		protected override void OnSerialize(SerializeEventArgs e)
		{
			base.OnSerialize(e);

			// These two IDs must match the cases in OnDeSerialize. An ID that no case matches
			// falls through to the base and is ignored, leaving the Initialize default in place.
			e.Writer.Write(16711729, (int)_style);
			e.Writer.Write(16711730, _size);
		}

		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			switch (e.Column.ColumnID)
			{
				case 16711729:
					// Fields are set directly rather than through the properties, so restoring
					// raises no PropertyChanged.
					_style = (AnchorStyle)e.Value.GetIntValue();
					break;
				case 16711730:
					_size = e.Value.GetFloatValue();
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}

		#endregion

		/// <summary>
		/// 線幅を含まないため、アンカーだけではマージンを持ちません。GetMargin(float) を使います。
		/// </summary>
		public override MarginsF GetMargin()
		{
			// With width 0 the product is 0. A styled anchor therefore gives four zero margins,
			// and style None gives MarginsF.Empty.
			return GetMargin(0f);
		}

		/// <summary>
		/// 指定の線幅で描いたアンカーが線の範囲の外へはみ出す量を取得します。
		/// </summary>
		/// <param name="lineWidth">線幅</param>
		public virtual MarginsF GetMargin(float lineWidth)
		{
			if (_style == AnchorStyle.None)
			{
				return MarginsF.Empty;
			}

			// アンカー（CustomCap）は端点から最大で「大きさ×線幅」まで広がります。
			float m = _size * lineWidth;
			// The same amount goes on all four sides because the line's direction is not known
			// here. Example: Size 5 with width 2 gives m = 10 on each side.
			return new MarginsF(m, m, m, m);
		}
	}
}
