/*
 * Holds four WinForms pieces: a colour swatch control, a typed panel list that raises events, a
 * button that keeps bitmaps matched to its size, and a panel with a title and a changed flag. The
 * swatch paints its background image and then fills the whole control with a stored colour. The
 * panel list turns the CollectionBase insert, remove and clear hooks into its own events.
 * ChangeOrder and those hooks share the _changeOrder flag, so a move raises only
 * PanelOrderChanged. The button rebuilds its three bitmaps on every resize. The panel raises
 * ChengeTitle only when its title or changed state actually changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using JsControlLibrary.Exception;

namespace JsControlLibrary
{
	/// <summary>
	/// JsControlLibrary専用の色パネルのクラスです。
	/// </summary>
	public partial class JscColorPreview : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backs the BackColor override; OnPaint fills with this value, and the base class colour
		/// is never assigned here.
		/// </summary>
		protected System.Drawing.Color _color;
		public JscColorPreview()
		{
			this.InitializeComponent();
			this._color = System.Drawing.Color.Transparent;
		}

		/// <summary>
		/// The setter calls Refresh so the swatch repaints at once with the new colour.
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get
			{
				return this._color;
			}
			set
			{
				this._color = value;
				this.Refresh();
			}
		}

		#region "描画制御"
		/// <summary>
		/// First draws the BackgroundImage assigned in InitializeComponent at the origin, then
		/// fills the full Width by Height over it. With the default Transparent nothing visible is
		/// filled and only the image shows; a colour with partial alpha blends over the image.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawImage(this.BackgroundImage, new System.Drawing.Point(0, 0));
			using (System.Drawing.Brush b = new System.Drawing.SolidBrush(this._color)) {
				e.Graphics.FillRectangle(b, new System.Drawing.Rectangle(0, 0, this.Width, this.Height));
			}
		}

		/// <summary>
		/// Left empty so that no default background is painted; OnPaint already covers the whole
		/// client area.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
		}
		#endregion
	}
}

namespace JsControlLibrary
{
	/// <summary>
	/// JscPanelのコレクションクラスです。
	/// </summary>
	public class JscPanelCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// JscPanelのコレクションに項目を挿入したときに発生するイベントです。
		/// </summary>
		public event PanelInsert_EventHandler PanelInsert;
		/// <summary>
		/// JscPanelのコレクションから項目を削除したときに発生するイベントです。
		/// </summary>
		public event PanelRemove_EventHandler PanelRemove;
		/// <summary>
		/// JscPanelのコレクションの順序を変更したときに発生するイベントです。
		/// </summary>
		public event PanelOrderChanged_EventHandler PanelOrderChanged;
		/// <summary>
		/// JscPanelのコレクションをクリアしたときに発生するイベントです。
		/// </summary>
		public event PanelClear_EventHandler PanelClear;
		/// <summary>
		/// 順序の変更中かどうか
		/// </summary>
		private bool _changeOrder;
		/// <summary>
		/// PanelListコレクションを初期化するコンストラクターです。
		/// </summary>
		public JscPanelCollection()
		{
		}

		/// <summary>
		/// PancelListコレクションにパネルを追加します。
		/// </summary>
		/// <param name="value">追加するパネル</param>
		/// <returns>追加した位置</returns>
		public int Add(JscPanel value)
		{
			// List.Add leads to OnInsertComplete, so PanelInsert fires with the index returned
			// here.
			int _result = List.Add(value);
			return _result;
		}

		/// <summary>
		/// PanelListコレクションの指定したインデックス番号の項目を取得、設定します。
		/// </summary>
		/// <param name="index">インデックス番号</param>
		/// <exception cref="JsControlLibrary.Exception.OutOfIndexException"/>
		/// <returns>インデックス番号のパネル</returns>
		public JscPanel this[int index] {
			get {
				// Valid indexes run from 0 to Count - 1; with 3 panels, index 3 or -1 throws. The
				// setter below passes the index straight to the underlying list without this
				// check.
				if ((index < 0) || ((this.List.Count - 1) < index)) {
					throw new JsControlLibrary.Exception.OutOfIndexException("指定されたインデックスは範囲外です。");
				}
				return (this.List[index] as JscPanel);
			}
			set { List[index] = value; }
		}

		/// <summary>
		/// JscPanelListコレクションから指定したパネルを削除します。
		/// </summary>
		/// <param name="value">削除する項目</param>
		/// <exception cref="JsControlLibrary.Exception.OutOfIndexException"/>
		public void Remove(JscPanel value)
		{
			// Removing a present panel fires PanelRemove through OnRemoveComplete, unless a
			// reorder is in progress; a panel that is not in the list throws OutOfIndexException.
			if (List.Contains(value)) {
				List.Remove(value);
			} else {
				throw new JsControlLibrary.Exception.OutOfIndexException("指定されたパネルは存在しません。");
			}
		}

		/// <summary>
		/// JscPanelListコレクション内での特定のパネルのインデックスを確認します。
		/// </summary>
		/// <param name="value">探し出すパネル</param>
		/// <returns>JscPanelリスト内にパネルがある場合は、JscPanelリスト内のJscPanelの0から始まるインデックス番号、存在しない場合は-1。</returns>
		public int IndexOf(JscPanel value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// JscPanelコレクションの特定のインデックス番号の場所にパネルを挿入します。
		/// </summary>
		/// <param name="index"> このパネルの値を挿入する、0から始まるインデックス番号。</param>
		/// <param name="value">挿入するパネル</param>
		public void Insert(int index, JscPanel value)
		{
			this.List.Insert(index, value);
		}

		/// <summary>
		/// JscPanelリストコレクションにパネルが含まれているかを確認します。
		/// </summary>
		/// <param name="value">JscPanelコレクション内で探し出されるパネル</param>
		/// <returns>JscPanel リスト内にパネルがある場合は true、それ以外の場合は false。</returns>
		public bool Contains(JscPanel value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Panelの配列を取得します。
		/// </summary>
		/// <returns></returns>
		public JscPanel[] ToArray()
		{
			// An empty collection gives null, not an empty array, so callers such as OnClear must
			// expect null.
			if (this.List.Count == 0) {
				return null;
			}
			JscPanel[] _result = new JscPanel[this.List.Count];
			for (int i = 0; i < this.List.Count; i++) {
				_result[i] = (this.List[i] as JscPanel);
			}
			return _result;
		}

		/// <summary>
		/// パネルの順序を変更します。
		/// </summary>
		/// <param name="panel">順序を変更するパネル</param>
		/// <param name="index">パネルの変更先のインデックス</param>
		/// <exception cref="JsControlLibrary.Exception.OutOfIndexException"/>
		public void ChangeOrder(JscPanel panel, int index)
		{
			// The target must already be a valid index. Example: [A, B, C] with ChangeOrder(A, 2)
			// gives before index 0, removing A leaves [B, C], and inserting at 2 (equal to Count,
			// which Insert accepts) gives [B, C, A]. The event then reports 0 and 2.
			if ((0 <= index) && (index <= (this.List.Count - 1))) {
				int _beforeIndex = this.IndexOf(panel);
				if (_beforeIndex < 0) {
					throw new JsControlLibrary.Exception.OutOfIndexException("指定されたパネルは存在しません。");
				} else if (_beforeIndex == index) {
					return;
				}
				try {
					// Set before Remove and Insert so the completion hooks skip PanelRemove and
					// PanelInsert. The finally block clears the flag even when a PanelOrderChanged
					// handler throws.
					this._changeOrder = true;
					this.Remove(panel);
					this.Insert(index, panel);
					this.OnPanelOrderChanged(new JsControlLibrary.EventArgs.PanelOrderChangedEventArgs(panel, _beforeIndex, index));
				} finally {
					this._changeOrder = false;
				}
			} else {
				throw new JsControlLibrary.Exception.OutOfIndexException("指定されたインデックスは範囲外です。");
			}
		}

		/// <summary>
		/// Runs after the item is in the list, so index is its final position.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if (this._changeOrder) {
				return;
			}
			this.OnPanelInsert(new JsControlLibrary.EventArgs.PanelInsertEventArgs(index, (value as JscPanel)));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (this._changeOrder) {
				return;
			}
			this.OnPanelRemove(new JsControlLibrary.EventArgs.PanelRemoveEventArgs(index, (value as JscPanel)));
		}

		/// <summary>
		/// CollectionBase calls this before the items are removed, so ToArray still sees every
		/// panel. When the list is already empty, the event carries null.
		/// </summary>
		protected override void OnClear()
		{
			this.OnPanelClear(new JsControlLibrary.EventArgs.PanelClearEventArgs(this.ToArray()));
		}

		/// <summary>
		/// PanelInsertイベントを発生させます。
		/// </summary>
		/// <param name="e">イベントの引数</param>
		protected virtual void OnPanelInsert(JsControlLibrary.EventArgs.PanelInsertEventArgs e)
		{
			if (PanelInsert != null) {
				PanelInsert(this, e);
			}
		}

		/// <summary>
		/// PanelRemoveイベントを発生させます。
		/// </summary>
		/// <param name="e">イベントの引数</param>
		protected virtual void OnPanelRemove(JsControlLibrary.EventArgs.PanelRemoveEventArgs e)
		{
			if (PanelRemove != null) {
				PanelRemove(this, e);
			}
		}

		/// <summary>
		/// PanelOrderChangeイベントを発生させます。
		/// </summary>
		/// <param name="e">イベントの引数</param>
		protected virtual void OnPanelOrderChanged(JsControlLibrary.EventArgs.PanelOrderChangedEventArgs e)
		{
			if (PanelOrderChanged != null) {
				PanelOrderChanged(this, e);
			}
		}

		/// <summary>
		/// PanelClearイベントを発生させます
		/// </summary>
		/// <param name="e">イベントの引数</param>
		protected virtual void OnPanelClear(JsControlLibrary.EventArgs.PanelClearEventArgs e)
		{
			if (PanelClear != null) {
				PanelClear(this, e);
			}
		}
		#region "miscellaneous"
		/// <summary>
		/// PanelList 内のパネルの型名を並べた文字列を返します。
		/// </summary>
		/// <returns>Panellist 内の項目を表す String。</returns>
		public override string ToString()
		{
			StringBuilder _result = new StringBuilder();
			foreach (JscPanel _panel in List) {
				// Each entry is wrapped in braces and the whole list in list=[...]. Two panels
				// give {list=[{JsControlLibrary.JscPanel}{JsControlLibrary.JscPanel}]}, and a null
				// entry gives {<null>}.
				_result.Append(String.Format("{{{0}}}", (_panel != null ? _panel.GetType().FullName : "<null>")));
			}
			return (String.Format("{{list=[{0}]}}", _result.ToString()));
		}
		#endregion
	}
}

namespace JsControlLibrary
{
	public partial class JscButton : System.Windows.Forms.UserControl
	{
		public JscButton()
		{
			this.InitializeComponent();
		}
		#region "プロパティ"
		/// <summary>
		/// ボタンに表示するイメージを取得、設定する処理
		/// </summary>
		public Image IconImage {
			get { return _iconImage; }
			set { _iconImage = value; }
		}

		/// <summary>
		/// ボタンに表示するテキストを取得、設定する処理
		/// </summary>
		public override string Text {
			get { return _text; }
			// Stores the text only in _text; the base control Text is not updated.
			set { _text = value; }
		}

		/// <summary>
		/// コントロールに表示される背景イメージを取得、設定する
		/// </summary>
		[Browsable(false)]
		public override Image BackgroundImage {
			// Always reports null and is hidden from the property grid, so the button never
			// exposes a background image.
			get { return null; }
		}

		/// <summary>
		/// 背景画像の配置を取得、設定する処理
		/// </summary>
		[Browsable(false)]
		public override ImageLayout BackgroundImageLayout {
			get { return base.BackgroundImageLayout; }
		}
		#endregion
		#region "制御"
		/// <summary>
		/// 背景の描画処理をオーバーライド
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// ボタンのロード処理
		/// </summary>
		private void JsButton_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// <para>コントロールのサイズが変更された場合に呼び出される処理</para>
		/// <para>イメージを再設定する</para>
		/// </summary>
		protected override void OnSizeChanged(System.EventArgs e)
		{
			// The base handler runs first, then the bitmaps are rebuilt at the new size and
			// redrawn.
			base.OnSizeChanged(e);
			this.CreateImage();
			this.DrawImage();
		}

		/// <summary>
		/// イメージを生成する
		/// </summary>
		protected virtual void CreateImage()
		{
			// Each old bitmap is disposed before it is replaced, so a resize does not hold on to
			// the previous images.
			if (_defaultImage != null) {
				_defaultImage.Dispose();
			}
			if (_activeImage != null) {
				_activeImage.Dispose();
			}
			if (_downImage != null) {
				_downImage.Dispose();
			}

			// Bitmap rejects a zero width or height, so each side is clamped to at least 1. For
			// example, a 0x20 control gets 1x20 bitmaps.
			_defaultImage = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));
			_activeImage = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));
			_downImage = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));
		}

		/// <summary>
		/// 画像を描く
		/// </summary>
		protected virtual void DrawImage()
		{
		}

		/// <summary>
		/// 通常時の画像を描く
		/// </summary>
		protected virtual void DrawDefaultImage()
		{
			// Needs CreateImage to have run first, since _defaultImage is created there. The
			// bitmap is cleared to the system control colour.
			using (Graphics g = Graphics.FromImage(_defaultImage)) {
				g.Clear(SystemColors.Control);
			}
		}
		#endregion
		#region "Disposeメソッド"
		/// <summary>
		/// 使用しているリソースをすべて解放する処理
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Bitmaps and the icon are disposed only on the disposing path, and only when
			// components is not null.
			if ((disposing) && (components != null)) {
				components.Dispose();
				if (_defaultImage != null) {
					_defaultImage.Dispose();
				}
				if (_activeImage != null) {
					_activeImage.Dispose();
				}
				if (_downImage != null) {
					_downImage.Dispose();
				}
				if (_iconImage != null) {
					_iconImage.Dispose();
				}
			}
			// These fields are set to null on both paths, so later reads see no image.
			_defaultImage = null;
			_activeImage = null;
			_downImage = null;
			_iconImage = null;
			base.Dispose(disposing);
		}
		#endregion
	}
}

namespace JsControlLibrary
{
	public partial class JscPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// パネルの状態(変更状態やタイトル)が変更されたイベントを定義します。
		/// </summary>
		public event System.EventHandler ChengeTitle;
		#region "フィールド"
		/// <summary>
		/// Title値を格納するフィールド
		/// </summary>
		protected string _title;
		/// <summary>
		/// IsChanaged値を格納するフィールド
		/// </summary>
		protected bool _isChanged;
		#endregion

		public JscPanel()
		{
			this.InitializeComponent();
			// Starts as an empty string, so Title reads non-null until a caller assigns null.
			this._title = String.Empty;
			this._isChanged = false;
		}

		#region "プロパティ"
		/// <summary>
		/// パネルのタイトルを取得、設定します。
		/// </summary>
		[Description("タブに表示するタイトルを取得、設定します。"), Category("デザイン")]
		public virtual string Title {
			get { return _title; }
			set {
				// ChengeTitle fires only on a real change and passes null EventArgs, so handlers
				// must not read e.
				if (_title != value) {
					_title = value;
					if (this.ChengeTitle != null) {
						this.ChengeTitle(this, null);
					}
				}
			}
		}

		/// <summary>
		/// パネルの変更状態を取得、設定します。
		/// </summary>
		[Description("変更状態を取得、設定します。"), Category("デザイン")]
		public virtual bool IsChanged {
			get { return _isChanged; }
			set {
				// Changing the flag raises the same ChengeTitle event as a title change, again
				// only when the value differs.
				if (_isChanged != value) {
					this._isChanged = value;
					if (this.ChengeTitle != null) {
						this.ChengeTitle(this, null);
					}
				}
			}
		}
		#endregion
	}
}
