/*
 * Screen fades: each call creates a new black UISprite at the given depth and a TweenAlpha that
 * moves its alpha from the start value to the end value over the duration, after the delay. Fading
 * in goes from 1 to 0, fading out from 0 to 1.
 */
using UnityEngine;

/// <summary>
/// 画面効果
/// </summary>
public class MyEffect
{
	/// <summary>
	/// 黒画面からのフェードイン
	/// </summary>
	public static void FadeInNGUI( float duration, float delay, int depth )
	{
		fadeNGUI( 1.0f, 0.0f, duration, delay, depth );
	}
	/// <summary>
	/// 黒画面へのフェードアウト
	/// </summary>
	public static void FadeOutNGUI( float duration, float delay, int depth )
	{
		fadeNGUI( 0.0f, 1.0f, duration, delay, depth );
	}
	/// <summary>
	/// 全画面の黒スプライトをその深度に置き、アルファをfromからtoへ変える
	/// </summary>
	private static void fadeNGUI( float from, float to, float duration, float delay, int depth )
	{
		GameObject obj = new GameObject( "Fade" );
		UISprite sprite = obj.AddComponent<UISprite>();
		sprite.color = new Color( 0, 0, 0, from );
		sprite.depth = depth;
		TweenAlpha tween = obj.AddComponent<TweenAlpha>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.delay = delay;
	}
}
