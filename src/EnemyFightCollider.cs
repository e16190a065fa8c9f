using System;
[System.Serializable]
public class EnemyFightCollider : UnityEngine.MonoBehaviour
{
    public EnemyFightCollider()
    {
    }
    /// <summary>
    /// Only triggers tagged HumanTrigger count; the human is the trigger's parent and the
    /// EnemyAction sits on this object's parent.
    /// </summary>
    public virtual void  OnTriggerEnter (UnityEngine.Collider info)
    {
        if (((UnityEngine.GameObject) info.gameObject).tag == "HumanTrigger") 
        {
            EnemyAction eAction = ((EnemyAction) (((UnityEngine.Component) this).gameObject.transform.parent.gameObject.GetComponent(typeof(EnemyAction))));
            eAction.FightTheHuman(((UnityEngine.Transform) info.transform.parent));
        }
    }
}
