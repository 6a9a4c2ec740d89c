/*
 * Event data that bundles an adjuster with the geometry of one placement step: the item's
 * rectangle, angle, spin point, and the move's start point, end point and length. It also carries
 * a group item and a coordinate converter. Every value is supplied through the constructor.
 */
using System;
using System.Drawing;
using JsDrawControl.Item.Adjuster;
using JsDrawControl.Util;

namespace JsDrawControl.Item {
    public class ItemPlaceAdjusterEventArgs : EventArgs {

        public CoordConverter CoordConv {
            get; set;
        }

        public IAdjuster Adjuster {
            get; set;
        }

        public RectangleF ItemRect {
            get; set;
        }

        public float Angle {
            get; set;
        }

        public PointF SpinPoint {
            get; set;
        }

        public PointF MoveStartPoint {
            get; set;
        }

        public PointF MoveEndPoint {
            get; set;
        }

        /// <summary>
        /// MoveLength is taken exactly as passed in; nothing here computes it from MoveStartPoint
        /// and MoveEndPoint.
        /// </summary>
        public SizeF MoveLength {
            get; set;
        }
        
        public IGroupItem SyncGroupItem {
            get; set;
        }
        
        /// <summary>
        /// Copies each argument unchanged into its property; since all setters are public, handlers
        /// can overwrite any value afterwards.
        /// </summary>
        public ItemPlaceAdjusterEventArgs(
            CoordConverter coordConv,
            IAdjuster adjuster,
            RectangleF itemRect,
            float angle,
            PointF spinPoint,
            PointF moveStartPoint,
            PointF moveEndPoint, 
            SizeF moveLength,
            IGroupItem syncGroupItem) {

            CoordConv = coordConv;
            Adjuster = adjuster;
            ItemRect = itemRect;
            Angle = angle;
            SpinPoint = spinPoint;
            MoveStartPoint = moveStartPoint;
            MoveEndPoint = moveEndPoint;
            MoveLength = moveLength;
            SyncGroupItem = syncGroupItem;
        }

    }
}
