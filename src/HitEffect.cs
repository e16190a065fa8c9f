/*
 * Destroys its GameObject destroyOnTime seconds after it wakes.
 */
using UnityEngine;

[System.Serializable]
public class HitEffect : MonoBehaviour
{
	public float destroyOnTime = 0.5f;

	public virtual void Awake()
	{
		Object.Destroy(gameObject, destroyOnTime);
	}
}
