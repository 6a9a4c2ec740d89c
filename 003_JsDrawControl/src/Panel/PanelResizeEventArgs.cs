/*
 * Event data carrying a panel size as a SizeF, given at construction and settable afterwards.
 */
using System;
using System.Drawing;

namespace JsDrawControl.Panel {
    public class PanelResizeEventArgs : EventArgs {
        
        public SizeF PanelSize {
            get; set;
        }
        
        public PanelResizeEventArgs(SizeF panelSize) {
            PanelSize = panelSize;
        }

    }
}
