// The host's part, in place of Unity and the player: builds each scene that the scripts name, with the
// objects they look up and the fields set before Awake as a scene file would; runs frames; taps the tap
// button whenever it is shown and usable; prints what happens. Scenes not in this repository load empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static UIButton TapButton;
	public static GameObject BrainWordsBg;
	private static UILabel serifuLabel;
	private static UISprite bossFace, bossHand;
	private static GameObject boss, brainWordsLabel, redFlush;
	private static readonly Dictionary<string, string> seen = new Dictionary<string, string>();

	/// <summary>Takes the save folder (persistentDataPath), loads "Load" and plays until a scene not in the repository.</summary>
	public static int Main( string[] args )
	{
		Directory.CreateDirectory( Application.persistentDataPath = args[ 0 ] );
		Application.HostLog = Console.WriteLine;
		BuildScenes();
		Application.LoadLevel( "Load" );
		for( int frame = 0; frame < 100000; frame++ )
		{
			Frame();
			if( Application.Scenes.ContainsKey( Application.loadedLevelName ) ) continue;
			Console.WriteLine( "user " + JsonUtility.ToJson( AppDataManager.IS.User ) );
			return 0;
		}
		Console.WriteLine( "stuck in " + Application.loadedLevelName );
		return 1;
	}

	/// <summary>One frame, what the player sees of it, and the player's tap.</summary>
	public static void Frame()
	{
		Application.Step();
		watch();
		if( TapButton == null || !TapButton.isEnabled || !TapButton.gameObject.activeInHierarchy ) return;
		TapButton.OnClick();
		watch();
	}

	public static void BuildScenes()
	{
		Application.Scenes[ "Load" ] = () => new GameObject( "LoadScene" ).AddComponent<LoadScene>();
		Application.Scenes[ "Ending" ] = buildEnding;
	}

	private static void buildEnding()
	{
		seen.Clear();
		EmdingScene scene = new GameObject( "EmdingScene" ).AddComponent<EmdingScene>();
		boss = tweened( "bossObj", 1.0f, scene.NextCtrlFlow );
		bossFace = child( boss, "Face" ).AddComponent<UISprite>();
		bossHand = child( boss, "HandR" ).AddComponent<UISprite>();
		GameObject serifu = hidden( "serifuObj" );
		serifuLabel = child( serifu, "LabelSerifu" ).AddComponent<UILabel>();
		TapButton = child( serifu, "BtnTap" ).AddComponent<UIButton>();
		EventDelegate.Set( TapButton.onClick, scene.NextCtrlFlow );
		brainWordsLabel = hidden( "brainWordsLabelObj" );
		brainWordsLabel.AddComponent<UILabel>();
		EventDelegate.Set( brainWordsLabel.AddComponent<TypewriterEffect>().onFinished, scene.NextCtrlFlow );
		BrainWordsBg = tweened( "brainWordsBgObj", 1.0f, scene.NextCtrlFlow );
		redFlush = tweened( "redFlushObj", 0.2f, scene.EndRedFlush );

		var fields = new (string, object)[] { ( "newDebt", 500000000 ), ( "bgObj", new GameObject( "bgObj" ) ), ( "redFlushObj", redFlush ), ( "bossObj", boss ),
			( "serifuObj", serifu ), ( "brainWordsBgObj", BrainWordsBg ), ( "brainWordsLabelObj", brainWordsLabel ) };
		foreach( var (name, value) in fields ) typeof( EmdingScene ).GetField( name, BindingFlags.NonPublic | BindingFlags.Instance ).SetValue( scene, value );
	}

	private static GameObject hidden( string name )
	{
		GameObject obj = new GameObject( name );
		obj.SetActive( false );
		return obj;
	}

	private static GameObject child( GameObject parent, string name )
	{
		GameObject obj = new GameObject( name );
		obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>An inactive sprite with a TweenAlpha from 0 to 1 that calls back when it ends.</summary>
	private static GameObject tweened( string name, float duration, EventDelegate.Callback finished )
	{
		GameObject obj = hidden( name );
		obj.AddComponent<UISprite>().alpha = 0;
		TweenAlpha tween = obj.AddComponent<TweenAlpha>();
		tween.from = 0;
		tween.to = 1;
		tween.duration = duration;
		EventDelegate.Set( tween.onFinished, finished );
		return obj;
	}

	private static void watch()
	{
		if( Application.loadedLevelName != "Ending" ) return;
		show( "line", serifuLabel.text );
		show( "boss", boss.activeSelf ? bossFace.spriteName + ( bossHand.gameObject.activeSelf ? " " + bossHand.spriteName : "" ) : "hidden" );
		show( "brain words", brainWordsLabel.activeSelf ? "shown" : "hidden" );
		show( "brain words background", glow( BrainWordsBg ) );
		show( "red flash", glow( redFlush ) );
	}

	private static string glow( GameObject obj )
	{
		float alpha = obj.GetComponent<UIWidget>().alpha;
		return !obj.activeSelf ? null : alpha >= 1 ? "lit" : alpha <= 0 ? "dark" : null;
	}

	/// <summary>Tells a change of what the player sees; the first look and null (no change) tell nothing.</summary>
	private static void show( string what, string value )
	{
		bool first = !seen.TryGetValue( what, out string was );
		if( !first && ( value == null || value == was ) ) return;
		seen[ what ] = value;
		if( !first ) Application.HostLog( what + ": " + value );
	}
}
