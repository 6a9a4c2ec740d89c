using System;
using System.ComponentModel;
using System.Globalization;

namespace JsDrawControl.PropertyConverter
{
  /// <summary>
  /// プロパティのTypeConverter
  /// </summary>
  public class MarginF_PropertyConverter : ExpandableObjectConverter
  {

    /// <summary>
    /// 他の型の値から文字列データ型へ型から文字列表現に変換出来るか
    /// 出来る場合は、trueを返す
    /// </summary>
    /// <param name="context"></param>
    /// <param name="destinationType"></param>
    /// <returns></returns>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      // String is reported as supported, and a MarginsF to string conversion is handled here;
      // other destination types are decided by the base converter.
      return destinationType == typeof(System.String) || base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// 他の型の値から文字列データ型へ型から文字列表現に変換する
    /// </summary>
    /// <param name="context"></param>
    /// <param name="destinationType"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(System.String) && value is MarginsF)
      {
        MarginsF margin = (MarginsF)value;
        // Output is left, top, right, bottom with two decimals, for example 1.50,0.00,2.25,3.00,
        // in the current culture's number format.
        return string.Format("{0:0.00},{1:0.00},{2:0.00},{3:0.00}",
                              margin.Left, margin.Top, margin.Right, margin.Bottom);
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }




    /// <summary>
    /// 文字列データ型から他の型の値へ文字列表現から型への変換が出来るか
    /// 出来る場合は、trueを返す
    /// </summary>
    /// <param name="context"></param>
    /// <param name="sourceType"></param>
    /// <returns></returns>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      // Every source is accepted here, although only strings with four values are parsed.
      return true;
    }


    /// <summary>
    /// 文字列データ型から他の型の値へ文字列表現から型へ型へ変換する
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string)
      {
        // Exactly four comma-separated numbers are needed; under a culture that writes decimals
        // with a comma the split finds too many parts and the string is passed to the base
        // converter.
        string[] strMrg = (value as string).Split(new char[] { ',' });
        if (strMrg.Length == 4)
        {
          float wkleft = 0f;
          float wktop = 0f;
          float wkright = 0f;
          float wkbottom = 0f;
          // All four numbers must parse, using the current culture; one bad value sends the whole
          // string to the base converter.
          if (float.TryParse(strMrg[0], out wkleft) &&
              float.TryParse(strMrg[1], out wktop) &&
              float.TryParse(strMrg[2], out wkright) &&
              float.TryParse(strMrg[3], out wkbottom))
          {
            return new MarginsF(wkleft, wktop, wkright, wkbottom);
          }
        }
      }

      return base.ConvertFrom(context, culture, value);
    }
  }
}
