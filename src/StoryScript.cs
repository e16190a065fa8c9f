/*
 * Steps through the storyBook pages on any lifted finger, wherever it lands: the current page
 * fades and moves out, then after half a second the next page's StoryFlow plays and input unlocks
 * once its total delay has passed. A tap on the last page plays a sound and fades out through
 * LoadScreen. Input stays locked for firstDelay seconds after start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(LoadScreen))]
[RequireComponent(typeof(AudioSource))]
public class StoryScript : MonoBehaviour {
	
	public Transform[] storyBook;
	public AudioClip soundChangePage;
	public AudioClip soundPlay;
	
	public float firstDelay;
	
	private int onPage;
	private bool onChangePage;
	private bool onChangeScene;
	
	public StoryScript () {
		// Starts locked so taps are ignored until Start's firstDelay wait ends.
		onChangePage=true;
	}

	public IEnumerator Start () {
		yield return new WaitForSeconds(firstDelay);
		onChangePage=false;
	}
	
	public void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if(onPage<(storyBook.Length-1) && !onChangePage) StartCoroutine(ChangePage());
		else if(onPage==storyBook.Length-1 && !onChangePage && !onChangeScene) {
			onChangeScene=true;
			audio.PlayOneShot(soundPlay);
			StartCoroutine(LoadLevel());
		}
	}
	
	public IEnumerator ChangePage () {
		// Valid because the caller only starts this while onPage is below the last index.
		Transform nextPage=storyBook[onPage+1];
		Transform storyPage=storyBook[onPage];
		
		audio.PlayOneShot(soundChangePage);
		
		onChangePage=true;
		
		iTweenEvent.GetEvent(storyPage.gameObject,"FadeOut").Play();
		iTweenEvent.GetEvent(storyPage.gameObject,"MoveOut").Play();
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(StoryAnimationScript(nextPage));
	}
	
	public IEnumerator StoryAnimationScript (Transform page) {
		// Each page after the first needs a StoryFlow component.
		StoryFlow nextPage=(StoryFlow)page.gameObject.GetComponent(typeof(StoryFlow));
		
		nextPage.StartCoroutine(nextPage.PlayStoryFlow());
		yield return new WaitForSeconds(nextPage.GetStoryDelay());
		
		onPage++;
		
		onChangePage=false;
	}
	
	public IEnumerator LoadLevel () {
		LoadScreen temp=(LoadScreen)GetComponent("LoadScreen");
		yield return new WaitForSeconds(1);
		temp.FadeOut();
	}
	
	public void OnEnable () {
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	public void OnDisable () {
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
}
