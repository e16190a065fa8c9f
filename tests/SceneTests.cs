/*
 * Checks the other scenes: the chapter score screen with and without its end-of-chapter bonus,
 * button and fade transitions, the story and book page flows, the main menu's layout and
 * animations, and the character demo.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	/// <summary>
	/// Gives each level counter the value of its chapter counterpart, so a test can see which of
	/// them get cleared.
	/// </summary>
	static void Totals()
	{
		GlobalStatus.score = 1500;
		GlobalStatus.levelScore = GlobalStatus.chapterScore = 1200;
		GlobalStatus.levelSlain = GlobalStatus.enemySlain = 3;
		GlobalStatus.levelRescue = GlobalStatus.humanRescue = 2;
	}

	[Fact]
	public void ChapterScoreShowsTotalsAndBonusFadingInAndClearsTheCounters()
	{
		Totals();
		Run("scene Chapter Score", "wait 0.1");
		Assert.Equal("Chapter Score :     1200", Text("Chapter Score"));
		Assert.Equal("Enemy Slain :     3", Text("Enemy Slain"));
		Assert.Equal("Villager Rescue :     2", Text("Villager Rescue"));
		// A score of 1500 plus the 500 bonus gives 2000; the chapter line shows chapterScore,
		// which is 1200.
		Assert.Equal("Bonus Score :     500", Text("Bonus Score"));
		Assert.Equal("Result Score :     2000", Text("Result Score"));
		// The result fades in by 1.6 s, and by then all six counters are zero.
		Assert.Equal(0, Find("Result Score").guiText.material.color.a);
		Run("wait 1.5");
		Assert.Equal(1, Find("Result Score").guiText.material.color.a);
		Assert.Equal(0, GlobalStatus.levelScore + GlobalStatus.chapterScore + GlobalStatus.levelSlain + GlobalStatus.enemySlain + GlobalStatus.levelRescue + GlobalStatus.humanRescue);
	}

	[Fact]
	public void WithoutEndChapterTheScoreScreenGivesNoBonusAndKeepsTheChapterCounters()
	{
		Totals();
		Run("scene Chapter Score");
		// This lands before the scene's first frame, when the host sends Start, so the script
		// reads false; the result is then the plain 1500, and only levelScore is cleared.
		Script<CalculatorScore>(Find("Calculator")).endChapter = false;
		Run("wait 0.034");
		Assert.Equal("Bonus Score :", Text("Bonus Score"));
		Assert.Equal("Result Score :     1500", Text("Result Score"));
		Assert.Equal(new[] { 0, 3, 2 }, new[] { GlobalStatus.levelScore, GlobalStatus.enemySlain, GlobalStatus.humanRescue });
	}

	[Fact]
	public void ButtonsLoadTheirScenesAfterTheirWaitOrFadeAndScenesOpenWithAFadeIn()
	{
		Run("scene Main Menu", "tap 10 10", "wait 1.1");
		Assert.Empty(Find("Demo").audio.played);
		// Demo loads between 0.9 and 1.1 s after its button tap; Story later loads between 2.9 and
		// 3.1 s after its own.
		Run("tap 400 96", "wait 0.9");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Demo", Application.loadedLevelName);
		Run("scene Main Menu", "tap 400 192", "wait 2.9");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		// The fade is near opaque on both sides of the scene switch and is clear 2.1 s later.
		Assert.Contains(GUI.drawn, d => d.texture.name == "fade" && d.color.a > 0.9f);
		Run("wait 0.2");
		Assert.Equal("Story", Application.loadedLevelName);
		Assert.Contains(GUI.drawn, d => d.texture.name == "fade" && d.color.a > 0.9f);
		Run("wait 2.1");
		Assert.Contains(GUI.drawn, d => d.texture.name == "fade" && d.color.a == 0);
	}

	[Fact]
	public void StoryTapsTurnPagesWithTheirFlowAndTheLastPageLoadsTheChapterStory()
	{
		Run("scene Story", "tap 1 1", "wait 0.5");
		Assert.Equal(new Vector3(0, 0, 5), Find("Page 1").transform.position);
		// Three taps give one played clip, the page turn, which sends page 1 to x -10 and fades it
		// out.
		Run("wait 0.6", "tap 1 1", "tap 1 1", "wait 0.6");
		Assert.Equal("page turn", Find("Story").audio.played.Single().name);
		Assert.Equal(-10, Find("Page 1").transform.position.x);
		Assert.Equal(0, Find("Page 1").renderer.material.color.a);
		Run("wait 1.5");
		Assert.Equal(new Vector3(0, 0, 4), Find("Page 2").transform.position);
		Assert.Equal(1, Find("Page 2").renderer.material.color.a);
		Run("tap 1 1", "wait 2.1", "tap 1 1");
		Assert.Equal("play", Find("Story").audio.played.Last().name);
		Run("wait 2.9");
		Assert.Equal("Story", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Chapter Story", Application.loadedLevelName);
	}

	[Fact]
	public void BookTapsTurnPagesThenSkipFadesAndPlaySlidesInHighlightedWithItsTexture()
	{
		Run("scene Chapter Story", "tap 720 48", "tap 720 48", "wait 0.6");
		Assert.Single(Find("Next Page").audio.played);
		Assert.NotEqual(0, Find("Page Point 1").transform.eulerAngles.y);
		Assert.Equal(0, Gui("Next Page").color.a);
		Run("wait 2.6");
		Assert.True(Gui("Next Page").color.a > 0);
		Run("tap 720 48", "wait 3.1", "tap 720 48", "wait 3.6");
		// After the later turns, Skip Story fades out and Play slides in to (0.5, 0.1, 0).
		Assert.Equal(0, Gui("Skip Story").color.a);
		Run("wait 0.6");
		Assert.Equal(new Vector3(0.5f, 0.1f, 0), Find("Play").transform.position);
		Assert.Equal("play", Gui("Play").texture.name);
		Assert.True(Gui("Play").color.a > 0.5f);
		Run("tap 720 48", "wait 3.1");
		Assert.Equal(3, Find("Next Page").audio.played.Count);
	}

	[Fact]
	public void MenuPiecesFitTheScreenCrowdCyclesHowlsPlayAndTitlePiecesFadeAndSlide()
	{
		// Set before loading so the menu sizes to 1000 by 600; the board's 600 by 510 inset is
		// centred on its position, with -300 and -255 being half of each.
		Screen.width = 1000;
		Screen.height = 600;
		Run("scene Main Menu", "wait 0.1");
		Assert.Equal(new Rect(0, 0, 1000, 600), Gui("Background").pixelInset);
		Assert.Equal(new Rect(-300, -255, 600, 510), Gui("Board").pixelInset);
		Run("wait 1.1");
		string cheer = Find("Crowd").renderer.material.mainTexture.name;
		Run("wait 1.1");
		Assert.NotEqual(cheer, Find("Crowd").renderer.material.mainTexture.name);
		Run("wait 9");
		Assert.Single(Find("Howls").audio.played);
		// The screen is still 1000 by 600, so the expected heights 250/600 and 80/600 are
		// fractions of its height.
		Run("scene Story", "wait 1.4");
		Assert.Equal(1, Gui("Human Mage").color.a);
		Run("wait 1.2");
		Assert.Equal(0.5f, Gui("Human Mage").color.a);
		Near(new Vector3(0.435f, 250f / 600, 0), Find("Human Mage").transform.position);
		Near(new Vector3(0.4f, 80f / 600, 1), Find("Sword").transform.position);
	}

	[Fact]
	public void DemoCyclesSixCharactersAndMovesThemWithTheAxesAndJump()
	{
		Run("scene Demo", "wait 0.1");
		for (int n = 2; n <= 7; n++)
		{
			Run("click 50 430");
			// For n from 2 to 7, (n - 1) % 6 + 1 gives 2 to 6 and then wraps to 1, with only one
			// character present at a time.
			Assert.Equal("Character " + ((n - 1) % 6 + 1) + "(Clone)", Named("Character").Single().name);
		}
		GameObject character = Named("Character").Single();
		// Vertical 1 plays run and -1 plays back; horizontal 1 plays side and turns the character
		// past 20 degrees of yaw.
		Run("axis Vertical 1", "wait 0.5");
		Assert.Equal("run", character.animation.playing);
		Assert.True(character.transform.position.z > 3);
		Run("axis Vertical -1", "wait 0.5");
		Assert.Equal("back", character.animation.playing);
		Run("axis Vertical 0", "axis Horizontal 1", "wait 0.5");
		Assert.Equal("side", character.animation.playing);
		Assert.True(character.transform.eulerAngles.y > 20);
		Run("axis Horizontal 0", "button Jump 1", "button Jump 0", "wait 0.1");
		Assert.Equal("jump", character.animation.playing);
		Assert.True(character.transform.position.y > 0);
	}
}
