/*
 * Floating editor that overlays an item's text with a borderless multiline TextBox inside a
 * hatched frame GRIP_SIZE pixels wide. Setting DrawRect places the control and lays out the text
 * box. Dragging a frame edge or corner recomputes DrawRect, sets IsDrawRectChenged and raises
 * DrawRectChanged with the area to repaint. Edits are tracked in two string stacks: each
 * TextChanged pushes the previous text for undo unless _historyLock is set, and UnDo and ReDo move
 * texts between the stacks. Assigning Text clears both histories.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JsDrawControl
{
    /// <summary>
    /// アイテムのテキストをその場で編集するコントロール。
    /// 入力範囲（DrawRect）の外側に枠を持ち、枠をドラッグすると入力範囲を変更できる。
    /// </summary>
    internal class TextEditor : Control
    {
        /// <summary>
        /// 入力範囲変更時のイベントハンドラ
        /// </summary>
        public delegate void TextEditorDrawRectChenged_EventHandler(object sender, TextEditorDrawRectChangedEventArgs e);

        /// <summary>
        /// 入力範囲がドラッグで変更された時に発生します。
        /// </summary>
        public event TextEditorDrawRectChenged_EventHandler DrawRectChanged;

        /// <summary>入力範囲の外側の枠の幅</summary>
        private const int GRIP_SIZE = 4;
        /// <summary>入力範囲の最小サイズ</summary>
        private const int MIN_SIZE = 8;

        /// <summary>入力用テキストボックス</summary>
        private TextBox _textBox = new TextBox();
        /// <summary>入力範囲（親コントロールの座標）</summary>
        private Rectangle _drawRect;
        /// <summary>入力範囲変更フラグ</summary>
        private bool _isDrawRectChenged;
        /// <summary>文字の配置</summary>
        private StringAlignment _textAlign;
        /// <summary>文字の背景色</summary>
        private Color _textBackColor;
        /// <summary>元に戻す履歴</summary>
        private Stack<string> _undoList = new Stack<string>();
        /// <summary>やり直し履歴</summary>
        private Stack<string> _redoList = new Stack<string>();
        /// <summary>直前のテキスト</summary>
        private string _lastText = string.Empty;
        /// <summary>履歴を記録しない間は true</summary>
        private bool _historyLock;
        /// <summary>ドラッグ中の辺（左1・上2・右4・下8）</summary>
        private int _dragEdge;
        /// <summary>ドラッグ開始時のマウス位置（スクリーン座標）</summary>
        private Point _dragStart;
        /// <summary>ドラッグ開始時の入力範囲</summary>
        private Rectangle _dragRect;

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TextEditor()
        {
            // UserPaint with AllPaintingInWmPaint lets OnPaint draw the frame itself, and
            // ResizeRedraw repaints the whole frame whenever a drag changes the size.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            _textBox.BorderStyle = BorderStyle.None;
            // Multiline with AcceptsReturn makes Enter insert a line break in the text.
            _textBox.Multiline = true;
            _textBox.AcceptsReturn = true;
            _textBox.WordWrap = true;
            // Every text change, typed or assigned in code, passes through this handler, which is
            // where undo history is recorded.
            _textBox.TextChanged += new EventHandler(textBox_TextChanged);
            this.Controls.Add(_textBox);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 入力範囲（親コントロールの座標）。コントロールは枠の分だけ外側に配置される。
        /// </summary>
        public Rectangle DrawRect
        {
            get { return _drawRect; }
            set
            {
                _drawRect = value;
                // The control extends GRIP_SIZE beyond the input area on each side to hold the
                // frame: DrawRect (100, 50, 200, 30) gives Bounds (96, 46, 208, 38).
                this.Bounds = Rectangle.Inflate(value, GRIP_SIZE, GRIP_SIZE);
                LayoutTextBox();
                Invalidate();
            }
        }

        /// <summary>
        /// 入力範囲がユーザーにより変更されたかどうか
        /// </summary>
        public bool IsDrawRectChenged
        {
            get { return _isDrawRectChenged; }
            set { _isDrawRectChenged = value; }
        }

        /// <summary>
        /// 文字の横方向の配置
        /// </summary>
        public StringAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                switch (value)
                {
                    case StringAlignment.Center:
                        _textBox.TextAlign = HorizontalAlignment.Center;
                        break;
                    case StringAlignment.Far:
                        _textBox.TextAlign = HorizontalAlignment.Right;
                        break;
                    // Near, and any other value, falls through to left alignment.
                    default:
                        _textBox.TextAlign = HorizontalAlignment.Left;
                        break;
                }
            }
        }

        /// <summary>
        /// 文字色
        /// </summary>
        public Color TextColor
        {
            get { return _textBox.ForeColor; }
            set { _textBox.ForeColor = value; }
        }

        /// <summary>
        /// 文字の背景色（テキストボックスは透過できないため不透明色で表示する）
        /// </summary>
        public Color TextBackColor
        {
            get { return _textBackColor; }
            set
            {
                _textBackColor = value;
                // Alpha is forced to 255 only for the text box; the getter still returns the color
                // as given, so half-transparent red is shown as solid red.
                _textBox.BackColor = Color.FromArgb(255, value);
            }
        }

        /// <summary>
        /// 文字フォント
        /// </summary>
        public Font TextFont
        {
            get { return _textBox.Font; }
            set { _textBox.Font = value; }
        }

        /// <summary>
        /// 編集中のテキスト。設定すると編集履歴を消去する。
        /// </summary>
        public override string Text
        {
            get { return _textBox.Text; }
            set
            {
                // The lock stops the TextChanged handler from pushing an undo entry for this
                // change made in code.
                _historyLock = true;
                _textBox.Text = value;
                _historyLock = false;
                // _lastText is read back from the box, so the next user edit pushes exactly what
                // the box holds.
                _lastText = _textBox.Text;
                _undoList.Clear();
                _redoList.Clear();
            }
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 元に戻せるかどうか
        /// </summary>
        public bool CanUndo()
        {
            return 0 < _undoList.Count;
        }

        /// <summary>
        /// やり直せるかどうか
        /// </summary>
        public bool CanRedo()
        {
            return 0 < _redoList.Count;
        }

        /// <summary>
        /// 直前の編集を元に戻す
        /// </summary>
        public void UnDo()
        {
            if (CanUndo())
            {
                // The current text goes onto the redo stack before the older text is restored.
                // Example: after typing "a" and then "ab", the undo stack holds "" and "a"; UnDo
                // shows "a" and the redo stack holds "ab".
                _redoList.Push(_textBox.Text);
                SetHistoryText(_undoList.Pop());
            }
        }

        /// <summary>
        /// 元に戻した編集をやり直す
        /// </summary>
        public void ReDo()
        {
            if (CanRedo())
            {
                // Mirror of UnDo: the current text becomes undoable again before the redone text
                // is shown.
                _undoList.Push(_textBox.Text);
                SetHistoryText(_redoList.Pop());
            }
        }

        /// <summary>
        /// 選択文字列をクリップボードにコピー
        /// </summary>
        public void CopyText()
        {
            _textBox.Copy();
        }

        /// <summary>
        /// 選択文字列をクリップボードに切り取り
        /// </summary>
        public void CutText()
        {
            _textBox.Cut();
        }

        /// <summary>
        /// クリップボードの文字列を貼り付け
        /// </summary>
        public void PastText()
        {
            _textBox.Paste();
        }

        /// <summary>
        /// 文字列を選択する
        /// </summary>
        /// <param name="start">開始位置</param>
        /// <param name="length">文字数</param>
        public void SelectText(int start, int length)
        {
            _textBox.Select(start, length);
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// 入力範囲変更イベントを発生させる
        /// </summary>
        protected virtual void OnDrawRectChanged(TextEditorDrawRectChangedEventArgs e)
        {
            if (this.DrawRectChanged != null) { this.DrawRectChanged(this, e); }
        }

        /// <summary>
        /// テキストボックスを入力範囲の内側（Padding を除く）に配置する
        /// </summary>
        private void LayoutTextBox()
        {
            // The box sits inside the frame at GRIP_SIZE plus the padding; Math.Max keeps its
            // width and height at least 1 when the padding exceeds the input area.
            _textBox.Bounds = new Rectangle(GRIP_SIZE + this.Padding.Left, GRIP_SIZE + this.Padding.Top,
                Math.Max(1, _drawRect.Width - this.Padding.Horizontal),
                Math.Max(1, _drawRect.Height - this.Padding.Vertical));
        }

        /// <summary>
        /// 履歴のテキストを履歴に残さずに設定する
        /// </summary>
        private void SetHistoryText(string text)
        {
            _historyLock = true;
            _textBox.Text = text;
            _textBox.SelectionStart = text.Length;
            _historyLock = false;
            // Updating _lastText means the next typed change records the restored text as its undo
            // state.
            _lastText = text;
        }

        /// <summary>
        /// 位置にある枠の辺を取得（左1・上2・右4・下8 の組合せ、枠外は 0）
        /// </summary>
        private int HitEdge(Point pt)
        {
            // Each edge within GRIP_SIZE sets its bit, so corners combine two bits: top-left 3,
            // top-right 6, bottom-left 9, bottom-right 12. A point away from the frame gives 0.
            int edge = 0;
            if (pt.X < GRIP_SIZE) edge |= 1;
            if (pt.Y < GRIP_SIZE) edge |= 2;
            if (this.Width - GRIP_SIZE <= pt.X) edge |= 4;
            if (this.Height - GRIP_SIZE <= pt.Y) edge |= 8;
            return edge;
        }

        /// <summary>
        /// テキスト変更時に変更前のテキストを元に戻す履歴へ積む
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (!_historyLock)
            {
                // Pushing the previous text and clearing redo means a new edit made after an undo
                // discards the redo chain.
                _undoList.Push(_lastText);
                _redoList.Clear();
                _lastText = _textBox.Text;
            }
            // The control's own TextChanged is raised for every change, locked ones included, so
            // listeners also see undo, redo and assigned text.
            OnTextChanged(e);
        }

        /// <summary>
        /// フォーカスを受けた時はテキストボックスに渡す
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is passed to the inner text box so that keystrokes reach the editing area.
            _textBox.Focus();
        }

        /// <summary>
        /// Padding 変更時にテキストボックスを再配置する
        /// </summary>
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            LayoutTextBox();
        }

        /// <summary>
        /// 入力範囲の枠を描画する
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (HatchBrush brush = new HatchBrush(HatchStyle.Percent50, Color.Gray, Color.Transparent))
            using (Region region = new Region(this.ClientRectangle))
            {
                // Only the ring between the client edge and the input area is filled; the hatch's
                // transparent background lets the content behind the frame show through.
                region.Exclude(new Rectangle(GRIP_SIZE, GRIP_SIZE, _drawRect.Width, _drawRect.Height));
                e.Graphics.FillRegion(brush, region);
            }
        }

        /// <summary>
        /// 枠の上でマウスを押した時にドラッグを開始する
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                // A press away from the frame yields 0, which OnMouseMove treats as no drag.
                _dragEdge = HitEdge(e.Location);
                // Screen coordinates are recorded because the control itself moves as DrawRect
                // changes, so client coordinates would not stay a fixed reference.
                _dragStart = Control.MousePosition;
                // Keeping the start rectangle means each move is computed from the drag start
                // rather than accumulated step by step.
                _dragRect = _drawRect;
            }
        }

        /// <summary>
        /// ドラッグ中は入力範囲を変更し、それ以外は枠の辺に合わせたカーソルを表示する
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Without a drag, only the cursor is updated to match the edge under the mouse.
            if (_dragEdge == 0)
            {
                switch (HitEdge(e.Location))
                {
                    case 1: case 4: this.Cursor = Cursors.SizeWE; break;
                    case 2: case 8: this.Cursor = Cursors.SizeNS; break;
                    case 3: case 12: this.Cursor = Cursors.SizeNWSE; break;
                    case 6: case 9: this.Cursor = Cursors.SizeNESW; break;
                    default: this.Cursor = Cursors.Default; break;
                }
                return;
            }
            int dx = Control.MousePosition.X - _dragStart.X;
            int dy = Control.MousePosition.Y - _dragStart.Y;
            int left = _dragRect.Left, top = _dragRect.Top, right = _dragRect.Right, bottom = _dragRect.Bottom;
            // Each moved edge stays at least MIN_SIZE from the opposite edge: with left 100 and
            // right 200, moving the left edge by +150 gives min(250, 192) = 192, an 8 pixel wide
            // area.
            if ((_dragEdge & 1) != 0) left = Math.Min(left + dx, right - MIN_SIZE);
            if ((_dragEdge & 2) != 0) top = Math.Min(top + dy, bottom - MIN_SIZE);
            if ((_dragEdge & 4) != 0) right = Math.Max(right + dx, left + MIN_SIZE);
            if ((_dragEdge & 8) != 0) bottom = Math.Max(bottom + dy, top + MIN_SIZE);
            // The old bounds are taken before setting DrawRect moves the control, so the union
            // passed below covers both positions.
            Rectangle oldBounds = this.Bounds;
            this.DrawRect = Rectangle.FromLTRB(left, top, right, bottom);
            _isDrawRectChenged = true;
            // 変更前と変更後の両方の範囲を再描画させる
            OnDrawRectChanged(new TextEditorDrawRectChangedEventArgs(Rectangle.Union(oldBounds, this.Bounds), _drawRect));
        }

        /// <summary>
        /// マウスを離した時にドラッグを終了する
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Resetting to 0 ends the drag; later moves only update the cursor.
            _dragEdge = 0;
        }

        #endregion
    }
}
