/*
 * Static counters that every script reads and writes without an instance. EnemyInitialize raises
 * enemyInPlay on each spawn and checks enemy against its wave totals.
 */
using UnityEngine;

[System.Serializable]
public class GlobalStatus : MonoBehaviour
{
	public static int score;
	public static int levelScore;
	public static int chapterScore;
	public static int enemy;
	public static int human;
	public static int levelSlain;
	public static int enemySlain;
	public static int levelRescue;
	public static int humanRescue;
	public static int humanKill;
	public static int enemyInPlay;
	public static int humanInPlay;
	public static string currentScene;
}
