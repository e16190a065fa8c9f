using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ShotGoblinDiesCountsAndIsRemovedAfterItsDeathAnimation()
	{
		Run("scene Level 1");
		Until(() => Named("Enemy :").Any(g => g.animation.playing == "1h_idle"));
		GameObject goblin = Named("Enemy :").First();
		Shoot(goblin);
		Assert.Equal(500, GlobalStatus.score);
		Assert.Equal("Slain : 1", Text("Slain Count"));
		Run("wait 0.1");
		Assert.Equal("dead2", goblin.animation.playing);
		Assert.Equal(0, GlobalStatus.enemy);
		Run("wait 1");
		Assert.Equal(1, GlobalStatus.enemy);
		Assert.Equal(1, GlobalStatus.enemySlain);
		Assert.True(goblin == null);
	}
}
