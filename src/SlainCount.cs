/*
 * Keeps a slain count on its label and adds each amount to the GlobalStatus totals; the int cast
 * truncates, so 3 plus 0.5 stays 3.
 */
using UnityEngine;

[System.Serializable]
public class SlainCount : MonoBehaviour
{

	private float slainCount;
	private string mainText;

	public void Start()
	{
		mainText = guiText.text;
		guiText.text =  mainText + slainCount;
	}
	
	public void AddSlain(float point)
	{
		slainCount += point;
		GlobalStatus.enemySlain = (int)(GlobalStatus.enemySlain + point);
		GlobalStatus.levelSlain = (int)(GlobalStatus.levelSlain + point);
		guiText.text =  mainText + slainCount;
	}

	public float GetSlainCount() { return slainCount; }

}
