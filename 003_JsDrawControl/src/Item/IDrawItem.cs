/*
 * The contract for drawable items: placement geometry, selection and adjuster state, coordinate
 * conversion between local, relative and absolute spaces, bounds for painting and repaint, and
 * editing hooks. Items link upward through Parent, an IGroupItem that itself extends IDrawItem, so
 * items form a tree. The Save-prefixed properties keep values saved when a move starts, and most
 * Conv methods have a ConvSave twin that goes with that saved state. Painting, input during
 * editing and serialization are exchanged through the events, each with its own args type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JsDrawControl.IO;
using JsDrawControl.DataSet;
using JsDrawControl.Util;
using JsDrawControl.ShortCut;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item
{
    /// <summary>
    /// 描画アイテム用インターフェース定義
    /// </summary>
    public interface IDrawItem : ICloneable, IDisposable
    {
        #region イベント定義
        /// <summary>
        /// The events ending in Request share their stem with methods below: Reflesh,
        /// GetCoordConverter, GetFrameDrawDataSet and GetItemIndex; keep each pair in step when
        /// changing one.
        /// </summary>
        event ItemRefleshRequest_EventHandler RefleshRequest;
        event ItemSelectConfirmRequest_EventHandler SelectConfirmRequest;
        event ItemGetCoordConverterRequest_EventHandler GetCoordConverterRequest;
        event ItemGetFrameDrawDataSetRequest_EventHandler GetFrameDrawDataSetRequest;
        event ItemGetItemIndexRequest_EventHandler GetItemIndexRequest;
        event ItemFildGroupItemRequest_EventHandler FindGroupItemRequest;
        event ItemPropertyChanged_EventHandler PropertyChanged;
        event ItemPlace_EventHandler Place;
        event ItemMoveAdjuster_EventHander MoveAdjuster;
        event ItemPlaceAdjuster_EventHandler PlaceAdjuster;
        event ItemPaint_EventHandler Paint;
        event ItemPaintAdjuster_EventHandler PaintAdjuster;
        event ItemPaintPlaceFrame_EventHandler PaintPlaceFrame;
        /// <summary>
        /// Serialize and DeSerialize use delegate types from JsDrawControl.IO, the namespace of
        /// IDataWriter, IDataReader and ISerializable.
        /// </summary>
        event SerializeEvent_Handler Serialize;
        event DeSerializeEvent_Handler DeSerialize;
        event ItemEditStart_Eventhandler EditStart;
        event ItemEditEnd_EventHandler EditEnd;
        event ItemEditReflect_EventHandler EditReflect;
        event ItemPaintEdit_EventHandler EditPaint;
        event ItemEditMouseMove_EventHandler EditMouseMove;
        /// <summary>
        /// EditMouseMove, Down, Up, DoubleClick and Wheel all take ItemEditMouseEventArgs, and both
        /// key events take ItemKeyEventArgs, so one handler can serve a whole group.
        /// </summary>
        event ItemEditMouseDown_EventHandler EditMouseDown;
        event ItemEditMouseUp_EventHandler EditMouseUp;
        event ItemEditMouseDoubleClick_EventHandler EditMouseDoubleClick;
        event ItemEditMouseWheel_EventHandler EditMouseWheel;
        event ItemEditKeyDown_EventHandler EditKeyDown;
        event ItemEditKeyUp_EventHandler EditKeyUp;
        #endregion

        #region プロパティ定義
        /// <summary>
        /// Only readable through this interface; PlaceStyle numbering starts at 1, so
        /// default(PlaceStyle) names no member.
        /// </summary>
        PlaceStyle PlaceStyle { get; }

        string Name { get; set; }

        /// <summary>
        /// Typed as IGroupItem, which extends IDrawItem, so a parent is itself an item and nesting
        /// can go several levels deep.
        /// </summary>
        IGroupItem Parent { get; set; }

        RectangleF ItemRect { get; set; }

        PointF Location { get; set; }

        SizeF Size { get; set; }

        bool Lock { get; set; }

        bool Visible { get; set; }

        float Angle { get; set; }

        long ItemID { get; set; }

        /// <summary>
        /// No setter, yet the List&lt;T&gt; returned here and by AdjusterList can still be changed
        /// by callers; UpdateSelector and UpdateAdjuster share these stems.
        /// </summary>
        List<Selector> SelectorList { get; }

        List<IAdjuster> AdjusterList { get; }

        PointF SpinPoint { get; set; }

        /// <summary>
        /// The Save-prefixed members hold values saved at the start of a move; the ConvSave methods
        /// below are their conversion counterparts.
        /// </summary>
        PointF SaveSpinPoint { get; set; }

        RectangleF SaveItemRect { get; set; }

        RectangleF SaveItemBounds { get; set; }

        float SaveAngle { get; set; }

        IAdjuster SaveMoveAdjuster { get; set; }

        PointF SaveAdjusterSpinPoint { get; set; }

        RectangleF SaveSelectedItemRect { get; set; }

        Object Tag { get; set; }

        /// <summary>
        /// AdjusterMoveFlag and IsSelected are read-only here, so only the implementation sets
        /// them.
        /// </summary>
        bool AdjusterMoveFlag { get; }

        bool IsSelected { get; }

        bool CanCustomEdit { get; set; }

        bool CanTextEdit { get; set; }

        /// <summary>
        /// SelectorStatus and AdjusterStatus are plain ints; SerializeDataColumn has SelectorStatus
        /// and AdjustorStatus ids with matching names.
        /// </summary>
        int SelectorStatus { get; set; }

        int AdjusterStatus { get; set; }

        InheritanceDataSet InheritanceDataSet { get; set; }

        ItemMoveStyle ItemMoveStyle { get; set; }
        #endregion

        #region メソッド定義
        bool Contains(PointF pt, float r);

        bool ContainsExclusionSubArea(PointF pt, float r);

        /// <summary>
        /// Classifies a rectangle against the item as None, Overlap or Include; those values start
        /// at 1.
        /// </summary>
        OverLapType Overlap(RectangleF rect);

        /// <summary>
        /// Like IAdjuster.Contains, takes a CoordConverter along with the point.
        /// </summary>
        IAdjuster FindAdjuster(CoordConverter coordConv, PointF pt);

        RectangleF GetItemBounds();

        RectangleF GetDrawBounds();

        RectangleF GetAdjusterBounds(CoordConverter coordConv);

        RectangleF GetRefleshBounds();

        /// <summary>
        /// Of the bounds methods, only GetAdjusterBounds and this overload take a CoordConverter.
        /// </summary>
        RectangleF GetRefleshBounds(bool selected, CoordConverter coordConv);

        Cursor GetPlaceCursor(bool mouseDown);

        void Reflesh();

        void Reflesh(RectangleF refleshBounds);

        CoordConverter GetCoordConverter();

        DrawDataSet GetFrameDrawDataSet();

        DrawItemIndex GetItemIndex(IDrawItem item);

        /// <summary>
        /// Conversions run between local (item), relative and absolute spaces; each point method
        /// has an array form, and only local–absolute pairs add a rectangle form.
        /// </summary>
        PointF ConvRelativeToAbsolutePoint(PointF localPoint);

        PointF[] ConvRelativeToAbsolutePoints(PointF[] localPoints);

        PointF ConvSaveRelativeToAbsolutePoint(PointF localPoint);

        PointF[] ConvSaveRelativeToAbsolutePoints(PointF[] localPoints);

        PointF ConvAbsoluteToRelativePoint(PointF absolutePoint);

        PointF[] ConvAbsoluteToRelativePoints(PointF[] absolutePoints);

        PointF ConvSaveAbsoluteToRelativePoint(PointF absolutePoint);

        PointF[] ConvSaveAbsoluteToRelativePoints(PointF[] absolutePoints);

        PointF ConvLocalToAbsolutePoint(PointF itemPoint);

        PointF[] ConvLocalToAbsolutePoints(PointF[] itemPoints);

        RectangleF ConvLocalToAbsoluteRect(RectangleF itemRect);

        PointF ConvSaveLocalToAbsolutePoint(PointF itemPoint);

        PointF[] ConvSaveLocalToAbsolutePoints(PointF[] itemPoints);

        RectangleF ConvSaveLocalToAbsoluteRect(RectangleF itemRect);

        PointF ConvAbsoluteToLocalPoint(PointF absolutePoint);

        PointF[] ConvAbsoluteToLocalPoints(PointF[] absolutePoints);

        RectangleF ConvAbsoluteToLocalRect(RectangleF absoluteRect);

        PointF ConvSaveAbsoluteToLocalPoint(PointF absolutePoint);

        PointF[] ConvSaveAbsoluteToLocalPoints(PointF[] absolutePoints);

        RectangleF ConvSaveAbsoluteToLocalRect(RectangleF absoluteRect);

        /// <summary>
        /// 指定の座標（アイテム座標）を指定の座標（相対座標）に変換します
        /// </summary>
        PointF ConvLocalToRelativePoint(PointF itemPoint);

        /// <summary>
        /// 移動開始時に保存した、指定番号の調整点の座標（アイテム座標）を取得します
        /// </summary>
        PointF GetSaveAdjusterPoint(int pointIndex);

        /// <summary>
        /// 移動中のアイテム群に含まれる場合、指定の領域を再描画対象にします
        /// </summary>
        void ResetDrawBounds(IDrawItem[] items, RectangleF refleshBounds);

        /// <summary>
        /// Both adjuster helpers receive the ShortCutManager alongside the geometry they work on.
        /// </summary>
        PointF GetAdjusterMoveEndPoint(PointF movePoint, SizeF moveLength, ShortCutManager shortCut);

        SizeF GetAdjusterItemSize(DrawItemBase.MoveItemSizeBase sizeBase, SizeF itemSize, ShortCutManager shortCut);

        SizeF GetSpinAdjustmentItemSize(PointF spinPoint, RectangleF rect);

        /// <summary>
        /// Returns float like Angle; GetParentAngle sits beside it for the parent side.
        /// </summary>
        float GetTotalAngle();

        float GetParentAngle();

        /// <summary>
        /// The three Update methods take no arguments, so each works from the item's current state.
        /// </summary>
        void UpdateBounds();

        void UpdateSelector();

        void UpdateAdjuster();
        #endregion
    }
}
