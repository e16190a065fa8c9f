/*
 * Keeps the player's health, shown as the label's authored text followed by the number and tinted
 * from green towards red as it falls. TakeDamage is a coroutine and must be started with
 * StartCoroutine. It plays a hit sound and calls OnFade("In") on Fade Texture. At zero or below,
 * it half-darkens that texture instead, waits delayBeforeGameOver seconds, resets the GlobalStatus
 * counters and loads gameOverScene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerStatus : MonoBehaviour
{

	public float playerHealthMax = 100;
	public string gameOverScene;
	public AudioClip onDamageSound;
	public float delayBeforeGameOver = 1f;
	
	private float playerHealth;
	private string mainText;

	public void Start()
	{
		playerHealth = playerHealthMax;
		mainText = guiText.text;
		guiText.text = mainText + playerHealth;
		guiText.material.color = new Color(0, 1, 0, 1);
	}

	public IEnumerator TakeDamage(float damage)
	{
		playerHealth -= damage;
		guiText.text = mainText + playerHealth;
		// Health 75 of 100 gives the colour (0.25, 0.75, 0).
		guiText.material.color = new Color(1-playerHealth/playerHealthMax,playerHealth/playerHealthMax,0, 1);
		audio.PlayOneShot(onDamageSound);
		if(playerHealth <= 0){
			Color fadeColor = GameObject.Find("Fade Texture").guiTexture.color;
			fadeColor.a = 0.5f;
			GameObject.Find("Fade Texture").guiTexture.color = fadeColor;
			yield return new WaitForSeconds(delayBeforeGameOver);
			GameOver();
		}
		else{
			FadeTexture fadeObject = (FadeTexture)GameObject.Find("Fade Texture").GetComponent(typeof(FadeTexture));
			fadeObject.OnFade("In");
		}
	}

	public void GameOver()
	{
		GlobalStatus.enemy = 0;
		GlobalStatus.human = 0;
		GlobalStatus.enemyInPlay = 0;
		GlobalStatus.humanInPlay = 0;
		GlobalStatus.levelScore = 0;
		GlobalStatus.enemySlain = 0;
		GlobalStatus.humanRescue = 0;
		GlobalStatus.score = 0;
		Application.LoadLevel(gameOverScene);
	}

	public float GetPlayerHealth() { return playerHealth; }

}
