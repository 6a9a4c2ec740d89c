/*
 * Event data that holds the JscPanel array reference it was given, writable afterwards.
 */
using System;

namespace JsControlLibrary.EventArgs
{
    public class PanelClearEventArgs : System.EventArgs
    {

        public JscPanel[] Panels { get; set; }

        public PanelClearEventArgs(JscPanel[] panels)
        {
            Panels = panels;
        }
    }
}
