/*
 * Each test builds a scene with Scene.Build, drives it with the same commands Program reads, and
 * then checks scene objects, labels, PlayerPrefs and the console text. Engine, Time, PlayerPrefs,
 * Console and every Instance field are static and shared, so tests must not run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game played through the example's scene and commands, as a player would.
/// </summary>
public class GameTests {
	/// <summary>
	/// Collects everything written to the console during one test, including the sound lines that
	/// AudioSource prints.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		// PlayerPrefs lives for the whole run, so it is cleared here to let records and currency
		// start at zero in every test.
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Load followed by 200 frames carries the round past its 3.5 second countdown, so play is
	/// already under way when this returns.
	/// </summary>
	static MakeGame Round(MakeGame.GameType gameType, MakeGame.SpaceType spaceType = MakeGame.SpaceType.space3D) {
		Scene.Build(gameType, spaceType);
		Play("load", "wait 4");
		return MakeGame.Instance;
	}

	static void Play(params string[] commands) {
		foreach (string command in commands) {
			Program.Do(command);
		}
	}

	[Fact]
	public void J1_SelectCyclesPreviewsAndWraps() {
		Scene.Build(MakeGame.GameType.CollectedItem, MakeGame.SpaceType.space3D);
		MakeSelect select = MakeSelect.Instance;
		Assert.True(select.selectContainer.activeSelf);
		Assert.True(select.selectItems[0].activeSelf);
		Play("left");
		Assert.Equal(5, select.itemIndex);
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 6).Where(i => select.selectItems[i].activeSelf));
		Play("right", "right");
		Assert.Equal(1, select.itemIndex);
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 6).Where(i => select.selectItems[i].activeSelf));
	}

	[Fact]
	public void J2_StartOpensTheRoundWithTheShownVehicleAndItsWeaponGroup() {
		foreach ((int index, int group) in new[] { (2, 0), (3, 1), (5, 2) }) {
			Scene.Build(MakeGame.GameType.CollectedItem, MakeGame.SpaceType.space2D_and_space3D);
			for (int i = 0; i < index; i++) {
				Play("right");
			}
			Play("load");
			MakeGame game = MakeGame.Instance;
			MakeSelect select = MakeSelect.Instance;
			Assert.False(select.selectContainer.activeSelf);
			Assert.False(select.select3dContainer.activeSelf);
			Assert.True(select.gameContainer.activeSelf);
			Assert.Same(game.carModels[index], game.car);
			Assert.True(game.car.activeSelf);
			Assert.Equal(new[] { group }, Enumerable.Range(0, 3).Where(i => game.weapons[i].activeSelf));
			Assert.True(game.weapons[group].GetComponent<EnemiesSpamer>().enabled);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void J3_CountdownStepsThenTimersStart() {
		Scene.Build(MakeGame.GameType.CollectedItem, MakeGame.SpaceType.space3D);
		MakeGame game = MakeGame.Instance;
		Play("load");
		foreach (string step in new[] { "3", "2", "1" }) {
			Play(step == "3" ? "wait 0.6" : "wait 1");
			Assert.Equal(step, game.countdownSprite.sprite2D.name);
			Assert.Null(game.timerDecreaseLabel.text);
		}
		Play("wait 1");
		Assert.Equal("go", game.countdownSprite.sprite2D.name);
		Assert.Equal("00:59", game.timerDecreaseLabel.text);
		Assert.Equal("sound: beep\nsound: beep\nsound: beep\nsound: go\n", output.ToString());
		Play("wait 1");
		Assert.False(game.countdownSprite.gameObject.activeSelf);
	}

	[Fact]
	public void J4_CollectedItemsScoreUntilTimeUp() {
		MakeGame game = Round(MakeGame.GameType.CollectedItem);
		Play("pickup", "pickup");
		game.IncraseCountPickUpItems(1);
		Play("wait 1");
		Assert.Equal("00:58", game.timerDecreaseLabel.text);
		Assert.Equal("3", BestScore.Instance.countLabel.text);
		Assert.Equal("40", BestScore.Instance.scoreLabel.text);
		Play("wait 59");
		Assert.True(MakeSelect.Instance.endGameContainer.activeSelf);
	}

	[Fact]
	public void J5_FuelDrainsWithDistanceAndSpareCansRefill() {
		MakeGame game = Round(MakeGame.GameType.LimitedFuel);
		Play("drive 0 40");
		Assert.Equal("40", BestScore.Instance.countLabel.text);
		Assert.Equal(0.6f * 0.9f + 0.05f, game.fuelSlider.value, 3);
		Play("jerrycan");
		Assert.Equal(1.1f, game.fuelValue, 3);
		// The third item spawns only manually, so the wait of 5 lets the first two come back for
		// the fourth pickup.
		Play("pickup", "pickup", "pickup", "wait 5", "pickup");
		Assert.Equal(3, game.countFuel);
		Assert.All(game.fuelCountUI, can => Assert.Same(game.fuel_On, can.sprite2D));
		for (int cans = 2; cans >= 0; cans--) {
			Play("drive 0 110", "wait 0.02");
			Assert.Equal(cans, game.countFuel);
			Assert.Equal(1f, game.fuelValue);
			Assert.Same(game.fuel_Off, game.fuelCountUI[cans].sprite2D);
		}
		Play("drive 0 110", "wait 0.02");
		Assert.True(MakeSelect.Instance.endGameContainer.activeSelf);
	}

	[Fact]
	public void J6_OnlyTheExpectedCheckpointCountsAndTheLastEnds() {
		MakeGame game = Round(MakeGame.GameType.Checkpoints, MakeGame.SpaceType.space2D);
		Play("drive 0 10", "wait 1");
		Assert.Equal("20 m", game.distanceLabel.text);
		Assert.Equal("00:01", game.timerIncreaseLabel.text);
		Play("checkpoint 2", "checkpoint 1");
		Assert.Same(game.checkpoints[0], game.nextCheckpoint);
		Play("checkpoint 0", "checkpoint 1");
		Assert.Same(game.checkpoints[2], game.nextCheckpoint);
		Assert.Equal(new[] { false, false, true }, game.checkpoints.Select(c => c.activeSelf));
		Assert.True(MakeSelect.Instance.gameContainer.activeSelf);
		Play("checkpoint 2");
		Assert.True(MakeSelect.Instance.endGameContainer.activeSelf);
		// In the new round the up-timer should start again from zero instead of continuing from
		// the last round.
		Play("menu", "load", "wait 1.5");
		Assert.Equal("00:01", game.timerIncreaseLabel.text);
	}

	[Fact]
	public void J7_PickupsAnimateAndOnlyThePlayerCollects() {
		MakeGame game = Round(MakeGame.GameType.CollectedItem);
		GameObject[] items = Scene.Shown<PickUpItem>();
		Assert.Equal(3, items.Length);
		Assert.NotEqual(0f, items[0].transform.eulerAngles.y);
		Assert.True(items[1].transform.position.y > 0f);
		Assert.NotEqual(0f, items[1].transform.eulerAngles.y);
		Assert.Contains(items[1].GetComponent<SpriteRenderer>().sprite, items[1].GetComponent<PickUpItem>().variants);

		items[0].SendMessage("OnTriggerEnter", new GameObject("rock").AddComponent<Collider>());
		Assert.Equal(0, game.countPickUpItems);
		Assert.True(items[0].activeSelf);
		Play("pickup", "pickup", "pickup");
		Assert.Equal(3, game.countPickUpItems);
		Assert.Empty(Scene.Shown<PickUpItem>());
		Assert.Equal(3, output.ToString().Split('\n').Count(line => line == "sound: pickup"));
		Play("wait 5.1");
		// After 5.1 seconds only the two automatic spawns have come back; the manual one stays
		// gone.
		Assert.Equal(items.Take(2), Scene.Shown<PickUpItem>());
	}

	[Fact]
	public void J8_EnemiesSpawnAndExpireWithoutTakingTheScoreBelowZero() {
		MakeGame game = Round(MakeGame.GameType.CollectedItem);
		Play("pickup", "wait 0.1");
		GameObject enemy = Assert.Single(Scene.Shown<SpriteChoise>());
		Assert.Contains(enemy.GetComponent<SpriteRenderer>().sprite, enemy.GetComponent<SpriteChoise>().enemies);
		Play("wait 5");
		Assert.False(enemy);
		Assert.Equal(0, game.countPickUpItems);
		Assert.Contains("sound: shot", output.ToString());
		Play("wait 4");
		Assert.Equal(0, game.countPickUpItems);
		Assert.Equal("0", BestScore.Instance.scoreLabel.text);
	}

	[Fact]
	public void J9_GameOverHidesTheVehicleKeepsTheRecordAndAddsCurrency() {
		MakeGame game = Round(MakeGame.GameType.CollectedItem);
		Play("pickup", "hp 0", "wait 0.02");
		Assert.False(game.car.activeSelf);
		Assert.True(MakeSelect.Instance.endGameContainer.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("10", BestScore.Instance.bestLabel.text);
		Assert.Equal(10, PlayerPrefs.GetInt("Currency"));
	}

	[Fact]
	public void J10_CameraButtonFlipsTheInsideCamera() {
		MakeGame game = Round(MakeGame.GameType.CollectedItem);
		Play("camera");
		Assert.True(game.cameraIsInside);
		Play("camera");
		Assert.False(game.cameraIsInside);
	}

	[Fact]
	public void J11_AnotherRoundKeepsTheBestRecord() {
		MakeGame game = Round(MakeGame.GameType.CollectedItem);
		Play("pickup", "pickup", "hp 0", "wait 0.02", "menu");
		Assert.True(MakeSelect.Instance.selectContainer.activeSelf);
		Play("hp 100", "load", "pickup", "hp 0", "wait 0.02");
		Assert.True(MakeSelect.Instance.endGameContainer.activeSelf);
		Assert.Equal(1, game.countPickUpItems);
		Assert.Equal("20", BestScore.Instance.bestLabel.text);
		Assert.Equal(30, PlayerPrefs.GetInt("Currency"));
	}
}
