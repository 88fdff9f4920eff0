/// <summary>
/// 汎用メソッド
/// </summary>
public class MyMethod
{
	/// <summary>
	/// 文字列が未設定（nullか空）かどうか
	/// </summary>
	public static bool IsEmpty( string value )
	{
		return string.IsNullOrEmpty( value );
	}
	/// <summary>
	/// 番号が未設定（0）かどうか
	/// </summary>
	public static bool IsEmpty( int value )
	{
		return value == 0;
	}
}
