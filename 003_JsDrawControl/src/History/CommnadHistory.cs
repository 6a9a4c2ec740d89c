/*
 * Keeps a bounded, linear undo/redo list of CommandHistoryData entries and a cursor,
 * _currentIndex, that points at the last applied entry, or at -1 when nothing can be undone.
 * Adding an entry disposes and drops every entry after the cursor, appends the new one, trims the
 * oldest if the limit is passed and moves the cursor to the end. Undo and ReDo only move the
 * cursor and raise events carrying the affected entry, so the handlers apply the change. Entries
 * dropped by truncation, trimming, clearing or disposal are disposed here.
 */
using System;
using System.Collections.Generic;

namespace JsDrawControl.History {
	/// <summary>
	/// 履歴管理クラス
	/// </summary>
	public class CommnadHistory : IDisposable {
		/// <inheritdoc cref="UnDoing_EventHandler"/>
		public delegate void UnDoing_EventHandler( object sender, UnDoingEventArgs e );

		/// <inheritdoc cref="ReDoing_EventHandler"/>
		public delegate void ReDoing_EventHandler( object sender, ReDoingEventArgs e );

		/// <inheritdoc cref="ClearCommandHistory_EventHandler"/>
		public delegate void ClearCommandHistory_EventHandler( object sender, ClearCommandHistoryEventArgs e );

		/// <summary>
		/// クリア処理のイベントハンドラ
		/// </summary>
		public event UnDoing_EventHandler UnDoing;

		/// <summary>
		/// 再構築処理のイベントハンドラ
		/// </summary>
		public event ReDoing_EventHandler ReDoing;

		/// <summary>
		/// 画面でクリア(Cnt + C)した時のイベントハンドラ
		/// </summary>
		public event ClearCommandHistory_EventHandler ClearCommandHistory;

		/// <summary>
		/// 最大保存数
		/// </summary>
		protected int _maxHistoryCount = 50;

		/// <summary>
		/// 最大保存数
		/// </summary>
		public virtual int MaxHistoryCount {
			set {
				// Setting the limit runs the trim check at once, so this setter can dispose stored
				// entries.
				this._maxHistoryCount = value;

				// マックス値が変わったので
				// 履歴リストの数が最大保存数を超えてないか確認
				CheckHistoryCount();
			}
			get {
				return this._maxHistoryCount;
			}
		}

		/// <summary>
		/// 降順データ
		/// </summary>
		public virtual CommandHistoryData this[int index] {
			get {
				// Index 0 is the oldest entry, since entries are appended and trimming removes
				// index 0.
				return this._historyDataList[index];
			}
		}

		/// <summary>
		/// 履歴データリスト
		/// </summary>
		protected List<CommandHistoryData> _historyDataList = new List<CommandHistoryData>();

		/// <summary>
		/// 履歴データリスト
		/// </summary>
		public virtual List<CommandHistoryData> HistoryDataList {
			get {
				// Returns the live list, so changes made through it skip the disposal and cursor
				// updates done by AddCommandHistData and Clear.
				return this._historyDataList;
			}
		}

		/// <summary>
		/// 現在のインデックス
		/// </summary>
		protected int _currentIndex = -1;

		/// <summary>
		/// 現在のインデックス
		/// </summary>
		public virtual int CurrentIndex {
			set {
				// Values at or beyond Count are ignored and the old cursor stays; any negative
				// value ends as -1. With 3 entries, 5 leaves the cursor as it was and -4 sets it
				// to -1.
				if (value < this._historyDataList.Count) {
					this._currentIndex = value;
				}
				if (this._currentIndex < 0) {
					this._currentIndex = -1;
				}
			}
			get {
				return this._currentIndex;
			}
		}

		/// <summary>
		/// 現在のインデックスの履歴データ
		/// </summary>
		public virtual CommandHistoryData GetCurrent() {
			// At a cursor of -1 the List indexer throws, so call this only when CanUndo is true.
			return this._historyDataList[this._currentIndex];
		}


		/// <summary>
		/// Undo可能かどうか
		/// </summary>
		public virtual bool CanUndo() {
			if (this._historyDataList.Count <= 0) {
				return false;
			}

			if (0 <= this._currentIndex) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Redo可能かどうか
		/// </summary>
		public virtual bool CanRedo() {
			if (this._historyDataList.Count <= 0) {
				return false;
			}

			// With 3 entries, a cursor of 1 gives 2 < 3 and redo is possible; a cursor of 2 gives
			// false.
			if (this._currentIndex + 1 < this._historyDataList.Count) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// 履歴クリア
		/// </summary>
		public virtual void Clear() {
			if (this.ClearCommandHistory != null) {
				// Raised before anything is disposed, so handlers see the old count and cursor
				// with the entries intact.
				this.ClearCommandHistory( this, new ClearCommandHistoryEventArgs( this._historyDataList.Count, this.CurrentIndex ) );
			}

			// 履歴データの廃棄
			foreach (CommandHistoryData chd in this._historyDataList) {
				if (chd != null) {
					chd.Dispose();
				}
			}

			this._historyDataList.Clear();

			// 現在位置
			this._currentIndex = -1;
		}

		/// <summary>
		/// 履歴追加
		/// </summary>
		public virtual void AddCommandHistData( CommandHistoryData data ) {
			// 最大ヒストリー保存数が0以下の場合はなにもしない
			if (this._maxHistoryCount <= 0) {
				// The passed entry is neither stored nor disposed when the limit is zero or less.
				return;
			}

			// インデックスが最小ではない場合、ヒストリーを切り落として追加する
			if (this._currentIndex + 1 < this._historyDataList.Count) {
				// Walks from the end down to cursor + 1; with 5 entries and cursor 1 it removes
				// indexes 4, 3 and 2, and the append then leaves 3 entries with the cursor at 2.
				for (int i = this._historyDataList.Count - 1; this._currentIndex < i; i--) {
					if (this._historyDataList[i] != null) {
						this._historyDataList[i].Dispose();
					}

					this._historyDataList.RemoveAt( i );
				}
			}

			// 履歴を追加
			this._historyDataList.Add( data );

			// 最大保存数を超えていないか確認
			this.CheckHistoryCount();

			// 履歴インデックスを一番後ろに
			this._currentIndex = this._historyDataList.Count - 1;
		}

		/// <summary>
		/// 最大保存数を超えていないか
		/// </summary>
		protected virtual void CheckHistoryCount() {
			// 最大ヒストリー保存数が0以下で履歴データが0の場合はなにもしない
			if (this._maxHistoryCount <= 0 && this._historyDataList.Count <= 0) {
				return;
			}

			// 履歴インデックスを確認
			// 最大保存数を超えていれば古い物から削除する
			if (this._maxHistoryCount < this._historyDataList.Count) {
				// Each call removes one entry, the oldest, and shifts the cursor down with the
				// remaining entries; a cursor of 0 becomes -1 and -1 stays.
				if (this._historyDataList[0] != null) {
					this._historyDataList[0].Dispose();
				}

				this._historyDataList.RemoveAt( 0 );
				if (0 <= this._currentIndex) { this._currentIndex--; }
			}
		}

		/// <summary>
		/// 履歴
		/// </summary>
		public virtual void Undo() {
			// Undoできない場合は例外とする
			if (!this.CanUndo()) {
				throw new Exception( MessageMng.GetExpMessage( "E011001" ) );
			}

			if (this.UnDoing != null) {
				// The event gets the entry at the cursor before the decrement; with A, B, C and
				// cursor 2, handlers get C and the cursor ends at 1.
				this.UnDoing( this, new UnDoingEventArgs( this._historyDataList.Count, this.CurrentIndex, this.GetCurrent() ) );
			}

			// Undo倍に、カレントデータをデクリメント
			this._currentIndex--;
		}

		/// <summary>
		/// 履歴の再構築
		/// </summary>
		public virtual void ReDo() {
			// 再実行できない場合は例外とする
			if (!this.CanRedo()) {
				throw new Exception( MessageMng.GetExpMessage( "E011002" ) );
			}

			// Redo倍に、カレントデータをインクリメント
			this._currentIndex++;

			// The cursor moves first here, so handlers get the entry being redone; from cursor 1
			// over A, B, C it becomes 2 and C is passed.
			if (this.ReDoing != null) {
				this.ReDoing( this, new ReDoingEventArgs( this._historyDataList.Count, this.CurrentIndex, this.GetCurrent() ) );
			}
		}

		/// <summary>
		/// 廃棄処理
		/// </summary>
		/// <remarks>
		/// リソースの解放は<see cref="Dispose(bool)"/>で行う
		/// </remarks>
		public void Dispose() {
			// 
			// 各マネージ/アンマネージリソースを解放してGCのFinalize()を回避する
			// GCがFinalize()を呼ぶと（マネージ/アンマネージ）リソースが解放されずメモリリークの原因となる
			// 

			// アンマネージリソースを解放
			// マネージリソースを解放
			this.Dispose( true );

			// GCによるFinalize()の呼び出しを回避
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Finalizeメソッド
		/// </summary>
		~CommnadHistory() {
			// アンマネージリソースを解放
			// マネージリソースを解放しない
			this.Dispose( false );
		}

		/// <summary>
		/// Disposeフラグ
		/// </summary>
		protected bool disposed = false;

		/// <summary>
		/// 廃棄処理
		/// </summary>
		/// <remarks>
		/// 使われているリソースを解放する 
		/// (1)Disposeメソッドと(2)Finalizeメソッドから呼ばれる 
		/// (1)Disposeメソッドから呼ばれた場合：マネージとアンマネージの両方を解放する 
		/// (2)Finalizeメソッドから呼ばれた場合：アンマネージリソースを解放する 
		/// </remarks>
		/// <param name="disposing">マネージとアンマネージの両方を解放するかどうか</param>
		protected virtual void Dispose( bool disposing ) {
			// 重複して呼ばれないようにする
			if (!this.disposed) {
				// 
				// マネージ/アンマネージリソースを解放する
				// 

				// マネージリソースを解放できるかどうか
				if (disposing) {
					// コマンド履歴リストの削除
					if (this._historyDataList != null) {
						// Enumerates a ToArray copy, so the loop does not run over the list itself
						// while entries are disposed.
						foreach (CommandHistoryData chd in this._historyDataList.ToArray()) {
							if (chd != null) {
								chd.Dispose();
							}
						}

						this._historyDataList.Clear();
					}
					this._historyDataList = null;
				}
			}
			// Set on every call, including the finalizer's Dispose(false), which releases nothing
			// in this class.
			this.disposed = true;
		}
	}
}
