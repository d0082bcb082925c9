/*
 * Controls when a single item object is shown. At start the item is hidden, and a random roll
 * decides whether it appears at once. While the item is hidden and spawning is not manual, a timer
 * counts down and the roll repeats.
 */
using UnityEngine;

public class PickUpItemsSpawn : MonoBehaviour {

	public GameObject itemModel;
	public bool manualSpawner;
	public bool isSpawn;
	
	public int randomiserMin;
	public int randomiserMax;
	public int randomiserNedeed;
	public int randomiserCurrent;
	
	float respawnTimer;
	public float timeToRespawn = 30f;
	void Start () {
		UnSpawnItem();
		Randomiser();
	}
	
	void Update () {
		if(!manualSpawner && !isSpawn){
			UpdateTimer();	
		}
	}
	
	//гененируем рандом
	void Randomiser(){
		// The int overload excludes randomiserMax: a range of 0 to 10 with a threshold of 2 spawns
		// on 0, 1 or 2, a 30% chance.
		randomiserCurrent = Random.Range(randomiserMin,randomiserMax);
		
		if(randomiserCurrent <= randomiserNedeed){
			SpawnItem();
		}
	}
	
	//обратно отсчитывем таймер, что бы переспавнить предметы
	void UpdateTimer(){
		// A failed roll does not reset the timer, so once it expires the roll repeats every frame
		// until an item spawns.
		if(respawnTimer > 0){
			respawnTimer -= Time.deltaTime;
		}
		else {
			Randomiser();
		}
	}
	
	//спавн предмета
	public void SpawnItem(){
		isSpawn = true;
		itemModel.SetActive(true);
	}
	//деспавн предмета
	public void UnSpawnItem(){
		// Hiding the item restarts the full respawn delay.
		respawnTimer = timeToRespawn;
		isSpawn = false;
		itemModel.SetActive(false);
	}
}
