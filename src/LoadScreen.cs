/*
 * Draws fadeTexture over the whole screen with an alpha running from 1 to 0 on fade-in or 0 to 1
 * on fade-out across fadeTime seconds. FadeOut starts the timer, Update loads nextScene once
 * fadeTime has passed, and OnLevelWasLoaded starts a fade-in.
 */
using UnityEngine;

[System.Serializable]
public class LoadScreen : MonoBehaviour {
	
	public Texture2D fadeTexture;
	public float fadeTime = 2;
	public string nextScene;
	
	private float startFadeTime;
	private bool isFadingIn;
	private bool isFadingOut;
	
	public void FadeIn (){
		startFadeTime=Time.time;
		isFadingIn=true;
		isFadingOut=false;
	}
	
	public void FadeOut (){
		startFadeTime=Time.time;
		isFadingOut=true;
		isFadingIn=false;
		
		Color fadeColor=GUI.color;
		fadeColor.a=0;
		GUI.color=fadeColor;
	}
	
	public void OnGUI () {
		if(isFadingIn) {
			GUI.color= Color.white;
			// Lerp clamps its factor to 0..1: with fadeTime 2, alpha is 0.5 after 1 s and stays 0
			// from 2 s on.
			float startAlpha=Mathf.Lerp(1.0f,0,(Time.time-startFadeTime)/fadeTime);
			Color startColor=GUI.color;
			startColor.a=startAlpha;
			GUI.color=startColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fadeTexture);
		}
		if(isFadingOut) {
			GUI.color= Color.white;
			float endAlpha=Mathf.Lerp(0,1.0f,(Time.time-startFadeTime)/fadeTime);
			Color endColor=GUI.color;
			endColor.a=endAlpha;
			GUI.color=endColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fadeTexture);
		}
	}
	
	public void Update () {
		float t=Time.time-startFadeTime;
		
		if(t>=fadeTime) {
			if(isFadingIn) return;
			if(isFadingOut) Application.LoadLevel(nextScene);
		}
	}
	
	public void OnLevelWasLoaded (int level) {
		FadeIn();
	}
	
	public void SetNextScene (string sceneName) {
		nextScene=sceneName;
	}
	
	public void SetFadeTexture (Texture2D texture) {
		fadeTexture=texture;
	}
}
