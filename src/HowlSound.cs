/*
 * Every howlEverySecond seconds, plays one random clip from howlSound through the required
 * AudioSource, then restarts the timer.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class HowlSound : MonoBehaviour
{
	public AudioClip[] howlSound;
	public float howlEverySecond = 10f;
	private float timer;

	public virtual void Update()
	{
		if (!(timer <= howlEverySecond))
		{
			audio.PlayOneShot(howlSound[Random.Range(0, howlSound.Length)]);
			timer = 0;
		}
		timer += Time.deltaTime;
	}
}
