/*
 * Hides the crosshair while zoomed by setting its alpha to 0, and shows it at alpha 0.3 otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class NormalCrossHair : MonoBehaviour {
	public virtual void OnZoom(bool isZoom) {
		if (isZoom) {
			Color color = GetComponent<GUITexture>().color;
			color.a = 0;
			GetComponent<GUITexture>().color = color;
		}
		else {
			Color color = GetComponent<GUITexture>().color;
			color.a = 0.3f;
			GetComponent<GUITexture>().color = color;
		}
	}
}
