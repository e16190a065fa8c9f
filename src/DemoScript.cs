/*
 * Shows one character at a time in a demo scene: Start spawns Character1, and each click of the
 * on-screen Next Character button destroys the current instance and spawns the next of six
 * prefabs, wrapping from the sixth back to the first. CharacterNum records which prefab is live
 * and selects the next one; Update is empty.
 */
using System;
[System.Serializable]
public class DemoScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Number 1 to 6 of the prefab currently spawned; it starts at 1 to match the Character1
    /// instance that Start creates. A value outside 1 to 6 makes the button do nothing, since no
    /// branch matches.
    /// </summary>
    public int CharacterNum;
    public UnityEngine.GameObject CurrentCharacter;
    public UnityEngine.GameObject Character1;
    public UnityEngine.GameObject Character2;
    public UnityEngine.GameObject Character3;
    public UnityEngine.GameObject Character4;
    public UnityEngine.GameObject Character5;
    public UnityEngine.GameObject Character6;
    public DemoScript()
    {
        CharacterNum = 1;
    }
    public virtual void  Update ()
    {
    }
    public virtual void  Start ()
    {
        // The spawned copy is kept in CurrentCharacter so the button handler can destroy it before
        // spawning the next.
        CurrentCharacter = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(Character1));
    }
    public virtual void  OnGUI ()
    {
        // Rects are in screen pixels from the top-left: the label starts at x 200, right of the
        // 150-pixel-wide button at x 10, both at y 420 and 25 high.
        UnityEngine.GUI.Label(new UnityEngine.Rect(200, 420, 500, 25), "Move with arrows and hold down space bar for action.");
        // OnGUI runs several times per frame, but GUI.Button returns true only for the event in
        // which the click lands, so one click advances exactly one character.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(10, 420, 150, 25), "Next Character")) 
        {
            // Every branch follows one pattern: destroy the live instance if any, instantiate the
            // next prefab and step CharacterNum, so 1 goes to 2, 2 to 3 and so on up to 6.
            if (CharacterNum == 1) 
            {
                // Unity's overloaded equality treats an already destroyed object as null, so an
                // instance removed elsewhere is skipped here.
                if (! (CurrentCharacter == null)) 
                {
                    UnityEngine.Object.Destroy(CurrentCharacter);
                }
                CurrentCharacter = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(Character2));
                CharacterNum = 2;
            }
            else
            {
                if (CharacterNum == 2) 
                {
                    if (! (CurrentCharacter == null)) 
                    {
                        UnityEngine.Object.Destroy(CurrentCharacter);
                    }
                    CurrentCharacter = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(Character3));
                    CharacterNum = 3;
                }
                else
                {
                    if (CharacterNum == 3) 
                    {
                        if (! (CurrentCharacter == null)) 
                        {
                            UnityEngine.Object.Destroy(CurrentCharacter);
                        }
                        CurrentCharacter = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(Character4));
                        CharacterNum = 4;
                    }
                    else
                    {
                        if (CharacterNum == 4) 
                        {
                            if (! (CurrentCharacter == null)) 
                            {
                                UnityEngine.Object.Destroy(CurrentCharacter);
                            }
                            CurrentCharacter = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(Character5));
                            CharacterNum = 5;
                        }
                        else
                        {
                            if (CharacterNum == 5) 
                            {
                                if (! (CurrentCharacter == null)) 
                                {
                                    UnityEngine.Object.Destroy(CurrentCharacter);
                                }
                                CurrentCharacter = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(Character6));
                                CharacterNum = 6;
                            }
                            else
                            {
                                // The sixth state wraps back to Character1 and CharacterNum 1,
                                // closing the cycle.
                                if (CharacterNum == 6) 
                                {
                                    if (! (CurrentCharacter == null)) 
                                    {
                                        UnityEngine.Object.Destroy(CurrentCharacter);
                                    }
                                    CurrentCharacter = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(Character1));
                                    CharacterNum = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
