// Stand-in for the iTween tween plug-in and its iTweenEvent component: MoveTo, FadeTo and ScaleTo
// tweens that run frame by frame on scaled time (keys position, alpha, scale, time, delay,
// easetype linear or easeOutQuad, oncomplete); a new MoveTo replaces the object's running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string type;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 from, to;
	float fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "FadeTo", args); }

	internal static void Launch(GameObject target, string type, Hashtable args)
	{
		if (type == "MoveTo")
			foreach (iTween old in target.components.OfType<iTween>().Where(t => t.type == "MoveTo").ToList())
			{
				target.components.Remove(old);
				old.destroyed = true;
			}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
	}

	static float Number(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	static Vector3 Point(object value) { Transform t = value as Transform; return t != null ? t.position : (Vector3)value; }

	public void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number(args, "delay", 0), time = Number(args, "time", 1);
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = type == "ScaleTo" ? transform.localScale : transform.position;
			to = type == "MoveTo" ? Point(args["position"]) : type == "ScaleTo" ? Point(args["scale"]) : from;
			fromAlpha = guiTexture != null ? guiTexture.color.a : guiText != null ? guiText.material.color.a : renderer != null ? renderer.material.color.a : 0;
			toAlpha = Number(args, "alpha", 0);
		}
		float f = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		// Any easetype but easeOutQuad runs linear here, and so does a missing one; iTween's own
		// default ease is easeOutExpo.
		float e = (args["easetype"] as string) == "easeOutQuad" ? f * (2 - f) : f;
		if (type == "ScaleTo") transform.localScale = from + (to - from) * e;
		else if (type == "MoveTo") transform.position = from + (to - from) * e;
		else
		{
			float a = fromAlpha + (toAlpha - fromAlpha) * e;
			if (guiTexture != null) guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, a);
			if (guiText != null) guiText.material.color = new Color(guiText.material.color.r, guiText.material.color.g, guiText.material.color.b, a);
			if (renderer != null) renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, a);
		}
		if (f < 1) return;
		GameObject go = gameObject;
		go.components.Remove(this);
		destroyed = true;
		// The oncomplete message always goes to the tweened object with no argument; the
		// oncompletetarget and oncompleteparams keys, which iTween reads, are ignored here.
		if (args.ContainsKey("oncomplete")) EngineHost.SendAll(go, (string)args["oncomplete"]);
	}
}

// A named tween set on an object in the scene, started by Play.
public class iTweenEvent : MonoBehaviour
{
	public string tweenName;
	public string type = "MoveTo";
	public Hashtable values = new Hashtable();

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		return obj.components.OfType<iTweenEvent>().FirstOrDefault(e => e.tweenName == name);
	}

	public void Play() { iTween.Launch(gameObject, type, values); }
}
