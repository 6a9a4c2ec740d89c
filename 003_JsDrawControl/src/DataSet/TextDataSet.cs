/*
 * Holds the settings for drawing text: an outline line set, a fill set, a font, padding and a
 * horizontal alignment. Each property setter raises PropertyChanged only when the value really
 * changes, and passes the new and old values wrapped in DataBox objects. Changes made inside the
 * nested line and fill sets are passed upward under a prefixed property name, so the setters move
 * that subscription from the old nested set to the new one. Values are written in OnSerialize and
 * read back in OnDeSerialize under fixed column IDs. GetMargin and GetStringFormat turn the
 * settings into layout data for drawing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;

using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// テキストの描画に必要な情報を保持するクラスです。
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Editor(typeof(JsDrawControl.UITypeEditor.TextDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class TextDataSet : DataSetBase, System.ICloneable
	{
		/// <summary>
		/// Outline of the text box; its GetMargin result feeds this class's GetMargin, so it must
		/// be non-null there.
		/// </summary>
		private LineDataSet _lineDataSet;
		private FillDataSet _fillDataSet;
		private Font _font;
		/// <summary>
		/// Inner spacing; GetMargin negates each side before merging it with the line margin.
		/// </summary>
		private MarginsF _padding;
		private StringAlignment _alignment;

		/// <summary>
		/// Set by Dispose(bool) so the references are dropped only on the first call.
		/// </summary>
		protected bool disposed;

		/// <summary>
		/// The base constructor applies the defaults from Initialize and hooks the handlers on the
		/// nested line and fill sets.
		/// </summary>
		public TextDataSet()
		{
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="lineDataSet">ラインの描画に必要な情報を取得します。</param>
		/// <param name="fillDataSet">塗りつぶしの描画に必要な情報を取得します。</param>
		/// <param name="font">フォントを取得します。</param>
		/// <param name="padding">パディングを取得します。</param>
		/// <param name="alignment">文字列の配置を取得します。</param>
		public TextDataSet(LineDataSet lineDataSet, FillDataSet fillDataSet, Font font, MarginsF padding, StringAlignment alignment)
		{
			// Defaults are created first and then overwritten by the arguments, so every field has
			// a value before the handlers are hooked.
			Initialize();

			_lineDataSet = lineDataSet;
			_fillDataSet = fillDataSet;
			_font = font;
			_alignment = alignment;
			_padding = padding;

			// Subscribes to both nested sets without a null check, so lineDataSet and fillDataSet
			// must be non-null here.
			SetEventHandle();
		}

		public TextDataSet(IDataReader dataReader)
			: base(dataReader)
		{
		}

		public TextDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Defaults are a zero-width outline, a new fill set, a 9-point font, centred text and
		/// empty padding. ShouldSerializeFont and the DefaultValue attribute on Alignment compare
		/// against these same values, so they must change together.
		/// </summary>
		protected override void Initialize()
		{
			_lineDataSet = new LineDataSet();
			_lineDataSet.Width = 0;
			_fillDataSet = new FillDataSet();
			_font = new Font("MS UI Gothic", 9);
			_alignment = StringAlignment.Center;
			_padding = JsDrawControl.MarginsF.Empty;
		}

		protected override void SetEventHandle()
		{
			// Nested changes reach this object's listeners only through these two handlers.
			this._lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
			this._fillDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(fillDataSet_PropertyChanged);
		}

		~TextDataSet()
		{ 
			// Finalizer path; it only drops references, the same as an explicit Dispose.
			Dispose(false);
		}

		/// <summary>
		/// テキストの描画に必要な情報を取得又は設定します。
		/// </summary>
		[Category("テキスト"), Description("テキストの枠線を描画するラインデータセットを取得または設定します。")]
		public virtual LineDataSet LineDataSet
		{
			get { return (_lineDataSet); }
			set
			{
				// Null-aware equality check: null to null counts as unchanged, and an equal but
				// distinct set raises no event and keeps the old subscription.
				if(!(_lineDataSet == null ? value == null : _lineDataSet.Equals(value)))
				{
					if(_lineDataSet != null) // PropertyChanged イベント ハンドラを削除します。
					{
						this._lineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
					}

					// The old set is captured before the field is overwritten so the event can
					// report it.
					LineDataSet old = _lineDataSet;

					_lineDataSet = value;

					if(_lineDataSet != null) // PropertyChanged イベント ハンドラを追加します。
					{
						this._lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
					}

					// Raised after the field and handlers are updated, so listeners that read
					// LineDataSet already see the new set.
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("LineDataSet", new DataBox(value), new DataBox(old)));
				}
			}
		}

		/// <summary>
		/// テキストの描画に必要な情報を取得又は設定します。
		/// </summary>
		[Category("テキスト"), Description("テキストの内部の塗りつぶしデータセットを取得または設定します。")]
		public virtual FillDataSet FillDataSet
		{
			get { return (_fillDataSet); }
			set
			{
				if(!(_fillDataSet == null ? value == null : _fillDataSet.Equals(value)))
				{
					if(_fillDataSet != null) // PropertyChanged イベント ハンドラを削除します。
					{
						this._fillDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(fillDataSet_PropertyChanged);
					}

					FillDataSet old = _fillDataSet;

					_fillDataSet = value;

					if(_fillDataSet != null) // PropertyChanged イベント ハンドラを追加します。
					{
						this._fillDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(fillDataSet_PropertyChanged);
					}

					OnPropertyChanged(new DataSetPropertyChangedEventArgs("FillDataSet", new DataBox(value), new DataBox(old)));
				}
			}
		}

		/// <summary>
		/// フォントを取得又は設定します。
		/// </summary>
		[Category("テキスト"), Description("フォントを取得または設定します。")]
		public virtual Font Font
		{
			get { return _font; }
			set
			{
				// Font equality decides whether an event fires; assigning an equal font that is a
				// separate object keeps the old instance.
				if(!(_font == null ? value == null : _font.Equals(value)))
				{
					Font old = _font;

					_font = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs("Font", new DataBox(value), new DataBox(old)));
				}
			}
		}

		protected virtual bool ShouldSerializeFont()
		{
			// Reports true when the font differs from the Initialize default in name, size or any
			// of the four style flags; for example a 9-point bold default-name font returns true,
			// a plain 9-point one false. Assumes _font is non-null.
			if(_font.Name != "MS UI Gothic") return (true);
			if(_font.Size != 9) return (true);
			if((_font.Style & System.Drawing.FontStyle.Bold) != FontStyle.Regular) return (true);
			if((_font.Style & System.Drawing.FontStyle.Italic) != FontStyle.Regular) return (true);
			if((_font.Style & System.Drawing.FontStyle.Strikeout) != FontStyle.Regular) return (true);
			if((_font.Style & System.Drawing.FontStyle.Underline) != FontStyle.Regular) return (true);
			return (false);
		}

		/// <summary>
		/// テキストの配置を取得又は設定します。
		/// </summary>
		[Category("テキスト"), DefaultValue(typeof(StringAlignment), "Center"), Description("テキストの配置を取得または設定します。")]
		public virtual StringAlignment Alignment
		{
			get { return _alignment; }
			set
			{
				if(_alignment != value)
				{
					StringAlignment old = _alignment;

					_alignment = value;

					// Alignment is boxed as its int value rather than as the enum.
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("Alignment", new DataBox((int)value), new DataBox((int)old)));
				}
			}
		}

		/// <summary>
		/// テキストの外部パディングを取得又は設定します。
		/// </summary>
		[Category("フォント"), Description("テキストのパディングを取得または設定します。")]
		public virtual MarginsF Padding
		{
			get { return _padding; }
			set
			{
				// Compared with the MarginsF inequality operator; no event fires when all sides
				// match.
				if(_padding != value)
				{
					MarginsF old = _padding;

					_padding = value;

					OnPropertyChanged(new DataSetPropertyChangedEventArgs("Padding", new DataBox(value), new DataBox(old)));
				}
			}
		}
		protected virtual bool ShouldTextPadding()
		{
			// True as soon as any of the four sides is nonzero, so padding of (0,0,0,0) reports
			// false.
			if(_padding.Left != 0) return (true);
			if(_padding.Top != 0) return (true);
			if(_padding.Right != 0) return (true);
			if(_padding.Bottom != 0) return (true);
			return (false);
		}

		/// <summary>
		/// SerializationInfo オブジェクトにこのインスタンスをシリアル化するために必要なデータを設定します。
		/// </summary>
		/// <param name="info">シリアル化するインスタンスデータを保持するオブジェクト。</param>
		/// <param name="context">ストリームのコンテキスト情報。</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
		Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Adds no fields of its own here.
			base.GetObjectData(info, context);
		}

		// 概要: この System.Object が等値かどうかを判断します。
		public override bool Equals(object obj)
		{
			if(obj == null || !(obj is TextDataSet)) return false;
			TextDataSet src = (TextDataSet)obj;

			// Nested sets are compared null-aware, but _font is called directly and must be
			// non-null; padding and alignment compare by value.
			return ((_lineDataSet == null ? src.LineDataSet == null : _lineDataSet.Equals(src.LineDataSet))
				 && (_fillDataSet == null ? src.FillDataSet == null : _fillDataSet.Equals(src.FillDataSet))
				 && _font.Equals(src.Font) && _padding.Equals(src.Padding) && _alignment.Equals(src.Alignment));
		}

		// 概要: 既定のハッシュ関数として機能します。
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// このインスタンスの複製を作成します。
		/// </summary>
		/// <returns>this instance の複製。</returns>
		public virtual object Clone()
		{
			LineDataSet lineDataSet = null;

			if(_lineDataSet != null)
			{
				// Nested sets are cloned so the copy raises and receives its own change events,
				// independent of this instance.
				lineDataSet = _lineDataSet.Clone() as LineDataSet;
			}

			FillDataSet fillDataSet = null;

			if(_fillDataSet != null)
			{
				fillDataSet = _fillDataSet.Clone() as FillDataSet;
			}

			Font font = null;

			if(_font != null)
			{
				// A new Font built from name, size, style and unit, so the copy does not share the
				// font object.
				font = new Font(_font.Name, _font.Size, _font.Style, _font.Unit);
			}

			// Goes through the full constructor, which hooks the handlers on the cloned nested
			// sets.
			return new TextDataSet(lineDataSet, fillDataSet, font, _padding, _alignment);
		}

		/// <summary>
		/// このクラスの文字列表現を取得します。
		/// </summary>
		/// <returns>このクラスの文字列表現を含んだ <see cref="System.String" />。</returns>
		public override string ToString()
		{
			// Null fields print as "<null>" instead of throwing.
			return string.Format("{{LineDataSet={0},FillDataSet={1},Font={2},Padding={3},Alignment={4}}}",
								 _lineDataSet == null ? "<null>" : _lineDataSet.ToString(),
								 _fillDataSet == null ? "<null>" : _fillDataSet.ToString(),
								 _font == null ? "<null>" : _font.ToString(),
								 _padding,
								 _alignment);
		}

		protected override void OnSerialize(JsDrawControl.SerializeEventArgs e)
		{
			// The base data is written first, then the five fields, each under a column ID that
			// OnDeSerialize must match; alignment is stored as an int.
			base.OnSerialize(e);

			// LineDataSet を記録
			e.Writer.Write(16711945, _lineDataSet);

			// FillDataSet を記録
			e.Writer.Write(16711745, _fillDataSet);

			// Font を記録
			e.Writer.Write(16711746, _font);

			// Padding を記録
			e.Writer.Write(16711747, _padding);

			// Alignment を記録
			e.Writer.Write(16711748, Convert.ToInt32(_alignment));
		}

		protected override void OnDeSerialize(JsDrawControl.DeSerializeEventArgs e)
		{
			// Dispatches on the column ID written by OnSerialize; values are assigned to the
			// fields directly, so no PropertyChanged event is raised for restored data.
			switch(e.Column.ColumnID)
			{
				case 16711945:
					_lineDataSet = (LineDataSet)e.Value.GetCustomValue();
					break;
				case 16711745:
					_fillDataSet = (FillDataSet)e.Value.GetCustomValue();
					break;
				case 16711746:
					_font = e.Value.GetFontValue();
					break;
				case 16711747:
					_padding = e.Value.GetMarginsFValue();
					break;
				case 16711748:
					_alignment = (StringAlignment)e.Value.GetIntValue();
					break;
				default:
					// Column IDs this class does not know are left to the base class.
					base.OnDeSerialize(e);
					break;
			}
		}

		protected virtual void fillDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// A nested change such as "Color" on the fill set is raised here as
			// "FillDataSet.Color" with the nested event's values unchanged.
			OnPropertyChanged(new DataSetPropertyChangedEventArgs(
				"FillDataSet." + e.PropertyName, e.NewValue, e.OldValue));
		}
		protected virtual void lineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			OnPropertyChanged(new DataSetPropertyChangedEventArgs(
				"LineDataSet." + e.PropertyName, e.NewValue, e.OldValue));
		}

		/// <summary>
		/// テキストの描画に必要な <see cref="StringFormat" /> オブジェクトを取得します。
		/// </summary>
		/// <returns>これに相当する <see cref="StringFormat" /> オブジェクトを返します。</returns>
		public virtual StringFormat GetStringFormat()
		{
			// Only the horizontal Alignment is set; the caller receives a new StringFormat and
			// owns its disposal.
			StringFormat ret = new StringFormat();
			ret.Alignment = _alignment;
			return (ret);
		}

		// LineDataSetのマージン(線幅)とテキストのパディングを合成したマージンを求める
		public override JsDrawControl.MarginsF GetMargin()
		{
			// Padding is negated on every side; for padding 2 on each side this gives
			// (-2,-2,-2,-2) before merging.
			MarginsF mrginFext = new MarginsF(-_padding.Left, -_padding.Top, -_padding.Right, -_padding.Bottom);

			// Requires a non-null line set.
			return (MarginsF.Union(_lineDataSet.GetMargin(), mrginFext));
		}

		/// <summary>
		/// オブジェクトで使用されているリソースをすべて解放します。
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// References are released once; a second call changes nothing.
			if(!disposed)
			{
				_lineDataSet = null;
				_fillDataSet = null;
				_font = null;
			}
			// Marked disposed whether or not this call did the work.
			disposed = true;
		}
	}
}
