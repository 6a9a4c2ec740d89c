namespace JsDraw
{
	/// <summary>
	/// リスト項目の定義クラス。
	/// </summary>
	public class ListItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="display">表示文字列</param>
		/// <param name="value">テキスト値</param>
		public ListItem(string display, string value)
		{
			// Each constructor fills one value property only. The others keep their defaults:
			// TextValue is null and NumberValue and FloatValue are 0 unless set later.
			this.DisplayString = display;
			this.TextValue = value;
		}
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="display">表示文字列</param>
		/// <param name="value">数値</param>
		public ListItem(string display, int value)
		{
			this.DisplayString = display;
			this.NumberValue = value;
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="display">表示文字列</param>
		/// <param name="value">数値</param>
		public ListItem(string display, float value)
		{
			this.DisplayString = display;
			this.FloatValue = value;
		}
		/// <summary>
		/// 表示文字列を取得または設定する。
		/// </summary>
		public string DisplayString
		{
			get;
			set;
		}
		/// <summary>
		/// 整数値を取得または設定する。
		/// </summary>
		public int NumberValue
		{
			get;
			set;
		}
		/// <summary>
		/// 文字列値を取得または設定する。
		/// </summary>
		public string TextValue
		{
			get;
			set;
		}
		/// <summary>
		/// 実数値を取得または設定する。
		/// </summary>
		public float FloatValue
		{
			get;
			set;
		}
		/// <summary>
		/// 表示文字列を返す。
		/// </summary>
		/// <returns>表示文字列</returns>
		public override string ToString()
		{
			// ComboBox and ListBox display an item through ToString when no DisplayMember is set.
			return this.DisplayString;
		}
	}//ListItem
}
