/*
 * Checks that the Load scene routes by IsEnding and IsOpening, or to a name given to
 * AppManager.LoadScene, and that the asked name is cleared afterwards.
 */
using UnityEngine;
using Xunit;

public class LoadSceneTests
{
	[Fact]
	public void RoutesToEndingOpeningTopOrTheSceneAskedFor()
	{
		Assert.Equal( "Ending", route( true, true, null ) );
		Assert.Equal( "Opening", route( false, false, null ) );
		Assert.Equal( "Top", route( false, true, null ) );
		Assert.Equal( "X", route( false, true, "X" ) );
		Assert.Null( AppManager.IS.MoveSceneName );
	}

	private static string route( bool isEnding, bool isOpening, string asked )
	{
		Host.User.IsEnding = isEnding;
		Host.User.IsOpening = isOpening;
		if( asked == null ) Application.LoadLevel( "Load" ); else AppManager.IS.LoadScene( asked );
		// Loads apply at the end of a frame, so two frames cover the load of Load and the load it
		// asks for.
		Host.Frames( 2 );
		return Application.loadedLevelName;
	}
}
