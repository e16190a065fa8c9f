/*
 * Fades this GUI text in: alpha starts at 0 in Awake, stays there for delayBeforeFade seconds,
 * then rises linearly to 1 over fadeTime.
 */
using UnityEngine;

[System.Serializable]
public class ScoreFadeIn : MonoBehaviour {
	
	public float delayBeforeFade;
	public float fadeTime;
	
	private float timer;
	
	// Use this for initialization
	public ScoreFadeIn () {
		delayBeforeFade=0.5f;
		fadeTime=1;
	}
	
	public void Awake () {
		Color textColor=guiText.material.color;
		textColor.a=0;
		guiText.material.color=textColor;
	}
	
	// Update is called once per frame
	public void Update () {
		if(timer<delayBeforeFade) {
			timer+=Time.deltaTime;
			return;
		}
		
		Color textColor=guiText.material.color;
		if(timer<(fadeTime+delayBeforeFade)) {
			// Example: with the defaults, a timer of 1.0 gives (1.0-0.5)/1 = 0.5.
			textColor.a=(timer-delayBeforeFade)/fadeTime;
			guiText.material.color=textColor;
			timer+=Time.deltaTime;
		}
		else {
			textColor.a=1;
			guiText.material.color=textColor;
		}
	}
}
