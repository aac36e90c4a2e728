/*
 * Runs the menus, run lifecycle, scoring, revives, perks, gear, settings and progression of a
 * Unity motorbike runner. Persistent state lives under CryptoPlayerPrefs string keys, and gameplay
 * work goes to the PathManagerMy held in PManager and to the camera follow script. A run goes
 * StartGame → StartGameNow. Each hit calls GameOver, which spends a start life or shield charge or
 * else opens the revive offer through SaveMeFunction; reviving goes through SaveButtonPressed and
 * quitting through GameOverScreen, which multiplies the score, saves totals and animates the level
 * bar, whose completion raises GameLevel and unlocks tricks. Perk timers, the score count-up and
 * the level bar all tween on this GameObject, so any LeanTween.cancel(gameObject) stops all of
 * them. Awake writes the first-launch defaults that Start and later methods read back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Boo.Lang;
using UnityEngine.SocialPlatforms;



[System.Serializable]
public class GameManager : MonoBehaviour
{
	// test someting local on edtior
	public bool TestLocal = false;

	// test never die 
	public bool TestDontDie = false;

	// reset all game stats for testing 
	public bool ResetGameTest = false;


	public bool GameOverTrue = false;
	public bool ForestLevel = false;
	public bool DesertLevel = false;
	public bool FavelaLevel = false;

	public bool SinglePlayer = false;

	public bool Reset = false;

	// Sky box at the main menu
	public Material SkyBoxForest;
	public Material SkyBoxDesert;
	public Material SkyBoxFavela;

	// Camera devices
	public CamFolow02 CamFollowScript;
	public GameObject CamGui;
	// extra lives
	public bool StartLife;
	/// <summary>
	/// Start lives left in the current run; StartGameNow sets 3 and GameOver spends one per hit
	/// while StartLife is true.
	/// </summary>
	public int StartLifeAmount;
	public Text StartLifeAmountText;

	// Levels backgrounds variables
	public GameObject ForestLevelBackGround;
	// Desert Level
	public GameObject DesertLevelBackGround;
	// Favela Level
	public GameObject FavelaLevelBackGround;

	// AudioSound for Forest scene, menu
	public AudioSound AudioSoundScript01;

	// Set On/off sounds
	public bool SoundOn;
	/// <summary>
	/// Counter for SoundTurnOn: each call subtracts one, 0 means off, and anything at or below -1
	/// turns sound on and resets the counter to 1, so from 0 the calls alternate on, off, on.
	/// ToggleMusic, ToggleControls, ToggleRecord and ToggleTutorial follow the same scheme.
	/// </summary>
	public int ToggleSound = 0;

	// Set On/off music
	public bool MusicOn;
	public int ToggleMusic = 0;
	public Toggle ToggleSoundButton;
	public Toggle ToggleMusicButton;
	/// <summary>
	/// Copies of the stored "SoundOn" and "MusicOn" values; -1 means off and any other value is
	/// treated as on.
	/// </summary>
	public int SoundOnPref = 0;
	public int MusicOnPref = 0;

	public AudioSource Music;
	public AudioClip GameMusic;
	public AudioClip MenuMusic;

	// set controls
	public bool ButtonControls = false;
	public GameObject ButtonControlsPanel;
	public Toggle ToggleControlButton;
	public int ToggleControls = 0;
	public int ControlsOnPref = 0;

	// Set Record for Eveyplay
	public bool RecordOn;
	public GameObject RecordPanel;
	public GameObject EveryPlayPanel;
	public Toggle ToggleRecordButton;
	public int ToggleRecord;
	public int RecordOnPref;

	// fade the volume with tween statement in music
	public float VolumeFade;
	/// <summary>
	/// Set by SaveButtonPressed so the next FadeFromBlack ramps the music in with MusicFadeTo
	/// instead of calling MusicPlay; FadeFromBlack clears it again.
	/// </summary>
	public bool MusicFromSaveMe;

	// set tutorial levelsscreen
	public int ToggleTutorial = 0;
	public Toggle ToggleTutorialCheack;

	public GameObject MenuGroup;
	public GameObject Menu;
	public GameObject MenuShop;
	public GameObject MenuGameOver;
	public GameObject MoneyPanel;
	public GameObject MoneyPanelBackToGame;
	public GameObject GoldMainPanel;
	public GameObject GoldMainPanelBackButton;

	public AudioClip ButtonSound;
	public AudioClip ButtonBackSound;
	public bool ButtonSoundPlaying = false;

	public bool NotStartFirstTime = false;

	public ChartboostExampleMy ChartboostScript;

	public GameObject RoadMenu;


	/// <summary>
	/// Final multiplier used by GameOverScreen: gear bonus plus multiplier perk level plus
	/// GameLevel.
	/// </summary>
	public int ScoreMultiplier = 0;
	public int MultiplierPerkLevel = 0;
	public int MultiplierLevel = 0;
	public int GameLevel = 0;
	public Text GameLevelText;
	/// <summary>
	/// Score needed to fill the level bar. It is a float so CheackMultiplierNextLevel can add a 10%
	/// step, but it is stored as an int.
	/// </summary>
	public float MultiplierLevelNextLevel = 0;
	public int MultiplierLevelPreviousLevel = 0;

	public int LevelScore = 0;
	public int OverallScore = 0;
	public int TricksScore = 0;

	public int LevelDistance;
	public int OverallDistance;
	public int LevelCoinsCollected;
	public int LevelPerksCollected;

	public Text LevelScoreText ;
	public Text BestScoreText;
	public Text CoinsCollectedText;
	public Text LevelDistanceText;
	public Text TricksScoreText;
	public Text ScoreMultiplierText;

	public Text NextLevelGameText;
	public int NextGameLevel = 0;

	public Text MoneyText;
	public Text CoinsText;
	public int Money = 0;
	public int Coins = 0;

	public int BestScore = 0;

	public Text ScoreTextGUI;

	public Text DistanceTextGUI;

	public Text CoinsTextGUI;

	public Text TricksText;

	public Text ExtraLifeText;
	public Text MoneyTextGUI;

	public Text ReviveCounterText;
	public PathManagerMy PManager;

	public Image MultiplierLevelBar;
	/// <summary>
	/// Level-bar progress, saved under "MultiplierLevelBarValue"; the part above the threshold
	/// carries over when a level is gained.
	/// </summary>
	public float MultiplierLevelBarValue = 0;
	public float MultiplierLevelBarValueFillAmount;

	public int EnergyBarValue = 0;

	public bool SaveMe;
	public GameObject SaveMeMenu;

	/// <summary>
	/// Revive-offer value, set to 100 when the offer opens and lowered by ChangeSaveMeBar.
	/// </summary>
	public float SaveMeBarValue;

	public GameObject RedBG;

	// Check + activate perks
	public GameObject PerkMagnetImage;
	public GameObject PerkShieldImage;
	public GameObject PerkBoostImage;
	public GameObject PerkBoostImageBlur;
	public GameObject PerkCoinDoublerImage;

	public Image PerkMagnetImageUI;
	public Image PerkShieldImageUI;
	public Image PerkBoostImageUI;
	public Image PerkCoinDoublerImageUI;

	public Text GearPerkShieldAmountText;

	public bool PerkMagnet = false;
	public bool ShieldOn = false;
	public bool InvesibiltyOn = false;
	public bool BoostOn = false;
	public bool CoinDoublerOn = false;
	/// <summary>
	/// True while a perk makes the rider immune; GameOver then neither spends a life nor crashes.
	/// </summary>
	public bool PerkOnCantDie = false;

	// BlackScreen
	public GameObject blackScreenGO;
	public Image FadeScreen;

	// Sounds
	AudioSource myAudio;
	public AudioClip BarFullSound;
	public AudioClip RewardSound;
	public AudioClip CrashSound;
	public AudioClip CounterSound;
	public float startingPitch;
	public float AudioCoinPitch = 0;
	public bool CollectingCoins = false;
	public float LastCoinTime = 0;
	public float LastCoinTimeTime = 0;
	public float CollectingCoinsTime;

	// Check if is ipad
	public bool NoAds = false;
	/// <summary>
	/// Stored "NoAds" value; only 1 turns NoAds on.
	/// </summary>
	public int NoAdsCheack = 0;
	public bool isPad;

	// Item gears
	public GameObject RiderMenu;
	public GameObject[] ItemsBikes;
	public GameObject[] ItemsHelments;
	public Material[] RiderMaterials;
	public GameObject RiderPlayer;
	public GameObject[] ItemsBikesPlayer;
	public GameObject[] ItemsHelmentsPlayer;
	public Material[] RiderMaterialsPlayer;
	public Texture[] ItemsTopTextures;
	public Texture[] ItemsBottomTextures;
	/// <summary>
	/// Equipped gear indices, loaded from "Item1".."Item4". They choose the meshes and textures
	/// shown and, through GearStats, the stat bonuses.
	/// </summary>
	public int BikesIndex = 0;
	public int HelmentIndex;
	public int TopTextureIndex;
	public int BottomTextureIndex;
	public bool BoughtNewGear = false;

	/// <summary>
	/// Bonuses summed from the equipped gear by GearStats, which zeroes them first so they never
	/// stack across runs.
	/// </summary>
	public int GearPerkMagnetTime = 0;
	public int GearPerkShieldTime = 0;
	public int GearPerkInvesibiltyTime = 0;
	public int GearCoinDoublerTime = 0;
	public int GearMultiplier = 0;
	public int GearPerkShieldAmount = 0;
	public int GearExtraLife = 0;
	/// <summary>
	/// Gold taken off every revive price; the price never goes below 0.
	/// </summary>
	public int ReduceSaveMe = 0;
	public int TricksPerformed = 0;
	public int TricksCount = 0;

	public int Bike02 = 0;
	public int Bike03 = 0;
	public int Bike04 = 0;
	public int Bike05 = 0;
	public int AllGearHelmet;
	public int AllGearTop;
	public int AllGearBottom;
	public int TricksUpgradeAchivment = 0;
	public int PerksUpgradeAchivment = 0;
	public int SaveMeCountAchivment = 0;
	public int CrashCountAchivment = 0;
	public int Achivment01 = 0;
	public int Achivment02 = 0;
	public int Achivment03 = 0;
	public int Achivment04 = 0;
	public int Achivment05 = 0;
	public int Achivment06 = 0;
	public int Achivment07 = 0;
	public int Achivment08 = 0;
	public int Achivment09 = 0;
	public int Achivment10 = 0;
	public int Achivment11 = 0;
	public int Achivment12 = 0;
	public int Achivment13 = 0;
	public int Achivment14 = 0;
	public int Achivment15 = 0;
	public int Achivment16 = 0;
	public int Achivment17 = 0;
	public int Achivment18 = 0;
	public int Achivment19 = 0;
	public int Achivment20 = 0;
	public GameObject Confetti;
	public AudioClip BestScoreSound;
	public AudioClip PopSound;

	public int ActiveLevelIndex;

	public bool GameStarted = false;
	/// <summary>
	/// Upgrade stage per perk slot, read in StartGameNow for slots 1–6: 1 magnet, 2 shield, 3
	/// invisibility, 4 coin doubler, 5 multiplier, 6 perk spawn. The array needs at least seven
	/// entries, and slot 0 is never filled here.
	/// </summary>
	public int[] PerksUpgradeStage;
	/// <summary>
	/// Perk duration in seconds, indexed by an upgrade stage, so it must be longer than the highest
	/// stage stored.
	/// </summary>
	public int[] PerksUpgradeTime;

	// perks progress bar when active time
	public float PerkRate = 5f;
	public float NextPerkTime = 5;
	public bool PerkActive;

	// Camera Game Over Target
	public GameObject CamGameOverTarget;
	// Save me price
	public int SaveMeCount;
	/// <summary>
	/// Price of the current revive offer. SaveMeFunction derives it from SaveMeCount, the number of
	/// revives bought this run: 1, 2, 4, 6, then 8 gold, minus ReduceSaveMe.
	/// </summary>
	public int SaveMePrice;
	public Text SaveMePriceText;
	/// <summary>
	/// True once the player revives; QuitFromGameOver won't end the run while it is set.
	/// </summary>
	public bool SavePressed;
	/// <summary>
	/// True while the current revive is paid for by a gear extra life instead of gold.
	/// </summary>
	public bool ExtraLifeOn;
	public bool ShowAlertMoneyBuyTrue;
	public int StartLevelScore = 0;
	/// <summary>
	/// Distance of the last distance popup; ScoreTextUpdate shows the next one exactly 100 m later.
	/// </summary>
	public int LevelDistanceCounter = 0;
	// Pause menu
	public GameObject PauseMenu;
	public GameObject TricksPauseGUI;
	public string[] EtceteraButtons;
	public bool EtceteraFromGameSaveMe;

	public MenuToggle GoldPanelScript;
	public IAP IAPScript;

	// tricks Menu time order
	public Animation TricksAnim;

	public GameObject TricksUnlock03;
	public GameObject TricksUnlock04;
	public GameObject TricksUnlock05;
	public GameObject TricksUnlock06;
	public GameObject TricksUnlock07;
	public GameObject TricksUnlock08;
	public GameObject TricksUnlock09;
	public GameObject TricksUnlock10;
	public GameObject TricksUnlock11;
	public GameObject TricksUnlock12;
	public GameObject TricksUnlock13;
	public GameObject TricksUnlock14;
	public GameObject TricksUnlock15;
	public GameObject DesertUnlockPop;
	public int CheackDesertUnlockPop = 0;
	public GameObject FavelaUnlockPop;
	public int CheackFavelaUnlockPop = 0;
	public int CheackTricksUnlock03 = 0;
	public int CheackTricksUnlock04 = 0;
	public int CheackTricksUnlock05 = 0;
	public int CheackTricksUnlock06 = 0;
	public int CheackTricksUnlock07 = 0;
	public int CheackTricksUnlock08 = 0;
	public int CheackTricksUnlock09 = 0;
	public int CheackTricksUnlock10 = 0;
	public int CheackTricksUnlock11 = 0;
	public int CheackTricksUnlock12 = 0;
	public int CheackTricksUnlock13 = 0;
	public int CheackTricksUnlock14 = 0;
	public int CheackTricksUnlock15 = 0;

	public int NewScore;
	/// <summary>
	/// Bar value before this run's score was added, used as the start of the level-bar tween.
	/// </summary>
	public float OldMultiplierLevelBarValue = 0;

	public bool CounterSoundTrue = false;

	/// <summary>
	/// Two-second lock so only one gold pickup counts per window.
	/// </summary>
	public bool GoldPickUpTrue = false;

	/// <summary>
	/// Stored "TutorialOn": -1 means the tutorial still has to be played, +1 that it is finished.
	/// </summary>
	public int ShowTutorial;
	public bool TutorialOn = false;
	public RoadInfo Road15;
	public RoadInfo Road23;
	public CentralController RoadParent15;
	public CentralController RoadParent23;

	public GameObject TutorialSide;
	public Image TutorialSideImageR;
	public Image TutorialSideImageL;
	public Text TutorialSideText;

	public GameObject TutorialUp;
	public Image TutorialUpImage;
	public Text TutorialUpText;

	public GameObject TutorialDown;
	public Image TutorialDownImage;
	public Text TutorialDownText;

	public GameObject TutorialTrick;
	public Image TutorialTrickImage;
	public Image TutorialTrickImage01;
	public Text TutorialTrickText;
	public Text TutorialTrickText01;

	public GameObject TutorialGreat;
	public Text TutorialGreatText;

	/// <summary>
	/// Durations computed by the Perk*OnActivate methods; inside the perk coroutines, parameters
	/// with the same names shadow these fields.
	/// </summary>
	public int PerkMagnetTime;
	public int PerkShieldTime;
	public float PerkInvesibiltyTime;
	public int CoinDoublerTime;

	public float ImageUIValue;

	/// <summary>
	/// Makes the forest the only active level: sets its flag, shows only its background, swaps the
	/// skybox and starts the ambient sound of AudioSoundScript01. The desert and favela toggles
	/// mirror this but stop that sound.
	/// </summary>
	public virtual void  ForestLevelToggle (){
		ForestLevel = true;
		DesertLevel = false;
		FavelaLevel = false;
		ForestLevelBackGround.SetActive(true);
		DesertLevelBackGround.SetActive(false);
		FavelaLevelBackGround.SetActive(false);
		if (ForestLevel == true)
			RenderSettings.skybox = SkyBoxForest;
		StartCoroutine(AudioSoundScript01.PlaySound());
	}

	public virtual void  DesertLevelToggle (){
		DesertLevel = true;
		ForestLevel = false;
		FavelaLevel = false;
		ForestLevelBackGround.SetActive(false);
		DesertLevelBackGround.SetActive(true);
		FavelaLevelBackGround.SetActive(false);
		if (DesertLevel == true)
			RenderSettings.skybox = SkyBoxDesert;
		AudioSoundScript01.StopSound();
	}

	public virtual void  FavelaLevelToggle (){
		FavelaLevel = true;
		ForestLevel = false;
		DesertLevel = false;
		ForestLevelBackGround.SetActive(false);
		DesertLevelBackGround.SetActive(false);
		FavelaLevelBackGround.SetActive(true);
		if (FavelaLevel == true)
			RenderSettings.skybox = SkyBoxFavela;
		AudioSoundScript01.StopSound();
	}

	/// <summary>
	/// Loads the sound and music settings and pushes them to the UI toggles, and the sound setting
	/// also to PManager. Any stored value other than -1 counts as on. ToggleSound and ToggleMusic
	/// are left as they are.
	/// </summary>
	public virtual void  CheackSoundOn (){
		SoundOnPref = CryptoPlayerPrefs.GetInt("SoundOn");
		MusicOnPref = CryptoPlayerPrefs.GetInt("MusicOn");

		if (SoundOnPref != -1) {
			SoundOn = true;//load on
			PManager.SoundOn = true;//load on
			ToggleSoundButton.isOn = true;
		}

		if (SoundOnPref == -1) {
			SoundOn = false;
			PManager.SoundOn = false;
			ToggleSoundButton.isOn = false;
		}


		if (MusicOnPref != -1) {
			MusicOn = true;//load on
			ToggleMusicButton.isOn = true;
		}
		if (MusicOnPref == -1) {
			MusicOn = false;
			ToggleMusicButton.isOn = false;
		}
	}

	/// <summary>
	/// Switches sound with the ToggleSound counter and saves -1 or +1 under "SoundOn". The off
	/// click runs after SoundOn is already false, so it is silent. The on click runs after SoundOn
	/// is set, so only switching on is heard.
	/// </summary>
	public virtual void  SoundTurnOn (){
		ToggleSound = ToggleSound - 1;
		if (ToggleSound == 0) {
			SoundOn = false;
			PManager.SoundOn = false;
			CryptoPlayerPrefs.SetInt("SoundOn",-1);//save off
			StartCoroutine(PlayBackButtonSound());
		}
		if (ToggleSound <= -1) {
			SoundOn = true;
			PManager.SoundOn = true;//sound on
			ToggleSound = 1;//updatevalue
			CryptoPlayerPrefs.SetInt("SoundOn",+1);//save on
			StartCoroutine(PlayButtonSound());
		}
	}

	/// <summary>
	/// Same counter scheme as SoundTurnOn, but it also pauses or restarts the music. MusicPlay
	/// re-reads "MusicOn", which has just been saved, so both agree.
	/// </summary>
	public virtual void  MusicTurnOn (){
		ToggleMusic = ToggleMusic - 1;

		if (ToggleMusic == 0) {
			MusicOn = false;
			print("MusicOn : " + MusicOn);
			CryptoPlayerPrefs.SetInt("MusicOn",-1);//save off
			StartCoroutine(PlayBackButtonSound());
			MusicPause();
		}
		if (ToggleMusic <= -1) {
			MusicOn = true;
			ToggleMusic = 1;
			print("MusicOn : " + MusicOn);
			CryptoPlayerPrefs.SetInt("MusicOn",+1);//save on
			StartCoroutine(PlayButtonSound());
			MusicPlay();
		}
	}
	
	/// <summary>
	/// Switches on-screen button controls; PManager and the panel follow the flag, and "Controls"
	/// stores -1 or +1. Unlike sound and music, switching it on plays no click.
	/// </summary>
	public virtual void  ButtonControlsTurnOn (){
		ToggleControls = ToggleControls - 1;

		if (ToggleControls == 0) {
			ButtonControls = false;
			print("ButtonControls : " + ButtonControls);
			CryptoPlayerPrefs.SetInt("Controls",-1);//save off
			StartCoroutine(PlayBackButtonSound());
			PManager.ButtonControls = false;
			ButtonControlsPanel.SetActive(false);
		}
		if (ToggleControls <= -1) {
			ButtonControls = true;
			ToggleControls = 1;
			print("ButtonControls : " + ButtonControls);
			CryptoPlayerPrefs.SetInt("Controls",+1);//save on
			ButtonControlsPanel.SetActive(true);
			PManager.ButtonControls = true;
		}
	}

	/// <summary>
	/// Switches recording; both recording panels follow the flag and "Record" stores -1 or +1.
	/// </summary>
	public virtual void  RecordTurnOn (){
		ToggleRecord = ToggleRecord - 1;

		if (ToggleRecord == 0) {
			RecordOn = false;
			print("Recordon : " + RecordOn);
			CryptoPlayerPrefs.SetInt("Record",-1);//save off
			StartCoroutine(PlayBackButtonSound());
			RecordPanel.SetActive(false);
			EveryPlayPanel.SetActive(false);
		}
		if (ToggleRecord <= -1) {
			RecordOn = true;
			ToggleRecord = 1;
			print("Recordon : " + RecordOn);
			CryptoPlayerPrefs.SetInt("Record",+1);//save on
			RecordPanel.SetActive(true);
			EveryPlayPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Restores the recording setting from "Record" and sets both panels and the toggle to match.
	/// </summary>
	public virtual void  CheackRecordOn (){

		RecordOnPref = CryptoPlayerPrefs.GetInt("Record");

		if (RecordOnPref != -1) {
			RecordOn = true;
			RecordPanel.SetActive(true);
			EveryPlayPanel.SetActive(true);
			ToggleRecordButton.isOn = true;
		}
		
		if (RecordOnPref == -1) {
			RecordOn = false;
			ToggleRecordButton.isOn = false;
			RecordPanel.SetActive(false);
			EveryPlayPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Restores the button-control setting from "Controls" and pushes it to PManager, the panel and
	/// the toggle.
	/// </summary>
	public virtual void  CheackControlsOn (){
		
		ControlsOnPref = CryptoPlayerPrefs.GetInt("Controls");
		
		if (ControlsOnPref != -1) {
			ButtonControls = true;//load on
			PManager.ButtonControls = true;
			ButtonControlsPanel.SetActive(true);
			ToggleControlButton.isOn = true;
		}
		
		if (ControlsOnPref == -1) {
			ButtonControls = false;
			PManager.ButtonControls = false;
			ToggleControlButton.isOn = false;
			ButtonControlsPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Re-reads "MusicOn" instead of trusting MusicOn. It then loops the game music if a run has
	/// started, or the menu music otherwise, at volume 0.2. When music is off it changes nothing,
	/// so a caller that wants silence uses MusicPause or MusicStop.
	/// </summary>
	public virtual void  MusicPlay (){

		MusicOnPref = CryptoPlayerPrefs.GetInt("MusicOn");

		if (MusicOnPref != -1) MusicOn = true;//load on
		if (MusicOnPref == -1) MusicOn = false;

		if (MusicOn == true) {
			if (GameStarted == true)
				Music.clip = GameMusic;
			if (GameStarted == false)
				Music.clip = MenuMusic;
			Music.Play();
			Music.loop = true;
			Music.volume = 0.2f;
		}
	}

	/// <summary>
	/// Also sets the volume to 0, so a later play needs MusicPlay or MusicFadeTo to set it again.
	/// </summary>
	public virtual void  MusicPause (){
			Music.Pause();
			Music.loop = false;
			Music.volume = 0;
	}

	public virtual void  MusicStop (){
		Music.loop = false;
		Music.volume = 0;
		Music.Stop();
	}

	/// <summary>
	/// Lowers the volume from 0.2 by sin(10·deltaTime)·0.1 every 0.1 s of scaled time, so the speed
	/// depends on frame rate. At 60 fps each step is about 0.1·sin(0.167) ≈ 0.0166, which takes
	/// about 12 steps (≈1.2 s). The loop stops once VolumeFade is no longer above 0.
	/// </summary>
	public virtual IEnumerator  MusicFade (){
		VolumeFade = 0.2f;
		while(VolumeFade > 0){
			Music.volume = VolumeFade;
			VolumeFade -= Mathf.Sin(10 * Time.deltaTime) * 0.1f;
			
			yield return new WaitForSeconds(0.1f);
		}
	}

	
	/// <summary>
	/// Restarts looping music at volume 0 if music is on, then raises the volume with the same
	/// frame-rate-based step as MusicFade until it reaches 0.3: about 18 steps (≈1.8 s) at 60 fps.
	/// </summary>
	public virtual IEnumerator  MusicFadeTo (){
		if (MusicOn == true) {
			Music.volume = 0;
			Music.Play();
			Music.loop = true;
		}
					
		VolumeFade = 0;
		while(VolumeFade < 0.3f){
			Music.volume = VolumeFade;
			VolumeFade += Mathf.Sin(10 * Time.deltaTime) * 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Same toggle scheme as SoundTurnOn. Turning the tutorial on also sets the forest flag and clears
	/// the desert and favela flags, so the tutorial always uses the forest setup.
	/// </summary>
	public virtual void  ToggleTutorialOn (){
		ToggleTutorial = ToggleTutorial - 1;//Screen Tutorial on

		if (ToggleTutorial == 0) {
			TutorialOn = false;
			PManager.TutorialOn = false;
			PManager.TutorialOnScore = false;
			print("ToggleTutorial : " + ToggleTutorial);
			StartCoroutine(PlayBackButtonSound());
			Road15.TutorialOn = false;
			Road23.TutorialOn = false;
			// Both road info objects and their parent controllers are told, so tutorial content on
			// either road segment follows the flag.
			RoadParent15.BroadcastTutorialOff();
			RoadParent23.BroadcastTutorialOff();
		}
		if (ToggleTutorial <= -1) {
			ForestLevel = true;
			DesertLevel = false;
			FavelaLevel = false;
			TutorialOn = true;
			PManager.TutorialOn = true;
			PManager.TutorialOnScore = true;
			ToggleTutorial = 1;
			print("ToggleTutorial : " + ToggleTutorial);
			StartCoroutine(PlayButtonSound());
			Road15.TutorialOn = true;
			Road23.TutorialOn = true;
			RoadParent15.BroadcastTutorialOn();
			RoadParent23.BroadcastTutorialOn();
		}
	}

	//---------buttons sound--
	public virtual IEnumerator  PlayButtonSound (){
		// Both button sounds share one 0.5 s lock, so rapid taps play at most one click per half
		// second; only the tap that took the lock releases it.
		if (ButtonSoundPlaying == false) {
			ButtonSoundPlaying = true;
			if (SoundOn == true)
				AudioSource.PlayClipAtPoint(ButtonSound, Camera.main.transform.position);
		} else yield break;
		yield return new WaitForSeconds(0.5f);
		ButtonSoundPlaying = false;
	}

	/// <summary>
	/// Back-button counterpart of PlayButtonSound. It shares the ButtonSoundPlaying lock, so a back
	/// click right after a normal click is dropped.
	/// </summary>
	public virtual IEnumerator  PlayBackButtonSound (){
		if (ButtonSoundPlaying == false) {
			ButtonSoundPlaying = true;
			if (SoundOn == true)
				AudioSource.PlayClipAtPoint(ButtonBackSound, Camera.main.transform.position);
		} else yield break;
		yield return new WaitForSeconds(0.5f);
		ButtonSoundPlaying = false;
	}

	//---------end buttons sound--


	//---- start Menu---
	public virtual void  HideMenu (){
		// MenuGroup holds the start screen (Menu), MenuShop and MenuGameOver. Every Show method
		// turns on MenuGroup and exactly one of the three; this method turns them all off.
		MenuGroup.SetActive(false);
		Menu.SetActive(false);
		MenuShop.SetActive(false);
		MenuGameOver.SetActive(false);
	}

	public virtual void  ShowMenu (){
		NotStartFirstTime = true;
		MenuGroup.SetActive(true);
		Menu.SetActive(false);
		MenuShop.SetActive(true);
		MenuGameOver.SetActive(false);
	}

	/// <summary>
	/// Keeps the start screen up for 3 s, then switches to the shop view and loads the music,
	/// sound, control and recording settings. The music starts before CheackSoundOn runs.
	/// </summary>
	public virtual IEnumerator  ShowMenuOnStart (){
		MenuGroup.SetActive(true);
		Menu.SetActive(true);
		MenuShop.SetActive(false);
		MenuGameOver.SetActive(false);

		yield return new WaitForSeconds(3);
		ShowMenu();
		MusicPlay();
		CheackSoundOn();
		CheackControlsOn();
		CheackRecordOn();
		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// Only works between runs. It resets the scene to its pre-run state, opens the shop with the
	/// menu money panel, shows an interstitial through ChartboostScript and may ask for a review.
	/// </summary>
	public virtual void  ShowShop (){
		if (GameStarted == false) {
				DestroyAds();
			ResetGameStart();
			StartCoroutine(PlayButtonSound());
			
			MenuGroup.SetActive(true);
			Menu.SetActive(false);
			MenuShop.SetActive(true);
			MenuGameOver.SetActive(false);

		MoneyPanel.SetActive(true);
		MoneyPanelBackToGame.SetActive(false);

			ChartboostScript.ShowInterstitial();

			RateMe();
		}
	}

	public virtual void  ShowGameOver (){
		MenuGroup.SetActive(true);
		Menu.SetActive(false);
		MenuShop.SetActive(false);
		MenuGameOver.SetActive(true);
	}

	/// <summary>
	/// Only reloads the NoAds flag from "NoAds"; it shows nothing.
	/// </summary>
	public virtual void  ShowAds (){
		
		NoAdsCheack = CryptoPlayerPrefs.GetInt("NoAds");
		if(NoAdsCheack == 1)//load on
			NoAds = true;
		else
			NoAds = false;
	}

	public virtual void  DestroyAds (){

	}
	
	// end menu


	public virtual void  OnEnable (){
		// Listens for Android alert buttons while enabled; OnDisable removes the handler so a
		// disabled manager gets no clicks.
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	
	public virtual void  OnDisable (){
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}

	public virtual void  FaceBookPage (){     
		Prime31.EtceteraAndroid.showWebView( "https://social.example/gamepage" );
	}

	/// <summary>
	/// Asks for a review only from GameLevel 5 on.
	/// </summary>
	public virtual void  RateMe (){
		if(GameLevel >= 5)
			Prime31.EtceteraAndroid.askForReview( 1,0, 1, "Please Rate Bike Dash if you enjoy it :)", " ", false );
	}

	// shop
	public virtual void  SetRiderTexture (){
		// menu rider
		RiderMaterials = RiderMenu.GetComponent<Renderer>().materials;
		
		// Material slot 0 takes the top texture and slot 1 the bottom one, so both rider renderers
		// need at least two materials. The materials array is changed and then assigned back to
		// the renderer.
		RiderMaterials[0].mainTexture = ItemsTopTextures[TopTextureIndex];
		RiderMaterials[1].mainTexture = ItemsBottomTextures[BottomTextureIndex];
		// Apply the new set of materials.
		RiderMenu.GetComponent<Renderer>().materials = RiderMaterials;
		
		// Playger rider
		RiderMaterialsPlayer = RiderPlayer.GetComponent<Renderer>().materials;
		
		RiderMaterialsPlayer[0].mainTexture = ItemsTopTextures[TopTextureIndex];
		RiderMaterialsPlayer[1].mainTexture = ItemsBottomTextures[BottomTextureIndex];
		// Apply the new set of materials.
		RiderPlayer.GetComponent<Renderer>().materials = RiderMaterialsPlayer;
	}
	
	/// <summary>
	/// Turns off every bike on both the menu rider and the player rider, then turns on the one at
	/// BikesIndex, so exactly one bike shows on each. ItemsBikesPlayer must be at least as long as
	/// ItemsBikes, and BikesIndex must be within range.
	/// </summary>
	public virtual void  SetRiderBike (){
		// disable all
		for(int b= 0; b< ItemsBikes.Length; b++){
			ItemsBikes[b].SetActive(false);
			ItemsBikesPlayer[b].SetActive(false);
		}
		ItemsBikes[BikesIndex].SetActive(true);
		ItemsBikesPlayer[BikesIndex].SetActive(true);
	}
	
	/// <summary>
	/// Same pattern for helmets, using HelmentIndex.
	/// </summary>
	public virtual void  SetRiderHelmet (){
		
		for(int b= 0; b< ItemsHelments.Length; b++){
			ItemsHelments[b].SetActive(false);
			ItemsHelmentsPlayer[b].SetActive(false);
		}
		ItemsHelments[HelmentIndex].SetActive(true);
		ItemsHelmentsPlayer[HelmentIndex].SetActive(true);
	}
	
	/// <summary>
	/// Loads the equipped indices from "Item1".."Item4" (0 after first launch), applies them to
	/// both riders and passes the bike index to PManager. It runs before Start looks PManager up,
	/// so PManager must already be set in the Inspector.
	/// </summary>
	public virtual void  RiderEquipItems (){
		
		BikesIndex = CryptoPlayerPrefs.GetInt("Item1");//for save			
		HelmentIndex = CryptoPlayerPrefs.GetInt("Item2");//for save			
		TopTextureIndex = CryptoPlayerPrefs.GetInt("Item3");//for save			
		BottomTextureIndex = CryptoPlayerPrefs.GetInt("Item4");//for save

		SetRiderBike ();
		SetRiderHelmet ();
		SetRiderTexture ();
		PManager.BikeStats (BikesIndex);
	}

	/// <summary>
	/// Zeroes every gear bonus, then adds the bike, helmet, top and bottom parts. Example: bike 3,
	/// helmet 4, top 2 and bottom 3 give GearMultiplier 2, GearExtraLife 2, magnet and shield time
	/// 6 each, ReduceSaveMe 2, invisibility 2 + 4 = 6, coin doubler 2 + 4 = 6 and one shield
	/// charge.
	/// </summary>
	public virtual void  GearStats (){

		GearPerkMagnetTime = 0;
		GearPerkShieldTime = 0;
		GearPerkInvesibiltyTime = 0;
		GearCoinDoublerTime = 0;
		GearMultiplier = 0;
		GearPerkShieldAmount = 0;
		GearExtraLife = 0;
		ReduceSaveMe = 0;
		BikesStat ();
		HelmentGearStat ();
		TopGearStats ();
		BottomGearStats ();

	}

	/// <summary>
	/// Covers bike indices 0–4; any other index adds nothing.
	/// </summary>
	public virtual void  BikesStat (){
		if (BikesIndex == 0)
			GearMultiplier += 0;
		if (BikesIndex == 1)
			GearMultiplier += 1;
		if (BikesIndex == 2) {
			GearMultiplier += 1;
			GearExtraLife += 1;
		}
		if (BikesIndex == 3) {
			GearMultiplier += 2;
			GearExtraLife += 2;
		}
		if (BikesIndex == 4) {
			GearMultiplier += 3;
			GearExtraLife += 3;
		}
	}

	/// <summary>
	/// Helmet indices 0–5 add magnet and shield seconds, and from index 3 on they also lower the
	/// revive price.
	/// </summary>
	public virtual void  HelmentGearStat (){
		if (HelmentIndex == 0)
			GearPerkMagnetTime += 0;
		if (HelmentIndex == 1) {
			GearPerkMagnetTime += 2;
			GearPerkShieldTime += 0;
		}
		if (HelmentIndex == 2) {
			GearPerkMagnetTime += 2;
			GearPerkShieldTime += 2;
		}	
		if (HelmentIndex == 3) {	
			GearPerkMagnetTime += 4;
			GearPerkShieldTime += 4;
			ReduceSaveMe += 1;
		}	
		if (HelmentIndex == 4) {
			GearPerkMagnetTime += 6;
			GearPerkShieldTime += 6;
			ReduceSaveMe += 2;
		}	
		if (HelmentIndex == 5) {
			GearPerkMagnetTime += 10;
			GearPerkShieldTime += 10;
			ReduceSaveMe += 3;
		}	
	}

	/// <summary>
	/// Tops and bottoms use the same table, so their bonuses add up. For example, both at index 4
	/// give 12 s invisibility, 12 s coin doubler and 4 shield charges.
	/// </summary>
	public virtual void  TopGearStats (){
		if (TopTextureIndex == 0)
			GearPerkInvesibiltyTime += 0;
		if (TopTextureIndex == 1) {
			GearPerkInvesibiltyTime += 2;
		}
		if (TopTextureIndex == 2) {
			GearPerkInvesibiltyTime += 2;
			GearCoinDoublerTime  += 2;
		}
		if (TopTextureIndex == 3) {		   
			GearPerkInvesibiltyTime += 4;
			GearCoinDoublerTime  += 4;
			GearPerkShieldAmount += 1;
		}
		if (TopTextureIndex == 4) {
			GearPerkInvesibiltyTime += 6;
			GearCoinDoublerTime += 6;
			GearPerkShieldAmount += 2;
		}
	}

	public virtual void  BottomGearStats (){
		if (BottomTextureIndex == 0)
			GearPerkInvesibiltyTime += 0;
		if (BottomTextureIndex == 1) {
			GearPerkInvesibiltyTime += 2;
		}
		if (BottomTextureIndex == 2) {
			GearPerkInvesibiltyTime += 2;
			GearCoinDoublerTime  += 2;
		}
		if (BottomTextureIndex == 3) {		   
			GearPerkInvesibiltyTime += 4;
			GearCoinDoublerTime  += 4;
			GearPerkShieldAmount += 1;
		}
		if (BottomTextureIndex == 4) {
			GearPerkInvesibiltyTime += 6;
			GearCoinDoublerTime += 6;
			GearPerkShieldAmount += 2;
		}
	}

	/// <summary>
	/// Checks all twenty achievements in order. Each is skipped once its "AchivmentNN" key is 1;
	/// otherwise, when its condition holds, it is saved as done and announced with an Android
	/// alert, so several alerts can fire in one call. BestScore is reloaded from storage first.
	/// Score, distance and coin goals use "greater than", and trick, revive and crash goals use "at
	/// least".
	/// </summary>
	public virtual void  Achivments (){
		BestScore = CryptoPlayerPrefs.GetInt("Best Score");
		Achivment01 = CryptoPlayerPrefs.GetInt("Achivment01");
		if (Achivment01 != 1) {
			if (BestScore > 100000) {
				print("Achivment01 Completed - Novice Biker");
				CryptoPlayerPrefs.SetInt("Achivment01", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Novice Biker - Score over 100,000 points in one run", "OK");
			}
		}
		Achivment02 = CryptoPlayerPrefs.GetInt("Achivment02");
		if (Achivment02 != 1) {
			if (BestScore > 500000) {
				print("Achivment02 Completed - Intermediate Biker - Score over 500,000 points in one run");
				CryptoPlayerPrefs.SetInt("Achivment02", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Intermediate Biker - Score over 500,000 points in one run", "OK");

			}
		}
		Achivment03 = CryptoPlayerPrefs.GetInt("Achivment03");
		if (Achivment03 != 1) {
			if (BestScore > 1000000) {
				print("Achivment03 Completed - Pro Biker");
				CryptoPlayerPrefs.SetInt("Achivment03", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Pro Biker - Score over 1,000,000 points in one run", "OK");
			}
		}
		Achivment04 = CryptoPlayerPrefs.GetInt("Achivment04");
		if (Achivment04 != 1) {
			if (BestScore > 5000000) {
				print("Achivment04 Completed - Champion Biker");
				CryptoPlayerPrefs.SetInt("Achivment04", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Champion Biker - Score over 5,000,000 points in one run", "OK");
			}
		}
		Achivment05 = CryptoPlayerPrefs.GetInt("Achivment05");
		if (Achivment05 != 1) {
			if (LevelDistance > 100) {
				print("Achivment05 Completed - A nice Stroll");
				CryptoPlayerPrefs.SetInt("Achivment05", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "A nice Stroll - Ride Over 100 Meters", "OK");
			}
		}
		Achivment06 = CryptoPlayerPrefs.GetInt("Achivment06");
		if (Achivment06 != 1) {
			if (LevelDistance > 500) {
				print("Achivment06 Completed -off-road Travel");
				CryptoPlayerPrefs.SetInt("Achivment06", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "off-road Travel - Ride over 500 Meters", "OK");
			}
		}
		Achivment07 = CryptoPlayerPrefs.GetInt("Achivment07");
		if (Achivment07 != 1) {
			if (LevelDistance > 1000) {
				print("Achivment07 Completed cross country");
				CryptoPlayerPrefs.SetInt("Achivment07", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Cross Country - Ride over 1,000 Meters", "OK");
			}
		}
		Achivment08 = CryptoPlayerPrefs.GetInt("Achivment08");
		if (Achivment08 != 1) {
			// Bought bikes are stored under "Item11".."Item14". The goal needs their sum to be
			// exactly 4, for example all four at 1; Awake writes -1 for a bike that hasn't been
			// bought.
			Bike02 = CryptoPlayerPrefs.GetInt("Item11");
			Bike03 = CryptoPlayerPrefs.GetInt("Item12");
			Bike04 = CryptoPlayerPrefs.GetInt("Item13");
			Bike05 = CryptoPlayerPrefs.GetInt("Item14");
			if (Bike02 + Bike03 + Bike04 + Bike05 == 4) {
				print("Achivment08 Completed - Bike collector");
				CryptoPlayerPrefs.SetInt("Achivment08", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Bike Collector - Buy all bikes", "OK");
			}
		}
		Achivment09 = CryptoPlayerPrefs.GetInt("Achivment09");
		if (Achivment09 != 1) {
			AllGearHelmet = 0;
			AllGearTop = 0;
			AllGearBottom = 0;
			// The loop reads helmets "Item20".."Item24", tops "Item30".."Item34" and bottoms
			// "Item40".."Item44". Helmet "Item25" is added after the loop, so 16 keys must sum to
			// 13.
			for (int gear = 0; gear < 5; gear++) {
				AllGearHelmet += CryptoPlayerPrefs.GetInt("Item2" + gear);
				AllGearTop += CryptoPlayerPrefs.GetInt("Item3" + gear);
				AllGearBottom += CryptoPlayerPrefs.GetInt("Item4" + gear);
			}
			AllGearHelmet += CryptoPlayerPrefs.GetInt("Item25");
			if (AllGearHelmet + AllGearTop + AllGearBottom == 13) {
				print("Achivment09 Completed - Top Fashion");
				CryptoPlayerPrefs.SetInt("Achivment09", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Top Fashion - Buy all gear", "OK");
			}
		}
		Achivment10 = CryptoPlayerPrefs.GetInt("Achivment10");
		if (Achivment10 != 1) {
			TricksUpgradeAchivment = 0;
			// Sums "ItemUpgradeStage50".."ItemUpgradeStage515". A total of 80 means all 16 tricks
			// are at stage 5 when no stage goes above 5; Awake starts each at 1, for a total of
			// 16.
			for (int trick = 0; trick < 16; trick++)
				TricksUpgradeAchivment += CryptoPlayerPrefs.GetInt("ItemUpgradeStage5" + trick);
			if (TricksUpgradeAchivment == 80) {
				print("Achivment10 Completed - Tricks Expert");
				CryptoPlayerPrefs.SetInt("Achivment10", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Tricks Expert- Upgrade all tricks", "OK");
			}
		}
		Achivment11 = CryptoPlayerPrefs.GetInt("Achivment11");
		if (Achivment11 != 1) {
			if (TricksPerformed >= 5) {
				print("Achivment11 Completed - Tricks Enthusiast");
				CryptoPlayerPrefs.SetInt("Achivment11", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Tricks Enthusiast - Perform 5 different tricks in one run", "OK");
			}
		}
		Achivment12 = CryptoPlayerPrefs.GetInt("Achivment12");
		if (Achivment12 != 1) {
			if (TricksPerformed >= 10) {
				print("Achivment12 Completed - Tricks Performer");
				CryptoPlayerPrefs.SetInt("Achivment12", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Tricks Performer - Perform 10 different tricks in one run", "OK");
			}
		}
		Achivment13 = CryptoPlayerPrefs.GetInt("Achivment13");
		if (Achivment13 != 1) {
			if (TricksPerformed >= 15) {
				print("Achivment13 Completed - Tricks Master");
				CryptoPlayerPrefs.SetInt("Achivment13", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Tricks Master - Perform all tricks in one run", "OK");
			}
		}
		Achivment14 = CryptoPlayerPrefs.GetInt("Achivment14");
		if (Achivment14 != 1) {
			if (TricksCount >= 3) {
				print("Achivment14 Completed - killer combo");
				CryptoPlayerPrefs.SetInt("Achivment14", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Killer Combo - Perform 3 tricks combo in one jump", "OK");
			}
		}
		Achivment15 = CryptoPlayerPrefs.GetInt("Achivment15");
		if (Achivment15 != 1) {
			PerksUpgradeAchivment = 0;
			// The seven perk stages "ItemUpgradeStage60".."ItemUpgradeStage66" must add up to at
			// least 30.
			for (int perk = 0; perk < 7; perk++)
				
				PerksUpgradeAchivment += CryptoPlayerPrefs.GetInt("ItemUpgradeStage6" + perk);
			if (PerksUpgradeAchivment >= 30) {
				print("Achivment15 Completed - Power Rider");
				CryptoPlayerPrefs.SetInt("Achivment15", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Power Rider - Upgrade to max all power-ups", "OK");
			}
		}
		Achivment16 = CryptoPlayerPrefs.GetInt("Achivment16");
		if (Achivment16 != 1) {
			// SaveMeCountAchivment and CrashCountAchivment are lifetime counters saved by
			// SaveButtonPressed and GameOver; the fields hold the last values loaded there.
			if (SaveMeCountAchivment >= 20) {
				print("Achivment16 Completed - Unbreakable");
				CryptoPlayerPrefs.SetInt("Achivment16", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Unbreakable - Revive 20 times", "OK");
			}
		}
		Achivment17 = CryptoPlayerPrefs.GetInt("Achivment17");
		if (Achivment17 != 1) {
			if (CrashCountAchivment >= 100) {
				print("Achivment17 Completed - Test Dummy");
				CryptoPlayerPrefs.SetInt("Achivment17", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Test Dummy - Crash over 100 times", "OK");
			}
		}
		Achivment18 = CryptoPlayerPrefs.GetInt("Achivment18");
		if (Achivment18 != 1) {
			if (LevelCoinsCollected > 5000) {
				print("Achivment18 Completed - Pocket Change");
				CryptoPlayerPrefs.SetInt("Achivment18", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Pocket Change - Collect 5,000 coins in one run", "OK");
			}
		}
		Achivment19 = CryptoPlayerPrefs.GetInt("Achivment19");
		if (Achivment19 != 1) {
			if (LevelCoinsCollected > 25000) {
				print("Achivment19 Completed - Coin collector");
				CryptoPlayerPrefs.SetInt("Achivment19", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Coin collector - Collect 25,000 coins in one run", "OK");
			}
		}
		Achivment20 = CryptoPlayerPrefs.GetInt("Achivment20");
		if (Achivment20 != 1) {
			if (Coins > 1000000) {
				print("Achivment20 Completed - Filthy rich!");
				CryptoPlayerPrefs.SetInt("Achivment20", 1);
				Prime31.EtceteraAndroid.showAlert("Achievement Completed", "Filthy Rich! - Get over 1,000,000 coins", "OK");
			}
		}
	}


	/// <summary>
	/// On first launch (no "NewGame" key) or when ResetGameTest is set, writes every default the
	/// class reads later: items locked, two starting tricks, equipped indices 0, level 1 with a
	/// 1000-point bar, 25 gold and 5 under each perk-time key. After that it starts the tutorial
	/// while "TutorialOn" is still -1. It uses PManager and the road objects, so they must be
	/// assigned in the Inspector.
	/// </summary>
	public virtual void  Awake (){

		
		if (CryptoPlayerPrefs.HasKey("NewGame") == false || ResetGameTest == true) {

			CryptoPlayerPrefs.SetInt("NewGame",-1);//save off

			print("\t\tResetGameTest ");
			
			CryptoPlayerPrefs.SetInt("Best Score", 0);
			
			
			// A bike is only locked when its key is missing, so a test reset keeps bikes already
			// owned; gear, tricks and perks are overwritten.
			for(short bike = 0; bike < ItemsBikes.Length; bike++)//save off
				if(CryptoPlayerPrefs.HasKey("Item1" + bike) == false)
					CryptoPlayerPrefs.SetInt("Item1" + bike, -1);
			
			for(short gear =0; gear <  5; gear++){
				CryptoPlayerPrefs.SetInt("Item2" + gear, -1);//helments save off
				CryptoPlayerPrefs.SetInt("Item3" + gear, -1);//Tops save off
				CryptoPlayerPrefs.SetInt("Item4" + gear, -1);//Bottoms save off
			}
			// Locks tricks "Item50".."Item515" and sets each trick upgrade stage to 1.
			for(short trick = 0; trick < 16; trick++){
				CryptoPlayerPrefs.SetInt("Item5" + trick, 0);//save Tricks off
				CryptoPlayerPrefs.SetInt("ItemUpgradeStage5" + trick, 1);
			}
			for(short perk = 0; perk < 7; perk++)//save Perks off
				CryptoPlayerPrefs.SetInt("Item6" + perk, 0);//save Perks off

			// String concatenation builds the keys "Item51" and "Item52", the two tricks open from
			// the start.
			CryptoPlayerPrefs.SetInt("Item5" + "1", 1);//save on
			CryptoPlayerPrefs.SetInt("Item5" + "2", 1);//save on

			CryptoPlayerPrefs.SetInt("Item1", 0);//save bike to use off
			CryptoPlayerPrefs.SetInt("Item2", 0);//save helment to use off
			CryptoPlayerPrefs.SetInt("Item3", 0);//save tops to use off
			CryptoPlayerPrefs.SetInt("Item4", 0);//save bottoms to use off

			// "Item9" is the active level index Start reads (0 = forest); TricksAndAchivments
			// reads "Item91" and "Item92" before its desert and favela popups.
			CryptoPlayerPrefs.SetInt("Item9", 0);
			CryptoPlayerPrefs.SetInt("Item9" + "1", 0);
			CryptoPlayerPrefs.SetInt("Item9" + "2", 0);
			
			
			if(CryptoPlayerPrefs.HasKey("Best Score") == false) CryptoPlayerPrefs.SetInt("Best Score", 0);
			
			BestScore = 0;
			CryptoPlayerPrefs.SetInt("Money", 25);
			CryptoPlayerPrefs.SetInt("Coins", 0);
			CryptoPlayerPrefs.SetInt("OverallDistance", 0);


			//score counter
			CryptoPlayerPrefs.SetInt("MultiplierLevel", 0);
			// StartMultiplierLevelBar also writes the bar keys, including the first threshold of
			// 1000.
			CryptoPlayerPrefs.SetInt("GameLevel", 1);
			StartMultiplierLevelBar();
			
			CryptoPlayerPrefs.SetInt("PerkMagnetTime", 5);
			CryptoPlayerPrefs.SetInt("PerkShieldTime", 5);
			CryptoPlayerPrefs.SetInt("PerkInvesibiltyTime", 5);
			CryptoPlayerPrefs.SetInt("CoinDoublerTime", 5);
			
			CryptoPlayerPrefs.SetInt("FirstPersonView", 1);
			// This 1 replaces the -1 written at the top of the branch, so the branch runs again
			// only if the key is removed or ResetGameTest is set.
			CryptoPlayerPrefs.SetInt("NewGame", 1);//save new game off
			CryptoPlayerPrefs.SetInt("TutorialOn", -1);//save off
			CryptoPlayerPrefs.SetInt("Controls", -1);//ButtonControls off
			CryptoPlayerPrefs.SetInt("Record", -1);//Record off
		}


		//play snow tutorial
		ShowTutorial = CryptoPlayerPrefs.GetInt("TutorialOn");

// -1 means the tutorial hasn't been finished; TutorialEndGreat and GameOverQuit store +1.
if(ShowTutorial == -1){
			TutorialOn = true;
			PManager.TutorialOn = true;
			Road15.TutorialOn = true;
			Road23.TutorialOn = true;
			RoadParent15.BroadcastTutorialOn();
			RoadParent23.BroadcastTutorialOn();
		}

		
	}

	public virtual void  MoreGames (){
			ChartboostScript.ShowMoreApps();
	}
	
	//---end menu---

	// ----track stats-----
	public virtual IEnumerator  ReportScore (){

		// Saves and celebrates only a strictly higher score. GameOverScreen calls this after
		// LevelScore has been multiplied, so the best score is the multiplied one. The confetti is
		// turned off after 5 s either way.
		if (LevelScore > BestScore){
			BestScore = LevelScore;
			CryptoPlayerPrefs.SetInt("Best Score", BestScore);//save best score
			BestScore = CryptoPlayerPrefs.GetInt("Best Score");//for load
			BestScoreText.text = BestScore.ToString();
			if (SoundOn == true) {
				AudioSource.PlayClipAtPoint(BestScoreSound, Camera.main.transform.position);
				AudioSource.PlayClipAtPoint(PopSound, Camera.main.transform.position);
			}
			Confetti.SetActive(true);
			print("ReportScore");
		}

		if (DesertLevel == false)
			print("ReportScore Forest distance");
		else if (DesertLevel == true)
			print("ReportScore desert distance");

		yield return new WaitForSeconds(5);
		Confetti.SetActive(false);
	}

	public virtual void  GameCenterScore (){
		
		Debug.Log("about to report a random score for leaderboard: " + "leaderboardID");
	}


	public virtual void  ShowAchivments (){

	}
	
	// ---end track stats-----

	public virtual void  OnApplicationQuit (){
		Application.Quit();
	}

	// ------start Start ------

	
	public virtual void  MoneyMenuUpdate (){
		// Reloads gold and coins from storage and shows them; any code that changes the stored
		// values refreshes the menu through this.
		Money = CryptoPlayerPrefs.GetInt("Money");
		Coins = CryptoPlayerPrefs.GetInt("Coins");
		MoneyText.text = string.Empty+Money;
		CoinsText.text = string.Empty+Coins;
	}
	
	/// <summary>
	/// Start order: shows money, launches the start screen, loads NoAds, equips gear, finds
	/// PManager, reads the level, resets the scene and caches an interstitial. It then applies the
	/// saved level (0 forest, 1 desert, 2 favela); any other value leaves the level flags as they
	/// are.
	/// </summary>
	public virtual void  Start (){

		MoneyMenuUpdate();

		StartCoroutine(ShowMenuOnStart());
		

		NoAdsCheack = CryptoPlayerPrefs.GetInt("NoAds");
		if(NoAdsCheack == 1)//load on
			NoAds = true;
		else
			NoAds = false;

		RiderEquipItems();

		ExtraLifeText.text = " " ;

		// Replaces the Inspector reference with the first PathManagerMy found in the scene.
		PManager = (PathManagerMy) UnityEngine.Object.FindObjectOfType(typeof(PathManagerMy));
		GameLevel = CryptoPlayerPrefs.GetInt("GameLevel");
		GameLevelText.text = "Level " + GameLevel;
		ResetGameStart();

		ChartboostScript.CacheInterstitial();


		ActiveLevelIndex = CryptoPlayerPrefs.GetInt("Item9");
		if (ActiveLevelIndex == 0) {
			ForestLevel = true;
			ForestLevelToggle();
			DesertLevel = false;
			FavelaLevel = false;
		}
		else if (ActiveLevelIndex == 1) {
			DesertLevel = true;
			DesertLevelToggle();
			ForestLevel = false;
			FavelaLevel = false;
		}
		else if (ActiveLevelIndex == 2) {
			FavelaLevel = true;
			FavelaLevelToggle();
			DesertLevel = false;
			ForestLevel = false;
		}
	}
	// ------end Start------
	
	// --- start Play Button------

	
	public virtual void  ResetGameStart (){
		// Puts the scene back to its pre-run state: hides run-only UI, resets both cameras, picks
		// the skybox from the level flags (if more than one is true, favela, checked last, wins)
		// and reloads best score, gold and coins.
		RedBG.SetActive(false);
		CamGui.SetActive(false);
		SaveMeMenu.SetActive(false);
		MoneyTextGUI.text = " ";
		
		CamFollowScript.ResetCamera();
		PManager.ResetCam();

		if (DesertLevel == true)
			RenderSettings.skybox = SkyBoxDesert;
		if (ForestLevel == true)
			RenderSettings.skybox = SkyBoxForest;
		if (FavelaLevel == true)
			RenderSettings.skybox = SkyBoxFavela;

		GameOverTrue = false;
		SaveMe = false;
		SinglePlayer = false;
		
		BestScore = CryptoPlayerPrefs.GetInt("Best Score");//for load
		Money = CryptoPlayerPrefs.GetInt("Money");
		Coins = CryptoPlayerPrefs.GetInt("Coins");
	}

	/// <summary>
	/// Like ResetGameStart, but it opens the game-over panel and leaves the skybox and the PManager
	/// camera alone.
	/// </summary>
	public virtual void  ResetGameGameOver (){
		ShowGameOver();
		
		CamGui.SetActive(false);
		SaveMeMenu.SetActive(false);
		MoneyTextGUI.text = " ";
		
		CamFollowScript.ResetCamera();
		
		GameOverTrue = false;
		SaveMe = false;
		SinglePlayer = false;
	}

	
	public virtual void  StartGame (){

		
		// The GameStarted guard means repeated Play taps start only one run; the menu music fades
		// while StartGameNow sets up.
		if (GameStarted == false)
			StartCoroutine(MusicFade());

		if (GameStarted == false) {
				DestroyAds();
				GameStarted = true;
				StartCoroutine(StartGameNow());
		}
	}


	/// <summary>
	/// Sets up a run in two phases. Before the 2 s wait it resets run state behind the black screen
	/// that FadeFromBlack holds for 2 s; after the wait the menus close, the camera starts
	/// following and the settings are reloaded. GearStats runs after PManager.StartGame.
	/// </summary>
	public virtual IEnumerator  StartGameNow (){

		StartCoroutine(FadeFromBlack()); //fade camera

		SinglePlayer = true;

		GoldPickUpTrue = false;
		PManager.GoldPickUpTrue = false;

		StartCoroutine(PlayButtonSound());
		StartCoroutine(ResetCamGameOverTargetAnimation());
		SavePressed = false;
		StopAllPerks();
		Reset = false;
		RedBG.SetActive(false);
		LevelDistanceCounter = 0;
		DistanceTextGUI.text = "  ";

		PManager.StartGame();
		GearStats();

		// Read here, but GameOverScreen replaces MultiplierLevel with GameLevel before scoring.
		MultiplierLevel = CryptoPlayerPrefs.GetInt("MultiplierLevel");

			GameLevel = CryptoPlayerPrefs.GetInt("GameLevel");
			
			GameLevelText.text = "Level " + GameLevel;


		PManager.LevelDistance = 0;
		LevelScore = 0;
		StartLevelScore = 0;
		TricksScore = 0;
		StartLife = true;
		StartLifeAmount = 3;
		StartLifeAmountText.text = "X 3";
		ScoreTextGUI.text = "0";
		CoinsTextGUI.text = " ";
		TricksText.text = " ";
		ScoreTextGUI.fontSize = 28;
		CoinsTextGUI.fontSize = 28;
		DistanceTextGUI.text = " ";
		MoneyTextGUI.text = " ";
		LevelDistance = 0;
		
		
		LevelCoinsCollected = 0;
		LevelPerksCollected = 0;
		SaveMePrice = 0;
		SaveMeCount = 0;
		// Fills only slots 1–6; slots 5 and 6 are turned into the score bonus and the perk spawn
		// rate below.
		for(int i = 1; i < 7; i ++){
			PerksUpgradeStage[i] = CryptoPlayerPrefs.GetInt("ItemUpgradeStage6" + i);
		}
		
		PerkMagnetImage.SetActive(false);
		PerkShieldImage.SetActive(false);
		PerkBoostImage.SetActive(false);
		PerkBoostImageBlur.SetActive(false);
		PerkCoinDoublerImage.SetActive(false);



		// Stage 1 gives no bonus and stages 2–5 give 2–5; any other stage keeps the earlier value.
		if(PerksUpgradeStage[5] == 1)//Multiplier
			MultiplierPerkLevel = 0;
		if(PerksUpgradeStage[5] == 2)
			MultiplierPerkLevel = 2;
		if(PerksUpgradeStage[5] == 3)
			MultiplierPerkLevel = 3;
		if(PerksUpgradeStage[5] == 4)
			MultiplierPerkLevel = 4;
		if(PerksUpgradeStage[5] == 5)
			MultiplierPerkLevel = 5;


		// slower perks bars.
		if(PerksUpgradeStage[6] == 1)//perk spawn
			PManager.PerkRate = 10;
		// After the stage-1 rate of 10, stages 2–5 set PManager.PerkRate to 8.5, 8, 7 and 5; a
		// stage outside 1–5 keeps PManager's current rate.
		if(PerksUpgradeStage[6] == 2)
			PManager.PerkRate = 8.5f;
		if(PerksUpgradeStage[6] == 3)
			PManager.PerkRate = 8;
		if(PerksUpgradeStage[6] == 4)
			PManager.PerkRate = 7;
		if(PerksUpgradeStage[6] == 5)
			PManager.PerkRate = 5;



				
		yield return new WaitForSeconds(2);
		MenuShop.SetActive(false);
		HideMenu();
		CamFollowScript.DefultTarget();
		CamFollowScript.Startfollowing = true;
		
		// The settings are read again once the run is visible, and recording starts only after the
		// menus have closed.
		CheackSoundOn();
		CheackControlsOn ();
		CheackRecordOn ();
		if(RecordOn == true)
			EveryPlayStartRecord ();
	}
	
	public virtual void  EveryPlayStartRecord (){
		Everyplay.StartRecording ();
	}
	
	public virtual void  EveryPlayStopRecord (){
		Everyplay.StopRecording ();
	}
	
	public virtual void  EveryPlayPauseRecord (){
		Everyplay.PauseRecording();
	}
	
	public virtual void  EveryPlayResumeRecord (){
		Everyplay.ResumeRecording ();
	}
	
	/// <summary>
	/// Tags the last recording with the current LevelScore and LevelDistance before playing it.
	/// </summary>
	public virtual void  EveryPlayPlayLast (){
		Everyplay.SetMetadata ("Score", LevelScore.ToString ());
		Everyplay.SetMetadata ("Distance", LevelDistance.ToString ());
		Everyplay.PlayLastRecording ();
	}
	
	public virtual void  EveryPlayShare (){
		Everyplay.ShowSharingModal ();
	}

	/// <summary>
	/// Turns the screen black at once, then after 2 s fades it out over 4 s. The music starts with
	/// the fade: directly, or ramped in after a revive. The black overlay is removed 6 s after the
	/// start, and the extra-life count is shown then.
	/// </summary>
	public virtual IEnumerator  FadeFromBlack (){
		blackScreenGO.SetActive(true);
		FadeScreen.CrossFadeAlpha(1, 0, false);
				
		if (DesertLevel == true)
			RenderSettings.skybox = SkyBoxDesert;
		if (ForestLevel == true)
			RenderSettings.skybox = SkyBoxForest;
		if (FavelaLevel == true)
			RenderSettings.skybox = SkyBoxFavela;
		CamGui.SetActive(true);
		yield return new WaitForSeconds(2);
		FadeScreen.CrossFadeAlpha(0, 4, false);

		if (MusicFromSaveMe == false)
			MusicPlay();
		else if (MusicFromSaveMe == true)
			StartCoroutine(MusicFadeTo());
		MusicFromSaveMe = false;

		yield return new WaitForSeconds(4);
		blackScreenGO.SetActive(false);
		
		if(GearExtraLife > 0)
			ExtraLifeText.text = "EXTRALIFE " + GearExtraLife;
	}
	
	/// <summary>
	/// Stops any tween on the game-over camera target, then one frame later moves it back to its
	/// local origin over 0.1 s.
	/// </summary>
	public virtual IEnumerator  ResetCamGameOverTargetAnimation (){
		LeanTween.cancel(CamGameOverTarget);
		yield return null;
		LeanTween.moveLocal(CamGameOverTarget, new Vector3(0, 0, 0), .1f).setEase(LeanTweenType.easeOutQuad);
	}
	
	/// <summary>
	/// After 0.4 s the game-over camera target drifts 0.3 up and 1 forward over 5 s.
	/// </summary>
	public virtual IEnumerator  CamHoverGameOver (){
		yield return new WaitForSeconds(0.4f);
		LeanTween.moveLocal(CamGameOverTarget, new Vector3(0, 0.3f, 1.0f), 5).setEase(LeanTweenType.easeOutQuad);
	}

	// --- end Play Button------


	
	public virtual IEnumerator  GameOver ( string Reason  ){

		// Handles every hit. It does nothing while a crash is already being handled (GameOverTrue)
		// or the revive offer is open (SaveMe). Otherwise, a start life or a shield charge may
		// absorb the hit, or the run crashes.
		RedBG.SetActive(false);
		TricksText.text = " ";

		if (GameOverTrue == false && SaveMe == false ) {
			
			// The run crashes only with no start life, no immunity and TestDontDie off: the music
			// pauses, the ragdoll force and PManager's crash run, the perks stop, the camera turns
			// to the target, the lifetime crash count is saved and the revive offer follows in 2
			// s.
			if (StartLife == false && PerkOnCantDie == false && TestDontDie == false) {
				MusicPause();
				SavePressed = false;
				GameOverTrue = true;
				
				// Looked up again right before the crash so PManager points at the scene's current
				// PathManagerMy.
				PManager  = (PathManagerMy) UnityEngine.Object.FindObjectOfType(typeof(PathManagerMy));
				

				RagDollVelocityPower(Reason);
				StartCoroutine(PManager.GameOver());
				
				// Only these three reasons play the fall sound.
				if (Reason == "Fall" || Reason == "Fall Crash" || Reason == "BridgeFall")
					StartCoroutine(PManager.PlayFallSound());
				
				StopAllPerks();
				StartCoroutine(CamHoverGameOver());
				CamFollowScript.GameOverTarget();
				
				CrashCountAchivment = CryptoPlayerPrefs.GetInt("CrashCountAchivment");//for load
				CrashCountAchivment++;
				CryptoPlayerPrefs.SetInt("CrashCountAchivment", CrashCountAchivment);
				
				
				StartCoroutine(SaveMeFunction());

			}


				// Start lives are spent only when no shield or other immunity is on. Example: with
				// 3 lives a hit leaves 2, shown as "X 2" with a red flash; the third hit reaches 0
				// and turns StartLife off, so the next hit is a real crash.
				if (ShieldOn == false && PerkOnCantDie == false && StartLife == true) {

					if (StartLifeAmount > 0) {
						StartLifeAmount--;
						RedBG.SetActive(true);
						yield return new WaitForSeconds(0.1f);
						RedBG.SetActive(false);
						StartCoroutine(PManager.LifeDisqualify());
						
						StartLifeAmountText.fontSize = 35;
						if (StartLifeAmount == 3)
							StartLifeAmountText.text = "X 3";
						if (StartLifeAmount == 2)
							StartLifeAmountText.text = "X 2";
						if (StartLifeAmount == 1)
							StartLifeAmountText.text = "X 1";
						if (StartLifeAmount <= 0) {
							StartLife = false;
							yield return new WaitForSeconds(0.3f);	
							StartLifeAmountText.text = " ";
							yield return new WaitForSeconds(0.5f);	
							PManager.PlayPerkEndSound();
						}
						yield return new WaitForSeconds(0.3f);	
						StartLifeAmountText.fontSize = 30;
						RedBG.SetActive(false);
					}
					
					// Handles a hit with StartLife still true but no lives left: the flag is
					// cleared so the next hit crashes.
					if (StartLifeAmount <= 0 && StartLife == true) {
						StartLife = false;
						yield return new WaitForSeconds(0.3f);	
						StartLifeAmountText.text = " ";
						yield return new WaitForSeconds(0.5f);	
						PManager.PlayPerkEndSound();
						yield return new WaitForSeconds(0.3f);	
						StartLifeAmountText.fontSize = 30;
						RedBG.SetActive(false);
					}
				}
				
				
				// A shield with charges absorbs the hit and loses one charge; with no charges
				// left, the hit ends the shield and its immunity instead. Example: 2 charges go to
				// 1, then 0, and the third hit switches the shield off.
				if (ShieldOn == true) {
					if (GearPerkShieldAmount == 0) {
						GearPerkShieldAmountText.text =" ";
						ShieldOn = false;
						PerkOnCantDie = false;
						BackToDefultColor();
						PManager.PlayPerkEndSound();
					}
					if (GearPerkShieldAmount > 0) {
						GearPerkShieldAmount--;//crash
						GearPerkShieldAmountText.text = GearPerkShieldAmount.ToString();//crash
						PManager.PlayPerkEndSound();
						if (GearPerkShieldAmount <= 0)
							GearPerkShieldAmountText.text = " ";
					}
					
				}
		}
	}
	
	/// <summary>
	/// Revives when gold covers the price; otherwise it shows the buy-gold alert once, until a
	/// button on that alert clears ShowAlertMoneyBuyTrue.
	/// </summary>
	public virtual void  SaveMeButton (){
		if (Money >= SaveMePrice)
			SaveButtonPressed();
		else if (Money < SaveMePrice && ShowAlertMoneyBuyTrue == false)
			ShowAlertMoneyBuy();
	}
	
	/// <summary>
	/// Runs 2 s after a crash. Without gear extra lives and outside the tutorial, it prices and
	/// opens the revive offer. With an extra life it spends one and revives by itself after 3 s; in
	/// the tutorial it revives after 2 s; neither costs gold. Only one branch runs, because the
	/// first leaves GearExtraLife at 0 and TutorialOn false.
	/// </summary>
	public virtual IEnumerator  SaveMeFunction (){
		yield return new WaitForSeconds(2);
		ChartboostScript.CacheInterstitial();
		if (GearExtraLife == 0 && TutorialOn == false) {
			ExtraLifeOn = false;
			// The price depends on revives bought this run, minus ReduceSaveMe, with a floor of 0.
			// Example: with ReduceSaveMe 2, the third revive (SaveMeCount 2) costs 4 − 2 = 2 gold,
			// and the first costs 1 − 2, clamped to 0 and shown as "FREE".
			if (SaveMeCount == 0) {
				SaveMePrice = 1 - ReduceSaveMe;
				if (SaveMePrice <= 0)
					SaveMePrice = 0;
			}
			
			if (SaveMeCount == 1) {
				SaveMePrice = 2 - ReduceSaveMe;
				if (SaveMePrice <= 0)
					SaveMePrice = 0;	
			}
			
			if (SaveMeCount == 2) {
				SaveMePrice = 4 - ReduceSaveMe;
				if (SaveMePrice <= 0)
					SaveMePrice = 0;
			}
			
			
			if (SaveMeCount == 3) {
				SaveMePrice = 6 - ReduceSaveMe;
				if (SaveMePrice <= 0)
					SaveMePrice = 0;
			}
			
			
			if (SaveMeCount >= 4) {
				SaveMePrice = 8 - ReduceSaveMe;
				if (SaveMePrice <= 0)
					SaveMePrice = 0;
			}
			
			SaveMePriceText.text = SaveMePrice.ToString() + " GOLD";
			if (SaveMePrice == 0)
				SaveMePriceText.text = "FREE";
			
			
			ChartboostScript.ShowInterstitial();
			SaveMeMenu.SetActive(true);
			if (ButtonControls == true)
				ButtonControlsPanel.SetActive(false);		
			MoneyTextGUI.text = "GOLD: " + Money;
			// Setting SaveMe makes GameOver ignore further hits and lets ChangeSaveMeBar work
			// while the offer is open.
			SaveMeBarValue = 100;
			SaveMe = true;
			DistanceTextGUI.text = LevelDistance.ToString() + " m";

			if(RecordOn == true)
				EveryPlayStopRecord ();
		}
		
		if (GearExtraLife > 0 || TutorialOn == true) {
			if (TutorialOn == false) {
				ExtraLifeOn = true;
				GearExtraLife--;
				ExtraLifeText.text = "EXTRALIFE " + GearExtraLife;//cehack extralife
				yield return new WaitForSeconds(3);
			}
			if(TutorialOn == true)
				yield return new WaitForSeconds(2);
			SaveButtonPressed();
		}

	}
	
	/// <summary>
	/// Ends the run from the revive screen only if no revive has been taken.
	/// </summary>
	public virtual void  QuitFromGameOver (){
		if(SavePressed == false)
			GameOverScreen();
	}
	
	/// <summary>
	/// Revives the rider: closes the offer, cancels tweens on this object, charges gold for a
	/// normal revive, and restarts the camera, music fade-in, countdown and PManager's revive.
	/// Extra-life and tutorial revives cost nothing and don't count toward the revive totals.
	/// </summary>
	public virtual void  SaveButtonPressed (){
		SavePressed = true;
		SaveMeMenu.SetActive(false);
		
		if (ButtonControls == true)
			ButtonControlsPanel.SetActive(true);
		MoneyTextGUI.text = " ";
		StopTwean();
		
		if (ExtraLifeOn == false && TutorialOn == false) {
			SaveMeCount++;
			print("SaveMeCount++ " + SaveMeCount);
			// Gold is saved right after the price is taken off, so the spend is kept even if the
			// run ends straight away.
			Money = Money - SaveMePrice;
			CryptoPlayerPrefs.SetInt("Money",Money);//face save money		
			MoneyTextGUI.text = "GOLD: " + Money;
			MoneyTextGUI.text = " ";
			DistanceTextGUI.text = " ";
			MoneyMenuUpdate();
			SaveMeCountAchivment = CryptoPlayerPrefs.GetInt("SaveMeCountAchivment");//for load
			SaveMeCountAchivment++;
			CryptoPlayerPrefs.SetInt("SaveMeCountAchivment", SaveMeCountAchivment);
			
			// A paid revive (price 1 or more) also gives one start life: from 0 lives it becomes
			// 1, so the next hit is absorbed. A free revive gives none.
			if (SaveMePrice >= 1) {
				StartLife = true;
				StartLifeAmount++;
				StartLifeAmountText.text = "X1";
				
			}
		}
		// Clears the extra-life label once the last gear extra life is used.
		if (GearExtraLife == 0) {
			ExtraLifeOn = false;
			ExtraLifeText.text = " " ;
		}
			
		StartCoroutine(ResetCamGameOverTargetAnimation());
		CamFollowScript.DefultTarget();
		CamFollowScript.Startfollowing = true;
		MusicFromSaveMe = true;
		StartCoroutine(FadeFromBlack());
		StartCoroutine(CountDownAfterSaveMe());
		
		
		
		StartCoroutine(PManager.SaveMe());
	}

	public virtual void  ScoreTextUpdate (){

		// Live score before the multiplier: distance + 5 per coin + 25 per perk + trick points.
		// Example: 340 m, 20 coins, 2 perks and 150 trick points give 340 + 100 + 50 + 150 = 640.
		LevelScore = LevelDistance + (LevelCoinsCollected * 5) + (LevelPerksCollected * 25) + TricksScore;
		ScoreTextGUI.text = LevelScore.ToString();

		// This is an exact match, so the popup shows only when this runs at exactly 100 m past the
		// last popup.
		if (LevelDistance == LevelDistanceCounter + 100) {
			StartCoroutine(LevelDistanceTextShow());
		}
			if (LevelScore == (StartLevelScore + 100)) {
				StartLevelScore = LevelScore;
			}
	}

	/// <summary>
	/// Saves the popup distance before the 3 s display, so ScoreTextUpdate counts the next 100 m
	/// from here.
	/// </summary>
	public virtual IEnumerator  LevelDistanceTextShow (){
			LevelDistanceCounter = LevelDistance;
			DistanceTextGUI.text = LevelDistance.ToString() + " m";
			yield return new WaitForSeconds(3);
			DistanceTextGUI.text = "  ";


	}
	// pause
	
	public virtual void  PauseTricksMenu (){
		PauseMenu.SetActive(false);
		TricksPauseGUI.SetActive(true);

	}

	public virtual void  PauseTricksMenuBack (){
		PauseMenu.SetActive(true);
		TricksPauseGUI.SetActive(false);

	}

	public virtual void  PauseForBuyGold (){
		PauseMenu.SetActive(false);
		PManager.PauseGame();
		CamFollowScript.PauseCoins();
	}
	
	/// <summary>
	/// Freezes the game with timeScale 0 unless the run is already over; the recording pause
	/// depends only on RecordOn.
	/// </summary>
	public virtual void  Pause (){
		if(GameOverTrue == false){
			MusicPause();
			Time.timeScale = 0;
			PauseMenu.SetActive(true);
			TricksPauseGUI.SetActive(false);
			PManager.PauseGame();
			CamFollowScript.PauseCoins();
		}
		
		// Pauses the recording even when the run is over and the game itself wasn't paused.
		if(RecordOn == true)
			EveryPlayPauseRecord();
	}
	
	/// <summary>
	/// Always restores timeScale 1 and calls MusicPlay, which picks the game music because
	/// GameStarted is still true.
	/// </summary>
	public virtual void  UnPause (){
		Time.timeScale = 1;
		PauseMenu.SetActive(false);
		PManager.UnPauseGame();
		CamFollowScript.UnPauseCoins();
		MusicPlay();
		
		if(RecordOn == true)
			EveryPlayResumeRecord();
	}
	
	// game over.
	public virtual void  GameOverQuit (){
		// Ends a run from the pause menu: unfreezes time, resets PManager and the perks, marks the
		// tutorial as finished ("TutorialOn" = +1) and returns to the shop with menu music.
		// GameStarted is cleared before ShowShop, which only works when it is false.
		Time.timeScale = 1;
		LevelDistanceCounter = 0;
		DistanceTextGUI.text = "  ";
		PauseMenu.SetActive(false);
		Reset = true;
		GameStarted = false;
		PManager.GameOverQuit();
		StopAllPerks();
		ResetGameGameOver();
		CamFollowScript.UnPauseCoins();
		SavePressed = false;
		GameOverTrue = true;
		TutorialOn = false;
		PManager.TutorialOn = false;
		PManager.TutorialOnScore = false;
		Road15.TutorialOn = false;
		Road23.TutorialOn = false;
		RoadParent15.BroadcastTutorialOff();
		RoadParent23.BroadcastTutorialOff();

		ToggleTutorialCheack.isOn = false;
		ToggleTutorial = 0;
		CryptoPlayerPrefs.SetInt("TutorialOn",+1);//save off
		PManager.HideTutorialTriggers();
		ShowShop();
		MusicPlay();
		GameOverTrue = false;
	} 

	public virtual IEnumerator  fadeBlackScreenQuit (){
		yield return new WaitForSeconds(0.5F);
		FadeScreen.CrossFadeAlpha(0, 0.5f, false);
		blackScreenGO.SetActive(false);
		ShowShop();
	}

	/// <summary>
	/// Pauses play behind an Android alert offering gold. EtceteraFromGameSaveMe tells
	/// OnAlertButtonClicked that the alert came from the revive offer.
	/// </summary>
	public virtual void  ShowAlertMoneyBuy (){
		EtceteraFromGameSaveMe = true;
		PauseForBuyGold();
		ShowAlertMoneyBuyTrue = true;
		
		EtceteraButtons = new string[] {"Yes Please!", "No Thanks"};
		
		if (NoAds == false)
			Prime31.EtceteraAndroid.showAlert( "Not Enough Coins!", "Would you like to buy extra Gold?", "Yes Please!", "No Thanks" );
		if (NoAds)
			Prime31.EtceteraAndroid.showAlert( "Not Enough Coins!", "Would you like to buy extra Gold?", "Yes Please!", "No Thanks" );
		
	}
	
	/// <summary>
	/// Handles Android alert buttons by their label. "No Thanks" resumes play only for the revive
	/// alert. "Yes Please!" opens the gold panel directly when the alert came from elsewhere, or
	/// the shop's gold view when it came from the revive offer. Both revive paths clear the flags,
	/// so the next alert starts fresh.
	/// </summary>
	public virtual void  OnAlertButtonClicked ( string buttonText  ){
		if (buttonText == "No Thanks" && EtceteraFromGameSaveMe == true) {
			Debug.Log( "alert button clicked: Go Back From SaveME"+ buttonText );
			ShowAlertMoneyBuyTrue = false;
			UnPause();
			EtceteraFromGameSaveMe = false;
		}
		if (buttonText == "Yes Please!") {	
			if (EtceteraFromGameSaveMe == false) {
				Debug.Log( "alert button clicked: Go to money Buy From BuyItem" + buttonText );
				GoldPanelScript.CoinsActivate();
			}
			if (EtceteraFromGameSaveMe == true) {
				Debug.Log( "alert button clicked: Go to money Buy From SaveME" + buttonText );
				ShowAlertMoneyBuyTrue = false;
				ShowShopFromSaveMe();
				EtceteraFromGameSaveMe = false;
			}
		}
	}
	
	/// <summary>
	/// Opens the shop's gold panel over a paused run, swapping the menu money panel for the
	/// back-to-game one; UnPauseFromShop undoes this.
	/// </summary>
	public virtual void  ShowShopFromSaveMe (){
		StartCoroutine(PlayButtonSound());
		
		MenuGroup.SetActive(true);
		Menu.SetActive(false);
		MenuShop.SetActive(true);
		MenuGameOver.SetActive(false);
		SaveMeMenu.SetActive(false);
		GoldPanelScript.CoinsActivate();
		GoldMainPanel.SetActive(true);
		GoldMainPanelBackButton.SetActive(false);

		MoneyPanel.SetActive(false);
		MoneyPanelBackToGame.SetActive(true);
		ShowAlertMoneyBuyTrue = false;
	}
	
	/// <summary>
	/// Goes back from the gold shop to the open revive offer: restores time, PManager and coin
	/// motion, and shows the current gold.
	/// </summary>
	public virtual void  UnPauseFromShop (){
		Time.timeScale = 1;
		PauseMenu.SetActive(false);
		PManager.UnPauseGame();
		CamFollowScript.UnPauseCoins();
		GoldMainPanel.SetActive(false);
		GoldMainPanelBackButton.SetActive(true);
		MenuShop.SetActive(false);
		HideMenu();
		SaveMeMenu.SetActive(true);
		MoneyTextGUI.text = "GOLD: " + Money;
	}
	
	/// <summary>
	/// Adds the trick points to this run's coin count, plays the trick text animation and pulses
	/// the coin label.
	/// </summary>
	public virtual IEnumerator  TricksScoreReward (){

		if (TricksScore != 0) {
			LevelCoinsCollected += TricksScore;
			yield return new WaitForSeconds(1f);
			TricksAnim.GetComponent<Animation>().Play("TrickTextMove");
			yield return new WaitForSeconds(0.3f);
			CoinsTextGUI.fontSize = 34;
			CoinsTextGUI.text = LevelCoinsCollected.ToString();
		}
		yield return new WaitForSeconds(0.4f);
		CoinsTextGUI.fontSize = 28;
		TricksText.text = " ";
		yield return new WaitForSeconds(0.6f);
		// Rewinds "TrickTextMove" to time 0, plays it for one frame and stops it, which leaves it
		// on its first frame for the next trick.
		TricksAnim.GetComponent<Animation>()["TrickTextMove"].time = 0;
		TricksAnim.GetComponent<Animation>().Play("TrickTextMove");
		yield return null;
		TricksAnim.GetComponent<Animation>().Stop("TrickTextMove");
	}
	
	/// <summary>
	/// Ends a run after a crash and builds the results screen. The order matters: GameLevel is
	/// reloaded, the multiplier and final score are computed, ScoreTween starts, the totals are
	/// saved, and SetMultiplierLevelBar starts the bar tween, whose end may raise the level.
	/// </summary>
	public virtual void  GameOverScreen (){
		MusicStop();
		
		
		Reset = true;
		GameStarted = false;
		MoneyPanel.SetActive(false);
		MoneyPanelBackToGame.SetActive(false);
		
		ResetGameGameOver();
		StartCoroutine(PManager.Reset());
		
		if (NoAds == false) {
			ShowAds();
		}
		ChartboostScript.CacheInterstitial();
		MusicPlay();
		
		GameLevel = CryptoPlayerPrefs.GetInt("GameLevel");
		GameLevelText.text = "Level " + GameLevel;
		
		
		
		// MultiplierLevel is set equal to GameLevel here, so the value read in StartGameNow plays
		// no part in scoring.
		MultiplierLevel = GameLevel;
		
		// Example: GearMultiplier 2, MultiplierPerkLevel 3 and GameLevel 4 give ×9, so the 640
		// from ScoreTextUpdate becomes 5760. With no gear, no multiplier upgrade and level 1 the
		// multiplier is ×1.
		ScoreMultiplier = GearMultiplier + MultiplierPerkLevel + MultiplierLevel;
		LevelScore = ScoreMultiplier * (LevelDistance + (LevelCoinsCollected * 5) + (LevelPerksCollected * 25) + TricksScore);
		ScoreTween();
		
		BestScore = CryptoPlayerPrefs.GetInt("Best Score");
		BestScoreText.text = BestScore.ToString();
		CoinsCollectedText.text = LevelCoinsCollected.ToString();
		LevelDistanceText.text = LevelDistance.ToString();
		TricksScoreText.text = TricksScore.ToString();
		
		ScoreMultiplierText.text = "X " + ScoreMultiplier.ToString();
		
		// Adds the coins from this run to the stored coin total; gold (Money) is kept separately.
		Coins += LevelCoinsCollected;
		CryptoPlayerPrefs.SetInt("Coins", Coins);
		StartCoroutine(ReportScore());

		OverallDistance = CryptoPlayerPrefs.GetInt("OverallDistance");
		OverallDistance += LevelDistance;
		CryptoPlayerPrefs.SetInt("OverallDistance", OverallDistance);//for save
		
		
		
		OverallScore = CryptoPlayerPrefs.GetInt("OverallScore");
		OverallScore += LevelScore;
		CryptoPlayerPrefs.SetInt("OverallScore", OverallScore);//for save
		
		
		
		
		MultiplierLevelBarValue = CryptoPlayerPrefs.GetInt("MultiplierLevelBarValue");
		MultiplierLevelNextLevel = CryptoPlayerPrefs.GetInt("MultiplierLevelNextLevel");
		
		// The starting fill uses the stored bar value before this run is added: 400 of 1000 fills
		// 0.4. The new total 400 + 5760 = 6160 is saved and becomes the tween's target.
		MultiplierLevelBarValueFillAmount = MultiplierLevelBarValue / MultiplierLevelNextLevel;
		OldMultiplierLevelBarValue = MultiplierLevelBarValue;
		MultiplierLevelBarValue += LevelScore;
		CryptoPlayerPrefs.SetInt("MultiplierLevelBarValue", (int)MultiplierLevelBarValue);

		NextGameLevel = GameLevel + 1;
		NextLevelGameText.text = "X " + NextGameLevel;

		MoneyMenuUpdate();
		
		SetMultiplierLevelBar();
	}
	
	
	/// <summary>
	/// Runs after a level-up. For each level reached it shows, one after another for 2–2.5 s each,
	/// the trick unlock popups whose key ("Item53".."Item515") isn't 1 yet, then marks those tricks
	/// as unlocked. The desert and favela popups at levels 10 and 15 only read "Item91" and
	/// "Item92". Achievements are checked last.
	/// </summary>
	public virtual IEnumerator  TricksAndAchivments (){
		if (GameLevel >= 2) {
			CheackTricksUnlock03 = CryptoPlayerPrefs.GetInt("Item53");
			if (CheackTricksUnlock03 != 1) {
				TricksUnlock03.SetActive(true);
				yield return new WaitForSeconds(2);
				TricksUnlock03.SetActive(false);
			}
			CheackTricksUnlock04 = CryptoPlayerPrefs.GetInt("Item54");
			if (CheackTricksUnlock04 != 1) {
				TricksUnlock04.SetActive(true);
				yield return new WaitForSeconds(2);
				TricksUnlock04.SetActive(false);
			}
			// The keys are written after the popups, so a trick already marked never shows its
			// popup again.
			CryptoPlayerPrefs.SetInt("Item53" , 1);
			CryptoPlayerPrefs.SetInt("Item54" , 1);
			
		}
		if (GameLevel >= 3) {			
			CheackTricksUnlock05 = CryptoPlayerPrefs.GetInt("Item55");
			if (CheackTricksUnlock05 != 1) {
				TricksUnlock05.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock05.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item55" , 1);
		}
		if (GameLevel >= 4) {			
			CheackTricksUnlock06 = CryptoPlayerPrefs.GetInt("Item56");
			if (CheackTricksUnlock06 != 1) {
				TricksUnlock06.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock06.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item56" , 1);
		}
		if (GameLevel >= 5) {			
			CheackTricksUnlock07 = CryptoPlayerPrefs.GetInt("Item57");
			if (CheackTricksUnlock07 != 1) {
				TricksUnlock07.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock07.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item57" , 1);
		}
		if (GameLevel >= 6) {			
			CheackTricksUnlock08 = CryptoPlayerPrefs.GetInt("Item58");
			if (CheackTricksUnlock08 != 1) {
				TricksUnlock08.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock08.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item58" , 1);
		}
		if (GameLevel >= 7) {			
			CheackTricksUnlock09 = CryptoPlayerPrefs.GetInt("Item59");
			if (CheackTricksUnlock09 != 1) {
				TricksUnlock09.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock09.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item59" , 1);
		}
		if (GameLevel >= 8) {			
			CheackTricksUnlock10 = CryptoPlayerPrefs.GetInt("Item510");
			if (CheackTricksUnlock10 != 1) {
				TricksUnlock10.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock10.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item510" , 1);
		}
		if (GameLevel >= 9) {			
			CheackTricksUnlock11 = CryptoPlayerPrefs.GetInt("Item511");
			if (CheackTricksUnlock11 != 1) {
				TricksUnlock11.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock11.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item511" , 1);
		}
		if (GameLevel >= 10) {			
			CheackTricksUnlock12 = CryptoPlayerPrefs.GetInt("Item512");
			if (CheackTricksUnlock12 != 1) {
				TricksUnlock12.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock12.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item512" , 1);
		}
		
		if (GameLevel >= 10) {			
			CheackDesertUnlockPop = CryptoPlayerPrefs.GetInt("Item91");
			if (CheackDesertUnlockPop != 1) {
				DesertUnlockPop.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				DesertUnlockPop.SetActive(false);
			}
		}
		if (GameLevel >= 15) {			
			CheackFavelaUnlockPop = CryptoPlayerPrefs.GetInt("Item92");
			if (CheackFavelaUnlockPop != 1) {
				FavelaUnlockPop.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				FavelaUnlockPop.SetActive(false);
			}
		}

		if (GameLevel >= 11) {			
			CheackTricksUnlock13 = CryptoPlayerPrefs.GetInt("Item513");
			if (CheackTricksUnlock13 != 1) {
				TricksUnlock13.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock13.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item513" , 1);
		}
		if (GameLevel >= 12) {			
			CheackTricksUnlock14 = CryptoPlayerPrefs.GetInt("Item514");
			if (CheackTricksUnlock14 != 1) {
				TricksUnlock14.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock14.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item514" , 1);
		}
		if (GameLevel >= 13) {			
			CheackTricksUnlock15 = CryptoPlayerPrefs.GetInt("Item515");
			if (CheackTricksUnlock15 != 1) {
				TricksUnlock15.SetActive(true);
				yield return new WaitForSeconds(2.5f);
				TricksUnlock15.SetActive(false);
			}
			CryptoPlayerPrefs.SetInt("Item515" , 1);
		}
		
		Achivments();
	}
	
	
	
	/// <summary>
	/// Counts the results score up from 0 to LevelScore over 2 s. Cancelling first also stops any
	/// perk-bar or level-bar tween on this object.
	/// </summary>
	public virtual void  ScoreTween (){
		LeanTween.cancel(gameObject); // Kill any currently running tweens
		NewScore = LevelScore;
		LeanTween.value(gameObject, (float value) => UpdateScoreDisplay((int)value), 0, NewScore, 2);
	}
	
	public virtual void  UpdateScoreDisplay ( int newScore  ){
		LevelScoreText.text = newScore.ToString();
	}
	
	public virtual void  StartEnergyBar (){
		EnergyBarValue = 0;
	}
	
	
	
	/// <summary>
	/// First-launch bar: empty, with a first threshold of 1000.
	/// </summary>
	public virtual void  StartMultiplierLevelBar (){
		MultiplierLevelBarValue = 0;
		CryptoPlayerPrefs.SetInt("MultiplierLevelBarValue", 0);
		MultiplierLevelPreviousLevel = 0;
		CryptoPlayerPrefs.SetInt("MultiplierLevelPreviousLevel", 0);
		MultiplierLevelNextLevel = 1000;
		CryptoPlayerPrefs.SetInt("MultiplierLevelNextLevel", (int)MultiplierLevelNextLevel);
	}
	
	/// <summary>
	/// Tweens the bar linearly over 1 s from OldMultiplierLevelBarValue to the stored value. When
	/// it finishes, CheackMultiplierNextLevel decides whether a level was gained and calls back
	/// here after each gain, so a big score climbs several levels in turn.
	/// </summary>
	public virtual void  SetMultiplierLevelBar (){
		MultiplierLevelBarValue = CryptoPlayerPrefs.GetInt("MultiplierLevelBarValue");
		MultiplierLevelNextLevel = CryptoPlayerPrefs.GetInt("MultiplierLevelNextLevel");
		MultiplierLevelBar.fillAmount = MultiplierLevelBarValueFillAmount;
		LeanTween.value(gameObject, ChangeMultiplierBar, OldMultiplierLevelBarValue, MultiplierLevelBarValue, 1).setEase(LeanTweenType.linear).setOnComplete(CheackMultiplierNextLevel);
	}
	
	/// <summary>
	/// The fill is the tweened value divided by the current threshold; a value above the threshold
	/// gives a ratio above 1.
	/// </summary>
	public virtual void  ChangeMultiplierBar ( float Value  ){
		MultiplierLevelBarValueFillAmount = Value / MultiplierLevelNextLevel;
		MultiplierLevelBar.fillAmount = MultiplierLevelBarValueFillAmount;
		StartCoroutine(PlayCounterSound());
	}

	/// <summary>
	/// Plays the tick at most once every 0.1 s while the bar moves.
	/// </summary>
	public virtual IEnumerator  PlayCounterSound (){
		if (SoundOn == true && CounterSoundTrue == false) {
			CounterSoundTrue = true;
			AudioSource.PlayClipAtPoint(CounterSound, Camera.main.transform.position);
			yield return new WaitForSeconds(0.1f);
			CounterSoundTrue = false;
		}
	}

	/// <summary>
	/// Example starting at 6160 with a threshold of 1000 at level 1: 5160 carries over, the
	/// threshold triples to 3000 and GameLevel becomes 2. The next tween ends at 5160 ≥ 3000,
	/// leaving 2160 with threshold 9000 and level 3; 2160 &lt; 9000 ends the chain. An exact hit
	/// carries over 0.
	/// </summary>
	public virtual void  CheackMultiplierNextLevel (){
		if (MultiplierLevelBarValue >= MultiplierLevelNextLevel) {
			if (MultiplierLevelBarValue - MultiplierLevelNextLevel > 0)
				MultiplierLevelBarValue = MultiplierLevelBarValue - MultiplierLevelNextLevel;
			else if (MultiplierLevelBarValue - MultiplierLevelNextLevel <= 0)
				MultiplierLevelBarValue = 0;

			OldMultiplierLevelBarValue = 0;
			MultiplierLevelBar.fillAmount = 0;
			// The threshold triples. At levels 7–9 a fixed value replaces it, and above level 9
			// another 10% is added on top, e.g. 1,000,000 → 3,000,000 → 3,300,000. GameLevel here
			// is still the level before this gain.
			MultiplierLevelNextLevel = MultiplierLevelNextLevel + (MultiplierLevelNextLevel * 2);
			if (GameLevel == 7)
				MultiplierLevelNextLevel = 500000;
			if (GameLevel == 8)
				MultiplierLevelNextLevel = 750000;
			if (GameLevel == 9)
				MultiplierLevelNextLevel = 1000000;
			if (GameLevel > 9)
				MultiplierLevelNextLevel += MultiplierLevelNextLevel * 0.1f;
			print("MultiplierLevelNextLevel New Level : " + MultiplierLevelNextLevel);
			CryptoPlayerPrefs.SetInt("MultiplierLevelNextLevel", (int)MultiplierLevelNextLevel);
			CryptoPlayerPrefs.SetInt("MultiplierLevelBarValue", (int)MultiplierLevelBarValue);
			
			// Both keys are saved before this call because SetMultiplierLevelBar reads them back.
			SetMultiplierLevelBar();
			if (SoundOn == true)
				AudioSource.PlayClipAtPoint(RewardSound, Camera.main.transform.position);
			
			GameLevel++;
			CryptoPlayerPrefs.SetInt("GameLevel", GameLevel);
			GameLevelText.text = "Level " + GameLevel;
			
			
			
			NextGameLevel = GameLevel + 1;
			NextLevelGameText.text = "X " + NextGameLevel;


			StartCoroutine(TricksAndAchivments());
		}
	}
	
	public virtual void  ChangeEnergyBar (){
	}
	
	/// <summary>
	/// Works only while the offer is open. Example: Value 37.4 gives FloorToInt(62.6) = 62.
	/// </summary>
	public virtual void  ChangeSaveMeBar ( float Value  ){
		if (SaveMe == true)
			SaveMeBarValue = Mathf.FloorToInt(100 - Value);
	}
	
	public virtual void  StopTwean (){
		LeanTween.cancel(gameObject);
	}
	
	/// <summary>
	/// Saves each gold pickup at once; other pickups within the next 2 s are ignored.
	/// </summary>
	public virtual void  GoldPickUp (){
		if (GoldPickUpTrue == false) {
			GoldPickUpTrue = true;
			PManager.GoldPickUp();
			Money++;
			CryptoPlayerPrefs.SetInt("Money", Money);//Coin save
			StartCoroutine(GoldWait());
		}
	}

	public virtual IEnumerator  GoldWait (){
		yield return new WaitForSeconds(2);
		GoldPickUpTrue = false;
	}
	
	/// <summary>
	/// The coin doubler doubles the amount before it is added, and the label grows for 0.2 s.
	/// </summary>
	public virtual IEnumerator  CoinPickUp ( int amount  ){
		if (CoinDoublerOn == true)
			amount *= 2;
		LevelCoinsCollected += amount;
		CoinsTextGUI.fontSize = 34;
		CoinsTextGUI.text = LevelCoinsCollected.ToString();
		yield return new WaitForSeconds(0.2f);
		CoinsTextGUI.fontSize = 28;
	}
	
	public virtual void  CoinsPitch (){
		StartCoroutine(CoinsPitchFunction());
	}
	
	/// <summary>
	/// Each pickup raises AudioCoinPitch by 1, up to 3. One second later the streak ends, and the
	/// pitch goes back to startingPitch, only if the time since the latest pickup is longer than
	/// CollectingCoinsTime. Every pickup moves LastCoinTime forward.
	/// </summary>
	public virtual IEnumerator  CoinsPitchFunction (){
		if (AudioCoinPitch < 3 )
			AudioCoinPitch += 1;
		if (CollectingCoins == false)
			CollectingCoins = true;
		LastCoinTime = Time.time;
		yield return new WaitForSeconds(1);
		LastCoinTimeTime = Time.time;
		if (LastCoinTimeTime - LastCoinTime > CollectingCoinsTime) {
			CollectingCoins = false;
			AudioCoinPitch = startingPitch;
		}
	}

	// Ragdoll force
	public virtual void  RagDollVelocityPower ( string Reason  ){
		// Sets the ragdoll launch force PManager uses for the crash, chosen by reason. The int
		// arguments select Random.Range's integer overload, so the forces are whole numbers; a
		// reason not listed leaves the previous forces.
		if (Reason == "Tree") {
			PManager.ZVelocityForce = Random.Range(-5, -10);
			PManager.YVelocityForce = Random.Range(0, 5);
		}
		
		if (Reason == "TreeFloor") {
			PManager.ZVelocityForce = Random.Range(10, 30);
			PManager.YVelocityForce = Random.Range(15, 25);
		}
		
		if (Reason == "Animal") {
			PManager.ZVelocityForce = Random.Range(10, 30);
			PManager.YVelocityForce = Random.Range(15, 25);
		}
		
		if (Reason == "TreeFall") {
			PManager.ZVelocityForce = Random.Range(10, 35);
			PManager.YVelocityForce = Random.Range(10, 25);
		}
		
		if (Reason == "RampCrash") {
			PManager.ZVelocityForce = Random.Range(10, 20);
			PManager.YVelocityForce = Random.Range(5, 15);
		}
		
		if (Reason == "Fall Crash") {
			PManager.ZVelocityForce = Random.Range(10, 45);
			PManager.YVelocityForce = Random.Range(15, 35);
		}
		
		if (Reason == "RocksCrash") {
			PManager.ZVelocityForce = Random.Range(-5, -6);
			PManager.YVelocityForce = Random.Range(0, 5);
		}
		
		
		if (Reason == "BridgeFall") {
			PManager.ZVelocityForce = Random.Range(15, 35);
			PManager.YVelocityForce = Random.Range(15, 45);
		}
	}

	public virtual void  TutorialSwipeSides (){
		StartCoroutine(TutorialSwipeSidesNow());
	}
	
	/// <summary>
	/// Each tutorial hint uses this pattern: its elements turn transparent at once, fade in over
	/// 0.5 s, stay for 2 s and fade out, and then the panel is turned off.
	/// </summary>
	public virtual IEnumerator  TutorialSwipeSidesNow (){
		TutorialSide.SetActive(true);
		TutorialSideImageL.CrossFadeAlpha(0, 0, false);
		TutorialSideImageR.CrossFadeAlpha(0, 0, false);
		TutorialSideText.CrossFadeAlpha(0, 0, false);
		TutorialSideImageL.CrossFadeAlpha(1, 0.5f, false);
		TutorialSideImageR.CrossFadeAlpha(1, 0.5f, false);
		TutorialSideText.CrossFadeAlpha(1, 0.5f, false);
		yield return new WaitForSeconds(2f);
		TutorialSideImageL.CrossFadeAlpha(0, 0.5f, false);
		TutorialSideImageR.CrossFadeAlpha(0, 0.5f, false);
		TutorialSideText.CrossFadeAlpha(0, 0.5f, false);
		yield return new WaitForSeconds(0.5f);
		TutorialSide.SetActive(false);
	}

	public virtual IEnumerator  TutorialSwipeUp (){
		TutorialUp.SetActive(true);
		TutorialUpImage.CrossFadeAlpha(0, 0, false);
		TutorialUpText.CrossFadeAlpha(0, 0, false);
		TutorialUpImage.CrossFadeAlpha(1, 0.5f, false);
		TutorialUpText.CrossFadeAlpha(1, 0.5f, false);
		yield return new WaitForSeconds(2f);
		TutorialUpImage.CrossFadeAlpha(0, 0.5f, false);
		TutorialUpText.CrossFadeAlpha(0, 0.5f, false);
		yield return new WaitForSeconds(0.5f);
		TutorialUp.SetActive(false);
	}

	public virtual IEnumerator  TutorialSwipeDown (){
		TutorialDown.SetActive(true);
		TutorialDownImage.CrossFadeAlpha(0, 0, false);
		TutorialDownText.CrossFadeAlpha(0, 0, false);
		TutorialDownImage.CrossFadeAlpha(1, 0.5f, false);
		TutorialDownText.CrossFadeAlpha(1, 0.5f, false);
		yield return new WaitForSeconds(2f);
		TutorialDownImage.CrossFadeAlpha(0, 0.5f, false);
		TutorialDownText.CrossFadeAlpha(0, 0.5f, false);
		yield return new WaitForSeconds(0.5f);
		TutorialDown.SetActive(false);
	}

	/// <summary>
	/// The trick hint shows two steps in turn; the second fades in 1 s after the first has faded
	/// out.
	/// </summary>
	public virtual IEnumerator  TutorialSwipeTrick (){
		TutorialTrick.SetActive(true);
		TutorialTrickImage.CrossFadeAlpha(0, 0, false);
		TutorialTrickImage01.CrossFadeAlpha(0, 0, false);
		TutorialTrickText.CrossFadeAlpha(0, 0, false);
		TutorialTrickText01.CrossFadeAlpha(0, 0, false);
		TutorialTrickImage.CrossFadeAlpha(1, 0.5f, false);
		TutorialTrickText.CrossFadeAlpha(1, 0.5f, false);
		yield return new WaitForSeconds(2f);
		TutorialTrickImage.CrossFadeAlpha(0, 0.5f, false);
		TutorialTrickText.CrossFadeAlpha(0, 0.5f, false);
		yield return new WaitForSeconds(1f);
		TutorialTrickImage01.CrossFadeAlpha(1, 0.5f, false);
		TutorialTrickText01.CrossFadeAlpha(1, 0.5f, false);
		yield return new WaitForSeconds(2f);
		TutorialTrickText01.CrossFadeAlpha(0, 0.5f, false);
		TutorialTrickImage01.CrossFadeAlpha(0, 0.5f, false);
		yield return new WaitForSeconds(0.5f);
		TutorialTrick.SetActive(false);
	}

	/// <summary>
	/// After the closing message, ends the tutorial everywhere and saves it as finished, so Awake
	/// won't start it again.
	/// </summary>
	public virtual IEnumerator  TutorialEndGreat (){
		TutorialGreat.SetActive(true);
		TutorialGreatText.CrossFadeAlpha(0, 0, false);
		TutorialGreatText.CrossFadeAlpha(1, 0.5f, false);
		yield return new WaitForSeconds(2f);
		TutorialGreatText.CrossFadeAlpha(0, 0.5f, false);
		yield return new WaitForSeconds(0.5f);
		TutorialOn = false;
		PManager.TutorialOn = false;
		PManager.TutorialOnScore = false;
		Road15.TutorialOn = false;
		Road23.TutorialOn = false;
		RoadParent15.BroadcastTutorialOff();
		RoadParent23.BroadcastTutorialOff();
		
		ToggleTutorialCheack.isOn = false;
		ToggleTutorial = 0;
		CryptoPlayerPrefs.SetInt("TutorialOn",+1);//save off
		PManager.HideTutorialTriggers();
		TutorialGreat.SetActive(false);
	}
	
	/// <summary>
	/// Restarts the recording and shows 3, 2, 1, GO! during the revive fade, about 4.2 s in all.
	/// </summary>
	public virtual IEnumerator  CountDownAfterSaveMe (){
		if (RecordOn == true)
			EveryPlayStartRecord ();
		ReviveCounterText.gameObject.SetActive(true);
		ReviveCounterText.text = "3";
		yield return new WaitForSeconds(1.2f);
		ReviveCounterText.text = "2";
		yield return new WaitForSeconds(1);
		ReviveCounterText.text = "1";
		yield return new WaitForSeconds(1);
		ReviveCounterText.text = "GO!";
		yield return new WaitForSeconds(1);
		ReviveCounterText.text = " ";
		ReviveCounterText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the revive count and perks and starts PManager's reset behind a new fade.
	/// </summary>
	public virtual void  Restart (){
		SaveMe = false;
		SaveMeMenu.SetActive(false);
		MoneyTextGUI.text = " ";
		DistanceTextGUI.text = " ";
		SaveMeCount = 0;
		StartCoroutine(FadeFromBlack());	
		StartCoroutine(PManager.Reset());
		StopAllPerks();
		BackToDefultColor();
	}
	
	/// <summary>
	/// Duration = table time for the magnet stage + helmet bonus; for example, a table time of 10
	/// and a helmet bonus of 4 give 14 s.
	/// </summary>
	public virtual void  PerkMagnetOnActivate (){
		PerkMagnetTime = PerksUpgradeTime[PerksUpgradeStage[1]] + GearPerkMagnetTime;
		StartCoroutine(PerkMagnetOn(PerkMagnetTime));
	}
	
	public virtual void  PerkShieldOnActivate (){
		PerkShieldTime = PerksUpgradeTime[PerksUpgradeStage[2]] + GearPerkShieldTime;
		StartCoroutine(PerkShieldOn(PerkShieldTime));
	}
	
	public virtual void  PerkInvesibiltyOnActivate (){
		// Invisibility uses two thirds of the table time: 9 / 1.5 = 6, plus 6 from gear, gives 12
		// s.
		PerkInvesibiltyTime = PerksUpgradeTime[PerksUpgradeStage[3]] / 1.5f + GearPerkInvesibiltyTime;
		StartCoroutine(PerkInvesibiltyOn(PerkInvesibiltyTime));
	}
	
	public virtual void  PerkBoostOnActivate (){
		StartCoroutine(PerkBoostOn());
	}
	
	public virtual void  PerkCoinDoublerOnActivate (){
		CoinDoublerTime = PerksUpgradeTime[PerksUpgradeStage[4]] + GearCoinDoublerTime;
		StartCoroutine(PerkCoinDoublerOn(CoinDoublerTime));
	}
	
	/// <summary>
	/// Clears every perk flag and icon, including immunity. Perk coroutines that are still running
	/// will reset their own flags again when they end.
	/// </summary>
	public virtual void  StopAllPerks (){
		BackToDefultColor();

		PerkMagnetImage.SetActive(false);
		PerkShieldImage.SetActive(false);
		PerkBoostImage.SetActive(false);
		PerkBoostImageBlur.SetActive(false);
		PerkCoinDoublerImage.SetActive(false);
	
		PerkMagnet = false;
		ShieldOn = false;
		InvesibiltyOn = false;
		BoostOn = false;
		PerkOnCantDie = false;
		CoinDoublerOn = false;
	}

	public virtual void  HidePerksImage (){
				PerkMagnetImage.SetActive(false);
				PerkShieldImage.SetActive(false);
				PerkBoostImage.SetActive(false);
				PerkBoostImageBlur.SetActive(false);
				PerkCoinDoublerImage.SetActive(false);
	}
	
	/// <summary>
	/// The tween's value goes from 0 to 1, so the fill goes from 1 to 0 and the active perk's icon
	/// drains over its duration; all four icons get the same value.
	/// </summary>
	public virtual void  FillAmount ( float Value  ){
		ImageUIValue = (1f - Value);
		PerkMagnetImageUI.fillAmount = ImageUIValue;
		PerkShieldImageUI.fillAmount = ImageUIValue;
		PerkBoostImageUI.fillAmount = ImageUIValue;
		PerkCoinDoublerImageUI.fillAmount = ImageUIValue;
	}
	
	/// <summary>
	/// End of a perk bar: cancels the tweens on this object and plays the end sound.
	/// </summary>
	public virtual void  StopFill (){
		LeanTween.cancel(gameObject);
		
		PManager.PlayPerkEndSound();
	}
	
	/// <summary>
	/// Starting one perk hides the other perk icons and clears their flags. Their timers keep
	/// running, though, and still reset shared flags when they finish; the rider stays unhurt while
	/// a shield, invisibility or boost is on.
	/// </summary>
	public virtual IEnumerator  PerkMagnetOn ( int PerkMagnetTime  ){
		PerkMagnet = true;
		HidePerksImage();
		PerkMagnetImage.SetActive(true);
		PerkMagnetImageUI.fillAmount = 1.0f;
		// Cancelling here drops the bar of the previous perk, so only the newest perk drives the
		// icons.
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, FillAmount, 0, 1, PerkMagnetTime).setEase(LeanTweenType.linear).setOnComplete(StopFill);
		ShieldOn = false;
		InvesibiltyOn = false;
		BoostOn = false;

		StartCoroutine(PManager.PerkMagnetOn(PerkMagnetTime));

		yield return new WaitForSeconds(PerkMagnetTime);

		BackToDefultColor();

		HidePerksImage();
		PerkMagnet = false;
		// Immunity stays on only if another immune perk is still active.
		PerkOnCantDie = ShieldOn || InvesibiltyOn || BoostOn;
		PManager.PerkActive = false;
	}
	
	public virtual IEnumerator  PerkShieldOn ( int PerkShieldTime  ){
		PerkMagnet = false;
		ShieldOn = true;
		HidePerksImage();
		if (GearPerkShieldAmount > 0)
			GearPerkShieldAmountText.text = GearPerkShieldAmount.ToString();
		if (GearPerkShieldAmount <= 0)
			GearPerkShieldAmountText.text = " ";
		PerkShieldImage.SetActive(true);
			
		PerkShieldImageUI.fillAmount = 1.0f;
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, FillAmount, 0, 1, PerkShieldTime).setEase(LeanTweenType.linear).setOnComplete(StopFill);
		InvesibiltyOn = false;
		BoostOn = false;

		// Shield immunity makes GameOver spend shield charges instead of lives.
		PerkOnCantDie = true;
		
		StartCoroutine(PManager.PerkShieldOn(PerkShieldTime));
		yield return new WaitForSeconds(PerkShieldTime);
		
		BackToDefultColor();

		HidePerksImage();
		ShieldOn = false;
		PerkOnCantDie = InvesibiltyOn || BoostOn;
		PManager.PerkActive = false;
		
	}
	
	public virtual IEnumerator  PerkInvesibiltyOn ( float PerkInvesibiltyTime  ){
		PerkMagnet = false;
		ShieldOn = false;
		InvesibiltyOn = true;

		HidePerksImage();
		PerkBoostImage.SetActive(true);
		PerkBoostImageBlur.SetActive(true);

		PerkBoostImageUI.fillAmount = 1.0f;
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, FillAmount, 0, 1, PerkInvesibiltyTime).setEase(LeanTweenType.linear).setOnComplete(StopFill);
		BoostOn = false;

		PerkOnCantDie = true;
		
		StartCoroutine(PManager.PerkInvesibiltyOn(PerkInvesibiltyTime));
		// Waits the duration minus 2 and then 3 more seconds, so immunity lasts one second past
		// the bar; a 12 s bar gives 13 s of immunity.
		yield return new WaitForSeconds(PerkInvesibiltyTime - 2);

		yield return new WaitForSeconds(3);

		InvesibiltyOn = false;
		PerkOnCantDie = ShieldOn || BoostOn;
		PManager.PerkActive = false;
		HidePerksImage();
	}
	
	public virtual void  BackToDefultColor (){
		HidePerksImage();
	}
	
	public virtual void  BoostColor (){
		PerkBoostImage.SetActive(true);
		PerkBoostImageBlur.SetActive(true);
	}
	
	/// <summary>
	/// Blinks the boost icon and its blur on and off for about 2.5 s and ends with them hidden.
	/// </summary>
	public virtual IEnumerator  FlashColor (){
		BackToDefultColor();
		yield return new WaitForSeconds(0.3f);
		BoostColor();
		yield return new WaitForSeconds(0.3f);
		BackToDefultColor();
		yield return new WaitForSeconds(0.2f);
		BoostColor();
		yield return new WaitForSeconds(0.2f);
		BackToDefultColor();
		yield return new WaitForSeconds(0.2f);
		BoostColor();
		yield return new WaitForSeconds(0.2f);
		BackToDefultColor();
		yield return new WaitForSeconds(0.2f);
		BoostColor();
		yield return new WaitForSeconds(0.2f);
		BackToDefultColor();
		yield return new WaitForSeconds(0.2f);
		BoostColor();
		yield return new WaitForSeconds(0.2f);
		BackToDefultColor();
		yield return new WaitForSeconds(0.2f);
		BoostColor();
		yield return new WaitForSeconds(0.1f);
		BackToDefultColor();
	}
	
	/// <summary>
	/// Doubles CoinPickUp amounts for its duration. It leaves the other perk flags alone but takes
	/// over their icon and bar.
	/// </summary>
	public virtual IEnumerator  PerkCoinDoublerOn ( int CoinDoublerTime  ){
		CoinDoublerOn = true;
		HidePerksImage();
		PerkCoinDoublerImage.SetActive(true);
		PerkCoinDoublerImageUI.fillAmount = 1.0f;
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, FillAmount, 0, 1, CoinDoublerTime).setEase(LeanTweenType.linear).setOnComplete(StopFill);
		
		yield return new WaitForSeconds(CoinDoublerTime);
		CoinDoublerOn = false;
		BackToDefultColor();
		HidePerksImage();
	}
	
	/// <summary>
	/// Boost lasts a fixed 5 s regardless of upgrades and has no icon bar; PManager handles the
	/// effect.
	/// </summary>
	public virtual IEnumerator  PerkBoostOn (){
		PerkMagnet = false;
		ShieldOn = false;
		InvesibiltyOn = false;
		BoostOn = true;
		PerkOnCantDie = true;
		
		
		StartCoroutine(PManager.PerkBoostOn());

		yield return new WaitForSeconds(5);
		
		BoostOn = false;
		PerkOnCantDie = ShieldOn || InvesibiltyOn;
		PManager.PerkActive = false;
		

		PManager.PlayPerkEndSound();
		
		
	}
}
