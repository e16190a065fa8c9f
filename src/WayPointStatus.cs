/*
 * Holds a waypoint's linked waypoints, whether it is a finish point, and an occupied flag that
 * CharacterMoveOn and CharacterMoveOut set and clear.
 */
using UnityEngine;

[System.Serializable]
public class WayPointStatus : MonoBehaviour
{

    public Transform[] connectionWayPoint;
    public bool finishPoint;
    
    private bool characterOn;

    public void CharacterMoveOn() { characterOn = true; }

    public void CharacterMoveOut() { characterOn = false; }

    public Transform[] GetConnectionWayPoint() { return connectionWayPoint; }

    public bool GetCharacterOn() { return characterOn; }

    public bool CheckEndPoint() { return finishPoint; }

}
