using System.Drawing;

namespace JsControlLibrary
{
	partial class JscButton
	{
		/// <summary> 
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#region "コントロール設定"
		/// <summary> 
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// JscButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "JsButton";
			this.Load += new System.EventHandler(this.JsButton_Load);
			this.ResumeLayout(false);
		}
		#endregion
		#region "その他変数"
		/// <summary>
		/// ボタンに表示するイメージ
		/// </summary>
		protected Image _iconImage;
		/// <summary>
		/// ボタンに表示するテキスト
		/// </summary>
		private string _text;
		/// <summary>
		/// ボタンのデフォルト状態のイメージ
		/// </summary>
		private Bitmap _defaultImage;
		/// <summary>
		/// ボタンにカーソルが重なっている状態のイメージ
		/// </summary>
		private Bitmap _activeImage;
		/// <summary>
		/// ボタンが押された状態のイメージ
		/// </summary>
		private Bitmap _downImage;
        #endregion
    }
}
