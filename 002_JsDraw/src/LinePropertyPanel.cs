/*
 * Shows and edits the pen style, width and color of a set of LineDataSet objects. SelectedItems
 * loads the first item's values into the controls while _load is false, so the change handlers
 * ignore those updates. After that, each user edit is written to every selected item between one
 * BeginPropertyValueChange and one EndPropertyValueChange. The style combo draws its own entries
 * using the first item's color and width, so editing either of those repaints it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JsControlLibrary;
using JsDrawControl;
using JsDrawControl.DataSet;
using System.Drawing.Drawing2D;

namespace JsDraw
{
    public partial class LinePropertyPanel : UserControl
    {
        #region メンバー定義

        /// <summary>
        /// The objects being edited. The controls show only the first entry's values, but every
        /// edit is applied to all entries.
        /// </summary>
        private LineDataSet[] _items;
        /// <summary>
        /// False while SelectedItems pushes values into the controls, so every change handler
        /// returns at once instead of writing back to the items and raising events.
        /// </summary>
        private bool _load;

        #region イベント

        /// <summary>
        /// プロパティの変更が開始される直前のイベントです。
        /// </summary>
        public event EventHandler<EventArgs> BeginPropertyValueChange;

        /// <summary>
        /// プロパティの変更が終了した直後のイベントです。
        /// </summary>
        public event EventHandler<EventArgs> EndPropertyValueChange;

        #endregion

        #endregion

        #region コンストラクタ

        public LinePropertyPanel()
        {
            InitializeComponent();

            // The combo holds PenStyle values themselves, so SelectedItem can be assigned from
            // LineDataSet.Style and cast back to PenStyle directly.
            comboPenStyle.Items.Add(PenStyle.Solid);
            comboPenStyle.Items.Add(PenStyle.Dot);
            comboPenStyle.Items.Add(PenStyle.Dash);
            comboPenStyle.Items.Add(PenStyle.DashDot);
            comboPenStyle.Items.Add(PenStyle.DashDotDot);
            
            // Starts with no selection, which disables the controls and shows neutral values.
            this.SelectedItems = null;
            _load = true;
        }

        #endregion

        #region プロパティ

        public LineDataSet[] SelectedItems
        {
            get
            {
                return _items;
            }
            set
            {
                _load = false;
                _items = value;
                if (_items != null && 0 < _items.Length)
                {
                    comboPenStyle.Enabled = true;
                    updWidth.Enabled = true;
                    buttonLineColor.Enabled = true;

                    comboPenStyle.SelectedItem = _items[0].Style;
                    // The first item's Width must lie within updWidth's Minimum and Maximum,
                    // because NumericUpDown rejects values outside that range.
                    updWidth.Value = (decimal)_items[0].Width;
                    labelLineColor.BackColor = _items[0].Color;
                }
                else
                {
                    comboPenStyle.Enabled = false;
                    updWidth.Enabled = false;
                    buttonLineColor.Enabled = false;

                    comboPenStyle.SelectedIndex = 0;
                    updWidth.Value = 0;
                    labelLineColor.BackColor = Color.LightGray;
                }
                _load = true;
            }
        }

        #endregion

        #region メソッド

        private void conboPenStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (0 <= e.Index)
            {
                // The sample line uses the first item's color when enabled, black when enabled
                // with nothing selected, and gray when disabled. Its width is the first item's
                // width capped at 8 (width 12 draws as 8, width 3 as 3), or 2 with no selection.
                Pen p = new Pen(comboPenStyle.Enabled ? (_items != null && 0 < _items.Length ? _items[0].Color : Color.Black) : Color.Gray,
                    _items != null && 0 < _items.Length ? (_items[0].Width < 8 ? _items[0].Width : 8) : 2 );
                ComboBox combo = (ComboBox)sender;
                // This cast needs each PenStyle value to share its number with the DashStyle it
                // should draw.
                p.DashStyle = (DashStyle)combo.Items[e.Index];
                // Draws a horizontal line through the vertical middle of the item, inset 5 pixels
                // from each end.
                int y = e.Bounds.Y + e.Bounds.Height / 2;
                e.Graphics.DrawLine(p, e.Bounds.X + 5, y, e.Bounds.Right - 5, y);
            }
        }

        private void comboPenStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            raiseBeginPropertyValueChange();
            // Every selected item gets the same style, even if the items differed before.
            foreach (LineDataSet item in _items)
            {
                item.Style = (PenStyle)comboPenStyle.SelectedItem;
            }
            raiseEndPropertyValueChange();
        }

        private void updWidth_ValueChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            raiseBeginPropertyValueChange();
            foreach (LineDataSet item in _items)
            {
                item.Width = (float)updWidth.Value;
            }
            // Repaints the style samples, because their line width comes from the first item.
            comboPenStyle.Refresh();
            raiseEndPropertyValueChange();
        }

        private void buttonForeColor_Click(object sender, EventArgs e)
        {
            // 色見本のラベルは無効にならないため、選択がないときはここで止める
            if (_items == null || _items.Length == 0) return;
            // Opens the color dialog preset to the current swatch color and placed just below the
            // line color button; the button's location is converted to screen coordinates first.
            JscColorForm form = new JscColorForm();
            form.SelectColor = labelLineColor.BackColor;
            Point p = this.PointToScreen(buttonLineColor.Location);
            form.Location = new Point(p.X, p.Y + buttonLineColor.Height);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Only an OK result changes anything; cancelling leaves both the swatch and the
                // items unchanged.
                labelLineColor.BackColor = form.SelectColor;
                raiseBeginPropertyValueChange();
                foreach (LineDataSet item in _items)
                {
                    item.Color = form.SelectColor;
                }
                comboPenStyle.Refresh();
                raiseEndPropertyValueChange();
            }
        }

        #region Raiseイベント

        /// <summary>
        /// Raised before any item is changed, so subscribers see each batch of writes between one
        /// Begin and one End.
        /// </summary>
        private void raiseBeginPropertyValueChange()
        {
            if (BeginPropertyValueChange != null)
            {
                BeginPropertyValueChange(this, new EventArgs());
            }
        }

        private void raiseEndPropertyValueChange()
        {
            if (EndPropertyValueChange != null)
            {
                EndPropertyValueChange(this, new EventArgs());
            }
        }

        #endregion

        #endregion
    }
}
