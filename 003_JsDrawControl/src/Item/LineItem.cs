/*
 * Implements a drawable straight line between two points, with optional start and end anchors and
 * a text label laid out over the line's bounding rectangle. The two entries of _itemPoints are the
 * source of truth: setting ItemPoints rebuilds _itemRect from them, then the spin point, bounds,
 * selectors and adjusters, and repaints the union of the old and new refresh areas. Moving or
 * resizing through Location, Size or ItemRect instead shifts or scales the points relative to the
 * current rectangle before the base class takes the new rectangle. Handle drags copy the points
 * into _saveItemPoints at BeginAdjusterMove, rebuild points from that copy plus the drag offset in
 * OnPlaceAdjuster, and then report them at commit or restore them at rollback. The four style
 * objects are watched through PropertyChanged subscriptions, so each swap through a setter unhooks
 * the old object before hooking the new one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

using JsDrawControl.Item.Adjuster;
using JsDrawControl.DataSet;
using JsDrawControl.Util;
using JsDrawControl.PropertyConverter;
using JsDrawControl.IO;
using JsDrawControl.ShortCut;

namespace JsDrawControl.Item {
	/// <summary>
	/// ラインアイテムクラス
	/// </summary>
	[Serializable]
	public class LineItem : DrawItemBase, ITextItem {

		#region フィールド

		/// <summary> アイテムポイント </summary>
		protected PointF[] _itemPoints;

		/// <summary> 線データセット </summary>
		protected LineDataSet _lineDataSet;

		/// <summary> 始点アンカーデータセット </summary>
		protected AnchorDataSet _startAnchorDataSet;

		/// <summary> 終点アンカーデータセット </summary>
		protected AnchorDataSet _endAnchorDataSetDataSet;

		/// <summary> テキストデータセット </summary>
		protected TextDataSet _textDataSet;

		/// <summary> テキスト </summary>
		protected string _text;

		/// <summary>
		/// Snapshot of _itemPoints taken by BeginAdjusterMove. Each drag step is computed from it
		/// rather than from the live points, so offsets do not pile up, and RollbackAdjusterMove
		/// restores it.
		/// </summary>
		private PointF[] _saveItemPoints;

		#endregion

		#region 構築

		/// <summary>
		/// デフォルトのコンストラクタ
		/// </summary>
		public LineItem() {
		}

		/// <summary>
		/// シリアライズによるコンストラクタ
		/// </summary>
		/// <param name="dataReader">データリーダー</param>
		public LineItem(IDataReader dataReader)
			: base(dataReader) {
		}

		/// <summary>
		/// シリアライズによるコンストラクタ
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public LineItem(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}

		/// <summary>
		/// 初期化
		/// </summary>
		protected override void Initialize() {
			_itemPoints = null;
			// Default stroke is a 0.5-wide solid black line with flat caps.
			_lineDataSet = new LineDataSet(0.5f, Color.Black, PenStyle.Solid, PenCap.Flat);
			_startAnchorDataSet = new AnchorDataSet();
			_endAnchorDataSetDataSet = new AnchorDataSet();

			// A line keeps exactly two points. OnPaint skips drawing for any other count, and
			// UpdateAdjuster reads indices 0 and 1. Both points start at (0,0) until ItemPoints or
			// deserialization fills them.
			_itemPoints = new PointF[2];

			this._textDataSet = new TextDataSet(
				new LineDataSet(0, Color.Black, PenStyle.Solid, PenCap.Round),
				new FillDataSet(Color.Black, Color.Gray, BrushStyle.Solid),
				new Font("MS UI Gothic", 10),
				new MarginsF(0, 0, 0, 0),
				StringAlignment.Center);
			this._text = string.Empty;

			// The data sets are assigned before base.Initialize, so they already exist while it
			// runs.
			base.Initialize();

			// Inheritance settings are set after the base call, so these Default values are the
			// ones left in place.
			InheritanceDataSet.Status = InheritanceStatus.Default;
			InheritanceDataSet.LineDataSet = InheritanceLineDataSet.Default;
			InheritanceDataSet.TextDataSet = InheritanceTextDataSet.Default;
		}

		/// <summary>
		/// イベントハンドラの設定
		/// </summary>
		protected override void SetEventHandle() {
			// The four data sets are hooked as they stand at this point. The property setters
			// below move the subscription whenever one of them is replaced.
			base.SetEventHandle();
			_lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
			_startAnchorDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(startAnchorDataSet_PropertyChanged);
			_endAnchorDataSetDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(endAnchorDataSetDataSet_PropertyChanged);
			_textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
		}

		#endregion

		#region 破棄

		/// <summary>
		/// ファイナライザ
		/// </summary>
		~LineItem() {
			// Passes false because it runs from the finalizer. The override below clears the same
			// fields either way.
			this.Dispose(false);
		}

		#endregion

		/// <summary>
		/// アイテムの配置スタイルを取得します
		/// </summary>
		public override PlaceStyle PlaceStyle {
			get {
				return JsDrawControl.PlaceStyle.Line;
			}
		}

		/// <summary>
		/// アイテムの矩形を取得または設定します。
		/// </summary>
		[Category("アイテム")]
		[Description("アイテムの矩形を取得または設定します。")]
		public override RectangleF ItemRect {
			get {
				return base.ItemRect;
			}
			set {
				// Each point is mapped from the old rectangle to the new one: its offset from the
				// old origin is scaled by the width and height ratios and added to the new origin.
				// Example: old (0,0,10,10), new (5,5,20,10), point (10,0) gives xScale 2, yScale
				// 1, result (25,5).
				if (this._itemRect != value) {
					float xScale = 1;
					float yScale = 1;
					// A scale stays 1 when either width is zero or negative. This avoids dividing
					// by zero for a vertical line, whose rectangle has no width, and likewise for
					// a horizontal one.
					if (0 < value.Width && 0 < this._itemRect.Width) {
						xScale = value.Width / this._itemRect.Width;
					}
					if (0 < value.Height && 0 < this._itemRect.Height) {
						yScale = value.Height / this._itemRect.Height;
					}
					if (this._itemPoints != null) {
						for (int i = 0; i < this._itemPoints.Length; i++) {
							this._itemPoints[i].X = value.X + (this._itemPoints[i].X - this._itemRect.X) * xScale;
							this._itemPoints[i].Y = value.Y + (this._itemPoints[i].Y - this._itemRect.Y) * yScale;
						}
					}
					// Points are moved before the base setter runs, because the mapping above
					// needs the old _itemRect.
					base.ItemRect = value;
				}
			}
		}

		/// <summary>
		/// アイテムの位置を取得または設定します。
		/// </summary>
		[Category("アイテム")]
		[Description("アイテムの位置を取得または設定します。")]
		[TypeConverter(typeof(PointF_PropertyConverter))]
		public override PointF Location {
			get {
				return base.Location;
			}
			set {
				// Every point is shifted by the distance from the current rectangle origin to the
				// new location. For example, moving origin (2,3) to (10,3) adds 8 to each X.
				if (this.Location != value) {
					if (this._itemPoints != null) {
						for (int i = 0; i < this._itemPoints.Length; i++) {
							this._itemPoints[i].X = this._itemPoints[i].X - this._itemRect.X + value.X;
							this._itemPoints[i].Y = this._itemPoints[i].Y - this._itemRect.Y + value.Y;
						}
					}
					// The base setter comes last because the shift above reads the old _itemRect
					// origin.
					base.Location = value;
				}
			}
		}

		/// <summary>
		/// アイテムのサイズを取得または設定します。
		/// </summary>
		[Category("アイテム")]
		[Description("アイテムのサイズを取得または設定します。")]
		[TypeConverter(typeof(SizeF_PropertyConverter))]
		public override SizeF Size {
			get {
				return base.Size;
			}
			set {
				// Points are scaled about the current rectangle's top-left corner, which stays
				// fixed. Example: width 10 to 30 turns a point 4 units right of the origin into
				// one 12 units right. Zero widths or heights keep a scale of 1, as in ItemRect.
				if (this.Size != value) {
					float xScale = 1;
					float yScale = 1;
					if (0 < value.Width && 0 < this._itemRect.Width) {
						xScale = value.Width / this._itemRect.Width;
					}
					if (0 < value.Height && 0 < this._itemRect.Height) {
						yScale = value.Height / this._itemRect.Height;
					}
					if (this._itemPoints != null) {
						for (int i = 0; i < this._itemPoints.Length; i++) {
							this._itemPoints[i].X = this._itemRect.X + (this._itemPoints[i].X - this._itemRect.X) * xScale;
							this._itemPoints[i].Y = this._itemRect.Y + (this._itemPoints[i].Y - this._itemRect.Y) * yScale;
						}
					}
					base.Size = value;
				}
			}
		}

		/// <summary>
		/// アイテムのポイントを取得または設定します
		/// </summary>
		[Category("アイテム")]
		[Description("アイテムのポイントを取得または設定します")]
		public virtual PointF[] ItemPoints {
			get {
				return this._itemPoints;
			}
			set {
				// Arrays shorter than two are ignored, with no event and no repaint. For a line,
				// the rebuilt rectangle is the bounding box of its points.
				if (2 <= value.Length) {
					var beforeItemPoints = this._itemPoints;
					// The refresh area is captured before the change and unioned with the one
					// after it. The repaint then covers both where the line was and where it now
					// is.
					var oldBounds = this.GetRefleshBounds();			// 再描画領域のUNION

					// The caller's array is stored by reference, not copied.
					this._itemPoints = value;
					this._itemRect = CoordUtil.ConvPointsToRect(this._itemPoints);
					// SetSpinPoint, UpdateBounds, UpdateSelector and UpdateAdjuster read the new
					// points or rectangle, so they must follow the two assignments above.
					this.SetSpinPoint();
					this.UpdateBounds();
					this.UpdateSelector();
					this.UpdateAdjuster();

					oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
					// The event carries both the new and the previous array and is raised before
					// the repaint.
					this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ItemPoints", new DataBox(value), new DataBox(beforeItemPoints)));
					this.Reflesh(oldBounds);
				}
			}
		}

		/// <summary>
		/// アイテムのラインデータセットを取得または設定します。
		/// </summary>
		[Category("描画")]
		[Description("アイテムのラインデータセットを取得または設定します。")]
		public virtual LineDataSet LineDataSet {
			get {
				return this._lineDataSet;
			}
			set {
				// When the current value is null, any non-null value counts as a change. Otherwise
				// the current object's Equals decides.
				if (this._lineDataSet == null ? value != null : !this._lineDataSet.Equals(value)) {
					// The old object is unhooked first so that its later edits no longer repaint
					// this item. The new one is hooked after the assignment.
					if (_lineDataSet != null) {
						_lineDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
					}
					var beforeLineDataSet = this._lineDataSet;
					var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION

					this._lineDataSet = value;

					if (_lineDataSet != null) {
						_lineDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(lineDataSet_PropertyChanged);
					}

					// The line width feeds the draw margin in UpdateBounds and the hit radius in
					// Contains, so bounds and hit shapes are redone after a stroke change.
					this.SetSpinPoint();
					this.UpdateBounds();
					this.UpdateSelector();
					this.UpdateAdjuster();

					oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
					this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "LineDataSet", new DataBox(value), new DataBox(beforeLineDataSet)));
					this.Reflesh(oldBounds);
				}
			}
		}

		/// <summary>
		/// アイテムの開始アンカーを取得または設定します。
		/// </summary>
		[Category("描画")]
		[Description("アイテムの開始アンカーを取得または設定します。")]
		public virtual AnchorDataSet StartAnchorDataSet {
			get {
				return this._startAnchorDataSet;
			}
			set {
				if (this._startAnchorDataSet == null ? value != null : !this._startAnchorDataSet.Equals(value)) {
					if (_startAnchorDataSet != null) {
						_startAnchorDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(startAnchorDataSet_PropertyChanged);
					}
					var beforeAnchorDataSet = this._startAnchorDataSet;
					var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION

					this._startAnchorDataSet = value;

					if (_startAnchorDataSet != null) {
						_startAnchorDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(startAnchorDataSet_PropertyChanged);
					}

					// Unlike the line and text setters, the anchor setters skip SetSpinPoint and
					// only redo bounds, selectors and adjusters.
					this.UpdateBounds();
					this.UpdateSelector();
					this.UpdateAdjuster();

					oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
					this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "StartAnchorDataSet", new DataBox(value), new DataBox(beforeAnchorDataSet)));
					this.Reflesh(oldBounds);
				}
			}
		}

		/// <summary>
		/// アイテムの終了アンカーを取得または設定します。
		/// </summary>
		[Category("描画")]
		[Description("アイテムの終了アンカーを取得または設定します。")]
		public virtual AnchorDataSet EndAnchorDataSet {
			get {
				return this._endAnchorDataSetDataSet;
			}
			set {
				if (this._endAnchorDataSetDataSet == null ? value != null : !this._endAnchorDataSetDataSet.Equals(value)) {
					if (_endAnchorDataSetDataSet != null) {
						_endAnchorDataSetDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(endAnchorDataSetDataSet_PropertyChanged);
					}
					var beforeAnchorDataSet = this._endAnchorDataSetDataSet;
					var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION

					this._endAnchorDataSetDataSet = value;

					if (_endAnchorDataSetDataSet != null) {
						_endAnchorDataSetDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(endAnchorDataSetDataSet_PropertyChanged);
					}

					this.UpdateBounds();
					this.UpdateSelector();
					this.UpdateAdjuster();

					oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
					this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "EndAnchorDataSet", new DataBox(value), new DataBox(beforeAnchorDataSet)));
					this.Reflesh(oldBounds);
				}
			}
		}

		/// <summary>
		/// アイテムのテキストデータセットを取得または設定します。
		/// </summary>
		[Category("描画")]
		[Description("アイテムのテキストデータセットを取得または設定します。")]
		public virtual TextDataSet TextDataSet {
			get {
				return this._textDataSet;
			}
			set {
				if (this._textDataSet == null ? value != null : !this._textDataSet.Equals(value)) {
					if (_textDataSet != null) {
						_textDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
					}
					var beforeTextDataSet = this._textDataSet;
					var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION

					this._textDataSet = value;

					if (_textDataSet != null) {
						_textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
					}

					this.SetSpinPoint();
					this.UpdateBounds();
					this.UpdateSelector();
					this.UpdateAdjuster();

					oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
					this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet", new DataBox(value), new DataBox(beforeTextDataSet)));
					this.Reflesh(oldBounds);
				}
			}
		}

		/// <summary>
		/// アイテムのテキストを取得または設定します。
		/// </summary>
		[Category("描画")]
		[Description("アイテムのテキストを取得または設定します。")]
		public virtual string Text {
			get {
				return this._text;
			}
			set {
				// A text change raises its event and repaints the current refresh area. Bounds and
				// selectors are left as they are.
				if (this._text == null ? value != null : !this._text.Equals(value)) {
					var beforeText = this._text;

					this._text = value;

					this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Text", new DataBox(value), new DataBox(beforeText)));
					this.Reflesh();
				}
			}
		}

		/// <summary>
		/// アイテムポイントを保存します。
		/// </summary>
		[Browsable(false)]
		public virtual PointF[] SaveItemPoints {
			get {
				return this._saveItemPoints;
			}
			set {
				// A plain store with no copy and no event. GetAdjusterMoveEndPoint reads it
				// through the item that owns the dragged handle.
				this._saveItemPoints = value;
			}
		}

		#region IDrawItem 実装

		/// <summary>
		/// 移動開始時に保存した、指定番号の座標（アイテム座標）を取得します。
		/// </summary>
		/// <param name="pointIndex">座標番号（調整ハンドルのTagと同じ番号）</param>
		/// <returns>保存した座標</returns>
		public override PointF GetSaveAdjusterPoint(int pointIndex) {
			// The index is the handle's Tag, 0 or 1 for point1 and point2. The snapshot is filled
			// only once BeginAdjusterMove has run.
			return this._saveItemPoints[pointIndex];
		}

		/// <summary>
		/// シリアライズ情報
		/// </summary>
		/// <param name="info">シリアライズ情報</param>
		/// <param name="context">ストリーミングコンテキスト</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Adds nothing beyond the base data.
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// 指定されたポイントを含んでいるか調べます。
		/// </summary>
		/// <param name="pt">テストポイント</param>
		/// <param name="r">テスト半径(論理座標)</param>
		/// <returns>含んでいるかを示すフラグ</returns>
		public override bool Contains(PointF pt, float r) {
			// The hit radius is the larger of half the line width and r, so a thick stroke is hit
			// anywhere across its width. Example: width 6 and r 2 give radius 3.
			bool contains = false;
			float containRange = this._lineDataSet.Width / 2f;
			if (containRange < r) {
				containRange = r;
			}

			// Selectors are tried in order, and the loop stops at the first hit. A negative result
			// from Selector.Contains means no hit. The text rectangle counts only while
			// CanTextEdit is true.
			if (this._selectorList != null) {
				foreach (Selector s in this._selectorList) {
					if (s.Enabled) {
						switch (s.Name) {
							case "line":
								if (0 <= s.Contains(pt, containRange)) {
									contains = true;
								}
								break;
							case "text":
								if (this.CanTextEdit) {
									if (0 <= s.Contains(pt, containRange)) {
										contains = true;
									}
								}
								break;
						}
						if (contains) {
							break;
						}
					}
				}
			}
			return contains;
		}

		/// <summary>
		/// セレクターによる指定処理とグループ除外判定を含んだ判定としてContainsメソッドを拡張した判定
		/// </summary>
		/// <param name="pt">テストポイント</param>
		/// <param name="r">テスト半径(論理座標)</param>
		/// <returns>含んでいるかを示すフラグ</returns>
		public override bool ContainsExclusionSubArea(PointF pt, float r) {
			// Uses the same radius rule as Contains but tests only the line selector, so a point
			// inside the text rectangle never counts here.
			bool contains = false;
			float containRange = this._lineDataSet.Width / 2f;
			if (containRange < r) {
				containRange = r;
			}

			if (this._selectorList != null) {
				foreach (Selector s in this._selectorList) {
					if (s.Enabled) {
						var name = s.Name;
						switch (name) {
							case "line":
								if (0 <= s.Contains(pt, containRange)) {
									contains = true;
								}
								break;
						}
						if (contains) {
							break;
						}
					}
				}
			}
			return contains;
		}

		/// <summary>
		/// 指定された矩形とアイテムが重なっているかを判定します。
		/// </summary>
		/// <param name="rect">矩形</param>
		/// <returns>範囲指定重なり種別</returns>
		public override OverLapType Overlap(RectangleF rect) {
			OverLapType overlap = OverLapType.None;
			// Style and text are resolved through InheritanceDataSet rather than read raw, which
			// matches what OnPaint draws for the label.
			TextDataSet inheritaceTextDataSet = this.InheritanceDataSet.GetTextDataSet(this._textDataSet);
			string inheritaceText = this.InheritanceDataSet.GetText(this._text);

			if (this._selectorList != null) {
				foreach (Selector s in this._selectorList) {
					if (s.Enabled) {
						switch (s.Name) {
							case "line":
								overlap = s.Overlap(rect);
								break;
							case "text":
								// The text rectangle takes part only when text is editable, the
								// inherited text is non-empty, and the text box has a visible
								// border or fill. A marquee over an invisible label area therefore
								// does not select the line.
								if (this.CanTextEdit && !string.IsNullOrEmpty(inheritaceText)) {
									if (0 < inheritaceTextDataSet.LineDataSet.Width
										|| inheritaceTextDataSet.FillDataSet.Style != BrushStyle.None) {
										overlap = s.Overlap(rect);
									}
								}
								break;
						}
						// The first result other than None ends the loop. A line result of None
						// lets the text selector still be tried.
						if (overlap != OverLapType.None) {
							break;
						}
					}
				}
			}
			return overlap;
		}

		/// <summary>
		/// 境界線情報の初期化
		/// </summary>
		public override void UpdateBounds() {
			// The draw margin is the union of the stroke margin, both anchors' margins (sized from
			// the line width), and the text box margin when the inherited text is non-empty. The
			// line and both anchor data sets are dereferenced here, so they must be non-null.
			MarginsF margin = this._lineDataSet.GetMargin();
			TextDataSet inheritaceTextDataSet = this.InheritanceDataSet.GetTextDataSet(this._textDataSet);
			string inheritaceText = this.InheritanceDataSet.GetText(this._text);

			margin = margin.Union(this._startAnchorDataSet.GetMargin(this._lineDataSet.Width));
			margin = margin.Union(this._endAnchorDataSetDataSet.GetMargin(this._lineDataSet.Width));
			if (!string.IsNullOrEmpty(inheritaceText)) {
				margin = margin.Union(inheritaceTextDataSet.GetMargin());
			}

			// _itemBounds is built from the bare points' rectangle, while _drawBounds uses the
			// same rectangle inflated by the combined margin.
			this._itemBounds = MakeBounds(this._itemRect);
			this._drawBounds = MakeBounds(CoordUtil.Inflate(this._itemRect, margin));
		}

		/// <summary>
		/// 配置用カーソルを取得します。
		/// </summary>
		/// <param name="mouseDown">マウスダウンフラグ</param>
		/// <returns>配置用カーソル</returns>
		public override Cursor GetPlaceCursor(bool mouseDown) {
			// The line cursor differs between the button-down and button-up phases of placing an
			// item.
			Cursor cursor = Cursors.Default;
			if (mouseDown) {
				cursor = CursorUtil.GetCursor(CursorType.ItemLineDn);
			}
			else {
				cursor = CursorUtil.GetCursor(CursorType.ItemLineUp);
			}
			return cursor;
		}

		#endregion

		#region DrawItemBase 実装

		/// <summary>
		/// セレクタを作成します。
		/// </summary>
		protected override void CreateSelector() {
			// The selector names "line" and "text" are the keys that every switch in this class
			// matches on. They must match the strings used in Contains, Overlap and
			// UpdateSelector.
			this._selectorList.Add(new Selector(this, SelectPointType.Line, "line"));
			this._selectorList.Add(new Selector(this, SelectPointType.Rectangle, "text"));
		}

		/// <summary>
		/// セレクタを再作成します。
		/// </summary>
		public override void UpdateSelector() {
			// Nothing is updated before points exist.
			if (this._itemPoints == null || this._itemPoints.Length == 0) {
				return;
			}
			var textDataSet = this.InheritanceDataSet.GetTextDataSet(this._textDataSet);

			foreach (var s in this._selectorList) {
				switch (s.Name) {
					case "line":
						s.SetSelectPoints(this._itemPoints);
						break;
					case "text":
						if (textDataSet != null) {
							// The text selector uses the item rectangle shrunk by the inherited
							// text padding. It is left unchanged when no text data set resolves.
							s.SetSelectRect(this._itemRect.Dwindle(textDataSet.Padding));
						}
						break;

				}
			}
		}

		/// <summary>
		/// 調整ハンドルを作成します。
		/// </summary>
		protected override void CreateAdjuster() {
			// Tags 0 and 1 tie each free handle to an index in _itemPoints and _saveItemPoints.
			// OnPlaceAdjuster and GetAdjusterMoveEndPoint cast Tag back to int to pick the point.
			var point1 = new Adjuster.FreeAdjuster(this, "point1");
			point1.Tag = 0;
			this.AdjusterList.Add(point1);

			var point2 = new Adjuster.FreeAdjuster(this, "point2");
			point2.Tag = 1;
			this.AdjusterList.Add(point2);

			// The spin and move handles get no Tag, which GetAdjusterMoveEndPoint treats as "use
			// the raw position".
			this.AdjusterList.Add(new SpinAdjuster(this, "spin"));
			this.AdjusterList.Add(new MoveAdjuster(this, "move"));
		}

		/// <summary>
		/// 調整ハンドルの再作成
		/// </summary>
		public override void UpdateAdjuster() {
			if (this._itemPoints == null || this._itemPoints.Length == 0) {
				return;
			}

			// Handles are matched by name, not by Tag: point1 follows _itemPoints[0] and point2
			// follows _itemPoints[1]. The remaining handles are left to the base call.
			foreach (var adjuster in this.AdjusterList) {
				switch (adjuster.Name) {
					case "point1":
						((Adjuster.FreeAdjuster)adjuster).SetAdjusterPoint(this._itemPoints[0]);
						break;
					case "point2":
						((Adjuster.FreeAdjuster)adjuster).SetAdjusterPoint(this._itemPoints[1]);
						break;
				}
			}
			base.UpdateAdjuster();
		}

		/// <summary>
		/// 座標移動ハンドル移動後の座標を取得します
		/// </summary>
		/// <param name="movePoint">移動点</param>
		/// <param name="moveLength">移動距離</param>
		/// <param name="shortCut">ショートカットマネージャ</param>
		/// <returns>移動後の座標</returns>
		public override PointF GetAdjusterMoveEndPoint(PointF movePoint, SizeF moveLength, ShortCutManager shortCut) {
			// Returns the pointer position unchanged when the saved handle has no Tag or belongs
			// to another kind of item.
			if (this.SaveMoveAdjuster.Tag == null || !(this.SaveMoveAdjuster.Parent is LineItem)) {
				return movePoint;
			}

			int n = (int)this.SaveMoveAdjuster.Tag;
			var item = this.SaveMoveAdjuster.Parent as LineItem;

			// 比率固定の表示が行われていない場合
			if (!shortCut.ContainsCurKey(ShortCutCommand.MouseFixedResize)) {
				// Without the fixed-ratio shortcut key, the end point is the saved point plus the
				// drag offset.
				return new PointF(item.SaveItemPoints[n].X + moveLength.Width, item.SaveItemPoints[n].Y + moveLength.Height);
			}

			// Fixed-ratio mode: the dragged point is moved on a copy of the snapshot, and the
			// resulting span is then forced back to the saved width-to-height ratio.
			PointF[] calcPoint = new PointF[item.SaveItemPoints.Length];
			Array.Copy(item.SaveItemPoints, calcPoint, item.SaveItemPoints.Length);
			calcPoint[n].X += moveLength.Width;
			calcPoint[n].Y += moveLength.Height;

			float calcWidth = Math.Abs(calcPoint[1].X - calcPoint[0].X);
			float calcHeight = Math.Abs(calcPoint[1].Y - calcPoint[0].Y);

			// This ratio comes from the saved rectangle. At 1 or more, width drives height; below
			// 1, height drives width.
			float orgLineAngle = this.SaveItemRect.Width / this.SaveItemRect.Height;
			if (1f <= orgLineAngle) {
				calcHeight = calcWidth / orgLineAngle;
			}
			else {
				calcWidth = calcHeight * orgLineAngle;
			}

			var moveEndPoint = PointF.Empty;
			// Signs follow the saved direction of the line, not the dragged one. Example: saved
			// (0,0)-(20,10) gives ratio 2. Dragging point 1 to (30,8) gives width 30 and height
			// 30/2 = 15. Point 0 lies left of and above point 1, so the result is (0+30, 0+15) =
			// (30,15).
			if (item.SaveItemPoints[0].X <= item.SaveItemPoints[1].X) {
				if (n == 0) {
					moveEndPoint.X = calcPoint[1].X - calcWidth;
				}
				else {
					moveEndPoint.X = calcPoint[0].X + calcWidth;
				}
			}
			else {
				if (n == 0) {
					moveEndPoint.X = calcPoint[1].X + calcWidth;
				}
				else {
					moveEndPoint.X = calcPoint[0].X - calcWidth;
				}
			}
			// Same rule for Y: the dragged point is placed calcHeight above or below the fixed
			// point, according to which saved point was higher.
			if (item.SaveItemPoints[0].Y <= item.SaveItemPoints[1].Y) {
				if (n == 0) {
					moveEndPoint.Y = calcPoint[1].Y - calcHeight;
				}
				else {
					moveEndPoint.Y = calcPoint[0].Y + calcHeight;
				}
			}
			else {
				if (n == 0) {
					moveEndPoint.Y = calcPoint[1].Y + calcHeight;
				}
				else {
					moveEndPoint.Y = calcPoint[0].Y - calcHeight;
				}
			}

			return moveEndPoint;
		}

		/// <summary>
		/// アイテムシリアライズ
		/// </summary>
		/// <param name="e">シリアライズイベント引数</param>
		protected override void OnSerialize(SerializeEventArgs e) {
			// Each field is written under its own column ID after the base data. OnDeSerialize
			// matches the same IDs, so the two lists must change together.
			base.OnSerialize(e);
			e.Writer.Write(0xFF0109, this._lineDataSet);
			e.Writer.Write(0xFF010A, this._startAnchorDataSet);
			e.Writer.Write(0xFF010B, this._endAnchorDataSetDataSet);
			e.Writer.Write(0xFF0106, this._textDataSet);
			e.Writer.Write(0xFF0107, this._text);
			e.Writer.Write(0xFF010C, this._itemPoints);
		}

		/// <summary>
		/// アイテムデシリアライズ
		/// </summary>
		/// <param name="e">デシリアライズイベント引数</param>
		protected override void OnDeSerialize(DeSerializeEventArgs e) {
			// Values arrive one column at a time, and unknown IDs go to the base. Fields are
			// assigned directly rather than through the setters, so no events fire, subscriptions
			// are not moved, and bounds are not recomputed here. A value of another type becomes
			// null through the as cast.
			switch (e.Column.ColumnID) {
				case 0xFF0109:
					this._lineDataSet = e.Value.GetCustomValue() as LineDataSet;
					break;
				case 0xFF010A:
					this._startAnchorDataSet = e.Value.GetCustomValue() as AnchorDataSet;
					break;
				case 0xFF010B:
					this._endAnchorDataSetDataSet = e.Value.GetCustomValue() as AnchorDataSet;
					break;
				case 0xFF0106:
					this._textDataSet = e.Value.GetCustomValue() as TextDataSet;
					break;
				case 0xFF0107:
					this._text = e.Value.GetStringValue();
					break;
				case 0xFF010C:
					this._itemPoints = e.Value.GetPointFArrayValue();
					break;
				default:
					base.OnDeSerialize(e);
					break;
			}
		}

		/// <summary>
		/// アジャスター移動開始
		/// </summary>
		/// <param name="moveAdjuster">移動対象アジャスター</param>
		/// <param name="selectedItemRect">選択アイテムの矩形</param>
		protected override void BeginAdjusterMove(IAdjuster moveAdjuster, RectangleF selectedItemRect) {
			// The base call runs first. The points are then snapshotted so that every later drag
			// step and any rollback start from the state at the beginning of the move.
			base.BeginAdjusterMove(moveAdjuster, selectedItemRect);
			//以前のポイントを保存
			this._saveItemPoints = new PointF[this._itemPoints.Length];
			// A copy is needed because Location, Size and ItemRect change the elements of
			// _itemPoints in place.
			Array.Copy(this._itemPoints, this._saveItemPoints, this._itemPoints.Length);
		}

		/// <summary>
		/// アジャスター移動終了
		/// </summary>
		protected override void CommitAdjusterMove() {
			// Runs once per move, because the flag is cleared before any event is raised.
			if (!this._adjusterMoveFlag) {
				return;
			}

			this._adjusterMoveFlag = false;

			// An ItemPoints change is reported only when the saved and current rectangles differ,
			// and it carries the snapshot as the old value.
			if (!this._saveItemRect.Equals(this._itemRect)) {
				this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ItemPoints", new DataBox(this._itemPoints), new DataBox(this._saveItemPoints)));
			}
			// A rotation is reported as a separate Angle event.
			if (!this._saveAngle.Equals(this._angle)) {
				this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Angle", new DataBox(this._angle), new DataBox(this._saveAngle)));
			}
		}

		/// <summary>
		/// アジャスター移動取消
		/// </summary>
		protected override void RollbackAdjusterMove() {
			if (!this.AdjusterMoveFlag) {
				return;
			}
			// Restoring through the ItemPoints setter recomputes bounds, raises a change event and
			// repaints before the base rollback runs.
			this.ItemPoints = this._saveItemPoints;
			base.RollbackAdjusterMove();
		}

		/// <summary>
		/// グループで種別可変時座標補正処理
		/// </summary>
		/// <param name="groupItem">所属グループ</param>
		/// <param name="moveItemRect">移動アイテム座標</param>
		/// <returns>移動後のアイテム座標(再計算)</returns>
		protected override RectangleF SyncroGroupItem(IGroupItem groupItem, RectangleF moveItemRect) {
			RectangleF rect = moveItemRect;
			// Group synchronisation applies only to an unrotated line. A rotated one keeps
			// moveItemRect as given.
			if (this._angle == 0) {
				rect = base.SyncroGroupItem(groupItem, moveItemRect);
			}
			return rect;
		}

		/// <summary>
		/// アジャスター配置イベント
		/// </summary>
		/// <param name="e">配置イベント引数</param>
		protected override void OnPlaceAdjuster(ItemPlaceAdjusterEventArgs e) {
			switch (e.Adjuster.AdjusterType) {
				case AdjusterType.LeftTop:
				case AdjusterType.LeftMid:
				case AdjusterType.LeftBtm:
				case AdjusterType.MiddleTop:
				case AdjusterType.MiddleBtm:
				case AdjusterType.RightTop:
				case AdjusterType.RightMid:
				case AdjusterType.RightBtm:
					// Resize handles need extra work only when the line is rotated. The saved
					// points are turned by the saved angle, multiplied by the ratio of the new
					// size to the saved size, and turned back by the negative angle about the
					// equally scaled spin point. The multiplication acts on raw coordinates, so it
					// scales about the origin.
					if (this._angle != 0) {
						PointF[] ptArray = CoordUtil.SpinPoints(this._saveSpinPoint, this._saveItemPoints, this._saveAngle);
						//ズーム
						float xScale = e.ItemRect.Width / e.Adjuster.Parent.SaveItemRect.Width;
						float yScale = e.ItemRect.Height / e.Adjuster.Parent.SaveItemRect.Height;
						for (int i = 0; i < ptArray.Length; i++) {
							ptArray[i].X *= xScale;
							ptArray[i].Y *= yScale;
						}
						//回転
						PointF ptSpinCenter = new PointF(this._saveSpinPoint.X * xScale, this._saveSpinPoint.Y * yScale);
						this.ItemPoints = CoordUtil.SpinPoints(ptSpinCenter, ptArray, -this._saveAngle);

						// The rectangle produced by the new points is written back into the event
						// before the base call sees it.
						e.ItemRect = this._itemRect;
					}
					break;
				case AdjusterType.Free:
					int n = (int)e.Adjuster.Tag;
					// For an unrotated line, the dragged point is the saved point plus the offset,
					// and the other point stays put.
					if (this._angle == 0) {
						//編集
						PointF[] pt = new PointF[this._saveItemPoints.Length];
						Array.Copy(this._saveItemPoints, pt, this._saveItemPoints.Length);
						pt[n].X += e.MoveLength.Width;
						pt[n].Y += e.MoveLength.Height;
						this.ItemPoints = pt;
					}
					else {
						//移動
						PointF[] pt = new PointF[this._saveItemPoints.Length];
						Array.Copy(this._saveItemPoints, pt, this._saveItemPoints.Length);
						pt[n].X += e.MoveLength.Width;
						pt[n].Y += e.MoveLength.Height;
						//回転
						pt = CoordUtil.SpinPoints(this._saveSpinPoint, pt, this._saveAngle);

						// For a rotated line, the offset is applied in item coordinates, the
						// points are turned to the view by the saved angle, and then they are
						// turned back about their new midpoint. Example: the midpoint of (0,0) and
						// (10,4) is (5,2).
						PointF ptSpinCenter = new PointF(pt[0].X + (pt[1].X - pt[0].X) / 2f, pt[0].Y + (pt[1].Y - pt[0].Y) / 2f);
						this.ItemPoints = CoordUtil.SpinPoints(ptSpinCenter, pt, -this._saveAngle);
					}
					break;
				// Move, spin and point handles need no point recalculation here.
				case AdjusterType.Move:
					break;
				case AdjusterType.Spin:
					// 特別な処理は必要なし
					break;
				case AdjusterType.Point:
					// 開始アンカーと終端アンカーの位置調整はここでは実施しない
					break;
			}
			// The base handler runs for every handle type.
			base.OnPlaceAdjuster(e);
		}

		/// <summary>
		/// アイテムペイントイベント
		/// </summary>
		/// <param name="e">ペイントイベント引数</param>
		protected override void OnPaint(ItemPaintEventArgs e) {
			// Drawing needs exactly two points. Any other count returns early, and base.OnPaint is
			// skipped as well.
			if (this._itemPoints == null || this._itemPoints.Length != 2) {
				return;
			}

			var inheritaceTextDataSet = this.InheritanceDataSet.GetTextDataSet(this._textDataSet);
			var inheritaceText = this.InheritanceDataSet.GetText(this._text);

			// The line and anchors use this item's own data sets, while the label below uses the
			// inherited text style and text.
			DrawUtil.DrawLine(
				e.ItemGraphics,
				e.CoordConv,
				ScaleCoordDirection.ScaleToItem,
				this._lineDataSet,
				this._startAnchorDataSet,
				this._endAnchorDataSetDataSet,
				this._itemPoints[0],
				this._itemPoints[1]);
			// テキスト編集中のアイテムはテキスト描画を行わない。
			if (!IsTextEditing && !string.IsNullOrEmpty(inheritaceText)) {
				// テキストの性質上テキストは論理座標を基準として文字列を描画します
				DrawUtil.DrawString(
					e.ItemGraphics,
					e.CoordConv,
					ScaleCoordDirection.ScaleToItem,
					inheritaceTextDataSet,
					inheritaceText,
					this._itemRect);
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// 配置枠ペイントイベント
		/// </summary>
		/// <param name="e">ペイントイベント引数</param>
		protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e) {
			// The placement preview reads the two pending points from PlaceData. It draws them in
			// the frame line style and passes this item's anchors and line width alongside.
			var place = e.PlaceData.GetPointFArrayValue();
			if (place == null || place.Length != 2) {
				return;
			}
			DrawUtil.DrawLine(
				e.ScreenGraphics,
				e.CoordConv,
				ScaleCoordDirection.ScaleToScreen,
				e.FrameDrawDataSet.LineDataSet,
				this._startAnchorDataSet,
				this._endAnchorDataSetDataSet,
				this._lineDataSet.Width,
				place[0],
				place[1]);
			base.OnPaintPlaceFrame(e);
		}

		/// <summary>
		/// 配置イベント
		/// </summary>
		/// <param name="e">配置イベント引数</param>
		protected override void OnPlace(ItemPlaceEvetArgs e) {
			// Only point-array placement data is accepted; anything else cancels the placement.
			// The base handler runs in both cases.
			if (e.PlaceData.DataType == IODataType.PointFArray) {
				this.ItemPoints = e.PlaceData.GetPointFArrayValue();
			}
			else {
				e.Cancel = true;
			}
			base.OnPlace(e);
		}

		#endregion

		#region イベントハンドル

		/// <summary>
		/// 線描画データセットプロパティ変更イベントハンドラ
		/// </summary>
		/// <param name="sender">送信元オブジェクト</param>
		/// <param name="e">イベントデータ</param>
		void lineDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e) {
			// Uses the same old/new bounds union as the setters. The event name is "LineDataSet."
			// followed by the inner property name, and it carries the inner values unchanged.
			var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION
			this.UpdateBounds();
			oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
			this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "LineDataSet." + e.PropertyName, e.NewValue, e.OldValue));
			this.Reflesh(oldBounds);
		}

		/// <summary>
		/// 始点アンカー描画データセットプロパティ変更イベントハンドラ
		/// </summary>
		/// <param name="sender">送信元オブジェクト</param>
		/// <param name="e">イベントデータ</param>
		void startAnchorDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e) {
			// An anchor change affects only the draw bounds, so selectors and adjusters are left
			// as they are.
			var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION
			this.UpdateBounds();
			oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
			this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "StartAnchorDataSet." + e.PropertyName, e.NewValue, e.OldValue));
			this.Reflesh(oldBounds);
		}

		/// <summary>
		/// 終点アンカー描画データセットプロパティ変更イベントハンドラ
		/// </summary>
		/// <param name="sender">送信元オブジェクト</param>
		/// <param name="e">イベントデータ</param>
		void endAnchorDataSetDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e) {
			var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION
			this.UpdateBounds();
			oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
			this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "EndAnchorDataSet." + e.PropertyName, e.NewValue, e.OldValue));
			this.Reflesh(oldBounds);
		}

		/// <summary>
		/// テキストデータセットプロパティ変更イベントハンドラ
		/// </summary>
		/// <param name="sender">送信元オブジェクト</param>
		/// <param name="e">イベントデータ</param>
		void textDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e) {
			var oldBounds = this.GetRefleshBounds();	// 再描画領域のUNION
			this.UpdateBounds();
			oldBounds = CoordUtil.Union(oldBounds, this.GetRefleshBounds());	// 再描画領域のUNION
			// The text handler also rebuilds selectors, because a padding change moves the text
			// hit rectangle.
			this.UpdateSelector();
			this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet." + e.PropertyName, e.NewValue, e.OldValue));
			this.Reflesh(oldBounds);
		}

		#endregion

		#region IDisposable
		/// <summary>
		/// 資源を破棄する。
		/// </summary>
		/// <param name="disposing">マネージリソース破棄フラグ</param>
		protected override void Dispose(bool disposing) {
			// The fields are cleared whatever the value of disposing is. After this, members that
			// read _lineDataSet, such as Contains and UpdateBounds, can no longer be used.
			this._itemPoints = null;

			this._lineDataSet = null;
			this._textDataSet = null;
			this._startAnchorDataSet = null;
			this._endAnchorDataSetDataSet = null;

			base.Dispose(disposing);
		}
		#endregion
	}
}
