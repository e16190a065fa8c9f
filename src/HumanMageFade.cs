/*
 * Waits delayBeforeFade seconds, repositions the object, then fades it to alpha 0.5 over fadeTime
 * via iTween.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HumanMageFade : MonoBehaviour {
	
	public float delayBeforeFade;
	public float fadeTime;
	
	public HumanMageFade () {
		delayBeforeFade=1.5f;
		fadeTime=1;
	}
	
	// Use this for initialization
	public IEnumerator Start () {
		yield return new WaitForSeconds(delayBeforeFade);
		
		// On a 1000x500 screen: x = (500-65)/1000 = 0.435, y = 250/500 = 0.5.
		transform.position=new Vector3((Screen.width/2f-65)/Screen.width,250f/Screen.height,0f);
		
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0.5f,"time",fadeTime));
	}
}
