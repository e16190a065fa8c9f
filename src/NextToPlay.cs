/*
 * Swaps this GUI texture's image to playTexture when ChangeToPlay is called.
 */
using UnityEngine;

[System.Serializable]
public class NextToPlay : MonoBehaviour {
	
	public Texture2D playTexture;
	
	public void ChangeToPlay () {
		guiTexture.texture=playTexture;
	}
}
