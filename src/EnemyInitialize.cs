/*
 * Runs an enemy level from an XML script. Start loads the level's waves, and Update releases each
 * wave once the level clock reaches its start time. Each release runs InitialEnemy coroutines that
 * spawn enemies, send each one to a free first waypoint and wait while the in-play cap is full.
 * All running coroutines share the waypoint lists, and other scripts change them through
 * AddAvaliableList and AddUnavaliableList. When the global enemy count reaches the script's total,
 * a final wave follows.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class EnemyInitialize : MonoBehaviour
{
	public Transform[] enemyPrefab;
	public float enemySpeed = 10;
	public Transform[] pawnPoint;
	public Transform[] firstPoint;
	/// <summary>
	/// Cap on GlobalStatus.enemyInPlay, read by every running spawn coroutine. Each wave, and the
	/// final wave, overwrites it when it starts, so coroutines from earlier waves follow the newest
	/// cap.
	/// </summary>
	private int pawnMax = 1;
	private float levelTime;
	private Array avaliablePoint = new Array();
	private Array avaliableFirstPoint = new Array();
	private Array unavaliablePoint = new Array();
	private Array pawnScript = new Array();
	private bool startInitial;
	private PlayerStatus playerHealth;
	private int numberTag;
	/// <summary>
	/// Total enemies across all normal waves, summed in InitialWave as numberOfPawn × pawnTimes for
	/// each wave.
	/// </summary>
	private int numberOfEnemy;
	private int finalWavePawn;
	private int finalWaveLevelPawn;
	private int finalWavePawnTime;
	private int finalWaveMaxInPlay;

	public virtual void Awake()
	{
		for (int i = 0; i < firstPoint.Length; i++)
		{
			avaliablePoint.Add(firstPoint[i]);
			avaliableFirstPoint.Add(firstPoint[i]);
		}
	}

	public virtual void Start()
	{
		playerHealth = (PlayerStatus)GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus));
		InitialWave();
	}

	public virtual void InitialWave()
	{
		CheckComplete checkComplete = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
		// The wave script is a text resource chosen by the current game level number.
		TextAsset textAsset = (TextAsset)Resources.Load("EnemyPawnLevel_" + checkComplete.GetGameLevel());
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		// The document root must be PawnScript, and each Wave child becomes one PawnXML. If a tag
		// repeats, the last value wins; a missing tag leaves that field as PawnXML initialises it.
		foreach (System.Xml.XmlNode xmlWaveEvent in xmlDocument.SelectNodes("PawnScript"))
		{
			foreach (System.Xml.XmlNode xmlNodeEvent in xmlWaveEvent.SelectNodes("Wave"))
			{
				PawnXML pawnXML = new PawnXML();
				foreach (System.Xml.XmlNode xmlNode in xmlNodeEvent.SelectNodes("StartTime"))
				{
					pawnXML.startTime = UnityBuiltins.parseFloat(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlNodeEvent.SelectNodes("NumberOfPawn"))
				{
					pawnXML.numberOfPawn = (int)UnityBuiltins.parseFloat(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlNodeEvent.SelectNodes("DelayPawn"))
				{
					pawnXML.delayPawn = UnityBuiltins.parseFloat(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlNodeEvent.SelectNodes("LevelPawn"))
				{
					pawnXML.levelPawn = (int)UnityBuiltins.parseFloat(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlNodeEvent.SelectNodes("PawnTimes"))
				{
					pawnXML.pawnTimes = (int)UnityBuiltins.parseFloat(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlNodeEvent.SelectNodes("MaxInPlay"))
				{
					pawnXML.maxInPlay = (int)UnityBuiltins.parseFloat(xmlNode.InnerText);
				}
				pawnScript.Add(pawnXML);
				// Example: NumberOfPawn 3 and PawnTimes 2 add 6, since Update starts 3 coroutines
				// that each spawn 2.
				numberOfEnemy += pawnXML.numberOfPawn * pawnXML.pawnTimes;
			}
			foreach (System.Xml.XmlNode xmlFinalWaveEvent in xmlWaveEvent.SelectNodes("FinalWave"))
			{
				foreach (System.Xml.XmlNode xmlNode in xmlFinalWaveEvent.SelectNodes("PawnAmount"))
				{
					finalWavePawn = UnityBuiltins.parseInt(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlFinalWaveEvent.SelectNodes("LevelPawn"))
				{
					finalWaveLevelPawn = UnityBuiltins.parseInt(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlFinalWaveEvent.SelectNodes("PawnTimes"))
				{
					finalWavePawnTime = UnityBuiltins.parseInt(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode in xmlFinalWaveEvent.SelectNodes("MaxInPlay"))
				{
					finalWaveMaxInPlay = UnityBuiltins.parseInt(xmlNode.InnerText);
				}
			}
		}
		// Update ignores the waves until this is set.
		startInitial = true;
	}

	/// <summary>
	/// Spawns numberOfEnemy enemies of enemyPrefab[enemyIndex] one at a time; the parameter hides
	/// the field of the same name. The loop index moves on after a spawn or when the player is
	/// dead; otherwise i-- makes it retry after a wait.
	/// </summary>
	public virtual System.Collections.IEnumerator InitialEnemy(int enemyIndex, int numberOfEnemy, float delayPawn)
	{
		float travelTime = 0;
		for (int i = 0; i < numberOfEnemy; i++)
		{
			int pawnIndex = UnityEngine.Random.Range(0, pawnPoint.Length);
			SlainCount slainCount = (SlainCount)GameObject.Find("Slain Count").GetComponent(typeof(SlainCount));
			Transform pawnTransform = null;
			Transform enemyPawn = null;
			Transform selectedSource = null;
			// Spawns only if a first point is free, the shared cap has room and the player is
			// alive. If the player is dead, the iteration falls through to the next branch and is
			// used up without a spawn.
			if (avaliableFirstPoint.length > 0 && GlobalStatus.enemyInPlay < pawnMax)
			{
				if (playerHealth.GetPlayerHealth() > 0)
				{
					int index = UnityEngine.Random.Range(0, avaliableFirstPoint.length);
					enemyPawn = enemyPrefab[enemyIndex];
					pawnTransform = pawnPoint[pawnIndex];
					selectedSource = (Transform)avaliableFirstPoint[index];
					Transform parentPawn = (Transform)UnityEngine.Object.Instantiate(enemyPawn, pawnTransform.position, pawnPoint[pawnIndex].rotation);
					GlobalStatus.enemyInPlay++;
					parentPawn.gameObject.name = "Enemy : " + numberTag;
					numberTag++;
					EnemyAction enemyAction = (EnemyAction)parentPawn.GetComponent(typeof(EnemyAction));
					WayPointStatus wayPointStatus = (WayPointStatus)selectedSource.GetComponent(typeof(WayPointStatus));
					// Only the x distance is divided by 2.5, and the sum is then scaled by
					// 1/enemySpeed. With dz 20, dx 10 and speed 10: (20 + 4) × 0.1 = 2.4 s.
					travelTime = (Mathf.Abs(pawnTransform.position.z - selectedSource.position.z) + Mathf.Abs(pawnTransform.position.x - selectedSource.position.x) / 2.5f) * (1 / enemySpeed);
					// The chosen point leaves both free lists. Spawns pick only from
					// avaliableFirstPoint, and only ResetFirstPoint puts points back into it.
					unavaliablePoint.Add(selectedSource);
					avaliablePoint.Remove(selectedSource);
					avaliableFirstPoint.Remove(selectedSource);
					iTween.MoveTo(parentPawn.gameObject, iTween.Hash("position", selectedSource, "time", travelTime, "easetype", "linear"));
					enemyAction.FirstAttackAndSet(selectedSource, travelTime);
					// There is no wait after the last enemy, so the coroutine ends right after its
					// final spawn.
					if (i < numberOfEnemy - 1)
					{
						yield return new WaitForSeconds(delayPawn);
					}
					continue;
				}
			}
			if (avaliableFirstPoint.length <= 0 || GlobalStatus.enemyInPlay < pawnMax)
			{
				// When every first point is taken, all of them are made free again. The same index
				// retries after |travelTime − delayPawn| seconds, where travelTime comes from this
				// coroutine's last spawn.
				if (avaliableFirstPoint.length <= 0)
				{
					ResetFirstPoint();
					yield return new WaitForSeconds(Mathf.Abs(travelTime - delayPawn));
					i--;
					continue;
				}
				continue;
			}
			// Points are free but the cap is full, so the same index retries every 0.5 s.
			yield return new WaitForSeconds(0.5f);
			i--;
		}
	}

	/// <summary>
	/// Adds every first point back without checking for ones already in the list.
	/// </summary>
	public virtual void ResetFirstPoint()
	{
		for (int i = 0; i < firstPoint.Length; i++)
		{
			avaliableFirstPoint.Add(firstPoint[i]);
		}
	}

	public virtual void Update()
	{
		if (startInitial)
		{
			PawnXML pawnXML = null;
			// Only the head of the list is checked, so waves must appear in start-time order. With
			// a next wave present, the head fires only while levelTime is in [its startTime, next
			// startTime); for starts 0 and 10, a levelTime of 4 fires the first wave.
			if (pawnScript.length > 1)
			{
				pawnXML = (PawnXML)pawnScript[0];
				PawnXML pawnXML2 = (PawnXML)pawnScript[1];
				if (!(levelTime < pawnXML.startTime) && !(levelTime >= pawnXML2.startTime))
				{
					// Starts numberOfPawn parallel coroutines, each spawning pawnTimes enemies.
					// LevelPawn is 1-based in the script.
					for (int i = 0; i < pawnXML.numberOfPawn; i++)
					{
						pawnMax = pawnXML.maxInPlay;
						StartCoroutine(InitialEnemy(pawnXML.levelPawn - 1, pawnXML.pawnTimes, pawnXML.delayPawn));
					}
					pawnScript.Remove(pawnXML);
				}
			}
			else if (pawnScript.length == 1)
			{
				pawnXML = (PawnXML)pawnScript[0];
				if (!(levelTime < pawnXML.startTime))
				{
					for (int i = 0; i < pawnXML.numberOfPawn; i++)
					{
						pawnMax = pawnXML.maxInPlay;
						StartCoroutine(InitialEnemy(pawnXML.levelPawn - 1, pawnXML.pawnTimes, pawnXML.delayPawn));
					}
					pawnScript.Remove(pawnXML);
				}
			}
		}
		CheckComplete checkComplete = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
		// The GetEnemyComplete guard makes the final wave start once, when the global enemy count
		// equals the normal-wave total.
		if (GlobalStatus.enemy == numberOfEnemy && !checkComplete.GetEnemyComplete())
		{
			checkComplete.EnemyComplete();
			StartCoroutine(ActiveFinalWave());
		}
		// Example: 14 normal enemies plus a final wave of 4 × 5 finish the level at an enemy count
		// of 34.
		if (GlobalStatus.enemy == numberOfEnemy + finalWavePawn * finalWavePawnTime && !checkComplete.GetFinalComplete())
		{
			checkComplete.FinalComplete();
		}
		// The clock stops while the player is dead and once all waves have fired.
		if (!(playerHealth.GetPlayerHealth() <= 0) && pawnScript.length != 0)
		{
			levelTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Plays the Huge-Wave banner and waits 6 s in total. It then starts finalWavePawn coroutines,
	/// each spawning finalWavePawnTime enemies 3 s apart under finalWaveMaxInPlay.
	/// </summary>
	public virtual System.Collections.IEnumerator ActiveFinalWave()
	{
		yield return new WaitForSeconds(2);
		iTweenEvent.GetEvent(GameObject.Find("Huge-Wave"), "ScaleIn").Play();
		iTweenEvent.GetEvent(GameObject.Find("Huge-Wave"), "FadeIn").Play();
		iTweenEvent.GetEvent(GameObject.Find("Huge-Wave"), "FadeOut").Play();
		yield return new WaitForSeconds(4);
		GameObject.Find("Huge-Wave").audio.PlayOneShot(GameObject.Find("Huge-Wave").audio.clip);
		for (int i = 0; i < finalWavePawn; i++)
		{
			pawnMax = finalWaveMaxInPlay;
			StartCoroutine(InitialEnemy(finalWaveLevelPawn - 1, finalWavePawnTime, 3));
		}
	}

	/// <summary>
	/// Moves a waypoint back to the general free list; avaliableFirstPoint is not touched.
	/// </summary>
	public virtual void AddAvaliableList(Transform wayPoint)
	{
		avaliablePoint.Add(wayPoint);
		unavaliablePoint.Remove(wayPoint);
	}

	public virtual void AddUnavaliableList(Transform wayPoint)
	{
		unavaliablePoint.Add(wayPoint);
		avaliablePoint.Remove(wayPoint);
	}

	/// <summary>
	/// Returns the field itself, not a copy, so callers see later changes.
	/// </summary>
	public virtual Array GetUnavaliablePoint()
	{
		return unavaliablePoint;
	}

	public virtual float GetSpeed()
	{
		return enemySpeed;
	}
}
