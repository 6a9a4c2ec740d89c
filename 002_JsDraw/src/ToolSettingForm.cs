/*
 * A modal settings dialog that shows a copy of a ConfigInfo in its PropertyGrid and reports OK or
 * Cancel through DialogResult.
 */
using System;
using System.Windows.Forms;

namespace JsDraw
{
	/// <summary>
	/// ツールの設定フォーム。
	/// </summary>
	public partial class ToolSettingForm : Form
	{
		/// <summary>
		/// 設定情報
		/// </summary>
		private ConfigInfo _config;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ToolSettingForm()
		{
			InitializeComponent();
			//コンポーネンツの初期化
			this._config			= new ConfigInfo();
			this.propertySetting.SelectedObject = this._config;
		}

		/// <summary>
		/// 設定情報を取得または設定します。
		/// </summary>
		public ConfigInfo Config
		{
			get { return _config; }
			set
			{
				// Storing a clone keeps grid edits off the caller's object until it reads Config
				// back; value must be non-null.
				_config = value.Clone() as ConfigInfo;
				this.propertySetting.SelectedObject = this._config;
			}
		}
		/// <summary>
		/// イベント（OKボタンクリック時）
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Setting DialogResult lets ShowDialog return OK, the cue to read back Config.
			this.DialogResult			= System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// イベント（取り消しボタンクリック時）
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult			= System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
	}//ToolSettingForm
}
