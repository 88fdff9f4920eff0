using UnityEngine;

/// <summary>
/// アプリ全体の管理クラス
/// </summary>
public class AppManager
{
	#region シングルトン
	private static AppManager instance;
	/// <summary>
	/// 初回使用時に生成する
	/// </summary>
	public static AppManager IS
	{
		get
		{
			if( instance == null ) instance = new AppManager();
			return instance;
		}
	}
	#endregion

	#region フィールド
	/// <summary>
	/// Loadシーンの後に移動する予定のシーン名
	/// </summary>
	public string MoveSceneName;
	/// <summary>
	/// ユーザーのBGM音量設定
	/// </summary>
	public float BGMVolume = 1.0f;
	#endregion

	/// <summary>
	/// Loadシーンを経由して指定のシーンへ移動する
	/// </summary>
	public void LoadScene( string sceneName )
	{
		MoveSceneName = sceneName;
		Application.LoadLevel( "Load" );
	}
}
