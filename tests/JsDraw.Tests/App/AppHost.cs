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
            mf.Show();
            Application.DoEvents();
            return mf;
        }
    }
}
