/*
 * Places one pause-menu texture at a fraction of the screen and draws it through OnGUI. Awake
 * parks the GUITexture to the left, off screen. Show moves it to positionX and starts steady
 * drawing, and FadeIn makes OnGUI fade it from alpha 0.9 to 0 over fadeTime.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseMenu : MonoBehaviour {
	public float positionX;
	public float positionY;
	public float fadeTime;
	private float startFadeTime;
	private bool isFadingIn;
	private bool isFadingOut;
	public PauseMenu() {
		positionX = 0.5f;
		positionY = 0.1f;
		fadeTime = 2f;
	}
	public virtual void Awake() {
		Rect pixelInset = GetComponent<GUITexture>().pixelInset;
		// With positionX 0.5, x is -1.5 screen widths, which keeps the texture off screen until
		// Show.
		GetComponent<GUITexture>().pixelInset = new Rect((positionX-2) * Screen.width, positionY * Screen.height - pixelInset.height, pixelInset.width, pixelInset.height);
	}
	public virtual void FadeIn() {
		startFadeTime = Time.time;
		isFadingIn = true;
		isFadingOut = false;
	}
	public virtual void Show() {
		Rect pixelInset = GetComponent<GUITexture>().pixelInset;
		isFadingIn = false;
		isFadingOut = true;
		GetComponent<GUITexture>().pixelInset = new Rect(positionX * Screen.width, positionY * Screen.height - pixelInset.height, pixelInset.width, pixelInset.height);
	}
	public virtual void OnGUI() {
		if (isFadingIn) {
			GUI.color = Color.white;
			Color color = GUI.color;
			color.a = Mathf.Lerp(0.9f, 0,(Time.time - startFadeTime) / fadeTime);
			GUI.color = color;
			// GUI's y axis runs downward, so the code uses 1 - positionY: positionY 0.1 on a
			// 600-pixel screen puts the top at 540.
			GUI.DrawTexture(new Rect(positionX * Screen.width, (1 - positionY) * Screen.height, GetComponent<GUITexture>().pixelInset.width, GetComponent<GUITexture>().pixelInset.height), GetComponent<GUITexture>().texture);
		}
		if (isFadingOut) {
			GUI.DrawTexture(new Rect(positionX * Screen.width, (1 - positionY) * Screen.height, GetComponent<GUITexture>().pixelInset.width, GetComponent<GUITexture>().pixelInset.height), GetComponent<GUITexture>().texture);
		}
	}
}
