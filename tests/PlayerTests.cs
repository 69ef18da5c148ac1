/*
 * Exercises the player in a loaded level: touch-button states, pushing on flat and sloped ground
 * and in the air, jump rules, riding moving ground, deaths, pickups, the goal's save and the
 * rewarded-video respawn. Each test feeds touch, move and tap steps through Run and checks the
 * returned log, the body, animator flags, shown popups and time scale.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	public PlayerTests()
	{
		Level();
	}

	static InputManager.ButtonState State => Find("right").GetComponent<touchButton>().CurrentState;
	static float Facing => Find("player").transform.localScale.x;

	[Fact]
	public void TouchButtonStatesFollowPressAndRelease()
	{
		// A press reads PressedDown on the frame after it and Held on the next; a release likewise
		// passes through Released before None.
		Run("tap right PressDown", "frames");
		Assert.Equal(InputManager.ButtonState.PressedDown, State);
		Run("frames");
		Assert.Equal(InputManager.ButtonState.Held, State);
		Run("tap right Release", "frames");
		Assert.Equal(InputManager.ButtonState.Released, State);
		Run("frames");
		Assert.Equal(InputManager.ButtonState.None, State);
	}

	[Fact]
	public void MovingPushesAlongAFlatFloorAndTurnsBothWays()
	{
		// The button's state is read a frame after the press.
		Run("touch player ground 0 0 0 1", "tap right PressDown", "frames 61");
		// After 61 frames on a flat floor the x velocity is 5 to three decimals.
		Assert.Equal(5, Body.velocity.x, 3);
		Assert.Equal(1, Facing);
		Run("tap right Release", "tap left PressDown", "frames 2");
		Assert.Equal(-1, Facing);
		Run("tap left Release", "tap right PressDown", "frames 2");
		Assert.Equal(1, Facing);
	}

	[Fact]
	public void PushFollowsASlopeAndIsAThirdAlongXInTheAir()
	{
		// With contact normal (-0.6, 0.8) the velocity (4, 3) keeps the speed 5 and lies along the
		// slope, since -0.6*4 + 0.8*3 = 0.
		Run("touch player ground 0 0 -0.6 0.8", "tap right PressDown", "frames 61");
		Assert.Equal(4, Body.velocity.x, 3);
		Assert.Equal(3, Body.velocity.y, 3);
		Run("leave player ground", "frames 60");
		// Off the ground, 60 more frames add 5/3 to x, a third of the flat push, and leave y at 3.
		Assert.Equal(4 + 5f / 3, Body.velocity.x, 3);
		Assert.Equal(3, Body.velocity.y, 3);
	}

	[Fact]
	public void JumpingFromAFloorOnceUntilItIsTouchedAgain()
	{
		string jumped = Run("touch player stone 0 0 0 1", "tap jump PressDown", "frames 5");
		Assert.Equal(1, Count(jumped, "sound player.audioJump"));
		// The jump sets vertical velocity to exactly 11 and sounds once, though the button stays
		// pressed for 5 frames.
		Assert.Equal(11, Body.velocity.y);
		Assert.Equal(1, Count(Run("leave player stone", "touch player stone 0 0 0 1", "frames"), "sound player.audioJump"));
	}

	[Fact]
	public void CeilingAndTwoContactsApartAllowNoJumpButTwoAtOneHeightDo()
	{
		Run("tap jump PressDown");
		// A contact whose normal points down is a ceiling and gives no jump.
		Assert.DoesNotContain("audioJump", Run("touch player ground 0 1 0 -1", "frames 2", "leave player ground"));
		// Two floor contacts 0.3 apart in height block the jump; 0.005 apart they allow it.
		Assert.DoesNotContain("audioJump", Run("touch player ground -0.2 0 0 1 0.2 0.3 0 1", "frames 2", "leave player ground"));
		Assert.Contains("audioJump", Run("touch player ground -0.2 0 0 1 0.2 0.005 0 1", "frames"));
	}

	[Fact]
	public void PlayerRidesTheGroundItTouchesUntilItLeaves()
	{
		Run("touch player ground 0 0 0 1", "move ground 50 0.5");
		// Moving the touched ground up 0.5 carries the player to y 1.5; after leaving, the
		// ground's move down no longer carries it.
		Assert.Equal(1.5, At("player").y, 3);
		Run("leave player ground", "move ground 50 -0.5");
		Assert.Equal(1.5, At("player").y, 3);
	}

	[Fact]
	public void EnemyContactsCostHealthAndTheThirdKills()
	{
		// Touches 31 frames apart each cost health; 32 frames after the third, the death sound
		// plays and isHurt clears.
		string hits = Run("touch player enemy 0 1 -1 0", "frames 31", "leave player enemy", "touch player enemy 0 1 -1 0", "frames 31", "leave player enemy", "touch player enemy 0 1 -1 0");
		Assert.Equal(3, Count(hits, "sound player.audioHit"));
		Assert.True(Anim("player").GetBool("isHurt"));
		Assert.Contains("sound player.audioDie", Run("frames 32"));
		Assert.False(Anim("player").GetBool("isHurt"));
	}

	[Fact]
	public void NoSecondHitWithinHalfASecond()
	{
		// The second touch, 20 frames after the first, is ignored; the third, 35 frames after the
		// first, counts.
		string hits = Run("touch player enemy 0 1 -1 0", "frames 20", "leave player enemy", "touch player enemy 0 1 -1 0", "frames 15", "leave player enemy", "touch player enemy 0 1 -1 0");
		Assert.Equal(2, Count(hits, "sound player.audioHit"));
	}

	[Fact]
	public void EnemyTriggerKillsAtOnceAndLandingOnTheEnemyKillsIt()
	{
		// Landing on the enemy with normal (0, 1) kills it, and it is gone 31 frames later.
		Assert.Contains("sound enemy.audioDie", Run("move player 20 1.5", "touch player enemy 20 1 0 1"));
		Assert.True(Anim("enemy").enabled);
		Run("frames 31");
		Assert.Null(GameObject.Find("enemy"));
		Assert.Contains("sound player.audioDie", Run("touch player bomb", "frames"));
	}

	[Fact]
	public void DeathFreezesThePlayerThenShowsGameOver()
	{
		Run("touch player enemy", "frames");
		Assert.False(Find("player").GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(0, Body.gravityScale);
		Assert.True(Anim("player").GetBool("isDie"));
		// After 121 frames the interstitial runs, the game-over popup shows and time stops.
		Assert.Contains("interstitial game_over", Run("frames 121"));
		Assert.True(Shown("popGO"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ASpikeKillsOnlyWhileGroundIsTouchedToo()
	{
		Assert.DoesNotContain("audioDie", Run("touch player spike 0.5 0.5 -1 0", "frames 2"));
		Assert.Contains("sound player.audioDie", Run("touch player ground 0 0 0 1", "frames"));
	}

	[Fact]
	public void FallingShowsGameOverAtOnce()
	{
		Assert.Contains("interstitial game_over", Run("move player 0 -10", "frames"));
		Assert.True(Shown("popGO"));
		Assert.DoesNotContain("interstitial", Run("frames"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void StarIsTaken()
	{
		Assert.Contains("sound player.audiotakeStar", Run("touch player star", "frames"));
		Assert.Null(GameObject.Find("star"));
	}

	[Fact]
	public void CheckpointPlaysAndLaughsForHalfASecond()
	{
		Assert.Contains("sound player.audioCheckPoint", Run("touch player checkpoint"));
		Assert.True(Anim("checkpoint").enabled);
		Assert.True(Anim("player").GetBool("isLol"));
		Run("frames 31");
		Assert.False(Anim("player").GetBool("isLol"));
	}

	[Fact]
	public void GoalSavesAndLoadsTheNextLevel()
	{
		string won = Run("touch player goal", "frames");
		Assert.Contains("sound player.audioVic", won);
		Assert.Contains("interstitial game_over", won);
		Assert.Contains("scene lv2", won);
		// HasKey shows that the 0 read back was stored, not the value GetInt gives for an absent
		// key.
		Assert.Equal(0, PlayerPrefs.GetInt("ScenceSAVE"));
		Assert.True(PlayerPrefs.HasKey("ScenceSAVE"));
	}

	[Fact]
	public void SaveIsOnlyEverRaised()
	{
		Run("touch player goal", "frames 2", "touch player goal", "frames 2");
		// Winning lv1 then lv2 leaves 1, and winning lv1 again afterwards does not lower it.
		Assert.Equal(1, PlayerPrefs.GetInt("ScenceSAVE"));
		Run("tap ui Home", "frames", "tap menu btnlv1", "frames 2", "touch player goal", "frames");
		Assert.Equal(1, PlayerPrefs.GetInt("ScenceSAVE"));
	}

	[Fact]
	public void AFinishedVideoRespawnsAtTheCheckpoint()
	{
		Run("touch player checkpoint", "touch player enemy", "frames 122", "leave player enemy");
		Assert.True(Shown("popWatch"));
		Assert.Contains("video rewardedVideo finished", Run("tap player showAds"));
		// A finished video puts player and camera at the checkpoint's x of 6 and restores the
		// collider, gravity 3 and time scale.
		Assert.Equal(6, At("player").x);
		Assert.Equal(6, At("camera").x);
		Assert.True(Find("player").GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(3, Body.gravityScale);
		Assert.False(Shown("popWatch"));
		Assert.Equal(1, Time.timeScale);
		Run("touch player ground 6 0 0 1", "tap right PressDown", "frames 3");
		Assert.True(Body.velocity.x > 0);
	}

	[Fact]
	public void ASkippedOrFailedVideoReloadsAndNoneReadyDoesNothing()
	{
		Assert.Contains("scene lv1", Run("ad skipped", "tap player showAds", "frames"));
		Assert.Contains("scene lv1", Run("ad failed", "tap player showAds", "frames"));
		Assert.Equal("", Run("ad none", "tap player showAds", "frames"));
	}
}
