using System;

namespace JsDrawControl.IO
{
  /// <summary>
  /// 不一致のデータ型例外クラス
  /// </summary>
  public class UnMatchedDataTypeException : Exception
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UnMatchedDataTypeException()
      : base()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dataType"></param>
    public UnMatchedDataTypeException(IODataType dataType)
      : base(String.Format("DataType:{0}", dataType.ToString()))
    {      
    }
  }
}
