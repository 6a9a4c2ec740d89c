/*
 * Draws a triangle in the item rectangle whose apex slides along the top edge, with optional fill,
 * an image clipped to the triangle, and text. The apex is a 0–1 fraction of the width held in
 * _trianguleTop. GetDrawPoints builds the outline from it for painting and the placement frame,
 * and UpdateAdjuster puts the "top" handle at the same spot. Data set changes rehook events,
 * recompute bounds, selectors and adjusters, raise a property change and repaint the old and new
 * areas. A handle drag saves the apex when it begins, moves it in OnPlaceAdjuster, then reports it
 * on commit or restores it on rollback.
 */
using System;
using System.Linq;
using System.Drawing;

using JsDrawControl.Util;
using JsDrawControl.DataSet;
using JsDrawControl.History;
using System.ComponentModel;
using JsDrawControl.IO;

using System.Runtime.Serialization;

namespace JsDrawControl.Item
{
    /// <summary>
    /// 三角形アイテム
    /// </summary>
	[Serializable]
    public class TrianguleItem : DrawItemBase, ITextItem, JsDrawControl.IO.ISerializable, System.Runtime.Serialization.ISerializable
    {
			#region クラス：コンストラクタ/データ変数
		#region データ変数

		//==========
		/// <summary>
		/// 描画データセット
		/// </summary>
		//==========
		protected DrawDataSet _drawDataSet;

		//==========
		/// <summary>
		/// テキストデータセット
		/// </summary>
		//==========
		protected TextDataSet _textDataSet;

        //==========
        /// <summary>
		/// イメージデータセット
		/// </summary>
		//==========
		protected ImageDataSet _imageDataSet;

		//==========
		/// <summary>
		/// テキスト
		/// </summary>
		//==========
		protected string _text;

		//==========
		/// <summary>
		/// 三角形の頂点位置
		/// </summary>
		//==========
		protected float _trianguleTop;
		/// <summary>
		/// Apex value captured by BeginAdjusterMove, compared against in CommitAdjusterMove and
		/// restored by RollbackAdjusterMove.
		/// </summary>
		private float _saveTrianguleTop;

		#endregion

		#region コンストラクタ
		///==========
		/// <summary>
		/// コンストラクタ
		/// </summary>
		//==========
		public TrianguleItem()
			: base()
		{
		}

		/// <summary>
		/// Serialization constructor; all restoring is left to the base constructor.
		/// </summary>
		public TrianguleItem(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Builds the item from a data reader; the triangle fields reach OnDeSerialize through the
		/// column IDs handled there.
		/// </summary>
		public TrianguleItem(IDataReader dataReader)
            : base(dataReader)
        {
        }
		#endregion

		#region 初期化、イベント作成/解除
		//==========
		/// <summary>
		/// 初期化
		/// </summary>
		//==========
		protected override void Initialize()
		{
			// Default outline is a 0.5-wide solid black pen, and the default fill is solid white.
			_drawDataSet = new DrawDataSet(
				new LineDataSet(0.5f, Color.Black, PenStyle.Solid, PenCap.Round),
				new FillDataSet(Color.White, Color.Gray, BrushStyle.Solid));

			_textDataSet = new TextDataSet(
				new LineDataSet(0f, Color.Black, PenStyle.Solid, PenCap.Round),
				new FillDataSet(Color.Black, Color.Gray, BrushStyle.Solid),
				new Font("MS UI Gothic", 10),
				MarginsF.Empty,
				StringAlignment.Center);

			// The image data set starts empty. Painting and bounds check its Image for null rather
			// than the data set itself.
			_imageDataSet = new ImageDataSet();

			_text = string.Empty;

			// 0.5 centres the apex over the rectangle, matching the DefaultValue on TrianguleTop.
			_trianguleTop = 0.5f;

			// Runs after this class's fields are assigned, so those fields already hold values
			// when the base setup runs.
			base.Initialize();

			// Set after base.Initialize, so these inheritance defaults replace whatever the base
			// left in InheritanceDataSet.
			InheritanceDataSet.Status = InheritanceStatus.Default;
			InheritanceDataSet.DrawDataSet = InheritanceDrawDataSet.Default;
			InheritanceDataSet.ImageDataSet = InheritanceImageDataSet.Default;
			InheritanceDataSet.TextDataSet = InheritanceTextDataSet.Default;
		}

		protected override void SetEventHandle()
		{
			base.SetEventHandle();

			// Subscriptions here cover the initial data sets only. The property setters move a
			// handler when a data set is replaced.
			this._drawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
			this._textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
			this._imageDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
		}
		#endregion

		#region デストラクタ
		//==========
		/// <summary>
		/// デストラクタ
		/// </summary>
		//==========
		~TrianguleItem()
		{
			// Called with false, so the finalizer path does not dispose the image data set; it
			// only drops the references.
			Dispose(false);	// 継承元の破棄メソッドを呼び出す
		}

		#endregion

        #endregion

            #region クラス：プロパティ

            /// <summary>
            /// アイテムの配置方法取得
            /// </summary>
            public override PlaceStyle PlaceStyle
            {
                // Placement is done by dragging a rectangle, which OnPlace expects to receive as
                // RectangleF data.
                get { return PlaceStyle.Rectangle; }
            }

            //==========
            /// <summary>
            /// 描画データセットを取得または設定
            /// </summary>
            [Description("アイテムの描画データセットを取得または設定します。")]
            [Category("描画")]
            public virtual DrawDataSet DrawDataSet
            {
                get { return _drawDataSet; }
                set
                {
                    // Acts only on a real change: from null, any non-null value counts; otherwise
                    // Equals decides. Assigning null is allowed and leaves no handler attached.
                    if (_drawDataSet == null ? value != null : !_drawDataSet.Equals(value))
                    {
                        if (_drawDataSet != null)
                        {
                            // Detaches from the old set so its later edits no longer trigger this
                            // item's refresh.
                            _drawDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
                        }

                        DrawDataSet oldValue = _drawDataSet;
                        // The bounds are taken before the swap, so the union below repaints both
                        // the old and the new area.
                        RectangleF refleshRect = GetRefleshBounds();

                        _drawDataSet = value;

						if (_drawDataSet != null)
						{
							_drawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(drawDataSet_PropertyChanged);
						}

						// Spin point, bounds, selectors and adjusters are all recomputed in this
						// order before the repaint area is widened.
						this.SetSpinPoint();
						this.UpdateBounds();
						this.UpdateSelector();
						this.UpdateAdjuster();

                        refleshRect = CoordUtil.Union(refleshRect, this.GetRefleshBounds());
                        // Listeners see a whole-set replacement under "ItemDrawDataSet", while
                        // member edits arrive as "DrawDataSet." plus the member name from
                        // drawDataSet_PropertyChanged.
                        this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ItemDrawDataSet", new DataBox(value), new DataBox(oldValue)));
                        this.Reflesh(refleshRect);
                    }
                }
            }

            //==========
            /// <summary>
            /// テキストデータセットを取得または設定
            /// </summary>
            [Category("描画")]
            [Description("アイテムのテキストデータセットを取得または設定します。")]
			public virtual TextDataSet TextDataSet
			{
				get { return _textDataSet; }
				set
				{
					// Uses the same change test, handler move and refresh sequence as DrawDataSet,
					// but the property name raised is "TextDataSet".
					if (_textDataSet == null ? value != null : !_textDataSet.Equals(value))
					{
						if (_textDataSet != null)
						{
							_textDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
						}

						TextDataSet oldValue = _textDataSet;
						RectangleF refleshRect = GetRefleshBounds();

						_textDataSet = value;

						if (_textDataSet != null)
						{
							_textDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(textDataSet_PropertyChanged);
						}

						this.SetSpinPoint();
						this.UpdateBounds();
						this.UpdateSelector();
						this.UpdateAdjuster();

						refleshRect = CoordUtil.Union(refleshRect, this.GetRefleshBounds());
						this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet", new DataBox(value), new DataBox(oldValue)));
						this.Reflesh(refleshRect);
					}
				}
			}

			//==========
			/// <summary>
			/// イメージデータセットを取得または設定
			/// </summary>
			[Category("描画")]
			[Description("アイテムのイメージデータセットを取得または設定します。")]
			public virtual ImageDataSet ImageDataSet
			{
				get { return _imageDataSet; }
				set
				{
					// Uses the same sequence again, raised as "ImageDataSet". The old set is not
					// disposed here; it is only unhooked.
					if (_imageDataSet == null ? value != null : !_imageDataSet.Equals(value))
					{
						if (_imageDataSet != null)
						{
							_imageDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
						}

						ImageDataSet oldValue = _imageDataSet;
						RectangleF refleshRect = GetRefleshBounds();

						_imageDataSet = value;

						if (_imageDataSet != null)
						{
							_imageDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(imageDataSet_PropertyChanged);
						}

						this.SetSpinPoint();
						this.UpdateBounds();
						this.UpdateSelector();
						this.UpdateAdjuster();

						refleshRect = CoordUtil.Union(refleshRect, this.GetRefleshBounds());
						this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet", new DataBox(value), new DataBox(oldValue)));
						this.Reflesh(refleshRect);
					}
				}
			}

			//==========
			/// <summary>
			/// テキストを取得または設定
			/// </summary>
			[Description("アイテムのテキストを取得または設定します。")]
			[Category("描画")]
			public virtual string Text
			{
				get { return _text; }
				set
				{
					// A text change raises "Text" and then calls Reflesh with no rectangle.
					if (_text == null ? value != null : !_text.Equals(value))
					{
                        string oldValue = _text;
                        _text = value;

						this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "Text", new DataBox(value), new DataBox(oldValue)));
						this.Reflesh();
					}
				}
			}

			//==========
			/// <summary>
			/// 三角形の頂点位置を 0.0 ～ 1.0 で設定
			/// </summary>
			[Description("三角形のトップ位置を 0.0 ～ 1.0 で設定します。")]
			[DefaultValue(0.5f)]
			[Category("アイテム")]
			public virtual float TrianguleTop
			{
				get { return _trianguleTop; }
				set
				{
					// The comparison uses the raw argument, and clamping comes afterwards. For
					// example, 1.3 is stored as 1, and -0.2 is stored as 0.
					if (_trianguleTop != value)
					{
						float oldValue = _trianguleTop;
						RectangleF refleshRect = GetRefleshBounds();

						_trianguleTop = value;

						if (_trianguleTop < 0)
						{
							_trianguleTop = 0;
						}
						if (_trianguleTop > 1)
						{
							_trianguleTop = 1;
						}

						// Only the geometry-dependent parts are refreshed here; the spin point is
						// not recomputed for an apex change.
						this.UpdateBounds();
						this.UpdateSelector();
						this.UpdateAdjuster();

						refleshRect = CoordUtil.Union(refleshRect, this.GetRefleshBounds());
						this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TrianguleTop", new DataBox(value), new DataBox(oldValue)));
						this.Reflesh(refleshRect);
					}
				}
			}

			#endregion

		/// <summary>
		/// Adds nothing of its own to the SerializationInfo beyond the base data.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		#region クラス：アイテムに対する相対位置の判定
		#region IDrawItem メンバ 

		//==========
		/// <summary>
		/// 指定されたポイントが、アイテムの要素を含んでいるか判定する
		/// </summary>
		/// <param name="pt">判定するポイント</param>
		/// <param name="r">判定を正確にするためのマージン</param>
		/// <returns>true なら 含んでいる</returns>
		//==========
		public override bool Contains(PointF pt, float r)
		{
			// Tests the selectors in list order (polyline, polygon, text) and returns on the first
			// hit.
			bool contains = false;

			DrawDataSet refDrawDataSet = InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

			// Half the pen width or the caller's margin, whichever is larger. A 0.5 pen with r = 3
			// gives 3; a 10 pen with r = 3 gives 5.
			float lineMargin = refDrawDataSet.LineDataSet.Width / 2;
			if (lineMargin < r)
			{
				lineMargin = r;
			}

			foreach (Selector selector in this._selectorList)
			{
				if (selector.Enabled)
				{
					switch (selector.Name)
					{
						case "polyline":
							// A selector result of 0 or more counts as a hit; negative results
							// mean a miss.
							if (0 <= selector.Contains(pt, lineMargin))
							{
								contains = true;
							}
							break;
						case "text":
							// The text area counts only while the text can be edited.
							if (this.CanTextEdit)
							{
								if (0 <= selector.Contains(pt, lineMargin))
								{
									contains = true;
								}
							}
							break;
						case "polygon":
							// An unfilled triangle with no image is hit only on its outline, not
							// inside it.
							if (refDrawDataSet.FillDataSet.Style != BrushStyle.None || this._imageDataSet.Image != null)
							{
								if (0 <= selector.Contains(pt, lineMargin))
								{
									contains = true;
								}
							}
							break;
					}
					//--------------------
					if (contains)
					{
						break;
					}
				}
			}

			return contains;
		}

		/// <summary>
		/// Same test as Contains, except the "text" selector is ignored, so only the outline and
		/// the filled or imaged interior count.
		/// </summary>
		public override bool ContainsExclusionSubArea(PointF pt, float r)
		{
			bool contains = false;

			DrawDataSet refDrawDataSet = InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

			float lineMargin = refDrawDataSet.LineDataSet.Width / 2;
			if (lineMargin < r)
			{
				lineMargin = r;
			}

			foreach (Selector selector in this._selectorList)
			{
				if (selector.Enabled)
				{
					switch (selector.Name)
					{
						case "polyline":
							if (0 <= selector.Contains(pt, lineMargin))
							{
								contains = true;
							}
							break;
						case "polygon":
							if (refDrawDataSet.FillDataSet.Style != BrushStyle.None || this._imageDataSet.Image != null)
							{
								if (0 <= selector.Contains(pt, lineMargin))
								{
									contains = true;
								}
							}
							break;
					}
					//--------------------
					if (contains)
					{
						break;
					}
				}
			}

			return contains;
		}

		/// <summary>
		/// Returns the first non-None overlap from the polyline selector or, when filled or showing
		/// an image, the polygon selector. The text selector is never consulted here.
		/// </summary>
		public override OverLapType Overlap(RectangleF rect)
		{
			OverLapType overlapType = OverLapType.None;

			DrawDataSet refDrawDataSet = InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

			foreach (Selector selector in this._selectorList)
			{
				if (selector.Enabled)
				{
					switch (selector.Name)
					{
						case "polyline":
							overlapType = selector.Overlap(rect);
							break;
						case "polygon":
							if (refDrawDataSet.FillDataSet.Style != BrushStyle.None || this._imageDataSet.Image != null)
							{
								overlapType = selector.Overlap(rect);
							}
							break;
					}
					//--------------------
					if (overlapType != OverLapType.None)
					{
						break;
					}
				}
			}

			return overlapType;
		}

		#endregion
		#endregion

		#region クラス：処理

		//==========
		/// <summary>
		/// 境界の更新
		/// </summary>
		//==========
		public override void UpdateBounds()
		{
			// Each value is resolved through InheritanceDataSet, while the image data set is read
			// directly from the field.
			DrawDataSet refDrawDataSet = InheritanceDataSet.GetDrawDataSet(this._drawDataSet);
			TextDataSet refTextDataSet = InheritanceDataSet.GetTextDataSet(this._textDataSet);
			string refText = InheritanceDataSet.GetText(this._text);

			#region 塗りつぶしと線の大きさから増分を求め、全体の境界を設定
			MarginsF addMargin = refDrawDataSet.GetMargin();

			// テキスト設定があればテキストの境界を設定
			if (!string.IsNullOrEmpty(refText))
			{
				// Text margins widen the bounds only when the resolved text is non-empty. Image
				// margins are added only when an image is set.
				addMargin = addMargin.Union(refTextDataSet.GetMargin());
			}

			// イメージ設定があればイメージの境界を設定
			if (this._imageDataSet.Image != null)
			{
				addMargin = addMargin.Union(this._imageDataSet.GetMargin());
			}
			#endregion

			// アイテムの境界
			this._itemBounds = this.MakeBounds(this._itemRect);
			// _itemBounds covers the bare rectangle, while _drawBounds includes the pen, text and
			// image margins used for repainting.
			this._drawBounds = this.MakeBounds(CoordUtil.Inflate(this._itemRect, addMargin));
		}

		public override System.Windows.Forms.Cursor GetPlaceCursor(bool mouseDown)
		{
			System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursors.Default;

			if (mouseDown)
			{
				// Two cursors are used, one while the button is held and one while it is up.
				cursor = CursorUtil.GetCursor(CursorType.ItemTriangleDn);
			}
			else
			{
				cursor = CursorUtil.GetCursor(CursorType.ItemTriangleUp);
			}
			return cursor;
		}

		#region クラス：選択表示関連処理
		
		//==========
		/// <summary>
		/// 選択表示オブジェクト作成
		/// </summary>
		//==========
		protected override void CreateSelector()
		{
			// These names are the keys used by the switches in Contains, Overlap and
			// UpdateSelector, and this order sets the priority of the hit tests.
			this._selectorList.Add(new Selector(this, SelectPointType.Polyline, "polyline"));
			this._selectorList.Add(new Selector(this, SelectPointType.Polygon, "polygon"));
			this._selectorList.Add(new Selector(this, SelectPointType.Rectangle, "text"));
		}

		//==========
		/// <summary>
		/// 選択表示オブジェクト更新
		/// </summary>
		//==========
		public override void UpdateSelector()
		{
			TextDataSet refTextDataSet = InheritanceDataSet.GetTextDataSet(this._textDataSet);

			foreach (Selector selector in this._selectorList)
			{
				switch (selector.Name)
				{
					case "polyline":
					case "polygon":
						// Both shape selectors follow the full item rectangle; GetDrawPoints turns
						// that same rectangle into the triangle.
						selector.SetSelectRect(this._itemRect);
						break;
					case "text":
						// If no text data set resolves, the text selector keeps its previous
						// rectangle.
						if (refTextDataSet != null)
						{
							// The text hit area is the item rectangle shrunk by the text padding.
							selector.SetSelectRect(CoordUtil.Dwindle(this._itemRect, refTextDataSet.Padding));
						}
						break;
				}
			}
		}
		#endregion

		#region クラス：アジャスタ操作
		//==========
		/// <summary>
		/// アジャスタ作成
		/// </summary>
		//==========
		protected override void CreateAdjuster()
		{
			//--------------------
			// 頂点
			//--------------------
			JsDrawControl.Item.Adjuster.PointAdjuster topAdjuster = new JsDrawControl.Item.Adjuster.PointAdjuster(this, "top");
			// Created before base.CreateAdjuster, so it comes ahead of the base adjusters in
			// AdjusterList. The name "top" is what UpdateAdjuster matches on.
			topAdjuster.Offset = new Point(0, -10);
			topAdjuster.IsForcedPanelPoint = false;
			this.AdjusterList.Add(topAdjuster);

			base.CreateAdjuster();
		}

		//==========
		/// <summary>
		/// アジャスタ更新
		/// </summary>
		//==========
		public override void UpdateAdjuster()
		{
			foreach (Adjuster.IAdjuster adjuster in this.AdjusterList)
			{
				switch (adjuster.Name)
				{
					case "top":
						// Sits on the top edge at the apex. For example, X = 10, Width = 100 and
						// _trianguleTop = 0.25 give the point (35, Y).
						PointF point = new PointF(this._itemRect.X + (this._itemRect.Width * this._trianguleTop), this._itemRect.Y);
						((JsDrawControl.Item.Adjuster.PointAdjuster)adjuster).SetAdjusterPoint(point);

						// アジャスタ移動の境界を設定
						((JsDrawControl.Item.Adjuster.IAdjuster)adjuster).MoveBounds = new RectangleF(this._itemRect.X, this._itemRect.Y, this._itemRect.Width, 0);
						// A zero-height move rectangle along the top edge restricts dragging to
						// horizontal movement within the width.
						break;
				}
			}

			// Runs after the triangle handle is placed, so the base adjusters are updated last.
			base.UpdateAdjuster();
		}

		#endregion

		#region クラス：シリアライズ

		#region クラス：ISerializable

		//==========
		/// <summary>
		/// シリアライズ
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected override void OnSerialize(SerializeEventArgs e)
		{
			base.OnSerialize(e);

			// Each column ID pairs a field with its case in OnDeSerialize. The IDs must stay
			// matched for stored data to be read back.
			e.Writer.Write(16711941, this._drawDataSet);
			e.Writer.Write(16711942, this._textDataSet);
			e.Writer.Write(16711944, this._imageDataSet);
			e.Writer.Write(16711943, this._text);

			e.Writer.Write(16711950, this._trianguleTop);
		}

		//==========
		/// <summary>
		/// デシリアライズ
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected override void OnDeSerialize(DeSerializeEventArgs e)
		{
			switch (e.Column.ColumnID)
			{
				case 16711941:
					// Fields are assigned directly, with no events or handler hookup. An `as` cast
					// yields null if the stored value is of another type.
					this._drawDataSet = e.Value.GetCustomValue() as DrawDataSet;
					break;

				case 16711942:
					this._textDataSet = e.Value.GetCustomValue() as TextDataSet;
					break;

				case 16711944:
					this._imageDataSet = e.Value.GetCustomValue() as ImageDataSet;
					break;

				case 16711943:
					this._text = e.Value.GetStringValue();
					break;

				case 16711950:
					this._trianguleTop = e.Value.GetFloatValue();
					break;

				default:
					// Any unrecognised column is handed to the base class, so base fields load
					// through the same stream.
					base.OnDeSerialize(e);
					break;
			}
		}
		#endregion

		#endregion

		#region クラス：アイテム配置

		//==========
		/// <summary>
		/// アジャスタが移動したときの処理、移動されたアジャスタによって、アイテムのサイズを変更する
		/// </summary>
		/// <param name="e">アジャスタ移動イベント引数</param>
		//==========
		protected override void OnPlaceAdjuster(ItemPlaceAdjusterEventArgs e)
		{
			// Any Point-type adjuster drives the apex here, not only the one named "top".
			if (e.Adjuster.AdjusterType == AdjusterType.Point)
			{
				float angle = e.Adjuster.Parent.GetTotalAngle();
				PointF movePoint = e.MoveEndPoint;
				if (angle != 0.0f)
				{
					PointF spinPoint = e.Adjuster.Parent.ConvLocalToAbsolutePoint(e.Adjuster.Parent.SaveSpinPoint);
					// Rotates the mouse point back by the total angle around the absolute spin
					// point, so the X value is measured in the unrotated frame.
					movePoint = CoordUtil.SpinPoint(spinPoint, movePoint, -angle);
				}

				// Converts X into a fraction of the width. For example, X = 10 and Width = 100
				// with the point at 60 give 0.5; a point at 130 gives 1.3, which the setter clamps
				// to 1.
				this.TrianguleTop = (movePoint.X - e.Adjuster.Parent.ItemRect.X) / e.Adjuster.Parent.ItemRect.Width;
			}

			base.OnPlaceAdjuster(e);
		}

		protected virtual float SaveTrianguleTop
		{
			get { return this._saveTrianguleTop; }
			set { this._saveTrianguleTop = value; }
		}

		//==========
		/// <summary>
		/// アジャスタ移動開始
		/// </summary>
		//==========
		protected override void BeginAdjusterMove(Adjuster.IAdjuster moveAdjuster, RectangleF selectedItemRect)
		{
			// Saved before the base begins the move, so commit and rollback can compare against
			// the starting apex.
			this._saveTrianguleTop = this._trianguleTop;

			base.BeginAdjusterMove(moveAdjuster, selectedItemRect);
		}

		//==========
		/// <summary>
		/// アジャスタ移動確定
		/// </summary>
		//==========
		protected override void CommitAdjusterMove()
		{
			// The base commit runs first. Then one "TrianguleTop" change is raised from the start
			// value to the final one, alongside the per-step events raised by the setter during
			// the drag.
			base.CommitAdjusterMove();

			if (!this._saveTrianguleTop.Equals(this._trianguleTop))
			{
				this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TrianguleTop", new DataBox(this._trianguleTop), new DataBox(this._saveTrianguleTop)));
			}
		}

		//==========
		/// <summary>
		/// アジャスタ移動のキャンセル
		/// </summary>
		//==========
		protected override void RollbackAdjusterMove()
		{
			// Does nothing unless a move is in progress, so a stray rollback cannot overwrite the
			// apex with a stale saved value.
			if (!this.AdjusterMoveFlag)
			{
				return;
			}

			// Restored through the property, so bounds, selectors and adjusters are rebuilt before
			// the base rollback runs.
			this.TrianguleTop = this._saveTrianguleTop;

			base.RollbackAdjusterMove();
		}

		//==========
		/// <summary>
		/// アイテムの配置イベント
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected override void OnPlace(ItemPlaceEvetArgs e)
		{
			// Only rectangle placement data is accepted; anything else cancels the placement. The
			// base handler is called in both cases.
			if (e.PlaceData.DataType == IODataType.RectangleF)
			{
				this.ItemRect = e.PlaceData.GetRectangleFValue();
			}
			else
			{
				e.Cancel = true;
			}

			base.OnPlace(e);
		}

		#endregion

		#region イベントハンドラ

		//==========
		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected override void OnPaint(ItemPaintEventArgs e)
		{
			// Uses the stored apex, which the setter keeps within 0–1.
			PointF[] drawPoints = this.GetDrawPoints(this._itemRect, this._trianguleTop);

			DrawDataSet refDrawDataSet = InheritanceDataSet.GetDrawDataSet(this._drawDataSet);
			TextDataSet refTextDataSet = InheritanceDataSet.GetTextDataSet(this._textDataSet);
			string refText = InheritanceDataSet.GetText(this._text);

			// アイテムを描画
			if (this._imageDataSet.Image == null)
			{
				// With no image, one call fills and outlines the triangle using the full draw data
				// set.
				DrawUtil.FillPolygon(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, refDrawDataSet, drawPoints);
			}
			else
			{
				DrawUtil.FillPolygon(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, refDrawDataSet.FillDataSet, drawPoints);

				// Graphics.Clip returns a copy, so this saved region can be reassigned afterwards
				// to undo the intersection.
				Region itemClip = e.ItemGraphics.Clip;
				System.Drawing.Drawing2D.GraphicsPath clipPath = new System.Drawing.Drawing2D.GraphicsPath();
				clipPath.AddPolygon(e.CoordConv.ConvScaleToItemPoints(drawPoints));
				// Intersecting with the triangle path keeps the rectangular image inside the
				// triangle.
				e.ItemGraphics.SetClip(clipPath, System.Drawing.Drawing2D.CombineMode.Intersect);

				DrawUtil.DrawImage(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, this._imageDataSet, this._itemRect);

				e.ItemGraphics.Clip = itemClip;

				// The outline is drawn after the image and after the clip is restored, so the
				// image never covers the line.
				DrawUtil.DrawPolygon(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, refDrawDataSet.LineDataSet, drawPoints);
			}

			// テキスト編集中でなければ、文字列を描画
			if (!this.IsTextEditing)
			{
				if (!string.IsNullOrEmpty(refText))
				{
					DrawUtil.DrawString(e.ItemGraphics, e.CoordConv, ScaleCoordDirection.ScaleToItem, refTextDataSet, refText, this._itemRect);
				}
			}

			base.OnPaint(e);
		}

		//==========
		/// <summary>
		/// アイテム配置枠描画イベント
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected override void OnPaintPlaceFrame(ItemPaintPlaceFrameEventArgs e)
		{
			// The frame follows the rectangle being dragged out, not the current item rectangle,
			// while still using the item's apex.
			PointF[] drawPoints = this.GetDrawPoints(e.PlaceData.GetRectangleFValue(), this._trianguleTop);

			DrawDataSet refDrawDataSet = InheritanceDataSet.GetDrawDataSet(this._drawDataSet);

			// The frame uses the frame draw data set but passes the item's own pen width.
			DrawUtil.FillPolygon(e.ScreenGraphics, e.CoordConv, ScaleCoordDirection.ScaleToScreen, e.FrameDrawDataSet, refDrawDataSet.LineDataSet.Width, drawPoints);

			base.OnPaintPlaceFrame(e);
		}

		//==========
		/// <summary>
		/// 描画データセットのプロパティ更新イベント
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected virtual void drawDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			RectangleF refleshRect = GetRefleshBounds();

			// Unlike the text and image handlers, draw set changes also recompute the spin point
			// and adjusters.
			this.SetSpinPoint();
			this.UpdateBounds();

			refleshRect = CoordUtil.Union(refleshRect, this.GetRefleshBounds());
			this.UpdateSelector();
			this.UpdateAdjuster();

			// A member change named X is reported as "DrawDataSet.X", passing on the data set's
			// new and old values.
			this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "DrawDataSet." + e.PropertyName, e.NewValue, e.OldValue));
			this.Reflesh(refleshRect);
		}

		//==========
		/// <summary>
		/// テキストデータセットのプロパティ更新イベント
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected virtual void textDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			RectangleF refleshRect = GetRefleshBounds();

			// Text changes affect bounds and the text selector only, so the spin point and
			// adjusters are left alone.
			this.UpdateBounds();

			refleshRect = CoordUtil.Union(refleshRect, this.GetRefleshBounds());
			this.UpdateSelector();

			this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "TextDataSet." + e.PropertyName, e.NewValue, e.OldValue));
			this.Reflesh(refleshRect);
		}

		//==========
		/// <summary>
		/// イメージデータセットのプロパティ更新イベント
		/// </summary>
		/// <param name="e">イベント引数</param>
		//==========
		protected virtual void imageDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			RectangleF refleshRect = GetRefleshBounds();

			// Image changes affect the image margin in the bounds, so only bounds and selectors
			// are refreshed.
			this.UpdateBounds();

			refleshRect = CoordUtil.Union(refleshRect, this.GetRefleshBounds());
			this.UpdateSelector();

			this.OnPropertyChanged(new ItemPropertyChangedEventArgs(this, "ImageDataSet." + e.PropertyName, e.NewValue, e.OldValue));
			this.Reflesh(refleshRect);
		}
		#endregion

		#region クラス：処理

		protected PointF[] GetDrawPoints(RectangleF rect, float trianguleTop)
		{
			// Closed outline: bottom-left, apex, bottom-right, then back to bottom-left. For
			// example, rectangle (0,0,100,50) with 0.5 gives (0,50), (50,0), (100,50), (0,50).
			PointF[] drawPoints = new PointF[] 
			{
				new PointF(rect.Left, rect.Bottom),
				new PointF(rect.Left + (rect.Width * trianguleTop), rect.Top),
				new PointF(rect.Right, rect.Bottom),
				new PointF(rect.Left, rect.Bottom)
			};

			return drawPoints;
		}
		#endregion

		//==========
		/// <summary>
		/// 破棄メソッド
		/// </summary>
		/// <param name="disposing">マネージオブジェクトの破棄フラグ</param>
		//==========
		protected override void Dispose(bool disposing)
		{
			// The guard makes repeated calls skip this class's cleanup, though the base is still
			// called.
			if (!this.disposed)
			{
				// もしDisposeが明示的に呼び出されたなら
				if (disposing)
				{
					//--------------------
					// ここでマネージリソースを開放する
					//--------------------
					if (this._imageDataSet != null)
					{
						// The image data set is disposed only on an explicit Dispose, never from
						// the finalizer.
						this._imageDataSet.Dispose();
					}
				}

				//--------------------
				// このクラスが保持するデータセットの参照を解放する
				//--------------------
				this._imageDataSet = null;
				// References are cleared on both paths. Later use of these fields will find null.
				this._textDataSet = null;
				this._drawDataSet = null;
			}

			// Base disposal runs last, after this class's data sets are released.
			base.Dispose(disposing);
		}

		#endregion
	}
}
