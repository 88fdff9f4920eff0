/*
 * Enables or disables every UIButton, inactive ones included; while enabled, each button's onClick
 * list starts with a handler that disables them all on the first tap.
 */
using UnityEngine;

/// <summary>
/// ボタンの管理クラス
/// </summary>
public class MyButtonManager
{
	#region シングルトン
	private static MyButtonManager instance;
	/// <summary>
	/// 初回使用時に生成する
	/// </summary>
	public static MyButtonManager IS
	{
		get
		{
			if( instance == null ) instance = new MyButtonManager();
			return instance;
		}
	}
	#endregion

	/// <summary>
	/// その種類のボタンを使用可能・不可にする
	/// </summary>
	public void SetUseState( bool isUse, MyButtonType buttonType )
	{
		foreach( UIButton button in Object.FindObjectsOfType<UIButton>( true ) )
		{
			button.isEnabled = isUse;
			//タップされたら、次に使用可能にされるまで全ボタンを使用不可にする（連打でステップを飛ばさない）
			EventDelegate.Remove( button.onClick, onTap );
			if( isUse ) button.onClick.Insert( 0, new EventDelegate( onTap ) );
		}
	}
	/// <summary>
	/// タップ時処理
	/// </summary>
	private void onTap()
	{
		SetUseState( false, MyButtonType.All );
	}
}
