/*
 * Leaves the game for sceneName when a lifted finger hits this GUI texture while input reports
 * pause, first zeroing GlobalStatus game counters and restoring normal time.
 */
using UnityEngine;

// Using Gesture Finger Touches and change scene.
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class ChangeSceneOnGame : MonoBehaviour {
	
	public string sceneName;
	public AudioClip soundEffect;
	
	public void OnEnable () {
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	public void OnDisable () {
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	public void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		// Looked up by name on every finger lift; the scene must contain it.
		PlayerInputControl tempInput = (PlayerInputControl)GameObject.Find("Player Input Control").GetComponent(typeof(PlayerInputControl));
		if(guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)) && tempInput.GetOnPause()) {
			audio.PlayOneShot(soundEffect);
			
			// Reset value.
			GlobalStatus.score=0;
			GlobalStatus.levelScore=0;
			GlobalStatus.enemy=0;
			GlobalStatus.human=0;
			GlobalStatus.enemySlain=0;
			GlobalStatus.humanRescue=0;
			GlobalStatus.enemyInPlay=0;
			GlobalStatus.humanInPlay=0;
			GlobalStatus.currentScene=string.Empty;
			
			// Time scale persists across scene loads, so it is reset to 1 here.
			Time.timeScale=1;
			Application.LoadLevel(sceneName);
		}
	}
}
