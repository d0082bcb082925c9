/*
 * Animates a collectable and reports its pickup to MakeGame. While a session runs, it either faces
 * the main camera or bobs between two heights and spins. When a collider tagged Player enters its
 * trigger, it credits the current game mode, hides itself through its spawner and plays the pickup
 * sound.
 */
using UnityEngine;

public class PickUpItem : MonoBehaviour {
	public MakeGame GS;
	public Sprite[] variants;
	public SpriteRenderer renderer;
	public PickUpItemsSpawn ItemSpawn;
	public bool isBillBoard;
	public bool isRotate;
	public float speedRotate;
	public bool isMoved;
	public float speedMove;
	
	Vector3 direction = Vector3.up;

	public float minHeight;
	public float maxHeight;

	Camera mainCamera;
	private void Start () {
		GS = MakeGame.Instance;
		mainCamera = Camera.main;
		// The int overload of Random.Range excludes the upper bound, so every variant can be
		// picked.
		renderer.sprite = variants[Random.Range(0,variants.Length)];
	}
	
	private void Update () {
		// Animation pauses while no session is running.
		if(GS.isStart){
			AnimationSprite2d();
		}
	}
	
	private void AnimationSprite2d(){
		if(isBillBoard){
			renderer.transform.LookAt(mainCamera.transform);
		}
		else{
			if(isMoved){
				// direction changes only at the bounds and starts upward.
				if(transform.localPosition.y <= minHeight){
					direction = Vector3.up;
				}
				else if (transform.localPosition.y >= maxHeight){
					direction = Vector3.down;
				}
				
				// Translate moves along the object's own up axis, which rotation about Vector3.up
				// leaves unchanged.
				transform.Translate(direction * Time.deltaTime * speedMove);
			}
			if(isRotate){
				transform.Rotate(Vector3.up,speedRotate * Time.deltaTime) ;
			}
		}
	}
	
	void OnTriggerEnter (Collider col){
		if(col.CompareTag("Player")){
			PickItem();
		}
	}
	
	/// <summary>
	/// The checkpoint mode credits nothing, but the item is still removed and the sound still
	/// plays.
	/// </summary>
	private void PickItem(){
		if(GS.gameType == MakeGame.GameType.LimitedFuel){
			GS.IncraseFuelCount();
		}
		else if(GS.gameType == MakeGame.GameType.CollectedItem){
			GS.IncraseCountPickUpItems(0);
		}
		ItemSpawn.UnSpawnItem();
		AudioPlayer.Instance.PlaySound(GS.pickUpItemSound);
	}
}
