/*
 * Keeps the one user record the game plays with. The first read of IS builds the manager and fills
 * User from UserData.json in persistentDataPath, or makes a fresh record with sound on; then a
 * debug file, if present, overwrites eleven of its fields. Saving takes two steps: SaveUser takes
 * a JSON snapshot of User, and SetHostData writes that snapshot to the file.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// セーブデータの管理クラス
/// </summary>
public class AppDataManager
{
	#region シングルトン
	private static AppDataManager instance;
	/// <summary>
	/// 初回使用時に生成し、セーブデータを読み込む
	/// </summary>
	public static AppDataManager IS
	{
		get
		{
			if( instance == null )
			{
				instance = new AppDataManager();
				// Runs only once, right after construction, so every later reader of IS sees the
				// same User object.
				instance.loadUser();
			}
			return instance;
		}
	}
	#endregion

	#region フィールド
	/// <summary>
	/// ユーザーデータ
	/// </summary>
	public UserDataClass User;
	/// <summary>
	/// SetHostData writes this snapshot, so changes made to User after the last SaveUser do not
	/// reach the file.
	/// </summary>
	private string saveData;//JSON化したセーブデータ
	private string savePath { get { return Path.Combine( Application.persistentDataPath, "UserData.json" ); } }
	#endregion

	/// <summary>
	/// セーブファイルがあれば読み込み、なければ新規ユーザー（サウンドON）。ディバックファイルがあれば上書きする
	/// </summary>
	private void loadUser()
	{
		if( File.Exists( savePath ) )
		{
			User = JsonUtility.FromJson<UserDataClass>( File.ReadAllText( savePath ) );
		}
		else
		{
			User = new UserDataClass();
			User.IsSound = true;
		}

		string debugPath = Path.Combine( Application.persistentDataPath, "debugUserData.json" );
		// When the debug file exists, its values win for the fields below, while IsOpening,
		// IsEnding and IsSound keep their saved values.
		if( !File.Exists( debugPath ) ) return;
		debugUserDataClass debugUser = JsonUtility.FromJson<debugUserDataClass>( File.ReadAllText( debugPath ) );
		User.UserName		= debugUser.debugUserName;
		User.Debt			= ( ulong )debugUser.debugDebt;
		User.RepaymentDebt	= debugUser.debugRepaymentDebt;
		User.HaveMoney		= debugUser.debugHaveMoney;
		User.TotalSales		= debugUser.debugTotalSales;
		User.Day			= debugUser.debugDay;
		User.ShopGrade		= debugUser.debugShopGrade;
		User.BubblePer		= debugUser.debugBubblePer;
		User.MadamPer		= debugUser.debugMadamPer;
		User.PolicePer		= debugUser.debugPolicePer;
		User.LoopCount		= debugUser.debugLoopCount;
	}
	/// <summary>
	/// ユーザーデータをセーブデータにする。trueならすぐにセーブファイルへ書き込む
	/// </summary>
	public void SaveUser( bool isWrite )
	{
		saveData = JsonUtility.ToJson( User );
		if( isWrite ) SetHostData();
	}
	/// <summary>
	/// セーブデータをこの端末（ホスト）のセーブファイルへ書き込む
	/// </summary>
	public void SetHostData()
	{
		File.WriteAllText( savePath, saveData );
	}
}
