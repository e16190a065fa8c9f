/*
 * Sets PageTexture as this renderer's material main texture at start.
 */
using UnityEngine;

[System.Serializable]
public class PageStory : MonoBehaviour {
	
	public Texture2D PageTexture;
	
	// Use this for initialization
	public void Start () {
		renderer.material.mainTexture=PageTexture;
	}
}
