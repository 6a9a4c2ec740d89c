/*
 * Event data carrying a CoordConverter; its public setter lets a handler replace the converter
 * after construction.
 */
using System;
using JsDrawControl.Util;

namespace JsDrawControl.Item {
    public class ItemGetCoordConvRequestEventArgs : EventArgs {

        public CoordConverter CoordConv {
            get; set;
        }

        public ItemGetCoordConvRequestEventArgs(CoordConverter coordConv) {
            CoordConv = coordConv;
        }

    }

}
