/// <summary>
/// ボタンの種類
/// </summary>
public enum MyButtonType
{
	All,//読み込まれたシーンの全ボタン
}
