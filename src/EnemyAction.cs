/*
 * Drives one enemy over a graph of waypoints: FirstAttackAndSet claims a start point and, after a
 * delay, starts the StartAttack coroutine, which damages the player at an end point, pauses,
 * fights a queued human, or calls MoveToConnectionPoint to pick a free connected point and loop
 * back into StartAttack. Waypoint occupancy is shared through EnemyInitialize's available and
 * unavailable lists, and kill and in-play counts through GlobalStatus. HitTarget counts down
 * healthMax and starts Death at zero; FightTheHuman, called from EnemyFightCollider, queues humans
 * and sets onFighting.
 */
using System;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]
public partial class EnemyAction : UnityEngine.MonoBehaviour
{
    public float damagePerHit;
    public float healthMax;
    public float slainScore;
    public UnityEngine.AudioClip[] deadSound;
    public string animationIdleName;
    public string animationRunName;
    public string animationAttackName;
    public string animationDeathName;
    public string animationWinName;
    /// <summary>
    /// Speed factor read from EnemyInitialize in Start; each travel time is multiplied by its
    /// reciprocal.
    /// </summary>
    private float movementSpeed;
    /// <summary>
    /// Duration in seconds of the latest iTween move, reused by StartAttack as the wait before
    /// acting at the new point.
    /// </summary>
    private float moveSpeed;
    /// <summary>
    /// Waypoint this enemy holds; it is handed back to EnemyInitialize's available list when the
    /// enemy moves on, dies or reaches an end point.
    /// </summary>
    private UnityEngine.Transform stayPoint;
    /// <summary>
    /// Set when a move starts so the next StartAttack first waits out moveSpeed; cleared after that
    /// wait or when a fight begins.
    /// </summary>
    private bool movePoint;
    private PlayerStatus playerStatus;
    /// <summary>
    /// Set at the start of Death and checked before every animation, move and attack so a dying
    /// enemy stops acting.
    /// </summary>
    private bool onDeath;
    private bool onFighting;
    /// <summary>
    /// Queue of human Transforms met by this enemy, oldest first; only element 0 is fought, and it
    /// is removed once that human is dead or can no longer be read.
    /// </summary>
    private UnityScript.Lang.Array onFightObject;
    public EnemyAction()
    {
        damagePerHit = 25;
        // Acts as the remaining hit count: the default 1 means a single HitTarget call kills.
        healthMax = 1;
        slainScore = 500;
        animationIdleName = "1h_idle";
        animationRunName = "run";
        animationAttackName = "2h_attack2";
        animationDeathName = "dead2";
        animationWinName = "emote5";
        onFightObject = new UnityScript.Lang.Array();
    }
    public virtual void  Start ()
    {
        // Cached for Death, which checks player health after the enemy is hit.
        playerStatus = ((PlayerStatus) (UnityEngine.GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus))));
        EnemyInitialize eInit = ((EnemyInitialize) (UnityEngine.GameObject.Find("Enemy Initialize").GetComponent(typeof(EnemyInitialize))));
        movementSpeed = eInit.GetSpeed();
    }
    public virtual void  FirstAttackAndSet (UnityEngine.Transform firstPoint, float delayMove)
    {
        if (! onDeath) 
        {
            stayPoint = firstPoint;
        }
        // The look target keeps the enemy's own height, so it turns only around the vertical axis;
        // the same pattern recurs below.
        gameObject.transform.LookAt(new UnityEngine.Vector3(firstPoint.position.x, gameObject.transform.position.y, firstPoint.position.z));
        StartCoroutine(PrepareAttack(firstPoint, delayMove));
    }
    public virtual System.Collections.IEnumerator  PrepareAttack (UnityEngine.Transform firstPoint, float delayMove)
    {
        // The total delay is the larger of delayMove and 2 seconds: delayMove 5 gives 2 s plus 3
        // s, while delayMove 1 gives 2 s plus 0 s because waitTime is clamped at zero.
        yield return new UnityEngine.WaitForSeconds(2);
        float waitTime = delayMove - 2;
        if (! (waitTime >= 0)) 
        {
            waitTime = 0;
        }
        yield return new UnityEngine.WaitForSeconds(waitTime);
        if (! onDeath) 
        {
            StartCoroutine(StartAttack());
        }
    }
    public virtual System.Collections.IEnumerator  StartAttack ()
    {
        // Looked up by name on every run, so objects named Player Status, Enemy Initialize and
        // Check Complete must exist in the scene.
        PlayerStatus pStatus = ((PlayerStatus) (UnityEngine.GameObject.Find("Player Status").GetComponent(typeof(PlayerStatus))));
        EnemyInitialize eInit = ((EnemyInitialize) (UnityEngine.GameObject.Find("Enemy Initialize").GetComponent(typeof(EnemyInitialize))));
        CheckComplete checkComplete = ((CheckComplete) (UnityEngine.GameObject.Find("Check Complete").GetComponent(typeof(CheckComplete))));
        int fightDif = UnityScript.Lang.UnityBuiltins.parseInt((int) stayPoint.parent.transform.gameObject.name[stayPoint.parent.transform.gameObject.name.Length - 1]) - 48;
        // After a move starts, waits its duration so the enemy arrives before acting at the new
        // stayPoint.
        if (movePoint) 
        {
            yield return new UnityEngine.WaitForSeconds(moveSpeed);
            movePoint = false;
        }
        WayPointStatus wayPointStatus = ((WayPointStatus) (stayPoint.gameObject.GetComponent(typeof(WayPointStatus))));
        // At an end waypoint, a living enemy facing a player with health left deals its damage,
        // frees the point, destroys itself and updates the shared kill and in-play counters.
        if (wayPointStatus.CheckEndPoint() && ! onDeath && ! (pStatus.GetPlayerHealth() <= 0)) 
        {
            pStatus.StartCoroutine(pStatus.TakeDamage(damagePerHit));
            eInit.AddAvaliableList(stayPoint);
            UnityEngine.Object.Destroy(gameObject);
            GlobalStatus.enemy += 1;
            GlobalStatus.enemySlain += 1;
            GlobalStatus.enemyInPlay -= 1;
        }
        // When the level's StopAndWait is on, the enemy idles facing the main camera for 1.4 s at
        // each point.
        if (! (pStatus.GetPlayerHealth() <= 0) && ! onDeath && checkComplete.StopAndWait()) 
        {
            animation.Play(animationIdleName);
            gameObject.transform.LookAt(UnityEngine.GameObject.Find("Main Camera").transform.position);
            yield return new UnityEngine.WaitForSeconds(1.4f);
        }
        yield return new UnityEngine.WaitForSeconds(0.1f);
        // After the pause there are three outcomes: an enemy not fighting moves on; a fighting
        // enemy in a level whose FightingScene() is non-zero handles its queue; otherwise,
        // including when the player has no health, nothing further is started here.
        if (! (pStatus.GetPlayerHealth() <= 0) && ! onDeath && ! onFighting) 
        {
            MoveToConnectionPoint();
        }
        else
        {
            if (! (pStatus.GetPlayerHealth() <= 0) && ! onDeath && onFighting && checkComplete.FightingScene() != 0) 
            {
                if (onFightObject.length != 0) 
                {
                    bool humanFound = true;
                    UnityEngine.Transform humanObject = null;
                    HumanAction humanAction = null;
                    // A queued human may have been destroyed since it was added, and reading a
                    // destroyed Transform throws, so any exception marks it as not found and it is
                    // dropped from the queue.
                    try
                    {
                        humanObject = (UnityEngine.Transform) onFightObject[0];
                        humanAction = ((HumanAction) (humanObject.gameObject.GetComponent(typeof(HumanAction))));
                    }
                    catch (System.Exception)
                    {
                        humanFound = false;
                    }
                    if (humanFound) 
                    {
                        gameObject.transform.LookAt(new UnityEngine.Vector3(humanObject.position.x, gameObject.transform.position.y, humanObject.position.z));
                        // Against a living human the enemy attacks, idles 1 s, then calls
                        // MoveToConnectionPoint, which with onFighting still set only restarts
                        // StartAttack, so the attack repeats each round until the human dies.
                        if (! humanAction.GetOnDeath()) 
                        {
                            animation.Play(animationAttackName);
                            movePoint = false;
                            yield return new UnityEngine.WaitForSeconds(1);
                            if (! onDeath) 
                            {
                                animation.Play(animationIdleName);
                                yield return new UnityEngine.WaitForSeconds(1);
                            }
                            MoveToConnectionPoint();
                        }
                        else
                        {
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
                    // With the queue empty the fight ends: onFighting is cleared and the enemy
                    // runs back to stayPoint before choosing a new point.
                    if (! onDeath) 
                    {
                        animation.Play(animationIdleName);
                        yield return new UnityEngine.WaitForSeconds(1);
                    }
                    onFighting = false;
                    if (! onDeath) 
                    {
                        // Travel time is |dz| plus |dx| / 2.5, times 1 / movementSpeed: dz 4, dx 5
                        // and movementSpeed 2 give (4 + 2) * 0.5 = 3 s. Only the x term is divided
                        // by 2.5.
                        moveSpeed = (UnityEngine.Mathf.Abs(gameObject.transform.position.z - stayPoint.position.z) + UnityEngine.Mathf.Abs(gameObject.transform.position.x - stayPoint.position.x) / 2.5f) * (1 / movementSpeed);
                        iTween.MoveTo(gameObject, iTween.Hash("position", stayPoint.position, "time", moveSpeed, "easetype", "linear"));
                        gameObject.transform.LookAt(new UnityEngine.Vector3(stayPoint.position.x, gameObject.transform.position.y, stayPoint.position.z));
                        animation.Play(animationRunName);
                    }
                    yield return new UnityEngine.WaitForSeconds(moveSpeed);
                    MoveToConnectionPoint();
                }
            }
        }
        // If the player has no health left, a living enemy plays the win emote and the coroutine
        // ends without starting another step.
        if (! (pStatus.GetPlayerHealth() > 0) && ! onDeath) 
        {
            animation.Play(animationWinName);
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
    }
    public virtual void  HitTarget (UnityEngine.GameObject hitZone)
    {
        // Each call removes one hit; at zero or below, the fight queue is emptied before Death
        // runs.
        healthMax -= 1;
        if (! (healthMax > 0)) 
        {
            onFightObject.Clear();
            StartCoroutine(Death());
        }
    }
    /// <summary>
    /// Counts the kill, frees the waypoint and stops the move; while the player lives the death
    /// animation plays and the enemy is removed, otherwise it stays and plays the win emote.
    /// </summary>
    public virtual System.Collections.IEnumerator  Death ()
    {
        EnemyInitialize eInit = ((EnemyInitialize) (UnityEngine.GameObject.Find("Enemy Initialize").GetComponent(typeof(EnemyInitialize))));
        Score scorePoint = ((Score) (UnityEngine.GameObject.Find("Score").GetComponent(typeof(Score))));
        SlainCount slainCount = ((SlainCount) (UnityEngine.GameObject.Find("Slain Count").GetComponent(typeof(SlainCount))));
        // Setting onDeath first makes any running StartAttack or PrepareAttack step stop acting at
        // its next check.
        onDeath = true;
        scorePoint.AddScore((int) slainScore);
        slainCount.AddSlain(1);
        eInit.AddAvaliableList(stayPoint);
        iTween.MoveTo(gameObject, iTween.Hash("position", gameObject.transform.position, "time", 0.1f));
        // deadSound needs at least one clip; Random.Range with int bounds excludes the upper
        // bound, so the index is always in range.
        audio.PlayOneShot(deadSound[UnityEngine.Random.Range(0, deadSound.Length)]);
        yield return new UnityEngine.WaitForSeconds(0.05f);
        if (! (playerStatus.GetPlayerHealth() <= 0)) 
        {
            animation.Play(animationDeathName);
            yield return new UnityEngine.WaitForSeconds(1);
            // The GlobalStatus counters change only on this branch, where the enemy is removed.
            GlobalStatus.enemy += 1;
            GlobalStatus.enemyInPlay -= 1;
            UnityEngine.Object.Destroy(gameObject);
        }
        else
        {
            animation.Play(animationWinName);
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }
    }
    public virtual void  MoveToConnectionPoint ()
    {
        // Candidates are the waypoints connected to stayPoint with every point EnemyInitialize
        // reports as taken removed from them.
        WayPointStatus wayPointStatus = ((WayPointStatus) (stayPoint.gameObject.GetComponent(typeof(WayPointStatus))));
        EnemyInitialize eInit = ((EnemyInitialize) (UnityEngine.GameObject.Find("Enemy Initialize").GetComponent(typeof(EnemyInitialize))));
        UnityEngine.Transform[] connectPoints = null;
        UnityScript.Lang.Array avaliablePoints = new UnityScript.Lang.Array();
        UnityScript.Lang.Array takenPoints = new UnityScript.Lang.Array();
        connectPoints = wayPointStatus.GetConnectionWayPoint();
        avaliablePoints.Clear();
        takenPoints.Clear();
        takenPoints = eInit.GetUnavaliablePoint();
        for (int i = 0; i < connectPoints.Length; i++) 
        {
            avaliablePoints.Add(connectPoints[i]);
        }
        for (int i = 0; i < takenPoints.length; i++) 
        {
            avaliablePoints.Remove(takenPoints[i]);
        }
        // Only a living enemy not in a fight moves: it picks a random free point, tweens there in
        // moveSpeed seconds, releases its old point, claims the new one and sets movePoint so
        // StartAttack waits for arrival.
        if (avaliablePoints.length > 0 && ! onDeath && ! onFighting) 
        {
            int randomPoint = UnityEngine.Random.Range(0, avaliablePoints.length);
            UnityEngine.Transform nextPoint = (UnityEngine.Transform) avaliablePoints[randomPoint];
            int fightDif = UnityScript.Lang.UnityBuiltins.parseInt((int) nextPoint.parent.transform.gameObject.name[nextPoint.parent.transform.gameObject.name.Length - 1]) - 48;
            moveSpeed = (UnityEngine.Mathf.Abs(stayPoint.position.z - nextPoint.position.z) + UnityEngine.Mathf.Abs(stayPoint.position.x - nextPoint.position.x) / 2.5f) * (1 / movementSpeed);
            iTween.MoveTo(gameObject, iTween.Hash("position", nextPoint, "time", moveSpeed, "easetype", "linear"));
            animation.Play(animationRunName);
            gameObject.transform.LookAt(new UnityEngine.Vector3(nextPoint.position.x, gameObject.transform.position.y, nextPoint.position.z));
            // Release and claim happen when the move starts, so other enemies see the target as
            // taken while this one is still on the way.
            eInit.AddAvaliableList(stayPoint);
            eInit.AddUnavaliableList(nextPoint);
            stayPoint = nextPoint;
            movePoint = true;
        }
        else
        {
            if (avaliablePoints.length == 0 && ! onDeath) 
            {
                animation.Play(animationIdleName);
            }
        }
        // StartAttack restarts whichever branch ran; with no free point the enemy idles and tries
        // again after StartAttack's waits.
        StartCoroutine(StartAttack());
    }
    public virtual bool  GetOnDeath ()
    {
        return onDeath;
    }
    public virtual void  Update ()
    {
    }
    /// <summary>
    /// Every human trigger entry appends to the queue, but the enemy faces element 0, the earliest
    /// one still queued.
    /// </summary>
    public virtual void  FightTheHuman (UnityEngine.Transform humanObject)
    {
        onFightObject.Add(humanObject);
        UnityEngine.Transform firstHumanObject = null;
        firstHumanObject = (UnityEngine.Transform) onFightObject[0];
        // A 0.1 s move to the current position halts travel in progress, as in Death; movePoint is
        // then cleared so the next StartAttack does not wait out the cut-short move.
        iTween.MoveTo(gameObject, iTween.Hash("position", gameObject.transform.position, "time", 0.1f));
        gameObject.transform.LookAt(new UnityEngine.Vector3(firstHumanObject.position.x, gameObject.transform.position.y, firstHumanObject.position.z));
        animation.Play(animationIdleName);
        movePoint = false;
        onFighting = true;
    }
}
