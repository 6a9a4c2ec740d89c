/*
 * Holds the image, padding, layout and DPI used to draw an image, and raises a property-changed
 * event carrying the new and old values when a setter runs. OnSerialize writes the same four
 * values after the base data, and OnDeSerialize reads them back one column at a time. Initialize
 * resets them to their starting values. Clone makes an independent copy of the image by encoding
 * it to PNG and decoding it again. GetMargin turns the padding into negative margins, and Dispose
 * only drops the image reference.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using JsDrawControl.IO;
using JsDrawControl.UITypeEditor;

namespace JsDrawControl.DataSet
{
    /// <summary>
    /// イメージ描画情報クラスです。
    /// </summary>
    [Serializable,
    Editor(typeof(ImageDataSetUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverter(typeof(ExpandableObjectConverter))]
    public class ImageDataSet : DataSetBase, ICloneable
    {
        /// <summary>
        /// May be null; Equals, Clone and ToString each treat null as no image.
        /// </summary>
        Image _image;
        MarginsF _padding;
        ImageLayout _layout;
        int _dpi;
        /// <summary>
        /// 呼び出し元に解放されたかどうか
        /// </summary>
        protected bool disposed;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImageDataSet()
            : base()
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="image"></param>
        /// <param name="padding"></param>
        /// <param name="layout"></param>
        public ImageDataSet(Image image, MarginsF padding, ImageLayout layout, int dpi)
            : base()
        {
            // The caller's Image reference is stored as it is; only Clone makes a separate copy of
            // the pixels.
            _image = image;
            _padding = padding;
            _layout = layout;
            _dpi = dpi;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImageDataSet(IDataReader dataReader)
            : base(dataReader)
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImageDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

        /// <summary>
        /// プロパティ初期化
        /// </summary>
        protected override void Initialize()
        {
            // default(Image) is null, so a reset data set has no image, zero padding, Stretch
            // layout and a DPI of 0.
            _image = default(Image);
            _padding = MarginsF.Empty;
            _layout = ImageLayout.Stretch;
            _dpi = 0;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~ImageDataSet()
        {
            Dispose(false);
        }

        /// <summary>
        /// 描画するイメージを取得または設定します。
        /// </summary>
        [Description("描画するイメージを取得または設定します。"),
        Category("イメージ")]
        public virtual Image Image
        {
            get { return _image; }
            set
            {
                // Unlike the other setters, no equality test is made here, so assigning the same
                // image again still raises the event.
                Image oldValue = _image;
                _image = value;
                OnPropertyChanged(new DataSetPropertyChangedEventArgs("Image", new DataBox(value), new DataBox(oldValue)));
            }
        }

        /// <summary>
        /// 描画するイメージのパディングを取得または設定します。
        /// </summary>
        [Description("描画するイメージのパディングを取得または設定します。"),
        Category("イメージ")]
        public virtual MarginsF Padding
        {
            get { return _padding; }
            set
            {
                // The MarginsF != operator compares all four sides, so the event is raised only
                // when at least one side changes.
                if (_padding != value)
                {
                    MarginsF oldValue = _padding;
                    _padding = value;
                    OnPropertyChanged(new DataSetPropertyChangedEventArgs("Padding", new DataBox(value), new DataBox(oldValue)));
                }
            }
        }

        /// <summary>
        /// マージンプロパティの表示
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldTextPadding()
        {
            // True when any side is non-zero; for example padding (0,0,3,0) gives true and
            // MarginsF.Empty gives false.
            return _padding.Left != 0 || _padding.Top != 0 || _padding.Right != 0 || _padding.Bottom != 0;
        }

        /// <summary>
        /// イメージのレイアウトを取得または設定します。
        /// </summary>
        [Description("イメージのレイアウトを取得または設定します。"),
        DefaultValue(typeof(ImageLayout), "Zoom"),
        Category("イメージ")]
        public virtual ImageLayout Layout
        {
            get { return _layout; }
            set
            {
                if (_layout != value)
                {
                    ImageLayout oldValue = _layout;
                    _layout = value;
                    // The enum is boxed as its int value, the same form OnSerialize writes.
                    OnPropertyChanged(new DataSetPropertyChangedEventArgs("Layout", new DataBox((int)value), new DataBox((int)oldValue)));
                }
            }
        }

        /// <summary>
        /// イメージのＤＰＩを取得または設定します。
        /// </summary>
        [Description("イメージのＤＰＩを取得または設定します。"),
        DefaultValue(0),
        Category("イメージ")]
        public virtual int Dpi
        {
            get { return _dpi; }
            set
            {
                if (_dpi != value)
                {
                    int oldValue = _dpi;
                    _dpi = value;
                    OnPropertyChanged(new DataSetPropertyChangedEventArgs("Dpi", new DataBox(value), new DataBox(oldValue)));
                }
            }
        }

        /// <summary>
        /// シリアル化に必要なデータを設定します。
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing of this class to info; only the base class writes its data here.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// 2つのオブジェクトが等しいかどうかを判断します。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ImageDataSet))
            {
                return false;
            }
            ImageDataSet t = (ImageDataSet)obj;
            // When this image is null, only the other image also being null is checked, and
            // padding and layout are not compared. Otherwise image, padding and layout must all
            // match, and the DPI is not part of the test.
            if (_image != null)
            {
                return _image.Equals(t.Image) &&
                            _padding.Equals(t.Padding) &&
                            _layout.Equals(t.Layout);
            }
            else
            {
                return t.Image == null;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// オブジェクトの複製を行います。
        /// </summary>
        /// <returns>オブジェクトの複製</returns>
        public virtual object Clone()
        {
            // A null image stays null in the clone. Padding, layout and DPI are value types, so
            // the constructor call copies them.
            Image img = null;

            if (_image != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    // Re-encoding as PNG gives the copy its own pixel data, so disposing either
                    // image leaves the other usable.
                    _image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    // The stream must be rewound before reading, or FromStream would start at the
                    // end. The image read from it is copied into a new Bitmap, so the clone does
                    // not depend on this stream, which is disposed when the using block ends.
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    using (Image tmp = Image.FromStream(ms))
                    {
                        img = new Bitmap(tmp);
                    }
                }
            }

            return new ImageDataSet(img, _padding, _layout, _dpi);
        }

        /// <summary>
        /// このインスタンスの文字形式を返します。 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null image prints as "<null>", and the doubled braces emit literal braces, e.g.
            // "{Image=<null>,Padding={Left=0,Top=0,Right=0,Bottom=0},Layout=Stretch,Dpi=0}".
            return string.Format("{{Image={0},Padding={1},Layout={2},Dpi={3}}}",
                _image == null ? "<null>" : _image.ToString(),
                _padding,
                _layout,
                _dpi);
        }

        /// <summary>
        /// シリアライズ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSerialize(SerializeEventArgs e)
        {
            // The base values go first, then the four values under fixed column IDs. These IDs
            // must match the cases in OnDeSerialize, or the values will not load.
            base.OnSerialize(e);
            e.Writer.Write(16711761, _image);
            e.Writer.Write(16711762, _padding);
            e.Writer.Write(16711763, (int)_layout);
            e.Writer.Write(16711764, _dpi);
        }

        /// <summary>
        /// デシリアライズ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDeSerialize(DeSerializeEventArgs e)
        {
            // Runs once per column read. Any ID not handled here goes to the base class so that
            // its own values still load.
            switch (e.Column.ColumnID)
            {
                case 16711761:
                    _image = e.Value.GetImageValue();
                    break;

                case 16711762:
                    _padding = e.Value.GetMarginsFValue();
                    break;

                case 16711763:
                    // The int written by OnSerialize is cast back to the enum.
                    _layout = (ImageLayout)e.Value.GetIntValue();
                    break;

                case 16711764:
                    _dpi = e.Value.GetIntValue();
                    break;

                default:
                    base.OnDeSerialize(e);
                    break;
            }
        }

        /// <summary>
        /// Negates every side of the padding; for example padding (5,2,0,1) gives margin
        /// (-5,-2,0,-1).
        /// </summary>
        public override MarginsF GetMargin()
        {
            return new MarginsF(
                -_padding.Left, -_padding.Top, -_padding.Right, -_padding.Bottom);
        }

        /// <summary>
        /// リソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize stops the finalizer from running Dispose(false) after this explicit
            // call.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the reference is cleared; the Image object itself is not disposed by this
            // method.
            if (!disposed)
            {
                _image = null;
            }
            disposed = true;
        }
    }
}
