/*
 * Cycles the renderer's main texture through cheerTexture, starting from a random index and
 * advancing one entry each time more than framePerSec seconds have accumulated, wrapping to index
 * 0 after the last.
 */
using System;
[System.Serializable]
public class CheerTexture : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D[] cheerTexture;
    public float framePerSec;
    private float timer;
    private int index;
    public CheerTexture()
    {
        framePerSec = 1;
    }
    public virtual void  Start ()
    {
        index = UnityEngine.Random.Range(0, cheerTexture.Length);
    }
    public virtual void  Update ()
    {
        if (! (timer <= framePerSec)) 
        {
            index = index + 1;
            if (index >= cheerTexture.Length) 
            {
                index = 0;
            }
            renderer.material.mainTexture = cheerTexture[index];
            timer = 0;
        }
        timer = timer + UnityEngine.Time.deltaTime;
    }
}
