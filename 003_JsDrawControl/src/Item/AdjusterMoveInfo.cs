using System.Drawing;

namespace JsDrawControl.Item {
	/// <summary>
	/// 移動が発生した時に渡される情報
	/// </summary>
	public class AdjusterMoveInfo {
		/// <summary>
		/// 移動角度
		/// </summary>
		protected float _moveAngle;

		/// <summary>
		/// 移動開始座標
		/// </summary>
		protected PointF _moveStartPoint = Point.Empty;

		/// <summary>
		/// 移動終了座標
		/// </summary>
		protected PointF _moveEndPoint = Point.Empty;

		/// <summary>
		/// 移動量
		/// </summary>
		protected SizeF _moveLength = SizeF.Empty;

		/// <summary>
		/// コンストラクタ(デフォルト)
		/// </summary>
		public AdjusterMoveInfo() {
			// Repeats the field initialisers so the defaults hold even if the field declarations
			// change; Point.Empty converts implicitly to PointF at the origin.
			this._moveStartPoint = Point.Empty;
			this._moveEndPoint = Point.Empty;
			this._moveLength = SizeF.Empty;
			this._moveAngle = 0;
		}

		/// <summary>
		/// コンストラクタ(パラメータ指定)
		/// </summary>
		public AdjusterMoveInfo( PointF moveStartPoint, PointF moveEndPoint, SizeF moveLength, float moveAngle ) {
			this._moveStartPoint = moveStartPoint;
			this._moveEndPoint = moveEndPoint;
			this._moveLength = moveLength;
			this._moveAngle = moveAngle;
		}

		/// <summary>
		/// 移動開始座標
		/// </summary>
		/// <value>
		/// 移動開始座標
		/// </value>
		public PointF MoveStartPoint {
			get { return this._moveStartPoint; }
			set { this._moveStartPoint = value; }
		}

		/// <summary>
		/// 移動終了座標
		/// </summary>
		/// <value>
		/// 移動終了座標
		/// </value>
		public PointF MoveEndPoint {
			get { return this._moveEndPoint; }
			set { this._moveEndPoint = value; }
		}

		/// <summary>
		/// 移動量
		/// </summary>
		/// <value>
		/// 移動量
		/// </value>
		public SizeF MoveLength {
			get { return this._moveLength; }
			set { this._moveLength = value; }
		}

		/// <summary>
		/// 移動角度
		/// </summary>
		/// <value>
		/// 移動角度
		/// </value>
		public float MoveAngle {
			get { return this._moveAngle; }
			set { this._moveAngle = value; }
		}

		/// <summary>
		/// 複製
		/// </summary>
		/// <returns>
		/// 複製した情報
		/// </returns>
		public virtual object Clone() {
			// Every field is a value type, so the new object shares no state with this one.
			return new AdjusterMoveInfo(
				this._moveStartPoint,
				this._moveEndPoint,
				this._moveLength,
				this._moveAngle
			);
		}

		/// <summary>
		/// 文字列に変換
		/// </summary>
		/// <returns>{MoveStartPoint={MoveStartPoint},MoveEndPoint={MoveEndPoint},MoveLength={MoveLength},MoveAngle={MoveAngle}}</returns>
		public override string ToString() {
			// The doubled braces in the format string print literal braces around the whole text.
			return string.Format(
				"{{MoveStartPoint={0},MoveEndPoint={1},MoveLength={2},MoveAngle={3}}}",
				this._moveStartPoint.ToString(),
				this._moveEndPoint.ToString(),
				this._moveLength.ToString(),
				this._moveAngle.ToString()
			);
		}
	}
}
