/*
 * Shows the running score, and for one second after each AddScore it shows the signed change in
 * the Score Plus label; the main label only refreshes when that second ends.
 */
using UnityEngine;

[System.Serializable]
public class Score : MonoBehaviour
{

 	private bool showPoint;
	private float showPointTime;

	public void Start(){
 		guiText.text = "Score : " + GlobalStatus.score;
	}

	public void AddScore(int point){
		// A negative point shows as minus its magnitude, so -5 reads " - 5".
		if (point < 0) GameObject.Find("Score Plus").guiText.text = " - " + (0 - point); else GameObject.Find("Score Plus").guiText.text = " + " + point;
		GlobalStatus.score = GlobalStatus.score + point;
		GlobalStatus.levelScore = GlobalStatus.levelScore + point;
		GlobalStatus.chapterScore = GlobalStatus.chapterScore + point;
		showPointTime = 0;
		showPoint = true;
	}

	public void Update(){
		if (showPoint)
		if (!(showPointTime >= 1)) showPointTime += Time.deltaTime;
		else
		{
			GameObject.Find("Score Plus").guiText.text = "";
			guiText.text = "Score : " + GlobalStatus.score;
			showPointTime = 0;
			showPoint = false;
		}
	}

}
