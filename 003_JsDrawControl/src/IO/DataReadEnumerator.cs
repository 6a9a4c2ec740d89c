/*
 * Adapts an IDataReader to the non-generic IEnumerator pattern so a reader can be walked like a
 * collection. Every member forwards to the wrapped reader, which holds all position, value and
 * error state; this class stores nothing else. MoveNext calls Read and then turns a
 * reader-reported error into an exception, so callers see read failures as thrown exceptions
 * rather than by polling HasError.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace JsDrawControl.IO
{
    /// <summary>
    /// データ読込みの列挙子クラスを提供します。
    /// </summary>
    public class DataReadEnumerator : IEnumerator
    {
        /// <summary>
        /// 内部設定のデータ読込みオブジェクト
        /// </summary>
        private IDataReader _dr;

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="dr">データ読込みオブジェクト</param>
        public DataReadEnumerator(IDataReader dr)
        {
            _dr = dr;
        }

        /// <summary>
        /// 読込みエラー状態を取得または設定します
        /// </summary>
        public virtual bool HasError
        {
            get { return _dr.HasError; }
            set { _dr.HasError = value; }
        }

        /// <summary>
        /// エラーメッセージを取得します。
        /// </summary>
        public virtual string ErrorMessage
        {
            get { return _dr.ErrorMessage;}
        }

        // MoveNextのたびに値を取得して返す
        /// <summary>
        /// 現在の要素を取得します。
        /// </summary>
        public virtual object Current
        {
            get { return _dr.CurrentValue; }
        }

        /// <summary>
        /// 現在の列情報を取得します。
        /// </summary>
        public virtual DataColumn Column
        {
            get { return _dr.CurrentColumn; }
        }

        /// <summary>
        /// 列挙子を読込み次の要素に進めます。
        /// </summary>
        /// <returns>列挙子が次の要素に正しく進められた場合は true。列挙子がコレクションの末尾を越えた場合は false。</returns>
        /// <exception cref="System.Exception">エラーがあります。</exception>
        public virtual bool MoveNext()
        {
            // HasError is checked even when Read returned true, so an error raised while reading a
            // row stops the enumeration with a plain Exception carrying the reader's message
            // instead of returning that row.
            bool ret = _dr.Read();
            if (_dr.HasError)
            {
                throw new Exception(_dr.ErrorMessage);
            }

            return ret;
        }

        /// <summary>
        /// 列挙子をリセットします。
        /// </summary>
        public virtual void Reset()
        {
            _dr.Reset();
        }
    }
}
