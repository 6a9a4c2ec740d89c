/*
 * Shows an About dialog. The constructor fills the caption and both labels from Program.AppName
 * and the running assembly's version, and OK closes the dialog with an OK result.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace JsDraw
{
	/// <summary>
	/// バージョン情報フォーム。
	/// </summary>
	public partial class VersionForm : Form
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VersionForm()
		{
			// InitializeComponent must run first so the labels exist before their designer text is
			// replaced.
			InitializeComponent();
			// プログラム名とアセンブリのバージョンを表示する
			this.Text = string.Format("{0} のバージョン情報", Program.AppName);
			this.labelTitle.Text = Program.AppName;
			this.labelVersion.Text = string.Format("バージョン {0}", Assembly.GetExecutingAssembly().GetName().Version);
		}

		/// <summary>
		/// イベント（OKボタンクリック時）
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			this.DialogResult			= System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
	}//VersionForm
}
