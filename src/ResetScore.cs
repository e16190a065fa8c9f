/*
 * Zeroes the running score in GlobalStatus when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class ResetScore : MonoBehaviour {
	
	public void Start () {
		GlobalStatus.score=0;
	}
}
