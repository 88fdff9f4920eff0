/*
 * Clears audio, then picks the next scene: Ending when IsEnding is set, Opening when IsOpening is
 * false, Top when no pending name exists, otherwise the pending name, which is cleared first.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	void Start() {
		
        MyAudioManager.IS.DestroyAudio();
		
		//移動予定のシーン名を保存しておく
		string sceneName = AppManager.IS.MoveSceneName;
		//値を初期化する
		AppManager.IS.MoveSceneName = null;
		
		//ゲーム終了時にEndingフラグがたっているかどうか
		if( AppDataManager.IS.User.IsEnding == true ){
			Application.LoadLevel("Ending");
			
		}else if( AppDataManager.IS.User.IsOpening == false ){
			Application.LoadLevel("Opening");

		//移動する予定のシーン名が指定されていない場合
		}
		else if( MyMethod.IsEmpty( sceneName ) == true ){
			Application.LoadLevel("Top");
			
		//指定されていればそのシーンへ移動する
		}else{
			Application.LoadLevel( sceneName );
		}
	}
}
