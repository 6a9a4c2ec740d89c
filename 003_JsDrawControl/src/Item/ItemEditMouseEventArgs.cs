/*
 * Carries mouse data for item editing: it keeps the base MouseEventArgs values and adds the panel,
 * the shortcut manager, the coordinate converter, whether a button is held, and when it was
 * pressed. Every added property is public and settable, so a handler can replace any value after
 * construction.
 */
using System;
using System.Windows.Forms;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アイテム編集中のマウスイベント情報
    /// </summary>
    public class ItemEditMouseEventArgs : MouseEventArgs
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
        /// マウスボタンが押下中かどうか
        /// </summary>
        public bool MouseDown
        {
            get;
            set;
        }

        /// <summary>
        /// マウスボタンを押下した時刻
        /// </summary>
        public DateTime MouseDownTime
        {
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemEditMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta,
            Panel.IDrawPanel panel, ShortCut.ShortCutManager shortCutMng, Util.CoordConverter coordConv,
            bool mouseDown, DateTime mouseDownTime)
            : base(button, clicks, x, y, delta)
        {
            // ボタン、位置、ホイール量は基底クラスが保持する
            this.Panel = panel;
            this.ShortCutMng = shortCutMng;
            this.CoordConv = coordConv;
            // MouseDown and MouseDownTime are stored as given; nothing here makes the time depend
            // on MouseDown being true.
            this.MouseDown = mouseDown;
            this.MouseDownTime = mouseDownTime;
        }
    }
}
