/*
 * Plays Level 1 through the example's text commands and checks kills and scoring, waves, villager
 * rescues and fights, the crosshair and zoom, pausing, the level's end and game over; Until turns
 * many of the timings into windows of frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ShotGoblinDiesCountsAndIsRemovedAfterItsDeathAnimation()
	{
		Run("scene Level 1");
		GameObject goblin = IdleGoblin();
		Shoot(goblin);
		// The shot scores 500 and updates the slain text within the same commands, before any
		// wait.
		Assert.Equal(500, GlobalStatus.score);
		Assert.Equal("Slain : 1", Text("Slain Count"));
		Run("wait 0.1");
		Assert.Equal("dead2", goblin.animation.playing);
		// The kill is not yet counted in GlobalStatus.enemy while dead2 plays; a second later it
		// is, and the destroyed goblin compares equal to null.
		Assert.Equal(0, GlobalStatus.enemy);
		Run("wait 1");
		Assert.Equal(1, GlobalStatus.enemy);
		Assert.Equal(1, GlobalStatus.enemySlain);
		Assert.True(goblin == null);
	}

	[Fact]
	public void GoblinWavesSpawnInTheirWindowUnderTheCapWalkTheWaypointsAndHurtAtTheGate()
	{
		Run("scene Level 1", "wait 0.9");
		Assert.Empty(Goblins());
		// With no goblin by 0.9 s and one within 0.2 s more, the first spawn falls between about
		// 0.9 and 1.1 s.
		Until(() => Goblins().Length == 1, 0.2f);
		GameObject goblin = Goblins()[0];
		Until(() => goblin.animation.playing == "1h_idle");
		Assert.Contains(goblin.transform.position.x, new[] { -8f, 8f });
		Assert.Equal(60, goblin.transform.position.z);
		Until(() => Time.time > 11.9f);
		Assert.Equal(new[] { "Enemy : 0", "Enemy : 1" }, Goblins().Select(g => g.name));
		// enemyInPlay is checked on every frame until GlobalStatus.enemy becomes 1.
		Until(() =>
		{
			Assert.InRange(GlobalStatus.enemyInPlay, 0, 2);
			return GlobalStatus.enemy == 1;
		});
		// That gate hit leaves 75 health with the status coloured (0.25, 0.75, 0); the fade
		// texture then clears within 0.6 s.
		Assert.Equal("Health : 75", Text("Player Status"));
		Color health = Find("Player Status").guiText.material.color;
		Assert.Equal(new[] { 0.25f, 0.75f, 0f }, new[] { health.r, health.g, health.b });
		Assert.InRange(Gui("Fade Texture").color.a, 0.4f, 0.5f);
		Run("wait 0.6");
		Assert.Equal(0, Gui("Fade Texture").color.a);
	}

	[Fact]
	public void VillagersSpawnFromTheirWaveAndAreRescuedAtTheShelterOnceTheirGoblinIsShot()
	{
		Run("scene Level 1", "wait 4.9");
		Assert.Empty(Villagers());
		Until(() => Villagers().Length == 1, 0.5f);
		GameObject villager = Villagers()[0];
		Until(() => villager.animation.playing == "2h_attack2");
		Shoot(NearestGoblin(villager));
		Until(() => villager == null);
		// 600 is the goblin's 500 plus 100 for the rescue.
		Assert.Equal(600, GlobalStatus.score);
		Assert.Equal(1, GlobalStatus.humanRescue);
		Assert.Equal(1, GlobalStatus.levelRescue);
	}

	[Fact]
	public void GoblinAndVillagerStopToFightAndTheGoblinWalksOnWhenTheVillagerIsShot()
	{
		Run("scene Level 1");
		Until(() => Villagers().Length == 1 && Villagers()[0].animation.playing == "2h_attack2");
		GameObject villager = Villagers()[0];
		GameObject goblin = NearestGoblin(villager);
		Vector3 place = goblin.transform.position;
		Run("wait 2");
		Assert.Equal(place, goblin.transform.position);
		Assert.Contains(goblin.animation.playing, new[] { "2h_attack2", "1h_idle" });
		Shoot(villager);
		// Shooting a villager costs 500, shown as " - 500", and the goblin it held then walks on.
		Assert.Equal(-500, GlobalStatus.score);
		Assert.Equal(" - 500", Text("Score Plus"));
		Run("wait 1.1");
		Assert.True(villager == null);
		Assert.Equal(1, GlobalStatus.humanKill);
		Until(() => goblin.animation.playing == "run", 5);
		Run("wait 0.5");
		Assert.NotEqual(place, goblin.transform.position);
	}

	[Fact]
	public void DragMovesTheCrosshairOnScreenAndATapFiresWithAHitEffectThatGoes()
	{
		Run("scene Level 1", "wait 0.1", "drag 1000 1000");
		// The reset screen is 800 by 480 and the crosshair is 64 pixels square, so drags clamp its
		// inset between 0 and 800 - 64 = 736 across and 480 - 64 = 416 up.
		Assert.Equal(new Rect(736, 416, 64, 64), Gui("Normal Cross Hair").pixelInset);
		Run("drag -2000 -2000");
		Assert.Equal(new Rect(0, 0, 64, 64), Gui("Normal Cross Hair").pixelInset);
		// 368 and 208 are half of 736 and 416, so this drag from the corner centres the crosshair
		// before the tap.
		Run("drag 368 208", "tap 10 10");
		Assert.Equal("shot", Find("Player Input Control").audio.played.Single().name);
		Assert.Single(Named("Hit Effect"));
		Run("wait 0.45");
		Assert.Single(Named("Hit Effect"));
		Run("wait 0.1");
		Assert.Empty(Named("Hit Effect"));
	}

	[Fact]
	public void PinchOrScrollZoomsInAndOutSwappingCrosshairsAndMapDetail()
	{
		Run("scene Level 1", "wait 0.1", "pinch 50");
		Camera camera = Camera.main;
		Assert.Equal(0, Gui("Normal Cross Hair").color.a);
		Assert.Equal(0.3f, Gui("Zoom Cross Hair").color.a);
		Run("wait 0.25");
		Assert.InRange(camera.fieldOfView, 11, 59);
		Run("wait 0.3");
		Assert.Equal(10, camera.fieldOfView);
		Assert.True(Find("Houses").renderer.enabled);
		Assert.False(Find("Houses BillBoard").renderer.enabled);
		float yaw = camera.transform.eulerAngles.y;
		Run("drag 100 0", "wait 0.2");
		Assert.True(camera.transform.eulerAngles.y > yaw);
		Run("pinch -50", "wait 0.6");
		Assert.Equal(60, camera.fieldOfView);
		Assert.Equal(0.3f, Gui("Normal Cross Hair").color.a);
		Assert.Equal(0, Gui("Zoom Cross Hair").color.a);
		Assert.False(Find("Houses").renderer.enabled);
		Assert.True(Find("Houses BillBoard").renderer.enabled);
		Assert.True(Gui("Normal Cross Hair").pixelInset.x > 368);
		Run("scroll 1", "wait 0.6");
		Assert.Equal(10, camera.fieldOfView);
		Run("scroll -1", "wait 0.6");
		Assert.Equal(60, camera.fieldOfView);
	}

	[Fact]
	public void SpacePausesWithTheOverlayResumeGoesOnLeavingPausesAndMainMenuResetsTheRun()
	{
		Run("scene Level 1", "wait 0.5", "key space");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(GUI.drawn, d => d.texture.name == "pause fade");
		Assert.Contains(GUI.drawn, d => d.texture.name == "Pause Text");
		Assert.Equal(440, Gui("Pause Resume").pixelInset.x);
		float time = Time.time;
		// The host multiplies each frame's time by timeScale, so at 0 this 1 s wait leaves
		// Time.time unchanged.
		Run("wait 1");
		Assert.Equal(time, Time.time);
		Run("tap 520 20", "wait 0.034");
		Assert.Equal(1, Time.timeScale);
		// Leaving the app pauses again, and the main menu tap then loads Main Menu within the tap
		// itself, zeroing the score.
		Run("leave");
		Assert.Equal(0, Time.timeScale);
		GlobalStatus.score = 900;
		Run("tap 280 20");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Equal(0, GlobalStatus.score);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheLastScriptedGoblinPaysForVillagersLeftAndBringsTheFinalWaveWhoseEndLoadsTheScore()
	{
		Run("scene Level 1");
		CheckComplete check = Script<CheckComplete>(Find("Check Complete"));
		int rescued = 0, score = 0;
		// Each pass shoots one goblin that is not already dying and records levelRescue and score,
		// so they hold the values from before the end bonus.
		Until(() =>
		{
			ShootAGoblin();
			rescued = GlobalStatus.levelRescue;
			score = GlobalStatus.score;
			return GlobalStatus.enemy == 4;
		}, 60);
		Run("wait 0.034");
		Assert.True(check.GetEnemyComplete());
		// The bonus is 250 points and one rescue for each of the 2 - GlobalStatus.human villagers;
		// with human at 0 that is 500 points and 2 rescues.
		Assert.Equal(score + 250 * (2 - GlobalStatus.human), GlobalStatus.score);
		Assert.Equal(rescued + 2 - GlobalStatus.human, GlobalStatus.levelRescue);
		Run("wait 2.1");
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.Equal(0, Gui("Level Complete").color.a);
		Assert.True(Gui("Huge-Wave").color.a > 0);
		Run("wait 4");
		Assert.Equal("huge wave", Find("Huge-Wave").audio.played.Single().name);
		Until(() =>
		{
			ShootAGoblin();
			return check.GetFinalComplete();
		}, 60);
		Assert.Equal(6, GlobalStatus.enemy);
		Run("wait 0.3");
		Assert.Equal(1, Gui("Level Complete").color.a);
		Assert.Equal(new Vector3(1, 1, 1), Find("Level Complete").transform.localScale);
		Run("wait 0.6");
		Assert.True(Gui("FadeOut").color.a > 0);
		Until(() => Application.loadedLevelName == "Chapter Score", 1);
	}

	/// <summary>
	/// Skips dying goblins so that no shot is spent on one; with none left it does nothing.
	/// </summary>
	static void ShootAGoblin()
	{
		GameObject goblin = Goblins().FirstOrDefault(g => !Script<EnemyAction>(g).GetOnDeath());
		if (goblin != null) Shoot(goblin);
	}

	[Fact]
	public void AtNoHealthTheScreenDarkensTheRunResetsAndRetryReloadsTheLevel()
	{
		Run("scene Level 1");
		Until(() =>
		{
			GameObject fighter = Villagers().FirstOrDefault(v => v.animation.playing == "2h_attack2" && !Script<HumanAction>(v).GetOnDeath());
			if (fighter != null) Shoot(fighter);
			return Text("Player Status") == "Health : 0";
		}, 60);
		// Zero health darkens the screen to 0.5 alpha; 1.1 s later Game Over loads and all three
		// goblin counters are 0.
		Assert.Equal(0.5f, Gui("Fade Texture").color.a);
		Assert.NotEqual(0, GlobalStatus.enemy);
		Run("wait 1.1");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal(0, GlobalStatus.enemy + GlobalStatus.enemyInPlay + GlobalStatus.enemySlain);
		GlobalStatus.score = 300;
		// The retry tap zeroes the score at once and reloads Level 1 about 3 s later.
		Run("tap 400 192");
		Assert.Equal(0, GlobalStatus.score);
		Run("wait 2.9");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Level 1", Application.loadedLevelName);
	}
}
