/*
 * Wraps one drawing view that fills the panel and turns every edit it reports into a changed flag.
 * InitializeComponent subscribes the view's item insert, item change, reorder, item remove and
 * panel change events, and each handler sets IsChanged to true. IsChanged is not declared in this
 * class, and nothing here ever sets it back to false.
 */
using System.Windows.Forms;
using JsDrawControl;

namespace JsDraw
{
    public partial class DesignPanel : JsControlLibrary.JscPanel
    {
        public DesignPanel()
        {
            InitializeComponent();
        }

        #region public プロパティ
        /// <summary>
        /// Returns the view field that InitializeComponent creates, so callers reach the drawing
        /// through this property.
        /// </summary>
        public JsDrawView Drawview
        {
            get { return drawView; }
        }

        public string FileName { get; set; }

        public FormatType FormatType { get; set; }
        #endregion

        #region イベント
        private void drawView_DrawItemChanged(object sender, DrawItemChangedEventArgs e)
        {
            // The flag is written only while it is still false, so edits after the first leave it
            // as it is.
            if (!IsChanged)
            {
                IsChanged = true;
            }
        }

        private void drawView_DrawItemChangeOrder(object sender, DrawItemChangeOrderEventArgs e)
        {
            if (!IsChanged)
            {
                IsChanged = true;
            }
        }

        private void drawView_DrawItemInsert(object sender, DrawItemInsertEventArgs e)
        {
            if (!IsChanged)
            {
                IsChanged = true;
            }
        }

        private void drawView_DrawItemRemove(object sender, DrawItemRemoveEventArgs e)
        {
            if (!IsChanged)
            {
                IsChanged = true;
            }
        }

        private void drawView_PanelItemChanged(object sender, PanelChangedEventArgs e)
        {
            if (!IsChanged)
            {
                IsChanged = true;
            }
        }
        #endregion
    }
}
