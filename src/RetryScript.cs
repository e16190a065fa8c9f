/*
 * Restarts the current level on tap: a lifted finger on this GUI texture zeroes the GlobalStatus
 * counters, plays a sound, and one second later fades out through LoadScreen into
 * GlobalStatus.currentScene.
 */
using UnityEngine;
using System.Collections;

// Using Gesture Finger Touches and change scene.
[System.Serializable]
[RequireComponent(typeof(LoadScreen))]
[RequireComponent(typeof(AudioSource))]
public class RetryScript : MonoBehaviour {
	
	public AudioClip soundEffect;
	/// <summary>
	/// Replaces LoadScreen's fadeTexture for this retry fade.
	/// </summary>
	public Texture2D normalFadeTexture;
	
	public void OnEnable () {
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	public void OnDisable () {
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	public void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if(guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0))) {
			GlobalStatus.enemy=0;
			GlobalStatus.human=0;
			GlobalStatus.score=0;
			GlobalStatus.levelScore=0;
			GlobalStatus.chapterScore=0;
			GlobalStatus.levelSlain=0;
			GlobalStatus.enemySlain=0;
			GlobalStatus.levelRescue=0;
			GlobalStatus.humanRescue=0;
			GlobalStatus.enemyInPlay=0;
			GlobalStatus.humanInPlay=0;
			audio.PlayOneShot(soundEffect);
			StartCoroutine(LoadLevel());
		}
	}
	
	public IEnumerator LoadLevel () {
		LoadScreen temp=(LoadScreen)GetComponent("LoadScreen");
		
		// Target and texture are set before the wait so the fade uses them; currentScene must hold
		// a scene name.
		temp.SetNextScene(GlobalStatus.currentScene);
		temp.SetFadeTexture(normalFadeTexture);
		
		yield return new WaitForSeconds(1);
		temp.FadeOut();
	}
}
