/*
 * Dialog that lets the user pick a printer, the print order of pages, whether cut and glue lines
 * are printed, and whether to show a preview. The caller assigns PrintDoc before showing it and,
 * after an OK result, reads the option properties. The chosen printer is written into the
 * document's PrinterSettings only when OK is clicked.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace JsDraw
{
	/// <summary>
	/// 印刷設定フォーム。
	/// </summary>
	public partial class PrintForm : Form
	{
		/// <summary>
		/// 印刷ドキュメント
		/// </summary>
		private PrintDocument _printDoc;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PrintForm()
		{
			InitializeComponent();
			this._printDoc = null;
		}

		/// <summary>
		/// 印刷ドキュメントを取得または設定します。
		/// </summary>
		public PrintDocument PrintDoc
		{
			// OK で閉じたとき、選択したプリンタが PrinterSettings に設定されています。
			get { return _printDoc; }
			set
			{
				_printDoc = value;
				// インストールされているプリンタを一覧に表示し、ドキュメントのプリンタを選択する
				this.comboPrinter.Items.Clear();
				// With no document the printer list stays empty, so OK later writes nothing.
				if (_printDoc == null) return;
				foreach (string name in PrinterSettings.InstalledPrinters)
				{
					this.comboPrinter.Items.Add(name);
				}
				// 一覧にないプリンタ名のときは未選択のままとし、ドキュメントのプリンタを変更しない
				this.comboPrinter.SelectedItem = _printDoc.PrinterSettings.PrinterName;
			}
		}

		/// <summary>
		/// 印刷順序を取得または設定します。（true:右方向に印刷してから下の行へ、false:下方向に印刷してから右の列へ）
		/// </summary>
		public bool PrintOrderRightBottom
		{
			get { return this.radioOrderRight.Checked; }
			set
			{
				// Setting only one button to false would leave neither checked, so the other is
				// always set to the opposite value.
				this.radioOrderRight.Checked = value;
				this.radioOrderBottom.Checked = !value;
			}
		}

		/// <summary>
		/// きりとり線を印刷するかどうかを取得または設定します。
		/// </summary>
		public bool PrintCutLine
		{
			get { return this.checkCutLine.Checked; }
			set { this.checkCutLine.Checked = value; }
		}

		/// <summary>
		/// のりしろ線を印刷するかどうかを取得または設定します。
		/// </summary>
		public bool PrintGlueLine
		{
			get { return this.checkGlueLine.Checked; }
			set { this.checkGlueLine.Checked = value; }
		}

		/// <summary>
		/// 印刷せずに印刷プレビューを表示するかどうかを取得します。
		/// </summary>
		public bool ShowPreview
		{
			get { return this.checkPreview.Checked; }
		}

		/// <summary>
		/// イベント（OKボタンクリック時）
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			// 選択したプリンタを印刷ドキュメントに設定する
			if (_printDoc != null && this.comboPrinter.SelectedItem != null)
			{
				// A null SelectedItem means the document's printer was not in the installed list
				// and the user chose none, so the current printer name is kept.
				_printDoc.PrinterSettings.PrinterName = (string)this.comboPrinter.SelectedItem;
			}
			this.DialogResult			= System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// イベント（取り消しボタンクリック時）
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Cancel leaves the document's printer settings exactly as they were.
			this.DialogResult			= System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
	}//PrintForm
}
