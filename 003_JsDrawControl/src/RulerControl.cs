/*
 * Draws a horizontal or vertical ruler for a scaled drawing area using two offscreen bitmaps the
 * size of the control. DrawRulerImage builds _rulerImage with the band, tick marks and labels.
 * DrawScreenImage copies it into _screenImage and adds the cursor line and selection band, and
 * DrawScreen or OnPaint puts that on the window. Setters run the stages in this order and skip the
 * ruler stage when only the cursor changes. Between BeginInit and EndInit both stages only set
 * flags, which EndInit replays.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using JsDrawControl.DataSet;
using JsDrawControl.Util;

namespace JsDrawControl
{
	/// <summary>
	/// ルーラーのコントロール（専用設計ができないコンポーネント生成時の作業効率向上が目的で作成するので、通常用途では使用不可能）
	/// </summary>
	class RulerControl : UserControl, ISupportInitialize
	{
		/// <summary>
		/// Pixel offsets across the ruler's thickness: the band starts 3 pixels in and is 16 thick.
		/// All ticks end at 18 and start at 10 (long), 14 (middle) or 16 (short).
		/// </summary>
		private const int RULER_LT = 3;
		private const int RULER_RB = 18;

		private const int RULER_WIDTH = 16;

		private const int LONG_LN_LT = 10;
		private const int LONG_LN_RB = 18;

		private const int MIDDLE_LN_LT = 14;
		private const int MIDDLE_LN_RB = 18;

		private const int SHORT_LN_LT = 16;
		private const int SHORT_LN_RB = 18;



		//コンポーネントデザイナの変数

		private System.ComponentModel.IContainer components;

		//バッファ関係の変数
		
		protected Bitmap _screenImage; //フォームに表示するイメージ
		protected Bitmap _rulerImage; //ルーラーイメージ（他からの影響で再描画するのが嫌なので、適時作成するようにした）

		//描画フラグ関係
		protected bool _initFlag; //イニシャライザフラグ
		/// <summary>
		/// Set when a drawing stage is requested while _initFlag is on, so EndInit knows which
		/// stages to replay.
		/// </summary>
		protected bool _drawRulerFlag; //描画フラグ
		protected bool _drawScreenFlag; //画面更新フラグ

		//プロパティ情報
		protected DrawDataSet _frameDrawDataSet; //フレーム情報
		protected Point _cursorPos; //カーソルポインタ
		protected RectangleF _selectBounds; //選択位置情報

		protected Orientation _orientation; //ルータの傾き
		/// <summary>
		/// The CoordConverter setter stores a clone, so later changes to the caller's object do not
		/// reach the ruler.
		/// </summary>
		protected CoordConverter _coodConverter; //座標系コンバータ
		protected RectangleF _drawBounds; //DRAWサイズ
		protected RectangleF _innerBounds; //DRAWサイズ
		/// <summary>
		/// Tick spacings in scale units from SetPich; a zero pitch turns that level off, and a zero
		/// long pitch turns off ticks and labels entirely.
		/// </summary>
		protected float _longPitch; //長メモリ間隔
		protected float _middlePitch; //中メモリ間隔
		protected float _shortPitch; //短メモリ間隔
		
		protected DrawDataSet _rulerDrawDataSet; //ルーラー部の描画属性
		protected Color _cursorColor; //カーソルの色
		
		protected GridBase _gridBase; //DrawBoundsを表すか、InnerBoundsを表すか

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "RulerControl";
			this.ResumeLayout(false);
		}

		//コンストラクタ
		public RulerControl()
		{
			//プロパティの初期化
			_orientation = Orientation.Horizontal;
			_screenImage = null;
			_rulerImage = null;
			_drawRulerFlag = false;
			_drawScreenFlag = false;
			_coodConverter = new CoordConverter();

			//内部で使用するフィールドの初期化
			_initFlag = false;
			_drawBounds = RectangleF.Empty;
			_innerBounds = RectangleF.Empty;
			_longPitch = 0f;
			_middlePitch = 0f;
			_shortPitch = 0f;
			_cursorPos = Point.Empty;
			_selectBounds = RectangleF.Empty;
			
			//規定値の設定
			_rulerDrawDataSet = new DrawDataSet(new LineDataSet(1f, Color.Black, PenStyle.Solid, PenCap.Round), new FillDataSet(Color.White, Color.LightGray, BrushStyle.Solid));
			_frameDrawDataSet = new DrawDataSet();
			_cursorColor = Color.Red;
			_gridBase = GridBase.Panel;

			_rulerDrawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(rulerDrawDataSet_PropertyChanged);

			// CreateImage must run before the draws; at zero size it makes no bitmaps and both
			// draw stages return early.
			InitializeComponent();

			SetPich();
			
			CreateImage();
			
			DrawRulerImage();
			DrawScreenImage();
		}

		#region プロパティ
		/// <summary>
		/// ルーラーの方向
		/// </summary>
		[Category("ルーラー"),
		Description("ルーラーの向きを取得または設定します。"),
		DefaultValue(typeof(Orientation), "Horizontal")]
		public virtual Orientation Orientation
		{
			get { return _orientation; }
			set
			{
				// Tick layout and label direction depend on orientation, so all three stages are
				// rerun.
				if (_orientation.Equals(value) == false)
				{
					_orientation = value;
					DrawRulerImage();
					DrawScreenImage();
					DrawScreen();
				}
			}
		}

		/// <summary>
		/// ルーラーの描画情報を設定します
		/// </summary>
		[Category("ルーラー"),
		Description("ルーラーの描画データセットを取得または設定します。"),
		DesignOnly(false)]
		public virtual DrawDataSet RulerDrawDataSet
		{
			get { return _rulerDrawDataSet; }
			set
			{
				// With no current value, only a non-null value counts as a change; otherwise
				// Equals decides, so an equal but distinct instance leaves the old object and its
				// subscription in place.
				if ((_rulerDrawDataSet == null) ? value != null : _rulerDrawDataSet.Equals(value) == false)
				{
					if (_rulerDrawDataSet != null)
					{
						_rulerDrawDataSet.PropertyChanged -= new DataSetPropertyChanged_EventHandler(rulerDrawDataSet_PropertyChanged);
					}

					_rulerDrawDataSet = value;

					if (_rulerDrawDataSet != null)
					{
						_rulerDrawDataSet.PropertyChanged += new DataSetPropertyChanged_EventHandler(rulerDrawDataSet_PropertyChanged);
					}

					DrawRulerImage();
					DrawScreenImage();
					DrawScreen();
				}
			}
		}

		[Category("ルーラー"),
		Description("カーソル色を取得または設定します。"),
		DefaultValue(typeof(Color), "Red")]
		public virtual Color CursorColor
		{
			get { return _cursorColor; }
			set
			{
				// The cursor is drawn in the screen stage, so the ruler bitmap is left as is.
				if (_cursorColor.Equals(value) == false)
				{
					_cursorColor = value;
					DrawScreenImage();
					DrawScreen();
				}
			}
		}

		/// <summary>
		/// グリッドを描画する基点
		/// </summary>
		[Category("ルーラー"),
		Description("グリッドを描画する基点を設定します。"),
		DefaultValue(GridBase.Panel)]
		public virtual GridBase GridBase
		{
			get { return _gridBase; }
			set
			{
				// GridBase picks whether counting starts from DrawBounds or InnerBounds, so the
				// ruler bitmap is rebuilt.
				if (_gridBase != value)
				{
					_gridBase = value;
					DrawRulerImage();
					DrawScreenImage();
					DrawScreen();
				}
			}
		}

		/// <summary>
		/// 計測用座標コンバータ
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CoordConverter CoordConverter
		{
			get { return _coodConverter; }
			set
			{
				// SetPich must run before DrawRulerImage, which lays the ticks out with the new
				// pitches.
				if(_coodConverter.Equals(value) == false)
				{
					_coodConverter = (CoordConverter)value.Clone();

					SetPich();

					DrawRulerImage();
					DrawScreenImage();
					DrawScreen();
				}
			}
		}

		/// <summary>
		/// 描画サイズ
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF DrawBounds
		{
			get { return _drawBounds; }
			set
			{
				if (_drawBounds.Equals(value) == false)
				{
					_drawBounds = value;
					DrawRulerImage();
					DrawScreenImage();
					DrawScreen();
				}
			}
		}

		/// <summary>
		/// 描画サイズ
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF InnerBounds
		{
			get { return _innerBounds; }
			set
			{
				if (_innerBounds.Equals(value) == false)
				{
					_innerBounds = value;
					DrawRulerImage();
					DrawScreenImage();
					DrawScreen();
				}
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// cursorPos is in screen pixels and drawn as is, while selectBounds is in scale units.
		/// frameDrawDataSet is kept by reference to fill the selection band, and RectangleF.Empty
		/// means no band. The ruler bitmap is reused.
		/// </summary>
		public void SetCursorPos(Point cursorPos, RectangleF selectBounds, DrawDataSet frameDrawDataSet)
		{
			_cursorPos = cursorPos;
			_selectBounds = selectBounds;
			_frameDrawDataSet = frameDrawDataSet;

			DrawScreenImage();
			DrawScreen();
		}
		#endregion

		#region イベントハンドラ
		protected override void OnPaint(PaintEventArgs e)
		{
			// Falls back to base painting while no bitmap exists, e.g. before the control has a
			// non-zero size.
			if (_screenImage != null)
			{
				e.Graphics.DrawImage(_screenImage, 0, 0);
			}
			else
			{
				base.OnPaint(e);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//OnPaintで描画しているので、ここで描画イベントが発生するとちらつくので回避
		}

		protected override void OnResize(EventArgs e)
		{
			// Recreates and redraws both bitmaps but leaves the window to the next OnPaint or
			// DrawScreen.
			CreateImage();
			DrawRulerImage();
			DrawScreenImage();
		}
		#endregion

		#region イニシャライザ
		public void BeginInit()
		{
			// Clears leftover flags so EndInit replays only requests made during this
			// initialization.
			_drawRulerFlag = false;
			_drawScreenFlag = false;
			_initFlag = true;
		}

		public void EndInit()
		{
			_initFlag = false;
			// The screen image is rebuilt if either stage was requested, since it is composed from
			// the ruler bitmap.
			if (_drawRulerFlag == true)
			{
				DrawRulerImage();
			}
			if (_drawRulerFlag == true || _drawScreenFlag == true)
			{
				DrawScreenImage();
				DrawScreen();
			}
		}
		#endregion

		#region 内部メソッド
		/// <summary>
		/// イメージを再作成
		/// </summary>
		protected void CreateImage()
		{

			// A bitmap cannot have zero or negative size, so in that case the old bitmaps, if any,
			// are kept.
			if (Width <= 0 || Height <= 0)
			{
				return;
			}

			if (_screenImage != null)
			{
				_screenImage.Dispose();
			}

			_screenImage = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			if (_rulerImage != null)
			{
				_rulerImage.Dispose();
			}

			_rulerImage = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// ルーラーイメージを作成
		/// </summary>
		protected void DrawRulerImage()
		{
			if (this._initFlag == true)
			{
				this._drawRulerFlag = true;
				return;
			}

			if (this._rulerImage == null || this._coodConverter == null || this._rulerDrawDataSet == null)
			{
				return;
			}

			//DRAW領域を物理座標に変換
			RectangleF drawRect = _coodConverter.ConvScaleToScreenRect(_drawBounds);
			RectangleF innerRect = _coodConverter.ConvScaleToScreenRect(_innerBounds);
			RectangleF rulerRect = _drawBounds;
			
			if (this._gridBase == GridBase.Margin)
			{
				rulerRect = _innerBounds;
			}

			//ペン、ブラシを作成
			Pen linePen = RulerDrawDataSet.LineDataSet.CreatePen();
			Brush textBrush = new SolidBrush(this.ForeColor);
			
			try
			{
				using (Graphics graphics = Graphics.FromImage(this._rulerImage))
				{
					//ルーラーの背景を塗りつぶす
					graphics.Clear(this.BackColor);

					if (this._orientation == Orientation.Horizontal)
					{
						//ルーラー大きさを物理座標で作成する
						RectangleF rulerRangeRect = new RectangleF(drawRect.X, RULER_LT, drawRect.Width, RULER_WIDTH);
						RectangleF innerRangeRect = new RectangleF(innerRect.X, RULER_LT, innerRect.Width, RULER_WIDTH);
						
						// The whole band gets the fill's back color, then the inner area gets the
						// full fill data set, so the part outside the inner bounds shows only the
						// back color.
						using (Brush bakBrush = new SolidBrush(RulerDrawDataSet.FillDataSet.BackColor))
						{
							//ルーラー部の背景を塗る
							graphics.FillRectangle(bakBrush, rulerRangeRect);
						}
						
						DrawUtil.FillRectangle(graphics, this.RulerDrawDataSet.FillDataSet, innerRangeRect);

						//ルーラーの枠を描画
						graphics.DrawRectangle(linePen, rulerRangeRect.X, rulerRangeRect.Y, 
														rulerRangeRect.Width, rulerRangeRect.Height);

						//使用する目盛りの間隔が0でなければ描画開始
						if (0 < this._longPitch)
						{
							//目盛りを書くフォーマット
							StringFormat strFormat = new StringFormat();
							strFormat.Alignment = StringAlignment.Near;
							strFormat.LineAlignment = StringAlignment.Near;
							strFormat.FormatFlags = StringFormatFlags.NoWrap;

							float x;

							// There is no loop condition; the break at the end fires only after x
							// passes Right, so one extra pass draws the minor ticks of the last
							// partial interval. E.g. origin 0, Right 27, long 10, middle 5 gives
							// long ticks at 0, 10 and 20 and middle ticks at 5, 15 and 25, the
							// last from the pass with x = 30.
							for (x = rulerRect.X; ; x += _longPitch)
							{
								//目盛りの座標を取得
								if (rulerRect.X <= x && x < rulerRect.Right)
								{
									PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(x, 0));

									// 長いメモリを描画
									graphics.DrawLine(linePen, p.X, LONG_LN_LT, p.X, LONG_LN_RB);

									//目盛りの座標が最後の区間でなければ、目盛りの文字を描画
									if (x < rulerRect.Right)
									{
										string str = string.Empty;
										// Labels show the distance from the ruler origin: inches
										// with two decimals (0.5 gives 0.50), other units rounded
										// up (9.9999 gives 10).
										if (_coodConverter.Unit == UnitType.Inch)
										{
											str = string.Format("{0:0.00}", (x - rulerRect.X));
										}
										else
										{
											str = ((double)Math.Ceiling(x - rulerRect.X)).ToString();
										}
										SizeF strSz = graphics.MeasureString(str, this.Font);

										// A label is drawn only if it ends before the band's right
										// edge, so one near the end is dropped rather than
										// clipped.
										if (p.X + strSz.Width < rulerRangeRect.Right)
										{
											graphics.DrawString(str, this.Font, textBrush, p.X, RULER_LT - 2, strFormat);
										}
									}
								}

								//中くらい、または短いメモリを描画
								if (0 < this._middlePitch)
								{
									// Walks back from x towards the previous long tick with both
									// ends excluded: with long 10 and middle 5, x = 20 gives a
									// middle tick at 15 only.
									for (float middle = x - _middlePitch; x - _longPitch < middle; middle -= _middlePitch)
									{
										if (rulerRect.X < middle && middle < rulerRect.Right)
										{
											// 中くらいのメモリを描画

											PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(middle, 0));
											graphics.DrawLine(linePen, p.X, MIDDLE_LN_LT, p.X, MIDDLE_LN_RB);
										}

										if (0 < this._shortPitch)
										{
											for (float short_mrk = middle - _shortPitch;
															middle - _middlePitch < short_mrk;
															short_mrk -= _shortPitch)
											{
												if (rulerRect.X < short_mrk && short_mrk < rulerRect.Right)
												{
													//短いメモリを描画
													PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(short_mrk, 0));
													graphics.DrawLine(linePen, p.X, SHORT_LN_LT, p.X, SHORT_LN_RB);
												}
											}
										}
									}
								}

								// Covers the short ticks between x and the middle tick just below
								// it, which the nested loop misses because it starts from middle
								// ticks. With long 10, middle 5, short 2.5 and x = 20, the nested
								// loop gives 12.5 and this one 17.5.
								if (0 < this._shortPitch)
								{
									//短いメモリを描画
									for (float short_mrk = x - _shortPitch; x - _middlePitch < short_mrk; short_mrk -= _shortPitch)
									{
										if (rulerRect.X < short_mrk && short_mrk < rulerRect.Right)
										{
											PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(short_mrk, 0));
											graphics.DrawLine(linePen, p.X, SHORT_LN_LT, p.X, SHORT_LN_RB);
										}
									}
								}

								if (rulerRect.Right < x)
								{
									break;
								}
							}
						}
					}
					else
					{
						//ルーラーの窓枠を物理座標で作成
						//横型と逆だと楕円が切れるので補正が必要
						RectangleF rulerRangeRect = new RectangleF(RULER_LT, drawRect.Y, RULER_WIDTH, drawRect.Height);
						RectangleF innerRangeRect = new RectangleF(RULER_LT, innerRect.Y, RULER_WIDTH, innerRect.Height);

						using (Brush backBrush = new SolidBrush(RulerDrawDataSet.FillDataSet.BackColor))
						{
							//ルーラー部の背景を塗る
							graphics.FillRectangle(backBrush, rulerRangeRect);
						}
						
						DrawUtil.FillRectangle(graphics, this.RulerDrawDataSet.FillDataSet, innerRangeRect);

						//ルーラーの枠を描画
						graphics.DrawRectangle(linePen, rulerRangeRect.X, rulerRangeRect.Y, 
														rulerRangeRect.Width, rulerRangeRect.Height);

						//使用する目盛りの間隔が0でなければ描画開始
						if (0 < this._longPitch)
						{
							//目盛りを書くフォーマット
							StringFormat strFormat = new StringFormat();
							strFormat.Alignment = StringAlignment.Near;
							strFormat.LineAlignment = StringAlignment.Near;
							//縦書き文字を作成する
							strFormat.FormatFlags = StringFormatFlags.DirectionVertical | StringFormatFlags.NoWrap;

							for (float y = rulerRect.Top; ; y += this._longPitch)
							{
								//目盛りの座標を取得
								if (rulerRect.Top <= y && y < rulerRect.Bottom)
								{
									PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(0, y));

									// 長いメモリを描画
									graphics.DrawLine(linePen, LONG_LN_LT, p.Y, LONG_LN_RB, p.Y);

									//目盛りの座標が最後の区間でなければ、目盛りの文字を描画
									if (y <= rulerRect.Bottom)
									{
										string str = string.Empty;
										if (_coodConverter.Unit == UnitType.Inch)
										{
											str = string.Format("{0:0.00}", (y - rulerRect.Y));
										}
										else
										{
											str = Math.Ceiling(y - rulerRect.Y).ToString();
										}
										SizeF strSz = graphics.MeasureString(str, this.Font);

										// The label text runs down the ruler, so its measured
										// width is checked against the band's bottom.
										if (p.Y + strSz.Width < rulerRangeRect.Bottom)
										{
											graphics.DrawString(str, this.Font, textBrush, 0, p.Y + 1, strFormat);
										}
									}
								}

								//中くらい、または短いメモリを描画
								if (0 < this._middlePitch)
								{
									for (float middle = y - _middlePitch; y - _longPitch < middle; middle -= _middlePitch)
									{
										if (rulerRect.Y < middle && middle < rulerRect.Bottom)
										{
											//中くらいのメモリを描画
											PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(0, middle));
											graphics.DrawLine(linePen, MIDDLE_LN_LT, p.Y, MIDDLE_LN_RB, p.Y);
										}

										if (0 < this._shortPitch)
										{
											//短いメモリを描画
											for (float shortmrk = middle - _shortPitch; middle - _middlePitch < shortmrk; shortmrk -= _shortPitch)
											{
												if (rulerRect.Y < shortmrk && shortmrk < rulerRect.Bottom)
												{
													PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(0, shortmrk));
													graphics.DrawLine(linePen, SHORT_LN_LT, p.Y, SHORT_LN_RB, p.Y);
												}
											}
										}
									}
								}

								if (0 < this._shortPitch)
								{
									//短いメモリを描画
									for (float short_mrk = y - this._shortPitch; y - _middlePitch < short_mrk; short_mrk -= this._shortPitch)
									{
										if (rulerRect.Y < short_mrk && short_mrk < rulerRect.Bottom)
										{
											PointF p = _coodConverter.ConvScaleToScreenPoint(new PointF(0, short_mrk));
											graphics.DrawLine(linePen, SHORT_LN_LT, p.Y, SHORT_LN_RB, p.Y);
										}
									}
								}
								
								//下辺を過ぎれば、ループから抜ける
								if (rulerRect.Bottom < y)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally 
			{
				if (linePen != null)
				{
					linePen.Dispose();
					linePen = null;
				}

				if (textBrush != null)
				{
					textBrush.Dispose();
					textBrush = null;
				}
			}
		}

		/// <summary>
		/// スクリーン用のビットマップイメージを作成する
		/// </summary>
		protected void DrawScreenImage()
		{
			//イニシャライザ中は描画をおさえる
			if (_initFlag == true)
			{
				_drawScreenFlag = true;
				return;
			}

			//スクリーンイメージ、もしくは座標コンバータがヌルであれば先に進まない
			if (this._screenImage == null || this._coodConverter == null)
			{
				return;
			}

			// Each call starts from a fresh copy of the ruler bitmap, so the previous cursor and
			// selection vanish. CreateImage makes both bitmaps together, so _rulerImage exists
			// whenever _screenImage does.
			using (Graphics graphics = Graphics.FromImage(this._screenImage))
			using (Pen cursorPen = new Pen(_cursorColor))
			{
				//ルーラーイメージ（目盛り）を貼る
				graphics.DrawImage(this._rulerImage, 0, 0);

				//ポインタを描画
				if (_orientation == Orientation.Horizontal)
				{
					// The line spans the full height at _cursorPos.X, used directly as a screen
					// coordinate.
					graphics.DrawLine(cursorPen, _cursorPos.X, 0, _cursorPos.X, this.Height);

					if (_selectBounds != RectangleF.Empty)
					{
						// Converted to screen units and filled with _frameDrawDataSet, limited to
						// the band's thickness.
						RectangleF selectBounds = _coodConverter.ConvScaleToScreenRect(_selectBounds);
						DrawUtil.FillRectangle(graphics, _frameDrawDataSet, 1, new RectangleF(selectBounds.X, RULER_LT, selectBounds.Width, RULER_WIDTH));
					}
				}
				else
				{
					graphics.DrawLine(cursorPen, 0, _cursorPos.Y, this.Width, _cursorPos.Y);
					if (_selectBounds != RectangleF.Empty)
					{
						RectangleF selectBounds = _coodConverter.ConvScaleToScreenRect(_selectBounds);
						DrawUtil.FillRectangle(graphics, _frameDrawDataSet, 1, new RectangleF(RULER_LT, selectBounds.Y, RULER_WIDTH, selectBounds.Height));
					}
				}

			}
		}

		/// <summary>
		/// スクリーンを再描画する
		/// </summary>
		protected void DrawScreen()
		{
			// Copies the screen bitmap to the window at once, without waiting for a paint message.
			using (Graphics g = this.CreateGraphics())
			{
				g.DrawImage(this._screenImage, 0, 0);
			}
		}

		/// <summary>
		/// ルーダの目盛幅を求める
		/// </summary>
		/// <remarks>
		/// 目盛間の物理ピッチが40ピクセル以下に表示される最大ピッチをメモリ大PIXEL間隔　
		/// 小目盛り間の物理ピッチが15ピクセル以下に表示される最小ピッチをメモリ小PIXEL間隔　
		/// </remarks>
		protected void SetPich()
		{
			if (_coodConverter == null)
			{
				return;
			}

			// scrMinPitch is the base step in scale units (5, or 0.1 for inches). scrMaxPitch is
			// the screen spacing the long pitch must reach (25, or 35 for inches).
			float scrMinPitch = 0;
			float scrMaxPitch = 25;

			//一番小さい目盛りを設定する
			switch (_coodConverter.Unit)
			{
				case UnitType.Pixel:
					scrMinPitch = 5;
					break;
				case UnitType.Millimeter:
					scrMinPitch = 5;
					break;
				case UnitType.Inch:
					scrMinPitch = 0.1f;
					scrMaxPitch = 35;
					break;
			}

			this._longPitch = scrMinPitch;
			float scrPitch = _coodConverter.ConvScaleToScreenSize(this._longPitch);

			//ルーラーに表示できる目盛幅までピッチを大きくしていく
			while (scrPitch < scrMaxPitch)
			{
				// Grows by whole base steps until the screen size reaches scrMaxPitch; e.g. if 5
				// units map to 10 pixels, the sizes go 10, 20, 30 and the pitch stops at 15.
				this._longPitch += scrMinPitch;
				scrPitch = _coodConverter.ConvScaleToScreenSize(this._longPitch);
			}

			//ルーラーに表示できる目盛幅の上限が２倍以下の場合
			//２の目盛りが無い
			if (scrPitch <= scrMaxPitch)
			{
				// After the loop scrPitch is at least scrMaxPitch, so this branch means exactly
				// scrMaxPitch and gives halves only. Up to 1.5 times adds quarters, and beyond
				// that tenths. The example above, 30 pixels against 25, gets middle 7.5 and short
				// 3.75.
				this._middlePitch = this._longPitch / 2;
				this._shortPitch = 0;
			}
			else if (scrPitch <= scrMaxPitch * 1.5)
			{
				this._middlePitch = this._longPitch / 2;
				this._shortPitch = this._longPitch / 4;
			}
			else
			{
				this._middlePitch = this._longPitch / 2;
				this._shortPitch = this._longPitch / 10;
			}
		}
		#endregion

		#region 一次イベント
		void rulerDrawDataSet_PropertyChanged(object sender, DataSetPropertyChangedEventArgs e)
		{
			// Refresh repaints the window from the current _screenImage; neither bitmap is redrawn
			// here.
			this.Refresh();
		}
		#endregion
	}
}
