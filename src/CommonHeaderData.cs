/*
 * Groups four NGUI label references for a header; it holds no logic.
 */
using DG.Tweening;
using UnityEngine;


/// <summary>
/// ヘッダー情報格納メソッド（補助メソッド）
/// </summary>
class CommonHeaderData
{
	public UILabel LabelUserName;
	public UILabel LabelDay;
	public UILabel LabelDebt;
	public UILabel LabelHaveMoney;
}
