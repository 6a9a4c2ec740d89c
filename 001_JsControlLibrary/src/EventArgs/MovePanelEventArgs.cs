/*
 * Event data that carries one JscPanel, set by the constructor and writable afterwards.
 */
using System;

namespace JsControlLibrary.EventArgs
{
    public class MovePanelEventArgs : System.EventArgs
    {

        public JscPanel Panel { get; set; }

        public MovePanelEventArgs(JscPanel panel)
        {
            Panel = panel;
        }
    }
}
