using System;

namespace JsDrawControl
{
    /// <summary>
    /// 倍率変更イベント情報
    /// </summary>
    public class ZoomChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// 倍率
        /// </summary>
        public float Zoom { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ZoomChangedEventArgs(float zoom)
        {
            // The zoom is stored as passed with no range check.
            this.Zoom = zoom;
        }
    }
}
