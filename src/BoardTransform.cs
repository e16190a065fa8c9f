/*
 * Sizes the GUI texture to 60% by 85% of the screen, centred on the object's position.
 */
using UnityEngine;

[System.Serializable]
public class BoardTransform : MonoBehaviour
{

	public void Start(){
		guiTexture.pixelInset = new Rect(-(Screen.width*0.6f/2), -(Screen.height*0.85f/2), Screen.width*0.6f, Screen.height*0.85f);
	}

}
