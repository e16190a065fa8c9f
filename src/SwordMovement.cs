/*
 * Puts the object at a fixed start position on start, then eases it with iTween over moveTime
 * seconds toward a point scaled by screen size.
 */
using System;
using UnityEngine;

[Serializable]
public class SwordMovement : MonoBehaviour
{
    public float startPositionX;
    public float startPositionY;
    public float endPointFromMiddle = -100;
    public float textureWidth;
    public float textureHeight;
    public float moveTime = 1;

    public void Start()
    {
        gameObject.transform.position = new Vector3(startPositionX, startPositionY, 0);
        
        // X is (half width plus endPointFromMiddle) divided by width, e.g. width 800 gives
        // (400-100)/800 = 0.375; Y is 80 divided by height.
        iTween.MoveTo(gameObject, iTween.Hash(new object[] {
			"position",
            new Vector3((Screen.width/2f+endPointFromMiddle)/Screen.width, 80f/Screen.height,1),
			"time", moveTime,
			"easetype", "easeOutQuad"}));

    }
}
