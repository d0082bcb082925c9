/*
 * Runs one play session of a vehicle game. Awake freezes time, and nothing plays until Open picks
 * a car model (and, in the combined space mode, a weapon whose EnemiesSpamer it enables), resets
 * the state for the chosen game type and restarts time. Each frame Update checks HP, advances the
 * optional countdown, and once the countdown has run out applies the rules for the game type:
 * distance and fuel, a timer for collected items, or a timer and distance label for checkpoints.
 * Pickup, enemy and checkpoint scripts change the public counters and call NextCheckpoint.
 * GameOver hides the car, saves a record, grants currency, shows the end screen and freezes time
 * again.
 */
using UnityEngine;

public class MakeGame : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach the session from their Start onward.
	/// </summary>
	public static MakeGame Instance;
	private GameUIController GameUI;

	public enum SpaceType{
		space2D,
		space3D,
		space2D_and_space3D,
	}
	public enum GameType{
		CollectedItem,
		LimitedFuel,
		Checkpoints
	};

	
	[Header("Game Starded?")]
	public bool isStart;

	[Header("Player")]
	public GameObject carDummy;
	public GameObject car;
	public GameObject[] carModels;
	public GameObject carInside;
	public GameObject[] viewsCarInside;
	public GameObject vehicleCamera;
	public GameObject subVehicleCamera;
	public bool cameraIsInside;
	public GameObject resetButton;
	public EnemiesSpamer ES;
	public float HP;
	public GameObject[] weapons;

	
	[Header("3D Location")]
	public GameObject gameWorld;
	[Header("Game Mods")]
	public bool isOneCarController;
	public SpaceType spaceType;
	public GameType gameType;
	[Header("Game Distance")]
	public GameObject distanceContainer;
	/// <summary>
	/// Movement of the active vehicle during the current frame; UpdateFuelValue burns fuel from it,
	/// so it is set just before that call.
	/// </summary>
	private float distance;
	public float currentDistance;
	/// <summary>
	/// Vehicle position at the previous frame; GameSettingsInitialization seeds it so the first
	/// frame does not count the distance from the world origin.
	/// </summary>
	private Vector3 lastPosition;
	
	[Header("Game Collected Item")]
	public GameObject collectedItemContainer;
	public int countPickUpItems;
	public int headshot;
	public GameObject[] enemies;
	[Header("Game Checkpoint")]
	public GameObject checkpointContainer;
	public GameObject []checkpoints;
	public GameObject nextCheckpoint;
	public int nextCheckpointIndex;
	private int countCheckPoints;
	[Header("Arrow Pointer")]
	public Transform ArrowPointer;
	public UILabel distanceLabel;
	public UILabel timerIncreaseLabel;
	public float distanceToNextChepoint;

	[Header("Car Dashboard")]
	public float carSpeed;
	public int carGear;

	[Header("Settings for Fuel")]
	public UISlider fuelSlider;
	[Range(0f,1f)]
	public float fuelValue;
	public float factorFuelDecrease;
	public float jerrycanValue;
	public float jerrycanValueRandom;
	public float helpFactorFuelSlider;
	
	/// <summary>
	/// Reserve tanks, 0 to 3, each shown by one fuelCountUI sprite, so fuelCountUI needs at least
	/// three entries.
	/// </summary>
	public int countFuel;
	public UI2DSprite[]fuelCountUI;
	public Sprite fuel_On;
	public Sprite fuel_Off;
	
	[Header("Timer")]
	public bool isIncraseTimer;
	public UILabel timerDecreaseLabel;
	public float timeToGameOver;
	private float timeInSeconds;
	private int seconds;
	private int minutes;
	
	[Header("Countdown")]
	public bool isCountdown;
	/// <summary>
	/// Seconds left before play starts. Update applies no game rules while it is above zero, and
	/// Countdown lets it fall to about -1 to show the last sprite.
	/// </summary>
	public float timerCountdown;
	public UI2DSprite countdownSprite;
	public TweenScale countdownScale;
	public Sprite[] countdown; 
	public AudioClip[] countDownSounds;
	
	[Header("Game Sounds")]
	public AudioClip pickUpItemSound;
	public AudioClip Headshoot;
	public AudioClip enemyShoot;
	
	public UnityEngine.UI.Image mobileControls1;
	public UnityEngine.UI.Image mobileControls2;
	public GameObject droneCameras;
	public int levelIndex;

	/// <summary>
	/// Time stays frozen until Open sets timeScale back to 1; the sleep timeout keeps the screen on
	/// during play.
	/// </summary>
	private void Awake() {
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 0f;
	}
	/// <summary>
	/// The other singletons are looked up in Start so their own Awake assignments have already run.
	/// </summary>
	private void Start () {
		GameUI = GameUIController.Instance;
		ES = EnemiesSpamer.Instance;
	}
	
	private void Update () {
		if(isStart){
			// GameOver clears isStart, but the rest of this frame's block still runs; later frames
			// skip it.
			if(HP <= 0){
				GameOver ();
			}
			if(isCountdown){
				Countdown();
			}
			// GameSettingsInitialization sets this to 0 when there is no countdown, so play starts
			// at once.
			if(timerCountdown <= 0){
				if(gameType == GameType.LimitedFuel){
					// distance is how far the active vehicle moved since the last frame.
					Vector3 position = (isOneCarController ? carDummy : car).transform.position;
					distance = Vector3.Distance(position, lastPosition);
					lastPosition = position;
					currentDistance += distance;
					UpdateFuelValue();
				}
				else if(gameType == GameType.CollectedItem){
					UpdateTime();
				}
				else if(gameType == GameType.Checkpoints){
					if(isOneCarController){
						distanceToNextChepoint = Vector3.Distance (carDummy.transform.position,nextCheckpoint.transform.position);
					} 
					else {
						distanceToNextChepoint = Vector3.Distance (car.transform.position,nextCheckpoint.transform.position);
					}

					UpdateTime();
					// For example, a distance of 42.6 prints as "43 m".
					distanceLabel.text = distanceToNextChepoint.ToString("0 m");
				}
				
				// The score display refreshes after the mode rules, so it shows values already
				// changed this frame.
				UpdateUI();
			}
		}
	}


	/// <summary>
	/// MakeSelect.Load calls this with the carousel index, which must be within carModels in the 3D
	/// modes. In the combined mode the index also picks a weapon: 0 to 2 use weapons[0], 3 and 4
	/// use weapons[1], and 5 or more use weapons[2]. The chosen weapon's EnemiesSpamer replaces the
	/// one found in Start.
	/// </summary>
	public void Open(int index){
		if(spaceType == SpaceType.space2D){
			
		}
		else if(spaceType == SpaceType.space3D){
			car = carModels[index];
		}
		else if(spaceType == SpaceType.space2D_and_space3D){
			car = carModels[index];
			if(index <= 2){
				weapons[0].SetActive(true);
				ES = weapons[0].GetComponent<EnemiesSpamer>();
			}
			else if(index > 2 && index <= 4){
				weapons[1].SetActive(true);
				ES = weapons[1].GetComponent<EnemiesSpamer>();
			}
			else if(index > 4){
				weapons[2].SetActive(true);
				ES = weapons[2].GetComponent<EnemiesSpamer>();
			}
		}
		// With a single car controller the shared dummy is activated instead of the chosen model,
		// and the class then reads positions from carDummy.
		if(isOneCarController){
			carDummy.SetActive(true);
		}
		else{
			car.SetActive(true);
		}

		// Settings are reset before time resumes, and isStart is set last, so the first Update of
		// play sees the initialised state.
		GameSettingsInitialization();
		Time.timeScale = 1f;
		ES.enabled = true;
		isStart = true;
	}


	public void Close(){
		
		
	}
	
	/// <summary>
	/// Moves timeInSeconds by the frame time and writes it as mm:ss. For example, 125.7 seconds
	/// gives 2 minutes and 5 seconds, shown as 02:05. When counting down, the game ends on the
	/// first frame that starts at or below zero.
	/// </summary>
	private void UpdateTime(){
		if(!isIncraseTimer){
			if(timeInSeconds > 0){
				timeInSeconds -= Time.deltaTime;
			}
			else{
				GameOver();
			}
			
			seconds = (int)(timeInSeconds % 60);
			minutes = (int)(timeInSeconds / 60);
			
			timerDecreaseLabel.text = string.Format("{0:00}:{1:00}",minutes , seconds);
		}
		else{
			timeInSeconds += Time.deltaTime;
			seconds = (int)(timeInSeconds % 60);
			minutes = (int)(timeInSeconds / 60);
			
			timerIncreaseLabel.text = string.Format("{0:00}:{1:00}",minutes , seconds);
		}
	}
	
	/// <summary>
	/// Sends the mode's current score to BestScore every frame. For collected items the first value
	/// is the item count and the second is (items + headshot) * 10, so 3 items and 2 headshots give
	/// 50.
	/// </summary>
	private void UpdateUI(){
		if(gameType == GameType.CollectedItem){
			// Enemies that time out subtract from this count, so it is clamped at zero before it
			// is shown.
			if(countPickUpItems < 0){
				countPickUpItems = 0;
			}
			BestScore.Instance.UpdateCurrentScore(countPickUpItems, (countPickUpItems + headshot) * 10);
		}
		else if(gameType == GameType.LimitedFuel){
			BestScore.Instance.UpdateCurrentScore((int)currentDistance, 0);
		}
		else if(gameType == GameType.Checkpoints){
			BestScore.Instance.UpdateCurrentScore((int)timeInSeconds, 0);
			
		}
	}
	
	/// <summary>
	/// Resets the state for the mode when a session opens. It runs after Open has chosen the car
	/// because the fuel mode seeds lastPosition from the active vehicle.
	/// </summary>
	private void GameSettingsInitialization(){
		if(gameType == GameType.CollectedItem){
			countPickUpItems = 0;
			timeInSeconds = timeToGameOver;
			collectedItemContainer.SetActive(true);
		}
		else if(gameType == GameType.LimitedFuel){
			currentDistance = 0;
			lastPosition = (isOneCarController ? carDummy : car).transform.position;
			collectedItemContainer.SetActive(false);
		}
		else if(gameType == GameType.Checkpoints){
			nextCheckpointIndex = 0;
			timeInSeconds = isIncraseTimer ? 0f : timeToGameOver;
			
			// With an empty checkpoint list, nextCheckpoint keeps its previous value.
			if(checkpoints.Length > 0){
				nextCheckpoint = checkpoints[nextCheckpointIndex];
				nextCheckpoint.SetActive(true);
			}
			collectedItemContainer.SetActive(false);
		}
		//если нет обратного отсчета, то выключить его
		if(!isCountdown){
			timerCountdown = 0f;
		}
	}
	
	/// <summary>
	/// Lowers timerCountdown each frame until it passes -1 and picks the sprite by one-second band:
	/// from 3 down to 2 shows countdown[0], then [1], then [2], and from 0 to -0.9 shows
	/// countdown[3] with the other sound. Below -0.9 the sprite is hidden. The sprite comparison
	/// makes each band's sound and tween fire once rather than every frame.
	/// </summary>
	private void Countdown(){
		if(timerCountdown > -1f){
			timerCountdown -= Time.deltaTime;

			if(!countdownSprite.gameObject.activeSelf){
				countdownSprite.gameObject.SetActive(true);
			}
		}

		// At 3 or above nothing is shown yet, though the sprite object is already active.
		if(timerCountdown >= 3f){

		}
		else if(timerCountdown >= 2f)
		{
			if(countdownSprite.sprite2D != countdown[0]){
				countdownSprite.sprite2D = countdown[0];
				AudioPlayer.Instance.PlaySound(countDownSounds[1]);
				countdownScale.PlayForward();
			}
		}
		else if(timerCountdown >= 1f)
		{
			if(countdownSprite.sprite2D != countdown[1]){
				countdownSprite.sprite2D = countdown[1];
				AudioPlayer.Instance.PlaySound(countDownSounds[1]);
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward();
			}
		}
		else if(timerCountdown >= 0f)
		{
			if(countdownSprite.sprite2D != countdown[2]){
				countdownSprite.sprite2D = countdown[2];
				AudioPlayer.Instance.PlaySound(countDownSounds[1]);
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward();
			}
		}
		else if(timerCountdown >= -0.9f)
		{
			if(countdownSprite.sprite2D != countdown[3]){
				countdownSprite.sprite2D = countdown[3];
				AudioPlayer.Instance.PlaySound(countDownSounds[0]);
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward();
			}
		}
		else{
			countdownSprite.gameObject.SetActive(false);	
		}

	}
	
	/// <summary>
	/// Takes the checkpoint the car touched and ignores any checkpoint other than the current
	/// target. A middle checkpoint hides itself and activates the next one in array order. The last
	/// one ends the game and stays active.
	/// </summary>
	public void NextCheckpoint(GameObject currentCheckpoint){
		if(currentCheckpoint == nextCheckpoint){
			if(nextCheckpointIndex < checkpoints.Length-1){	
				nextCheckpointIndex ++;
				nextCheckpoint = checkpoints[nextCheckpointIndex];
				currentCheckpoint.SetActive(false);
				nextCheckpoint.SetActive(true);
				countCheckPoints ++;
			}
			else if(nextCheckpointIndex == checkpoints.Length-1){
				GameOver();
			}
		}
	}
	
	public void ChengeCameraState(){
		cameraIsInside = !cameraIsInside;
	}
	//========================== FUEL ==========================//
	private void UpdateFuelValue(){
		
		// Only one branch runs per frame. An overfilled tank is clamped to 1 without burning fuel,
		// an empty tank spends a reserve, and otherwise fuel drops by distance *
		// factorFuelDecrease * 0.01; for example, moving 2 units with factor 5 costs 0.1.
		if(fuelValue > 1f){
			fuelValue = 1f;
		}
		else if(fuelValue <= 1f && fuelValue >= 0){
			fuelValue -= distance * factorFuelDecrease * 0.01f;
			// Keeps the slider a margin of helpFactorFuelSlider from each end: with a margin of
			// 0.1, fuel 0 shows 0.1, fuel 0.5 shows 0.5 and fuel 1 shows 0.9.
			fuelSlider.value = fuelValue*(1 - helpFactorFuelSlider*2) + helpFactorFuelSlider;
		}
		else if(fuelValue < 0f){
			DecraseFuelCount();
		}
	}
	
	public void IncraseFuelValue(){
		
		// A jerrycan adds jerrycanValue plus a random offset of up to jerrycanValueRandom either
		// way. The result can exceed 1 and is clamped on the next fuel update.
		fuelValue += jerrycanValue + Random.Range(-jerrycanValueRandom, jerrycanValueRandom);
		
	}
	
	public void IncraseFuelCount(){
		// At most three reserves are held; further pickups are ignored.
		if(countFuel < 3){
			fuelCountUI[countFuel].sprite2D = fuel_On;
			countFuel ++;
		}
	}
	
	public void DecraseFuelCount(){
		// Spending a reserve refills the current tank to full; with no reserves left the game
		// ends.
		if(countFuel > 0){
			fuelCountUI[countFuel-1].sprite2D = fuel_Off;
			countFuel --;
			fuelValue = 1f;     
		}
		else{
			GameOver();
		}
	}
	
	/// <summary>
	/// Adds one item and adds the given bonus to headshot; the pickup script passes 0.
	/// </summary>
	public void IncraseCountPickUpItems(int coins){
		countPickUpItems ++;
		headshot += coins;
	}
	
	/// <summary>
	/// Clears isStart first so Update stops applying game rules from the next frame, then hides
	/// whichever vehicle objects are assigned.
	/// </summary>
	public void GameOver(){
		isStart = false;
		if(carDummy){
			carDummy.SetActive(false);
		}
		if(car){
			car.SetActive(false);
		}
		
		SaveRecordsByTypeGame();
		AddCurrencyByType();
		MakeSelect.Instance.ShowEndGame();
		
		Time.timeScale = 0f;
	}
	
	/// <summary>
	/// The saved value is (items + headshot) * 10, the distance travelled, or the timer in whole
	/// seconds, depending on the mode.
	/// </summary>
	public void SaveRecordsByTypeGame(){
		if(gameType == GameType.CollectedItem){
			BestScore.Instance.SaveRecords((countPickUpItems + headshot) * 10);
		}
		else if(gameType == GameType.LimitedFuel){
			BestScore.Instance.SaveRecords((int)currentDistance);
		}
		else if(gameType == GameType.Checkpoints){
			BestScore.Instance.SaveRecords((int)timeInSeconds);
		}
	}
	/// <summary>
	/// The checkpoint mode grants currency with the same item-and-headshot formula as the
	/// collected-item mode.
	/// </summary>
	public void AddCurrencyByType(){
		if(gameType == GameType.CollectedItem){
			Debug.Log((countPickUpItems + headshot) * 10);
			RewardedVideoController.Instance.AddCurrency((countPickUpItems + headshot) * 10);
		}
		else if(gameType == GameType.LimitedFuel){
			RewardedVideoController.Instance.AddCurrency((int)currentDistance);
		}
		else if(gameType == GameType.Checkpoints){
			RewardedVideoController.Instance.AddCurrency((countPickUpItems+ headshot) *10);
		}
	}
    public void CloseMobileInputs()
    {
    }
}
