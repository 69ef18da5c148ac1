/*
 * Checks the menu scene against the ScenceSAVE preference and its controls: lock visibility, the
 * banner, the sound switch, the level popup with escape, and the buttons that load a level, rate
 * or open store pages.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void OpeningHidesTheLocksOfTheSaveAndShowsABanner()
	{
		// With a save of 3, lock3 is hidden but lock4 still shows, and the banner line reports
		// position 2.
		PlayerPrefs.SetInt("ScenceSAVE", 3);
		Assert.Contains("banner shown at 2", Run("frames"));
		Assert.False(Shown("lock3"));
		Assert.True(Shown("lock4"));
	}

	[Fact]
	public void NoSaveHidesNoLockAndAnyLargeSaveAllFourteen()
	{
		Run("frames");
		Assert.True(Shown("lock1"));
		PlayerPrefs.SetInt("ScenceSAVE", 20);
		// The larger save is set after the menu has opened, so a trip into lv1 and back brings the
		// menu up again before lock14 is checked.
		Run("tap menu btnlv1", "frames", "tap ui Home", "frames 2");
		Assert.False(Shown("lock14"));
	}

	[Fact]
	public void SoundSwitchMutesAndShowsItsLook()
	{
		Run("frames");
		Assert.True(Shown("soundOn"));
		Run("tap menu Onsound");
		Assert.True(Shown("soundOff"));
		// While muted, a level visit with a star pickup logs no sound lines, and the menu shown
		// afterwards keeps the muted look.
		Assert.DoesNotContain("sound ", Run("tap menu btnlv1", "frames 2", "touch player star", "tap ui Home", "frames 2"));
		Assert.False(Shown("soundOn"));
		Run("tap menu OffSound");
		Assert.True(Shown("soundOn"));
		Assert.False(Shown("soundOff"));
	}

	[Fact]
	public void LevelPopupOpensAndClosesAndEscapeQuitsOnlyWhenClosed()
	{
		Run("frames", "tap menu play");
		Assert.True(Shown("pop"));
		Run("tap menu Cancel");
		Assert.False(Shown("pop"));
		// Escapes while the popup is open close it without quitting; the quit comes only from an
		// escape once it is closed.
		Assert.DoesNotContain("quit", Run("tap menu play", "escape 2"));
		Assert.False(Shown("pop"));
		Assert.Contains("quit", Run("escape"));
	}

	[Fact]
	public void FirstLevelButtonLoadsLv1()
	{
		Assert.Contains("scene lv1", Run("tap menu btnlv1", "frames"));
	}

	[Fact]
	public void RateAsksTheSdk()
	{
		Assert.Equal("rate game\n", Run("tap menu Rate"));
	}

	[Fact]
	public void MoreGamesOpenTheirStorePages()
	{
		string opened = Run("tap menu moreGame1", "tap menu moreGame2", "tap menu moreGame3");
		foreach (var game in new[] { "first", "second", "third" })
			Assert.Equal(1, Count(opened, "open https://play.google.com/store/apps/details?id=com.example.moregame." + game));
	}
}
