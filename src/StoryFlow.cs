/*
 * Plays the named iTween events on this object in turn, waiting delayBetweenFlow[n] after each;
 * GetStoryDelay reports the summed waits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoryFlow : MonoBehaviour {
	
	public string[] iTweenNameFlow;
	public float[] delayBetweenFlow;
	
	private float storyDelay;

	// Use this for initialization
	public void Start () {
		// delayBetweenFlow needs at least as many entries as iTweenNameFlow.
		for(int i=0;i<iTweenNameFlow.Length;i++) storyDelay+=delayBetweenFlow[i];
	}
	
	public IEnumerator PlayStoryFlow () {
		for(int n=0;n<iTweenNameFlow.Length;n++){
			iTweenEvent.GetEvent(gameObject,iTweenNameFlow[n]).Play();
			yield return new WaitForSeconds(delayBetweenFlow[n]);
		}
	}
	
	public float GetStoryDelay () {
		return storyDelay;
	}
}
