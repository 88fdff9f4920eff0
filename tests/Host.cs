using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>The example's host, in this process (one save folder for all) or started as a user would.</summary>
static class Host
{
	public static readonly List<string> Log = new List<string>();

	static Host()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.HostLog = Log.Add;
		Program.BuildScenes();
	}

	public static UserDataClass User => AppDataManager.IS.User;

	public static void Frames( int count )
	{
		for( int i = 0; i < count; i++ ) Program.Frame();
	}

	/// <summary>Writes the save file (and a debug file if given), runs the start, returns what it printed.</summary>
	public static string[] Start( string user, string debugUser = null )
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText( Path.Combine( folder, "UserData.json" ), user );
		if( debugUser != null ) File.WriteAllText( Path.Combine( folder, "debugUserData.json" ), debugUser );
		var start = new ProcessStartInfo( "dotnet", new[] { Path.Combine( AppContext.BaseDirectory, "example.dll" ), folder } ) { RedirectStandardOutput = true };
		using Process run = Process.Start( start );
		string[] printed = run.StandardOutput.ReadToEnd().Split( '\n', StringSplitOptions.RemoveEmptyEntries );
		run.WaitForExit();
		Assert.Equal( 0, run.ExitCode );
		return printed;
	}

	public static UserDataClass LastUser( string[] printed ) => JsonUtility.FromJson<UserDataClass>( printed.Last().Substring( "user ".Length ) );
}
