// Drives the example's scenes through the engine stand-in with the example's own commands.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		foreach (FieldInfo f in typeof(GlobalStatus).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, f.FieldType == typeof(int) ? (object)0 : null);
		Scenes.Register();
		EngineHost.Reset();
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string Text(string name) { return Find(name).guiText.text; }

	protected static GUITexture Gui(string name) { return Find(name).guiTexture; }

	protected static GameObject[] Named(string prefix) { return EngineHost.Objects.Where(o => o.name.StartsWith(prefix)).ToArray(); }

	protected static GameObject[] Goblins() { return Named("Enemy :"); }

	protected static GameObject[] Villagers() { return Named("Human :"); }

	protected static T Script<T>(GameObject go) where T : Component { return (T)go.GetComponent(typeof(T)); }

	// Waits up to the given time for a condition, a frame at a time.
	protected static void Until(System.Func<bool> condition, float seconds = 30)
	{
		for (float t = 0; !condition(); t += 1f / 30)
		{
			Assert.True(t < seconds, "condition not met in time");
			Run("wait 0.034");
		}
	}

	// Waits until a goblin stands idle at a waypoint, then gives the first goblin.
	protected static GameObject IdleGoblin()
	{
		Until(() => Goblins().Any(g => g.animation.playing == "1h_idle"));
		return Goblins()[0];
	}

	protected static GameObject NearestGoblin(GameObject villager)
	{
		return Goblins().OrderBy(g => (g.transform.position - villager.transform.position).magnitude).First();
	}

	// Drags the crosshair over a character and taps to fire.
	protected static void Shoot(GameObject target)
	{
		Rect inset = Gui("Normal Cross Hair").pixelInset;
		Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
		Run(Format("drag {0} {1}", p.x - inset.x - inset.width / 2, p.y - inset.y - inset.height / 2), "tap 10 10");
	}

	protected static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.001f, expected + " != " + actual); }

	protected static string Format(string format, params object[] args) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args); }
}
