/*
 * Lets a property grid show a Margins value as an expandable entry with a one-line text form, and
 * edit it by typing that text back. ConvertTo writes the four sides as comma-separated numbers in
 * Left, Top, Right, Bottom order, and ConvertFrom parses exactly that layout back into a new
 * Margins. Anything the converter does not handle itself, in either direction, is passed to the
 * ExpandableObjectConverter base.
 */
using System;

using System.ComponentModel;
using System.Globalization;

namespace JsDrawControl.PropertyConverter
{
    #region Marginsクラスのプロパティグリッド用TypeConverterクラス
    /// <summary>
    /// Marginsクラスのプロパティグリッド用TypeConverterクラス
    /// </summary>
    public class Margin_PropertyConverter : ExpandableObjectConverter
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
            // Reports string as supported; other target types are decided by the base converter.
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
            // Example: Margins(1, 2, 3, 4) becomes "1,2,3,4". A null or non-Margins value skips
            // this branch and goes to the base converter.
            if ((destinationType == typeof(string)) && (value is Margins))
            {
                Margins p = (Margins)value;

                return 
                    String.Format("{0},{1},{2},{3}",
                        p.Left,
                        p.Top,
                        p.Right,
                        p.Bottom);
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
            // Claims support for every source type, but ConvertFrom handles only strings itself;
            // other inputs reach the base converter.
            return true;
        }
        #endregion

        #region Public 指定した値から、Marginsのインスタンスへの変換
        /// <summary>
        /// 指定した値から、Marginsのインスタンスへの変換
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string values skip parsing entirely and go to the base converter.
            if (value is String)
            {
                // CSV文字列から座標に変換する
                String[] stringPoint = (value as String).Split(',');

                // Exactly four parts are required: "1,2,3" or "1,2,3,4,5" falls through to the
                // base converter.
                if (stringPoint.Length == 4)
                {
                    Int32 left = 0;
                    Int32 top = 0;
                    Int32 right = 0;
                    Int32 bottom = 0;

                    // All four parts must parse as Int32, in Left, Top, Right, Bottom order.
                    // Int32.TryParse accepts surrounding spaces, so "1, 2, 3, 4" works, while
                    // "1.5,2,3,4" fails and falls through.
                    if (Int32.TryParse(stringPoint[ 0 ], out left) &&
                        Int32.TryParse(stringPoint[ 1 ], out top) &&
                        Int32.TryParse(stringPoint[ 2 ], out right) &&
                        Int32.TryParse(stringPoint[ 3 ], out bottom))
                    {
                        return new Margins(left, top, right, bottom);
                    }
                }
            }
            // Reached for non-strings, a wrong part count or any part that does not parse.
            return base.ConvertFrom(context, culture, value);
        }
        #endregion


    }
    #endregion

}
