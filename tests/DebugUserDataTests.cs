/*
 * Runs the example with both a save file and a debug file, then checks that the debug values
 * replace the saved ones, for example a saved Debt of 7 becomes 300000000, in the user printed at
 * the end.
 */
using Xunit;

public class DebugUserDataTests
{
	[Fact]
	public void DebugFileSetsTheUsersValues()
	{
		string[] printed = Host.Start( "{\"IsOpening\":true,\"IsEnding\":false,\"Debt\":7,\"IsSound\":true}",
			"{\"debugUserName\":\"test\",\"debugDebt\":300000000,\"debugDay\":12,\"debugLoopCount\":1,\"debugHaveMoney\":5}" );
		UserDataClass user = Host.LastUser( printed );
		Assert.Equal( ( "test", 300000000UL, 12, 1, 5 ), ( user.UserName, user.Debt, user.Day, user.LoopCount, user.HaveMoney ) );
	}
}
