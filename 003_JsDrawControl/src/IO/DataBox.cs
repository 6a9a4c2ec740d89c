using System;
using System.Drawing;
using System.Globalization;

namespace JsDrawControl.IO
{
    #region データボックスクラス
    /// <summary>
    /// データ型を伴う１つの値を保持するクラスです。
    /// </summary>
    public class DataBox : ICloneable, IDisposable
    {
        #region Private プロパティ用変数
        /// <summary>
        /// データ型
        /// </summary>
        private IODataType _dataType = IODataType.Unknown;

        /// <summary>
        /// 値
        /// </summary>
        private object _value = null;
        #endregion

        #region Public プロパティ

        #region データ型
        /// <summary>
        /// 保持している値のデータ型を取得します。
        /// </summary>
        public IODataType DataType
        {
            get { return _dataType; }
        }
        #endregion

        #endregion

        #region Public コンストラクタ
        /// <summary>
        /// 値を持たないインスタンスを初期化します。
        /// </summary>
        public DataBox()
        {
        }

        /// <summary>
        /// bool 値でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(bool value) : this(IODataType.Bool, value) { }

        /// <summary>
        /// int 値でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(int value) : this(IODataType.Int, value) { }

        /// <summary>
        /// long 値でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(long value) : this(IODataType.Long, value) { }

        /// <summary>
        /// float 値でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(float value) : this(IODataType.Float, value) { }

        /// <summary>
        /// 文字列でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(string value) : this(IODataType.String, value) { }

        /// <summary>
        /// 色でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(Color value) : this(IODataType.Color, value) { }

        /// <summary>
        /// フォントでインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(Font value) : this(IODataType.Font, value) { }

        /// <summary>
        /// 座標でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(PointF value) : this(IODataType.PointF, value) { }

        /// <summary>
        /// サイズでインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(SizeF value) : this(IODataType.SizeF, value) { }

        /// <summary>
        /// 矩形でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(RectangleF value) : this(IODataType.RectangleF, value) { }

        /// <summary>
        /// 余白でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(MarginsF value) : this(IODataType.MarginsF, value) { }

        /// <summary>
        /// 座標配列でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(PointF[] value) : this(IODataType.PointFArray, value) { }

        /// <summary>
        /// 座標配列のリストでインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(PointF[][] value) : this(IODataType.PointFArrayArray, value) { }

        /// <summary>
        /// イメージでインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(Image value) : this(IODataType.Image, value) { }

        /// <summary>
        /// 自身を直列化するオブジェクト（データセット、アイテム、パネル等）でインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(ISerializable value) : this(IODataType.Custom, value) { }

        /// <summary>
        /// アイテムコレクションでインスタンスを初期化します。
        /// </summary>
        /// <param name="value">値</param>
        public DataBox(Item.DrawItemCollection value) : this(IODataType.Custom, value) { }
        #endregion

        #region Internal コンストラクタ
        /// <summary>
        /// データ型と値を指定してインスタンスを初期化します。（データリーダ用）
        /// </summary>
        /// <param name="dataType">データ型</param>
        /// <param name="value">値</param>
        internal DataBox(IODataType dataType, object value)
        {
            _dataType = dataType;
            _value = value;
        }
        #endregion

        #region Public 値の取得
        /// <summary>
        /// 値をデータ型に関係なく取得します。
        /// </summary>
        /// <returns>値</returns>
        public object GetValue()
        {
            return _value;
        }

        /// <summary>
        /// カスタム値（自身を直列化するオブジェクト）を取得します。
        /// </summary>
        /// <returns>保持しているオブジェクトそのもの</returns>
        public object GetCustomValue()
        {
            return GetTypedValue(IODataType.Custom);
        }

        /// <summary>
        /// bool 値を取得します。
        /// </summary>
        public bool GetBoolValue()
        {
            return (bool)GetTypedValue(IODataType.Bool);
        }

        /// <summary>
        /// int 値を取得します。
        /// </summary>
        public int GetIntValue()
        {
            return (int)GetTypedValue(IODataType.Int);
        }

        /// <summary>
        /// int 配列を取得します。
        /// </summary>
        public int[] GetIntArrayValue()
        {
            return (int[])GetTypedValue(IODataType.IntArray);
        }

        /// <summary>
        /// float 値を取得します。
        /// </summary>
        public float GetFloatValue()
        {
            return (float)GetTypedValue(IODataType.Float);
        }

        /// <summary>
        /// 文字列を取得します。
        /// </summary>
        public string GetStringValue()
        {
            return (string)GetTypedValue(IODataType.String);
        }

        /// <summary>
        /// 色を取得します。
        /// </summary>
        public Color GetColorValue()
        {
            return (Color)GetTypedValue(IODataType.Color);
        }

        /// <summary>
        /// フォントを取得します。
        /// </summary>
        public Font GetFontValue()
        {
            return (Font)GetTypedValue(IODataType.Font);
        }

        /// <summary>
        /// 座標を取得します。
        /// </summary>
        public PointF GetPointFValue()
        {
            return (PointF)GetTypedValue(IODataType.PointF);
        }

        /// <summary>
        /// サイズを取得します。
        /// </summary>
        public SizeF GetSizeFValue()
        {
            return (SizeF)GetTypedValue(IODataType.SizeF);
        }

        /// <summary>
        /// 矩形を取得します。
        /// </summary>
        public RectangleF GetRectangleFValue()
        {
            return (RectangleF)GetTypedValue(IODataType.RectangleF);
        }

        /// <summary>
        /// 余白を取得します。
        /// </summary>
        public MarginsF GetMarginsFValue()
        {
            return (MarginsF)GetTypedValue(IODataType.MarginsF);
        }

        /// <summary>
        /// 座標配列を取得します。
        /// </summary>
        public PointF[] GetPointFArrayValue()
        {
            return (PointF[])GetTypedValue(IODataType.PointFArray);
        }

        /// <summary>
        /// 座標配列のリストを取得します。
        /// </summary>
        public PointF[][] GetPointFArrayArrayValue()
        {
            return (PointF[][])GetTypedValue(IODataType.PointFArrayArray);
        }

        /// <summary>
        /// イメージを取得します。
        /// </summary>
        public Image GetImageValue()
        {
            return (Image)GetTypedValue(IODataType.Image);
        }
        #endregion

        #region Public 値の設定
        /// <summary>
        /// 座標を設定します。
        /// </summary>
        /// <param name="value">値</param>
        public void SetValue(PointF value)
        {
            _dataType = IODataType.PointF;
            _value = value;
        }

        /// <summary>
        /// 座標配列を設定します。
        /// </summary>
        /// <param name="value">値</param>
        public void SetValue(PointF[] value)
        {
            _dataType = IODataType.PointFArray;
            _value = value;
        }

        /// <summary>
        /// 矩形を設定します。
        /// </summary>
        /// <param name="value">値</param>
        public void SetValue(RectangleF value)
        {
            _dataType = IODataType.RectangleF;
            _value = value;
        }

        /// <summary>
        /// 座標配列のリストを設定します。
        /// </summary>
        /// <param name="value">値</param>
        public void SetValue(PointF[][] value)
        {
            _dataType = IODataType.PointFArrayArray;
            _value = value;
        }
        #endregion

        #region Public 複製
        /// <summary>
        /// 値を含めたインスタンスの複製を作成します。
        /// </summary>
        /// <returns>複製したデータボックス</returns>
        public object Clone()
        {
            // 操作履歴は複製を保持するため、配列とオブジェクトは深くコピーする
            return new DataBox(_dataType, CloneValue(_value));
        }
        #endregion

        #region Public 解放
        /// <summary>
        /// 保持している値への参照を解放します。
        /// </summary>
        /// <remarks>値はプロパティへ直接設定されることがあるため、値そのものは破棄しません。</remarks>
        public void Dispose()
        {
            _value = null;
            _dataType = IODataType.Unknown;
        }
        #endregion

        #region Public 文字列表現
        /// <summary>
        /// 保持している値の文字列表現を返します。
        /// </summary>
        /// <returns>値の文字列表現</returns>
        public override string ToString()
        {
            return Convert.ToString(_value, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Private 処理
        /// <summary>
        /// データ型を確認して値を取得します。
        /// </summary>
        /// <param name="dataType">要求するデータ型</param>
        /// <returns>値</returns>
        /// <exception cref="UnMatchedDataTypeException">データ型が一致しません。</exception>
        private object GetTypedValue(IODataType dataType)
        {
            if (_dataType != dataType)
            {
                throw new UnMatchedDataTypeException(_dataType);
            }
            return _value;
        }

        /// <summary>
        /// 値の複製を作成します。
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>複製した値</returns>
        private static object CloneValue(object value)
        {
            // 配列の配列は要素の配列も複製する
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (copy.GetType().GetElementType().IsArray)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        Array child = copy.GetValue(i) as Array;
                        if (child != null) copy.SetValue(child.Clone(), i);
                    }
                }
                return copy;
            }
            // フォント、イメージ、データセット、アイテム、パネル等
            ICloneable cloneable = value as ICloneable;
            if (cloneable != null)
            {
                return cloneable.Clone();
            }
            return value;
        }
        #endregion
    }
    #endregion
}
