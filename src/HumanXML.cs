/*
 * Plain serializable record of six public numeric settings with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class HumanXML {

	public float startTime;
	public int numberOfPawn;
	public float delayPawn;
	public int levelPawn;
	public int pawnTimes;
	public int maxInPlay;
}
