using UnityEngine;

/// <summary>
/// Sits disabled until MakeGame.Open enables it; then every spawnInterval of game time brings one
/// of its enemies at one of its spawn points, each picked at random.
/// </summary>
public class EnemiesSpamer : MonoBehaviour {
	public static EnemiesSpamer Instance;
	public GameObject[] enemies;
	public Transform[] spawnPoints;
	public float spawnInterval;
	float spawnTimer;

	private void Awake() {
		Instance = this;
	}

	private void Update () {
		spawnTimer += Time.deltaTime;
		if(spawnTimer >= spawnInterval){
			spawnTimer = 0f;
			GameObject enemy = Instantiate(enemies[Random.Range(0, enemies.Length)]);
			enemy.transform.position = spawnPoints[Random.Range(0, spawnPoints.Length)].position;
		}
	}
}
