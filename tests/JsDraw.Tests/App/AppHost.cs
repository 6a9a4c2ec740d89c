using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JsDrawControl;

namespace JsDraw.Tests.App
{
    /// <summary>
    /// Starts the main window the way Program.Main joins it: settings first, then MainForm,
    /// SettingForm and the form's Load (which opens the first document).
    /// </summary>
    internal static class AppHost
    {
        public static MainForm Start(ConfigInfo config = null)
        {
            Program.Config = config ?? new ConfigInfo();
            MainForm mf = new MainForm();
            mf.SettingForm(Program.Config, true);
            // The test host's own first argument is no drawing, so Load reports it in a message box.
            ClosingModals(() => { mf.Show(); Application.DoEvents(); });
            return mf;
        }

        /// <summary>The active document's canvas.</summary>
        public static JsDrawView View(MainForm mf)
        {
            return Ui.Field<DesignPanel>(mf, "_activePanel").Drawview;
        }

        /// <summary>The screen point of a point in page units.</summary>
        public static Point Screen(JsDrawView view, float x, float y)
        {
            PointF p = view.ConvScaleToScreenPoint(new PointF(x, y));
            return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        /// <summary>Presses and releases a key through the control's own key handlers.</summary>
        public static void Press(Control c, Keys key)
        {
            Ui.Call(c, "OnKeyDown", new KeyEventArgs(key));
            Ui.Call(c, "OnKeyUp", new KeyEventArgs(key));
        }

        /// <summary>Pumps the message loop for a while (timers and Invoke calls run).</summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action; each modal window it opens is closed as soon as it shows, as a user
        /// would close it. Returns the titles and texts of the windows closed.
        /// </summary>
        public static List<string> ClosingModals(Action action)
        {
            List<string> seen = new List<string>();
            using (Timer closer = new Timer { Interval = 50 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open.Modal)
                        {
                            seen.Add(open.Text + ": " + string.Join(" ", Texts(open)));
                            open.Close();
                            break;
                        }
                    }
                };
                closer.Start();
                action();
            }
            return seen;
        }

        private static IEnumerable<string> Texts(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (!string.IsNullOrEmpty(child.Text)) yield return child.Text;
                foreach (string t in Texts(child)) yield return t;
            }
        }
    }
}
