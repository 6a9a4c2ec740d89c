using System;
using System.Collections.Generic;
using System.Windows.Forms;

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
