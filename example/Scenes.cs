// Builds each scene of the game from code, as the engine's scene files would: the objects, names,
// tags, components and field values that the scripts look up or reference. Art and sound are
// blank placeholders (named, empty textures and clips).
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The names registered here must match the scene strings the builders hand to LoadScreen,
	/// ChangeScene, CheckComplete and PlayerStatus, such as "Chapter Story" or "Game Over".
	/// </summary>
	public static void Register()
	{
		Add("Main Menu", MainMenu);
		Add("Story", Story);
		Add("Chapter Story", ChapterStory);
		Add("Level 1", Level1);
		Add("Chapter Score", ChapterScore);
		Add("Game Over", GameOver);
		Add("Demo", Demo);
	}

	static void Add(string name, Action build)
	{
		// The wrapper prints "scene <name>" before building, so the output marks each load.
		EngineHost.Register(name, () => { Console.WriteLine("scene " + name); build(); });
	}

	/// <summary>
	/// The position is set before the parent. Because the Transform parent setter keeps the world
	/// position, x, y and z are world coordinates even for children.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static Texture2D Tex(string name) { return new Texture2D { name = name }; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	// A GUITexture centred on the object's viewport position.
	static GameObject Gui(GameObject go, float width, float height, float alpha = 0.5f)
	{
		// The object's x and y are viewport fractions, and the inset centres the rect on them. A
		// 160 by 60 button at (0.5, 0.4) on 800 by 480 covers x 320 to 480 and y 162 to 222.
		GUITexture g = go.AddComponent<GUITexture>();
		g.texture = Tex(go.name);
		g.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		g.color = new Color(0.5f, 0.5f, 0.5f, alpha);
		return go;
	}

	static GameObject Button(string name, float x, float y, float width = 160, float height = 60)
	{
		GameObject go = Gui(Obj(name, x, y), width, height);
		go.AddComponent<AudioSource>();
		return go;
	}

	static GameObject Text(string name, float x, float y, string text)
	{
		GameObject go = Obj(name, x, y);
		go.AddComponent<GUIText>().text = text;
		return go;
	}

	/// <summary>
	/// Values are alternating key and value pairs for iTween.Hash, such as "alpha", 0f, "time",
	/// 0.5f. The tween is stored under name in tweenName.
	/// </summary>
	static void Tween(GameObject go, string name, string type, params object[] values)
	{
		iTweenEvent e = go.AddComponent<iTweenEvent>();
		e.tweenName = name;
		e.type = type;
		e.values = iTween.Hash(values);
	}

	static void Loader(GameObject go, string nextScene)
	{
		LoadScreen load = go.AddComponent<LoadScreen>();
		load.nextScene = nextScene;
		load.fadeTexture = Tex("fade");
	}

	static void SceneButton(GameObject go, string sceneName)
	{
		ChangeScene change = go.AddComponent<ChangeScene>();
		change.sceneName = sceneName;
		change.soundEffect = Clip("click");
	}

	static void MainMenu()
	{
		// A zero-size inset gives an empty rect, so clicks never hit the background or the board.
		Gui(Obj("Background"), 0, 0, 1).AddComponent<BGTransform>();
		Gui(Obj("Board", 0.5f, 0.5f), 0, 0, 1).AddComponent<BoardTransform>();
		Obj("Reset Score").AddComponent<ResetScore>();
		GameObject crowd = Obj("Crowd", 0, 0, 20);
		crowd.AddComponent<Renderer>();
		crowd.AddComponent<CheerTexture>().cheerTexture = new[] { Tex("cheer 1"), Tex("cheer 2"), Tex("cheer 3") };
		GameObject howls = Obj("Howls");
		howls.AddComponent<AudioSource>();
		howls.AddComponent<HowlSound>().howlSound = new[] { Clip("howl 1"), Clip("howl 2") };
		// Play carries both a LoadScreen bound to "Story" and a ChangeToScene. Demo instead gets
		// ChangeScene bound straight to "Demo".
		GameObject play = Button("Play", 0.5f, 0.4f);
		Loader(play, "Story");
		play.AddComponent<ChangeToScene>().soundEffect = Clip("click");
		SceneButton(Button("Demo", 0.5f, 0.2f), "Demo");
	}

	static void Story()
	{
		GameObject story = Obj("Story");
		story.AddComponent<AudioSource>();
		Loader(story, "Chapter Story");
		Transform[] pages = new Transform[3];
		// Only the first page starts opaque; the others start at alpha 0. The pages sit at z 5, 6
		// and 7, and ComeIn moves each one to z 4.
		for (int i = 0; i < pages.Length; i++)
		{
			GameObject page = Obj("Page " + (i + 1), 0, 0, 5 + i);
			page.AddComponent<Renderer>().material.color = new Color(1, 1, 1, i == 0 ? 1 : 0);
			page.AddComponent<PageStory>().PageTexture = Tex("page " + (i + 1));
			StoryFlow flow = page.AddComponent<StoryFlow>();
			// StoryFlow gets the tween names ComeIn then ShowUp, paired index by index with delays
			// of 1 and 0.5 seconds.
			flow.iTweenNameFlow = new[] { "ComeIn", "ShowUp" };
			flow.delayBetweenFlow = new[] { 1f, 0.5f };
			Tween(page, "FadeOut", "FadeTo", "alpha", 0f, "time", 0.5f);
			// MoveOut keeps the page's own depth of 5 + i and changes only x.
			Tween(page, "MoveOut", "MoveTo", "position", new Vector3(-10, 0, 5 + i), "time", 0.5f);
			Tween(page, "ComeIn", "MoveTo", "position", new Vector3(0, 0, 4), "time", 1f, "easetype", "easeOutQuad");
			Tween(page, "ShowUp", "FadeTo", "alpha", 1f, "time", 0.5f);
			pages[i] = page.transform;
		}
		StoryScript script = story.AddComponent<StoryScript>();
		// The pages are stored in creation order.
		script.storyBook = pages;
		script.soundChangePage = Clip("page turn");
		script.soundPlay = Clip("play");
		script.firstDelay = 1;
		Gui(Obj("Human Mage", 0.5f, 0.6f), 128, 128, 1).AddComponent<HumanMageFade>();
		SwordMovement sword = Gui(Obj("Sword"), 256, 64, 1).AddComponent<SwordMovement>();
		sword.startPositionX = -0.5f;
		sword.startPositionY = 0.15f;
	}

	static void ChapterStory()
	{
		Transform[] points = new Transform[3];
		for (int i = 0; i < points.Length; i++)
		{
			GameObject point = Obj("Page Point " + (i + 1), 0, 0, 2);
			// With the Rigidbody stub, a drag of 1 keeps spin times (1 - dt) per step, which is
			// 29/30 at a thirtieth of a second.
			point.AddComponent<Rigidbody>().angularDrag = 1;
			points[i] = point.transform;
		}
		GameObject next = Button("Next Page", 0.9f, 0.1f, 96, 48);
		NextStory story = next.AddComponent<NextStory>();
		// pageAmount is tied to the array length, so the two cannot disagree.
		story.pageAmount = points.Length;
		story.pageRotationPoint = points;
		story.soundEffect = Clip("page turn");
		Tween(next, "FadeIn", "FadeTo", "alpha", 0.5f, "time", 0.5f);
		Tween(next, "FadeOut", "FadeTo", "alpha", 0f, "time", 0.5f);
		GameObject skip = Button("Skip Story", 0.1f, 0.1f, 96, 48);
		SceneButton(skip, "Level 1");
		Tween(skip, "FadeOut", "FadeTo", "alpha", 0f, "time", 0.5f);
		// At x 1.2 the 128-wide rect starts at 960 - 64 = 896, past the 800-pixel screen. The
		// button cannot be clicked until MoveIn brings it to 0.5.
		GameObject play = Button("Play", 1.2f, 0.1f, 128, 48);
		SceneButton(play, "Level 1");
		// Nothing in the scripts calls ChangeToPlay: the MoveIn tween calls it when it ends.
		Tween(play, "MoveIn", "MoveTo", "position", new Vector3(0.5f, 0.1f, 0), "time", 0.5f, "oncomplete", "ChangeToPlay");
		Tween(play, "Highlight", "FadeTo", "alpha", 1f, "time", 0.5f);
		play.AddComponent<NextToPlay>().playTexture = Tex("play");
	}

	static Transform Point(string name, Transform path, float x, float z, bool finish = false)
	{
		GameObject point = Obj(name, x, 0, z, path);
		WayPointStatus status = point.AddComponent<WayPointStatus>();
		status.finishPoint = finish;
		// An unlinked point keeps an empty array, which leaves it with no next point.
		status.connectionWayPoint = new Transform[0];
		return point.transform;
	}

	/// <summary>
	/// Link replaces the connection list rather than adding to it.
	/// </summary>
	static void Link(Transform from, params Transform[] to)
	{
		((WayPointStatus)from.GetComponent(typeof(WayPointStatus))).connectionWayPoint = to;
	}

	// A character prefab: body collider, animation, and a child with the trigger that starts fights.
	static GameObject Character(string name, string tag, string triggerTag, Type fightCollider)
	{
		GameObject body = Obj(name, 0, 0, 0, null, tag);
		// The body sphere is solid, so Physics.Raycast can hit it. The radius-3 child below is a
		// trigger, which Raycast skips.
		body.AddComponent<Collider>().radius = 1.5f;
		body.AddComponent<Animation>();
		GameObject trigger = Obj(name + " Trigger", 0, 0, 0, body.transform, triggerTag);
		Collider sphere = trigger.AddComponent<Collider>();
		sphere.radius = 3;
		sphere.isTrigger = true;
		trigger.AddComponent(fightCollider);
		return body;
	}

	static void Level1()
	{
		CheckComplete check = Obj("Check Complete").AddComponent<CheckComplete>();
		check.thisGameLevel = 1;
		check.nextLevel = "Chapter Score";
		GameObject status = Text("Player Status", 0.02f, 0.95f, "Health : ");
		status.AddComponent<AudioSource>();
		PlayerStatus player = status.AddComponent<PlayerStatus>();
		player.gameOverScene = "Game Over";
		player.onDamageSound = Clip("hurt");
		Text("Score", 0.4f, 0.95f, "").AddComponent<Score>();
		Text("Score Plus", 0.55f, 0.95f, "");
		Text("Slain Count", 0.75f, 0.95f, "Slain : ").AddComponent<SlainCount>();

		// Goblins walk from the hills towards the camera; the last digit of each path's name is
		// its step, which EnemyAction reads.
		Transform g1 = Obj("Goblin Path 1").transform, g2 = Obj("Goblin Path 2").transform, g3 = Obj("Goblin Path 3").transform, g4 = Obj("Goblin Path 4").transform;
		// Goblins start on either hill at z 60 and reach the field at z 40. Both branches then
		// merge at the well at z 22 and end at the gate at z 8, the finish point.
		Transform leftHill = Point("Left Hill", g1, -8, 60), rightHill = Point("Right Hill", g1, 8, 60);
		Transform leftField = Point("Left Field", g2, -8, 40), rightField = Point("Right Field", g2, 8, 40);
		Transform well = Point("Well", g3, 0, 22), gate = Point("Gate", g4, 0, 8, true);
		Link(leftHill, leftField);
		Link(rightHill, rightField);
		Link(leftField, well);
		Link(rightField, well);
		Link(well, gate);
		// Villagers cross the goblins' path on their way to the shelter.
		Transform v1 = Obj("Village Path 1").transform, v2 = Obj("Village Path 2").transform, v3 = Obj("Village Path 3").transform;
		// Villagers go from the barn to the square at z 24, then to the shelter, the finish point.
		Transform barn = Point("Barn", v1, -8, 35), square = Point("Square", v2, 2, 24), shelter = Point("Shelter", v3, 24, 20, true);
		Link(barn, square);
		Link(square, shelter);

		GameObject goblin = Character("Goblin", "Enemy", "GoblinTrigger", typeof(EnemyFightCollider));
		goblin.AddComponent<AudioSource>();
		goblin.AddComponent<EnemyAction>().deadSound = new[] { Clip("goblin death 1"), Clip("goblin death 2") };
		EnemyInitialize enemies = Obj("Enemy Initialize").AddComponent<EnemyInitialize>();
		// Each initializer gets the transform returned by EngineHost.Prefab for the character
		// built just above, not the character itself.
		enemies.enemyPrefab = new[] { EngineHost.Prefab(goblin).transform };
		enemies.pawnPoint = new[] { Obj("Goblin Camp", 0, 0, 80).transform };
		enemies.firstPoint = new[] { leftHill, rightHill };
		GameObject villager = Character("Villager", "Human", "HumanTrigger", typeof(HumanFightCollider));
		villager.AddComponent<HumanAction>().deadSound = Clip("villager death");
		HumanInitialize humans = Obj("Human Initialize").AddComponent<HumanInitialize>();
		humans.humanPrefab = new[] { EngineHost.Prefab(villager).transform };
		humans.humanSpeed = 5;
		humans.pawnPoint = new[] { Obj("Village", -30, 0, 36).transform };
		humans.firstPoint = new[] { barn };

		// The MainCamera tag is what Camera.main searches for. The camera sits 8 up and 12 back,
		// pitched down 15 degrees.
		GameObject camera = Obj("Main Camera", 0, 8, -12, null, "MainCamera");
		camera.transform.eulerAngles = new Vector3(15, 0, 0);
		camera.AddComponent<Camera>();
		Rigidbody body = camera.AddComponent<Rigidbody>();
		// With freezeRotation set, the Rigidbody stub ignores AddTorque and clears any spin on
		// each step.
		body.freezeRotation = true;
		body.angularDrag = 5;
		// A sphere of radius 1000 centred at y -1001 has its top at y -1, so near the origin it
		// acts as a floor for raycasts.
		Obj("Ground", 0, -1001, 0).AddComponent<Collider>().radius = 1000;
		// The normal cross hair starts faint at alpha 0.3. The zoom cross hair below starts
		// invisible at alpha 0.
		Gui(Obj("Normal Cross Hair"), 64, 64, 0.3f).AddComponent<NormalCrossHair>();
		Gui(Obj("Zoom Cross Hair", 0.5f, 0.5f), 480, 480, 0).AddComponent<ZoomCrossHair>();
		GameObject hit = Obj("Hit Effect");
		hit.AddComponent<Renderer>();
		hit.AddComponent<HitEffect>();
		GameObject input = Obj("Player Input Control");
		input.AddComponent<AudioSource>();
		PlayerInputControl control = input.AddComponent<PlayerInputControl>();
		control.hitEffect = EngineHost.Prefab(hit).transform;
		control.fireSoundEffect = Clip("shot");

		// The pause overlay has zero size and alpha 0; the pause buttons below differ only in
		// positionX, 0.25 or 0.55.
		Gui(Obj("Pause Game"), 0, 0, 0).AddComponent<PauseGame>().fadeTexture = Tex("pause fade");
		Gui(Obj("Pause Text"), 256, 64).AddComponent<PauseText>();
		GameObject menu = Button("Pause Main Menu", 0, 0);
		menu.AddComponent<PauseMenu>().positionX = 0.25f;
		ChangeSceneOnGame quit = menu.AddComponent<ChangeSceneOnGame>();
		quit.sceneName = "Main Menu";
		quit.soundEffect = Clip("click");
		GameObject resume = Button("Pause Resume", 0, 0);
		resume.AddComponent<PauseMenu>().positionX = 0.55f;
		resume.AddComponent<ResumeGame>().soundEffect = Clip("click");
		// The first fade keeps FadeTexture's defaults. FadeOut is set to go from 0 to 1 in a
		// quarter second.
		Gui(Obj("Fade Texture"), 0, 0, 0).AddComponent<FadeTexture>();
		FadeTexture fadeOut = Gui(Obj("FadeOut"), 0, 0, 0).AddComponent<FadeTexture>();
		fadeOut.fadeFrom = 0;
		fadeOut.fadeTo = 1;
		fadeOut.fadeTime = 0.25f;
		foreach (string banner in new[] { "Level Complete", "Huge-Wave" })
		{
			// Each banner starts at a fifth of its size and invisible. Only Huge-Wave delays its
			// FadeOut by 2 seconds and carries a clip.
			GameObject go = Gui(Obj(banner, 0.5f, 0.6f), 400, 100, 0);
			go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			Tween(go, "ScaleIn", "ScaleTo", "scale", new Vector3(1, 1, 1), "time", 0.25f);
			Tween(go, "FadeIn", "FadeTo", "alpha", 1f, "time", 0.25f);
			Tween(go, "FadeOut", "FadeTo", "alpha", 0f, "time", 0.25f, "delay", banner == "Huge-Wave" ? 2f : 0f);
			if (banner == "Huge-Wave") go.AddComponent<AudioSource>().clip = Clip("huge wave");
		}
		Transform map = Obj("Map 1").transform, billboards = Obj("Map 1 BillBoard").transform;
		foreach (string piece in new[] { "Houses", "Trees" })
		{
			// The 3D map pieces are hidden and their billboard twins are shown.
			Obj(piece, 0, 0, 30, map).AddComponent<Renderer>().enabled = false;
			Obj(piece + " BillBoard", 0, 0, 30, billboards).AddComponent<Renderer>();
		}
	}

	static void ChapterScore()
	{
		Obj("Calculator").AddComponent<CalculatorScore>().endChapter = true;
		string[] labels = { "Chapter Score", "Enemy Slain", "Villager Rescue", "Bonus Score", "Result Score" };
		// Label rows step down by 0.12, landing at y 0.8, 0.68, 0.56, 0.44 and 0.32.
		for (int i = 0; i < labels.Length; i++) Text(labels[i], 0.3f, 0.8f - 0.12f * i, labels[i] + " :").AddComponent<ScoreFadeIn>();
		GameObject next = Button("Next", 0.85f, 0.1f, 128, 48);
		Loader(next, "Main Menu");
		next.AddComponent<ChangeToScene>().soundEffect = Clip("click");
	}

	static void GameOver()
	{
		GameObject retry = Button("Retry", 0.5f, 0.4f);
		// Retry's LoadScreen gets an empty scene name.
		Loader(retry, "");
		RetryScript script = retry.AddComponent<RetryScript>();
		script.soundEffect = Clip("click");
		script.normalFadeTexture = Tex("fade");
		SceneButton(Button("Menu", 0.5f, 0.2f), "Main Menu");
	}

	static void Demo()
	{
		DemoScript demo = Obj("Demo").AddComponent<DemoScript>();
		GameObject[] characters = new GameObject[6];
		// All six characters are built the same way: a CharacterController, an Animation and a
		// GuardianScript. Each one is passed through EngineHost.Prefab before DemoScript receives
		// it.
		for (int i = 0; i < characters.Length; i++)
		{
			GameObject character = Obj("Character " + (i + 1));
			character.AddComponent<CharacterController>();
			character.AddComponent<Animation>();
			character.AddComponent<GuardianScript>();
			characters[i] = EngineHost.Prefab(character);
		}
		demo.Character1 = characters[0];
		demo.Character2 = characters[1];
		demo.Character3 = characters[2];
		demo.Character4 = characters[3];
		demo.Character5 = characters[4];
		demo.Character6 = characters[5];
	}
}
