/*
 * Carries the state of an adjuster drag: the coordinate converter, the dragged adjuster, the
 * rectangle, total angle and spin point of the selected item and its rotation parents, the start,
 * end and length of the mouse movement, and any group item moving in sync.
 */
using System.Drawing;

using JsDrawControl.Util;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item
{
	/// <summary>
	/// アジャスタ移動イベント引数
	/// </summary>
	public class ItemMoveAdjusterEventArgs
	{
		/// <summary>
		/// 座標演算クラス
		/// </summary>
		public CoordConverter CoordConv
		{
			get;
			set;
		}

		/// <summary>
		/// 移動開始されたアジャスタ
		/// </summary>
		public IAdjuster Adjuster
		{
            get;
            set;
		}

		/// <summary>
		/// 選択されたアイテムおよびその回転座標軸の親アイテムの座標矩形
		/// </summary>
		public RectangleF ItemRect
		{
			get;
			set;
		}

		/// <summary>
		/// 選択されたアイテムおよびその回転座標軸の親アイテムの合計回転角度
		/// </summary>
		public float Angle
		{
			get;
			set;
		}

		/// <summary>
		/// 選択されたアイテムおよびその回転座標軸の親アイテムの回転軸ポイント
		/// </summary>
		public PointF SpinPoint
		{
			get;
			set;
		}

        /// <summary>
        /// 移動開始時のポイント(移動中は常に現在の座標ポイント)
        /// </summary>
        public PointF MoveStartPoint
        {
            // The existing comment says this holds the current point while a move is in progress,
            // not only the point where the drag began.
            get;
            set;
        }

        /// <summary>
        /// 移動終了時のポイント あるいは 現在の移動しているポイント
        /// </summary>
        public PointF MoveEndPoint
        {
            get;
            set;
        }

		/// <summary>
		/// アジャスタ移動中のマウスカーソルの移動量
		/// </summary>
		public SizeF MoveLength
		{
			get;
			set;
		}

		/// <summary>
		/// 移動操作を同期しているグループアイテム
		/// </summary>
		public IGroupItem SyncGroupItem
		{
			get;
			set;
		}

        /// <summary>
        /// Copies each argument into its property unchanged, without validating or deriving
        /// anything.
        /// </summary>
        public ItemMoveAdjusterEventArgs(CoordConverter coordConv, IAdjuster adjuster, RectangleF itemRect, float angle, PointF spinPoint, PointF moveStartPoint, PointF moveEndPoint, SizeF moveLength, IGroupItem syncGroupItem)
        {
            this.CoordConv = coordConv;
            this.Adjuster = adjuster;
            this.ItemRect = itemRect;
            this.Angle = angle;
            this.SpinPoint = spinPoint;
            this.MoveStartPoint = moveStartPoint;
            this.MoveEndPoint = moveEndPoint;
            this.MoveLength = moveLength;
            this.SyncGroupItem = syncGroupItem;
        }
	}
}
