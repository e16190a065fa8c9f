/*
 * Drives one human that walks a graph of waypoints, fights enemies that touch it, and is removed
 * when it reaches an end point or runs out of health. StartMove records the first waypoint and
 * starts PrepareAttack, which waits and then starts StartAttack; from then on StartAttack and
 * MoveToConnectionPoint restart each other in a loop. Waypoint occupancy is shared with other
 * humans through HumanInitialize's available and unavailable lists, and the occupied point goes
 * back to the available list when the human moves on, dies or escapes. FightTheGoblin queues
 * enemies and sets onFighting, which switches the loop into its fight branch. Update sets the win
 * and final flags from CheckComplete, and these stop escapes and walking.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HumanAction : MonoBehaviour 
{
	/// <summary>
	/// Replaced in Start by EnemyInitialize.GetSpeed(); it is the divisor in the travel-time
	/// formula.
	/// </summary>
	public float movementSpeed = 10;
	public float damagePerHit = 25;
	/// <summary>
	/// Counts hits left, since each HitTarget call removes exactly 1; with the default of 1, one
	/// hit kills.
	/// </summary>
	public float healthMax = 1;
	/// <summary>
	/// Added as is on death; an escape adds (int)(-slainScore/5), which is 100 with the default
	/// -500.
	/// </summary>
	public float slainScore = -500;
	//change name of animation
	public string animationIdleName = "1h_idle";
	public string animationRunName = "run";
	public string animationAttackName = "2h_attack2";
	public string animationDeathName = "dead2";
	public string animationLostName = "dead1";
	public string animationWinName = "emote5";
	public AudioClip deadSound;
	/// <summary>
	/// Holds the travel time in seconds of the current move tween, not a speed.
	/// </summary>
	private float moveSpeed;
	/// <summary>
	/// The waypoint this human occupies, which is its target while a move is still under way.
	/// </summary>
	private Transform stayPoint;
	/// <summary>
	/// Set when a move starts, so the next StartAttack first waits out the travel time.
	/// </summary>
	private bool movePoint;
	private PlayerStatus playerStatus;
	private bool onDeath =false;
	private bool onWin = false;
	private bool onFinal = false;
	private bool onFighting = false;
	/// <summary>
	/// Queue of enemy transforms; index 0 is the current opponent.
	/// </summary>
	private ArrayList onFightObject = new ArrayList();

	
	public void Start()
	{
		playerStatus = (PlayerStatus)GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus));
		EnemyInitialize enemyInit = (EnemyInitialize)GameObject.Find("Enemy Initialize").GetComponent(typeof(EnemyInitialize));
		movementSpeed = enemyInit.GetSpeed();
	}

	//call attack() after delayMove time and set the variable stayPoint for using in case of run away from attack
	public void StartMove(Transform firstPoint, float delayMove)
	{
		// A dead human keeps its point, and PrepareAttack will not start the loop.
		if(!onDeath)
			stayPoint = firstPoint;
		gameObject.transform.LookAt(new Vector3(firstPoint.position.x, gameObject.transform.position.y, firstPoint.position.z));
		StartCoroutine(PrepareAttack(firstPoint,delayMove));
	}

	//make it look like human in delayMove second is going to start attack
	public IEnumerator PrepareAttack(Transform firstPoint, float delayMove)
	{
		// The total delay is max(delayMove, 2): delayMove 5 gives 2 + 3 seconds, and delayMove 1
		// gives 2 + 0.
		yield return new WaitForSeconds(2);
		float waitTime = delayMove-2;
		if(waitTime < 0)
			waitTime = 0;
		yield return new WaitForSeconds(waitTime);
		if(!onDeath)
			StartCoroutine(StartAttack());
	}

	//check the end point, fight goblins in range or keep moving
	public IEnumerator StartAttack()
	{
		EnemyAction enemyAction = null;
		PlayerStatus playerHealth = (PlayerStatus)GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus));
		HumanInitialize pointList = (HumanInitialize)GameObject.Find("Human Initialize").GetComponent(typeof(HumanInitialize));
		CheckComplete gameLevel = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
		//check if human stop in same point or not
		if(movePoint)
		{
			// Waits until the tween reaches stayPoint so the end-point check below happens on
			// arrival.
			yield return new WaitForSeconds(moveSpeed);
			movePoint = false;
		}

		WayPointStatus pointStatus = (WayPointStatus)stayPoint.gameObject.GetComponent(typeof(WayPointStatus));
		//to check if human slain the endpoint or not
		if(pointStatus.CheckEndPoint() && !onDeath && playerHealth.GetPlayerHealth()>0 &&!onWin)
		{
			Score scorePoint = (Score)GameObject.Find("Score").GetComponent(typeof(Score));
			pointList.AddAvaliableList(stayPoint);
			scorePoint.AddScore((int)(-slainScore/5));
			// Destroy takes effect at the end of the frame, so the counters below still run.
			Destroy(gameObject);

			GlobalStatus.human ++;
			GlobalStatus.humanRescue ++;
			GlobalStatus.levelRescue ++;
			GlobalStatus.humanInPlay --;
		}
		
		yield return new WaitForSeconds(0.01f);
		
		// Walking branch: picks the next waypoint, which restarts this coroutine.
		if(playerHealth.GetPlayerHealth()>0 && !onDeath && !onFighting && !onFinal)
		{
			MoveToConnectionPoint();
		}
		else if(playerHealth.GetPlayerHealth()>0 && !onDeath && onFighting && gameLevel.FightingScene() != 0)
		{	
			
			// Fight branch, reached only while the CheckComplete fighting scene value is nonzero.
			if(onFightObject.Count != 0)
			{
				bool isAlive = true;
				Transform humanObject = null;
				// If reading the first entry or its EnemyAction throws, for instance for a
				// destroyed enemy, the entry is treated as gone.
				try
				{
					humanObject = (Transform)onFightObject[0];
					enemyAction = (EnemyAction)humanObject.gameObject.GetComponent(typeof(EnemyAction));	

				}
				catch(System.Exception)
				{
					isAlive = false;
				}
				if(isAlive)
				{
					gameObject.transform.LookAt(new Vector3(humanObject.position.x, gameObject.transform.position.y, humanObject.position.z));
					if(!enemyAction.GetOnDeath())
					{
						// One attack round lasts about 2 seconds; MoveToConnectionPoint won't move
						// while onFighting is set, so it just starts the next round.
						animation.Play(animationAttackName);
						movePoint = false;
						yield return new WaitForSeconds(1);
						if(!onDeath)
						{
							animation.Play(animationIdleName);
							yield return new WaitForSeconds(1);
						}
						MoveToConnectionPoint();
					}
					else
					{
						// The dead opponent is dropped, and the next round takes the next one or
						// ends the fight.
						onFightObject.RemoveAt(0);
						MoveToConnectionPoint();
					}
				}
				else
				{
					onFightObject.RemoveAt(0);
					MoveToConnectionPoint();
				}
			}
			else
			{	
				// With the queue empty, the fight ends and the human walks back to stayPoint,
				// since FightTheGoblin stopped it partway along its path.
				if(!onDeath)
				{
					animation.Play(animationIdleName);
					yield return new WaitForSeconds(1);
				}
				onFighting = false;
				if(!onDeath)
				{
					// Travel time is (|dz| + |dx|/2.5) / movementSpeed: with dz 4, dx 5 and speed
					// 2 it is (4 + 2) / 2 = 3 seconds.
					moveSpeed = (Mathf.Abs(gameObject.transform.position.z - stayPoint.position.z) + Mathf.Abs(gameObject.transform.position.x - stayPoint.position.x)/2.5f)*(1/movementSpeed);
					iTween.MoveTo(gameObject,iTween.Hash("position",stayPoint.position, "time", moveSpeed, "easetype", "linear"));
					gameObject.transform.LookAt(new Vector3(stayPoint.position.x, gameObject.transform.position.y, stayPoint.position.z));
					animation.Play(animationRunName);
					yield return new WaitForSeconds(moveSpeed);
				}
				MoveToConnectionPoint();
			}
		}
		// When the player has lost, no branch above restarted the loop, so the human stops here.
		if(playerHealth.GetPlayerHealth()<=0 && !onDeath)
		{
			animation.Play(animationLostName);
			yield return new WaitForSeconds(0.1f);
		}
	}

	//reduce the human's health and die when it runs out
	public void HitTarget(GameObject hitZone)
	{
		healthMax -= 1;
		if(healthMax <= 0)
		{
			// Emptying the queue ends any fight in progress.
			onFightObject.Clear();
			StartCoroutine(Death());
			
		}
		
	}

	//destroy current object after playing the death animation
	public IEnumerator Death()

	{
		HumanInitialize pointList = (HumanInitialize)GameObject.Find("Human Initialize").GetComponent(typeof(HumanInitialize));
		Score scorePoint = (Score)GameObject.Find("Score").GetComponent(typeof(Score));
		SlainCount slain = (SlainCount)GameObject.Find("Slain Count").GetComponent(typeof(SlainCount));
		PlayerStatus playerHealth = (PlayerStatus)GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus));
		// Set first so that the running loop issues no further moves or animations.
		onDeath = true;
		scorePoint.AddScore((int)slainScore);
		slain.AddSlain(1);
		pointList.AddAvaliableList(stayPoint);
		// A short move to the current position replaces any running move tween, holding the human
		// in place.
		iTween.MoveTo(gameObject,iTween.Hash("position",gameObject.transform.position + new Vector3(0,0,0), "time", 0.1f));
		yield return new WaitForSeconds(0.05f);
		// The human is counted and destroyed only while the player is alive; otherwise it stays
		// idle in the scene.
		if(playerHealth.GetPlayerHealth()>0)
		{
			animation.Play(animationDeathName);
			yield return new WaitForSeconds(1);
			GlobalStatus.human ++;
			GlobalStatus.humanKill ++;
			GlobalStatus.humanInPlay --;
			Destroy(gameObject);
		}
		else
		{
			animation.Play(animationIdleName);
			yield return new WaitForSeconds(0.1f);
		}
	}

	//move to a random available connection point, then check again
	public void MoveToConnectionPoint()
	{
		// get list of avaliable way point, then chose one to go and remove it from all availableWayPoint and add to unavaliable way point

		WayPointStatus pointStatus = (WayPointStatus)stayPoint.gameObject.GetComponent(typeof(WayPointStatus));
		HumanInitialize pointList = (HumanInitialize)GameObject.Find("Human Initialize").GetComponent(typeof(HumanInitialize));
		Transform[] connectionPoint = null;
		ArrayList unavaliablePoint = new ArrayList();
		ArrayList avaliablePoint = new ArrayList();
		connectionPoint = pointStatus.GetConnectionWayPoint();
		avaliablePoint.Clear();
		unavaliablePoint.Clear();
		unavaliablePoint = pointList.GetUnavaliablePoint();

		// Candidates are the neighbours of stayPoint minus the points other humans hold; removing
		// a point that is not in the list does nothing.
		for(int i=0;i<connectionPoint.Length;i++)
			avaliablePoint.Add(connectionPoint[i]);
		for(int i=0;i<unavaliablePoint.Count;i++)
			avaliablePoint.Remove(unavaliablePoint[i]);

		// Picks a neighbour uniformly at random; a fighting or dead human doesn't move.
		if(avaliablePoint.Count > 0 && !onDeath && !onFighting)
		{
			int randomPoint = Random.Range(0,avaliablePoint.Count);
			Transform move = (Transform)avaliablePoint[randomPoint];
			moveSpeed = (Mathf.Abs(stayPoint.position.z - move.position.z) + Mathf.Abs(stayPoint.position.x - move.position.x)/2.5f)*(1/movementSpeed);
			iTween.MoveTo(gameObject,iTween.Hash("position",move, "time", moveSpeed, "easetype", "linear"));
			animation.Play(animationRunName);
			gameObject.transform.LookAt(new Vector3(move.position.x, gameObject.transform.position.y, move.position.z));
			
			// The old point is freed and the new one claimed before arrival, so other humans won't
			// choose the same target.
			pointList.AddAvaliableList(stayPoint);
			pointList.AddUnavaliableList(move);
			stayPoint = move;
			movePoint = true;

		}
		else if(avaliablePoint.Count == 0 && !onDeath)
		{
			animation.Play(animationIdleName);
		}
		// Always restarts the loop; if no point is free, StartAttack polls again after about 0.01
		// seconds.
		StartCoroutine(StartAttack());
		
	}
	
	public bool GetOnDeath()
	{
		return onDeath;
	}

	public void Update()
	{
		CheckComplete gameLevel = (CheckComplete)GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete));
		// onWin blocks escapes; onFinal stops walking and freezes the human in its win animation.
		if(gameLevel.GetEnemyComplete() && !onWin)
		{
			onWin = true;
		}
		else if(gameLevel.GetFinalComplete() && !onFinal)
		{
			onFinal = true;
			iTween.MoveTo(gameObject,iTween.Hash("position",gameObject.transform.position + new Vector3(0,0,0), "time", 0.1f));
			animation.Play(animationWinName);
		}
	}

	/// <summary>
	/// Can be called once per touching enemy; each is queued, but the human faces the earliest one.
	/// </summary>
	public void FightTheGoblin(Transform enemyObject)
	{
		onFightObject.Add(enemyObject);
		Transform firstEnemyObject = null;
		firstEnemyObject = (Transform)onFightObject[0];
		// Stops the current move so the next StartAttack enters the fight branch without a travel
		// wait.
		iTween.MoveTo(gameObject,iTween.Hash("position",gameObject.transform.position, "time", 0.1f));
		gameObject.transform.LookAt(new Vector3(firstEnemyObject.position.x, gameObject.transform.position.y, firstEnemyObject.position.z));
		movePoint = false;
		animation.Play(animationIdleName);
		onFighting = true;
		
	}
	
}
