/*
 * Converts SizeF values for a property grid: a size is shown as a single "Width,Height" string and
 * can still be expanded into its two members. Formatting writes the width first and the height
 * second, separated by a comma. Parsing splits the string on commas and needs exactly two numbers.
 * Any other input or target type is handed to the ExpandableObjectConverter base.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace JsDrawControl.PropertyConverter
{
    #region SizeF構造体のプロパティグリッド用TypeConverterクラス
    /// <summary>
    /// SizeF構造体のプロパティグリッド用TypeConverterクラス
    /// </summary>
    public class SizeF_PropertyConverter : ExpandableObjectConverter
    {
        #region Public 指定した型へのオブジェクトの変換のサポート
        /// <summary>
        /// 指定した型へのオブジェクトの変換のサポート
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Adds string as a target type on top of those the base converter supports.
            return (destinationType == typeof(string)) || base.CanConvertTo(context, destinationType);
        }
        #endregion

        #region Public 指定した型へのオブジェクトの変換
        /// <summary>
        /// 指定した型へのオブジェクトの変換
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value is SizeF))
            {
                SizeF p = (SizeF)value;

                // Width,Height の順でカンマ区切りにします。ConvertFrom は同じ順で読み戻します。
                return String.Format("{0},{1}", p.Width, p.Height);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion

        #region Public 指定したオブジェクトからの変換のサポート
        /// <summary>
        /// 指定したオブジェクトからの変換のサポート
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Reports true for any source type, although only strings are parsed below; other
            // types go to the base.
            return true;
        }
        #endregion

        #region Public 指定した値から、SizeFのインスタンスへの変換
        /// <summary>
        /// 指定した値から、SizeFのインスタンスへの変換
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is String)
            {
                // CSV文字列からサイズに変換する
                String[] stringSize = (value as String).Split(',');

                // "10,20" yields SizeF(10, 20); a single number, an empty string or three parts
                // skip parsing entirely.
                if (stringSize.Length == 2)
                {
                    float width = 0f;
                    float height = 0f;

                    // Both values must parse; a failure in either one discards the partial result.
                    if (float.TryParse(stringSize[0], out width) &&
                        float.TryParse(stringSize[1], out height))
                    {
                        return new SizeF(width, height);
                    }
                }
            }
            // The base TypeConverter throws NotSupportedException for input it cannot convert, so
            // a malformed size is reported as an exception.
            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
    #endregion
}
