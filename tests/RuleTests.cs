/*
 * Checks single rules in Level 1: healthMax as the number of hits a goblin takes, which taps fire,
 * and that the pause buttons act only while the game is paused.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void HealthMaxCountsTheHitsAGoblinTakes()
	{
		Run("scene Level 1");
		GameObject goblin = IdleGoblin();
		Script<EnemyAction>(goblin).healthMax = 2;
		Shoot(goblin);
		Assert.False(Script<EnemyAction>(goblin).GetOnDeath());
		Run("wait 0.5");
		Shoot(goblin);
		Assert.True(Script<EnemyAction>(goblin).GetOnDeath());
		Assert.Equal(500, GlobalStatus.score);
	}

	[Fact]
	public void OnlyAShortTapOutsideTheShotDelayAndNotJustAfterResumingFires()
	{
		// A 0.2 s hold does not fire, of two back-to-back taps only the first does, and after 0.5
		// s a tap fires again.
		Run("scene Level 1", "wait 0.1", "tap 1 1 0.2");
		AudioSource gun = Find("Player Input Control").audio;
		Assert.Empty(gun.played);
		Run("tap 1 1", "tap 1 1");
		Assert.Single(gun.played);
		Run("wait 0.5", "tap 1 1");
		Assert.Equal(2, gun.played.Count);
		// A tap just after resuming is ignored, but one made 0.2 s later fires.
		Run("wait 0.5", "key space", "tap 520 20", "tap 1 1");
		Assert.Equal(2, gun.played.Count);
		Run("wait 0.2", "tap 1 1");
		Assert.Equal(3, gun.played.Count);
	}

	[Fact]
	public void PauseButtonsActOnlyWhilePaused()
	{
		Run("scene Level 1", "wait 0.1", "key space", "tap 520 20", "wait 0.2", "tap 280 20", "tap 520 20", "wait 0.1");
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.Single(Find("Pause Resume").audio.played);
		Assert.Empty(Find("Pause Main Menu").audio.played);
		Assert.Equal(1, Time.timeScale);
	}
}
