using System.Media;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#pragma warning disable "0168"

namespace JsDrawControl
{
    public partial class JsDrawView : UserControl, ISupportInitialize
    {
        #region Events
        /// <summary>
        /// DrawItem 삭제 이벤트 핸들러.
        /// </summary>
        public event DrawItemRemove_EventHandler             DrawItemRemove            = null;
        /// <summary>
        /// DrawItem 삽입 이벤트 핸들러.
        /// </summary>
        public event BeforeDrawItemInsert_EventHandler       BeforeDrawItemInsert      = null;
        /// <summary>
        /// DrawItem 삽입이 취소되어 자동으로 삭제되는 경우 호출될 이벤트 핸들러.
        /// </summary>
        public event CancelDrawItemInsert_EventHandler       CancelDrawItemInsert      = null;
        /// <summary>
        /// 패널의 객체가 변경될 때 호출될 이벤트 핸들러.
        /// </summary>
        public event PanelItemChanged_EventHandler           PanelItemChanged          = null;
        /// <summary>
        /// UnDo사용 이벤트 핸들러.
        /// </summary>
        public event UnDoing_EventHandler                    UnDoing                   = null;
        /// <summary>
        /// ReDo사용 이벤트 핸들러.
        /// </summary>
        public event ReDoing_EventHandler                    ReDoing                   = null;
        /// <summary>
        /// 명령리스트 초기화 이벤트 핸들러.
        /// </summary>
        public event ClearCommandHistory_EventHandler        ClearCommandHistory       = null;
        #endregion
    }
}
