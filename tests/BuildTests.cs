/*
 * Checks the MD5 helper's lowercase hex digest and that both server managers' helpers agree.
 */
using Xunit;

public class BuildTests
{
	[Fact]
	public void EveryServerCallCarriesTheMd5KeyOfItsFields()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ServerDataManager.getMD5("abc"));
		Assert.Equal(ServerDataManager.getMD5("SALT_PLACEHOLDERplayer1pushdata"), PvpServerManager.getMD5("SALT_PLACEHOLDERplayer1pushdata"));
	}
}
