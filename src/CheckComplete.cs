/*
 * Tracks three completion flags for the current level and, once all three are set, plays the
 * level-complete effects, fades out, resets the shared enemy and human counters in GlobalStatus
 * and loads nextLevel. EnemyComplete, HumanComplete and FinalComplete each set a flag and start
 * IsComplete, which does nothing until every flag is true.
 */
using System;
using System.Collections;
[System.Serializable]
public class CheckComplete : UnityEngine.MonoBehaviour
{
    public string nextLevel;
    public float delayBeforeNextLevel;
    public int thisGameLevel;
    public bool stopAndWait;
    public bool fightingScene;
    private bool enemyComplete;
    private bool humanComplete;
    private bool finalComplete;
    public CheckComplete()
    {
        delayBeforeNextLevel = 1;
        stopAndWait = true;
    }
    public virtual void  Start ()
    {
        // Stores the loaded scene's name in the static GlobalStatus.
        GlobalStatus.currentScene = UnityEngine.Application.loadedLevelName;
    }
    /// <summary>
    /// Each completion call starts a new run; runs started before all three flags are true end at
    /// once. With the default delayBeforeNextLevel of 1, the waits are 0.5 s, 0.25 s and 0.25 s, so
    /// the scene loads 1 s after the last flag is set.
    /// </summary>
    public virtual System.Collections.IEnumerator  IsComplete ()
    {
        if (enemyComplete && humanComplete && finalComplete) 
        {
            iTweenEvent.GetEvent(UnityEngine.GameObject.Find("Level Complete"), "ScaleIn").Play();
            iTweenEvent.GetEvent(UnityEngine.GameObject.Find("Level Complete"), "FadeIn").Play();
            yield return new UnityEngine.WaitForSeconds(delayBeforeNextLevel / 2);
            iTweenEvent.GetEvent(UnityEngine.GameObject.Find("Level Complete"), "FadeOut").Play();
            yield return new UnityEngine.WaitForSeconds(delayBeforeNextLevel / 2 / 2);
            FadeTexture fadeTexture = ((FadeTexture) (UnityEngine.GameObject.Find("FadeOut").GetComponent(typeof(FadeTexture))));
            fadeTexture.OnFade("Out");
            yield return new UnityEngine.WaitForSeconds(delayBeforeNextLevel / 2 / 2);
            // GlobalStatus is static, so these counters are zeroed before LoadLevel to keep this
            // level's counts out of the next scene.
            GlobalStatus.enemy = 0;
            GlobalStatus.human = 0;
            GlobalStatus.enemyInPlay = 0;
            GlobalStatus.humanInPlay = 0;
            UnityEngine.Application.LoadLevel(nextLevel);
        }
    }
    /// <summary>
    /// Sets humanComplete as well as enemyComplete, then credits 250 points and one rescue per
    /// human left, computed as GetNumberOfHuman() minus GlobalStatus.human: 6 humans with
    /// GlobalStatus.human at 2 gives 4 left and 1000 points.
    /// </summary>
    public virtual void  EnemyComplete ()
    {
        enemyComplete = true;
        humanComplete = true;
        HumanInitialize hInit = ((HumanInitialize) (UnityEngine.GameObject.Find("Human Initialize").GetComponent(typeof(HumanInitialize))));
        int humanLeft = hInit.GetNumberOfHuman() - GlobalStatus.human;
        Score scoreHUD = ((Score) (UnityEngine.GameObject.Find("Score").GetComponent(typeof(Score))));
        scoreHUD.AddScore(250 * humanLeft);
        GlobalStatus.humanRescue = GlobalStatus.humanRescue + humanLeft;
        GlobalStatus.levelRescue = GlobalStatus.levelRescue + humanLeft;
        StartCoroutine(IsComplete());
    }
    public virtual void  HumanComplete ()
    {
        humanComplete = true;
        StartCoroutine(IsComplete());
    }
    public virtual void  FinalComplete ()
    {
        finalComplete = true;
        StartCoroutine(IsComplete());
    }
    public virtual int  GetGameLevel ()
    {
        return thisGameLevel;
    }
    public virtual int  FightingScene ()
    {
        return thisGameLevel;
    }
    public virtual bool  StopAndWait ()
    {
        return stopAndWait;
    }
    public virtual bool  GetEnemyComplete ()
    {
        return enemyComplete;
    }
    public virtual bool  GetHumanComplete ()
    {
        return humanComplete;
    }
    public virtual bool  GetFinalComplete ()
    {
        return finalComplete;
    }
}
