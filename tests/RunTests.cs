/*
 * Plays runs by tapping play and by posting the messages a run reacts to, such as coin gain, bonus
 * and bullet damage. It then checks game over, resurrect, pause, tutorial, map order and target
 * death. StartRun waits 150 frames after the tap before the runner is read, and Hit posts bullet
 * damage of the given amount. The paired run test shares one prefs file, so the second start sees
 * the coins and best saved by the first. The map and target checks build a MapLocation and an urn
 * by hand instead of waiting for the run to reach them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests
{
	static Character Runner()
	{
		return Object.FindObjectOfType(typeof(Character)) as Character;
	}

	static void StartRun()
	{
		Play.Start();
		Play.Tap("playButton", 150);
	}

	static void Hit(float damage)
	{
		Messenger<CharacterDamageType, float>.postMessage(GameMessageType.OnPlayerDamage, CharacterDamageType.BULLET, damage);
	}

	[Fact]
	public void ARunLaysOutSectionsAndItsGameOverBanksTheCoinsAndANewStartKeepsTheBest()
	{
		string prefs = Isolated.NewPrefsFile();
		Isolated.Run(prefs, RunToGameOver);
		Isolated.Run(prefs, RunAgainToGameOver);
	}

	static void RunToGameOver()
	{
		StartRun();
		Character runner = Runner();
		// After 150 frames the runner is past -5 on z and a section is laid out.
		Assert.True(runner.transform.position.z < -5);
		Assert.True(Object.FindObjectOfType(typeof(CanyonSection)) != null);
		// A posted gain of 4 raises the run's coins by at least 4; the wallet is read before game
		// over.
		Messenger<int>.postMessage(GameMessageType.OnPlayerGainCoin, 4);
		int wallet = GameManager.GetInstance().coins.GetAmount();
		int earned = runner.GetCoins();
		Assert.True(earned >= 4);
		Hit(1000);
		Engine.Frames(90);
		Assert.True(Play.IsOpen("GameOverMenu"));
		Assert.Contains(earned.ToString(), Host.Labels());
		// Game over banks the run's coins exactly once: the wallet grows by earned, the best
		// equals it, and going back to the menu adds nothing.
		Assert.Equal(wallet + earned, GameManager.GetInstance().coins.GetAmount());
		Assert.Equal(earned, GameManager.GetInstance().GetBestScore());
		Play.Tap("menuButton", 90);
		Assert.True(Play.IsOpen("MainMenu"));
		Assert.Equal(wallet + earned, GameManager.GetInstance().coins.GetAmount());
		Assert.Empty(Engine.errors);
		// AppContext data outlives the isolated load context, so the next start can read this
		// best.
		System.AppContext.SetData("best", earned);
	}

	static void RunAgainToGameOver()
	{
		StartRun();
		// The second run earns less, so the game-over screen must show the first run's best.
		Assert.True(Runner().GetCoins() < (int)System.AppContext.GetData("best"));
		Hit(1000);
		Engine.Frames(90);
		Assert.Contains("BEST " + System.AppContext.GetData("best"), Host.Labels());
	}

	[Fact]
	public void EachResurrectCostsOnePotionMoreAndTheRunGoesOn()
	{
		Isolated.Run(Resurrect);
	}

	static void Resurrect()
	{
		StartRun();
		GameManager game = GameManager.GetInstance();
		game.UnlockLevel((int)GameSettings.instance.definition.potionUnlockLevel + 1);
		game.potions.AddAmount(3);
		Hit(1000);
		Engine.Frames(60);
		Assert.True(Play.IsOpen("ResurrectMenu"));
		Play.Tap("yesButton", 60);
		Assert.False(Play.IsOpen("ResurrectMenu"));
		Assert.Equal(2, game.potions.GetAmount());
		Assert.True(Runner().GetHealth() > 0);
		Engine.Frames(150);
		Hit(1000);
		Engine.Frames(60);
		Play.Tap("yesButton", 60);
		// From 3 potions the first resurrect leaves 2 and the second 0, so they cost 1 and then 2.
		Assert.Equal(0, game.potions.GetAmount());
		Engine.Frames(150);
		Hit(1000);
		Engine.Frames(60);
		Assert.True(Play.IsOpen("ResurrectMenu"));
		Assert.Null(Host.FindInput("yesButton"));
		// With no potions the yes button is gone, and buy opens the store over the resurrect menu.
		Play.Tap("buyButton", 10);
		Assert.True(Play.IsOpen("StoreMenu"));
		// A purchase dialog takes the app to the background and back: the countdown waits for the
		// store.
		Engine.SetPaused(true);
		Engine.SetPaused(false);
		// 400 frames after pause and resume the menu is still up, so the countdown holds while the
		// store is open.
		Engine.Frames(400);
		Assert.True(Play.IsOpen("ResurrectMenu"));
		Play.Tap("closeButton", 60);
		// The earned-currency alert closing resumes it again: one countdown, from the top.
		Messenger.postMessage(GameMessageType.OnCloseCurrencyEarned);
		// Game over comes between 100 and 200 frames after the alert closes.
		Engine.Frames(100);
		Assert.True(Play.IsOpen("ResurrectMenu"));
		Engine.Frames(100);
		Assert.True(Play.IsOpen("GameOverMenu"));
	}

	[Fact]
	public void PauseStopsTimeAndHoldsTheSoundAndTiltTogglesAndRestartWhilePausedRunsAgainWithoutTheTiltHint()
	{
		Isolated.Run(PauseMenu);
	}

	static void PauseMenu()
	{
		StartRun();
		Assert.Contains("TILT TO MOVE!", Host.Labels());
		// A tilt is given during the first run, and the restarted run must no longer show the
		// hint.
		Input.SetAcceleration(new Vector3(0.3f, 0, 0));
		Engine.Frames(5);
		Input.SetAcceleration(Vector3.zero);
		Play.Tap("pauseButton", 5);
		Assert.True(Play.IsOpen("PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		Play.Tap("soundButton", 5);
		Assert.False(GlobalSoundManager.GetInstance().isSoundOn);
		Play.Tap("tiltHighButton", 5);
		// The high button saves 2 under tilt and leaves exactly one tilt button selected.
		Assert.Equal(2, PlayerPrefs.GetInt("tilt", 1));
		List<DefaultToggleSensitivityButton> selected = new List<DefaultToggleSensitivityButton>(((PauseMenu)Object.FindObjectOfType(typeof(PauseMenu))).tiltButtons).FindAll(b => b.isSelected);
		Assert.Single(selected);
		Play.Tap("resumeButton", 5);
		Assert.False(Play.IsOpen("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		Character runner = Runner();
		Play.Tap("pauseButton", 5);
		Play.Tap("restartButton", 60);
		Assert.True(runner == null);
		Assert.True(Play.IsOpen("MainMenu"));
		Play.Tap("playButton", 150);
		Assert.True(Runner().transform.position.z < -5);
		Assert.DoesNotContain("TILT TO MOVE!", Host.Labels());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheFirstStarOpensTheTutorialOnce()
	{
		Isolated.Run(Tutorial);
	}

	static void Tutorial()
	{
		StartRun();
		// Only the first bonus opens the tutorial, which stops time until resumed and saves that
		// it was seen.
		Messenger<int>.postMessage(GameMessageType.OnPlayerGainBonus, 1);
		Engine.Frames(5);
		Assert.True(Play.IsOpen("Tutorial1Menu"));
		Assert.Equal(0f, Time.timeScale);
		Play.Tap("resumeButton", 5);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("hasSeenTutorial1", 0));
		Messenger<int>.postMessage(GameMessageType.OnPlayerGainBonus, 1);
		Engine.Frames(5);
		Assert.False(Play.IsOpen("Tutorial1Menu"));
	}

	[Fact]
	public void TheMapGoesOnByStageThenLevelAndEndsAfterTheLast()
	{
		Isolated.Run(Map);
	}

	static void Map()
	{
		Play.Start();
		List<CanyonTypeItem> canyons = GameManager.GetInstance().canyonTypes;
		CanyonTypeItem first = canyons[0];
		MapLocation map = new MapLocation() { currentCanyon = first, currentCanyonLevel = first.levels[1], currentLevelId = 1, currentCanyonStage = first.levels[1].stages[0] };
		Assert.Equal(MapIncrementResult.NEXT_STAGE, map.IncrementStage());
		Assert.Same(first.levels[1].stages[1], map.currentCanyonStage);
		// Two increments from the first stage give NEXT_STAGE then NEW_LEVEL, so that level has
		// two stages.
		Assert.Equal(MapIncrementResult.NEW_LEVEL, map.IncrementStage());
		Assert.Same(first.levels[2], map.currentCanyonLevel);
		MapIncrementResult result = MapIncrementResult.NEXT_STAGE;
		while (map.currentCanyon == first)
		{
			result = map.IncrementStage();
		}
		// Leaving a canyon is reported as a new level, landing on canyon 1 at its first level.
		Assert.Equal(MapIncrementResult.NEW_LEVEL, result);
		Assert.Equal(1, map.currentCanyonId);
		Assert.Same(canyons[1].levels[0], map.currentCanyonLevel);
		CanyonTypeItem last = canyons[canyons.Count - 1];
		map.currentCanyon = last;
		map.currentCanyonId = canyons.Count - 1;
		map.currentLevelId = last.levels.Length - 1;
		map.currentCanyonLevel = last.levels[map.currentLevelId];
		map.currentCanyonStage = map.currentCanyonLevel.stages[map.currentCanyonLevel.stages.Length - 1];
		// Past the last stage of the last level of the last canyon, the map ends the game and
		// keeps the canyon.
		Assert.Equal(MapIncrementResult.GAME_OVER, map.IncrementStage());
		Assert.Same(last, map.currentCanyon);
	}

	[Fact]
	public void ATargetDiesOnceAtZeroHealthAndDropsItsLoot()
	{
		Isolated.Run(TargetDeath);
	}

	static void TargetDeath()
	{
		StartRun();
		CanyonSection section = Runner().canyonManager.currentSection;
		GameObject urnObject = Spawner2.Spawn((GameObject)Resources.Load("Urn"), Runner().transform.position + new Vector3(0, 0, -20), Quaternion.identity);
		Target urn = urnObject.GetComponentInChildren<Target>();
		urn.Init(Runner(), section);
		int deaths = 0;
		urn.onDestroyed += delegate(Target t) { deaths++; };
		int loot = section.consumables.Count;
		// One below max health keeps it alive; the next point kills it, and a further hit adds no
		// second death.
		urn.TakeDamage(urn.maxHealth - 1);
		Assert.False(urn.isDead);
		urn.TakeDamage(1);
		urn.TakeDamage(1);
		Engine.Frames(5);
		Assert.True(urn.isDead);
		Assert.Equal(1, deaths);
		Assert.True(section.consumables.Count > loot);
		// Back from the pool, the urn can be hit again.
		Spawner2.Destroy2(urnObject);
		// The pool hands back the same object, alive again with its collider on.
		Assert.Same(urnObject, Spawner2.Spawn((GameObject)Resources.Load("Urn"), Vector3.zero, Quaternion.identity));
		Assert.False(urn.isDead);
		Assert.True(urn.collider.enabled);
	}
}
