/*
 * Puts drawing items on the Windows clipboard and reads them back. SetClipBoard serializes every
 * item with the binary writer into a custom format. For a non-empty array it can also paint the
 * items into a bitmap, an enhanced metafile or both, as DataFormat selects. The picture is sized
 * from the union of the items' draw bounds, converted in Unit at ImageFormatSize and 96 DPI.
 * GetClipBoard reads only the custom format back, so the bitmap and metafile are written but never
 * read here. DataFormat, ImageFormatSize and Unit are read inside SetClipBoard, so set them before
 * calling it.
 */
namespace JsDrawControl.Util
{
	#region usgin

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;

	using JsDrawControl.IO;
	using JsDrawControl.Item;

	#endregion

	/// <summary>
	/// クリップボード管理クラス。
	/// 描画アイテムを独自形式（バイナリ）で設定し、DataFormat に応じてイメージ・拡張メタファイルも設定する。
	/// </summary>
	public class ClipBoardManager
	{
		/// <summary>
		/// クリップボードに独自形式と一緒に設定するフォーマット
		/// </summary>
		[Flags]
		public enum FormatType
		{
			/// <summary>独自形式のみ</summary>
			ItemOnly = 0,
			/// <summary>イメージ（ビットマップ）</summary>
			Image = 1,
			/// <summary>拡張メタファイル</summary>
			ExtendMeta = 2,
			/// <summary>イメージと拡張メタファイル</summary>
			ImageAndExtendMeta = 3,
		}

		/// <summary>描画アイテムの独自クリップボード形式名</summary>
		private const string ITEM_FORMAT = "JsDrawControl.DrawItems";
		/// <summary>独自形式のドキュメントバージョン</summary>
		private const string DOC_VERSION = "JS010000";

		/// <summary>設定するフォーマット</summary>
		private FormatType _dataFormat;
		/// <summary>イメージの倍率</summary>
		private float _imageFormatSize;
		/// <summary>スケール単位</summary>
		private UnitType _unit;

		#region プロパティ

		/// <summary>
		/// クリップボードに設定するフォーマット
		/// </summary>
		public FormatType DataFormat
		{
			get { return _dataFormat; }
			set { _dataFormat = value; }
		}

		/// <summary>
		/// イメージ・メタファイルの倍率（1.0 で 96 DPI の画面の等倍表示と同じ大きさ）
		/// </summary>
		public float ImageFormatSize
		{
			get { return _imageFormatSize; }
			set { _imageFormatSize = value; }
		}

		/// <summary>
		/// アイテムのスケール単位（ビューのスケール単位）
		/// </summary>
		public UnitType Unit
		{
			get { return _unit; }
			set { _unit = value; }
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ClipBoardManager()
		{
			// Defaults are both extra formats, three times the 96 DPI size, and pixel units.
			_dataFormat = FormatType.ImageAndExtendMeta;
			_imageFormatSize = 3.0f;
			_unit = UnitType.Pixel;
		}

		#endregion

		#region 公開メソッド

		/// <summary>
		/// 描画アイテムをクリップボードに設定
		/// </summary>
		/// <param name="items">描画アイテム配列</param>
		public void SetClipBoard(IDrawItem[] items)
		{
			// One DataObject carries every format, so all of them reach the clipboard together in
			// the single call at the end.
			DataObject data = new DataObject();

			// 独自形式：バイナリライタでアイテムを書き出す
			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryDataWriter writer = (BinaryDataWriter)SerializerFactory.CreateBinaryDataWriter(stream))
				{
					writer.StartDocument(DOC_VERSION);
					foreach (IDrawItem item in items)
					{
						writer.Write((int)SerializeDataColumn.DrawItem, item);
					}
					writer.EndDocument();
				}
				// The writer's stream is disposed when this using block ends, so its bytes are
				// copied into a fresh MemoryStream that the DataObject keeps.
				data.SetData(ITEM_FORMAT, new MemoryStream(stream.ToArray()));
			}

			// With an empty array only the custom format is set, and no bitmap or metafile is
			// made.
			if (0 < items.Length)
			{
				// アイテム全体の範囲（スケール座標）を原点とした座標変換
				RectangleF scaleBounds = items[0].GetDrawBounds();
				foreach (IDrawItem item in items)
				{
					scaleBounds = RectangleF.Union(scaleBounds, item.GetDrawBounds());
				}
				CoordConverter coordConv = new CoordConverter(Point.Empty, Point.Empty, Point.Empty, _unit, _imageFormatSize, 96);
				PointF itemLocal = coordConv.ConvScaleToItemPoint(scaleBounds.Location);
				// The item-space position of the union's top-left is floored and assigned as
				// ItemOffset before itemBounds is computed, so itemBounds is converted with that
				// offset in place.
				coordConv.ItemOffset = new Point((int)Math.Floor(itemLocal.X), (int)Math.Floor(itemLocal.Y));
				RectangleF itemBounds = coordConv.ConvScaleToItemRect(scaleBounds);
				// One pixel is added past the rounded-up far edges. For example, Right 10.2 and
				// Bottom 5.0 give a 12 x 6 picture.
				Size size = new Size((int)Math.Ceiling(itemBounds.Right) + 1, (int)Math.Ceiling(itemBounds.Bottom) + 1);

				// Each flag bit is tested on its own, so ImageAndExtendMeta (3) produces both
				// outputs and ItemOnly (0) produces neither.
				if ((_dataFormat & FormatType.Image) != 0)
				{
					Bitmap image = new Bitmap(size.Width, size.Height);
					using (Graphics g = Graphics.FromImage(image))
					{
						// The bitmap is cleared to white before painting, while the metafile below
						// gets no background fill.
						g.Clear(Color.White);
						PaintItems(g, items, coordConv, scaleBounds, itemBounds);
					}
					data.SetData(DataFormats.Bitmap, image);
				}
				if ((_dataFormat & FormatType.ExtendMeta) != 0)
				{
					// 拡張メタファイルはストリームに記録して設定する
					MemoryStream metaStream = new MemoryStream();
					// A 1x1 bitmap supplies the reference device context that the Metafile
					// constructor takes, and the handle is released in finally even if recording
					// throws.
					using (Bitmap refImage = new Bitmap(1, 1))
					using (Graphics refGraphics = Graphics.FromImage(refImage))
					{
						IntPtr hdc = refGraphics.GetHdc();
						try
						{
							// EmfPlusDual stores both GDI+ and plain GDI records, and the frame is
							// the same pixel size as the bitmap.
							using (Metafile meta = new Metafile(metaStream, hdc, new Rectangle(Point.Empty, size), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual))
							using (Graphics g = Graphics.FromImage(meta))
							{
								PaintItems(g, items, coordConv, scaleBounds, itemBounds);
							}
						}
						finally
						{
							refGraphics.ReleaseHdc(hdc);
						}
					}
					// The metafile and its Graphics are disposed before the stream is read, which
					// completes the recording.
					data.SetData(DataFormats.EnhancedMetafile, new MemoryStream(metaStream.ToArray()));
				}
			}

			// Passing true keeps the data on the clipboard after this application exits.
			Clipboard.SetDataObject(data, true);
		}

		/// <summary>
		/// クリップボードから描画アイテムを取得
		/// </summary>
		/// <returns>描画アイテム配列（独自形式が無い場合は null）</returns>
		public IDrawItem[] GetClipBoard()
		{
			// as yields null both when the format is absent and when the stored object is not a
			// MemoryStream, and either case returns null.
			MemoryStream data = Clipboard.GetData(ITEM_FORMAT) as MemoryStream;
			if (data == null)
			{
				return null;
			}

			List<IDrawItem> items = new List<IDrawItem>();
			// 読み込む度に新しいアイテムを作るため、同じ内容を何度でも貼り付けられる
			using (MemoryStream stream = new MemoryStream(data.ToArray()))
			{
				// Only blocks whose current column is DrawItem become items, and values that are
				// not IDrawItem are skipped. An empty payload gives an empty array, not null.
				IDataReader reader = SerializerFactory.CreateBinaryDataReader(stream);
				foreach (DataBox block in reader)
				{
					if (reader.CurrentColumn.ColumnID == (int)SerializeDataColumn.DrawItem)
					{
						IDrawItem item = block.GetCustomValue() as IDrawItem;
						if (item != null)
						{
							items.Add(item);
						}
					}
				}
			}
			return items.ToArray();
		}

		/// <summary>
		/// クリップボードに描画アイテムが設定されているか
		/// </summary>
		/// <returns>設定されている場合は true</returns>
		public bool isItemSet()
		{
			// Only the custom format is checked, so a clipboard holding just a bitmap or metafile
			// reports false.
			return Clipboard.ContainsData(ITEM_FORMAT);
		}

		#endregion

		#region 内部処理

		/// <summary>
		/// 描画アイテムを配列の順に描画する
		/// </summary>
		private void PaintItems(Graphics g, IDrawItem[] items, CoordConverter coordConv, RectangleF scaleBounds, RectangleF itemBounds)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (IDrawItem item in items)
			{
				// Only DrawItemBase instances are painted, and other IDrawItem implementations are
				// skipped. Later items in the array are drawn over earlier ones.
				DrawItemBase drawItem = item as DrawItemBase;
				if (drawItem != null)
				{
					drawItem.DoPaint(g, coordConv, scaleBounds, itemBounds);
				}
			}
		}

		#endregion
	}
}
