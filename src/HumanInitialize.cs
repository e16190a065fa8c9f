/*
 * Spawns waves of human pawns from a per-level XML file and walks each one to a free first
 * waypoint. Start parses every wave into humanScript and totals the humans expected; Update then
 * starts each wave once levelTime reaches it, launching one InitialHuman coroutine per pawn. All
 * coroutines share the waypoint lists, so a point leaves the free lists when a pawn heads for it.
 * AddAvaliableList and AddUnavaliableList move points between the lists from outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[Serializable]
public class HumanInitialize : MonoBehaviour {
	public Transform[] pawnPoint;
	public Transform[] firstPoint;
	public Transform[] humanPrefab;
	public float humanSpeed;
	private float levelTime;
	private UnityScript.Lang.Array avaliablePoint;
	private UnityScript.Lang.Array avaliableFirstPoint;
	private UnityScript.Lang.Array unavaliablePoint;
	/// <summary>
	/// Parsed waves in file order; Update looks only at the first one or two entries and removes
	/// each wave as it starts.
	/// </summary>
	private UnityScript.Lang.Array humanScript;
	private bool startInitial;
	private PlayerStatus playerHealth;
	private int numberTag;
	private int numberOfHuman;
	public HumanInitialize() {
		humanSpeed = 10f;
		avaliablePoint = new UnityScript.Lang.Array();
		avaliableFirstPoint = new UnityScript.Lang.Array();
		unavaliablePoint = new UnityScript.Lang.Array();
		humanScript = new UnityScript.Lang.Array();
	}
	public virtual void Awake() {
		for (int i = 0; i < firstPoint.Length; i++) {
			avaliablePoint.Add(firstPoint[i]);
			avaliableFirstPoint.Add(firstPoint[i]);
		}
	}
	public virtual void Start() {
		playerHealth = (PlayerStatus)GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus));
		InitialHumanWave();
	}
	public virtual void InitialHumanWave() {
		CheckComplete check = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
		// The level number picks the resource, so level 3 loads HumanPawnLevel_3; if no such asset
		// exists, text is null and reading text.text throws before any wave is added.
		TextAsset text = (TextAsset)Resources.Load("HumanPawnLevel_" + check.GetGameLevel());
		XmlDocument root = new XmlDocument();
		root.LoadXml(text.text);
		// A relative path from the document matches only the root element, so the file's root must
		// be named PawnScript.
		XmlNodeList nodeList = root.SelectNodes("PawnScript");
		foreach (XmlNode node in nodeList) {
			foreach (XmlNode child in node.SelectNodes("Wave")) {
				HumanXML p = new HumanXML();
				foreach (XmlNode startTime in child.SelectNodes("StartTime")) {
					p.startTime = UnityScript.Lang.UnityBuiltins.parseFloat(startTime.InnerText);
				}
				foreach (XmlNode numberPawn in child.SelectNodes("NumberOfPawn")) {
					// Counts are parsed as floats and truncated, so 2.9 becomes 2; checked makes
					// an out-of-range value throw OverflowException.
					p.numberOfPawn = checked((int)UnityScript.Lang.UnityBuiltins.parseFloat(numberPawn.InnerText));
				}
				foreach (XmlNode delayPawn in child.SelectNodes("DelayPawn")) {
					p.delayPawn = UnityScript.Lang.UnityBuiltins.parseFloat(delayPawn.InnerText);
				}
				foreach (XmlNode levelPawn in child.SelectNodes("LevelPawn")) {
					p.levelPawn = checked((int)UnityScript.Lang.UnityBuiltins.parseFloat(levelPawn.InnerText));
				}
				foreach (XmlNode pawnTimes in child.SelectNodes("PawnTimes")) {
					p.pawnTimes = checked((int)UnityScript.Lang.UnityBuiltins.parseFloat(pawnTimes.InnerText));
				}
				foreach (XmlNode maxPawn in child.SelectNodes("MaxInPlay")) {
					p.maxInPlay = checked((int)UnityScript.Lang.UnityBuiltins.parseFloat(maxPawn.InnerText));
				}
				humanScript.Add(p);
				// For example, 3 pawns each spawned 4 times add 12 to the expected total.
				numberOfHuman = numberOfHuman + p.numberOfPawn * p.pawnTimes;
			}
		}
		startInitial = true;
	}
	/// <summary>
	/// Here numberOfHuman is the parameter, a wave's pawnTimes, and it hides the field of the same
	/// name. Each pass either spawns one pawn, or it waits and repeats the same pass by
	/// decrementing i.
	/// </summary>
	public virtual IEnumerator InitialHuman(int humanIndex, int numberOfHuman, float delayPawn, int pawnMax) {
		float travelTime = 0f;
		for (int i = 0; i < numberOfHuman; i++) {
			int pawnIndex = UnityEngine.Random.Range(0, pawnPoint.Length);
			Transform pawnTransform = null;
			Transform humanPawn = null;
			Transform selectedSource = null;
			CheckComplete check = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
			// A pawn spawns only when a first point is free, fewer than pawnMax humans are in play
			// and humans are not yet complete. If humans are complete, the pass ends without a
			// spawn. The pass is also used up without a spawn when the player's health is zero or
			// below.
			if (avaliableFirstPoint.length > 0 && GlobalStatus.humanInPlay < pawnMax && !check.GetHumanComplete()) {
				if (playerHealth.GetPlayerHealth() > 0) {
					int index = UnityEngine.Random.Range(0, avaliableFirstPoint.length);
					humanPawn = humanPrefab[humanIndex];
					pawnTransform = pawnPoint[pawnIndex];
					selectedSource = (Transform)avaliableFirstPoint[index];
					Transform parentPawn = (Transform)UnityEngine.Object.Instantiate(humanPawn, pawnTransform.position, pawnPoint[pawnIndex].rotation);
					GlobalStatus.humanInPlay++;
					parentPawn.gameObject.name = "Human : " + numberTag;
					numberTag++;
					HumanAction setAction = (HumanAction)parentPawn.GetComponent(typeof(HumanAction));
					WayPointStatus wayPointStatus = (WayPointStatus)selectedSource.GetComponent(typeof(WayPointStatus));
					// Travel time is depth distance plus lateral distance divided by 2.5, over
					// speed: dz 20, dx 5, speed 10 gives (20 + 2) / 10 = 2.2 seconds.
					travelTime = (Mathf.Abs(pawnTransform.position.z - selectedSource.position.z) + Mathf.Abs(pawnTransform.position.x - selectedSource.position.x) / 2.5f) * (1 / humanSpeed);
					// The point is marked taken before the move starts, so other coroutines cannot
					// send another pawn to it.
					unavaliablePoint.Add(selectedSource);
					avaliablePoint.Remove(selectedSource);
					avaliableFirstPoint.Remove(selectedSource);
					iTween.MoveTo(parentPawn.gameObject, iTween.Hash("position", selectedSource, "time", travelTime, "easetype", "linear"));
					setAction.StartMove(selectedSource, travelTime);
					if (i < numberOfHuman-1) {
						yield return new WaitForSeconds(delayPawn);
					}
				}
				continue;
			}
			// At the cap, the coroutine checks every half second and retries the same pass until
			// humanInPlay falls below pawnMax.
			if (avaliableFirstPoint.length > 0 && GlobalStatus.humanInPlay >= pawnMax) {
				yield return new WaitForSeconds(0.5f);
				i--;
				continue;
			}
			// With every first point taken, all of them are added back. The list is empty here, so
			// no point is listed twice. If this coroutine has not spawned a pawn yet, travelTime
			// is still 0 and the wait equals delayPawn.
			if (avaliableFirstPoint.length <= 0) {
				ResetFirstPoint();
				// Waits the last pawn's travel time less the delay already waited, so the refilled
				// points are not reused straight away.
				yield return new WaitForSeconds(Mathf.Abs(travelTime - delayPawn));
				i--;
				continue;
			}
		}
	}
	public virtual void ResetFirstPoint() {
		for (int i = 0; i < firstPoint.Length; i++) {
			avaliableFirstPoint.Add(firstPoint[i]);
		}
	}
	public virtual void Update() {
		if (startInitial) {
			HumanXML next = null;
			// Only the head wave is checked. While a later wave remains, the head fires only while
			// levelTime lies between its own start and the next wave's start: starts of 0 and 30
			// fire it from 0 up to just under 30.
			if (humanScript.length > 1) {
				next = (HumanXML)humanScript[0];
				HumanXML after = (HumanXML)humanScript[1];
				if (levelTime >= next.startTime && levelTime < after.startTime) {
					for (int i = 0; i < next.numberOfPawn; i++) {
						// levelPawn counts from 1 in the file, so 1 selects humanPrefab[0]; the
						// numberOfPawn coroutines each spawn pawnTimes humans.
						StartCoroutine(InitialHuman(next.levelPawn-1, next.pawnTimes, next.delayPawn, next.maxInPlay));
					}
					humanScript.Remove(next);
				}
			}
			else if (humanScript.length == 1) {
				next = (HumanXML)humanScript[0];
				if (levelTime >= next.startTime) {
					for (int i = 0; i < next.numberOfPawn; i++) {
						StartCoroutine(InitialHuman(next.levelPawn-1, next.pawnTimes, next.delayPawn, next.maxInPlay));
					}
					humanScript.Remove(next);
				}
			}
		}
		CheckComplete check = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
		// This needs exact equality with the expected total. It is checked every frame, so
		// HumanComplete is called on each frame where both conditions hold.
		if (GlobalStatus.human == numberOfHuman && check.GetEnemyComplete() == false)
		{
			check.HumanComplete();
		}
		if (playerHealth.GetPlayerHealth() > 0) {
			levelTime += Time.deltaTime;
		}
	}
	public virtual void AddAvaliableList(Transform wayPoint) {
		avaliablePoint.Add(wayPoint);
		unavaliablePoint.Remove(wayPoint);
	}
	public virtual void AddUnavaliableList(Transform wayPoint) {
		unavaliablePoint.Add(wayPoint);
		avaliablePoint.Remove(wayPoint);
	}
	/// <summary>
	/// Returns the live list, so callers see later changes and any edits they make change it too.
	/// </summary>
	public virtual UnityScript.Lang.Array GetUnavaliablePoint() {
		return unavaliablePoint;
	}
	public virtual float GetSpeed() {
		return humanSpeed;
	}
	public virtual int GetNumberOfHuman() {
		return numberOfHuman;
	}
}
