/*
 * Plain serializable data holder for pawn start time, counts, delay, level and in-play limit.
 */
using System;
[System.Serializable]
public class PawnXML
{
    public float startTime;
    public int numberOfPawn;
    public float delayPawn;
    public int levelPawn;
    public int pawnTimes;
    public int maxInPlay;
}
