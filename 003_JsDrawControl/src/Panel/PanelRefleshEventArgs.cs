/*
 * Event data carrying one rectangle, the panel area to redraw, which is set by the constructor and
 * stays writable afterwards.
 */
using System;
using System.Drawing;

namespace JsDrawControl.Panel {
    /// <summary>
    /// パネルの再描画要求イベント引数クラス
    /// </summary>
    public class PanelRefleshEventArgs : EventArgs {

        /// <summary>
        /// 再描画範囲（パネルの描画範囲）
        /// </summary>
        public RectangleF RefleshBounds {
            get; set;
        }

        public PanelRefleshEventArgs(RectangleF refleshBounds) {
            RefleshBounds = refleshBounds;
        }

    }
}
