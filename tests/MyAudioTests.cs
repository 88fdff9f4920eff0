/*
 * Checks one audio entry against the clips on disk, and the manager's stop by type and clearing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MyAudioTests
{
	[Fact]
	public void EntryLoadsItsClipAndGivesTheLengthOfTheClipItHolds()
	{
		Host.User.IsSound = true;
		AudioSource source = new GameObject( "audio" ).AddComponent<AudioSource>();
		MyAudioClass entry = new MyAudioClass( MyAudioType.SE, "SE_button", source, true );
		entry.setASource( "SE_button", 1, false );
		Assert.Equal( "SE_button", source.clip.name );
		// PlayTime follows the clip held: 0.5 s for SE_button, then 2.0 s once BGM_op replaces it.
		Assert.Equal( 0.5f, entry.PlayTime, 3 );

		entry.setASource( "BGM_op", 1, true );
		Assert.Equal( 2.0f, entry.PlayTime, 3 );

		// With sound off, the source is left with no clip and PlayTime is 0; sound is turned back
		// on because every test here shares this user record.
		Host.User.IsSound = false;
		entry.setASource( "BGM_op", 1, true );
		Assert.Null( source.clip );
		Assert.Equal( 0, entry.PlayTime );
		Host.User.IsSound = true;
	}

	[Fact]
	public void StopByTypeStopsThatTypeOnlyAndDestroyAudioEmptiesTheRegister()
	{
		Host.User.IsSound = true;
		// Clears entries left by earlier tests, since the manager outlives scenes.
		MyAudioManager.IS.DestroyAudio();
		MyAudioManager.IS.SetData( "BGM_op", MyAudioType.Bgm, true, true, 1 );
		MyAudioManager.IS.SetData( "SE_button", MyAudioType.SE, false, true, 1 );
		MyAudioManager.IS.Play( "BGM_op" );
		MyAudioManager.IS.Play( "SE_button" );
		Host.Log.Clear();
		MyAudioManager.IS.Stop( MyAudioType.Bgm );
		Assert.Equal( new[] { "stop BGM_op" }, Host.Log );

		MyAudioManager.IS.DestroyAudio();
		// After DestroyAudio, no AudioSource remains on the manager and Play throws for a removed
		// name.
		Assert.Null( MyAudioManager.IS.GetComponent<AudioSource>() );
		Assert.Throws<KeyNotFoundException>( () => MyAudioManager.IS.Play( "SE_button" ) );
	}
}
