/*
 * A borderless form at 70 percent opacity that paints a dark gray outline. When TabArea overlaps
 * the form, the top edge rises into a tab over TabArea; otherwise it is a plain rectangle starting
 * just above TabArea's bottom. The TabArea setter and OnResize redraw at once through
 * CreateGraphics, and OnPaint redraws on paint messages; all three go through DrawScreen.
 * Background erasing is suppressed because DrawScreen fills the whole form itself. Pressing Escape
 * raises PanelDragCancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace JsControlLibrary
{
    class JscClearPanel : System.Windows.Forms.Form
    {
        public JscClearPanel()
        {
            InitializeComponent();
        }

        #region フィールド
        #region パブリック・プロパティ
        public int TargetTabIndex
        {
            get;
            set;
        }
        public int SelectIndex
        {
            get;
            set;
        }
        protected Rectangle _tabArea;
        /// <summary>
        /// タブ全体の表示欄
        /// </summary>
        public Rectangle TabArea
        {
            get
            {
                return _tabArea;
            }
            set
            {
                // Assigning an equal rectangle skips the immediate redraw.
                if (_tabArea == value) return;

                _tabArea = value;

                // Redraws at once with a temporary Graphics instead of waiting for a paint
                // message; the using block disposes it.
                using (Graphics g = this.CreateGraphics()) DrawScreen(g);
            }
        }
        #endregion
        #endregion

        #region パブリックイベント

        public event EventHandler PanelDragCancel;

        /// <summary>
        /// Left empty so nothing is erased before OnPaint, since DrawScreen fills the full form
        /// itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Hidden from the property grid; the getter always reports null.
        /// </summary>
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Hidden from the property grid; only the getter is overridden, and it returns the base
        /// value.
        /// </summary>
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Base handling runs first; the event fires only for Escape and only when a handler is
            // attached.
            base.OnKeyDown(e);
            // D&D中にEscが押された場合
            if (e.KeyCode == Keys.Escape && PanelDragCancel != null)
            { PanelDragCancel(this, new System.EventArgs()); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawScreen(e.Graphics);
        }

        protected override void OnResize(System.EventArgs e)
        {
            // Redraws the outline for the new size at once with a temporary Graphics.
            using (Graphics g = this.CreateGraphics()) DrawScreen(g);
        }
        #endregion

        #region プロテクテッド
        protected void DrawScreen(Graphics g)
        {
            // 背景            
            Brush b = new System.Drawing.SolidBrush(this.BackColor);
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            g.FillRectangle(b, rect);

            // 枠線
            Pen p = new Pen(Color.DimGray);
            // The outline points sit at 1 and Width - 1, so this 2-pixel line stays on the form.
            p.Width = 2.0f;

            // 枠線の描画
            Point[] points = null;
            // Chooses the tab outline. Example: on a 300-wide form, X = 20 and Width = 80 give
            // Right + Width = 180 ≥ 0 and 20 ≤ 300, so the tab branch runs.
            if (0 <= _tabArea.Right + _tabArea.Width && _tabArea.X <= this.Width)
            { // タブ表示欄に表示する枠線
                // Clamps the tab's left edge to at least 1 and its right edge to at most Width -
                // 1.
                int x = (_tabArea.X < 1 ? 1 : _tabArea.X);
                int r = (this.Width - 1 < _tabArea.Right ? this.Width - 1 : _tabArea.Right);
                // Starts at the left end of a baseline three pixels above TabArea's bottom. It
                // then rises along the tab's left side, crosses its top with small bevelled
                // corners, and descends its right side. Finally it outlines the body down to the
                // form's bottom.
                points = new Point[] {
                    new Point(1					, _tabArea.Bottom - 3)
                    ,new Point(x					, _tabArea.Bottom - 3)
                    ,new Point(x				, _tabArea.Top + 3)
                    ,new Point(x + 1		, _tabArea.Top + 1)
                    ,new Point(x + 3		, _tabArea.Top)
                    ,new Point(r - 4   , _tabArea.Top)
                    ,new Point(r - 2   , _tabArea.Top + 1)
                    ,new Point(r   , _tabArea.Top + 3)
                    ,new Point(r   , _tabArea.Bottom - 3)
                    ,new Point(this.Width - 1   , _tabArea.Bottom - 3)
                    ,new Point(this.Width - 1   , this.Height - 1)
                    ,new Point(1    , this.Height - 1)
                };
            }
            else
            { // タブ表示欄に表示しない枠線
                // With no tab, only the rectangle from TabArea's bottom minus 3 down to the form's
                // bottom is outlined.
                points = new Point[] {
                    new Point(1					, _tabArea.Bottom - 3)
                    ,new Point(this.Width - 1   , _tabArea.Bottom - 3)
                    ,new Point(this.Width - 1   , this.Height - 1)
                    ,new Point(1    , this.Height - 1)
                };
            }
            // DrawPolygon closes the shape by joining the last point back to the first.
            g.DrawPolygon(p, points);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // JscClearPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(300, 259);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JscClearPanel";
            this.Opacity = 0.7D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "JscClearPanel";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
