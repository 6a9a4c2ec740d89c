/*
 * Int64 bit flags for inherited status settings; None is -1, Default 0, and the values jump from
 * 0x8 to 0x100, leaving 0x10 through 0x80 unused.
 */
using System;

namespace JsDrawControl
{
    public enum InheritanceStatus : Int64
    {
        None = -1,

        Default = 0,
        
        Lock = 0X1,
        Visible = 0X2,
        //グループアイテム専用
        GroupItemDrawStyle = 0X4,
        GroupItemLayout = 0X8,
        GroupItemMargin = 0x100,
        //テキスト専用
        Text = 0x200,
        //グループアイテム、画像アイテム選択枠描画
        ItemMoveStyle = 0x400
    }
}
