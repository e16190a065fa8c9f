using System;
using UnityEngine;
using Rect = UnityEngine.Rect;

[Serializable]
public class NormalCrossHair : MonoBehaviour {
	public NormalCrossHair() {
	}
	/// <summary>
	/// Hidden fully when zoomed, otherwise shown at 0.3 alpha.
	/// </summary>
	public virtual void OnZoom(bool isZoom) {
		if (isZoom) {
			int num = 0;
			Color color = GetComponent<GUITexture>().color;
			color.a = num;
			GetComponent<GUITexture>().color = color;
		}
		else {
			float num3 = 0.3f;
			Color color4 = GetComponent<GUITexture>().color;
			color4.a = num3;
			GetComponent<GUITexture>().color = color4;
		}
	}
}
