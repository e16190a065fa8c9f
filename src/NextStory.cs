/*
 * Turns story pages on tap: a lifted finger on this GUI texture, while no turn is running and
 * pages remain, fades this button, spins the current page's rotation point with a torque and,
 * after changePageTime, fades the button back in or, past the last page, brings in the Play
 * object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class NextStory : MonoBehaviour {
	
	public float changePageTime;
	public float changePageTorque;
	public int pageAmount;
	
	public Transform[] pageRotationPoint;
	public AudioClip soundEffect;
	
	private bool onNext;
	/// <summary>
	/// Index of the page to turn next; it also indexes pageRotationPoint, which needs at least
	/// pageAmount entries, each with a Rigidbody.
	/// </summary>
	private int onPage;
	
	public NextStory() {
		changePageTime=3;
		changePageTorque=5;
		pageAmount=4;
	}
	
	//activate on enable
	public void OnEnable(){
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	//activate on disable
	public void OnDisable(){
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	// Process all touch finger.
	public void FingerGestures_OnFingerUp(int fingerIndex,Vector2 fingerPos, float timeHeldDown){
		if(guiTexture.HitTest(new Vector3(fingerPos.x,fingerPos.y,0)) && !onNext  && onPage<pageAmount){
			audio.PlayOneShot(soundEffect);
			iTweenEvent.GetEvent(gameObject,"FadeOut").Play();
			StartCoroutine(OnNext());
		}
	}
	
	public IEnumerator OnNext () {
		onNext=true;
		Rigidbody rotationRigid=(Rigidbody)pageRotationPoint[onPage].GetComponent(typeof(Rigidbody));
		rotationRigid.AddTorque(0,changePageTorque,0);
		
		yield return new WaitForSeconds(changePageTime);
		
		onNext=false;
		onPage++;
		
		if(onPage<pageAmount) iTweenEvent.GetEvent(gameObject,"FadeIn").Play();
		else {
			// Objects named Skip Story and Play must exist in the scene with these iTween events.
			iTweenEvent.GetEvent(GameObject.Find("Skip Story"),"FadeOut").Play();
			iTweenEvent.GetEvent(GameObject.Find("Play"),"MoveIn").Play();
			
			yield return new WaitForSeconds(0.5f);
			
			iTweenEvent.GetEvent(GameObject.Find("Play"),"Highlight").Play();
		}
	}
}
