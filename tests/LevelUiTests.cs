/*
 * Checks a level's pause, resume, escape, replay, home and close controls by the panels they show
 * and the scenes they load.
 */
using Xunit;

public class LevelUiTests : GameTest
{
	public LevelUiTests()
	{
		Level();
	}

	[Fact]
	public void PauseResumeAndEscape()
	{
		Run("tap ui pause");
		Assert.True(Shown("panel"));
		Run("tap ui resume");
		Assert.False(Shown("panel"));
		Run("escape");
		Assert.True(Shown("popPause"));
	}

	[Fact]
	public void ReplayReloadsTheLevelAndHomeTheMenu()
	{
		Assert.Contains("scene lv1", Run("tap ui replay", "frames"));
		Assert.Contains("scene lv0", Run("tap ui Home", "frames"));
	}

	[Fact]
	public void CloseTurnsTheWatchPopupIntoGameOver()
	{
		// A checkpoint touched before the fall makes it show the watch popup, which close then
		// swaps for game over.
		Run("touch player checkpoint", "move player 0 -10", "frames", "tap ui close", "frames");
		Assert.False(Shown("popWatch"));
		Assert.True(Shown("popGO"));
	}
}
