/*
 * Forwards trigger contacts with objects tagged HumanTrigger to the parent's EnemyAction, passing
 * the trigger's parent Transform as the opponent.
 */
using System;
[System.Serializable]
public class EnemyFightCollider : UnityEngine.MonoBehaviour
{
    public virtual void  OnTriggerEnter (UnityEngine.Collider info)
    {
        if (info.gameObject.tag == "HumanTrigger") 
        {
            EnemyAction eAction = ((EnemyAction) (gameObject.transform.parent.gameObject.GetComponent(typeof(EnemyAction))));
            eAction.FightTheHuman(info.transform.parent);
        }
    }
}
