/*
 * Keeps named sounds on one GameObject that survives scene loads. SetData registers each name once
 * with its own AudioSource, Play and Stop act on registered entries, and DestroyAudio stops and
 * removes every source and empties the register so names can be registered again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音声の管理クラス（シーンをまたいで残る）
/// </summary>
public class MyAudioManager : MonoBehaviour
{
	#region シングルトン
	private static MyAudioManager instance;
	/// <summary>
	/// 初回使用時に生成する
	/// </summary>
	public static MyAudioManager IS
	{
		get
		{
			if( instance == null )
			{
				GameObject obj = new GameObject( "MyAudioManager" );
				DontDestroyOnLoad( obj );
				instance = obj.AddComponent<MyAudioManager>();
			}
			return instance;
		}
	}
	#endregion

	private Dictionary<string, MyAudioClass> audioDic = new Dictionary<string, MyAudioClass>();//登録済みの音声

	/// <summary>
	/// 音声を登録する。登録済みの名前はそのまま
	/// </summary>
	public void SetData( string audioName, MyAudioType audioType, bool isLoop, bool isBatch, float volume )
	{
		// A repeated SetData for a held name is ignored, even with a different volume or loop
		// setting.
		if( audioDic.ContainsKey( audioName ) ) return;
		MyAudioClass audio = new MyAudioClass( audioType, audioName, gameObject.AddComponent<AudioSource>(), isBatch );
		audio.setASource( audioName, volume, isLoop );
		audioDic.Add( audioName, audio );
	}
	/// <summary>
	/// 登録済みの音声を再生する
	/// </summary>
	public void Play( string audioName )
	{
		// An unregistered name throws KeyNotFoundException here.
		audioDic[ audioName ].Play();
	}
	/// <summary>
	/// その種類の音声をすべて停止する
	/// </summary>
	public void Stop( MyAudioType audioType )
	{
		foreach( MyAudioClass audio in audioDic.Values )
		{
			if( audio.Type == audioType ) audio.Stop();
		}
	}
	/// <summary>
	/// 登録済みの音声をすべて停止して破棄する
	/// </summary>
	public void DestroyAudio()
	{
		foreach( MyAudioClass audio in audioDic.Values )
		{
			audio.Stop();
			Destroy( audio.ASource );
		}
		audioDic.Clear();
	}
}
