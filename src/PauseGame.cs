/*
 * Drives the full-screen pause overlay and the three pause widgets. OnPause(true) shows the
 * widgets and draws the overlay unchanged on each OnGUI. OnPause(false) starts their fades, and
 * the overlay's alpha then falls from 0.9 to 0 over fadeTime.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseGame : MonoBehaviour {
	public Texture2D fadeTexture;
	public float fadeTime;
	private float startFadeTime;
	private bool isFadingIn;
	private bool isFadingOut;
	public PauseGame() {
		fadeTime = 2f;
	}
	public virtual void OnPause(bool state) {
		PauseText pauseRightHand = (PauseText)GameObject.Find("Pause Text").GetComponent(typeof(PauseText));
		PauseMenu mainMenu = (PauseMenu)GameObject.Find("Pause Main Menu").GetComponent(typeof(PauseMenu));
		PauseMenu resumeMenu = (PauseMenu)GameObject.Find("Pause Resume").GetComponent(typeof(PauseMenu));
		if (state) {
			pauseRightHand.Show();
			mainMenu.Show();
			resumeMenu.Show();
			isFadingIn = false;
			isFadingOut = true;
			Color color = GUI.color;
			color.a = 0.9f;
			GUI.color = color;
		}
		else {
			pauseRightHand.FadeIn();
			mainMenu.FadeIn();
			resumeMenu.FadeIn();
			startFadeTime = Time.time;
			isFadingIn = true;
			isFadingOut = false;
			Color color = GetComponent<GUITexture>().color;
			color.a = 0;
			GetComponent<GUITexture>().color = color;
		}
	}
	public virtual void OnGUI() {
		if (isFadingIn) {
			GUI.color = Color.white;
			Color color = GUI.color;
			// Lerp clamps its fraction, so with fadeTime 2 the alpha is 0.45 after one second and
			// stays 0 after two, while the texture is still drawn.
			color.a = Mathf.Lerp(0.9f, 0, (Time.time - startFadeTime) / fadeTime);
			GUI.color = color;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		}
		if (isFadingOut) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		}
	}
}
