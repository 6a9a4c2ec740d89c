/*
 * Edits the image, layout, padding and DPI of one or more ImageDataSet objects at once. A caller
 * assigns SelectedItems, which fills the controls from the first item and enables them. Each later
 * user edit writes the new value to every selected item, wrapped in one
 * BeginPropertyValueChange/EndPropertyValueChange pair. The _load flag ties the two paths
 * together: while SelectedItems is writing control values it is false, so the change handlers
 * ignore the events those writes raise.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JsDrawControl;
using JsDrawControl.DataSet;

namespace JsDraw
{
    /// <summary>
    /// イメージのプロパティパネル
    /// </summary>
    public partial class ImagePropertyPanel : UserControl
    {
        #region メンバー定義

        /// <summary>
        /// 選択している項目の配列（コントロールには先頭の項目の値を表示します）
        /// </summary>
        private ImageDataSet[] _items;
        /// <summary>
        /// SelectedItems がコントロールに値を設定している間は false（変更イベントを無視します）
        /// </summary>
        private bool _load;

        #region イベント

        /// <summary>
        /// プロパティの変更が開始される直前のイベントです。
        /// </summary>
        public event EventHandler<EventArgs> BeginPropertyValueChange;

        /// <summary>
        /// プロパティの変更が終了した直後のイベントです。
        /// </summary>
        public event EventHandler<EventArgs> EndPropertyValueChange;

        #endregion

        #endregion

        #region コンストラクタ

        public ImagePropertyPanel()
        {
            // _load still holds its default false here, so any change events raised while the
            // designer code sets up the controls are ignored.
            InitializeComponent();

            // The order matters: the empty branch of SelectedItems relies on None being at index
            // 0.
            comboLayout.Items.Add(ImageLayout.None);
            comboLayout.Items.Add(ImageLayout.Tile);
            comboLayout.Items.Add(ImageLayout.Center);
            comboLayout.Items.Add(ImageLayout.Stretch);
            comboLayout.Items.Add(ImageLayout.Zoom);

            // Runs the empty branch of the setter, so every control starts disabled and reset to
            // None and zero.
            this.SelectedItems = null;
            _load = true;
        }

        #endregion

        #region プロパティ

        public ImageDataSet[] SelectedItems
        {
            get
            {
                return _items;
            }
            set
            {
                // Must be cleared before the control values are set below, or each assignment
                // would fire a handler that writes the value straight back into the items and
                // raises the begin/end events.
                _load = false;
                _items = value;
                if (_items != null && 0 < _items.Length)
                {
                    buttonImage.Enabled = true;
                    comboLayout.Enabled = true;
                    updPadding.Enabled = true;
                    updDpi.Enabled = true;

                    // Only the first item is shown; with a multi-selection whose values differ,
                    // the other items keep their own values until the user edits that control.
                    comboLayout.SelectedItem = _items[0].Layout;
                    // パディングは上下左右に同じ値を設定するため、左の値を表示する
                    updPadding.Value = (decimal)_items[0].Padding.Left;
                    updDpi.Value = _items[0].Dpi;
                }
                else
                {
                    buttonImage.Enabled = false;
                    comboLayout.Enabled = false;
                    updPadding.Enabled = false;
                    updDpi.Enabled = false;

                    // Index 0 は None
                    comboLayout.SelectedIndex = 0;
                    updPadding.Value = 0;
                    updDpi.Value = 0;
                }
                // Turned back on so that later user edits reach the handlers.
                _load = true;
            }
        }

        #endregion

        #region メソッド

        private void buttonImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "イメージファイル(*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.emf;*.wmf)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.emf;*.wmf|すべてのファイル(*.*)|*.*";
                // Cancelling the dialog leaves every item untouched and raises no events.
                if (dlg.ShowDialog(this) != DialogResult.OK) return;

                Image image;
                try
                {
                    // ファイルをロックしないようにメモリに読み込む。ストリームはイメージが使用するため閉じない
                    image = Image.FromStream(new MemoryStream(File.ReadAllBytes(dlg.FileName)));
                }
                catch (Exception ex)
                {
                    // On a file that cannot be read or decoded, the error is logged and reported,
                    // and the method returns before any event is raised, so listeners never see an
                    // empty Begin/End pair.
                    LogWriter.WriteExceptionLog(ex);
                    MessageBox.Show(this, MessageDef.GetMessage(MessageDef.E001004, dlg.FileName),
                                    Program.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // One Begin/End pair surrounds the whole loop, so listeners see a single change
                // however many items are selected; every item receives the same Image instance.
                raiseBeginPropertyValueChange();
                foreach (ImageDataSet item in _items)
                {
                    item.Image = image;
                }
                raiseEndPropertyValueChange();
            }
        }

        private void comboLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            raiseBeginPropertyValueChange();
            foreach (ImageDataSet item in _items)
            {
                // The combo only ever holds ImageLayout values, so the cast of SelectedItem
                // matches what was added in the constructor.
                item.Layout = (ImageLayout)comboLayout.SelectedItem;
            }
            raiseEndPropertyValueChange();
        }

        private void updPadding_ValueChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            // The value is converted once and applied to all four sides; for example, 1.25 becomes
            // MarginsF(1.25, 1.25, 1.25, 1.25), which matches the Left value that SelectedItems
            // reads back.
            float padding = (float)updPadding.Value;
            raiseBeginPropertyValueChange();
            foreach (ImageDataSet item in _items)
            {
                item.Padding = new MarginsF(padding, padding, padding, padding);
            }
            raiseEndPropertyValueChange();
        }

        private void updDpi_ValueChanged(object sender, EventArgs e)
        {
            if (!_load) return;
            raiseBeginPropertyValueChange();
            foreach (ImageDataSet item in _items)
            {
                // The control has no decimal places, so the cast keeps the whole value, within the
                // designer range of 0 to 9999.
                item.Dpi = (int)updDpi.Value;
            }
            raiseEndPropertyValueChange();
        }

        #region Raiseイベント

        private void raiseBeginPropertyValueChange()
        {
            // Nothing is raised when there are no subscribers.
            if (BeginPropertyValueChange != null)
            {
                BeginPropertyValueChange(this, new EventArgs());
            }
        }

        private void raiseEndPropertyValueChange()
        {
            if (EndPropertyValueChange != null)
            {
                EndPropertyValueChange(this, new EventArgs());
            }
        }

        #endregion

        #endregion
    }
}
