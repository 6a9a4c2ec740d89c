/*
 * Lets a property grid show a PointF as an editable "X,Y" string while still expanding it into its
 * members. ConvertTo writes X and then Y, separated by one comma. ConvertFrom splits a string on
 * commas and parses exactly two numbers back into a PointF. Anything the converter does not handle
 * is passed to the ExpandableObjectConverter base.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace JsDrawControl.PropertyConverter
{
    #region PointF構造体のプロパティグリッド用TypeConverterクラス
    /// <summary>
    /// PointF構造体のプロパティグリッド用TypeConverterクラス
    /// </summary>
    public class PointF_PropertyConverter : ExpandableObjectConverter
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
            // String is added to whatever destination types the base already supports.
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
            if ((destinationType == typeof(string)) && (value is PointF))
            {
                PointF p = (PointF)value;

                // X,Y の順でカンマ区切りにします。ConvertFrom は同じ順で読み戻します。
                return String.Format("{0},{1}", p.X, p.Y);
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
            // Every source type is reported as convertible, but ConvertFrom itself handles only
            // strings and passes the rest on.
            return true;
        }
        #endregion

        #region Public 指定した値から、PointFのインスタンスへの変換
        /// <summary>
        /// 指定した値から、PointFのインスタンスへの変換
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is String)
            {
                // CSV文字列から座標に変換する
                String[] stringPoint = (value as String).Split(',');

                // Exactly two parts are required: "3,4" becomes PointF(3, 4), while "3" or "3,4,5"
                // fall through to the base.
                if (stringPoint.Length == 2)
                {
                    float x = 0f;
                    float y = 0f;

                    // Both parts must parse; if either fails, the partly parsed values are
                    // discarded and the base handles the string.
                    if (float.TryParse(stringPoint[0], out x) &&
                        float.TryParse(stringPoint[1], out y))
                    {
                        return new PointF(x, y);
                    }
                }
            }
            // For values it cannot convert, the base TypeConverter throws NotSupportedException,
            // so bad input surfaces as an exception rather than as a default point.
            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
    #endregion
}
