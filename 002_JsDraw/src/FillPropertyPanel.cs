/*
 * Edits the fill style, foreground color and background color of an array of FillDataSet objects
 * at once. Assigning SelectedItems shows the first item's values in the combo box and the two
 * color previews, or disables the controls and shows gray placeholders when the array is null or
 * empty. While that load runs, _load is false, so the combo's SelectedIndexChanged does not write
 * anything back. User edits made through the combo or the color dialogs are copied to every item
 * and are bracketed by BeginPropertyValueChange and EndPropertyValueChange. The owner-drawn combo
 * previews each style using the first item's colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JsControlLibrary;
using JsDrawControl;
using JsDrawControl.DataSet;

namespace JsDraw
{
	/// <summary>
	/// 塗りつぶしのプロパティパネル
	/// </summary>
	public partial class FillPropertyPanel : UserControl
	{
		#region フィールド
		/// <summary>
		/// 選択している項目の配列
		/// </summary>
		private FillDataSet[] _items;
		/// <summary>
		/// ロードしたかどうか
		/// </summary>
		private bool _load;
		#endregion

		#region イベント
		/// <summary>
		/// プロパティ値が変更される前に発生するイベント
		/// </summary>
		public event EventHandler<EventArgs> BeginPropertyValueChange;
		/// <summary>
		/// プロパティ値が変更された後に発生するイベント
		/// </summary>
		public event EventHandler<EventArgs> EndPropertyValueChange;
		#endregion

		#region 構築
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FillPropertyPanel()
		{
			// InitializeComponent must run first, because it creates comboFillStyle and the
			// preview labels that the calls below use.
			InitializeComponent();

			// The items are BrushStyle values, and the drop-down order follows these Add calls;
			// index 0 is None, which the empty state in SelectedItems selects.
			comboFillStyle.Items.Add(BrushStyle.None);
			comboFillStyle.Items.Add(BrushStyle.Solid);
			comboFillStyle.Items.Add(BrushStyle.ForwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.DarkDownwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.LightDownwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.DashedDownwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.BackwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.DarkUpwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.LightUpwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.DashedUpwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.Vertical);
			comboFillStyle.Items.Add(BrushStyle.DarkVertical);
			comboFillStyle.Items.Add(BrushStyle.LightVertical);
			comboFillStyle.Items.Add(BrushStyle.NarrowVertical);
			comboFillStyle.Items.Add(BrushStyle.DashedVertical);
			comboFillStyle.Items.Add(BrushStyle.Horizontal);
			comboFillStyle.Items.Add(BrushStyle.DarkHorizontal);
			comboFillStyle.Items.Add(BrushStyle.LightHorizontal);
			comboFillStyle.Items.Add(BrushStyle.NarrowHorizontal);
			comboFillStyle.Items.Add(BrushStyle.DashedHorizontal);
			comboFillStyle.Items.Add(BrushStyle.Cross);
			comboFillStyle.Items.Add(BrushStyle.DiagonalCross);
			comboFillStyle.Items.Add(BrushStyle.DottedGrid);
			comboFillStyle.Items.Add(BrushStyle.OutlinedDiamond);
			comboFillStyle.Items.Add(BrushStyle.DottedDiamond);
			comboFillStyle.Items.Add(BrushStyle.Divot);
			comboFillStyle.Items.Add(BrushStyle.HorizontalBrick);
			comboFillStyle.Items.Add(BrushStyle.DiagonalBrick);
			comboFillStyle.Items.Add(BrushStyle.SmallCheckerBoard);
			comboFillStyle.Items.Add(BrushStyle.SolidDiamond);
			comboFillStyle.Items.Add(BrushStyle.LargeCheckerBoard);
			comboFillStyle.Items.Add(BrushStyle.LargeConfetti);
			comboFillStyle.Items.Add(BrushStyle.GrTopToBtm);
			comboFillStyle.Items.Add(BrushStyle.GrBtmToTop);
			comboFillStyle.Items.Add(BrushStyle.GrHorMidToOut);
			comboFillStyle.Items.Add(BrushStyle.GrHorOutToMid);
			comboFillStyle.Items.Add(BrushStyle.GrLeftToRight);
			comboFillStyle.Items.Add(BrushStyle.GrRightToLeft);
			comboFillStyle.Items.Add(BrushStyle.GrVerMidToOut);
			comboFillStyle.Items.Add(BrushStyle.GrVerOutToMid);
			comboFillStyle.Items.Add(BrushStyle.GrCenterToOut);
			comboFillStyle.Items.Add(BrushStyle.GrOutToCenter);
			comboFillStyle.Items.Add(BrushStyle.GrLtRbMidToOut);
			comboFillStyle.Items.Add(BrushStyle.GrLbRtMidToOut);
			comboFillStyle.Items.Add(BrushStyle.GrLtRbOutToMid);
			comboFillStyle.Items.Add(BrushStyle.GrLdRtOutToMid);
			comboFillStyle.Items.Add(BrushStyle.GrOutToLeftBtm);
			comboFillStyle.Items.Add(BrushStyle.GrOutToRightBtm);
			comboFillStyle.Items.Add(BrushStyle.GrOutToLeftTop);
			comboFillStyle.Items.Add(BrushStyle.GrOutToRightTop);
			comboFillStyle.Items.Add(BrushStyle.GrCenterToLeftTop);
			comboFillStyle.Items.Add(BrushStyle.GrCenterToRightTop);
			comboFillStyle.Items.Add(BrushStyle.GrCenterToLeftBtm);
			comboFillStyle.Items.Add(BrushStyle.GrCenterToRightBtm);
			comboFillStyle.Items.Add(BrushStyle.GrRightBtmToLeftTop);
			comboFillStyle.Items.Add(BrushStyle.GrLeftBtmToRightTop);
			comboFillStyle.Items.Add(BrushStyle.GrRightTopToLeftBtm);
			comboFillStyle.Items.Add(BrushStyle.GrLeftTopToRightBtm);
			comboFillStyle.Items.Add(BrushStyle.LargeGrid);
			comboFillStyle.Items.Add(BrushStyle.Percent05);
			comboFillStyle.Items.Add(BrushStyle.Percent10);
			comboFillStyle.Items.Add(BrushStyle.Percent20);
			comboFillStyle.Items.Add(BrushStyle.Percent25);
			comboFillStyle.Items.Add(BrushStyle.Percent30);
			comboFillStyle.Items.Add(BrushStyle.Percent40);
			comboFillStyle.Items.Add(BrushStyle.Percent50);
			comboFillStyle.Items.Add(BrushStyle.Percent60);
			comboFillStyle.Items.Add(BrushStyle.Percent70);
			comboFillStyle.Items.Add(BrushStyle.Percent75);
			comboFillStyle.Items.Add(BrushStyle.Percent80);
			comboFillStyle.Items.Add(BrushStyle.Percent90);
			comboFillStyle.Items.Add(BrushStyle.Plaid);
			comboFillStyle.Items.Add(BrushStyle.Shingle);
			comboFillStyle.Items.Add(BrushStyle.SmallConfetti);
			comboFillStyle.Items.Add(BrushStyle.SmallGrid);
			comboFillStyle.Items.Add(BrushStyle.Sphere);
			comboFillStyle.Items.Add(BrushStyle.Trellis);
			comboFillStyle.Items.Add(BrushStyle.Wave);
			comboFillStyle.Items.Add(BrushStyle.Weave);
			comboFillStyle.Items.Add(BrushStyle.WideDownwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.WideUpwardDiagonal);
			comboFillStyle.Items.Add(BrushStyle.ZigZag);
			
			// Going through the setter puts the panel into its disabled empty state, with gray
			// previews and the None style selected.
			this.SelectedItems = null;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 選択している項目の配列
		/// </summary>
		public FillDataSet[] SelectedItems
		{
			get
			{
				return _items;
			}
			set
			{
				// Cleared so that the selection change made below, which raises
				// SelectedIndexChanged, is ignored by the handler instead of being written back
				// and raising the change events.
				_load = false;
				_items = value;
				// Only item 0 is shown; if the selected items differ, the panel displays the first
				// one, and any later edit overwrites all of them with one value.
				if(_items != null && 0 < _items.Length)
				{
					this.comboFillStyle.Enabled = true;
					this.buttonForeColor.Enabled = true;
					this.buttonBackColor.Enabled = true;

					comboFillStyle.SelectedItem = _items[0].Style;
					labelForeColor.BackColor = _items[0].ForeColor;
					labelBackColor.BackColor = _items[0].BackColor;
				}
				else
				{
					this.comboFillStyle.Enabled = false;
					this.buttonForeColor.Enabled = false;
					this.buttonBackColor.Enabled = false;

					// Index 0 is BrushStyle.None from the constructor's list.
					comboFillStyle.SelectedIndex = 0;
					labelForeColor.BackColor = Color.LightGray;
					labelBackColor.BackColor = Color.LightGray;
				}
				// From here on, selection changes in the combo are treated as user edits.
				_load = true;
			}
		}
		#endregion

		#region コンボボックスのイベント
		/// <summary>
		/// コンボボックスの項目を描く
		/// </summary>
		private void comboFillStyle_DrawItem(object sender, DrawItemEventArgs e)
		{
			// A negative index means there is no item to draw, so only the background is painted.
			e.DrawBackground();

			if(0 <= e.Index)
			{
				ComboBox combo = (ComboBox)sender;
				// Insets the swatch from the item bounds; for example, bounds at (0,0) sized 60x16
				// give a rectangle at (5,1) sized 48x13.
				Rectangle r = new Rectangle(e.Bounds.X + 5, e.Bounds.Y + 1, e.Bounds.Width - 12, e.Bounds.Height - 3);
				// A temporary FillDataSet used only for rendering, so each swatch shows the
				// current colors, falling back to black on white when nothing is selected.
				FillDataSet fill = new FillDataSet(
					(_items != null && 0 < _items.Length ? _items[0].ForeColor : Color.Black),
					(_items != null && 0 < _items.Length ? _items[0].BackColor : Color.White),
					(BrushStyle)combo.Items[e.Index]);
				// The brush is created for this rectangle and is disposed after each item is
				// drawn.
				using(Brush brush = fill.CreateBrush(r))
				{
					// None gets only an outline, so it shows as an empty bordered box.
					if(fill.Style != BrushStyle.None)
					{
						e.Graphics.FillRectangle(brush, r);
					}
					// A gray outline mirrors the combo's disabled state.
					e.Graphics.DrawRectangle((comboFillStyle.Enabled ? Pens.Black : Pens.Gray), r);
				}
			}
		}
		/// <summary>
		/// コンボボックスインデックスが変更された
		/// </summary>
		private void comboFillStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores changes caused by SelectedItems loading values into the combo.
			if(!_load) return;

			// Begin is raised before any item changes and End after all of them, so listeners see
			// the whole batch as one change.
			if(BeginPropertyValueChange != null)
				BeginPropertyValueChange(this, new EventArgs());

			foreach(FillDataSet item in _items)
			{
				item.Style = (BrushStyle)comboFillStyle.SelectedItem;
			}

			if(EndPropertyValueChange != null)
				EndPropertyValueChange(this, new EventArgs());
		}
		#endregion

		#region 色選択ボタンのイベント
		/// <summary>
		/// 前景色ボタンが押された
		/// </summary>
		private void buttonForeColor_Click(object sender, EventArgs e)
		{
			// With nothing selected there is nothing to write to, so no dialog is shown.
			if(_items == null || _items.Length == 0) return;

			JscColorForm form = new JscColorForm();
			form.SelectColor = labelForeColor.BackColor;
			// Converts the button's panel coordinates to screen coordinates so the dialog opens
			// just below the button.
			Point loc = this.PointToScreen(buttonForeColor.Location);
			form.Location = new Point(loc.X, loc.Y + buttonForeColor.Height);
			if(form.ShowDialog(this) == DialogResult.OK)
			{
				// The preview is updated only when the dialog returns OK; a cancel leaves both the
				// preview and the items unchanged.
				labelForeColor.BackColor = form.SelectColor;

				if(BeginPropertyValueChange != null)
					BeginPropertyValueChange(this, new EventArgs());

				foreach(FillDataSet item in _items)
				{
					item.ForeColor = form.SelectColor;
				}
				// Repaints the combo so its swatches, which take their colors from _items[0], show
				// the new foreground color.
				comboFillStyle.Refresh();

				if(EndPropertyValueChange != null)
					EndPropertyValueChange(this, new EventArgs());
			}
		}
		/// <summary>
		/// 背景色ボタンが押された
		/// </summary>
		private void buttonBackColor_Click(object sender, EventArgs e)
		{
			// Mirrors the foreground handler but for BackColor; clicking the background preview
			// label also routes here.
			if(_items == null || _items.Length == 0) return;

			JscColorForm form = new JscColorForm();
			form.SelectColor = labelBackColor.BackColor;
			Point loc = this.PointToScreen(buttonBackColor.Location);
			form.Location = new Point(loc.X, loc.Y + buttonBackColor.Height);
			// Nothing changes and no events are raised unless the user confirms the dialog.
			if(form.ShowDialog(this) == DialogResult.OK)
			{
				labelBackColor.BackColor = form.SelectColor;

				if(BeginPropertyValueChange != null)
					BeginPropertyValueChange(this, new EventArgs());

				foreach(FillDataSet item in _items)
				{
					item.BackColor = form.SelectColor;
				}
				// The swatches read the background color from _items[0], so the combo must be
				// redrawn after the items are updated.
				comboFillStyle.Refresh();

				if(EndPropertyValueChange != null)
					EndPropertyValueChange(this, new EventArgs());
			}
		}
		#endregion
	}
}
