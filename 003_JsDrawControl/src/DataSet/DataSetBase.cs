using System;
using System.Runtime.Serialization;
using JsDrawControl.IO;

namespace JsDrawControl.DataSet
{
	/// <summary>
	/// データセットの基底クラス
	/// </summary>
	/// <remarks>
	/// 変更通知と、項目ID付きのシリアライズ・デシリアライズの流れを受け持ちます。
	/// 各項目の読み書きは派生クラスの OnSerialize / OnDeSerialize で行います。
	/// </remarks>
	[Serializable]
	public abstract class DataSetBase : IDataSet, JsDrawControl.IO.ISerializable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// プロパティ変更イベント
		/// </summary>
		public event DataSetPropertyChanged_EventHandler PropertyChanged;

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ（Initialize の既定値で初期化し、イベントハンドラを設定します）
		/// </summary>
		protected DataSetBase()
		{
			Initialize();
			SetEventHandle();
		}

		/// <summary>
		/// コンストラクタ（既定値で初期化した後、リーダーから復元します）
		/// </summary>
		/// <param name="dataReader">復元に使うリーダー</param>
		protected DataSetBase(IDataReader dataReader)
		{
			Initialize();
			DeSerializeData(dataReader);
			// 復元したデータセットにハンドラを付けるため、デシリアライズの後に設定します。
			SetEventHandle();
		}

		/// <summary>
		/// デシリアライズ用コンストラクタ
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected DataSetBase(SerializationInfo info, StreamingContext context)
			: this(SerializerFactory.CreateObjectDataReader(info))
		{
		}
		#endregion

		#region 派生クラス向け
		/// <summary>
		/// フィールドを既定値で初期化します。
		/// </summary>
		protected abstract void Initialize();

		/// <summary>
		/// 内包するデータセットにイベントハンドラを設定します。
		/// 基底クラスは内包物を持たないため、内包物のある派生クラスだけが実装します。
		/// </summary>
		protected virtual void SetEventHandle()
		{
		}

		/// <summary>
		/// プロパティ変更イベントを発生させます。
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPropertyChanged(DataSetPropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}

		/// <summary>
		/// シリアライズ時に項目を書き込みます。基底クラスには書き込む項目がありません。
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSerialize(SerializeEventArgs e)
		{
		}

		/// <summary>
		/// デシリアライズ時に項目を読み込みます。
		/// 派生クラスが知らない項目IDはここに渡され、読み飛ばされます。
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnDeSerialize(DeSerializeEventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// データセットが図形の範囲に加えるマージンを取得します。
		/// </summary>
		public abstract MarginsF GetMargin();

		#region シリアライズ・デシリアライズ
		/// <summary>
		/// シリアライズ用
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializeData(SerializerFactory.CreateObjectDataWriter(info));
		}

		/// <summary>
		/// データセットを記録します。
		/// </summary>
		/// <param name="dw">記録先のライター</param>
		public virtual void SerializeData(IDataWriter dw)
		{
			OnSerialize(new SerializeEventArgs(dw));
		}

		/// <summary>
		/// データセットを復元します。
		/// </summary>
		/// <param name="dr">復元元のリーダー</param>
		public virtual void DeSerializeData(IDataReader dr)
		{
			// エラー、リーダーの終端、または項目ID 0 (DataEnd) で読込みを終えます。値の無い項目は読み飛ばします。
			while (dr.Read())
			{
				if (dr.HasError) { break; }

				if (dr.CurrentColumn.ColumnID == (int)SerializeDataColumn.DataEnd)
				{//ColumnID無し = END
					return;
				}

				if (dr.CurrentValue != null)
				{
					OnDeSerialize(new DeSerializeEventArgs(dr.CurrentColumn, dr.CurrentValue));
				}
			}
		}
		#endregion
	}
}
