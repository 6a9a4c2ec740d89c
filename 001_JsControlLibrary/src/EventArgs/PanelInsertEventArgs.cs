/*
 * Event data pairing an integer index with a JscPanel. The constructor sets both, and both remain
 * writable afterwards.
 */
using System;

namespace JsControlLibrary.EventArgs
{
    public class PanelInsertEventArgs : System.EventArgs
    {
        public int Index { get; set; }

        public JscPanel Panel { get; set; }

        public PanelInsertEventArgs(int index, JscPanel panel)
        {
            this.Index = index;
            this.Panel = panel;
        }
    }
}
