/*
 * Each test starts the app through AppHost, draws a shape with a toolbar tool using synthetic
 * mouse events so the new item ends up selected, then sets the controls of a panel found by field
 * name and reads the item's data sets back. Colour pickers and the file dialog are modal, so a
 * WinForms timer that ticks inside their message loop works them, and the click that opened them
 * can return. Undo is pressed through the toolbar button to show that each panel edit is its own
 * undo step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JsControlLibrary;
using JsDrawControl;
using JsDrawControl.DataSet;
using JsDrawControl.Item;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// The property panels of the edit toolbar and the property grid, driven as MainForm joins
    /// them: items are drawn and selected in the active document, then a panel's controls change.
    /// </summary>
    public class PropertyPanelTests
    {
        /// <summary>Places a shape with a drawing tool; the new item is left selected.</summary>
        private static IDrawItem Draw(MainForm mf, string tool, int x1, int y1, int x2, int y2)
        {
            // The active document's view; the drawing tool and the mouse events both act on it.
            JsDrawView view = AppHost.View(mf);
            Ui.Field<ToolStripButton>(mf, tool).PerformClick();
            // Pointer sequence: move to the start with no button, press, drag through the midpoint
            // (150,130 for 100,100 → 200,160), then release at the end.
            Ui.Mouse(view, "Move", MouseButtons.None, x1, y1, 0);
            Ui.Mouse(view, "Down", MouseButtons.Left, x1, y1);
            Ui.Mouse(view, "Move", MouseButtons.Left, (x1 + x2) / 2, (y1 + y2) / 2, 0);
            Ui.Mouse(view, "Move", MouseButtons.Left, x2, y2, 0);
            Ui.Mouse(view, "Up", MouseButtons.Left, x2, y2);
            // Processes pending window messages before the item list is read.
            Application.DoEvents();
            // The new item is taken to be the last entry of Items, where the finished drag leaves
            // it.
            return view.Items[view.Items.Count - 1];
        }

        private static void Undo(MainForm mf)
        {
            Ui.Field<ToolStripButton>(mf, "toolUndo").PerformClick();
        }

        /// <summary>
        /// Runs a click that opens a modal dialog; a timer works the dialog's own controls while
        /// it is shown (the first tick acts, any later one cancels), so the test never blocks.
        /// </summary>
        private static void WithDialog(Action click, Action<Form> act)
        {
            // Shared with the tick handler: counts the ticks that found a modal form, so only the
            // first one runs act.
            int ticks = 0;
            using (Timer t = new Timer())
            {
                t.Interval = 100;
                // The timer can tick while click() is blocked because a modal dialog pumps
                // messages on this thread; a WinForms Timer fires only while messages are pumped.
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Non-modal open forms are skipped; the first modal one found is taken as
                        // the dialog.
                        if (!f.Modal) continue;
                        // If act leaves the dialog open, the next tick sets Cancel, which closes a
                        // modal form, so click() returns and the test cannot hang. If no dialog
                        // opens, click() returns on its own and act never runs.
                        if (ticks++ == 0) act(f);
                        else f.DialogResult = DialogResult.Cancel;
                        // Only one modal form is handled per tick.
                        return;
                    }
                };
                t.Start();
                click();
                // Stopped once click() has returned, before the using block disposes the timer.
                t.Stop();
            }
        }

        /// <summary>
        /// Depth-first: a control's children are searched before its next sibling. Returns null
        /// when nothing in the tree matches.
        /// </summary>
        private static Control Find(Control parent, Predicate<Control> match)
        {
            foreach (Control c in parent.Controls)
            {
                if (match(c)) return c;
                Control inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>Picks a swatch of the open JscColorForm (its Tag is "RRRGGGBBB").</summary>
        private static Action<Form> Pick(string tag)
        {
            // string.Equals is called on the tag string, so a null or non-string Tag simply does
            // not match; "255000000" picks pure red, the colour asserted later.
            return f => ((Button)Find(f, c => c is Button && tag.Equals(c.Tag))).PerformClick();
        }

        [Fact]
        public void LinePanel_EditsTheSelection_ColourThroughJscColorForm_EachEditOneUndoStep()
        {
            using (MainForm mf = AppHost.Start())
            {
                RectItem rect = (RectItem)Draw(mf, "toolItemRectangle", 100, 100, 200, 160);
                // The asserts read this same object, so they pass only if the panel changes the
                // item's line data set in place.
                LineDataSet line = rect.DrawDataSet.LineDataSet;
                LinePropertyPanel panel = Ui.Field<LinePropertyPanel>(mf, "propertyLine");

                Ui.Field<ComboBox>(panel, "comboPenStyle").SelectedItem = PenStyle.Dash;
                Ui.Field<NumericUpDown>(panel, "updWidth").Value = 3;
                // On the first tick the colour form's red swatch is clicked, which closes it with
                // the colour chosen.
                WithDialog(() => Ui.Field<Button>(panel, "buttonLineColor").PerformClick(), Pick("255000000"));

                Assert.Equal(PenStyle.Dash, line.Style);
                Assert.Equal(3f, line.Width);
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), line.Color.ToArgb());

                // One undo reverts only the last edit, the colour; the width set before it stays
                // 3.
                Undo(mf);
                Assert.NotEqual(Color.FromArgb(255, 0, 0).ToArgb(), line.Color.ToArgb());
                Assert.Equal(3f, line.Width);
            }
        }

        [Fact]
        public void LinePanel_ColourSwatchWithNothingSelected_OpensNoDialog()
        {
            using (MainForm mf = AppHost.Start())
            {
                LinePropertyPanel panel = Ui.Field<LinePropertyPanel>(mf, "propertyLine");
                bool opened = false;
                // OnClick is protected, so it is invoked by reflection. With no item selected, no
                // modal form appears, the timer never runs the action, and opened stays false.
                WithDialog(() => Ui.Call(Ui.Field<Control>(panel, "labelLineColor"), "OnClick", EventArgs.Empty),
                    f => { opened = true; Pick("255000000")(f); });
                Assert.False(opened);
            }
        }

        [Fact]
        public void FillPanel_StyleAndColours_AreUndoable()
        {
            using (MainForm mf = AppHost.Start())
            {
                RectItem rect = (RectItem)Draw(mf, "toolItemRectangle", 100, 100, 200, 160);
                FillDataSet fill = rect.DrawDataSet.FillDataSet;
                FillPropertyPanel panel = Ui.Field<FillPropertyPanel>(mf, "propertyFill");
                // Style before any edit, compared after the undos.
                BrushStyle before = fill.Style;

                Ui.Field<ComboBox>(panel, "comboFillStyle").SelectedItem = BrushStyle.Plaid;
                WithDialog(() => Ui.Field<Button>(panel, "buttonForeColor").PerformClick(), Pick("000000255"));
                WithDialog(() => Ui.Field<Button>(panel, "buttonBackColor").PerformClick(), Pick("000255000"));
                Assert.Equal(BrushStyle.Plaid, fill.Style);
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), fill.ForeColor.ToArgb());
                Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), fill.BackColor.ToArgb());

                // Three undos for the three edits (style, fore colour, back colour); the style is
                // back to its first value only if none of them was merged into another.
                Undo(mf);
                Undo(mf);
                Undo(mf);
                Assert.Equal(before, fill.Style);
            }
        }

        [Fact]
        public void AnchorPanel_SetsStartAndEndOfTheSelectedLine()
        {
            using (MainForm mf = AppHost.Start())
            {
                LineItem line = (LineItem)Draw(mf, "toolItemLine", 100, 100, 200, 160);
                AnchorPropertyPanel panel = Ui.Field<AnchorPropertyPanel>(mf, "propertyAnchor");

                Ui.Field<ComboBox>(panel, "comboStartStyle").SelectedItem = AnchorStyle.CircleAnchor;
                Ui.Field<ComboBox>(panel, "comboEndStyle").SelectedItem = AnchorStyle.ArrowAnchor45;
                Ui.Field<NumericUpDown>(panel, "updEndSize").Value = 7;
                Assert.Equal(AnchorStyle.CircleAnchor, line.StartAnchorDataSet.Style);
                Assert.Equal(AnchorStyle.ArrowAnchor45, line.EndAnchorDataSet.Style);
                Assert.Equal(7f, line.EndAnchorDataSet.Size);

                // One undo reverts only the end size set last; the end style set before it stays.
                Undo(mf);
                Assert.NotEqual(7f, line.EndAnchorDataSet.Size);
                Assert.Equal(AnchorStyle.ArrowAnchor45, line.EndAnchorDataSet.Style);
            }
        }

        [Fact]
        public void TextPanel_FontAlignmentFrameAndEditText()
        {
            using (MainForm mf = AppHost.Start())
            {
                RectItem rect = (RectItem)Draw(mf, "toolItemRectangle", 100, 100, 200, 160);
                TextDataSet text = rect.TextDataSet;
                TextPropertyPanel panel = Ui.Field<TextPropertyPanel>(mf, "propertyText");

                // Each control edit is applied to the selected rectangle's text data set at once,
                // before the asserts below.
                Ui.Field<NumericUpDown>(panel, "updFontSize").Value = 20;
                Ui.Field<CheckBox>(panel, "checkBold").Checked = true;
                Ui.Field<CheckBox>(panel, "checkItalic").Checked = true;
                Ui.Field<CheckBox>(panel, "checkUnderLine").Checked = true;
                Ui.Field<RadioButton>(panel, "radioRight").Checked = true;
                Assert.Equal(20f, text.Font.Size);
                Assert.Equal(FontStyle.Bold | FontStyle.Italic | FontStyle.Underline, text.Font.Style);
                Assert.Equal(StringAlignment.Far, text.Alignment);
                // Zero, the box's lowest value, is no font size: the text keeps its font.
                Ui.Field<NumericUpDown>(panel, "updFontSize").Value = 0;
                Assert.Equal(20f, text.Font.Size);

                // The frame's line and fill panels inside the text panel: each edit is its own
                // undo step, not merged into the next edit.
                Ui.Field<NumericUpDown>(Ui.Field<LinePropertyPanel>(panel, "propertyLine"), "updWidth").Value = 2;
                Ui.Field<ComboBox>(Ui.Field<FillPropertyPanel>(panel, "propertyFill"), "comboFillStyle").SelectedItem = BrushStyle.Plaid;
                Assert.Equal(2f, text.LineDataSet.Width);
                // The undo reverts the fill style only; the frame width of 2 stays.
                Undo(mf);
                Assert.NotEqual(BrushStyle.Plaid, text.FillDataSet.Style);
                Assert.Equal(2f, text.LineDataSet.Width);

                // The add-text button puts the view into text editing mode.
                Ui.Field<Button>(panel, "buttonAddText").PerformClick();
                Assert.Equal(ControlMode.TextEdit, AppHost.View(mf).ControlMode);
            }
        }

        [Fact]
        public void ImagePanel_LoadsAFileAndSetsLayoutPaddingDpi()
        {
            // An 8×8 PNG is written to a temporary path; the width check below matches that size,
            // and the finally block deletes the file.
            string file = System.IO.Path.GetTempFileName() + ".png";
            using (Bitmap bmp = new Bitmap(8, 8)) bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            try
            {
                using (MainForm mf = AppHost.Start())
                {
                    RectItem rect = (RectItem)Draw(mf, "toolItemRectangle", 100, 100, 200, 160);
                    ImageDataSet image = rect.ImageDataSet;
                    ImagePropertyPanel panel = Ui.Field<ImagePropertyPanel>(mf, "propertyImage");

                    // The file dialog (Mono's managed one): type the name, press Open.
                    WithDialog(() => Ui.Field<Button>(panel, "buttonImage").PerformClick(), f =>
                    {
                        // The editable drop-down combo of the dialog is its file-name box.
                        Find(f, c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        ((Button)Find(f, c => c is Button && c.Text == "Open")).PerformClick();
                    });
                    // The image is loaded into the selected rectangle's image data set.
                    Assert.NotNull(image.Image);
                    Assert.Equal(8, image.Image.Width);

                    Ui.Field<ComboBox>(panel, "comboLayout").SelectedItem = ImageLayout.Tile;
                    Ui.Field<NumericUpDown>(panel, "updPadding").Value = 2;
                    Ui.Field<NumericUpDown>(panel, "updDpi").Value = 300;
                    Assert.Equal(ImageLayout.Tile, image.Layout);
                    // Padding set to 2 is checked on its left side.
                    Assert.Equal(2f, image.Padding.Left);
                    Assert.Equal(300, image.Dpi);
                }
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void PropertyGrid_ShowsTheSelection_OrThePanelWhenNothingIsSelected()
        {
            using (MainForm mf = AppHost.Start())
            {
                JsDrawView view = AppHost.View(mf);
                // The grid follows the selection in the active view.
                PropertyGrid grid = Ui.Field<PropertyGrid>(mf, "propertyGrid");
                // The grid's pane is hidden by default; the View menu shows it.
                Ui.Field<ToolStripMenuItem>(mf, "menuItemProperty").PerformClick();
                // With nothing selected the grid shows the view's panel itself.
                Assert.Same(view.Panel, grid.SelectedObject);

                IDrawItem rect = Draw(mf, "toolItemRectangle", 100, 100, 200, 160);
                Assert.Same(rect, grid.SelectedObject);

                // The default tool, then a click at 400,400, outside the rectangle (100..200 by
                // 100..160), clears the selection.
                Ui.Field<ToolStripButton>(mf, "toolItemDefault").PerformClick();
                Ui.Click(view, 400, 400);
                Assert.Same(view.Panel, grid.SelectedObject);
            }
        }
    }
}
