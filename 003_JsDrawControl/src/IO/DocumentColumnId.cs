namespace JsDrawControl.IO
{
    /// <summary>
    /// ドキュメント直下のデータ項目IDを表します。
    /// </summary>
    public enum DocumentColumnId : int
    {
        //! ドキュメントバージョン
        DocumentVersion = (int)SerializeDataColumn.Version,
        //! 図面情報
        PanelInfo = (int)SerializeDataColumn.DrawPanel,
        //! アイテム
        Item = (int)SerializeDataColumn.DrawItem,
    }
}
