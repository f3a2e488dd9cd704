using Xunit;

public class LobbyTests : Play
{
	[Fact]
	public void LobbyShowsCoinsAndPlaysMusic()
	{
		Do("pref coin 250", "scene lobby");
		Assert.Equal("250", Text("CoinLabel"));
		Assert.True(Printed("music: bgm"));
	}
}
