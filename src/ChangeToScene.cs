/*
 * Starts the LoadScreen fade-out on this object one second after a lifted finger hits its GUI
 * texture; LoadScreen then loads its own nextScene once the fade ends.
 */
using UnityEngine;
using System.Collections;

// Using Gesture Finger Touches and change scene.
[System.Serializable]
[RequireComponent(typeof(LoadScreen))]
[RequireComponent(typeof(AudioSource))]
public class ChangeToScene : MonoBehaviour {
	
	public AudioClip soundEffect;
	/// <summary>
	/// Guards against repeat taps; it is never cleared, so this object triggers the fade once.
	/// </summary>
	private bool onActive;
	
	public void OnEnable () {
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	public void OnDisable () {
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	public void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if(guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)) && !onActive) {
			audio.PlayOneShot(soundEffect);
			onActive=true;
			StartCoroutine(LoadLevel());
		}
	}
	
	public IEnumerator LoadLevel () {
		LoadScreen temp=(LoadScreen)GetComponent("LoadScreen");
		yield return new WaitForSeconds(1);
		temp.FadeOut();
	}
}
