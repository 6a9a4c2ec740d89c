using System;

namespace JsDrawControl.History
{
	/// <summary>
	/// コマンド情報を保持するクラスです。
	/// </summary>
	public class CommandData : IDisposable, ICloneable
	{
		/// <summary>
		/// One undo record: command kind, the target item's order and ID, and the values before and
		/// after the change.
		/// </summary>
		protected CommandType _command;
		protected string _propertyName;
		protected Item.DrawItemIndex _itemIndex;
		protected long _itemID;

		protected IO.DataBox _newValue;
		protected IO.DataBox _oldValue;

		protected bool disposed;

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public CommandData()
		{
			_command = CommandType.ChangeProperty;
			_itemIndex = null;
			_itemID = 0;
			_propertyName = string.Empty;
			_newValue = null;
			_oldValue = null;
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="command">コマンドの種類を取得します。</param>
		/// <param name="itemIndex">描画アイテムの配置順を取得します。</param>
		/// <param name="itemID">描画アイテムのID値を取得します。</param>
		/// <param name="propertyName">変更プロパティ名を取得します。属性変更コマンドのみ使用されます。</param>
		/// <param name="newValue">変更後の値を取得します。</param>
		/// <param name="oldValue">変更前の値を取得します。属性変更コマンドのみ使用されます。</param>
		public CommandData(CommandType command, Item.DrawItemIndex itemIndex, long itemID, string propertyName, IO.DataBox newValue, IO.DataBox oldValue)
		{
			_command = command;
			// The constructor keeps the given DataBox references as they are; only the NewValue
			// and OldValue setters store clones.
			_itemIndex = itemIndex;
			_itemID = itemID;
			_propertyName = propertyName;
			_newValue = newValue;
			_oldValue = oldValue;
		}

		~CommandData()
		{
			Dispose(false);
		}

		/// <summary>
		/// コマンドの種類を取得または設定します。
		/// </summary>
		public virtual CommandType Command
		{
			get { return _command; }
			set { _command = value; }
		}

		/// <summary>
		/// 変更プロパティ名を取得または設定します。属性変更コマンドのみ使用されます。
		/// </summary>
		public virtual string PropertyName
		{
			get { return _propertyName; }
			set { _propertyName = value; }
		}

		/// <summary>
		/// 描画アイテムの配置順を取得または設定します。
		/// </summary>
		public virtual Item.DrawItemIndex ItemIndex
		{
			get { return _itemIndex; }
			set { _itemIndex = value; }
		}

		/// <summary>
		/// 描画アイテムのID値を取得または設定します。
		/// </summary>
		public virtual long ItemID
		{
			get { return _itemID; }
			set { _itemID = value; }
		}

		/// <summary>
		/// 変更前の値を取得または取得または設定します。属性変更コマンドのみ使用されます。
		/// </summary>
		public virtual IO.DataBox OldValue
		{
			get { return _oldValue; }
			// Stores a clone so that later changes by the caller do not alter the recorded value.
			set { _oldValue = (value == null) ? null : (IO.DataBox)value.Clone(); }
		}

		/// <summary>
		/// 変更後の値を取得または設定します。
		/// </summary>
		public virtual IO.DataBox NewValue
		{
			get { return _newValue; }
			set { _newValue = (value == null) ? null : (IO.DataBox)value.Clone(); }
		}

		/// <summary>
		/// このインスタンスの複製を作成します。
		/// </summary>
		/// <returns>this instance の複製。</returns>
		public virtual object Clone()
		{
			// The clone shares the index object with this instance but holds its own copies of the
			// DataBoxes, so disposing either one leaves the other's values intact.
			return new CommandData(_command, _itemIndex, _itemID, _propertyName, (_newValue == null) ? null : (IO.DataBox)_newValue.Clone(), (_oldValue == null) ? null : (IO.DataBox)_oldValue.Clone());
		}

		public override string ToString()
		{
			return string.Format("{{Command={0},PropertyName={1},ItemIndex={2},ItemID={3},NewValue={4},OldValue={5}}}",
				_command,
				_propertyName == null ? "<null>" : _propertyName,
				_itemIndex == null ? "<null>" : _itemIndex.ToString(),
				_itemID,
				_newValue == null ? "<null>" : _newValue.ToString(),
				_oldValue == null ? "<null>" : _oldValue.ToString());
		}

		/// <summary>
		/// オブジェクトで使用されているアンマネージ リソースを解放し、オプションでマネージ リソースも解放します。
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(!disposed)
			{
				if(disposing)
				{
					// Both values are cast to IDisposable, so DataBox has to implement it or this
					// throws.
					if(_oldValue != null && _oldValue != null)
						((IDisposable)_oldValue).Dispose();

					if(_newValue != null && _newValue != null)
						((IDisposable)_newValue).Dispose();
				}

				_oldValue = null;
				_newValue = null;
			}
			disposed = true;
		}
	}
}
