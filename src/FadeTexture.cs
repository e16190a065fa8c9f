/*
 * Fades a full-screen GUI texture's alpha. OnFade sets the alpha to fadeFrom and restarts the
 * timer; Update then changes it over fadeTime seconds and sets it to fadeTo at the end.
 */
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
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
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
		onDamageTime = 0;
		onDamageAnimation = true;
	}

	public virtual void Update()
	{
		if (onDamageAnimation)
		{
			// Fading "In" runs alpha linearly from fadeFrom down to 0. With fadeFrom 0.5 and
			// fadeTime 0.5, it is 0.25 at 0.25 s.
			if (fadeType == "In")
			{
				if (!(onDamageTime >= fadeTime))
				{
					Color color = guiTexture.color;
					color.a = Mathf.Abs(fadeFrom - fadeFrom * (onDamageTime / fadeTime));
					guiTexture.color = color;
					onDamageTime = onDamageTime + Time.deltaTime;
				}
				else
				{
					Color color = guiTexture.color;
					color.a = fadeTo;
					guiTexture.color = color;
					onDamageTime = 0;
					onDamageAnimation = false;
				}
			}
			else if (!(onDamageTime >= fadeTime))
			{
				Color color = guiTexture.color;
				color.a = Mathf.Abs(fadeFrom + fadeTo * (onDamageTime / fadeTime));
				guiTexture.color = color;
				onDamageTime = onDamageTime + Time.deltaTime;
			}
			else
			{
				Color color = guiTexture.color;
				color.a = fadeTo;
				guiTexture.color = color;
				onDamageTime = 0;
				onDamageAnimation = false;
			}
		}
	}
}
