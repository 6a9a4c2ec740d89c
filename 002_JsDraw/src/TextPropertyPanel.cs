/*
 * Shows and edits the font, size, alignment and bold, italic and underline flags of a set of
 * TextDataSet objects. It also hosts a LinePropertyPanel and a FillPropertyPanel for the texts'
 * frame line and fill. SelectedItems fills the controls from the first item while _load is false,
 * so the handlers stay silent, and passes each item's LineDataSet and FillDataSet to the two child
 * panels. Every user edit writes to all selected items between BeginPropertyValueChange and
 * EndPropertyValueChange, and the child panels' own Begin and End events are forwarded as this
 * panel's. The edit button only raises AddText.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using JsControlLibrary;
using JsDrawControl;
using JsDrawControl.DataSet;
using System.Drawing.Drawing2D;

namespace JsDraw
{
    public partial class TextPropertyPanel : UserControl
    {
        #region メンバー定義

        /// <summary>
        /// The texts being edited. The controls show the first text's values, while edits go to
        /// every entry.
        /// </summary>
        private TextDataSet[] _items;
        /// <summary>
        /// Cleared during SelectedItems so the handlers ignore the values it loads into the
        /// controls. It starts false, and the constructor's SelectedItems call leaves it true.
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

        /// <summary>
        /// テキストの編集を開始するイベントです。
        /// </summary>
        public event EventHandler<EventArgs> AddText;

        #endregion

        #endregion

        #region コンストラクタ

        public TextPropertyPanel()
        {
            InitializeComponent();

            // Lists only installed families that support the regular style. The combo stores
            // FontFamily objects, which SetFont passes straight to the Font constructor.
            InstalledFontCollection fonts = new InstalledFontCollection();
            FontFamily[] familys = fonts.Families;
            foreach (FontFamily f in familys)
            {
                if (f.IsStyleAvailable(FontStyle.Regular))
                {
                    comboFontName.Items.Add(f);
                }
            }

            // Starts with nothing selected, which disables every control and clears both child
            // panels.
            this.SelectedItems = null;
        }

        #endregion

        #region プロパティ

        public TextDataSet[] SelectedItems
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
                    buttonAddText.Enabled = true;
                    comboFontName.Enabled = true;
                    updFontSize.Enabled = true;
                    radioLeft.Enabled = true;
                    radioCenter.Enabled = true;
                    radioRight.Enabled = true;
                    propertyLine.Enabled = true;
                    propertyFill.Enabled = true;
                    checkBold.Enabled = true;
                    checkItalic.Enabled = true;
                    checkUnderLine.Enabled = true;

                    // The panel's own font family is the fallback when no listed family shares the
                    // first item's font name; the loop below overrides it on a name match.
                    comboFontName.SelectedItem = this.Font.FontFamily;
                    for (int i = 0; i < comboFontName.Items.Count; i++)
                    {
                        FontFamily family = (FontFamily)comboFontName.Items[i];
                        if (family.Name == _items[0].Font.Name)
                        {
                            comboFontName.SelectedIndex = i;
                            break;
                        }
                    }
                    // The first item's font size must fit updFontSize's range, or NumericUpDown
                    // rejects it.
                    updFontSize.Value = (decimal)_items[0].Font.Size;
                    // An alignment other than Near, Center or Far leaves the radio buttons as they
                    // were.
                    switch (_items[0].Alignment)
                    {
                        case StringAlignment.Near:
                            radioLeft.Checked = true;
                            break;
                        case StringAlignment.Center:
                            radioCenter.Checked = true;
                            break;
                        case StringAlignment.Far:
                            radioRight.Checked = true;
                            break;
                    }
                    checkBold.Checked = _items[0].Font.Bold;
                    checkItalic.Checked = _items[0].Font.Italic;
                    checkUnderLine.Checked = _items[0].Font.Underline;

                    // Collects each text's LineDataSet and FillDataSet in the same order as
                    // _items, so the child panels edit the objects these texts hold.
                    List<LineDataSet> lines = new List<LineDataSet>();
                    List<FillDataSet> fills = new List<FillDataSet>();
                    foreach (TextDataSet item in _items)
                    {
                        lines.Add(item.LineDataSet);
                        fills.Add(item.FillDataSet);
                    }

                    this.propertyLine.SelectedItems = lines.ToArray();
                    this.propertyFill.SelectedItems = fills.ToArray();
                }
                else
                {
                    buttonAddText.Enabled = false;
                    comboFontName.Enabled = false;
                    updFontSize.Enabled = false;
                    radioLeft.Enabled = false;
                    radioCenter.Enabled = false;
                    radioRight.Enabled = false;
                    propertyLine.Enabled = false;
                    propertyFill.Enabled = false;
                    checkBold.Enabled = false;
                    checkItalic.Enabled = false;
                    checkUnderLine.Enabled = false;

                    checkBold.Checked = false;
                    checkItalic.Checked = false;
                    checkUnderLine.Checked = false;
                    comboFontName.SelectedItem = this.Font.FontFamily;
                    // A size of 0 is a value SetFont refuses, so no font can be built from this
                    // empty state.
                    updFontSize.Value = 0;
                    radioLeft.Checked = true;
                    propertyLine.SelectedItems = null;
                    propertyFill.SelectedItems = null;
                }
                _load = true;
            }
        }

        #endregion

        #region メソッド

        private void comboFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            // Name, size and style changes all go through SetFont, which rebuilds the whole font.
            this.SetFont();
        }

        private void comboFontName_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (0 <= e.Index)
            {
                ComboBox combo = (ComboBox)sender;
                // Each entry is drawn in its own family at 9 points, in light gray while the combo
                // is disabled.
                Font font = new Font((FontFamily)combo.Items[e.Index], 9f);
                e.Graphics.DrawString(
                    font.Name, font,
                    comboFontName.Enabled ? Brushes.Black : Brushes.LightGray,
                    e.Bounds.X + 1, e.Bounds.Y + 1);
            }
        }

        private void updFontSize_ValueChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            this.SetFont();
        }

        private void radioLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            // Writes the alignment to every selected text between one Begin event and one End
            // event.
            raiseBeginPropertyValueChange();
            foreach (TextDataSet item in _items)
            {
                item.Alignment = StringAlignment.Near;
            }
            raiseEndPropertyValueChange();
        }

        private void radioCenter_CheckedChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            raiseBeginPropertyValueChange();
            foreach (TextDataSet item in _items)
            {
                item.Alignment = StringAlignment.Center;
            }
            raiseEndPropertyValueChange();
        }

        private void radioRight_CheckedChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            raiseBeginPropertyValueChange();
            foreach (TextDataSet item in _items)
            {
                item.Alignment = StringAlignment.Far;
            }
            raiseEndPropertyValueChange();
        }

        private void buttonAddText_Click(object sender, EventArgs e)
        {
            // Raises AddText and nothing else; no item is changed here.
            if (this.AddText != null)
            {
                this.AddText(this, new EventArgs());
            }
        }

        private void checkFontOption_CheckedChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            this.SetFont();
        }

        /// <summary>
        /// フォントの変更を設定します。
        /// </summary>
        private void SetFont()
        {
            // A size of 0 or less stops here, before any event is raised, because the Font
            // constructor rejects a non-positive size.
            if (updFontSize.Value <= 0) return;
            raiseBeginPropertyValueChange();
            // The three flags are distinct bits, so adding them equals combining them. For
            // example, Bold (1) plus Underline (4) gives 5, the same as Bold|Underline.
            int style = (checkBold.Checked ? (int)FontStyle.Bold : 0)
                            + (checkItalic.Checked ? (int)FontStyle.Italic : 0)
                            + (checkUnderLine.Checked ? (int)FontStyle.Underline : 0);

            foreach (TextDataSet item in _items)
            {
                // Each item gets a new Font built from the combo's family, the size box and the
                // combined style, so name, size and style are all rewritten even when only one
                // control was edited.
                item.Font = new Font((FontFamily)comboFontName.SelectedItem, (float)updFontSize.Value, (FontStyle)style);
            }
            raiseEndPropertyValueChange();
        }

        /// <summary>
        /// 枠の線・塗りつぶしパネルの変更開始を、このパネルの変更開始として通知します。
        /// </summary>
        private void propertyPanel_BeginPropertyValueChange(object sender, EventArgs e)
        {
            raiseBeginPropertyValueChange();
        }

        /// <summary>
        /// 枠の線・塗りつぶしパネルの変更終了を、このパネルの変更終了として通知します。
        /// </summary>
        private void propertyPanel_EndPropertyValueChange(object sender, EventArgs e)
        {
            raiseEndPropertyValueChange();
        }

        #region Raiseイベント

        private void raiseBeginPropertyValueChange()
        {
            if (BeginPropertyValueChange != null)
            {
                // The sender is always this panel, including for events forwarded from the child
                // panels.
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
