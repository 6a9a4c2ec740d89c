using System.Collections.Generic;

namespace JsDrawControl.IO
{
    /// <summary>
    /// データ読込み専用のインターフェース定義
    /// </summary>
    public interface IDataReader
    {
        /// <summary>
        /// エラー発生有無を取得します。
        /// </summary>
        bool HasError { get; set; }

        /// <summary>
        /// エラーメッセージを返します。
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// 読み込みを初期化します。
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// ネストが深くなっているかどうかを取得します。
        /// </summary>
        int Depth { get; }

        /// <summary>
        /// 現在の列定義を取得します。
        /// </summary>
        DataColumn CurrentColumn { get; }

        /// <summary>
        /// 現在の値を取得します。
        /// </summary>
        DataBox CurrentValue { get; }

        /// <summary>
        /// 次の列をストリームから読込み現在の列として取得します。
        /// </summary>
        bool Read();

        /// <summary>
        /// 読込みを最初の列へ戻します。
        /// </summary>
        void Reset();

        /// <summary>
        /// 開いているストリームを閉じます。
        /// </summary>
        void Dispose();

    }
}
