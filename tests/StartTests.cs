// Jobs 1 to 7: start and app.
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootLoadsTheMainMenuAndCountsTheLaunch()
	{
		Boot();
		Assert.Null(Shown("Loading Group"));
		Assert.NotNull(Shown("Main Menu Panel/Play"));
		Assert.Equal(1, EncPlayerPrefs.GetInt("LaunchCount"));
		Assert.False(PlayerPrefs.HasKey("LaunchCount"));
		Assert.True(Printed("[store] restore transactions"));
		Assert.True(Printed("[ad] location sessionStart"));
		Assert.Equal(1, RateItHandler.bootupCount);
	}
}
