/*
 * Holds a drawing panel's page settings (size, optional margins, grid and the line styles for
 * margin and grid), paints them, snaps points and rectangles to the grid, and saves and loads them
 * as numbered columns. Setters that change size or margin keep the cached _drawBounds and
 * _innerBounds in step through CheckMargin and UpdateBounds. Changed setters raise Reflesh and
 * PropertyChanged, and size and margin setters also raise Resize, so a host control can redraw.
 * Changes inside the three LineDataSet objects are forwarded as panel events with a dotted
 * property name. Construction runs Initialize, an optional DeSerializeData, SetEventHandle and
 * UpdateBounds in that order, and Clone reuses that serialize-then-construct route.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using JsDrawControl;
using JsDrawControl.DataSet;
using JsDrawControl.IO;

namespace JsDrawControl.Panel
{
	/// <summary>
	/// 図面パネルを格納するクラスです。
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class DrawPanel : IDrawPanel, IDisposable, ICloneable, JsDrawControl.IO.ISerializable, System.Runtime.Serialization.ISerializable
	{
		#region イベント
		/// <summary>
		/// Resize イベント發生時に呼び出される関数型の定義です。
		/// </summary>
		public event PanelResize_EventHandler Resize;

		/// <summary>
		/// Reflesh イベント發生時に呼び出される関数型の定義です。
		/// </summary>
		public event PanelReflesh_EventHandler Reflesh;

		/// <summary>
		/// PropertyChanged イベント發生時に呼び出される関数型の定義です。
		/// </summary>
		public event PanelPropertyChanged_EventHandler PropertyChanged;

		/// <summary>
		/// Paint イベント發生時に呼び出される関数型の定義です。
		/// </summary>
		public event PanelPaint_EventHandler Paint;

		/// <summary>
		/// GridPaint イベント發生時に呼び出される関数型の定義です。
		/// </summary>
		public event PanelGridPaint_EventHandler GridPaint;

		/// <summary>
		/// Serialize イベント發生時に呼び出される関数型の定義です。
		/// </summary>
		public event SerializeEvent_Handler Serialize;

		/// <summary>
		/// DeSerialize イベント發生時に呼び出される関数型の定義です。
		/// </summary>
		public event DeSerializeEvent_Handler DeSerialize;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// DrawPanel オブジェクトの初期化を行います。
		/// </summary>
		public DrawPanel()
		{
			// Defaults come first, so SetEventHandle has non-null data sets to attach to, and
			// UpdateBounds comes last, so the cached bounds match the default 100 by 100 size.
			// These methods are virtual, so overrides in a derived class run here, before the
			// derived constructor's own body.
			this.Initialize();
			this.SetEventHandle();
			this.UpdateBounds();
		}

		/// <summary>
		/// ファイルから IDataReader オブジェクトを生成して、DrawPanel オブジェクトの初期化を行います。
		/// </summary>
		/// <param name="dataReader">IDataReader オブジェクト</param>
		public DrawPanel(IDataReader dataReader)
		{
			// Initialize fills every field first, so any column missing from the stream, or read
			// as null and skipped, keeps its default value.
			this.Initialize();
			// Fields are assigned directly while loading, so no range checks or events run during
			// this call.
			this.DeSerializeData(dataReader);
			// Handlers are attached only after loading, so they go onto the line data sets that
			// came from the stream rather than onto the defaults Initialize created.
			this.SetEventHandle();
			// Recomputes _drawBounds and _innerBounds from the loaded size and margin, which
			// loading itself does not do.
			this.UpdateBounds();
		}

		/// <summary>
		/// お互いへのリンクを維持しながら参照オブジェクトをバイト列に直列化する入れ物情報と受け渡される文章の情報を使用して、新しい DrawPanel オブジェクトを初期化します。
		/// </summary>
		/// <param name="info">直列化するのに必要な情報を保持している SerializationInfo オブジェクト</param>
		/// <param name="context">転送先と転送先の情報</param>
		public DrawPanel(SerializationInfo info, StreamingContext context)
		{
			// Follows the same sequence as the IDataReader constructor. The SerializationInfo is
			// wrapped in a reader from SerializerFactory, so runtime serialization reads the same
			// column layout that GetObjectData writes.
			this.Initialize();
			this.DeSerializeData(SerializerFactory.CreateObjectDataReader(info));
			this.SetEventHandle();
			this.UpdateBounds();
		}

		/// <summary>
		/// オブジェクトの初期化を行います。ここにオブジェクト固有のマスタを読み込む処理、データベースからデータを取得する処理等を記述します。
		/// </summary>
		protected virtual void Initialize()
		{
			// These values match the designer defaults elsewhere: ShouldSerializeMarginSize tests
			// against the 10 margins, ShouldSerializeGridSize against the 5 by 5 grid, and the
			// DefaultValue attributes on Margin, DrawMargin, DrawGlid, GridOver, GridBase and both
			// intervals match the assignments below.
			_panelSize = new System.Drawing.Size(100, 100);
			_margin = false;
			_marginSize = new MarginsF(10, 10, 10, 10);
			_drawMargin = true;
			_drawGlid = true;
			_gridOver = true;
			_gridSize = new System.Drawing.SizeF(5, 5);
			_gridBase = GridBase.Panel;
			// With first interval 2 and second interval 1, grid lines alternate. Even-numbered
			// lines use the solid first style and odd ones the dashed second style, because a line
			// that matches the first interval never reaches the second test.
			_firstGridLineInterval = 2;
			_secondGridLineInterval = 1;
			// These three objects are replaced when a stream supplies them, so SetEventHandle must
			// run afterwards to subscribe to whichever instances end up in the fields.
			_marginLineDataSet = new LineDataSet(1.0f, Color.Gray, PenStyle.Solid, PenCap.Round);
			_firstGridLineDataSet = new LineDataSet(1.0f, Color.LightGray, PenStyle.Solid, PenCap.Round);
			_secondGridLineDataSet = new LineDataSet(1.0f, Color.LightGray, PenStyle.Dash, PenCap.Round);
		}

		/// <summary>
		/// イベントハンドルの設定を行います。これはコンストラクタからの呼び出しされますので通常は使いません。
		/// </summary>
		protected virtual void SetEventHandle()
		{
			// Only the initial subscriptions are made here. The data set property setters move the
			// subscription when an instance is replaced, so each handler stays attached to the
			// current instance.
			this._marginLineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.marginLineDataSet_PropertyChanged);
			this._firstGridLineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.firstGridLineDataSet_PropertyChanged);
			this._secondGridLineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.secondGridLineDataSet_PropertyChanged);
		}

		/// <summary>
		/// DrawPanel デストラクタ。
		/// </summary>
		~DrawPanel()
		{
			// Runs only when Dispose was not called, because Dispose suppresses finalization. It
			// passes false, as in the standard dispose pattern.
			this.Dispose(false);
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// パネルのサイズを取得、設定します。
		/// </summary>
		[System.ComponentModel.Description("パネルのサイズを取得、設定します。")]
		[System.ComponentModel.Category("パネル")]
		public virtual SizeF PanelSize
		{
			get
			{
				return _panelSize;
			}
			set
			{
				// Negative width or height is clamped to zero before the comparison. For example,
				// setting (-5, 50) on a panel that is already (0, 50) changes nothing and raises
				// no events.
				SizeF buf = value;
				if (buf.Width < 0) buf.Width = 0;
				if (buf.Height < 0) buf.Height = 0;
				if (this._panelSize != buf)
				{
					SizeF buffer = _panelSize;
					this._panelSize = buf;
					// Margins that no longer fit are zeroed before the bounds are recomputed. For
					// example, shrinking the width to 15 with left and right margins of 10 each
					// clears both sides, since 15 <= 20.
					this.CheckMargin();
					this.UpdateBounds();
					// Bounds are updated before any event fires, so handlers that read
					// GetDrawBounds or GetInnerBounds see the new size. PropertyChanged reports
					// the clamped value, not the value passed in.
					this.OnResize(new PanelResizeEventArgs(this._panelSize));
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("PanelSize", new DataBox(buf), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// 余白の有無を取得、設定します。
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("余白の有無を取得、設定します。\n余白の有りの場合は[true]、余白無しの場合は[false] を設定します。")]
		public virtual bool Margin
		{
			get
			{
				return this._margin;
			}
			set
			{
				// Turning margins on runs CheckMargin, which can zero a pair of sides that does
				// not fit the current panel. Resize is raised even though the panel size is
				// unchanged, because the inner bounds move.
				if (this._margin != value)
				{
					bool buffer = this._margin;
					this._margin = value;
					this.CheckMargin();
					this.UpdateBounds();
					this.OnResize(new PanelResizeEventArgs(this._panelSize));
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("Margin", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// 余白のサイズを取得、設定します。
		/// </summary>
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("余白のサイズを取得、設定します。\n余白を有効にするには Margin プロパティを [true] に設定してください。")]
		public virtual MarginsF MarginSize
		{
			get
			{
				return _marginSize;
			}
			set
			{
				MarginsF buf = value;
				if (buf.Left < 0) buf.Left = 0;
				if (buf.Top < 0) buf.Top = 0;
				if (!_marginSize.Equals(value))
				{
					// A margin pair that would leave no room on either axis is rejected with no
					// change and no event. For example, on a 100-wide panel, Left 60 with Right 40
					// is dropped because 100 <= 100. This check applies even while Margin is
					// false.
					if (_panelSize.Width <= buf.Left + buf.Right || _panelSize.Height <= buf.Top + buf.Bottom)
					{
						return;
					}
					MarginsF buffer = this._marginSize;
					this._marginSize = buf;
					// New margins reach _innerBounds through UpdateBounds. While Margin is false
					// they are stored, but the inner bounds stay equal to the whole panel.
					this.UpdateBounds();
					this.OnResize(new PanelResizeEventArgs(this._panelSize));
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("MarginSize", new DataBox(buf), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// MarginSize プロパティをシリアル化するかを判断する値を取得します。
		/// </summary>
		/// <returns>マージンが既定値と異なる場合は true を返します。</returns>
		protected virtual bool ShouldSerializeMarginSize()
		{
			// The property grid and designer call this through the ShouldSerialize naming
			// convention. It returns false only when all four sides equal the 10 set in
			// Initialize.
			return this._marginSize.Left != 10
				|| this._marginSize.Right != 10
				|| this._marginSize.Top != 10
				|| this._marginSize.Bottom != 10;
		}

		/// <summary>
		/// 余白の境界線を描画するかどうかを取得、設定します。
		/// </summary>
		[System.ComponentModel.Description("余白の境界線を描画するかどうかを設定します。\n[true]にすると境界線を描画します。\nMargin プロパティが [false] の場合は描画されません。")]
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.DefaultValue(true)]
		public virtual bool DrawMargin
		{
			get
			{
				return this._drawMargin;
			}
			set
			{
				// Only painting depends on this flag. OnPaint draws the margin rectangle only when
				// both this flag and Margin are true, and OnGridPaint clips the grid to the inner
				// bounds when it is true and to the whole panel when it is false. No Resize is
				// raised.
				if (this._drawMargin != value)
				{
					bool buffer = this._drawMargin;
					this._drawMargin = value;
					this.UpdateBounds();
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("DrawMargin", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// 余白の境界線を描画するデータセットを取得、設定します。
		/// </summary>
		[System.ComponentModel.Category("パネル")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[System.ComponentModel.Description("マージンの境界線を描画するラインデータセットを設定します。")]
		public virtual LineDataSet MarginLineDataSet
		{
			get
			{
				return this._marginLineDataSet;
			}
			set
			{
				// Replacement is decided by reference, so reassigning the same instance does
				// nothing, while an equal but distinct instance is swapped in. The handler moves
				// from the old instance to the new one so only the current data set's changes are
				// forwarded. The new value must be non-null, because it is subscribed to at once.
				if (!object.ReferenceEquals(this._marginLineDataSet, value))
				{
					if (this._marginLineDataSet != null)
					{
						this._marginLineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(this.marginLineDataSet_PropertyChanged);
					}
					JsDrawControl.DataSet.LineDataSet buffer = this._marginLineDataSet;
					this._marginLineDataSet = value;
					this._marginLineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.marginLineDataSet_PropertyChanged);
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("MarginLineDataSet", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// グリッドを描画するかどうかを取得、設定します。
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("グリッドを描画するかどうかを設定します。\n[true]にするとグリッドを描画します。")]
		public virtual bool DrawGlid
		{
			get
			{
				return this._drawGlid;
			}
			set
			{
				// Only OnPaint reads this flag. Grid snapping in GetForcedPoint depends on
				// GridOver instead.
				if (this._drawGlid != value)
				{
					bool buffer = this._drawGlid;
					this._drawGlid = value;
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("DrawGlid", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// グリッドに合わせるかどうかを取得、設定します。
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("アイテムをグリッドに合わせるかどうかを設定します。\n[true]にするとアイテムをグリッドに合わせて配置します")]
		public virtual bool GridOver
		{
			get
			{
				return this._gridOver;
			}
			set
			{
				// Controls snapping only: GetForcedPoint and GetForcedRect return their input
				// unchanged while it is false. The grid's appearance does not depend on it, though
				// Reflesh is still raised.
				if (this._gridOver != value)
				{
					bool buffer = this._gridOver;
					this._gridOver = value;
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("GridOver", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// グリッドのサイズを取得、設定します。
		/// </summary>
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("グリッドのサイズを設定します。\nグリッドを描画するには DrawGlidプロパティを [true]に設定してください。")]
		public virtual SizeF GridSize
		{
			get
			{
				return this._gridSize;
			}
			set
			{
				// Negative sizes are clamped to zero after the change test. A zero width or height
				// stops OnGridPaint from drawing any grid and leaves that axis unsnapped in
				// GetForcedPoint.
				if (this._gridSize != value)
				{
					SizeF buf = value;
					if (buf.Width < 0) buf.Width = 0;
					if (buf.Height < 0) buf.Height = 0;
					SizeF buffer = this._gridSize;
					this._gridSize = buf;
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("GridSize", new DataBox(buf), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// GridSize プロパティをシリアル化するかを判断する値を取得します。
		/// </summary>
		/// <returns>グリッドサイズが既定値と異なる場合は true を返します。</returns>
		protected virtual bool ShouldSerializeGridSize()
		{
			// Uses the same convention as ShouldSerializeMarginSize, tested against the 5 by 5
			// grid set in Initialize.
			return this._gridSize.Width != 5 || this._gridSize.Height != 5;
		}

		/// <summary>
		/// グリッドを描画する基点を取得、設定します。
		/// </summary>
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("グリッドを描画する基点を設定します。")]
		[System.ComponentModel.DefaultValue(GridBase.Panel)]
		public virtual GridBase GridBase
		{
			get
			{
				return this._gridBase;
			}
			set
			{
				// Panel counts grid lines from the panel origin, and Margin counts from the inner
				// bounds' top-left corner (see OnGridPaint). The old and new values are boxed as
				// int, the same form OnSerialize writes.
				if (this._gridBase != value)
				{
					GridBase buffer = this._gridBase;
					this._gridBase = value;
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("GridBase", new DataBox((int)value), new DataBox((int)buffer)));
				}
			}
		}

		/// <summary>
		/// ファーストグリッドの間隔を取得、設定します。
		/// </summary>
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("ファーストグリッドの間隔を設定します。０以下の値を設定するとグリッドは描画されません")]
		[System.ComponentModel.DefaultValue(2)]
		public virtual int FirstGridLineInterval
		{
			get
			{
				return this._firstGridLineInterval;
			}
			set
			{
				// No range check is made. Zero or negative values are kept and make OnGridPaint
				// skip the first style; that test also keeps the modulo there from dividing by
				// zero.
				if (this._firstGridLineInterval != value)
				{
					int buffer = this._firstGridLineInterval;
					this._firstGridLineInterval = value;
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("FirstGridLineInterval", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// セカンドグリッドの間隔を取得、設定します。
		/// </summary>
		[System.ComponentModel.DefaultValue(1)]
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("セカンドグリッドの間隔を設定します。０以下の値を設定するとグリッドは描画されません。また、ファーストグリッドと重なる場合も描画されません。")]
		public virtual int SecondGridLineInterval
		{
			get
			{
				return this._secondGridLineInterval;
			}
			set
			{
				if (this._secondGridLineInterval != value)
				{
					int buffer = this._secondGridLineInterval;
					this._secondGridLineInterval = value;
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("SecondGridLineInterval", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// ファーストグリッドのラインデータセットを取得、設定します。
		/// </summary>
		[System.ComponentModel.Category("パネル")]
		[System.ComponentModel.Description("ファーストグリッドのラインデータセットを設定します。")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public virtual LineDataSet FirstGridLineDataSet
		{
			get
			{
				return this._firstGridLineDataSet;
			}
			set
			{
				// Follows the same replacement rules as MarginLineDataSet: reference comparison,
				// the handler moved to the new instance, and a non-null value required.
				if (!object.ReferenceEquals(this._firstGridLineDataSet, value))
				{
					if (this._firstGridLineDataSet != null)
					{
						this._firstGridLineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(this.firstGridLineDataSet_PropertyChanged);
					}
					JsDrawControl.DataSet.LineDataSet buffer = this._firstGridLineDataSet;
					this._firstGridLineDataSet = value;
					this._firstGridLineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.firstGridLineDataSet_PropertyChanged);
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("FirstGridLineDataSet", new DataBox(value), new DataBox(buffer)));
				}
			}
		}

		/// <summary>
		/// セカンドグリッドのラインデータセットを取得、設定します。
		/// </summary>
		[System.ComponentModel.Description("セカンドグリッドのラインデータセットを設定します。")]
		[System.ComponentModel.Category("パネル")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public virtual LineDataSet SecondGridLineDataSet
		{
			get
			{
				return this._secondGridLineDataSet;
			}
			set
			{
				// Follows the same replacement rules as MarginLineDataSet: reference comparison,
				// the handler moved to the new instance, and a non-null value required.
				if (!object.ReferenceEquals(this._secondGridLineDataSet, value))
				{
					if (this._secondGridLineDataSet != null)
					{
						this._secondGridLineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(this.secondGridLineDataSet_PropertyChanged);
					}
					JsDrawControl.DataSet.LineDataSet buffer = this._secondGridLineDataSet;
					this._secondGridLineDataSet = value;
					this._secondGridLineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(this.secondGridLineDataSet_PropertyChanged);
					this.OnReflesh(new PanelRefleshEventArgs(GetDrawBounds()));
					this.OnPropertyChanged(new PanelPropertyChangedEventArgs("SecondGridLineDataSet", new DataBox(value), new DataBox(buffer)));
				}
			}
		}
		#endregion

		#region メソッド (PUBLIC)
		/// <summary>
		/// DrawPanel オブジェクトを描画するメソッドです。
		/// </summary>
		/// <param name="panelGraphics">非公開。</param>
		/// <param name="coordConv">非公開。</param>
		/// <param name="scaleDrawBounds">非公開。</param>
		/// <param name="itemDrawBounds">非公開。</param>
		internal virtual void DoPaint(Graphics panelGraphics, Util.CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF itemDrawBounds)
		{
			// OnGridPaint uses scaleDrawBounds, the visible area in panel coordinates, to clip the
			// grid. OnPaint uses itemDrawBounds, the visible area in item coordinates, to clamp
			// the rectangles it draws.
			PanelPaintEventArgs e = new PanelPaintEventArgs(panelGraphics, coordConv, scaleDrawBounds, itemDrawBounds);
			this.OnPaint(e);
		}

		/// <summary>
		/// DrawPanel オブジェクトを印刷するメソッド。
		/// </summary>
		/// <param name="panelGraphics">非公開。</param>
		/// <param name="coordConv">非公開。</param>
		/// <param name="scaleDrawBounds">非公開。</param>
		/// <param name="itemDrawBounds">非公開。</param>
		internal virtual void DoPrint(Graphics panelGraphics, Util.CoordConverter coordConv, RectangleF scaleDrawBounds, RectangleF itemDrawBounds)
		{
			// Packs the arguments into the same event-args type used for painting and passes them
			// to OnPrint.
			PanelPaintEventArgs e = new PanelPaintEventArgs(panelGraphics, coordConv, scaleDrawBounds, itemDrawBounds);
			this.OnPrint(e);
		}

		/// <summary>
		/// オブジェクトを IO.SerializationInfo オブジェクトに直列化し、直列化ストリーム全体を作成するのに必要な値をそれに格納するメソッドです。
		/// </summary>
		/// <param name="info">直列化のオブジェクトデータが入っている SerializationInfo オブジェクト</param>
		/// <param name="context">このシリアライズのコンテキスト情報、StreamingContext オブジェクト</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Wraps the runtime SerializationInfo in an IDataWriter, so the same OnSerialize
			// column writes serve both runtime serialization and SerializeData. The
			// SerializationInfo constructor reads them back.
			IDataWriter dw = SerializerFactory.CreateObjectDataWriter(info);
			SerializeEventArgs e = new SerializeEventArgs(dw);
			this.OnSerialize(e);
		}

		/// <summary>
		/// ObjectDataWriter オブジェクトを引数にオブジェクトを直列化するメソッドです。
		/// </summary>
		/// <param name="dw">ObjectDataWriter オブジェクト</param>
		public virtual void SerializeData(IDataWriter dw)
		{
			// Clone uses this method: it writes through a binary writer and reads the result back
			// through the IDataReader constructor.
			SerializeEventArgs e = new SerializeEventArgs(dw);
			this.OnSerialize(e);
		}

		/// <summary>
		/// IDataReader オブジェクトを引数にオブジェクトを逆直列化するメソッドです。
		/// </summary>
		/// <param name="dr">IDataReader オブジェクト</param>
		public virtual void DeSerializeData(IDataReader dr)
		{
			// Each Read moves to the next column. The loop ends when the reader runs out, reports
			// an error, or reaches column ID 0, and any columns after that marker are left for the
			// caller. Columns read before an error keep their loaded values.
			while (dr.Read())
			{
				if (dr.HasError)
				{
					// エラー発生
					break;
				}
				if (dr.CurrentColumn.ColumnID == 0)
				{
					// オブジェクトの最終データまで逆シリアル化が完了
					break;
				}
				// A null value is skipped, so the field keeps what it held before, which is the
				// Initialize default when called from a constructor.
				if (dr.CurrentValue != null)
				{
					// During construction no outside code can have subscribed to DeSerialize yet,
					// so a derived type that reads its own columns has to override OnDeSerialize.
					DeSerializeEventArgs e = new DeSerializeEventArgs(dr.CurrentColumn, dr.CurrentValue);
					this.OnDeSerialize(e);
				}
			}
		}
		#endregion

		#region メソッド (PROTECTED)
		/// <summary>
		/// ObjectDataWriter オブジェクトを引数にオブジェクトを直列化するメソッドです。
		/// </summary>
		/// <param name="e">直列化のイベントオブジェクト</param>
		protected virtual void OnSerialize(SerializeEventArgs e)
		{
			// Each column ID written here must match a case label in OnDeSerialize, and changing
			// one breaks reading of streams already written. The GridBase enum is written as int
			// and read back with GetIntValue.
			e.Writer.Write(16712193, _panelSize);
			e.Writer.Write(16712194, _margin);
			e.Writer.Write(16712195, _marginSize);
			e.Writer.Write(16712196, _drawMargin);
			e.Writer.Write(16712197, _drawGlid);
			e.Writer.Write(16712198, _gridOver);
			e.Writer.Write(16712199, _gridSize);
			e.Writer.Write(16712200, (int)_gridBase);
			e.Writer.Write(16712201, _firstGridLineInterval);
			e.Writer.Write(16712202, _secondGridLineInterval);
			e.Writer.Write(16712203, _firstGridLineDataSet);
			e.Writer.Write(16712204, _secondGridLineDataSet);
			e.Writer.Write(16712205, _marginLineDataSet);
			// Raised after the thirteen base columns, so a subscriber appends its own columns
			// behind them.
			if (this.Serialize != null)
			{
				this.Serialize(this, e);
			}
		}

		/// <summary>
		/// IDataReader オブジェクトを引数にオブジェクトを逆直列化するメソッドです。
		/// </summary>
		/// <param name="e">逆直列化のイベントオブジェクト</param>
		protected virtual void OnDeSerialize(DeSerializeEventArgs e)
		{
			// Fields are assigned directly, bypassing the setters. No clamping, CheckMargin or
			// bounds update runs, and replaced line data sets get no handler move, so the
			// constructors call SetEventHandle and UpdateBounds afterwards. IDs with no case leave
			// every field untouched.
			switch (e.Column.ColumnID)
			{
				case 16712193:
					_panelSize = e.Value.GetSizeFValue();
					break;
				case 16712194:
					_margin = e.Value.GetBoolValue();
					break;
				case 16712195:
					_marginSize = e.Value.GetMarginsFValue();
					break;
				case 16712196:
					_drawMargin = e.Value.GetBoolValue();
					break;
				case 16712197:
					_drawGlid = e.Value.GetBoolValue();
					break;
				case 16712198:
					_gridOver = e.Value.GetBoolValue();
					break;
				case 16712199:
					_gridSize = e.Value.GetSizeFValue();
					break;
				case 16712200:
					_gridBase = (GridBase)e.Value.GetIntValue();
					break;
				case 16712201:
					_firstGridLineInterval = e.Value.GetIntValue();
					break;
				case 16712202:
					_secondGridLineInterval = e.Value.GetIntValue();
					break;
				case 16712203:
					_firstGridLineDataSet = (LineDataSet)e.Value.GetCustomValue();
					break;
				case 16712204:
					_secondGridLineDataSet = (LineDataSet)e.Value.GetCustomValue();
					break;
				case 16712205:
					_marginLineDataSet = (LineDataSet)e.Value.GetCustomValue();
					break;
			}
			// Raised for every column, including those the switch handled, so a handler must check
			// the column ID itself.
			if (this.DeSerialize != null)
			{
				this.DeSerialize(this, e);
			}
		}

		/// <summary>
		/// OnPaint メソッドです。
		/// </summary>
		/// <param name="e">パネル描画のイベントオブジェクト</param>
		protected virtual void OnPaint(PanelPaintEventArgs e)
		{
			// Converts the whole panel rectangle from panel coordinates to item coordinates before
			// it is clamped to the visible area.
			RectangleF sDrawBounds = e.CoordConv.ConvScaleToItemRect(_drawBounds);
			//ビットマップで管理されている論理描画領域は右下が-1ずれているので修正
			if (sDrawBounds.X < 0)
			{
				sDrawBounds.Width = sDrawBounds.Right + 1;
				sDrawBounds.X = -1;
			}
			if (sDrawBounds.Y < 0)
			{
				sDrawBounds.Height = sDrawBounds.Bottom + 1;
				sDrawBounds.Y = -1;
			}
			// A right edge beyond the view is pulled in to one unit past the view's right edge.
			// For example, a view right of 50 with left -1 gives width 52 and right 51, so the cut
			// side of the outline stays out of sight.
			if (e.ItemDrawBounds.Right < sDrawBounds.Right)
			{
				sDrawBounds.Width = e.ItemDrawBounds.Right - sDrawBounds.Left + 1;
			}
			if (e.ItemDrawBounds.Bottom < sDrawBounds.Bottom)
			{
				sDrawBounds.Height = e.ItemDrawBounds.Bottom - sDrawBounds.Top + 1;
			}
			// The layers are drawn in order, each covering the one before: white fill, grid,
			// margin rectangle, then the black outline. The Paint event comes last, so subscribers
			// draw on top.
			e.PanelGraphics.FillRectangle(Brushes.White, sDrawBounds);
			if (this.DrawGlid)
			{
				OnGridPaint(e);
			}
			// The margin rectangle is clamped by the same rules as the panel rectangle above, then
			// drawn with the margin line style.
			if (this._margin && this._drawMargin)
			{
				RectangleF smgBounds = e.CoordConv.ConvScaleToItemRect(_innerBounds);
				if (smgBounds.X < 0)
				{
					smgBounds.Width = smgBounds.Right + 1;
					smgBounds.X = -1;
				}
				if (smgBounds.Y < 0)
				{
					smgBounds.Height = smgBounds.Bottom + 1;
					smgBounds.Y = -1;
				}
				if (e.ItemDrawBounds.Right < smgBounds.Right)
				{
					smgBounds.Width = e.ItemDrawBounds.Right - smgBounds.Left + 1;
				}
				if (e.ItemDrawBounds.Bottom < smgBounds.Bottom)
				{
					smgBounds.Height = e.ItemDrawBounds.Bottom - smgBounds.Top + 1;
				}
				Util.DrawUtil.DrawRectangle(e.PanelGraphics, _marginLineDataSet, smgBounds);
			}
			e.PanelGraphics.DrawRectangle(Pens.Black, sDrawBounds.X, sDrawBounds.Y, sDrawBounds.Width, sDrawBounds.Height);
			if (this.Paint != null)
			{
				this.Paint(this, e);
			}
		}

		/// <summary>
		/// OnPrint メソッドです。
		/// </summary>
		/// <param name="e">パネル印刷のイベントオブジェクト</param>
		protected virtual void OnPrint(PanelPaintEventArgs e)
		{
		}

		/// <summary>
		/// OnGridPaint メソッドです。
		/// </summary>
		/// <param name="e">パネル描画のイベントオブジェクト</param>
		protected virtual void OnGridPaint(PanelPaintEventArgs e)
		{
			// Returns before drawing when either grid dimension is zero, so the divisions below
			// never divide by zero; GridPaint is not raised in that case.
			PointF rpt = System.Drawing.PointF.Empty;
			int wGridNo = 0;
			int hGridNo = 0;
			if (this._gridSize.Width <= 0 || this._gridSize.Height <= 0)
			{
				return;
			}
			switch (this.GridBase)
			{
				case JsDrawControl.GridBase.Panel:
					rpt = new System.Drawing.PointF(0, 0);
					break;
				case JsDrawControl.GridBase.Margin:
					wGridNo = -(int)Math.Floor(this._innerBounds.X / this.GridSize.Width);
					hGridNo = -(int)Math.Floor(this._innerBounds.Y / this.GridSize.Height);
					rpt = new System.Drawing.PointF(_innerBounds.X + wGridNo * this.GridSize.Width, _innerBounds.Y + hGridNo * this.GridSize.Height);
					break;
			}
			RectangleF li;
			// The clip follows DrawMargin, not Margin, so with margins on but the boundary hidden
			// the grid covers the whole panel. Without margins the inner bounds equal the draw
			// bounds, so both branches agree. When nothing overlaps, Intersect gives an empty
			// rectangle and the loops draw nothing.
			if (this._drawMargin)
			{
				li = System.Drawing.RectangleF.Intersect(_innerBounds, e.ScaleDrawBounds);
			}
			else
			{
				li = System.Drawing.RectangleF.Intersect(_drawBounds, e.ScaleDrawBounds);
			}
			// lwno counts grid steps from rpt to the first line at or past the clip's left edge.
			// It is added to the line number so numbering stays tied to rpt. Continuing the Margin
			// example with a clip starting at 12, lwno is 2 and the first line drawn is number 0.
			int lwno = (int)Math.Ceiling((li.X - rpt.X) / this.GridSize.Width);
			int lhno = (int)Math.Ceiling((li.Y - rpt.Y) / this.GridSize.Height);
			wGridNo += lwno;
			hGridNo += lhno;
			// The first line drawn is the first grid line, rpt plus a grid multiple, at or after
			// the visible left edge, so no lines are stepped through outside the clip. Example:
			// grid width 5, rpt.X 0, li.X 12 gives lwno 3 and a first line at 15.
			float wl = rpt.X + this.GridSize.Width * lwno;
			float hl = rpt.Y + this.GridSize.Height * lhno;
			// Each vertical line spans the clip's full height, converted to item coordinates.
			for (; wl < li.Right; wl += this._gridSize.Width)
			{
				PointF p1 = e.CoordConv.ConvScaleToItemPoint(new PointF(wl, li.Top));
				PointF p2 = e.CoordConv.ConvScaleToItemPoint(new PointF(wl, li.Bottom));
				// Both ends are pulled one item unit inward, so the line stops short of the clip's
				// top and bottom edges.
				p1.Y += 1;
				p2.Y -= 1;
				// The positive-interval tests guard the modulo against zero, and a line matching
				// the first interval is never tested against the second. Negative line numbers in
				// Margin mode still match, since C# % of a negative multiple gives zero.
				if (0 < _firstGridLineInterval && wGridNo % this._firstGridLineInterval == 0)
				{
					Util.DrawUtil.DrawLine(e.PanelGraphics, _firstGridLineDataSet, p1, p2);
				}
				else if (0 < _secondGridLineInterval && wGridNo % this._secondGridLineInterval == 0)
				{
					Util.DrawUtil.DrawLine(e.PanelGraphics, _secondGridLineDataSet, p1, p2);
				}
				wGridNo++;
			}
			// Horizontal lines use the same numbering and style choice as the vertical ones, with
			// their ends pulled in along X instead.
			for (; hl < li.Bottom; hl += this._gridSize.Height)
			{
				PointF p1 = e.CoordConv.ConvScaleToItemPoint(new PointF(li.Left, hl));
				PointF p2 = e.CoordConv.ConvScaleToItemPoint(new PointF(li.Right, hl));
				p1.X += 1;
				p2.X -= 1;
				if (0 < _firstGridLineInterval && hGridNo % this._firstGridLineInterval == 0)
				{
					Util.DrawUtil.DrawLine(e.PanelGraphics, _firstGridLineDataSet, p1, p2);
				}
				else if (0 < _secondGridLineInterval && hGridNo % this._secondGridLineInterval == 0)
				{
					Util.DrawUtil.DrawLine(e.PanelGraphics, _secondGridLineDataSet, p1, p2);
				}
				hGridNo++;
			}
			// Raised after the grid lines and before OnPaint draws the margin rectangle and
			// outline.
			if (this.GridPaint != null)
			{
				this.GridPaint(this, e);
			}
		}

		/// <summary>
		/// OnResize メソッドです。
		/// </summary>
		/// <param name="e">パネルサイズ変更のイベントオブジェクト</param>
		protected virtual void OnResize(PanelResizeEventArgs e)
		{
			// Raised by the size and margin setters after the bounds are recomputed. Overriding
			// lets a derived panel handle the change with or without raising the event.
			if (this.Resize != null)
			{
				this.Resize(this, e);
			}
		}

		/// <summary>
		/// OnReflesh メソッドです。
		/// </summary>
		/// <param name="e">パネル再表示のイベントオブジェクト</param>
		protected virtual void OnReflesh(PanelRefleshEventArgs e)
		{
			// Every caller in this class passes the whole draw bounds, so subscribers are asked to
			// repaint the full panel.
			if (this.Reflesh != null)
			{
				this.Reflesh(this, e);
			}
		}

		/// <summary>
		/// OnPropertyChanged メソッドです。
		/// </summary>
		/// <param name="e">プロパティ変更のイベントオブジェクト</param>
		protected virtual void OnPropertyChanged(PanelPropertyChangedEventArgs e)
		{
			// Carries the property name with the new and old values boxed in DataBox.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, e);
			}
		}

		/// <summary>
		/// マージンのデータセットのプロパティが変更されたときのイベント関数です。
		/// </summary>
		/// <param name="sender">イベントの発生元</param>
		/// <param name="e">イベントオブジェクト</param>
		protected virtual void marginLineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// A change inside the margin line data set is reported as a panel change. It triggers
			// a full repaint and a name prefixed with "MarginLineDataSet.", and the data set's own
			// new and old values are passed through.
			this.OnReflesh(new PanelRefleshEventArgs(this.GetDrawBounds()));
			this.OnPropertyChanged(new PanelPropertyChangedEventArgs("MarginLineDataSet." + e.PropertyName, e.NewValue, e.OldValue));
		}

		/// <summary>
		/// ファーストグリッドのデータセットのプロパティが変更されたときのイベント関数です。
		/// </summary>
		/// <param name="sender">イベントの発生元</param>
		/// <param name="e">イベントオブジェクト</param>
		protected virtual void firstGridLineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// Forwards a first-grid style change the same way as the margin handler, with the
			// prefix "FirstGridLineDataSet.".
			this.OnReflesh(new PanelRefleshEventArgs(this.GetDrawBounds()));
			this.OnPropertyChanged(new PanelPropertyChangedEventArgs("FirstGridLineDataSet." + e.PropertyName, e.NewValue, e.OldValue));
		}

		/// <summary>
		/// セカンドグリッドのデータセットのプロパティが変更されたときのイベント関数です。
		/// </summary>
		/// <param name="sender">イベントの発生元</param>
		/// <param name="e">イベントオブジェクト</param>
		protected virtual void secondGridLineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// Forwards a second-grid style change the same way as the margin handler, with the
			// prefix "SecondGridLineDataSet.".
			this.OnReflesh(new PanelRefleshEventArgs(this.GetDrawBounds()));
			this.OnPropertyChanged(new PanelPropertyChangedEventArgs("SecondGridLineDataSet." + e.PropertyName, e.NewValue, e.OldValue));
		}
		#endregion

		#region メソッド (PUBLIC)
		/// <summary>
		/// 描画領域を参照します。
		/// </summary>
		/// <returns>描画領域を返します。</returns>
		public virtual System.Drawing.RectangleF GetDrawBounds()
		{
			// Returns the rectangle cached by the last UpdateBounds call, which has its origin at
			// 0,0 and the panel size.
			return this._drawBounds;
		}

		/// <summary>
		/// 余白内の領域を取得します。
		/// </summary>
		/// <returns>余白内の領域を返します。</returns>
		public virtual System.Drawing.RectangleF GetInnerBounds()
		{
			// Cached by UpdateBounds, and equal to the draw bounds while Margin is false.
			return this._innerBounds;
		}

		/// <summary>
		/// グリッドに合わせた座標を返します。
		/// </summary>
		/// <param name="pt">元の座標</param>
		/// <returns>グリッドに合わせた座標</returns>
		public virtual System.Drawing.PointF GetForcedPoint(System.Drawing.PointF pt)
		{
			// Each axis is snapped separately to the nearer of the grid line at or below and the
			// one above. For example, grid width 5 and X 7 gives 7 % 5 = 2, candidates 5 and 10,
			// and 5 wins. A tie such as 7.5 goes to the upper line, because the test is strict
			// less-than.
			System.Drawing.PointF rpt = pt;
			if (this._gridOver)
			{
				float px = pt.X;
				// With a zero grid width both candidates equal px, so that axis comes back
				// unchanged.
				float ux = 0 < this._gridSize.Width ? px - (px % this._gridSize.Width) : px;
				float vx = ux + this._gridSize.Width;
				if ((pt.X - ux) < (vx - pt.X))
				{
					px = ux;
				}
				else
				{
					px = vx;
				}
				float py = pt.Y;
				float uy = 0 < this._gridSize.Height ? py - (py % this._gridSize.Height) : py;
				float vy = uy + this._gridSize.Height;
				if ((pt.Y - uy) < (vy - pt.Y))
				{
					py = uy;
				}
				else
				{
					py = vy;
				}
				rpt = new System.Drawing.PointF(px, py);
			}
			return rpt;
		}

		/// <summary>
		/// グリッドに合わせた長形領域を返します。
		/// </summary>
		/// <param name="rect">元の長形領域</param>
		/// <returns>グリッドに合わせた長形領域</returns>
		public virtual System.Drawing.RectangleF GetForcedRect(System.Drawing.RectangleF rect)
		{
			// Both corners are snapped and the rectangle is moved with its width and height kept,
			// so on each axis the corner that lands closer to a grid line decides the position.
			// For example, with grid 5, X 3 and width 11, the left edge 3 snaps to 5 (distance 2)
			// and the right edge 14 snaps to 15 (distance 1), so the right edge wins and X becomes
			// 15 - 11 = 4.
			System.Drawing.RectangleF rrect = rect;
			if (this._gridOver)
			{
				// Starting at int.MaxValue makes the top-left corner win the first comparison. The
				// bottom-right corner replaces it only when strictly closer, so ties keep the
				// top-left result.
				float lx = int.MaxValue;
				float ly = int.MaxValue;
				PointF pt1 = new PointF(rect.Left, rect.Top);
				PointF fpt1 = this.GetForcedPoint(pt1);
				float l1 = System.Math.Abs(pt1.X - fpt1.X);
				float l2 = System.Math.Abs(pt1.Y - fpt1.Y);
				if (l1 < lx)
				{
					rrect.X = fpt1.X;
					lx = l1;
				}
				if (l2 < ly)
				{
					rrect.Y = fpt1.Y;
					ly = l2;
				}
				PointF pt2 = new PointF(rect.Right, rect.Bottom);
				PointF fpt2 = this.GetForcedPoint(pt2);
				float l3 = System.Math.Abs(pt2.X - fpt2.X);
				float l4 = System.Math.Abs(pt2.Y - fpt2.Y);
				if (l3 < lx)
				{
					rrect.X = fpt2.X - rect.Width;
					lx = l3;
				}
				if (l4 < ly)
				{
					rrect.Y = fpt2.Y - rect.Height;
					ly = l4;
				}
			}
			return rrect;
		}

		/// <summary>
		/// 余白が正しいかどうかを検査します。
		/// </summary>
		protected virtual void CheckMargin()
		{
			// Acts only while margins are on. Each axis whose two sides fill the whole panel or
			// more has both sides set to zero; for example, height 20 with top and bottom 10
			// clears both because 20 <= 20. No MarginSize PropertyChanged is raised for this.
			if (this._margin)
			{
				if (this._panelSize.Width <= this._marginSize.Left + this._marginSize.Right)
				{
					this._marginSize.Left = 0;
					this._marginSize.Right = 0;
				}
				if (this._panelSize.Height <= this._marginSize.Top + this._marginSize.Bottom)
				{
					this._marginSize.Top = 0;
					this._marginSize.Bottom = 0;
				}
			}
		}

		/// <summary>
		/// 領域の計算をおこないます。
		/// </summary>
		protected virtual void UpdateBounds()
		{
			// _drawBounds always starts at the origin. With margins of 10 on each side of a 100 by
			// 80 panel, _innerBounds becomes (10, 10, 80, 60). Without margins it equals
			// _drawBounds, which OnGridPaint and GetInnerBounds rely on.
			this._drawBounds = new RectangleF(0, 0, this._panelSize.Width, this._panelSize.Height);
			if (this._margin)
			{
				this._innerBounds = new RectangleF(this._marginSize.Left, this._marginSize.Top, this._panelSize.Width - (this._marginSize.Left + this._marginSize.Right), this._panelSize.Height - (this._marginSize.Top + this._marginSize.Bottom));
			}
			else
			{
				this._innerBounds = new RectangleF(0, 0, this._panelSize.Width, this._panelSize.Height);
			}
		}
		#endregion

		#region IClone Members

		/// <summary>
		/// オブジェクトの複製を作成します。
		/// </summary>
		/// <returns>オブジェクトの複製</returns>
		public virtual object Clone()
		{
			// Copies by round-tripping through serialization, so the line data sets are rebuilt as
			// new objects and no event subscribers carry over to the copy.
			IDrawPanel buffer = null;
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				using (BinaryDataWriter dw = (BinaryDataWriter)SerializerFactory.CreateBinaryDataWriter(ms))
				{
					this.SerializeData(dw);
				}
				// The stream is rewound so the reader starts at the first column written.
				ms.Seek(0L, System.IO.SeekOrigin.Begin);
				// Constructs the runtime type, so a derived panel is cloned as itself. That type
				// needs a public constructor taking an IDataReader for Activator to find.
				buffer = (IDrawPanel)Activator.CreateInstance(this.GetType(), new object[] { SerializerFactory.CreateBinaryDataReader(ms) });
			}
			return buffer;
		}
		#endregion

		#region Object オーバーライド
		/// <summary>
		/// DrawPanel オブジェクトの文字列表現を返します。
		/// </summary>
		/// <returns>DrawPanel オブジェクトの文字列表現</returns>
		public override string ToString()
		{
			// Doubled braces print literal braces around the list, and null line data sets print
			// as "<null>".
			return String.Format("{{PanelSize={0},Margin={1},MarginSize={2},DrawMargin={3},DrawGlid={4},GridOver={5},GridSize={6},GridBase={7},FirstGridLineInterval={8},SecondGridLineInterval={9},FirstGridLineDataSet={10},SecondGridLineDataSet={11},MarginLineDataSet={12}}}",
				this._panelSize,
				this._margin,
				this._marginSize,
				this._drawMargin,
				this._drawGlid,
				this._gridOver,
				this._gridSize,
				this._gridBase,
				this._firstGridLineInterval,
				this._secondGridLineInterval,
				this._firstGridLineDataSet == null ? "<null>" : this._firstGridLineDataSet.ToString(),
				this._secondGridLineDataSet == null ? "<null>" : this._secondGridLineDataSet.ToString(),
				this._marginLineDataSet == null ? "<null>" : this._marginLineDataSet.ToString());
		}
		#endregion

		#region メンバ
		/// <summary>
		/// パネルのサイズを格納します。
		/// </summary>
		protected System.Drawing.SizeF _panelSize;

		/// <summary>
		/// 描画領域を格納します。
		/// </summary>
		protected System.Drawing.RectangleF _drawBounds;

		/// <summary>
		/// マージンの有りを格納します。
		/// </summary>
		protected bool _margin;

		/// <summary>
		/// マージンのサイズを格納します。
		/// </summary>
		protected MarginsF _marginSize;

		/// <summary>
		/// マージンの境界を表示する
		/// </summary>
		protected bool _drawMargin;

		/// <summary>
		/// マージン内の領域を格納します。
		/// </summary>
		protected System.Drawing.RectangleF _innerBounds;

		/// <summary>
		/// マージンの境界線を格納します。
		/// </summary>
		protected JsDrawControl.DataSet.LineDataSet _marginLineDataSet;

		/// <summary>
		/// グリッド表示を格納します。
		/// </summary>
		protected bool _drawGlid;

		/// <summary>
		/// アイテムをグリッドに吸着を格納します。
		/// </summary>
		protected bool _gridOver;

		/// <summary>
		/// グリッドのサイズを格納します。
		/// </summary>
		protected System.Drawing.SizeF _gridSize;

		/// <summary>
		/// グリッドの基準を格納します。
		/// </summary>
		protected GridBase _gridBase;

		/// <summary>
		/// ファーストグリッドの間隔を格納します。
		/// </summary>
		protected int _firstGridLineInterval;

		/// <summary>
		/// セカンドグリッドの間隔を格納します。
		/// </summary>
		protected int _secondGridLineInterval;

		/// <summary>
		/// ファーストグリッドのデータセットを格納します。
		/// </summary>
		protected JsDrawControl.DataSet.LineDataSet _firstGridLineDataSet;

		/// <summary>
		/// セカンドグリッドのデータセットを格納します。
		/// </summary>
		protected JsDrawControl.DataSet.LineDataSet _secondGridLineDataSet;

		/// <summary>
		/// 既に破棄されているかどうかを格納します。
		/// </summary>
		protected bool disposed = false;
		#endregion

		#region IDispose メンバ

		/// <summary>
		/// アンマネージリソースの解放に関連付けられているアプリケーション定義のタスクを実行します。
		/// </summary>
		public void Dispose()
		{
			// Suppressing finalization stops the finalizer from calling Dispose(false) later.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// リソースを解放します。
		/// </summary>
		/// <param name="disposing">マネージリソースも解放する場合は true</param>
		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag is set on every call, whether it comes from Dispose or from the
			// finalizer.
			if (!disposed)
			{
			}
			disposed = true;
		}

		#endregion
	}
}
