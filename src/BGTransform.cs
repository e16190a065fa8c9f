/*
 * Stretches the attached GUI texture over the whole screen on Awake.
 */
using UnityEngine;

[System.Serializable]
public class BGTransform : MonoBehaviour
{

	public void Awake()
	{
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}

}
