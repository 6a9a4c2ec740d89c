/*
 * Records, for an item inside a group, which properties it takes from its parent group, as six
 * flag enums, and resolves them on request. Each Get method finds the owning item's parent group.
 * When there is one and the relevant bits are set, it asks the parent's own InheritanceDataSet for
 * the parent's resolved value, so the lookup climbs group by group until it reaches a level that
 * does not inherit. Dataset results are clones of the item's own dataset with only the flagged
 * fields overwritten. Until Item is set, GetParentGroup finds no parent.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.ComponentModel;
using JsDrawControl.Item;
using JsDrawControl.UITypeEditor;
using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// グループ内のアイテムが親グループから継承するプロパティの情報
	/// </summary>
	/// <remarks>
	/// 各フラグのビットが立っている項目は、親グループの（さらに継承を解決した）値を使います。
	/// Default(0) は何も継承せず、None(-1) はそのアイテムがその項目を持たないことを表し、継承しません。
	/// </remarks>
	[Serializable]
	[Editor(typeof(InheritanceDataSetTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class InheritanceDataSet : DataSetBase
	{
		/// <summary>
		/// Back-reference to the owning item. It is the only field OnSerialize does not write, so a
		/// restored instance has null here until Item is assigned.
		/// </summary>
		private DrawItemBase _item;
		private InheritanceStatus _status;
		private InheritanceFillDataSet _fillDataSet;
		private InheritanceLineDataSet _lineDataSet;
		private InheritanceDrawDataSet _drawDataSet;
		private InheritanceTextDataSet _textDataSet;
		private InheritanceImageDataSet _imageDataSet;

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="item">継承情報を持つアイテム</param>
		public InheritanceDataSet(DrawItemBase item, InheritanceStatus status, InheritanceFillDataSet fillDataSet,
			InheritanceLineDataSet lineDataSet, InheritanceDrawDataSet drawDataSet,
			InheritanceTextDataSet textDataSet, InheritanceImageDataSet imageDataSet)
		{
			// The base constructor has already run Initialize, so these assignments replace its
			// None defaults.
			_item = item;
			_status = status;
			_fillDataSet = fillDataSet;
			_lineDataSet = lineDataSet;
			_drawDataSet = drawDataSet;
			_textDataSet = textDataSet;
			_imageDataSet = imageDataSet;
		}

		/// <summary>
		/// コンストラクタ（アイテムは復元後に Item で設定されます）
		/// </summary>
		public InheritanceDataSet(IDataReader dataReader)
			: base(dataReader)
		{
		}

		/// <summary>
		/// デシリアライズ用コンストラクタ
		/// </summary>
		public InheritanceDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		/// <summary>
		/// 既定値：どの項目も持たない(None)
		/// </summary>
		protected override void Initialize()
		{
			// All flags start at None, which IsInherit never treats as inheriting. A dataset
			// restored without these columns therefore inherits nothing.
			_item = null;
			_status = InheritanceStatus.None;
			_fillDataSet = InheritanceFillDataSet.None;
			_lineDataSet = InheritanceLineDataSet.None;
			_drawDataSet = InheritanceDrawDataSet.None;
			_textDataSet = InheritanceTextDataSet.None;
			_imageDataSet = InheritanceImageDataSet.None;
		}

		#region プロパティ
		/// <summary>
		/// 継承情報を持つアイテム
		/// </summary>
		[Browsable(false)]
		public DrawItemBase Item
		{
			get { return _item; }
			set { _item = value; }
		}

		/// <summary>
		/// アイテムの状態の継承
		/// </summary>
		[Category("継承"), Description("親グループから継承するアイテムの状態を取得または設定します。")]
		public virtual InheritanceStatus Status
		{
			get { return _status; }
			set
			{
				// As in every setter here, assigning the current value raises nothing, and a real
				// change raises PropertyChanged with the new and old values.
				if (_status != value)
				{
					InheritanceStatus tmp = _status;
					_status = value;
					// Flags are boxed as long, the same width OnSerialize writes and OnDeSerialize
					// reads back through Convert.ToInt64.
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("Status", new DataBox((long)value), new DataBox((long)tmp)));
				}
			}
		}

		/// <summary>
		/// 塗りつぶしの継承
		/// </summary>
		[Category("継承"), Description("親グループから継承する塗りつぶしの項目を取得または設定します。")]
		public virtual InheritanceFillDataSet FillDataSet
		{
			get { return _fillDataSet; }
			set
			{
				if (_fillDataSet != value)
				{
					InheritanceFillDataSet tmp = _fillDataSet;
					_fillDataSet = value;
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("FillDataSet", new DataBox((long)value), new DataBox((long)tmp)));
				}
			}
		}

		/// <summary>
		/// ラインの継承
		/// </summary>
		[Category("継承"), Description("親グループから継承するラインの項目を取得または設定します。")]
		public virtual InheritanceLineDataSet LineDataSet
		{
			get { return _lineDataSet; }
			set
			{
				if (_lineDataSet != value)
				{
					InheritanceLineDataSet tmp = _lineDataSet;
					_lineDataSet = value;
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("LineDataSet", new DataBox((long)value), new DataBox((long)tmp)));
				}
			}
		}

		/// <summary>
		/// 描画データセットの継承
		/// </summary>
		[Category("継承"), Description("親グループから継承する描画データセットの項目を取得または設定します。")]
		public virtual InheritanceDrawDataSet DrawDataSet
		{
			get { return _drawDataSet; }
			set
			{
				if (_drawDataSet != value)
				{
					InheritanceDrawDataSet tmp = _drawDataSet;
					_drawDataSet = value;
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("DrawDataSet", new DataBox((long)value), new DataBox((long)tmp)));
				}
			}
		}

		/// <summary>
		/// テキストデータセットの継承
		/// </summary>
		[Category("継承"), Description("親グループから継承するテキストデータセットの項目を取得または設定します。")]
		public virtual InheritanceTextDataSet TextDataSet
		{
			get { return _textDataSet; }
			set
			{
				if (_textDataSet != value)
				{
					InheritanceTextDataSet tmp = _textDataSet;
					_textDataSet = value;
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("TextDataSet", new DataBox((long)value), new DataBox((long)tmp)));
				}
			}
		}

		/// <summary>
		/// イメージデータセットの継承
		/// </summary>
		[Category("継承"), Description("親グループから継承するイメージデータセットの項目を取得または設定します。")]
		public virtual InheritanceImageDataSet ImageDataSet
		{
			get { return _imageDataSet; }
			set
			{
				if (_imageDataSet != value)
				{
					InheritanceImageDataSet tmp = _imageDataSet;
					_imageDataSet = value;
					OnPropertyChanged(new DataSetPropertyChangedEventArgs("ImageDataSet", new DataBox((long)value), new DataBox((long)tmp)));
				}
			}
		}
		#endregion

		#region 継承の解決
		/// <summary>
		/// アイテムの親グループを取得します。グループ内に無ければ null です。
		/// </summary>
		private GroupItem GetParentGroup()
		{
			// The as cast makes a parent of any other type count as no parent, so inheritance
			// resolves only under a GroupItem.
			return (_item == null) ? null : _item.Parent as GroupItem;
		}

		/// <summary>
		/// フラグの指定ビットが継承を表すかどうか（None は項目を持たないので継承しません）
		/// </summary>
		private static bool IsInherit(long flags, long bit)
		{
			// A long of -1 has every bit set, so without the first test None would match any bit
			// and inherit everything. Example: flags of 0 or -1 return false for every bit.
			return flags != -1L && (flags & bit) != 0;
		}

		/// <summary>
		/// フラグで指定されたラインの項目を src から dst へ写します。
		/// </summary>
		private static void MergeLine(LineDataSet dst, LineDataSet src, long flags, long width, long color, long style, long cap)
		{
			// If either side has no sub-dataset, nothing is copied.
			if (dst == null || src == null) return;
			// Each field is copied on its own bit, so any subset can be inherited. Example: only
			// the width bit set, src width 3 and dst width 1 give dst width 3 with dst's own
			// color, style and cap.
			if (IsInherit(flags, width)) dst.Width = src.Width;
			if (IsInherit(flags, color)) dst.Color = src.Color;
			if (IsInherit(flags, style)) dst.Style = src.Style;
			if (IsInherit(flags, cap)) dst.Cap = src.Cap;
		}

		/// <summary>
		/// フラグで指定された塗りつぶしの項目を src から dst へ写します。
		/// </summary>
		private static void MergeFill(FillDataSet dst, FillDataSet src, long flags, long foreColor, long backColor, long style)
		{
			// Same rule as MergeLine: nothing is copied when either side is missing, and each
			// field follows its own bit.
			if (dst == null || src == null) return;
			if (IsInherit(flags, foreColor)) dst.ForeColor = src.ForeColor;
			if (IsInherit(flags, backColor)) dst.BackColor = src.BackColor;
			if (IsInherit(flags, style)) dst.Style = src.Style;
		}

		/// <summary>
		/// 継承を反映した描画データセットを取得します。
		/// </summary>
		/// <param name="own">アイテム自身の描画データセット</param>
		/// <returns>継承が無ければ own、あれば継承する項目を親の値にした複製</returns>
		public virtual DrawDataSet GetDrawDataSet(DrawDataSet own)
		{
			GroupItem parent = GetParentGroup();
			long flags = (long)_drawDataSet;

			// Flags of 0 (nothing inherited) and -1 (None) skip the clone entirely. In that case
			// the caller gets back the very same own object.
			if (parent == null || own == null || flags == 0 || flags == -1L)
			{
				return own;
			}

			// The parent's dataset is resolved first, so a grandparent's values reach this item
			// when the parent itself inherits them.
			DrawDataSet src = parent.InheritanceDataSet.GetDrawDataSet(parent.DrawDataSet);
			if (src == null)
			{
				return own;
			}

			// The merge writes into a clone, so the item's stored dataset keeps its own values.
			DrawDataSet ret = (DrawDataSet)own.Clone();
			// One flags value is tested against the Brush bits for the fill and against the Pen
			// bits for the line.
			MergeFill(ret.FillDataSet, src.FillDataSet, flags, (long)InheritanceDrawDataSet.BrushForeColor,
				(long)InheritanceDrawDataSet.BrushBackColor, (long)InheritanceDrawDataSet.BrushStyle);
			MergeLine(ret.LineDataSet, src.LineDataSet, flags, (long)InheritanceDrawDataSet.PenWidth,
				(long)InheritanceDrawDataSet.PenColor, (long)InheritanceDrawDataSet.PenStyle, (long)InheritanceDrawDataSet.PenCap);
			return ret;
		}

		/// <summary>
		/// 継承を反映したラインデータセットを取得します。親グループの描画データセットのラインから継承します。
		/// </summary>
		/// <param name="own">アイテム自身のラインデータセット</param>
		public virtual LineDataSet GetLineDataSet(LineDataSet own)
		{
			GroupItem parent = GetParentGroup();
			long flags = (long)_lineDataSet;

			if (parent == null || own == null || flags == 0 || flags == -1L)
			{
				return own;
			}

			// Line inheritance has no separate parent line dataset. It reads the line part of the
			// parent's resolved DrawDataSet.
			DrawDataSet src = parent.InheritanceDataSet.GetDrawDataSet(parent.DrawDataSet);
			if (src == null)
			{
				return own;
			}

			// LineDataSet.Clone builds a fresh object from the four values, and MergeLine then
			// overwrites only the flagged ones.
			LineDataSet ret = (LineDataSet)own.Clone();
			MergeLine(ret, src.LineDataSet, flags, (long)InheritanceLineDataSet.Width,
				(long)InheritanceLineDataSet.Color, (long)InheritanceLineDataSet.Style, (long)InheritanceLineDataSet.Cap);
			return ret;
		}

		/// <summary>
		/// 継承を反映したテキストデータセットを取得します。
		/// </summary>
		/// <param name="own">アイテム自身のテキストデータセット</param>
		public virtual TextDataSet GetTextDataSet(TextDataSet own)
		{
			GroupItem parent = GetParentGroup();
			long flags = (long)_textDataSet;

			if (parent == null || own == null || flags == 0 || flags == -1L)
			{
				return own;
			}

			// Text settings come from the parent's resolved TextDataSet, not from its DrawDataSet.
			TextDataSet src = parent.InheritanceDataSet.GetTextDataSet(parent.TextDataSet);
			if (src == null)
			{
				return own;
			}

			TextDataSet ret = (TextDataSet)own.Clone();

			// Padding and Alignment are whole values, so each is copied as a unit on its own bit.
			if (IsInherit(flags, (long)InheritanceTextDataSet.Padding)) ret.Padding = src.Padding;
			if (IsInherit(flags, (long)InheritanceTextDataSet.Alignment)) ret.Alignment = src.Alignment;

			MergeFill(ret.FillDataSet, src.FillDataSet, flags, (long)InheritanceTextDataSet.BrushForeColor,
				(long)InheritanceTextDataSet.BrushBackColor, (long)InheritanceTextDataSet.BrushStyle);
			MergeLine(ret.LineDataSet, src.LineDataSet, flags, (long)InheritanceTextDataSet.PenWidth,
				(long)InheritanceTextDataSet.PenColor, (long)InheritanceTextDataSet.PenStyle, (long)InheritanceTextDataSet.PenCap);

			// The Font is rebuilt only when both fonts exist and at least one of name, size or
			// style is inherited. Otherwise the clone keeps its own Font.
			if (ret.Font != null && src.Font != null)
			{
				bool name = IsInherit(flags, (long)InheritanceTextDataSet.FontName);
				bool size = IsInherit(flags, (long)InheritanceTextDataSet.FontSize);
				bool style = IsInherit(flags, (long)InheritanceTextDataSet.FontStyle);

				if (name || size || style)
				{
					// Parts that are not inherited come from the item's own font, and the unit
					// always stays the item's own. Example: own font A at 9 bold, parent font B at
					// 12 regular, and only FontSize set give font A at 12 bold.
					ret.Font = new Font(name ? src.Font.Name : ret.Font.Name,
						size ? src.Font.Size : ret.Font.Size,
						style ? src.Font.Style : ret.Font.Style,
						ret.Font.Unit);
				}
			}
			return ret;
		}

		/// <summary>
		/// 継承を反映したテキストを取得します。
		/// </summary>
		/// <param name="own">アイテム自身のテキスト</param>
		public virtual string GetText(string own)
		{
			GroupItem parent = GetParentGroup();
			// Status bits use the same IsInherit test, but here the parent's result replaces own
			// wholesale instead of being merged field by field.
			if (parent != null && IsInherit((long)_status, (long)InheritanceStatus.Text))
			{
				// Passing the parent's Text through the parent's own inheritance means a chain of
				// groups that all inherit Text yields the text of the nearest group above that
				// does not inherit it.
				return parent.InheritanceDataSet.GetText(parent.Text);
			}
			return own;
		}

		/// <summary>
		/// 継承を反映したグループ内アイテムの配置を取得します。
		/// </summary>
		/// <param name="own">アイテム自身の配置</param>
		public virtual ItemLayout GetGroupItemLayout(ItemLayout own)
		{
			GroupItem parent = GetParentGroup();
			if (parent != null && IsInherit((long)_status, (long)InheritanceStatus.GroupItemLayout))
			{
				// Resolves through the parent's own inheritance in the same way as GetText.
				return parent.InheritanceDataSet.GetGroupItemLayout(parent.GroupItemLayout);
			}
			return own;
		}

		/// <summary>
		/// 継承を反映したアイテムの移動スタイルを取得します。
		/// </summary>
		/// <param name="own">アイテム自身の移動スタイル</param>
		public virtual ItemMoveStyle GetItemMoveStyle(ItemMoveStyle own)
		{
			GroupItem parent = GetParentGroup();
			if (parent != null && IsInherit((long)_status, (long)InheritanceStatus.ItemMoveStyle))
			{
				// Same climb as GetText, using the ItemMoveStyle bit.
				return parent.InheritanceDataSet.GetItemMoveStyle(parent.ItemMoveStyle);
			}
			return own;
		}

		/// <summary>
		/// 継承を反映したアイテムのロック状態を取得します。
		/// </summary>
		public virtual bool GetLock()
		{
			GroupItem parent = GetParentGroup();
			if (parent != null && IsInherit((long)_status, (long)InheritanceStatus.Lock))
			{
				return parent.InheritanceDataSet.GetLock();
			}
			// With no inheritance, the item's own Lock is read directly rather than passed in as
			// own.
			return _item.Lock;
		}

		/// <summary>
		/// 継承を反映したアイテムの可視状態を取得します。
		/// </summary>
		public virtual bool GetVisible()
		{
			GroupItem parent = GetParentGroup();
			if (parent != null && IsInherit((long)_status, (long)InheritanceStatus.Visible))
			{
				return parent.InheritanceDataSet.GetVisible();
			}
			// Same pattern as GetLock, using the Visible bit and the item's own Visible.
			return _item.Visible;
		}
		#endregion

		/// <summary>
		/// シリアライズ用
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// 6つのフラグが等しければ等値とします（アイテムは比較しません）。
		/// </summary>
		public override bool Equals(object obj)
		{
			InheritanceDataSet i = obj as InheritanceDataSet;
			if (i == null)
			{
				return false;
			}

			// Item is not part of equality, so datasets owned by different items are equal
			// whenever their six flags match.
			return _status == i.Status && _fillDataSet == i.FillDataSet && _lineDataSet == i.LineDataSet &&
				_drawDataSet == i.DrawDataSet && _textDataSet == i.TextDataSet && _imageDataSet == i.ImageDataSet;
		}

		/// <summary>
		/// 基底のハッシュを使います（FillDataSet と同じ）。
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// The doubled braces print literal braces around the list.
			return string.Format("{{Status={0},FillDataSet={1},LineDataSet={2},DrawDataSet={3},TextDataSet={4},ImageDataSet={5}}}",
				_status, _fillDataSet, _lineDataSet, _drawDataSet, _textDataSet, _imageDataSet);
		}

		#region シリアライズ・デシリアライズ

		protected override void OnSerialize(SerializeEventArgs e)
		{
			base.OnSerialize(e);

			// Each flag is written as long under its own ID, and each ID must match a case in
			// OnDeSerialize.
			e.Writer.Write(16711777, (long)_status);
			e.Writer.Write(16711778, (long)_fillDataSet);
			e.Writer.Write(16711779, (long)_lineDataSet);
			e.Writer.Write(16711780, (long)_drawDataSet);
			e.Writer.Write(16711781, (long)_textDataSet);
			e.Writer.Write(16711782, (long)_imageDataSet);
		}

		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			switch (e.Column.ColumnID)
			{
				case 16711777:
					// Convert.ToInt64 accepts whatever boxed numeric type GetValue returns before
					// the cast to the enum.
					_status = (InheritanceStatus)Convert.ToInt64(e.Value.GetValue());
					break;
				case 16711778:
					_fillDataSet = (InheritanceFillDataSet)Convert.ToInt64(e.Value.GetValue());
					break;
				case 16711779:
					_lineDataSet = (InheritanceLineDataSet)Convert.ToInt64(e.Value.GetValue());
					break;
				case 16711780:
					_drawDataSet = (InheritanceDrawDataSet)Convert.ToInt64(e.Value.GetValue());
					break;
				case 16711781:
					_textDataSet = (InheritanceTextDataSet)Convert.ToInt64(e.Value.GetValue());
					break;
				case 16711782:
					_imageDataSet = (InheritanceImageDataSet)Convert.ToInt64(e.Value.GetValue());
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}

		#endregion

		/// <summary>
		/// 継承情報は図形の範囲にマージンを加えません。
		/// </summary>
		public override MarginsF GetMargin()
		{
			return MarginsF.Empty;
		}
	}
}
