// NGUI replacement, not NGUI: only the members that src/ and example/ call. Widgets hold their colour,
// labels their text; a button runs its onClick list when tapped while enabled; tweens play while enabled
// and active, and when one ends it disables itself, then runs a copy of its onFinished list; the typewriter
// types its label's text at charsPerSecond, then runs its onFinished list.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color( 1, 1, 1, 1 );
	public int depth;
	public float alpha
	{
		get => color.a;
		set => color.a = value;
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>The host calls it when the player taps the button.</summary>
	public void OnClick()
	{
		if( isEnabled ) EventDelegate.Execute( onClick );
	}
}

public class EventDelegate
{
	public delegate void Callback();
	private readonly Callback callback;

	public EventDelegate( Callback callback ) { this.callback = callback; }

	public static void Set( List<EventDelegate> list, Callback callback )
	{
		list.Clear();
		list.Add( new EventDelegate( callback ) );
	}

	public static bool Remove( List<EventDelegate> list, Callback callback ) => list.RemoveAll( d => d.callback == callback ) > 0;

	public static void Execute( List<EventDelegate> list )
	{
		foreach( EventDelegate d in list.ToArray() ) d.callback();
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1, delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float factor, direction = 1, startTime = -1;

	public void PlayForward() => play( 1 );
	public void PlayReverse() => play( -1 );
	private void play( float towards )
	{
		direction = towards;
		if( !enabled ) startTime = -1;
		enabled = true;
	}

	protected void Update()
	{
		// The delay counts from the first frame played, as in NGUI.
		if( startTime < 0 ) startTime = Time.time + delay;
		if( Time.time < startTime ) return;
		factor = Math.Clamp( factor + direction * Time.deltaTime / duration, 0, 1 );
		Sample( factor );
		if( factor != ( direction > 0 ? 1 : 0 ) ) return;
		enabled = false;
		EventDelegate.Execute( onFinished );
	}

	protected virtual void Sample( float at ) { }
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;
	protected override void Sample( float at ) => GetComponent<UIWidget>().alpha = from + ( to - from ) * at;
}

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private string fullText;
	private float typed;

	protected void OnEnable() { fullText = null; }

	protected void Update()
	{
		UILabel label = GetComponent<UILabel>();
		if( fullText == null )
		{
			fullText = label.text;
			typed = 0;
		}
		if( typed >= fullText.Length ) return;
		typed += charsPerSecond * Time.deltaTime;
		label.text = fullText.Substring( 0, (int)Math.Min( typed, fullText.Length ) );
		if( typed >= fullText.Length ) EventDelegate.Execute( onFinished );
	}
}
