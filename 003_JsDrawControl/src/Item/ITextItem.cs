using System;
using JsDrawControl.IO;
using JsDrawControl.DataSet;
using JsDrawControl.ShortCut;

namespace JsDrawControl.Item
{
    /// <summary>
    /// テキストアイテム用テキスト編集指定用インターフェース定義
    /// </summary>
    public interface ITextItem
    {
        /// <summary>
        /// テキスト編集中かを判定、設定を行います。
        /// </summary>
        bool IsTextEditing { get; set; }

        /// <summary>
        ///　テキストデータを取得又は設定します。
        /// </summary>
        TextDataSet TextDataSet { get; set; }

        /// <summary>
        /// テキストデータを取得又は設定します。
        /// </summary>
        String Text { get; set; }

    }
}
