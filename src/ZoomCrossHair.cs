/*
 * Makes the texture 30% opaque when zoomed and fully transparent otherwise, keeping its colour.
 */
using UnityEngine;

[System.Serializable]
public class ZoomCrossHair : MonoBehaviour
{

	public void OnZoom(bool isZoom)
	{
		if (isZoom)
		{
			Color zoomColor = guiTexture.color;
			zoomColor.a = 0.3f;
			guiTexture.color = zoomColor;
		}
		else
		{
			Color hiddenColor = guiTexture.color;
			hiddenColor.a = 0;
			guiTexture.color = hiddenColor;
		}
	}

}
