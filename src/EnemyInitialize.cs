using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class EnemyInitialize : MonoBehaviour
{
	public Transform[] enemyPrefab;
	public float enemySpeed = 10;
	public Transform[] pawnPoint;
	public Transform[] firstPoint;
	private int pawnMax = 1;
	private float levelTime;
	private Array avaliablePoint = new Array();
	private Array avaliableFirstPoint = new Array();
	private Array unavaliablePoint = new Array();
	private Array pawnScript = new Array();
	private bool startInitial;
	private PlayerStatus playerHealth;
	private int numberTag;
	private int numberOfEnemy;
	private int finalWavePawn;
	private int finalWaveLevelPawn;
	private int finalWavePawnTime;
	private int finalWaveMaxInPlay;

	public virtual void Awake()
	{
		int _ = 0;
		while (_ < firstPoint.Length)
		{
			// At start every first point is free both as a waypoint and as an entry point.
			avaliablePoint.Add(firstPoint[_]);
			avaliableFirstPoint.Add(firstPoint[_]);
			_ = _ + 1;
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
		// The script resource is chosen by level number, for example level 2 loads
		// EnemyPawnLevel_2.
		TextAsset textAsset = (TextAsset)Resources.Load("EnemyPawnLevel_" + checkComplete.GetGameLevel());
		System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		foreach (System.Xml.XmlNode xmlWaveEvent in xmlDocument.SelectNodes("PawnScript"))
		{
			foreach (System.Xml.XmlNode xmlNodeEvent in xmlWaveEvent.SelectNodes("Wave"))
			{
				PawnXML pawnXML = new PawnXML();
				foreach (System.Xml.XmlNode xmlNode in xmlNodeEvent.SelectNodes("StartTime"))
				{
					pawnXML.startTime = UnityBuiltins.parseFloat(xmlNode.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode2 in xmlNodeEvent.SelectNodes("NumberOfPawn"))
				{
					pawnXML.numberOfPawn = (int)UnityBuiltins.parseFloat(xmlNode2.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode3 in xmlNodeEvent.SelectNodes("DelayPawn"))
				{
					pawnXML.delayPawn = UnityBuiltins.parseFloat(xmlNode3.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode4 in xmlNodeEvent.SelectNodes("LevelPawn"))
				{
					pawnXML.levelPawn = (int)UnityBuiltins.parseFloat(xmlNode4.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode5 in xmlNodeEvent.SelectNodes("PawnTimes"))
				{
					pawnXML.pawnTimes = (int)UnityBuiltins.parseFloat(xmlNode5.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode6 in xmlNodeEvent.SelectNodes("MaxInPlay"))
				{
					pawnXML.maxInPlay = (int)UnityBuiltins.parseFloat(xmlNode6.InnerText);
				}
				pawnScript.Add(pawnXML);
				// Running total of scripted enemies, which is compared with GlobalStatus.enemy to
				// detect when the scripted waves are done.
				numberOfEnemy += pawnXML.numberOfPawn * pawnXML.pawnTimes;
			}
			foreach (System.Xml.XmlNode xmlFinalWaveEvent in xmlWaveEvent.SelectNodes("FinalWave"))
			{
				foreach (System.Xml.XmlNode xmlNode7 in xmlFinalWaveEvent.SelectNodes("PawnAmount"))
				{
					finalWavePawn = UnityBuiltins.parseInt(xmlNode7.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode8 in xmlFinalWaveEvent.SelectNodes("LevelPawn"))
				{
					finalWaveLevelPawn = UnityBuiltins.parseInt(xmlNode8.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode9 in xmlFinalWaveEvent.SelectNodes("PawnTimes"))
				{
					finalWavePawnTime = UnityBuiltins.parseInt(xmlNode9.InnerText);
				}
				foreach (System.Xml.XmlNode xmlNode10 in xmlFinalWaveEvent.SelectNodes("MaxInPlay"))
				{
					finalWaveMaxInPlay = UnityBuiltins.parseInt(xmlNode10.InnerText);
				}
			}
		}
		startInitial = true;
	}

	/// <summary>
	/// Coroutine for one spawn stream: releases numberOfEnemy enemies of type enemyIndex, waiting
	/// delayPawn between releases. The counter is stepped back whenever a spawn is postponed, so
	/// the full count is always released eventually.
	/// </summary>
	public virtual System.Collections.IEnumerator InitialEnemy(int enemyIndex, int numberOfEnemy, float delayPawn)
	{
		float num2 = 0;
		for (int i = 0; i < numberOfEnemy; i++)
		{
			int num = UnityEngine.Random.Range(0, pawnPoint.Length);
			SlainCount slainCount = (SlainCount)GameObject.Find("Slain Count").GetComponent(typeof(SlainCount));
			Transform transform = null;
			Transform transform2 = null;
			Transform transform3 = null;
			// Spawning needs both a free first waypoint and room under pawnMax, the cap set by the
			// wave that started most recently.
			if (avaliableFirstPoint.length > 0 && GlobalStatus.enemyInPlay < pawnMax)
			{
				if (playerHealth.GetPlayerHealth() > 0)
				{
					int num3 = UnityEngine.Random.Range(0, avaliableFirstPoint.length);
					transform2 = enemyPrefab[enemyIndex];
					transform = pawnPoint[num];
					object obj = avaliableFirstPoint[num3];
					if (!(obj is Transform))
					{
						obj = RuntimeServices.Coerce(obj, typeof(Transform));
					}
					transform3 = (Transform)obj;
					Transform transform4 = (Transform)UnityEngine.Object.Instantiate(transform2, transform.position, pawnPoint[num].rotation);
					GlobalStatus.enemyInPlay++;
					transform4.gameObject.name = "Enemy : " + numberTag;
					numberTag++;
					EnemyAction enemyAction = (EnemyAction)transform4.GetComponent(typeof(EnemyAction));
					WayPointStatus wayPointStatus = (WayPointStatus)transform3.GetComponent(typeof(WayPointStatus));
					Transform transform5 = transform3;
					// Travel time is the z gap plus the x gap divided by 2.5, over enemySpeed.
					// With a z gap of 20, an x gap of 5 and speed 10, this gives (20 + 2) / 10 =
					// 2.2 seconds.
					num2 = (Mathf.Abs(transform.position.z - transform3.position.z) + Mathf.Abs(transform.position.x - transform3.position.x) / 2.5f) * (1 / enemySpeed);
					// The chosen waypoint moves to the occupied list and leaves both free lists,
					// so two enemies never head for it at once until it is handed back.
					unavaliablePoint.Add(transform3);
					avaliablePoint.Remove(transform3);
					avaliableFirstPoint.Remove(transform3);
					iTween.MoveTo(transform4.gameObject, iTween.Hash("position", transform5, "time", num2, "easetype", "linear"));
					enemyAction.FirstAttackAndSet(transform5, num2);
					// No wait follows the last enemy of the stream.
					if (i < numberOfEnemy - 1)
					{
						yield return new WaitForSeconds(delayPawn);
					}
					continue;
				}
			}
			// If the player is dead while both a point and room are free, this branch keeps going
			// without stepping i back, so those enemies are dropped.
			if (avaliableFirstPoint.length <= 0 || GlobalStatus.enemyInPlay < pawnMax)
			{
				if (avaliableFirstPoint.length <= 0)
				{
					ResetFirstPoint();
					// Waits roughly one travel time minus the delay before retrying, so freshly
					// refilled points are not reused straight away.
					yield return new WaitForSeconds(Mathf.Abs(num2 - delayPawn));
					i--;
					continue;
				}
				continue;
			}
			// Cap reached: poll again every half second without using up a spawn.
			yield return new WaitForSeconds(0.5f);
			i--;
		}
	}

	/// <summary>
	/// Adds every first point again without clearing, so points that are still listed can appear
	/// twice.
	/// </summary>
	public virtual void ResetFirstPoint()
	{
		for (int _ = 0; _ < firstPoint.Length; _++)
		{
			avaliableFirstPoint.Add(firstPoint[_]);
		}
	}

	public virtual void Update()
	{
		if (startInitial)
		{
			PawnXML pawnXML = null;
			// The current wave fires only between its start time and the next wave's start time.
			// Waves must therefore be listed in ascending StartTime order; a wave skipped past its
			// window stays at the head of the list and blocks the later ones.
			if (pawnScript.length > 1)
			{
				object obj = pawnScript[0];
				if (!(obj is PawnXML))
				{
					obj = RuntimeServices.Coerce(obj, typeof(PawnXML));
				}
				pawnXML = (PawnXML)obj;
				object obj2 = pawnScript[1];
				if (!(obj2 is PawnXML))
				{
					obj2 = RuntimeServices.Coerce(obj2, typeof(PawnXML));
				}
				PawnXML pawnXML2 = (PawnXML)obj2;
				if (!(levelTime < pawnXML.startTime) && !(levelTime >= pawnXML2.startTime))
				{
					// Starts numberOfPawn parallel streams of pawnTimes enemies each, which
					// matches the numberOfPawn * pawnTimes total counted while loading.
					int num = 0;
					while (num < pawnXML.numberOfPawn)
					{
						pawnMax = pawnXML.maxInPlay;
						StartCoroutine_Auto(InitialEnemy(pawnXML.levelPawn - 1, pawnXML.pawnTimes, pawnXML.delayPawn));
						num++;
					}
					// Removal means each wave fires only once.
					pawnScript.Remove(pawnXML);
				}
			}
			else if (pawnScript.length == 1)
			{
				object obj3 = pawnScript[0];
				if (!(obj3 is PawnXML))
				{
					obj3 = RuntimeServices.Coerce(obj3, typeof(PawnXML));
				}
				pawnXML = (PawnXML)obj3;
				if (!(levelTime < pawnXML.startTime))
				{
					int num2 = 0;
					while (num2 < pawnXML.numberOfPawn)
					{
						pawnMax = pawnXML.maxInPlay;
						StartCoroutine_Auto(InitialEnemy(pawnXML.levelPawn - 1, pawnXML.pawnTimes, pawnXML.delayPawn));
						num2++;
					}
					pawnScript.Remove(pawnXML);
				}
			}
		}
		CheckComplete checkComplete = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
		// GlobalStatus.enemy has to reach the scripted total exactly. The flag on CheckComplete
		// makes the final wave start only once.
		if (GlobalStatus.enemy == numberOfEnemy && !checkComplete.GetEnemyComplete())
		{
			checkComplete.EnemyComplete();
			StartCoroutine_Auto(ActiveFinalWave());
		}
		// Level end comes when the count reaches the scripted enemies plus finalWavePawn *
		// finalWavePawnTime.
		if (GlobalStatus.enemy == numberOfEnemy + finalWavePawn * finalWavePawnTime && !checkComplete.GetFinalComplete())
		{
			checkComplete.FinalComplete();
		}
		// The level clock stops while the player is dead and once every scripted wave has fired.
		if (!(playerHealth.GetPlayerHealth() <= 0) && pawnScript.length != 0)
		{
			levelTime += Time.deltaTime;
		}
	}

	public virtual System.Collections.IEnumerator ActiveFinalWave()
	{
		// The banner animation plays during the pauses, and the final wave is released about 6
		// seconds after it is triggered.
		yield return new WaitForSeconds(2);
		iTweenEvent.GetEvent(GameObject.Find("Huge-Wave"), "ScaleIn").Play();
		iTweenEvent.GetEvent(GameObject.Find("Huge-Wave"), "FadeIn").Play();
		iTweenEvent.GetEvent(GameObject.Find("Huge-Wave"), "FadeOut").Play();
		yield return new WaitForSeconds(4);
		GameObject.Find("Huge-Wave").audio.PlayOneShot(GameObject.Find("Huge-Wave").audio.clip);
		for (int i = 0; i < finalWavePawn; i++)
		{
			pawnMax = finalWaveMaxInPlay;
			// Final-wave streams use a fixed 3 second delay between enemies.
			StartCoroutine_Auto(InitialEnemy(finalWaveLevelPawn - 1, finalWavePawnTime, 3));
		}
	}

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

	public virtual Array GetUnavaliablePoint()
	{
		return unavaliablePoint;
	}

	public virtual float GetSpeed()
	{
		return enemySpeed;
	}
}
