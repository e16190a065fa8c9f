// The example program does the engine's part for the game: it registers the scene builders, loads
// a scene (default Main Menu) and runs frames from commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each frame advances the game by a thirtieth of a second, so wait converts seconds to frames:
	/// "wait 1" gives Round(1 / (1/30)) = 30 frames.
	/// </summary>
	const float FrameTime = 1f / 30;

	public static void Main(string[] args)
	{
		Scenes.Register();
		// All arguments are joined with spaces because scene names contain spaces, as in "Level
		// 1".
		EngineHost.Load(args.Length > 0 ? string.Join(" ", args) : "Main Menu");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	// Runs one command; each input command delivers its input and runs one frame.
	public static void Run(string line)
	{
		// RemoveEmptyEntries keeps repeated or trailing spaces from producing empty words, so "tap
		// 10 20 " still has three words.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A gesture is not raised here: it is wrapped in a delegate and handed to EngineHost.Frame
		// with the frame that follows.
		Action touches = null;
		try
		{
			if (w.Length == 0) return;
			// The key joins the command word with the word count, so "tap 10 20" becomes "tap/3".
			// A wrong count matches no case and falls to default, which throws FormatException
			// unless the word is scene.
			switch (w[0] + "/" + w.Length)
			{
				case "tap/3": case "tap/4":
					Vector2 finger = new Vector2(Number(w[1]), Number(w[2]));
					// Without a fourth word the finger counts as held for 0.1 seconds.
					float held = w.Length > 3 ? Number(w[3]) : 0.1f;
					touches = () => FingerGestures.RaiseFingerUp(0, finger, held);
					break;
				case "drag/3":
					Input.touchCount = 1;
					Vector2 delta = new Vector2(Number(w[1]), Number(w[2]));
					// The finger sits at the screen centre plus the delta. With an 800 by 480
					// screen, "drag 10 -5" puts it at (410, 235).
					touches = () => FingerGestures.RaiseDragMove(new Vector2(Screen.width / 2f + delta.x, Screen.height / 2f + delta.y), delta);
					break;
				case "pinch/2":
					Input.touchCount = 2;
					float spread = Number(w[1]);
					// Each finger moves outward by half the spread. "pinch 100" puts the fingers
					// at (250, 240) and (550, 240).
					touches = () => FingerGestures.RaisePinchMove(new Vector2(300 - spread / 2, 240), new Vector2(500 + spread / 2, 240), spread);
					break;
				case "scroll/2": EngineHost.Scroll(Number(w[1])); break;
				case "key/2": EngineHost.KeyUp(w[1]); break;
				case "axis/3": EngineHost.SetAxis(w[1], Number(w[2])); break;
				case "button/3":
					if (w[2] != "0" && w[2] != "1") throw new FormatException();
					EngineHost.SetButton(w[1], w[2] == "1");
					break;
				case "click/3": EngineHost.Click(Number(w[1]), Number(w[2])); break;
				case "leave/1": EngineHost.Leave(); break;
				case "wait/2":
					// No input is given and the method returns before the frame below. A time
					// shorter than half a frame, such as "wait 0.01", rounds to zero frames.
					for (int n = (int)Math.Round(Number(w[1]) / FrameTime); n > 0; n--) EngineHost.Frame(FrameTime);
					return;
				case "show/1": Show(); return;
				default:
					if (w[0] != "scene" || w.Length < 2) throw new FormatException();
					EngineHost.Load(string.Join(" ", w.Skip(1)));
					return;
			}
			// Every input command reaches this point and runs exactly one frame; show, wait and
			// scene return before it.
			EngineHost.Frame(FrameTime, touches);
			// touchCount is cleared after the frame so later commands see no fingers; tap never
			// sets it.
			Input.touchCount = 0;
		}
		catch (FormatException)
		{
			// Only FormatException is reported, whether it comes from float.Parse or from a bad
			// command; other exceptions propagate.
			Console.WriteLine("error: cannot read '" + line.Trim() + "'");
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Gives at most two decimals with no trailing zeros: 2 prints as "2", 1.5 as "1.5", 0.333 as
	/// "0.33".
	/// </summary>
	static string F(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

	// Prints the scene and time, the GlobalStatus counters and every live object that shows
	// something.
	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time " + F(Time.time) + (Time.timeScale == 0 ? " (paused)" : ""));
		// Reflection prints every public static field of GlobalStatus as "name value", so new
		// counters appear without any change here.
		Console.WriteLine(string.Join(", ", typeof(GlobalStatus).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.Name + " " + f.GetValue(null))));
		Camera camera = Camera.main;
		foreach (GameObject go in EngineHost.Objects)
		{
			string parts = "";
			GUIText text = go.guiText;
			if (text != null) parts += " text \"" + text.text + "\" alpha " + F(text.material.color.a);
			GUITexture gui = go.guiTexture;
			if (gui != null) parts += " alpha " + F(gui.color.a) + " inset " + gui.pixelInset + (gui.texture != null ? " texture " + gui.texture.name : "");
			Animation animation = go.animation;
			if (animation != null && animation.playing != null) parts += " playing " + animation.playing;
			Renderer renderer = go.renderer;
			if (renderer != null) parts += (renderer.enabled ? " shown" : " hidden") + " alpha " + F(renderer.material.color.a) + (renderer.material.mainTexture != null ? " texture " + renderer.material.mainTexture.name : "");
			AudioSource audio = go.audio;
			if (audio != null && audio.played.Count > 0) parts += " sound " + audio.played.Last().name;
			// Screen positions are printed only for root objects with a collider. A positive z
			// means the point lies in front of the camera.
			if (camera != null && go.GetComponent<Collider>() != null && go.transform.parent == null)
			{
				Vector3 p = camera.WorldToScreenPoint(go.transform.position);
				if (p.z > 0) parts += " seen at (" + F(p.x) + ", " + F(p.y) + ")";
			}
			// Objects that contributed nothing to parts are left out.
			if (parts != "") Console.WriteLine("  " + go.name + " " + go.transform.position + ":" + parts);
		}
	}
}
