/*
 * Plays the ending in separate example processes, once as a first play (LoopCount 0) and once as a
 * repeat (LoopCount 1), and checks the dialogue, sounds, scenes, shakes and the saved user; a
 * third test taps the button in process while the brain-words background is showing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EmdingSceneTests
{
	[Fact]
	public void FirstScriptPlaysToTheEndSavesAndGoesBackToTop()
	{
		string[] printed = Host.Start( "{\"IsOpening\":true,\"IsEnding\":true,\"LoopCount\":0,\"IsSound\":true}" );
		string[] lines = printed.Where( p => p.StartsWith( "line: " ) ).ToArray();
		// A first play shows 17 lines and three shakes, then saves LoopCount 1, clears IsEnding
		// and leaves Debt at 500000000, the newDebt value the host sets.
		Assert.Equal( 17, lines.Length );
		Assert.Equal( "line: 「…终于一亿元了…」", lines[ 0 ] );
		Assert.Equal( "line: 「还剩5亿元…那么、今天努力营业吧！」", lines[ 16 ] );
		Assert.Equal( new[] { "BGM_op", "BGM_ed", "SE_stop", "BGM_account", "SE_stop2", "BGM_account", "BGM_youki" },
			printed.Where( p => p.StartsWith( "play " ) && p != "play SE_button" ).Select( p => p.Substring( 5 ) ) );
		Assert.Equal( new[] { "scene Load", "scene Ending", "scene Load", "scene Top" }, printed.Where( p => p.StartsWith( "scene " ) ) );
		Assert.Equal( 3, printed.Count( p => p.StartsWith( "shake " ) ) );
		UserDataClass user = Host.LastUser( printed );
		Assert.Equal( ( 500000000UL, 1, false ), ( user.Debt, user.LoopCount, user.IsEnding ) );
	}

	[Fact]
	public void RepeatScriptPlaysToTheEndSavesAndGoesBackToTop()
	{
		string[] printed = Host.Start( "{\"IsOpening\":true,\"IsEnding\":true,\"LoopCount\":1,\"IsSound\":true}" );
		string[] lines = printed.Where( p => p.StartsWith( "line: " ) ).ToArray();
		Assert.Equal( 15, lines.Length );
		Assert.Equal( "line: 「屋久佐先生！我给你带来5亿元了！」", lines[ 0 ] );
		Assert.Equal( "line: 「还剩5亿…加油…」", lines[ 14 ] );
		// printed[^2] is the last line before the final user line, so the repeat run must end on
		// the Top scene.
		Assert.Equal( "scene Top", printed[ ^2 ] );
		Assert.Equal( 2, Host.LastUser( printed ).LoopCount );
	}

	[Fact]
	public void TapWhileTheBrainWordsShowDoesNotAdvance()
	{
		Host.User.LoopCount = 0;
		Application.LoadLevel( "Ending" );
		Host.Frames( 1 );
		// Steps until BrainWordsBg turns active, for at most 1000 frames, then taps once; the
		// button must stay shown and no button sound may play.
		for( int frame = 0; frame < 1000 && !Program.BrainWordsBg.activeSelf; frame++ ) Host.Frames( 1 );
		Host.Log.Clear();
		Program.TapButton.OnClick();
		Host.Frames( 1 );
		Assert.True( Program.TapButton.gameObject.activeInHierarchy );
		Assert.DoesNotContain( "play SE_button", Host.Log );
	}
}
