/*
 * Passes a contact with an object tagged GoblinTrigger to the parent human's HumanAction, handing
 * over the trigger's parent transform as the opponent.
 */
using UnityEngine;

[System.Serializable]
public class HumanFightCollider : MonoBehaviour {

	public void OnTriggerEnter(Collider info)
	{
		if(info.gameObject.tag == "GoblinTrigger")
		{
			HumanAction target = (HumanAction)gameObject.transform.parent.gameObject.GetComponent(typeof(HumanAction));
			target.FightTheGoblin(info.gameObject.transform.parent.gameObject.transform);
		}
	}
}
