/*
 * Draws the pause text centred on screen through OnGUI. Show draws it steadily, while FadeIn
 * starts a fade from alpha 0.9 to 0 over fadeTime, timed from that call.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseText : MonoBehaviour {
	public float fadeTime;
	private float startFadeTime;
	private bool isFadingIn;
	private bool isFadingOut;
	public PauseText() {
		fadeTime = 2f;
	}
	public virtual void FadeIn() {
		startFadeTime = Time.time;
		isFadingIn = true;
		isFadingOut = false;
	}
	public virtual void Show() {
		isFadingIn = false;
		isFadingOut = true;
	}
	public virtual void OnGUI() {
		if (isFadingIn) {
			GUI.color = Color.white;
			Color color = GUI.color;
			color.a = Mathf.Lerp(0.9f, 0, (Time.time - startFadeTime) / fadeTime);
			GUI.color = color;
			// Screen.width / 2 is integer division, so an 801-pixel screen centres on 400; a
			// 200-wide texture on 800 pixels starts at x 300.
			GUI.DrawTexture(new Rect(Screen.width / 2 - GetComponent<GUITexture>().pixelInset.width / 2, Screen.height / 2 - GetComponent<GUITexture>().pixelInset.height / 2, GetComponent<GUITexture>().pixelInset.width, GetComponent<GUITexture>().pixelInset.height), GetComponent<GUITexture>().texture);
		}
		if (isFadingOut) {
			GUI.DrawTexture(new Rect(Screen.width / 2 - GetComponent<GUITexture>().pixelInset.width / 2, Screen.height / 2 - GetComponent<GUITexture>().pixelInset.height / 2, GetComponent<GUITexture>().pixelInset.width, GetComponent<GUITexture>().pixelInset.height), GetComponent<GUITexture>().texture);
		}
	}
}
