/*
 * A path of positions through nested levels of drawing items, kept as a list where each element is
 * the position at one depth. Depth is Count minus 1, so a one-element index has depth 0 and an
 * empty one has depth -1. The whole list is serialized as one int array under a single column ID,
 * both through IDataWriter/IDataReader and through .NET ISerializable via SerializerFactory
 * adapters. Equality and hashing work on the element values.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Collections.Generic;
using JsDrawControl.IO;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
	/// <summary>
	/// 描画アイテムの配置順を示すクラスです。
	/// </summary>
	public class DrawItemIndex : IDisposable, ICloneable, JsDrawControl.IO.ISerializable, System.Runtime.Serialization.ISerializable
	{
		private List<int> _indexList;

		protected bool disposed;

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public DrawItemIndex()
		{
			// Starts empty, so Depth is -1 and LastIndex is -1 until values are added.
			_indexList = new List<int>();
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="indexArray">初期値とする配置順リストを取得します。</param>
		public DrawItemIndex(int[] indexArray)
			: this()
		{
			_indexList.Clear();

			// A null array leaves the index empty.
			if(indexArray != null)
				foreach(int i in indexArray)
					_indexList.Add(i);
		}

		/// <summary>
		/// <see cref="DrawItemIndex" /> クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="indexArray">初期値とする配置順リストを取得します。</param>
		/// <param name="countArray">インデックス配列の初期値を取得します。使用しません。</param>
		public DrawItemIndex(int[] indexArray, int[] countArray)
			: this()
		{
			_indexList.Clear();

			// Only indexArray is copied; countArray is not read.
			if(indexArray != null)
				foreach(int i in indexArray)
					_indexList.Add(i);
		}


		public DrawItemIndex(IDataReader dataReader)
			: this()
		{
			DeSerializeData(dataReader);
		}

		// 逆シリアル化用コンストラクタ
		public DrawItemIndex(SerializationInfo info, StreamingContext context)
			: this(SerializerFactory.CreateObjectDataReader(info))
		{
		}

		~DrawItemIndex()
		{
			Dispose(false);
		}

		/// <summary>
		/// 配置順リストを取得または設定します。
		/// </summary>
		public List<int> IndexList
		{
			// The getter returns the live list, so edits through it change this index; a null set
			// here makes Depth report 0.
			get { return _indexList; }
			set { _indexList = value; }
		}

		/// <summary>
		/// 配置順リストの階層サイズを取得します。
		/// </summary>
		public int Depth
		{
			get
			{
				if(_indexList == null) return 0;

				// For [2,5] this gives 1, the highest valid depth for the indexer.
				return (_indexList.Count - 1);
			}
		}

		/// <summary>
		/// 配置順リストがからであるかどうかを示す値を取得します。
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				bool ret = true;

				if(0 < _indexList.Count)
					ret = false;

				return ret;
			}
		}

		/// <summary>
		/// 最後の配置順値を取得または設定します。
		/// </summary>
		public int LastIndex
		{
			// Returns -1 for an empty list; for [2,5] it returns 5.
			get
			{
				int ret = -1;

				if(0 < _indexList.Count)
					ret = _indexList[_indexList.Count - 1];

				return ret;
			}
			set
			{
				// Setting on an empty list is ignored rather than adding a value.
				if(0 < _indexList.Count)
					_indexList[_indexList.Count - 1] = value;
			}
		}

		/// <summary>
		/// インデックスを使用してリストの配置順を取得または設定します。
		/// </summary>
		/// <param name="depth">階層の位置を示す値を取得します。</param>
		public int this[int depth]
		{
			get
			{
				// Valid depths run from 0 to Depth; for [2,5], depth 2 throws
				// CollectionOutOfIndexException.
				if(depth < 0 || Depth < depth)
					throw(new CollectionOutOfIndexException(MessageMng.GetExpMessage("E021001")));

				return _indexList[depth];
			}
			set
			{
				if(depth < 0 || Depth < depth)
					throw(new CollectionOutOfIndexException(MessageMng.GetExpMessage("E021001")));

				_indexList[depth] = value;
			}
		}

		/// <summary>
		/// SerializationInfo オブジェクトにこのインスタンスをシリアル化するために必要なデータを設定します。
		/// </summary>
		/// <param name="info">シリアル化するインスタンスデータを保持するオブジェクト。</param>
		/// <param name="context">ストリームのコンテキスト情報。</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
		Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			IDataWriter dataWriter = SerializerFactory.CreateObjectDataWriter(info);

			SerializeData(dataWriter);
		}

		public void SerializeData(IDataWriter dw)
		{
			// 配置順リストを記録

			dw.Write(16711685, _indexList.ToArray());
		}

		public void DeSerializeData(IDataReader dr)
		{
			while(dr.Read())
			{
				// Reading also stops at the first reader error.
				if(dr.HasError) break;
				if(dr.CurrentColumn.ColumnID == 0) break;       // クラスの終了タグなら終了

				// Columns without a value are skipped.
				if(dr.CurrentValue == null) continue;

				switch(dr.CurrentColumn.ColumnID)
				{
					case 16711685:
						{
							// A matching column replaces the whole list instead of appending to
							// it; other column IDs are ignored.
							_indexList.Clear();
							int[] array = dr.CurrentValue.GetIntArrayValue();
							foreach(int dataVal in array) _indexList.Add(dataVal);
							break;
						}
				}
			}
		}

		/// <summary>
		/// リストの終端に指定した配置順値を追加します。 
		/// </summary>
		/// <param name="index">リストの終端に追加する配置順値</param>
		public virtual void AddIndex(int index)
		{
			_indexList.Add(index);
		}

		/// <summary>
		/// このインスタンスの複製を作成します。
		/// </summary>
		/// <returns>clones of this instance.</returns>
		public object Clone()
		{
			// The copy gets its own list, so changes to either index do not affect the other.
			return (new DrawItemIndex(_indexList.ToArray()));
		}

		// 概要: この System.Object が等値かどうかを判断します。

		public override bool Equals(Object obj)
		{
			bool ret = false;

			if(obj is DrawItemIndex)
			{
				DrawItemIndex index = obj as DrawItemIndex;

				// Lists of different length are never equal; two empty lists are equal.
				if(Depth == index.Depth)
				{
					ret = true;

					// For [1,2] against [1,3] the loop stops at depth 1 and returns false.
					for(int i = 0; i <= Depth; i++)
						if(_indexList[i] != index.IndexList[i])
						{
							ret = false;
							break;
						}
				}
			}
			return ret;
		}

		/// <summary>
		/// 既定のハッシュ関数として機能します。
		/// </summary>
		public override int GetHashCode()
		{
			// The hash is computed from the index values, matching the value-based equality.
			int hash = 17;
			if(_indexList != null)
				foreach(int val in _indexList)
					hash = unchecked(hash * 31 + val);
			return hash;
		}

		/// <summary>
		/// このクラスの文字列表現を取得します。
		/// </summary>
		/// <returns>このクラスの文字列表現を含んだ <see cref="String" />。</returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			foreach(int val in _indexList)
			{
				if(0 < builder.Length) builder.Append(",");
				builder.Append(val.ToString());
			}

			// [1,2] renders as "{IndexList=[1,2]}".
			return (string.Format("{{IndexList=[{0}]}}", builder.ToString()));
		}

		/// <summary>
		/// オブジェクトで使用されているリソースをすべて解放します。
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
				// The list is cleared only on an explicit Dispose; the finalizer path just drops
				// the reference.
				if(disposing)
				{
					if(_indexList != null)
						_indexList.Clear();
				}
				// After this, members that read the list directly, such as IsEmpty, cannot be
				// used.
				_indexList = null;
			}
			disposed = true;
		}
	}
}
