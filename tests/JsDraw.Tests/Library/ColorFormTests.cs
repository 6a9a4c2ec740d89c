/*
 * Tests the colour picker form and checks that several library controls can be created and
 * painted. Clicking a swatch button must set SelectColor to the swatch colour and close the form
 * with OK. A form whose pointer stays outside it is cancelled after its close timer ticks. The
 * paint test only requires DrawToBitmap to finish without throwing while each control is hosted.
 */
using System.Drawing;
using System.Windows.Forms;
using JsControlLibrary;
using Xunit;

namespace JsDraw.Tests.Library
{
    public class ColorFormTests
    {
        [Fact]
        public void PickingASwatchHandsBackItsColour()
        {
            using (JscColorForm form = new JscColorForm())
            {
                // Starts from a different colour with alpha 200, so the later value can only come
                // from the swatch.
                form.SelectColor = Color.FromArgb(200, 1, 2, 3);
                form.Show();
                Button swatch = Ui.Field<Button>(form, "btnColor14");
                Assert.NotNull(swatch.BackgroundImage);
                // A pixel inside the swatch image shows the colour the button offers.
                Assert.Equal(Color.FromArgb(255, 0, 0), ((Bitmap)swatch.BackgroundImage).GetPixel(2, 2));

                swatch.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Masking with 0xFFFFFF compares only the RGB bits, so the alpha of the result is
                // not checked.
                Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb() & 0xFFFFFF, form.SelectColor.ToArgb() & 0xFFFFFF);
            }
        }

        [Fact]
        public void LeavingWithoutAChoiceCancels()
        {
            using (JscColorForm form = new JscColorForm())
            {
                form.SelectColor = Color.Red;
                form.StartPosition = FormStartPosition.Manual;
                // Placed far off screen so the real pointer cannot be over the form.
                form.Location = new Point(-2000, -2000);
                form.Show();
                Ui.Call(form, "OnActivated", System.EventArgs.Empty);
                // The pointer is outside the form: the close timer counts down and closes it.
                for (int i = 0; i < 3; i++) Ui.Call(form, "timerClose_Tick", form, System.EventArgs.Empty);
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }
        }

        [Fact]
        public void EveryControlConstructsAndPaints()
        {
            foreach (Control c in new Control[] { new JscColorPreview(), new JscTab(), new JscSplitPanel() })
            {
                using (Form f = Ui.Host(c, 200, 120))
                using (Bitmap bmp = new Bitmap(200, 120))
                {
                    c.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 120));
                }
            }
        }
    }
}
