/*
 * Loads sceneName one second after a lifted finger lands on this object's GUI texture, playing a
 * sound effect first so it can be heard.
 */
using UnityEngine;
using System.Collections;

// Using Gesture Finger Touches and change scene.
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class ChangeScene : MonoBehaviour {
	
	public string sceneName;
	public AudioClip soundEffect;
	/// <summary>
	/// Set on the first hit so later taps during the wait start no second load.
	/// </summary>
	private bool onChange;
	
	public void OnEnable () {
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	public void OnDisable () {
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	public void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if(guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)) && !onChange) {
			audio.PlayOneShot(soundEffect);
			onChange=true;
			StartCoroutine(LoadLevel());
		}
	}
	
	public IEnumerator LoadLevel () {
		yield return new WaitForSeconds(1);
		Application.LoadLevel(sceneName);
	}
}
