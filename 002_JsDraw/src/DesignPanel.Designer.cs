using JsDrawControl;
namespace JsDraw
{
    partial class DesignPanel
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // メモ: 以下のプロシージャはコンポーネント デザイナで必要とされます。
        // コンポーネント デザイナを使って変更してください。
        // コード エディタでは変更しないでください。
        // ---------- ここから ----------
        private JsDrawView drawView;

        #region コンポーネント デザイナで生成されたコード
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignPanel));
            this.drawView = new JsDrawControl.JsDrawView();
            ((System.ComponentModel.ISupportInitialize)(this.drawView)).BeginInit();
            this.SuspendLayout();
            // 
            // drawView
            // 
            this.drawView.BackColor = System.Drawing.SystemColors.Control;
            this.drawView.CommnadHistoryCount = ((byte)(100));
            this.drawView.CornerText = "";
            this.drawView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawView.FreeLineAutoPlaceTime = 1000;
            this.drawView.Location = new System.Drawing.Point(0, 0);
            this.drawView.Name = "drawView";
            this.drawView.ScaleUnit = JsDrawControl.UnitType.Millimeter;
            this.drawView.Size = new System.Drawing.Size(500, 500);
            this.drawView.TabIndex = 14;
            this.drawView.DrawItemInsert += new JsDrawControl.JsDrawView.DrawItemInsert_EventHandler(this.drawView_DrawItemInsert);
            this.drawView.DrawItemChanged += new JsDrawControl.JsDrawView.DrawItemChanged_EventHandler(this.drawView_DrawItemChanged);
            this.drawView.DrawItemChangeOrder += new JsDrawControl.JsDrawView.DrawItemChangeOrder_EventHandler(this.drawView_DrawItemChangeOrder);
            this.drawView.DrawItemRemove += new JsDrawControl.JsDrawView.DrawItemRemove_EventHandler(this.drawView_DrawItemRemove);
            this.drawView.PanelItemChanged += new JsDrawControl.JsDrawView.PanelItemChanged_EventHandler(this.drawView_PanelItemChanged);
            // 
            // DesignPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.drawView);
            this.Name = "DesignPanel";
            this.Size = new System.Drawing.Size(500, 500);
            ((System.ComponentModel.ISupportInitialize)(this.drawView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
