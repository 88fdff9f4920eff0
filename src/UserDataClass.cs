/// <summary>
/// ユーザーのセーブデータ
/// </summary>
[System.Serializable]
public class UserDataClass
{
	public string UserName;
	/// <summary>
	/// Debt alone is ulong; the other amounts and counters are int.
	/// </summary>
	public ulong Debt;
	public int RepaymentDebt;
	public int HaveMoney;
	public int TotalSales;
	public int Day;
	public int ShopGrade;
	public int BubblePer;
	public int MadamPer;
	public int PolicePer;
	public int LoopCount;
	/// <summary>
	/// These two flags choose where the Load scene sends the player, as LoadSceneTests checks.
	/// </summary>
	public bool IsOpening;
	public bool IsEnding;
	public bool IsSound;
}
