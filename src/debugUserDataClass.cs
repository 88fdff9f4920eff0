/*
 * Serializable holder of one string and ten integer user fields, named for debug data; it has no
 * behaviour.
 */
using UnityEngine;

[System.Serializable]
class debugUserDataClass
{
	//ディバックファイル用クラス
	public string debugUserName;
	public int debugDebt;
	public int debugRepaymentDebt;
	public int debugHaveMoney;
	public int debugTotalSales;
	public int debugDay;
	public int debugShopGrade;
	public int debugBubblePer;
	public int debugMadamPer;
	public int debugPolicePer;
	public int debugLoopCount;
}
