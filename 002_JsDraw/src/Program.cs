/*
 * Starts the application: it sets up a log file beside the executable, installs handlers that log
 * and show unhandled exceptions, loads settings from config.xml, runs the main form, and saves the
 * settings once the form's message loop ends. The settings live in a static ConfigInfo that is
 * shared through Config. ReadSettings must run before MainForm.SettingForm receives that object,
 * and WriteSettings runs only after Application.Run returns. Any exception that escapes Main is
 * logged and shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;


namespace JsDraw
{
    static class Program
    {
        public const string PROGRAM_TITLE = "J.S Draw";
        public const string PROGRAM_ID = "JsDraw";
        private static string _settingsFileName = string.Empty;
        private static ConfigInfo _config = null;
        

        [STAThread]
        static void Main()
        {
            // Logging is set up before the try block so that the catch block and both exception
            // handlers can write to it.
            LogWriter.Initialize(Path.Combine(Application.StartupPath, @"Log.txt"));
            try
            {
                // These handlers are attached before any form is created, so exceptions on the UI
                // thread and in the application domain both reach the log.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

                // 設定ファイル名設定
                _settingsFileName = Path.Combine(Application.StartupPath, @"config.xml");

                // 設定の読み込み
                ReadSettings();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                MainForm mf = new MainForm();
                mf.SettingForm(_config,true);
                Application.Run(mf);

                // 設定の書き込み
                WriteSettings();
            }
            catch (Exception ex)
            {
                LogWriter.WriteExceptionLog(ex);
                MessageBox.Show(ex.ToString(), PROGRAM_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static ConfigInfo Config
        {
            get { return _config; }
            set { _config = value; }
        }

        /// <summary>
        /// プログラム名（タイトル）
        /// </summary>
        public static string AppName
        {
            get { return PROGRAM_TITLE; }
        }

        static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be any object, so only Exception instances are logged, while the
            // message box shows whatever it holds.
            if (e.ExceptionObject is Exception)
            {
                LogWriter.WriteExceptionLog(e.ExceptionObject as Exception);
            }
            MessageBox.Show(e.ExceptionObject.ToString(), PROGRAM_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogWriter.WriteExceptionLog(e.Exception);
            MessageBox.Show(e.Exception.ToString(), PROGRAM_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region 設定の読み込み
        public static void ReadSettings()
        {
            // When the file is missing, a default ConfigInfo is used, so _config is non-null after
            // this method unless deserialization throws.
            if (File.Exists(_settingsFileName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigInfo));
                using (FileStream fs = new FileStream(_settingsFileName, FileMode.Open, FileAccess.Read))
                {
                    _config = (ConfigInfo)serializer.Deserialize(fs);
                    fs.Close();
                    fs.Dispose();
                }
            }
            else
            {
                _config = new ConfigInfo();
            }
        }
        #endregion

        #region 設定の保存
        public static void WriteSettings()
        {
            // Nothing is written when no configuration is held, for example after Config has been
            // set to null.
            if (_config != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigInfo));
                // FileMode.Create replaces any existing config.xml instead of appending to it.
                using (FileStream fs = new FileStream(_settingsFileName, FileMode.Create, FileAccess.Write))
                {
                    serializer.Serialize(fs, _config);
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        #endregion
    }
}
