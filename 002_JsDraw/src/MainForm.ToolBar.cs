/*
 * Keeps the editing side panels and printing in step with the active drawing panel. SetEditToolBar
 * sorts the data sets of the selected items by kind into arrays for the line, fill, anchor, text
 * and image property panels. SetGridCheckBox copies the panel's two grid flags into the
 * checkboxes, and the checkbox handlers copy user changes back while _eventFlag is set.
 * GetPrintDocument builds a PrintDocument sized to the panel's paper and resets _printColIndex and
 * _printRowIndex. doc_PrintPage then prints one tile per call and advances those shared indexes
 * until every column and row of the panel has been printed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;


using JsDrawControl;
using JsDrawControl.Panel;

namespace JsDraw {
	/// <summary>メインフォーム</summary>
	public partial class MainForm : Form {
		/// <summary>リスト、プロパティ、ツールボックスの明示</summary>
		private void SetEditToolBar() {
			// When the edit toolbar menu is unchecked or no panel is active, every property panel
			// is given null so none keeps showing data sets from an earlier selection.
			if(menuEditToolBar.Checked == false || _activePanel == null) {
				propertyLine.SelectedItems = null;
				propertyFill.SelectedItems = null;
				propertyAnchor.SelectedStartItems = null;
				propertyAnchor.SelectedEndItems = null;

				propertyText.SelectedItems = null;
				propertyImage.SelectedItems = null;
				return;
			}
			// The same clearing happens when the view has no Items list or nothing is selected, so
			// the loop below always has at least one item to look at.
			if(_activePanel.Drawview.Items == null || _activePanel.Drawview.SelectedItems.Count == 0) {
				propertyLine.SelectedItems = null;
				propertyFill.SelectedItems = null;
				propertyAnchor.SelectedStartItems = null;
				propertyAnchor.SelectedEndItems = null;

				propertyText.SelectedItems = null;
				propertyImage.SelectedItems = null;
				return;
			}
			////////////////////////////////////////////////////////////////////
			//	リストに値をセットする
			List<JsDrawControl.DataSet.LineDataSet> lineList = new List<JsDrawControl.DataSet.LineDataSet>();
			List<JsDrawControl.DataSet.FillDataSet> fillList = new List<JsDrawControl.DataSet.FillDataSet>();
			List<JsDrawControl.DataSet.AnchorDataSet> startAnchorList = new List<JsDrawControl.DataSet.AnchorDataSet>();
			List<JsDrawControl.DataSet.AnchorDataSet> endAnchorList = new List<JsDrawControl.DataSet.AnchorDataSet>();

			List<JsDrawControl.DataSet.TextDataSet> textList = new List<JsDrawControl.DataSet.TextDataSet>();
			List<JsDrawControl.DataSet.ImageDataSet> imageList = new List<JsDrawControl.DataSet.ImageDataSet>();
			// Each item adds only the data sets its kind has. Line and PolyLine items add line,
			// start anchor, end anchor and text. FreeLine items add line and text. Closed shapes
			// add line and fill through DrawDataSet, plus text and image. Other kinds add nothing.
			// For example, one RectItem and one LineItem give two line entries, one fill, one
			// start anchor, one end anchor, two text and one image entry.
			foreach(JsDrawControl.Item.IDrawItem item in _activePanel.Drawview.SelectedItems) {
				if(item is JsDrawControl.Item.LineItem) {
					lineList.Add(((JsDrawControl.Item.LineItem)item).LineDataSet);
					startAnchorList.Add(((JsDrawControl.Item.LineItem)item).StartAnchorDataSet);
					endAnchorList.Add(((JsDrawControl.Item.LineItem)item).EndAnchorDataSet);

					textList.Add(((JsDrawControl.Item.LineItem)item).TextDataSet);
					//	イメージはラインにはない
				}
				else if(item is JsDrawControl.Item.PolyLineItem) {
					lineList.Add(((JsDrawControl.Item.PolyLineItem)item).LineDataSet);
					startAnchorList.Add(((JsDrawControl.Item.PolyLineItem)item).StartAnchorDataSet);
					endAnchorList.Add(((JsDrawControl.Item.PolyLineItem)item).EndAnchorDataSet);

					textList.Add(((JsDrawControl.Item.PolyLineItem)item).TextDataSet);
					//	イメージはラインにはない
				}
				else if(item is JsDrawControl.Item.FreeLineItem) {
					lineList.Add(((JsDrawControl.Item.FreeLineItem)item).LineDataSet);

					textList.Add(((JsDrawControl.Item.FreeLineItem)item).TextDataSet);
					//	イメージはラインにはない
				}
				else if(item is JsDrawControl.Item.EllipseItem) {
					lineList.Add(((JsDrawControl.Item.EllipseItem)item).DrawDataSet.LineDataSet);
					fillList.Add(((JsDrawControl.Item.EllipseItem)item).DrawDataSet.FillDataSet);

					textList.Add(((JsDrawControl.Item.EllipseItem)item).TextDataSet);
					imageList.Add(((JsDrawControl.Item.EllipseItem)item).ImageDataSet);
				}
				else if(item is JsDrawControl.Item.TrianguleItem) {
					lineList.Add(((JsDrawControl.Item.TrianguleItem)item).DrawDataSet.LineDataSet);
					fillList.Add(((JsDrawControl.Item.TrianguleItem)item).DrawDataSet.FillDataSet);

					textList.Add(((JsDrawControl.Item.TrianguleItem)item).TextDataSet);
					imageList.Add(((JsDrawControl.Item.TrianguleItem)item).ImageDataSet);
				}
				else if(item is JsDrawControl.Item.RectItem) {
					lineList.Add(((JsDrawControl.Item.RectItem)item).DrawDataSet.LineDataSet);
					fillList.Add(((JsDrawControl.Item.RectItem)item).DrawDataSet.FillDataSet);

					textList.Add(((JsDrawControl.Item.RectItem)item).TextDataSet);
					imageList.Add(((JsDrawControl.Item.RectItem)item).ImageDataSet);
				}
				else if(item is JsDrawControl.Item.RoundItem) {
					lineList.Add(((JsDrawControl.Item.RoundItem)item).DrawDataSet.LineDataSet);
					fillList.Add(((JsDrawControl.Item.RoundItem)item).DrawDataSet.FillDataSet);

					textList.Add(((JsDrawControl.Item.RoundItem)item).TextDataSet);
					imageList.Add(((JsDrawControl.Item.RoundItem)item).ImageDataSet);
				}
				else if(item is JsDrawControl.Item.PolygonItem) {
					lineList.Add(((JsDrawControl.Item.PolygonItem)item).DrawDataSet.LineDataSet);
					fillList.Add(((JsDrawControl.Item.PolygonItem)item).DrawDataSet.FillDataSet);

					textList.Add(((JsDrawControl.Item.PolygonItem)item).TextDataSet);
					imageList.Add(((JsDrawControl.Item.PolygonItem)item).ImageDataSet);
				}
			}
			// Each panel gets an array even when no selected item had that kind of data set. For
			// example, selecting only FreeLine items passes empty fill, anchor and image arrays
			// rather than null.
			propertyLine.SelectedItems = lineList.ToArray();
			propertyFill.SelectedItems = fillList.ToArray();
			propertyAnchor.SelectedStartItems = startAnchorList.ToArray();
			propertyAnchor.SelectedEndItems = endAnchorList.ToArray();

			propertyText.SelectedItems = textList.ToArray();
			propertyImage.SelectedItems = imageList.ToArray();
		}

		/// <summary>グリッド表示チェックボックスの設定</summary>
		private void SetGridCheckBox() {
			// The checkboxes are enabled and mirror the panel flags only when an active panel has
			// a Panel. Otherwise they are disabled and unchecked.
			if(_activePanel != null && _activePanel.Drawview.Panel != null) {
				checkGridDisplay.Enabled = true;
				checkGridOver.Enabled = true;

				// Setting Checked raises CheckedChanged when the value changes. The handlers below
				// copy the value back to the panel only while _eventFlag is true.
				checkGridDisplay.Checked = _activePanel.Drawview.Panel.DrawGlid;
				checkGridOver.Checked = _activePanel.Drawview.Panel.GridOver;
			}
			else {
				checkGridDisplay.Enabled = false;
				checkGridOver.Enabled = false;

				checkGridDisplay.Checked = false;
				checkGridOver.Checked = false;
			}
		}

		/// <summary>リストアイテムでのキー動作</summary>
		private void listItem_KeyDown(object sender, KeyEventArgs e) {
			if(_activePanel == null) return;
			// Delete removes every selected item from the active view. Other keys are ignored.
			if(e.KeyCode == Keys.Delete) {
				_activePanel.Drawview.RemoveSelectedItem();
			}
		}

		/// <summary>プリンタから印刷用ドキュメントを作成する</summary>
		PrintDocument GetPrintDocument() {
			//	現在のpanel状態を印刷用ドキュメントにセットする
			PaperPanel panel = _activePanel.Drawview.Panel as PaperPanel;
			System.Drawing.Printing.PaperKind kind = System.Drawing.Printing.PaperKind.Custom;
			// Maps the control's paper kind onto the printing enum. Any value without a case keeps
			// Custom, which sends it straight to the custom size path below.
			switch(panel.PaperKind) {
				case JsDrawControl.PaperKind.Custom: kind = System.Drawing.Printing.PaperKind.Custom; break;
				case JsDrawControl.PaperKind.JapanesePostCard: kind = System.Drawing.Printing.PaperKind.JapanesePostcard; break;
				case JsDrawControl.PaperKind.JapanesePostCardR: kind = System.Drawing.Printing.PaperKind.JapaneseDoublePostcard; break;
				case JsDrawControl.PaperKind.Letter: kind = System.Drawing.Printing.PaperKind.Letter; break;
				case JsDrawControl.PaperKind.Legal: kind = System.Drawing.Printing.PaperKind.Legal; break;
				case JsDrawControl.PaperKind.Tabloid: kind = System.Drawing.Printing.PaperKind.Tabloid; break;
				case JsDrawControl.PaperKind.A2: kind = System.Drawing.Printing.PaperKind.A2; break;
				case JsDrawControl.PaperKind.A3: kind = System.Drawing.Printing.PaperKind.A3; break;
				case JsDrawControl.PaperKind.A4: kind = System.Drawing.Printing.PaperKind.A4; break;
				case JsDrawControl.PaperKind.A5: kind = System.Drawing.Printing.PaperKind.A5; break;
				case JsDrawControl.PaperKind.A6: kind = System.Drawing.Printing.PaperKind.A6; break;
				case JsDrawControl.PaperKind.B4: kind = System.Drawing.Printing.PaperKind.B4; break;
				case JsDrawControl.PaperKind.B5: kind = System.Drawing.Printing.PaperKind.B5; break;
				default: break;
			}
			PrintDocument doc = new PrintDocument();
			// The printer name is set before PaperSizes is read, so the search goes through the
			// sizes of the configured printer. An empty name (nothing chosen yet) keeps the
			// system's default printer.
			if(!string.IsNullOrEmpty(Program.Config.PrinterName)) doc.DefaultPageSettings.PrinterSettings.PrinterName = Program.Config.PrinterName;
			// The orientation comes from the panel, so landscape drawings print in landscape
			// without user setup.
			doc.DefaultPageSettings.Landscape = (panel.PaperOrientation == JsDrawControl.PaperOrientation.LandScape);
			bool found = false;
			// The first paper size the printer lists with the matching kind is used. No search is
			// made for Custom.
			if(kind != System.Drawing.Printing.PaperKind.Custom) {
				foreach(PaperSize ps in doc.PrinterSettings.PaperSizes) {
					if(ps.Kind == kind) {
						doc.DefaultPageSettings.PaperSize = ps;
						found = true;
						break;
					}
				}
			}
			// When the kind is Custom or the printer lists no matching size, a size named "Custom"
			// is built from panel.PaperSize scaled by MM_INCHE into the units PaperSize takes
			// (hundredths of an inch). The int cast drops any fraction.
			if(found == false) {
				doc.DefaultPageSettings.PaperSize = new PaperSize("Custom",
					(int)(panel.PaperSize.Width * MM_INCHE),
					(int)(panel.PaperSize.Height * MM_INCHE)
					);
			}
			doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
			doc.DocumentName = System.IO.Path.GetFileNameWithoutExtension(_activePanel.FileName);

			// Printing always starts at tile (0,0), whatever position an earlier job left in these
			// fields.
			_printColIndex = 0;
			_printRowIndex = 0;
			return doc;
		}

		/// <summary>プリントページ発生イベント</summary>
		private void doc_PrintPage(object sender, PrintPageEventArgs e) {
			PaperPanel panel = _activePanel.Drawview.Panel as JsDrawControl.Panel.PaperPanel;
			// Draws the part of the drawing that GetPrintBounds gives for the current column and
			// row.
			_activePanel.Drawview.Print(e.Graphics, panel.GetPrintBounds(_printColIndex, _printRowIndex));
			// The unit is switched to millimetres only after the drawing is printed, so the margin
			// bands below are laid out in the panel's PaperSize and MarginSize values as
			// millimetres.
			e.Graphics.PageUnit = GraphicsUnit.Millimeter;
			if(Program.Config.PrintCutLine || Program.Config.PrintGlueLine) {
				// Width and height are swapped for any orientation other than portrait. For
				// example, a 210 by 297 sheet in landscape gives width 297 and height 210.
				float width = panel.PaperOrientation != PaperOrientation.Portrait
					? panel.PaperSize.Height
					: panel.PaperSize.Width;
				float height = panel.PaperOrientation != PaperOrientation.Portrait
					? panel.PaperSize.Width
					: panel.PaperSize.Height;
				Font font = new Font("MS UI Gothic", 10);
				StringFormat sFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
				// The glue bands run along the top and left margins and the cut bands along the
				// bottom and right margins. Each band is as deep as its margin.
				RectangleF glueLineTop = new RectangleF(0, 0, width, panel.MarginSize.Top);
				RectangleF glueLineLeft = new RectangleF(0, 0, panel.MarginSize.Left, height);
				RectangleF cutLineBottom = new RectangleF(0, height - panel.MarginSize.Bottom, width, panel.MarginSize.Bottom);
				RectangleF cutLineRight = new RectangleF(width - panel.MarginSize.Right, 0, panel.MarginSize.Right, height);
				//	切り取り線
				if(Program.Config.PrintCutLine) {
					Pen pen = new Pen(Program.Config.PrintCutLineColor, 0.1f) { DashStyle = DashStyle.Dash };
					HatchBrush brush = new HatchBrush(HatchStyle.BackwardDiagonal, Program.Config.PrintCutLineColor, Color.Transparent);
					Brush textBrush = new SolidBrush(Program.Config.PrintCutLineColor);
					// A bottom cut band is drawn only when another row follows and the bottom
					// margin is not zero. With RowCount 3, rows 0 and 1 get it and row 2 does not.
					if(_printRowIndex < panel.RowCount - 1 && 0f < cutLineBottom.Height) {
						e.Graphics.FillRectangle(brush, cutLineBottom);
						e.Graphics.DrawRectangle(pen, cutLineBottom.X, cutLineBottom.Y, cutLineBottom.Width, cutLineBottom.Height);
						e.Graphics.DrawString("きりとり", font, textBrush, cutLineBottom, sFormat);
					}
					// The right cut band follows the same rule for columns. Its label is one
					// character per line so it reads vertically.
					if(_printColIndex < panel.ColCount - 1 && 0f < cutLineRight.Width) {
						e.Graphics.FillRectangle(brush, cutLineRight);
						e.Graphics.DrawRectangle(pen, cutLineRight.X, cutLineRight.Y, cutLineRight.Width, cutLineRight.Height);
						e.Graphics.DrawString("き\nり\nと\nり", font, textBrush, cutLineRight, sFormat);
					}
				}
				//	のり線
				if(Program.Config.PrintGlueLine) {
					Pen pen = new Pen(Program.Config.PrintGlueLineColor, 0.1f) { DashStyle = DashStyle.Dash };
					Brush textBrush = new SolidBrush(Program.Config.PrintGlueLineColor);
					// Glue bands go only on tiles with a neighbour above or to the left. They
					// match the cut bands printed on that neighbour, so adjacent sheets can be
					// overlapped along them.
					if(0 < _printRowIndex && 0f < glueLineTop.Height) {
						e.Graphics.DrawRectangle(pen,
							glueLineTop.X, glueLineTop.Y,
							glueLineTop.Width, glueLineTop.Height
							);
						e.Graphics.DrawString("のりしろ", font, textBrush, glueLineTop, sFormat);
					}
					if(0 < _printColIndex && 0f < glueLineLeft.Width) {
						e.Graphics.DrawRectangle(pen,
							glueLineLeft.X, glueLineLeft.Y,
							glueLineLeft.Width, glueLineLeft.Height
							);
						e.Graphics.DrawString("の\nり\nし\nろ", font, textBrush, glueLineLeft, sFormat);
					}
				}
			}

			///////////////////////////////////////////////////////////////////
			//	次のページのインデックスへ進める
			if(Program.Config.PrintOrderRightBottom) {
				// In right-then-down order, the column advances first and wraps to the next row. A
				// 2 by 2 grid prints (col,row) as (0,0),(1,0),(0,1),(1,1). The other branch goes
				// down each column first: (0,0),(0,1),(1,0),(1,1).
				_printColIndex++;
				if(panel.ColCount <= _printColIndex) {
					_printColIndex = 0;
					_printRowIndex++;
				}
			}
			else {
				_printRowIndex++;
				if(panel.RowCount <= _printRowIndex) {
					_printRowIndex = 0;
					_printColIndex++;
				}
			}
			// Pages continue while both indexes are inside the grid. After the last tile both are
			// set back to 0, so the next job starts again at the first tile.
			if(_printColIndex < panel.ColCount && _printRowIndex < panel.RowCount) {
				e.HasMorePages = true;
			}
			else {
				e.HasMorePages = false;
				_printColIndex = 0;
				_printRowIndex = 0;
			}
		}

		#region イベント

		/// <summary>プロパティパネル値更新開始</summary>
		private void propertyPanel_BeginPropertyValueChange(object sender, EventArgs e) {
			if(_activePanel == null) return;
			// Starts a batch update on the view when a property panel begins changing values. The
			// end handler below calls EndInit on the same view.
			_activePanel.Drawview.BeginInit();
		}

		/// <summary>プロパティパネル値更新終了</summary>
		private void propertyPanel_EndPropertyValueChange(object sender, EventArgs e) {
			_activePanel.Drawview.EndInit();
			_activePanel.Drawview.EndInit();
		}

		/// <summary>テキスト編集開始</summary>
		private void propertyText_AddText(object sender, System.EventArgs e) {
			// Text editing starts only for the first selected item. The selection is narrowed to
			// that item, and it is marked as text editable before StartTextEdit. Focus moves to
			// the view first.
			if(0 < _activePanel.Drawview.SelectedItems.Count) {
				//	Selectのぬき
				JsDrawControl.Item.IDrawItem item = _activePanel.Drawview.SelectedItems[0];
				_activePanel.Drawview.SelectedItems.Clear();
				_activePanel.Drawview.SelectedItems.Add(item);
				item.CanTextEdit = true;
				_activePanel.Drawview.Focus();
				_activePanel.Drawview.StartTextEdit((JsDrawControl.Item.DrawItemBase)item);
			}
		}
		/// <summary>グリッドチェンジ</summary>
		private void checkGridDisplay_CheckedChanged(object sender, EventArgs e) {
			// While _eventFlag is false, a checkbox change is not copied to the panel.
			if(!_eventFlag) return;
			if(_activePanel != null && _activePanel.Drawview.Panel != null) {
				// DrawGlid on the panel holds the grid visibility that SetGridCheckBox reads back.
				_activePanel.Drawview.Panel.DrawGlid = checkGridDisplay.Checked;
			}
		}

		/// <summary>グリッドチェンジ</summary>
		private void checkGridOver_CheckedChanged(object sender, EventArgs e) {
			if(!_eventFlag) return;
			if(_activePanel != null && _activePanel.Drawview.Panel != null) {
				// GridOver on the panel holds the second grid flag that SetGridCheckBox reads
				// back.
				_activePanel.Drawview.Panel.GridOver = checkGridOver.Checked;
			}
		}
		#endregion

		/// <summary>使用中のリソースをすべてクリーンアップします。</summary>
		protected override void Dispose(bool disposing) {
			// Components are disposed only on an explicit dispose. The base class then disposes
			// the form itself in both cases.
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
