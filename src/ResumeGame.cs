/*
 * Acts as a resume button: when a lifted finger lands inside this texture while PlayerInputControl
 * reports pause, it plays soundEffect and runs that component's OnPause(false) coroutine, which
 * clears the pause flag.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class ResumeGame : MonoBehaviour
{

	public AudioClip soundEffect;

	public void OnEnable()
	{
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}

	public void OnDisable()
	{
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}

	public void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		PlayerInputControl getPlayerInput = (PlayerInputControl)GameObject.Find("Player Input Control").GetComponent(typeof(PlayerInputControl));
		if (guiTexture.HitTest(new Vector3(fingerPos.x,fingerPos.y,0)) && getPlayerInput.GetOnPause()) {
			PlayerInputControl inputControlObject = (PlayerInputControl)GameObject.Find("Player Input Control").GetComponent(typeof(PlayerInputControl));
			audio.PlayOneShot(soundEffect);
			// Started on the input control, so the coroutine runs on that object.
			inputControlObject.StartCoroutine(inputControlObject.OnPause(false));
		}
	}

}
