// Scene 1: launch and first-run save, settings toggles, level choice, pause/resume/quit
// and the tutorial, driven as a user does and checked on the game's state, the screen and the save.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuFlowTests : GameTest
{
	static GameManager Gm => Find<GameManager>();
	static bool Active(string name) => Obj(name).activeInHierarchy;
	static Toggle Toggle(string name) => Obj(name).GetComponent<Toggle>();

	/// <summary>Starts the program (loader scene 0) and waits until the shop menu is up.</summary>
	static void Launch()
	{
		Load(0);
		Wait(3.6f);
	}

	/// <summary>Quits and starts again on the same save file, read back from disk.</summary>
	static void Restart()
	{
		EngineHost.Reset();
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Launch();
	}

	static void Press(string toggle) => Command("call " + toggle + " Toggle.Press");

	static void StartRun() => Command("call GameManager GameManager.StartGame");

	[Fact]
	public void FirstLaunchWritesTheNewGameSaveAndShowsTheShopMenuAndTheNextLaunchKeepsIt()
	{
		Load(0);
		Assert.NotNull(Find<LevelLoader>());
		Wait(0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);

		// The start screen first, the save holding a new game.
		Assert.True(Active("Menu"));
		Assert.False(Active("MenuShop"));
		Assert.Equal(1, Save("NewGame"));
		Assert.Equal(25, Save("Money"));
		Assert.Equal(0, Save("Coins"));
		Assert.Equal(1, Save("GameLevel"));
		Assert.Equal(0, Save("Best Score"));
		Assert.Equal(1000, Save("MultiplierLevelNextLevel"));
		Assert.Equal(-1, Save("TutorialOn"));
		Assert.Equal(-1, Save("Controls"));
		Assert.Equal(-1, Save("Record"));
		Assert.Equal(-1, Save("Item11"));
		Assert.Equal(new[] { 1, 1, 0 }, new[] { Save("Item51"), Save("Item52"), Save("Item53") });
		Assert.Equal(0, Save("Item9"));
		Assert.Equal(5, Save("PerkMagnetTime"));
		Assert.Equal("25", Text("MoneyText"));
		Assert.Equal("0", Text("CoinsText"));
		Assert.Equal("Level 1", Text("GameLevelText"));

		// After 3 s the shop menu, with sound and music on, button controls and recording off.
		Wait(3.3f);
		var gm = Gm;
		Assert.False(Active("Menu"));
		Assert.True(Active("MenuShop"));
		Assert.True(gm.NotStartFirstTime);
		Assert.True(gm.SoundOn && gm.MusicOn && gm.PManager.SoundOn);
		Assert.True(gm.Music.isPlaying);
		Assert.Equal("MenuMusic", gm.Music.clip.name);
		Assert.False(gm.ButtonControls || gm.RecordOn);
		Assert.False(Shown("ButtonControlsPanel") || Shown("RecordPanel"));
		Assert.Equal(1, Count("\t\tResetGameTest"));
		NoErrors();

		// What the player earned survives the next launch; no second new game is written.
		CryptoPlayerPrefs.SetInt("Money", 40);
		CryptoPlayerPrefs.SetInt("Best Score", 500);
		CryptoPlayerPrefs.SetInt("Item11", 1);
		Restart();
		Assert.Equal(1, Count("\t\tResetGameTest"));
		Assert.Equal("40", Text("MoneyText"));
		Assert.Equal(500, Gm.BestScore);
		Assert.Equal(1, Save("Item11"));
		Assert.True(Active("MenuShop"));
		NoErrors();
	}

	[Fact]
	public void ATestResetRewritesTheSaveButKeepsOwnedBikes()
	{
		Launch();
		CryptoPlayerPrefs.SetInt("Item11", 1);
		CryptoPlayerPrefs.SetInt("Item21", 1);
		CryptoPlayerPrefs.SetInt("Money", 300);
		CryptoPlayerPrefs.SetInt("GameLevel", 6);
		var gm = Gm;
		gm.ResetGameTest = true;
		gm.Awake();
		Assert.Equal(1, Save("Item11"));
		Assert.Equal(-1, Save("Item21"));
		Assert.Equal(25, Save("Money"));
		Assert.Equal(1, Save("GameLevel"));
	}

	[Fact]
	public void SettingsTogglesSwitchSaveAndComeBackAfterARestart()
	{
		Launch();
		var gm = Gm;
		AudioSource.Played.Clear();

		// Sound: off, then on again; the back sound is silent when sound goes off, the click plays when it comes on.
		Press("ToggleSound");
		Assert.False(gm.SoundOn || gm.PManager.SoundOn);
		Assert.Equal(-1, Save("SoundOn"));
		Wait(0.6f);
		Press("ToggleSound");
		Assert.True(gm.SoundOn && gm.PManager.SoundOn);
		Assert.Equal(1, Save("SoundOn"));
		Assert.Equal(new[] { "ButtonSound" }, AudioSource.Played);

		// Music off stops the menu music; a later MusicPlay (as resume or quit call it) keeps it off.
		Press("ToggleMusic");
		Assert.False(gm.MusicOn);
		Assert.False(gm.Music.isPlaying);
		Assert.Equal(-1, Save("MusicOn"));
		Command("call GameManager GameManager.MusicPlay");
		Assert.False(gm.Music.isPlaying);

		// Button controls on: the panel shows and the rider steers by buttons; recording on shows its panels.
		Press("ToggleControls");
		Assert.True(gm.ButtonControls && gm.PManager.ButtonControls);
		Assert.True(Shown("ButtonControlsPanel"));
		Assert.Equal(1, Save("Controls"));
		Press("ToggleRecord");
		Assert.True(gm.RecordOn);
		Assert.True(Shown("RecordPanel"));
		Assert.True(Shown("EveryPlayPanel"));
		Assert.Equal(1, Save("Record"));

		// Sound off again, then the same save on a new launch: every setting and toggle comes back.
		Press("ToggleSound");
		Restart();
		gm = Gm;
		Assert.False(gm.SoundOn || gm.PManager.SoundOn || Toggle("ToggleSound").isOn);
		Assert.False(gm.MusicOn || Toggle("ToggleMusic").isOn);
		Assert.False(gm.Music.isPlaying);
		Assert.True(gm.ButtonControls && gm.PManager.ButtonControls && Toggle("ToggleControls").isOn);
		Assert.True(Shown("ButtonControlsPanel"));
		Assert.True(gm.RecordOn && Toggle("ToggleRecord").isOn);
		Assert.True(Shown("RecordPanel"));

		// The toggles stay in step with the loaded values: one press flips each setting.
		Press("ToggleSound");
		Press("ToggleMusic");
		Press("ToggleControls");
		Press("ToggleRecord");
		Assert.True(gm.SoundOn && gm.MusicOn && gm.Music.isPlaying);
		Assert.False(gm.ButtonControls || gm.PManager.ButtonControls || gm.RecordOn);
		Assert.False(Shown("ButtonControlsPanel") || Shown("RecordPanel"));
		Assert.Equal(new[] { 1, 1, -1, -1 }, new[] { Save("SoundOn"), Save("MusicOn"), Save("Controls"), Save("Record") });
		NoErrors();
	}

	[Fact]
	public void TheTutorialToggleShowsAndHidesTheTutorialOnTheRoad()
	{
		// After the tutorial was done once, it is off on launch; the toggle turns it on and off again.
		Launch();
		CryptoPlayerPrefs.SetInt("TutorialOn", 1);
		Restart();
		var gm = Gm;
		var triggers = gm.PManager.TutorialTriggers;
		Assert.Equal(5, triggers.Length);
		Assert.False(gm.TutorialOn);
		Assert.All(triggers, t => Assert.False(t.activeSelf));

		gm.DesertLevel = true;
		Press("ToggleTutorial");
		Assert.True(gm.TutorialOn && gm.PManager.TutorialOn && gm.PManager.TutorialOnScore);
		Assert.True(gm.Road15.TutorialOn && gm.Road23.TutorialOn);
		Assert.All(triggers, t => Assert.True(t.activeSelf));
		Assert.False(gm.DesertLevel || gm.FavelaLevel);

		Press("ToggleTutorial");
		Assert.False(gm.TutorialOn || gm.PManager.TutorialOn || gm.PManager.TutorialOnScore);
		Assert.False(gm.Road15.TutorialOn || gm.Road23.TutorialOn);
		Assert.All(triggers, t => Assert.False(t.activeSelf));
		NoErrors();
	}

	[Fact]
	public void TheChosenLevelSwitchesBackgroundSkyAndSoundAndIsKeptInItem9()
	{
		// A new game starts in the forest, with the forest's sound.
		Load(0);
		Wait(0.3f);
		var gm = Gm;
		var forestSound = gm.AudioSoundScript01.GetComponent<AudioSource>();
		Assert.Equal(0, Save("Item9"));
		Assert.True(gm.ForestLevel && !gm.DesertLevel && !gm.FavelaLevel);
		Assert.True(Shown("ForestLevelBackGround") && !Shown("DesertLevelBackGround") && !Shown("FavelaLevelBackGround"));
		Assert.Same(gm.SkyBoxForest, RenderSettings.skybox);
		Assert.True(forestSound.isPlaying);

		Wait(3.3f);
		Command("call GameManager GameManager.FavelaLevelToggle");
		Assert.True(gm.FavelaLevel && !gm.ForestLevel && !gm.DesertLevel);
		Assert.True(Shown("FavelaLevelBackGround") && !Shown("ForestLevelBackGround") && !Shown("DesertLevelBackGround"));
		Assert.Same(gm.SkyBoxFavela, RenderSettings.skybox);
		Command("call GameManager GameManager.ForestLevelToggle");
		Wait(0.1f);
		Assert.True(gm.ForestLevel && !gm.FavelaLevel && Shown("ForestLevelBackGround") && !Shown("FavelaLevelBackGround"));
		Assert.True(forestSound.isPlaying);
		Command("call GameManager GameManager.DesertLevelToggle");
		Assert.True(gm.DesertLevel && !gm.ForestLevel && Shown("DesertLevelBackGround") && !Shown("ForestLevelBackGround"));
		Assert.Same(gm.SkyBoxDesert, RenderSettings.skybox);
		Assert.False(forestSound.isPlaying);

		// A player at level 15 owns the desert trail; equipping it picks the desert and the next launch starts there.
		CryptoPlayerPrefs.SetInt("GameLevel", 15);
		Restart();
		Command("call Items04 GameObject.SetActive true");
		Command("call TrailDesert ShopItem.EquipTrail");
		Assert.Equal(1, Save("Item9"));
		Assert.True(Gm.DesertLevel && !Gm.ForestLevel);
		Restart();
		gm = Gm;
		Assert.True(gm.DesertLevel && !gm.ForestLevel && !gm.FavelaLevel);
		Assert.True(Shown("DesertLevelBackGround") && !Shown("ForestLevelBackGround"));
		Assert.False(gm.AudioSoundScript01.GetComponent<AudioSource>().isPlaying);
		StartRun();
		Wait(1);
		Assert.Same(gm.SkyBoxDesert, RenderSettings.skybox);
		NoErrors();

		// "Item9" 2 is the favela; any other value leaves all three level flags unset.
		CryptoPlayerPrefs.SetInt("Item9", 2);
		Restart();
		Assert.True(Gm.FavelaLevel && !Gm.DesertLevel && !Gm.ForestLevel && Shown("FavelaLevelBackGround"));
		CryptoPlayerPrefs.SetInt("Item9", 5);
		Restart();
		Assert.False(Gm.ForestLevel || Gm.DesertLevel || Gm.FavelaLevel);
	}

	[Fact]
	public void PauseFreezesTheRunResumeGoesOnAndQuitReturnsToTheShop()
	{
		Launch();
		var gm = Gm;
		var rider = Obj("Player").transform;
		StartRun();
		Wait(3);
		int distance = gm.LevelDistance;
		Assert.InRange(distance, 25, 31);
		Assert.Equal("GameMusic", gm.Music.clip.name);

		Command("call GameManager GameManager.Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("PauseMenu"));
		Assert.False(gm.Music.isPlaying);
		float z = rider.position.z;
		Wait(2);
		Assert.Equal(distance, gm.LevelDistance);
		Assert.Equal(z, rider.position.z);
		Command("call GameManager GameManager.PauseTricksMenu");
		Assert.True(Active("TricksPauseGUI") && !Active("PauseMenu"));
		Command("call GameManager GameManager.PauseTricksMenuBack");
		Assert.True(Active("PauseMenu") && !Active("TricksPauseGUI"));

		Command("call GameManager GameManager.UnPause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("PauseMenu"));
		Assert.True(gm.Music.isPlaying);
		Wait(1);
		Assert.InRange(gm.LevelDistance - distance, 9, 11);

		// Quit from the pause menu: time runs again, the rider is back at the start and stays there, the shop shows
		// and the tutorial counts as done.
		Command("call GameManager GameManager.Pause");
		Command("call GameManager GameManager.GameOverQuit");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gm.GameStarted);
		Assert.False(Active("PauseMenu") || Active("CamGui"));
		Assert.True(Active("MenuShop") && !Active("MenuGameOver"));
		Assert.Equal(0f, rider.position.z, 1);
		distance = gm.LevelDistance;
		Wait(1);
		Assert.Equal(distance, gm.LevelDistance);
		Assert.Equal(0f, rider.position.z, 1);
		Assert.Equal("MenuMusic", gm.Music.clip.name);
		Assert.True(gm.Music.isPlaying);
		Assert.Equal(1, Save("TutorialOn"));
		Assert.False(gm.PManager.TutorialOn || gm.Road15.TutorialOn);
		Assert.All(gm.PManager.TutorialTriggers, t => Assert.False(t.activeSelf));
		NoErrors();

		// A new run starts from 0 m.
		StartRun();
		Wait(1);
		Assert.InRange(gm.LevelDistance, 8, 11);
	}

	[Fact]
	public void PauseDoesNothingOnceTheRunIsOver()
	{
		Launch();
		CryptoPlayerPrefs.SetInt("TutorialOn", 1);
		Restart();
		var gm = Gm;
		StartRun();
		Wait(2.5f);
		CrashUntilOver(gm);
		Assert.True(gm.GameOverTrue);
		Wait(1);
		Assert.True(Shown("SaveMeMenu"));
		Command("call GameManager GameManager.Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("PauseMenu"));
	}

	[Fact]
	public void TheFirstRunTeachesOnTheRoadAndEndsTheTutorialForGood()
	{
		Launch();
		var gm = Gm;
		var triggers = gm.PManager.TutorialTriggers;
		Assert.True(gm.TutorialOn && gm.PManager.TutorialOn && gm.Road15.TutorialOn && gm.Road23.TutorialOn);
		Assert.All(triggers, t => Assert.True(t.activeSelf));

		// Each trigger on the road shows its hint: sides at 3 m, up at 55 m, down at 105 m, trick at 155 m.
		StartRun();
		Wait(1);
		Assert.True(Active("TutorialSide"));
		Command("screen");
		Assert.Contains("text TutorialSideText: Swipe left or right to change lanes", Log);
		Wait(2.5f);
		Assert.False(Active("TutorialSide"));
		Wait(2.5f);
		Assert.True(Active("TutorialUp"));
		Wait(5);
		Assert.True(Active("TutorialDown") && !Active("TutorialUp"));
		Wait(5);
		Assert.True(Active("TutorialTrick") && !Active("TutorialDown"));
		Assert.True(gm.TutorialOn);
		Assert.Equal(-1, Save("TutorialOn"));

		// "Great!" at 290 m; 2.5 s later the tutorial is over, saved as done, its triggers hidden.
		Wait(13.5f);
		Assert.True(Active("TutorialGreat"));
		Assert.True(gm.TutorialOn);
		Wait(2.5f);
		Assert.False(Active("TutorialGreat"));
		Assert.False(gm.TutorialOn || gm.PManager.TutorialOn || gm.PManager.TutorialOnScore);
		Assert.False(gm.Road15.TutorialOn || gm.Road23.TutorialOn || gm.ToggleTutorialCheack.isOn);
		Assert.Equal(1, Save("TutorialOn"));
		Assert.All(triggers, t => Assert.False(t.activeSelf));
		NoErrors();

		// The next launch has no tutorial.
		Restart();
		gm = Gm;
		Assert.False(gm.TutorialOn || gm.PManager.TutorialOn);
		Assert.All(gm.PManager.TutorialTriggers, t => Assert.False(t.activeSelf));
		StartRun();
		Wait(1);
		Assert.False(Active("TutorialSide"));
	}

	[Fact]
	public void ATutorialCrashRevivesForFreeUntilTheTutorialRunIsQuit()
	{
		Launch();
		var gm = Gm;
		StartRun();
		Wait(3);
		int money = gm.Money;
		CrashUntilOver(gm);
		Assert.True(gm.GameOverTrue);
		Wait(3);
		Assert.True(gm.SavePressed);
		Assert.False(Shown("SaveMeMenu"));
		Assert.Equal(0, gm.SaveMeCount);
		Assert.Equal(money, Save("Money"));
		int distance = gm.LevelDistance;
		Wait(4);
		Assert.True(gm.LevelDistance > distance + 5);

		// Once the tutorial run is quit, the next run's crashes ask for a paid revive.
		Command("call GameManager GameManager.Pause");
		Command("call GameManager GameManager.GameOverQuit");
		StartRun();
		Wait(3);
		CrashUntilOver(gm);
		Wait(3);
		Assert.True(Shown("SaveMeMenu"));
		Assert.False(gm.SavePressed);
	}
}
