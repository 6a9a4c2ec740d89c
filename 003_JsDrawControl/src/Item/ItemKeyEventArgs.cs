/*
 * Extends KeyEventArgs with the panel, short-cut manager and coordinate converter that apply to a
 * key press on an item, so a handler gets the key and its drawing context in one object. The key
 * data goes to the base class, which derives KeyCode and the modifier flags from it.
 */
using System.Windows.Forms;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテムキーイベント情報
    /// </summary>
    public class ItemKeyEventArgs : KeyEventArgs
    {
        /// <summary>
        /// 対象パネル
        /// </summary>
        public Panel.IDrawPanel Panel
        {
            get;
            set;
        }

        /// <summary>
        /// ショートカットメネージャー
        /// </summary>
        public ShortCut.ShortCutManager ShortCutMng
        {
            get;
            set;
        }

        /// <summary>
        /// 座標変換オブジェクト
        /// </summary>
        public Util.CoordConverter CoordConv
        {
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemKeyEventArgs(Keys keyData, Panel.IDrawPanel panel, ShortCut.ShortCutManager shortCutMng, Util.CoordConverter coordConv)
            : base(keyData)
        {
            this.Panel = panel;
            this.ShortCutMng = shortCutMng;
            this.CoordConv = coordConv;
        }
    }
}
