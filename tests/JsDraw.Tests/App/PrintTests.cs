using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using JsDrawControl.Item;
using JsDrawControl.Panel;
using Xunit;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// Page setup and printing. Printing needs a printer known to the system (CI adds a CUPS
    /// PDF printer); the printed pages are caught by a SheetPrinter set on the
    /// document that PrintForm is given, so they can be looked at.
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// Prints each page onto a white bitmap of the page's size at 100 dpi, the way a printer
        /// hands its own resolution to the page's Graphics.
        /// </summary>
        private class SheetPrinter : PrintController
        {
            public readonly List<Bitmap> Sheets = new List<Bitmap>();

            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                // PageBounds is in hundredths of an inch: one pixel each at 100 dpi.
                Bitmap sheet = new Bitmap(e.PageBounds.Width, e.PageBounds.Height);
                sheet.SetResolution(100, 100);
                Sheets.Add(sheet);
                Graphics g = Graphics.FromImage(sheet);
                g.Clear(Color.White);
                return g;
            }
        }

        private static PaperPanel Paper(MainForm mf)
        {
            return (PaperPanel)Ui.Field<DesignPanel>(mf, "_activePanel").Drawview.Panel;
        }

        /// <summary>Page setup through PageSettingForm, as a user fills it in.</summary>
        private static void PageSetup(MainForm mf, string kind, bool landscape, int cols, int rows)
        {
            FileTests.Answering(f =>
            {
                ComboBox k = Ui.Field<ComboBox>(f, "comboPaperKind");
                foreach (object o in k.Items) if (o.ToString().StartsWith(kind + " ")) k.SelectedItem = o;
                Ui.Field<RadioButton>(f, landscape ? "radioLandscape" : "radioPortrait").Checked = true;
                Ui.Field<NumericUpDown>(f, "updColCount").Value = cols;
                Ui.Field<NumericUpDown>(f, "updRowCount").Value = rows;
                Ui.Field<Button>(f, "buttonOk").PerformClick();
            }, () => Ui.Call(mf, "buttonPageSetting_Click", null, EventArgs.Empty));
        }

        [Fact]
        public void PageSetup_ChangesThePaperAndTheStatusBar()
        {
            using (MainForm mf = AppHost.Start())
            {
                ToolStripStatusLabel status = Ui.Field<ToolStripStatusLabel>(mf, "statuslPaperSize");
                Assert.Equal(" 用紙サイズ：横 210mm × 縦 297mm", status.Text);
                PageSetup(mf, "A3", true, 2, 1);
                PaperPanel paper = Paper(mf);
                Assert.Equal(JsDrawControl.PaperKind.A3, paper.PaperKind);
                Assert.Equal(JsDrawControl.PaperOrientation.LandScape, paper.PaperOrientation);
                Assert.Equal(2, paper.ColCount);
                // Two A3 sheets side by side, landscape; the sheets overlap by the 15 mm margins.
                Assert.Equal(new SizeF(420 * 2 - 30, 297), paper.PanelSize);
                Assert.Equal(" 用紙サイズ：横 810mm × 縦 297mm", status.Text);
            }
        }

        [Fact]
        public void PageSetup_ShowsThePresetSizeAndKeepsMarginsInsideTheSheet()
        {
            // The size stored in the form is its 0 x 0 default; A4 shows its own size.
            using (PageSettingForm f = new PageSettingForm { PaperKind = JsDrawControl.PaperKind.A4 })
            {
                f.Show();
                Assert.Equal(210, Ui.Field<NumericUpDown>(f, "updSizeWidth").Value);
                NumericUpDown left = Ui.Field<NumericUpDown>(f, "updMarginLeft");
                NumericUpDown right = Ui.Field<NumericUpDown>(f, "updMarginRight");
                left.Value = 300;
                Assert.Equal(new[] { 210m, 0m }, new[] { left.Value, right.Value });
                right.Value = 250;
                Assert.Equal(new[] { 0m, 210m }, new[] { left.Value, right.Value });
            }
        }

        [Fact]
        public void Print_TilesEverySheetWithCutAndGlueLines()
        {
            Program.Config = new ConfigInfo();
            using (MainForm mf = AppHost.Start(Program.Config))
            {
                PageSetup(mf, "A4", false, 2, 2);
                RectItem box = new RectItem();
                box.ItemRect = new RectangleF(40, 40, 100, 100);
                Ui.Field<DesignPanel>(mf, "_activePanel").Drawview.AddDrawItem(box, false);
                SheetPrinter printed = new SheetPrinter();
                FileTests.Answering(f =>
                {
                    PrintForm pf = (PrintForm)f;
                    pf.PrintDoc.PrintController = printed;
                    pf.PrintCutLine = true;
                    pf.PrintGlueLine = true;
                    Ui.Field<Button>(f, "buttonOk").PerformClick();
                }, () => Ui.Call(mf, "buttonPrint_Click", null, EventArgs.Empty));

                Assert.True(Program.Config.PrintCutLine && Program.Config.PrintGlueLine);
                Bitmap[] pages = printed.Sheets.ToArray();
                Assert.Equal(4, pages.Length);
                // Sheet order is right, then down: (0,0) (1,0) (0,1) (1,1). A cut strip lies on a
                // right / bottom edge that has a neighbour, a glue strip on a left / top one.
                Bitmap first = pages[0], last = pages[3];
                Assert.True(Marked(first, Edge.Right) && Marked(first, Edge.Bottom));
                Assert.False(Marked(first, Edge.Left) || Marked(first, Edge.Top));
                Assert.True(Marked(last, Edge.Left) && Marked(last, Edge.Top));
                Assert.False(Marked(last, Edge.Right) || Marked(last, Edge.Bottom));

                // The page's unit is the millimetre: the box prints 100 mm wide, 40 mm from the
                // sheet's left edge (the first sheet starts at the drawing's origin).
                float[] sides = LinesAcross(first, 90, 180).ToArray();
                Assert.Equal(2, sides.Length);
                Assert.InRange(sides[0], 39.5f, 40.5f);
                Assert.InRange(sides[1] - sides[0], 99.5f, 100.5f);
            }
        }

        [Fact]
        public void Preview_ShowsTheTiledPagesInPrintPreviewDialog()
        {
            using (MainForm mf = AppHost.Start())
            {
                PageSetup(mf, "A5", false, 3, 1);
                PreviewPageInfo[] pages = null;
                FileTests.Answering(f =>
                {
                    if (f is PrintForm)
                    {
                        Ui.Field<CheckBox>(f, "checkPreview").Checked = true;
                        Ui.Field<Button>(f, "buttonOk").PerformClick();
                        return;
                    }
                    // The preview control draws the document's pages when it is first painted.
                    PrintPreviewControl preview = ((PrintPreviewDialog)f).PrintPreviewControl;
                    for (int i = 0; i < 100 && pages == null; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                        pages = Ui.Field<PreviewPageInfo[]>(preview, "page_infos");
                    }
                    f.Close();
                }, () => Ui.Call(mf, "buttonPrint_Click", null, EventArgs.Empty));
                Assert.NotNull(pages);
                Assert.Equal(3, pages.Length);
            }
        }

        /// <summary>
        /// The middles, in mm from the sheet's left edge, of the lines that cross the row y mm
        /// down, left of maxX mm.
        /// </summary>
        private static List<float> LinesAcross(Bitmap page, float y, float maxX)
        {
            float perMm = page.HorizontalResolution / 25.4f;
            List<float> middles = new List<float>();
            int row = (int)(y * perMm), start = -1;
            for (int x = 0; x < (int)(maxX * perMm); x++)
            {
                bool dark = page.GetPixel(x, row).GetBrightness() < 0.5f;
                if (dark && start < 0) start = x;
                if (!dark && start >= 0) { middles.Add((start + x - 1) / 2f / perMm); start = -1; }
            }
            return middles;
        }

        private enum Edge { Left, Top, Right, Bottom }

        /// <summary>
        /// Whether the middle half of the 20 mm strip along an edge holds anything drawn (the
        /// corners are left out: a strip along one edge crosses the ends of the others).
        /// </summary>
        private static bool Marked(Bitmap page, Edge edge)
        {
            int strip = (int)(page.HorizontalResolution * 20 / 25.4f);
            bool side = edge == Edge.Left || edge == Edge.Right;
            int along = side ? page.Height : page.Width, across = side ? page.Width : page.Height;
            bool far = edge == Edge.Right || edge == Edge.Bottom;
            for (int a = along / 4; a < along * 3 / 4; a++)
            {
                for (int b = 2; b < strip; b++)
                {
                    int c = far ? across - 1 - b : b;
                    if ((side ? page.GetPixel(c, a) : page.GetPixel(a, c)).GetBrightness() < 0.95f) return true;
                }
            }
            return false;
        }
    }
}
