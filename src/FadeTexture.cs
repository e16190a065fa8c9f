using UnityEngine;

[System.Serializable]
public class FadeTexture : MonoBehaviour
{
	public float fadeTime = 0.5f;
	public float fadeFrom = 0.5f;
	public float fadeTo;
	public bool startOnAwake;
	private bool onDamageAnimation;
	private float onDamageTime;
	private string fadeType = "In";

	public virtual void Start()
	{
		GUITexture guiTexture = this.guiTexture;
		Rect rect = new Rect();
		rect.x = 0;
		rect.y = 0;
		// Stretches the texture to cover the full screen size as it is at start.
		rect.width = Screen.width;
		rect.height = Screen.height;
		guiTexture.pixelInset = rect;
		if (startOnAwake)
		{
			OnFade("In");
		}
	}

	public virtual void OnFade(string type)
	{
		Color color = guiTexture.color;
		color.a = fadeFrom;
		guiTexture.color = color;
		fadeType = type;
		// Calling this again restarts the fade from fadeFrom.
		onDamageTime = 0;
		onDamageAnimation = true;
	}

	public virtual void Update()
	{
		if (onDamageAnimation)
		{
			if (fadeType == "In")
			{
				if (!(onDamageTime >= fadeTime))
				{
					// Fade in: alpha drops linearly from fadeFrom toward 0, then snaps to fadeTo
					// when the time runs out.
					float num = Mathf.Abs(fadeFrom - fadeFrom * (onDamageTime / fadeTime));
					Color color = guiTexture.color;
					color.a = num;
					guiTexture.color = color;
					onDamageTime = onDamageTime + Time.deltaTime;
				}
				else
				{
					float num2 = fadeTo;
					Color color2 = guiTexture.color;
					color2.a = num2;
					guiTexture.color = color2;
					onDamageTime = 0;
					onDamageAnimation = false;
				}
			}
			else if (!(onDamageTime >= fadeTime))
			{
				// For any other type, alpha starts at fadeFrom and adds fadeTo scaled by progress.
				// It only ends exactly at fadeTo when fadeFrom is 0.
				float num3 = Mathf.Abs(fadeFrom + fadeTo * (onDamageTime / fadeTime));
				Color color3 = guiTexture.color;
				color3.a = num3;
				guiTexture.color = color3;
				onDamageTime = onDamageTime + Time.deltaTime;
			}
			else
			{
				float num4 = fadeTo;
				Color color4 = guiTexture.color;
				color4.a = num4;
				guiTexture.color = color4;
				onDamageTime = 0;
				onDamageAnimation = false;
			}
		}
	}
}
