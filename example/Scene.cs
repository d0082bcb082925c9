/*
 * Builds a level in code: the engine is emptied, then the camera, sound player, score labels,
 * select screen, round controller, vehicles, enemy spawners, checkpoints and pickups are created
 * and wired to each other, and one frame runs. That frame calls Awake on every active behaviour,
 * which sets the static Instance fields that Program and the tests read, and Start on every
 * enabled one. After that, Wait advances game time in fixed frames and Shown finds what is
 * visible.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// A level's scene, as the engine would load it, built in code on the stand-in engine. Art and
/// sounds are blank placeholders: named Sprite and AudioClip objects.
/// </summary>
public static class Scene {
	/// <summary>
	/// Length of one frame in seconds: wait 4 runs 200 of these frames, and drive runs exactly one.
	/// </summary>
	public const float Step = 0.02f;

	/// <summary>
	/// Builds a fresh scene and runs its first frame.
	/// </summary>
	public static void Build(MakeGame.GameType gameType, MakeGame.SpaceType spaceType) {
		// Must come first, or the objects and the awoken and started sets of an earlier build stay
		// in the engine, and a timeScale of 0 left by a game over would freeze the new scene.
		Engine.Clear();
		Add<Camera>("Main Camera").transform.position = new Vector3(0f, 5f, -10f);
		Add<AudioPlayer>("AudioPlayer").audioSource = Add<AudioSource>("AudioSource");
		Add<GameUIController>("GameUIController");
		Add<RewardedVideoController>("RewardedVideoController");
		BestScore best = Add<BestScore>("BestScore");
		best.countLabel = Add<UILabel>("count");
		best.scoreLabel = Add<UILabel>("score");
		best.bestLabel = Add<UILabel>("best");

		MakeSelect select = Add<MakeSelect>("MakeSelect");
		select.selectContainer = Make("select");
		select.gameContainer = Make("game");
		select.endGameContainer = Make("end");
		select.select3dContainer = Make("select 3D");
		// All six previews are built hidden; MakeSelect decides which one shows once the first
		// frame runs.
		select.selectItems = Enumerable.Range(0, 6).Select(i => Make("preview " + i, false)).ToArray();

		MakeGame game = Add<MakeGame>("MakeGame");
		game.gameType = gameType;
		game.spaceType = spaceType;
		game.HP = 100f;
		game.isCountdown = true;
		game.timerCountdown = 3.5f;
		game.countdownSprite = Add<UI2DSprite>("countdown", false);
		game.countdownScale = game.countdownSprite.gameObject.AddComponent<TweenScale>();
		game.countdown = Sprites("3", "2", "1", "go");
		game.countDownSounds = new[] { new AudioClip { name = "go" }, new AudioClip { name = "beep" } };
		game.isIncraseTimer = gameType == MakeGame.GameType.Checkpoints;
		game.timeToGameOver = 60f;
		game.timerDecreaseLabel = Add<UILabel>("timer down");
		game.timerIncreaseLabel = Add<UILabel>("timer up");
		game.distanceLabel = Add<UILabel>("distance");
		game.fuelSlider = Add<UISlider>("fuel");
		game.fuelValue = 1f;
		game.factorFuelDecrease = 1f;
		game.jerrycanValue = 0.5f;
		game.jerrycanValueRandom = 0f;
		game.helpFactorFuelSlider = 0.05f;
		game.fuel_On = new Sprite { name = "fuel on" };
		game.fuel_Off = new Sprite { name = "fuel off" };
		// Three spare-can icons start on fuel_Off; Status counts as full only those showing
		// fuel_On.
		game.fuelCountUI = Enumerable.Range(0, 3).Select(i => Add<UI2DSprite>("spare can " + i)).ToArray();
		foreach (UI2DSprite can in game.fuelCountUI) {
			can.sprite2D = game.fuel_Off;
		}
		game.pickUpItemSound = new AudioClip { name = "pickup" };
		game.enemyShoot = new AudioClip { name = "shot" };

		game.carModels = Enumerable.Range(0, 6).Select(i => Vehicle("car " + i)).ToArray();
		game.carDummy = Vehicle("carDummy");
		// Only space2D gets a car here, model 0; in the other spaces the car stays unset until a
		// vehicle is loaded.
		if (spaceType == MakeGame.SpaceType.space2D) {
			game.car = game.carModels[0];
		}

		// The enemy is a hidden template: Engine skips inactive objects, so only the active copies
		// made by Instantiate ever run.
		SpriteChoise enemy = Add<SpriteChoise>("enemy", false);
		enemy.renderer = enemy.gameObject.AddComponent<SpriteRenderer>();
		enemy.enemies = Sprites("enemy A", "enemy B");
		enemy.enemyDestroyIntervalMax = 5f;
		Transform[] spawnPoints = Enumerable.Range(0, 3).Select(i => Make("spawn point " + i).transform).ToArray();
		// A disabled spawner gets neither Start nor Update from Engine until it is enabled; all
		// spawners share the one template and the three spawn points.
		EnemiesSpamer Spawner(string name, bool active) {
			EnemiesSpamer spawner = Add<EnemiesSpamer>(name, active);
			spawner.enabled = false;
			spawner.enemies = new[] { enemy.gameObject };
			spawner.spawnPoints = spawnPoints;
			spawner.spawnInterval = 4f;
			return spawner;
		}
		// Only this spawner is active, so its Awake is the one that sets EnemiesSpamer.Instance;
		// the three weapon groups stay hidden.
		Spawner("EnemiesSpamer", true);
		game.weapons = Enumerable.Range(0, 3).Select(i => Spawner("weapons " + i, false).gameObject).ToArray();

		game.checkpoints = new[] { 30f, 60f, 90f }.Select(z => {
			GameObject checkpoint = Make("checkpoint " + z, false);
			checkpoint.transform.position = new Vector3(0f, 0f, z);
			return checkpoint;
		}).ToArray();

		// The first bills its camera, the second bobs and spins, the third is manual.
		game.collectedItemContainer = Make("collected items");
		for (int i = 0; i < 3; i++) {
			PickUpItemsSpawn spawn = Add<PickUpItemsSpawn>("item spawn " + i);
			PickUpItem item = Add<PickUpItem>("item " + i);
			item.renderer = item.gameObject.AddComponent<SpriteRenderer>();
			item.variants = Sprites("coin", "gem");
			item.ItemSpawn = spawn;
			item.transform.position = new Vector3(5f * i, 0f, 10f);
			item.isBillBoard = i == 0;
			item.isMoved = item.isRotate = i == 1;
			item.speedMove = 0.3f;
			item.speedRotate = 90f;
			item.maxHeight = 1f;
			spawn.itemModel = item.gameObject;
			spawn.manualSpawner = i == 2;
			spawn.randomiserMax = 1;
			spawn.timeToRespawn = 5f;
		}
		// Sets the Instance fields before any command runs.
		Engine.Frame(Step);
	}

	/// <summary>
	/// Runs the engine for the given seconds in frames of Step.
	/// </summary>
	public static void Wait(float seconds) {
		// The frame count is rounded: 5.1 seconds gives 255 frames, and 0.01 seconds gives none.
		for (int i = 0; i < System.Math.Round(seconds / Step); i++) {
			Engine.Frame(Step);
		}
	}

	/// <summary>
	/// The shown objects that carry a T.
	/// </summary>
	public static GameObject[] Shown<T>() {
		// Looks only at objects still in the engine's list, so a destroyed object is gone once its
		// frame ends, and hidden objects fail the activeSelf test.
		return Engine.objects.Where(o => o.activeSelf && o.GetComponent<T>() != null).ToArray();
	}

	static GameObject Make(string name, bool active = true) {
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(active);
		return gameObject;
	}

	static T Add<T>(string name, bool active = true) where T : Component, new() {
		return Make(name, active).AddComponent<T>();
	}

	static Sprite[] Sprites(params string[] names) {
		return names.Select(name => new Sprite { name = name }).ToArray();
	}

	static GameObject Vehicle(string name) {
		// Each vehicle is hidden, tagged Player and carries a Collider, which the pickup command
		// passes to an item's OnTriggerEnter.
		GameObject vehicle = Add<Collider>(name, false).gameObject;
		vehicle.tag = "Player";
		return vehicle;
	}
}
