/*
 * Shows a random enemy sprite, then removes it after a set time, takes one from MakeGame's item
 * count and plays the enemy shot sound.
 */
using UnityEngine;

public class SpriteChoise : MonoBehaviour {
	public Sprite[] enemies;
	public SpriteRenderer renderer;
	
	public GameObject shootPrefab;
	public GameObject bloodScreenPrefab ;
	
	public float enemyDestroyInterval;
	public float enemyDestroyIntervalMax;
	public MakeGame TG;
	
	void Start () {
		TG = MakeGame.Instance;
		enemyDestroyInterval = enemyDestroyIntervalMax;
		renderer.sprite = enemies[Random.Range(0,enemies.Length)];
	}

	void Update () {
		
		if(enemyDestroyInterval > 0){
			enemyDestroyInterval -= Time.deltaTime;
		}
		else{
			
			// Destroy takes effect at the end of the frame, so the lines below still run.
			Destroy(this.gameObject);
			enemyDestroyInterval = enemyDestroyIntervalMax;
			TG.countPickUpItems -= 1;
			AudioPlayer.Instance.PlaySound(TG.enemyShoot);
		}
		
	}
}
