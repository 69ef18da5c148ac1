/*
 * Checks the level objects that the example builds in lv1 by running frames, moving objects and
 * reporting contacts through the command entry, then reading positions, angles, animators and the
 * beam. The constructor loads lv1, and its second frame already runs Update, so a test's first
 * "frames n" ends n + 1 frames in, at 1/60 s each.
 */
using UnityEngine;
using Xunit;

public class LevelObjectTests : GameTest
{
	public LevelObjectTests()
	{
		Level();
	}

	static Vector3 BeamEnd => Find("laser").GetComponent<LineRenderer>().GetPosition(1);

	[Fact]
	public void EnemyPatrolsRollingAndTurnsAtEachEnd()
	{
		// The example's enemy starts at x 20 between 18 and 22, at 2 a second, rolling 5 degrees a frame.
		Run("frames 29");
		// Thirty frames in all: 20 - 30 × 2/60 = 19, and 30 × -5 degrees = -150.
		Assert.Equal(19, At("enemy").x, 3);
		Assert.Equal(-150, Angle("enemy"), 1);
		Run("frames 40");
		// It reached 18 at frame 60 and turned.
		Assert.Equal(-1, Find("enemy").transform.localScale.x);
		Assert.True(At("enemy").x > 18);
		Run("frames 125");
		// From 18 to 22 takes 120 more frames, so it turned back by frame 180.
		Assert.Equal(1, Find("enemy").transform.localScale.x);
	}

	[Fact]
	public void BombHomesOnANearPlayerAndBlowsUp()
	{
		Run("frames 10");
		float x = At("bomb").x;
		Assert.True(x < 30);
		Run("move player 26 0.5", "frames 60");
		Assert.Equal(x - 1, At("bomb").x, 3);
		Run("frames 302");
		Assert.True(Anim("bomb").enabled);
		Run("frames 151");
		Assert.Null(GameObject.Find("bomb"));
	}

	[Fact]
	public void BombLandedOnGoesAfterTwoAndAHalfSeconds()
	{
		// 149 frames is under 2.5 s at 1/60 each; 151 is past it.
		Run("move player 30 1.5", "touch player bomb 30 1 0 1", "frames 149");
		Assert.NotNull(GameObject.Find("bomb"));
		Run("frames 2");
		Assert.Null(GameObject.Find("bomb"));
	}

	[Fact]
	public void SwitchSinksWhilePressedMovingTheRopeAndTurningTheLaze()
	{
		Run("touch player switch", "frames 30");
		Assert.Equal(-0.3, At("switch").y, 3);
		Assert.Equal(3.5, At("rope").y, 3);
		Assert.Equal(-90, Angle("laze"), 1);
		Run("leave player switch", "frames 30");
		Assert.Equal(3, At("rope").y, 3);
	}

	[Fact]
	public void GunSwitchPutsRopePos2OnRopePos1WhilePressedAndOnPosWhenReleased()
	{
		Run("touch stone gunSwitch", "frames");
		// Vector3 == allows a difference under 1e-5.
		Assert.True(At("gunSwitch.RopePos2") == At("gunSwitch.RopePos1"));
		Run("leave stone gunSwitch", "frames");
		Assert.True(At("gunSwitch.RopePos2") == At("gunSwitch.pos"));
	}

	[Fact]
	public void SpikeMovesUpAndDownBetweenItsPoints()
	{
		// From 0.5 to 2 at 1.5 a second.
		Run("frames 30");
		// 0.5 + 30 × 1.5/60 = 1.25; after 70 frames it reached 2 at frame 60 and came back 0.25.
		Assert.Equal(1.25, At("spike").y, 3);
		Run("frames 40");
		Assert.Equal(1.75, At("spike").y, 3);
	}

	[Fact]
	public void BossSpikeStopsAtPos2()
	{
		Run("frames 30");
		Assert.Equal(0.5, At("bossSpike").y, 3);
	}

	[Fact]
	public void LaserSweepsAndItsBeamTurnsWithIt()
	{
		// 20 degrees a second toward -20, then back toward 20.
		Run("frames 29");
		// 30 frames at 20 degrees a second is -10; by frame 60 it is at -20, and 60 frames back
		// bring it to 0.
		Assert.Equal(-10, Angle("gun"), 1);
		Assert.Equal(0, BeamEnd.y, 3);
		Assert.True(BeamEnd.x < 69.5);
		Assert.True(Shown("spark") && At("spark") == BeamEnd && Angle("spark") == 0);
		Run("frames 90");
		Assert.Equal(0, Angle("gun"), 0);
	}

	[Fact]
	public void LaserBeamStopsAtAStoneKillsThePlayerAndPassesAStar()
	{
		Run("move stone 70 1", "frames");
		// The stone's box, 1 high at y 1, has its top at 1.5.
		Assert.Equal(1.5, BeamEnd.y, 3);
		Assert.Equal(90, Angle("spark"), 1);
		Run("move stone 50 0.5", "move star 70 1", "frames");
		Assert.True(BeamEnd == At("gun.pos2"));
		Assert.False(Shown("spark"));
		Assert.Contains("sound player.audioDie", Run("move player 70 2", "frames 2"));
	}

	[Fact]
	public void SwingSendsItsRopeDownWhileRiddenAndKeepsItsPoints()
	{
		Run("move player 80 1.5", "touch player swing 80 1 0 1", "move swing 80 3", "frames 30");
		Assert.Equal(-0.5, At("swing.pos2").y, 3);
		Assert.Equal(4, At("swingRope").y, 3);
		Run("leave swing player", "frames 30");
		Assert.Equal(3.5, At("swingRope").y, 3);
	}

	[Fact]
	public void BeltTextureScrollsWithTime()
	{
		Run("frames 30");
		Assert.Equal(Time.time * 0.5f, Find("belt").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 4);
	}

	[Fact]
	public void BeltPushesWhatTouchesItAlongX()
	{
		Run("touch stone belt 50 0 0 1", "frames 60");
		Assert.Equal(52 + 2f / 60, At("stone").x, 3);
	}
}
