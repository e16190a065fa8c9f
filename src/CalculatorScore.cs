/*
 * Appends GlobalStatus totals, after padding spaces, to labels found by name when the object
 * starts, then zeroes the per-level counters; with endChapter set it also adds a bonus to the
 * running score and clears the chapter counters.
 */
using UnityEngine;

[System.Serializable]
public class CalculatorScore : MonoBehaviour {
	
	public bool endChapter;
	
	public void Start () {
		CalculateScore();
	}
	
	public void CalculateScore () {
		if(endChapter==true) {
			GameObject.Find("Chapter Score").guiText.text+="     "+GlobalStatus.levelScore;
			GameObject.Find("Enemy Slain").guiText.text+="     "+GlobalStatus.levelSlain;
			GameObject.Find("Villager Rescue").guiText.text+="     "+GlobalStatus.levelRescue;
			// Example: 3 rescues and 2 kills give (3+2)*100 = 500.
			GameObject.Find("Bonus Score").guiText.text+="     "+((GlobalStatus.humanRescue+GlobalStatus.enemySlain)*100);
			GlobalStatus.score+=(GlobalStatus.humanRescue+GlobalStatus.enemySlain)*100;
			
			GlobalStatus.chapterScore=0;
			GlobalStatus.enemySlain=0;
			GlobalStatus.humanRescue=0;
			
			GlobalStatus.levelSlain = 0;
			GlobalStatus.levelRescue = 0;
			GlobalStatus.levelScore = 0;
		}
		else {
			GameObject.Find("Chapter Score").guiText.text+="     "+GlobalStatus.levelScore;
			GameObject.Find("Enemy Slain").guiText.text+="     "+GlobalStatus.levelSlain;
			GameObject.Find("Villager Rescue").guiText.text+="     "+GlobalStatus.levelRescue;
			
			GlobalStatus.levelSlain = 0;
			GlobalStatus.levelRescue = 0;
			GlobalStatus.levelScore = 0;
		}
		// Shown last, so the total already includes any bonus.
		GameObject.Find("Result Score").guiText.text+="     "+GlobalStatus.score;
	}
}
