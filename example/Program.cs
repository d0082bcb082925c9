using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene for MODE [SPACE], then reads what the player does from standard
/// input, one command a line, and prints the scene's status after each.
/// </summary>
public static class Program {
	const string Commands = "commands: left, right, load, wait S, drive X Z, pickup, jerrycan, checkpoint N, camera, hp N, menu";

	static void Main(string[] args) {
		if (args.Length == 0) {
			Console.WriteLine("usage: MODE [SPACE], MODE: CollectedItem, LimitedFuel or Checkpoints; SPACE: space2D, space3D or space2D_and_space3D");
			return;
		}
		Scene.Build(Enum.Parse<MakeGame.GameType>(args[0]), args.Length > 1 ? Enum.Parse<MakeGame.SpaceType>(args[1]) : MakeGame.SpaceType.space3D);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Do(line);
			Console.WriteLine(Status());
		}
	}

	/// <summary>
	/// One thing the player does: a button of the select or game screen, time passing, or the
	/// vehicle driving and meeting a pickup or a checkpoint.
	/// </summary>
	public static void Do(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		MakeGame game = MakeGame.Instance;
		GameObject vehicle = game.isOneCarController ? game.carDummy : game.car;
		switch (words.FirstOrDefault()) {
			case "left": MakeSelect.Instance.SwitchLeft(); break;
			case "right": MakeSelect.Instance.SwitchRight(); break;
			case "load": MakeSelect.Instance.Load(); break;
			case "wait": Scene.Wait(float.Parse(words[1])); break;
			case "drive":
				if (vehicle) {
					vehicle.transform.position += new Vector3(float.Parse(words[1]), 0f, float.Parse(words[2]));
				}
				Engine.Frame(Scene.Step);
				break;
			case "pickup":
				GameObject item = Scene.Shown<PickUpItem>().FirstOrDefault();
				if (item && vehicle) {
					item.SendMessage("OnTriggerEnter", vehicle.GetComponent<Collider>());
				}
				break;
			case "jerrycan": game.IncraseFuelValue(); break;
			case "checkpoint": game.NextCheckpoint(game.checkpoints[int.Parse(words[1])]); break;
			case "camera": game.ChengeCameraState(); break;
			case "hp": game.HP = float.Parse(words[1]); break;
			case "menu": MakeSelect.Instance.ShowSelect(); break;
			default: Console.WriteLine(Commands); break;
		}
	}

	/// <summary>
	/// What the screen shows, read from the scene.
	/// </summary>
	public static string Status() {
		MakeSelect select = MakeSelect.Instance;
		MakeGame game = MakeGame.Instance;
		BestScore best = BestScore.Instance;
		string screen = select.selectContainer.activeSelf ? "select" : select.gameContainer.activeSelf ? "game" : "end";
		string countdown = game.countdownSprite.gameObject.activeSelf ? game.countdownSprite.sprite2D?.name : "-";
		int cans = game.fuelCountUI.Count(can => can.sprite2D == game.fuel_On);
		int enemies = Scene.Shown<SpriteChoise>().Length;
		return $"{screen} | preview {select.itemIndex} | countdown {countdown} | timer {game.timerDecreaseLabel.text} up {game.timerIncreaseLabel.text}"
			+ $" | distance {game.distanceLabel.text} | fuel {game.fuelSlider.value:0.00} cans {cans} | count {best.countLabel.text} score {best.scoreLabel.text}"
			+ $" | best {best.bestLabel.text} | currency {PlayerPrefs.GetInt("Currency")} | enemies {enemies} | inside camera {game.cameraIsInside}";
	}
}
