/*
 * Models a drawing surface laid out as a grid of paper sheets. Its millimetre size comes from the
 * paper format, the orientation, the number of sheets across and down, and optional margins. Most
 * setters that change layout run the same chain: update the field, have SetPanelSize recompute
 * _panelSize, let CheckMargin clear margins that no longer fit, call UpdateBounds, then raise
 * resize, refresh and property-changed events carrying the old and new values. SetPaperSize turns
 * a PaperKind into portrait dimensions, and orientation swaps width and height only when sizes are
 * computed. OnGridPaint draws gray lines where sheets meet, and GetPrintBounds gives one sheet's
 * rectangle. The paper fields are written and read under fixed numeric column IDs.
 */
#region Using...
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;

using JsDrawControl.IO;
#endregion

namespace JsDrawControl.Panel
{
	/// <summary>
	/// スペースパネルのクラスです。
	/// </summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class PaperPanel : DrawPanel, JsDrawControl.IO.ISerializable, System.Runtime.Serialization.ISerializable
	{
		#region OriginalProperty
		#region PanelSize
		/// <summary>
		/// パネルのサイズを取得します。
		/// </summary>
		[Description("パネルのサイズを取得します。"),
		Category("パネル"),
		ReadOnly(true)]
		public override SizeF PanelSize
		{
			// Only the getter is overridden, and the ReadOnly attribute stops the property grid
			// from editing the value; the size is meant to follow from the paper settings through
			// SetPanelSize.
			get
			{
				return base.PanelSize;
			}
		}
		#endregion

		#region PaperKind
		/// <summary>
		/// 用紙の種類を取得、設定します。
		/// </summary>
		[Category("用紙設定"),
		Description("用紙の種類を取得、設定します。"),
		DefaultValue(JsDrawControl.PaperKind.A4)]
		public virtual PaperKind PaperKind
		{
			get
			{
				return _paperKind;
			}
			set
			{
				if(_paperKind != value)
				{
					PaperKind oldValue = _paperKind;
					_paperKind = value;
					// Choosing Custom only stores the kind: the current paper size stays, and no
					// resize, refresh or PropertyChanged event is raised.
					if(_paperKind != PaperKind.Custom)
					{
						// SetPaperSize must run before SetPanelSize, because the panel size is
						// derived from _paperSize.
						SetPaperSize(_paperKind);
						SetPanelSize();
						CheckMargin();
						UpdateBounds();
						OnResize(new PanelResizeEventArgs(_panelSize));
						OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
						OnPropertyChanged(new PanelPropertyChangedEventArgs("PaperKind", new DataBox((int)value), new DataBox((int)oldValue)));
					}
				}
			}
		}
		#endregion

		#region PaperSize
		/// <summary>
		/// 用紙サイズを mm 単位で設定します。
		/// </summary>
		/// <remarks>
		/// 幅の狭い方を Width、幅の広い方を Height に設定してください。
		/// 横向きで使用したい場合は PaperOrientation プロパティを [LandScape]に設定してください。
		/// </remarks>
		[Description("用紙サイズを mm 単位で設定します。\n" +
		"幅の狭い方を Width、幅の広い方を Height に設定してください。横向きで使用したい場合は PaperOrientation プロパティを [LandScape]に設定してください。"),
		Category("用紙設定")]
		public virtual SizeF PaperSize
		{
			get
			{
				return _paperSize;
			}
			set
			{
				SizeF size = value;
				// Negative dimensions are clamped to zero before the comparison, so setting (-5,
				// 297) on a 0 × 297 sheet counts as no change.
				if(size.Width < 0.0f)
				{
					size.Width = 0.0f;
				}
				if(size.Height < 0.0f)
				{
					size.Height = 0.0f;
				}
				
				if(_paperSize != size)
				{
					// Any real size change switches the kind to Custom by writing the field
					// directly, so no PaperKind PropertyChanged event is raised for it.
					_paperKind = PaperKind.Custom;
					SizeF oldValue = _paperSize;
					_paperSize = size;
					SetPanelSize();
					CheckMargin();
					UpdateBounds();
					OnResize(new PanelResizeEventArgs(_panelSize));
					OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					OnPropertyChanged(new PanelPropertyChangedEventArgs("PaperSize", new DataBox(size), new DataBox(oldValue)));
				}
			}
		}

		/// <summary>
		/// シリアライズを制御します。
		/// </summary>
		/// <returns>シリアライズする場合は true。それ以外の場合は false を返します。</returns>
		protected virtual bool ShouldSerializePaperSize()
		{
			// The size is serialized only when it differs from 210 × 297, the A4 size that
			// Initialize sets up by default.
			return (_paperSize.Width != 210f || _paperSize.Height != 297f);
		}
		#endregion

		#region PaperOrientation
		/// <summary>
		/// 印刷する用紙の向きを設定します。
		/// </summary>
		/// <remarks>
		/// 横向き：LandScape
		/// 縦向き:Portrait
		/// </remarks>
		[Description("印刷する用紙の向きを設定します。\n" +
		"横向き：LandScape\n"+
		"縦向き:Portrait"),
		DefaultValue(PaperOrientation.Portrait),
		Category("用紙設定")]
		public virtual PaperOrientation PaperOrientation
		{
			get
			{
				return _paperOrientation;
			}
			set
			{
				if(_paperOrientation != value)
				{
					PaperOrientation oldValue = _paperOrientation;
					_paperOrientation = value;
					// Orientation swaps the axes. With the default 15 mm margins, an A4 panel is
					// 210 × 297 in Portrait and 297 × 210 in LandScape.
					SetPanelSize();
					CheckMargin();
					UpdateBounds();
					OnResize(new PanelResizeEventArgs(_panelSize));
					OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					OnPropertyChanged(new PanelPropertyChangedEventArgs("PaperOrientation", new DataBox((int)value), new DataBox((int)oldValue)));
				}
			}
		}
		#endregion

		#region ColCount
		/// <summary>
		/// 横に並べる用紙の枚数を設定します。
		/// </summary>
		/// <remarks>
		/// 余白ありの場合、隣とつながる部分の余白は省かれて画面に表示されます。
		/// </remarks>
		[Category("用紙設定"),
		DefaultValue(1),
		Description("横に並べる用紙の枚数を設定します。\n" +
		"余白ありの場合、隣とつながる部分の余白は省かれて画面に表示されます。")]
		public virtual int ColCount
		{
			get
			{
				return _colCount;
			}
			set
			{
				// Negative counts become 0. Zero is kept, and with margins the panel width then
				// reduces to Left + Right. CheckMargin is not called because the per-sheet size
				// does not change.
				int n = value;
				if(n < 0)
				{
					n = 0;
				}
				if(_colCount != n)
				{
					int oldValue = _colCount;
					_colCount = n;
					SetPanelSize();
					UpdateBounds();
					OnResize(new PanelResizeEventArgs(_panelSize));
					OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					OnPropertyChanged(new PanelPropertyChangedEventArgs("ColCount", new DataBox(n), new DataBox(oldValue)));
				}
			}
		}
		#endregion

		#region RowCount
		/// <summary>
		/// 縦に並べる用紙の枚数を設定します。
		/// </summary>
		/// <remarks>
		/// 余白ありの場合、隣とつながる部分の余白は省かれて画面に表示されます。
		/// </remarks>
		[Category("用紙設定"),
		DefaultValue(1),
		Description("縦に並べる用紙の枚数を設定します。\n" +
		"余白ありの場合、隣とつながる部分の余白は省かれて画面に表示されます。")]
		public virtual int RowCount
		{
			get
			{
				return _rowCount;
			}
			set
			{
				// Same clamping as ColCount: negative counts become 0, and zero rows leave only
				// Top + Bottom in height when margins are on.
				int n = value;
				if(n < 0)
				{
					n = 0;
				}
				if(_rowCount != n)
				{
					int oldValue = _rowCount;
					_rowCount = n;
					SetPanelSize();
					UpdateBounds();
					OnResize(new PanelResizeEventArgs(_panelSize));
					OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					OnPropertyChanged(new PanelPropertyChangedEventArgs("RowCount", new DataBox(n), new DataBox(oldValue)));
				}
			}
		}
		#endregion

		#region DrawPageBorder
		/// <summary>
		/// 用紙の境界線を描画するかどうかを設定します。
		/// </summary>
		/// <remarks>
		/// [true]にすると境界線を描画します。
		/// </remarks>
		[Description("用紙の境界線を描画するかどうかを設定します。[true]にすると境界線を描画します。"),
		DefaultValue(true),
		Category("用紙設定")]
		public virtual bool DrawPageBorder
		{
			get
			{
				return _drawPageBorder;
			}
			set
			{
				if(_drawPageBorder != value)
				{
					bool oldValue = _drawPageBorder;
					_drawPageBorder = value;
					// Only a repaint is needed, since the border lines do not affect the panel
					// size.
					OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					OnPropertyChanged(new PanelPropertyChangedEventArgs("DrawPageBorder", new DataBox(value), new DataBox(oldValue)));
				}
			}
		}
		#endregion

		#region Margin
		/// <summary>
		/// 余白を使用するかどうかを取得、設定します。
		/// </summary>
		public override bool Margin
		{
			get
			{
				return _margin;
			}
			set
			{
				if(_margin != value)
				{
					bool oldValue = _margin;
					_margin = value;
					// CheckMargin runs before SetPanelSize here, so margins cleared for being too
					// large are already zero when the panel size is computed.
					CheckMargin();
					SetPanelSize();
					UpdateBounds();
					OnResize(new PanelResizeEventArgs(_panelSize));
					OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					OnPropertyChanged(new PanelPropertyChangedEventArgs("Margin", new DataBox(value), new DataBox(oldValue)));
				}
			}
		}
		#endregion

		#region MarginSize
		/// <summary>
		/// 余白のサイズを mm 単位で取得、設定します。
		/// </summary>
		public override MarginsF MarginSize
		{
			get
			{
				return _marginSize;
			}
			set
			{
				MarginsF size = value;
				// Only Left and Top are clamped at zero; Right and Bottom pass through as given.
				if(size.Left < 0.0f)
				{
					size.Left = 0.0f;
				}
				if(size.Top < 0.0f)
				{
					size.Top = 0.0f;
				}
				if(!_marginSize.Equals((object)value))
				{
					// パネルに収まらない余白は設定しません
					if(_panelSize.Width <= (size.Left + size.Right) || _panelSize.Height <= (size.Top + size.Bottom))
					{
						// A margin that does not fit is rejected silently, with no event. The test
						// uses the whole panel, not one sheet, so a 210 mm wide panel rejects Left
						// + Right ≥ 210.
						return;
					}
					MarginsF oldValue = _marginSize;
					_marginSize = size;
					SetPanelSize();
					UpdateBounds();
					OnResize(new PanelResizeEventArgs(_panelSize));
					OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					OnPropertyChanged(new PanelPropertyChangedEventArgs("MarginSize", new DataBox(size), new DataBox(oldValue)));
				}
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// PaperPanel クラスのインスタンスを初期化します。
		/// </summary>
		public PaperPanel() : base()
		{
			// プロパティを設定します
			SetPaperSize(_paperKind);
			// Runs after the base constructor and rebuilds the paper size from _paperKind and then
			// the panel size from it.
			SetPanelSize();
		}

		/// <summary>
		/// PaperPanel クラスのインスタンスを初期化します。
		/// </summary>
		public PaperPanel(IDataReader dataReader) : base(dataReader)
		{
			// プロパティを設定します
			SetPaperSize(_paperKind);
			// Any _paperSize already assigned is replaced by the standard size of _paperKind
			// unless the kind is Custom, and the panel size is then recomputed.
			SetPanelSize();
		}

		/// <summary>
		/// PaperPanel クラスのインスタンスを初期化します。
		/// </summary>
		public PaperPanel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// プロパティを設定します
			SetPaperSize(_paperKind);
			// Same re-derivation as the other constructors, applied after the base class has been
			// built from the serialization info.
			SetPanelSize();
		}

		/// <summary>
		/// フィールドを初期化します。
		/// </summary>
		protected override void Initialize()
		{
			// The base defaults are set first, then the paper defaults: A4 portrait, 15 mm margins
			// on every side and a 1 × 1 grid. These give a 15 + 180 + 15 = 210 by 15 + 267 + 15 =
			// 297 panel.
			base.Initialize();
			// Margin プロパティ
			_margin = true;

			// MarginSize プロパティ
			_marginSize = new MarginsF(15.0f, 15.0f, 15.0f, 15.0f);

			// DrawMargin プロパティ
			_drawMargin = true;

			// PaperKind プロパティ
			_paperKind = PaperKind.A4;

			// PaperOrientation プロパティ
			_paperOrientation = PaperOrientation.Portrait;

			// ColCount プロパティ
			_colCount = 1;

			// RowCount プロパティ
			_rowCount = 1;

			// DrawPageBorder プロパティ
			_drawPageBorder = true;

			// プロパティを設定します
			SetPaperSize(_paperKind);
			SetPanelSize();
		}

		/// <summary>
		/// <see cref="PaperPanel"/> のアンマネージ リソースを解放してメモリ再利用の前に実行される、アンマネージ リソースを解放し、その他の操作を実行します。
		/// </summary>
		~PaperPanel()
		{
			// The finalizer passes false, so only unmanaged cleanup runs on this path.
			Dispose(false);
		}

		#region Method
		/// <summary>
		/// 用紙の余白チェックを行います。
		/// </summary>
		protected override void CheckMargin()
		{
			// Nothing is checked when margins are off. Each pair is compared with the sheet side
			// it lies across, using Height for Left/Right in LandScape. Example: PhotoE portrait
			// (82 wide) with 45 + 45 side margins gives 90 ≥ 82, so both side margins become 0
			// while Top and Bottom stay.
			if(Margin)
			{
				switch(_paperOrientation)
				{
					case PaperOrientation.LandScape:
						// 横
						if(_paperSize.Height <= (_marginSize.Left + _marginSize.Right))
						{
							_marginSize.Left = 0.0f;
							_marginSize.Right = 0.0f;
						}
						// 縦
						if(_paperSize.Width <= (_marginSize.Top + _marginSize.Bottom))
						{
							_marginSize.Top = 0.0f;
							_marginSize.Bottom = 0.0f;
						}
						break;
					case PaperOrientation.Portrait:
						// 横
						if(_paperSize.Width <= (_marginSize.Left + _marginSize.Right))
						{
							_marginSize.Left = 0.0f;
							_marginSize.Right = 0.0f;
						}
						// 縦
						if(_paperSize.Height <= (_marginSize.Top + _marginSize.Bottom))
						{
							_marginSize.Top = 0.0f;
							_marginSize.Bottom = 0.0f;
						}
						break;
				}
			}
		}

		/// <summary>
		/// 用紙サイズを設定します。
		/// </summary>
		/// <param name="paperKind">用紙の種類。</param>
		protected virtual void SetPaperSize(PaperKind paperKind)
		{
			// Custom, the one kind not listed below, keeps the current paper size.
			SizeF paperSize = _paperSize;
			// Every listed size is given width first in mm, mostly portrait (narrow side first).
			// JapanesePostCardR is wider than tall and CompactDisc is square.
			switch(paperKind)
			{
				case PaperKind.JapanesePostCard:
					paperSize = new SizeF(107.0f, 154.0f);
					break;
				case PaperKind.JapanesePostCardR:
					// 暫定
					paperSize = new SizeF(214.0f, 154.0f);
					break;
				case PaperKind.PhotoE:
					paperSize = new SizeF(82.0f, 120.0f);
					break;
				case PaperKind.PhotoL:
					paperSize = new SizeF(89.0f, 127.0f);
					break;
				case PaperKind.PhotoHV:
					paperSize = new SizeF(89.0f, 152.0f);
					break;
				case PaperKind.PhotoLP:
					paperSize = new SizeF(89.0f, 254.0f);
					break;
				case PaperKind.PhotoKC:
					paperSize = new SizeF(100.0f, 148.0f);
					break;
				case PaperKind.PhotoKH:
					paperSize = new SizeF(102.0f, 178.0f);
					break;
				case PaperKind.PhotoKP:
					paperSize = new SizeF(102.0f, 305.0f);
					break;
				case PaperKind.Photo2L:
					paperSize = new SizeF(127.0f, 178.0f);
					break;
				case PaperKind.Photo2LH:
					paperSize = new SizeF(127.0f, 226.0f);
					break;
				case PaperKind.Photo2LP:
					paperSize = new SizeF(127.0f, 365.0f);
					break;
				case PaperKind.Letter:
					paperSize = new SizeF(216.0f, 280.0f);
					break;
				case PaperKind.Legal:
					// 8.5 × 14
					paperSize = new SizeF(216.0f, 356.0f);
					break;
				case PaperKind.Tabloid:
					// 11 × 17
					paperSize = new SizeF(280.0f, 432.0f);
					break;
				case PaperKind.CompactDisc:
					paperSize = new SizeF(120.0f, 120.0f);
					break;
				case PaperKind.A0:
					paperSize = new SizeF(841f, 1189f);
					break;
				case PaperKind.A1:
					paperSize = new SizeF(594f, 841f);
					break;
				case PaperKind.A2:
					paperSize = new SizeF(420f, 594f);
					break;
				case PaperKind.A3:
					paperSize = new SizeF(297f, 420f);
					break;
				case PaperKind.A4:
					paperSize = new SizeF(210f, 297f);
					break;
				case PaperKind.A5:
					paperSize = new SizeF(148f, 210f);
					break;
				case PaperKind.A6:
					paperSize = new SizeF(105f, 148f);
					break;
				case PaperKind.A7:
					paperSize = new SizeF(74f, 105f);
					break;
				case PaperKind.A8:
					paperSize = new SizeF(52f, 74f);
					break;
				case PaperKind.A9:
					paperSize = new SizeF(37f, 52f);
					break;
				case PaperKind.A10:
					paperSize = new SizeF(26f, 37f);
					break;
				case PaperKind.B0:
					paperSize = new SizeF(1030f, 1456f);
					break;
				case PaperKind.B1:
					paperSize = new SizeF(728f, 1030f);
					break;
				case PaperKind.B2:
					paperSize = new SizeF(515f, 728f);
					break;
				case PaperKind.B3:
					paperSize = new SizeF(364f, 515f);
					break;
				case PaperKind.B4:
					paperSize = new SizeF(257f, 364f);
					break;
				case PaperKind.B5:
					paperSize = new SizeF(182f, 257f);
					break;
				case PaperKind.B6:
					paperSize = new SizeF(128f, 182f);
					break;
				case PaperKind.B7:
					paperSize = new SizeF(91f, 128f);
					break;
				case PaperKind.B8:
					paperSize = new SizeF(64f, 91f);
					break;
				case PaperKind.B9:
					paperSize = new SizeF(45f, 64f);
					break;
				case PaperKind.B10:
					paperSize = new SizeF(32f, 45f);
					break;
			}

			// Only the field is written; callers must call SetPanelSize and raise any events
			// themselves.
			_paperSize = paperSize;
		}

		/// <summary>
		/// パネルサイズを設定します。
		/// </summary>
		/// <remarks>
		/// オーバーライドする時は最後にこのメソッドを呼んでください。
		/// </remarks>
		protected virtual void SetPanelSize()
		{
			// With margins, each sheet adds only its inner area, and the outer margins are added
			// once around the whole grid. Example: A4 portrait, 15 mm margins, 2 columns gives w =
			// 180 and a width of 15 + 360 + 15 = 390; without margins the same grid is 420 × 297.
			SizeF panelSize = SizeF.Empty;
			float w = 0.0f;
			float h = 0.0f;

			if(_margin)
			{
				switch(_paperOrientation)
				{
					case PaperOrientation.LandScape:
						w = _paperSize.Height- (_marginSize.Left + _marginSize.Right);
						h = _paperSize.Width - (_marginSize.Top + _marginSize.Bottom);
						break;
					case PaperOrientation.Portrait:
						w = _paperSize.Width - (_marginSize.Left + _marginSize.Right);
						h = _paperSize.Height - (_marginSize.Top + _marginSize.Bottom);
						break;
				}
				// Interior margins between neighbouring sheets are left out, which matches the
				// ColCount remarks about joined sheets.
				panelSize = new SizeF(_marginSize.Left + (w * _colCount) + _marginSize.Right, _marginSize.Top + (h * _rowCount) + _marginSize.Bottom);
			}
			else
			{
				switch(_paperOrientation)
				{
					case PaperOrientation.LandScape:
						w = _paperSize.Height;
						h = _paperSize.Width;
						break;
					case PaperOrientation.Portrait:
						w = _paperSize.Width;
						h = _paperSize.Height;
						break;
				}
				// Without margins the panel is just the oriented sheet size multiplied by the
				// counts.
				panelSize = new SizeF((w * _colCount), (h * _rowCount));
			}
			
			_panelSize = panelSize;
		}

		/// <summary>
		/// DrawPanel クラスのグリッドの描画を処理します。
		/// </summary>
		/// <param name="e"> 描画イベントのデータを含む JsDrawControl.Panel.PanelPaintEventArgs。</param>
		protected override void OnGridPaint(PanelPaintEventArgs e)
		{
			// The base grid is drawn first, so the page border lines appear on top of it.
			base.OnGridPaint(e);

			// 用紙の境界線
			if(_drawPageBorder)
			{
				// パネルの原点 + 余白
				float x = _innerBounds.Left;
				// Stepping starts at the inner bounds' origin, which is the first sheet's
				// printable corner, and moves by one sheet's inner size each time.
				float y = _innerBounds.Top;
				float w = 0.0f, h = 0.0f;
				switch(_paperOrientation)
				{
					case PaperOrientation.LandScape:
						if(_margin)
						{
							w = _paperSize.Height - (_marginSize.Left + _marginSize.Right);
							h = _paperSize.Width - (_marginSize.Top + _marginSize.Bottom);
						}
						else
						{
							w = _paperSize.Height;
							h = _paperSize.Width;
						}
						break;
					case PaperOrientation.Portrait:
						if(_margin)
						{
							w = _paperSize.Width - (_marginSize.Left + _marginSize.Right);
							h = _paperSize.Height - (_marginSize.Top + _marginSize.Bottom);
						}
						else
						{
							w = _paperSize.Width;
							h = _paperSize.Height;
						}
						break;
				}
			
				// Starting at 1 draws ColCount − 1 lines, only at interior sheet boundaries and
				// never at the outer edges.
				for(int i=1; i<_colCount; i++)
				{
					x += w;
					// A line is drawn only when x lies strictly between 0 and the right edge of
					// the drawable area.
					if(0.0f < x && x < _drawBounds.Right)
					{
						PointF p1 = e.CoordConv.ConvScaleToItemPoint(new PointF(x, _drawBounds.Top));
						PointF p2 = e.CoordConv.ConvScaleToItemPoint(new PointF(x, _drawBounds.Bottom));
						// After conversion to item coordinates the line is shortened by 1 unit at
						// each end.
						p1.Y += 1.0f;
						p2.Y -= 1.0f;
						e.PanelGraphics.DrawLine(Pens.Gray, p1, p2);
					}
				}
				
				// Horizontal boundaries follow the same pattern as the columns, giving RowCount −
				// 1 lines stepped by the sheet's inner height.
				for(int i=1; i<_rowCount; i++)
				{
					y += h;
					if(0.0f < y && y < _drawBounds.Bottom)
					{
						PointF p1 = e.CoordConv.ConvScaleToItemPoint(new PointF(_drawBounds.Left, y));
						PointF p2 = e.CoordConv.ConvScaleToItemPoint(new PointF(_drawBounds.Right, y));
						p1.X += 1.0f;
						p2.X -= 1.0f;
						e.PanelGraphics.DrawLine(Pens.Gray, p1, p2);
					}
				}
			}
		}

		/// <summary>
		/// 印刷範囲を取得します。
		/// </summary>
		/// <param name="colIndex">列(横)の番号。</param>
		/// <param name="rowIndex">行(縦)の番号。</param>
		/// <returns>印刷範囲。</returns>
		public virtual RectangleF GetPrintBounds(int colIndex, int rowIndex)
		{
			// The cell origin is offset by the Left/Top margin when margins are on. The cell size
			// is the inner bounds divided evenly by the counts.
			float x = (_margin ? _marginSize.Left : 0.0f);
			float y = (_margin ? _marginSize.Top : 0.0f);
			
			float w = _innerBounds.Width / _colCount;
			float h = _innerBounds.Height / _rowCount;
			
			// Example: inner bounds 360 × 267 with 2 columns and 15 mm margins gives w = 180, so
			// column 1 starts at x = 15 + 180 = 195. The indices are not range-checked.
			return new RectangleF(x + (w * colIndex), y + (h * rowIndex), w, h);
		}
		#endregion

		#region Serialize/DeSerialize
		/// <summary>
		/// シリアル化の処理を行います。
		/// </summary>
		/// <param name="e"><see cref="JsDrawControl.IO.SerializeEventArgs"/> SerializeEventArgs。</param>
		protected override void OnSerialize(SerializeEventArgs e)
		{
			// The base fields are written first, then the six paper fields, each under its own
			// column ID that OnDeSerialize matches.
			base.OnSerialize(e);

			e.Writer.Write(16712209, (int)_paperKind);
			e.Writer.Write(16712210, _paperSize);
			e.Writer.Write(16712211, (int)_paperOrientation);
			e.Writer.Write(16712212, _colCount);
			e.Writer.Write(16712213, _rowCount);
			e.Writer.Write(16712214, _drawPageBorder);
		}

		/// <summary>
		/// デシリアル化の処理を行います。
		/// </summary>
		/// <param name="e"><see cref="JsDrawControl.IO.DeSerializeEventArgs"/> DeSerializeEventArgs。</param>
		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			// Each call handles one column. Unknown IDs are passed to the base class.
			switch(e.Column.ColumnID)
			{
				case 16712209:     // PaperKind
					// Values are stored directly, without the clamping or the panel-size recompute
					// done by the property setters.
					_paperKind = (PaperKind)e.Value.GetIntValue();
					break;
				case 16712210:     // PaperSize
					_paperSize = e.Value.GetSizeFValue();
					break;
				case 16712211:     // PaperOrientation
					_paperOrientation = (PaperOrientation)e.Value.GetIntValue();
					break;
				case 16712212:     // ColCount
					_colCount = e.Value.GetIntValue();
					break;
				case 16712213:     // RowCount
					_rowCount = e.Value.GetIntValue();
					break;
				case 16712214:     // DrawPageBorder
					_drawPageBorder = e.Value.GetBoolValue();
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}
		#endregion
		#region Protected Virtual
		/// <summary>
		/// <see cref="PaperPanel"/> が使用しているリソースを解放します。
		/// </summary>
		/// <param name="disposing"> マネージ リソースを破棄する場合は true を指定し、アンマネージ リソースだけを破棄する場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// The disposed flag is set after the base class has released its resources.
			disposed = true;
		}
		#endregion
		#region Field
		/// <summary>用紙の種類。</summary>
		protected PaperKind _paperKind;

		/// <summary>用紙のサイズ(mm)。</summary>
		protected SizeF _paperSize;

		/// <summary>用紙の向き。</summary>
		protected PaperOrientation _paperOrientation;

		/// <summary>横に並べる用紙の枚数。</summary>
		protected int _colCount;

		/// <summary>縦に並べる用紙の枚数。</summary>
		protected int _rowCount;

		/// <summary>用紙の境界線を描画するかどうか。</summary>
		protected bool _drawPageBorder;
		#endregion
	}
}
