// The scenes, built in code: the objects, components, inspector values and links a scene file would hold.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Name of the object that holds the menus (printed by the start's `screen`).</summary>
	public const string MenuRoot = "MenuGroup";

	/// <summary>Builds scene `index`: 0 loader, 1 game, 2 camera kit, 3 lab. Called between BeginScene and EndScene.</summary>
	public static void Build(int index)
	{
		if (index == 0) Add<LevelLoader>(Go("LevelLoader"));
		else if (index == 1) Game();
		else if (index == 2) CameraKit();
		else if (index == 3) Lab();
		else throw new ArgumentException("no scene " + index);
		FillAll();
	}

	// ---------- helpers ----------

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		if (!active) g.SetActive(false);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	static Text Label(string name, GameObject parent, string text = " ", bool active = true)
	{
		var t = Add<Text>(Go(name, parent, active: active));
		t.text = text;
		return t;
	}

	static Image Img(string name, GameObject parent, bool active = true) { return Add<Image>(Go(name, parent, active: active)); }

	static Collider Box(GameObject g, float sx, float sy, float sz, bool trigger = true)
	{
		var c = Add<Collider>(g);
		c.size = new Vector3(sx, sy, sz);
		c.center = new Vector3(0, sy / 2, 0);
		c.isTrigger = trigger;
		// triggers on the default layer go on "Ignore Raycast", so screen taps reach the buttons behind them
		if (trigger && g.layer == 0) g.layer = 2;
		return c;
	}

	static Animation Anim(GameObject g, params string[] clips)
	{
		var a = Add<Animation>(g);
		foreach (var c in clips) a.AddClip(c, 1f);
		return a;
	}

	static AudioClip[] Clips(string name, int n)
	{
		var a = new AudioClip[n];
		for (int i = 0; i < n; i++) a[i] = new AudioClip(name + (i + 1));
		return a;
	}

	static Renderer TwoMaterials(GameObject g)
	{
		var r = Add<MeshRenderer>(g);
		r.materials = new[] { new Material(g.name + "Top"), new Material(g.name + "Bottom") };
		return r;
	}

	static GameObject[] Children(GameObject parent, string prefix, int n, bool active = false)
	{
		var a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Go(prefix + i, parent, active: active);
		return a;
	}

	static readonly HashSet<Type> Blankable = new HashSet<Type> {
		typeof(GameObject), typeof(Transform), typeof(AudioClip), typeof(Material), typeof(Texture), typeof(Text),
		typeof(Image), typeof(Toggle), typeof(AudioSource), typeof(Animation), typeof(Renderer), typeof(Light),
		typeof(Rigidbody), typeof(PackedSprite), typeof(AudioSound) };

	/// <summary>Fills the unset inspector references of every game component with blank objects named after the field.</summary>
	static void FillAll()
	{
		var comps = new List<Component>();
		foreach (var g in EngineHost.AllGameObjects()) comps.AddRange(g.GetComponents<Component>());
		foreach (var c in comps)
			if (c.GetType().Assembly == typeof(GameManager).Assembly) Fill(c);
	}

	static void Fill(Component c)
	{
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// an obstacle finds its despawn parent (tagged "DespawnParent") itself, and has spawn points only where given
			if (f.IsInitOnly || f.Name == "DespawnParent" || f.Name == "PositionsParent") continue;
			Type t = f.FieldType;
			if (t.IsArray && Blankable.Contains(t.GetElementType()))
			{
				if (f.GetValue(c) != null) continue;
				var a = Array.CreateInstance(t.GetElementType(), 3);
				for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), f.Name + i, c.gameObject), i);
				f.SetValue(c, a);
			}
			else if (Blankable.Contains(t) && (f.GetValue(c) as UnityEngine.Object) == null)
				f.SetValue(c, Blank(t, f.Name, c.gameObject));
		}
	}

	static object Blank(Type t, string name, GameObject owner)
	{
		if (t == typeof(AudioClip)) return new AudioClip(name);
		if (t == typeof(Material)) return new Material(name);
		if (t == typeof(Texture)) return new Texture { name = name };
		var g = Go(name, owner);
		if (t == typeof(GameObject)) return g;
		if (t == typeof(Transform)) return g.transform;
		if (t == typeof(Renderer)) return Add<MeshRenderer>(g);
		var c = g.AddComponent(t);
		if (c is Rigidbody body) body.isKinematic = true;
		if (c is PackedSprite sprite) sprite.FrameCounts = new[] { 8, 8 };
		if (c is AudioSound sound) { Add<AudioSource>(g); Fill(sound); }
		return c;
	}

	// ---------- scene 1: the game ----------

	const float RoadLength = 300f;

	static void Game()
	{
		// World: camera, rider, road.
		// The camera rig follows the rider; the rider's path manager tilts and shakes the camera inside it.
		var rig = Go("CamRig", null, 0, 2, -5);
		var camFollow = Add<CamFolow02>(rig);
		var cam = Go("Main Camera", rig);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<AudioSource>(cam);
		var wind = Add<SoundEnviorment>(cam);
		wind.WindSounds = Clips("Wind", 3);
		Add<CameraTilt>(Go("CameraTilt", cam));

		var world = Go("World");
		var coinsMagnet = Add<CoinsMagnet>(world);
		var despawn = Go("DespawnParent");
		despawn.tag = "DespawnParent";

		var rider = Rider(world);
		var pm = rider.GetComponent<PathManagerMy>();
		pm.Cam = cam.transform;
		pm.Wind = wind;
		pm.CoinsMagnetScript = coinsMagnet;

		// Managers and menus.
		var gmGo = Go("GameManager");
		var gm = Add<GameManager>(gmGo);
		Add<AudioSource>(gmGo);
		var ads = Go("Ads");
		var chartboost = Add<ChartboostExampleMy>(ads);
		var unityAds = Add<UnityAdsExample>(ads);
		var iapGo = Go("IAP");
		var iap = Add<IAP>(iapGo);
		Add<MainMenu>(iapGo).BatchPlugin = Add<Batch.BatchPlugin>(iapGo);
		var rewardGo = Go("RewardVideoHandler");
		Add<RewardVideoHandler>(rewardGo).IAPScript = iap;
		chartboost.RewardReceiver = unityAds.RewardReceiver = rewardGo;
		chartboost.Reward = unityAds.Reward = 5;
		iap.manager = gm;
		iap.ChartboostScript = chartboost;
		iap.UnityAdsMy = unityAds;
		iap.StarPrice01 = 10; iap.StarPrice02 = 25; iap.StarPrice03 = 60;
		iap.StarPrice04 = 150; iap.StarPrice05 = 400; iap.StarPrice06 = 1000;

		var musicGo = Go("Music");
		Add<Music>(musicGo);
		gm.Music = Add<AudioSource>(musicGo);

		camFollow.Player = rider.transform;
		camFollow.Target = rider.transform;
		camFollow.Manager = gm;
		camFollow.CoinsMagnetScript = coinsMagnet;

		gm.CamFollowScript = camFollow;
		gm.PManager = pm;
		gm.ChartboostScript = chartboost;
		gm.IAPScript = iap;
		gm.RiderPlayer = rider.transform.Find("PlayerMesh").gameObject;
		gm.ItemsBikesPlayer = Children(gm.RiderPlayer, "PlayerBike", 5);
		gm.ItemsHelmentsPlayer = Children(gm.RiderPlayer, "PlayerHelmet", 6);
		gm.CamGameOverTarget = Go("CamGameOverTarget", rider, 0, 1, 0);
		gm.ItemsTopTextures = new Texture[5];
		gm.ItemsBottomTextures = new Texture[5];
		for (int i = 0; i < 5; i++)
		{
			gm.ItemsTopTextures[i] = new Texture { name = "Top" + i };
			gm.ItemsBottomTextures[i] = new Texture { name = "Bottom" + i };
		}
		gm.PerksUpgradeStage = new int[7];
		gm.PerksUpgradeTime = new[] { 5, 5, 8, 11, 14, 17 };
		gm.StartLifeAmount = 3;
		gm.startingPitch = 0;
		gm.CollectingCoinsTime = 0.5f;
		gm.EtceteraButtons = new[] { "Yes Please!", "No Thanks" };
		// the forest menu ambience loops until the level changes
		var ambience = Go("ForestAmbience", gm.gameObject);
		Add<AudioSource>(ambience).loop = true;
		gm.AudioSoundScript01 = Add<AudioSound>(ambience);
		gm.AudioSoundScript01.Clip = new AudioClip("ForestAmbience", 30f);
		var level = Go("Level");
		gm.ForestLevelBackGround = Go("ForestLevelBackGround", level);
		gm.DesertLevelBackGround = Go("DesertLevelBackGround", level, active: false);
		gm.FavelaLevelBackGround = Go("FavelaLevelBackGround", level, active: false);

		Hud(gm);
		Menus(gm, iap);
		Road(world, gm, pm);
	}

	static GameObject Rider(GameObject world)
	{
		var rider = Go("Player", world);
		rider.tag = "Player";
		rider.layer = 8;
		Box(rider, 0.8f, 1.5f, 0.8f, false);
		Add<Rigidbody>(rider).isKinematic = true;
		var mover = Add<hoMove>(rider);
		mover.speed = 10;
		var pm = Add<PathManagerMy>(rider);
		var shadows = Add<ShadowSprite>(Go("Shadow", rider));

		var mesh = Go("PlayerMesh", rider);
		Anim(mesh, "StartIdle", "MountBike", "RideFast", "RideIdle", "TurnLeft", "TurnRight", "JumpStart", "JumpEnd", "JumpPlayer", "Slide");
		Add<AudioSource>(mesh);
		TwoMaterials(mesh);
		var rag = Add<ragdollScript>(mesh);
		rag.PlayerMesh = mesh;
		rag.myAudio01 = Add<AudioSource>(Go("WindAudio", mesh));
		rag.WindSounds = Clips("Wind", 3);
		rag.PedalingSounds = Clips("Pedaling", 3);
		rag.OnWoodSounds = Clips("OnWood", 2);
		rag.PedalingStartSound = new AudioClip("PedalingStart");
		var bike = Add<Rigidbody>(Go("RagDollBike", mesh));
		bike.isKinematic = true;
		rag.RagDollBike = bike;
		rag.RagDollParts = new[] { Add<Rigidbody>(Go("RagDollBody", mesh)), Add<Rigidbody>(Go("RagDollHead", mesh)) };
		rag.YBikeVelocityForce = 5;
		rag.ZBikeVelocityForce = 10;

		var bikeMesh = Go("BikeMesh", rider);
		Anim(bikeMesh, "StartIdle", "MountBike", "RideFast", "TurnLeft", "TurnRight", "JumpStart", "JumpEnd", "Idle", "JumpPlayer");
		Add<BikeAnimationPlayer>(bikeMesh);
		pm.BikeSpeeds = new float[] { 10, 11, 12, 13, 14 };
		pm.BikeSpeed = 10;
		pm.PlayerMesh = mesh.transform;
		pm.RagDoll = rag;
		pm.ShadowScript = shadows;
		pm.JumpPower = 15;
		pm.PerkRate = 15;
		return rider;
	}

	/// <summary>The in-run display: score, distance, coins, lives, perk bars, tutorial hints, pause and revive panels.</summary>
	static void Hud(GameManager gm)
	{
		var hud = Go("CamGui");
		gm.CamGui = hud;
		gm.ScoreTextGUI = Label("ScoreTextGUI", hud, "0");
		gm.DistanceTextGUI = Label("DistanceTextGUI", hud);
		gm.CoinsTextGUI = Label("CoinsTextGUI", hud);
		gm.TricksText = Label("TricksText", hud);
		gm.ExtraLifeText = Label("ExtraLifeText", hud);
		gm.MoneyTextGUI = Label("MoneyTextGUI", hud);
		gm.StartLifeAmountText = Label("StartLifeAmountText", hud, "X 3");
		gm.ReviveCounterText = Label("ReviveCounterText", hud, " ", false);
		gm.GearPerkShieldAmountText = Label("GearPerkShieldAmountText", hud);
		gm.TricksAnim = Anim(Go("TricksAnim", hud), "TrickTextMove");
		gm.ButtonControlsPanel = Go("ButtonControlsPanel", hud, active: false);
		Go("ButtonLeft", gm.ButtonControlsPanel);
		Go("ButtonRight", gm.ButtonControlsPanel);
		gm.RecordPanel = Go("RecordPanel", hud, active: false);
		gm.PerkMagnetImage = Go("PerkMagnetImage", hud, active: false);
		gm.PerkMagnetImageUI = Img("PerkMagnetBar", gm.PerkMagnetImage);
		gm.PerkShieldImage = Go("PerkShieldImage", hud, active: false);
		gm.PerkShieldImageUI = Img("PerkShieldBar", gm.PerkShieldImage);
		gm.PerkBoostImage = Go("PerkBoostImage", hud, active: false);
		gm.PerkBoostImageUI = Img("PerkBoostBar", gm.PerkBoostImage);
		gm.PerkBoostImageBlur = Go("PerkBoostImageBlur", hud, active: false);
		gm.PerkCoinDoublerImage = Go("PerkCoinDoublerImage", hud, active: false);
		gm.PerkCoinDoublerImageUI = Img("PerkCoinDoublerBar", gm.PerkCoinDoublerImage);

		gm.TutorialSide = Go("TutorialSide", hud, active: false);
		gm.TutorialSideImageL = Img("TutorialSideImageL", gm.TutorialSide);
		gm.TutorialSideImageR = Img("TutorialSideImageR", gm.TutorialSide);
		gm.TutorialSideText = Label("TutorialSideText", gm.TutorialSide, "Swipe left or right to change lanes");
		gm.TutorialUp = Go("TutorialUp", hud, active: false);
		gm.TutorialUpImage = Img("TutorialUpImage", gm.TutorialUp);
		gm.TutorialUpText = Label("TutorialUpText", gm.TutorialUp, "Swipe up to jump");
		gm.TutorialDown = Go("TutorialDown", hud, active: false);
		gm.TutorialDownImage = Img("TutorialDownImage", gm.TutorialDown);
		gm.TutorialDownText = Label("TutorialDownText", gm.TutorialDown, "Swipe down to slide");
		gm.TutorialTrick = Go("TutorialTrick", hud, active: false);
		gm.TutorialTrickImage = Img("TutorialTrickImage", gm.TutorialTrick);
		gm.TutorialTrickImage01 = Img("TutorialTrickImage01", gm.TutorialTrick);
		gm.TutorialTrickText = Label("TutorialTrickText", gm.TutorialTrick, "Draw a gesture in the air to do a trick");
		gm.TutorialTrickText01 = Label("TutorialTrickText01", gm.TutorialTrick, "Tricks give coins");
		gm.TutorialGreat = Go("TutorialGreat", hud, active: false);
		gm.TutorialGreatText = Label("TutorialGreatText", gm.TutorialGreat, "Great!");

		// The revive panel hangs in front of the camera; its button is pressed by a tap on the middle of the screen.
		var cam = GameObject.FindWithTag("MainCamera");
		gm.SaveMeMenu = Go("SaveMeMenu", cam, 0, 0, 2, false);
		gm.SaveMePriceText = Label("SaveMePriceText", gm.SaveMeMenu);
		var saveButton = Go("SaveMeButton", gm.SaveMeMenu);
		Box(saveButton, 1, 0.5f, 0.1f, false).center = Vector3.zero;
		saveButton.layer = 5;
		var press = Add<MenuButton01>(saveButton);
		press.Button = saveButton;
		press.ButtonGameObject = saveButton;
		press.Cam = cam.GetComponent<Camera>();
		press.manager = gm;
		press.SaveMeButton = true;

		gm.PauseMenu = Go("PauseMenu", null, active: false);
		gm.TricksPauseGUI = Go("TricksPauseGUI", null, active: false);
		gm.RedBG = Go("RedBG", null, active: false);
		Add<RedBg>(gm.RedBG);
		gm.blackScreenGO = Go("blackScreenGO", null, active: false);
		gm.FadeScreen = Add<Image>(gm.blackScreenGO);
	}

	/// <summary>The menus under MenuGroup: start screen, shop (settings, items, gold) and game over.</summary>
	static void Menus(GameManager gm, IAP iap)
	{
		var group = Go(MenuRoot);
		gm.MenuGroup = group;
		gm.Menu = Go("Menu", group);
		Label("Title", gm.Menu, "Tap to ride");
		var shop = gm.MenuShop = Go("MenuShop", group);
		gm.MoneyPanel = Go("MoneyPanel", shop);
		gm.MoneyText = Label("MoneyText", gm.MoneyPanel, "0");
		gm.CoinsText = Label("CoinsText", gm.MoneyPanel, "0");
		gm.MoneyPanelBackToGame = Go("MoneyPanelBackToGame", shop, active: false);
		gm.GameLevelText = Label("GameLevelText", shop, "Level 1");
		gm.RoadMenu = Go("RoadMenu", shop);

		var settings = Go("Settings", shop);
		gm.ToggleSoundButton = Add<Toggle>(Go("ToggleSound", settings));
		gm.ToggleMusicButton = Add<Toggle>(Go("ToggleMusic", settings));
		gm.ToggleControlButton = Add<Toggle>(Go("ToggleControls", settings));
		gm.ToggleRecordButton = Add<Toggle>(Go("ToggleRecord", settings));
		gm.ToggleTutorialCheack = Add<Toggle>(Go("ToggleTutorial", settings));
		// Each toggle starts off and calls its GameManager method whenever its value changes.
		gm.ToggleSoundButton.onValueChanged.AddListener(on => gm.SoundTurnOn());
		gm.ToggleMusicButton.onValueChanged.AddListener(on => gm.MusicTurnOn());
		gm.ToggleControlButton.onValueChanged.AddListener(on => gm.ButtonControlsTurnOn());
		gm.ToggleRecordButton.onValueChanged.AddListener(on => gm.RecordTurnOn());
		gm.ToggleTutorialCheack.onValueChanged.AddListener(on => gm.ToggleTutorialOn());

		gm.RiderMenu = Go("RiderMenu", shop, 0, 0, 3);
		TwoMaterials(gm.RiderMenu);
		gm.ItemsBikes = Children(gm.RiderMenu, "MenuBike", 5);
		gm.ItemsHelments = Children(gm.RiderMenu, "MenuHelmet", 6);

		var store = Go("Shop", shop);
		var b = Add<ItemsBroadcaster>(store);
		b.ButtonsPanel = Go("ButtonsPanel", store);
		b.Items01 = Go("Items01", store, active: false);
		b.Items02 = Go("Items02", store, active: false);
		b.Items03 = Go("Items03", store, active: false);
		b.Items04 = Go("Items04", store, active: false);
		int[] bikes = { 0, 800, 2500, 6000, 15000 };
		for (int i = 0; i < bikes.Length; i++) Item(b.Items01, b, 1, i, "Bike" + i, "Bike " + (i + 1), bikes[i]);
		int[] helmets = { 0, 500, 1200, 3000, 6000, 12000 };
		for (int i = 0; i < helmets.Length; i++) Item(b.Items02, b, 2, i, "Helmet" + i, "Helmet " + (i + 1), helmets[i]);
		int[] gear = { 0, 400, 1000, 2500, 5000 };
		for (int i = 0; i < gear.Length; i++) Item(b.Items03, b, 3, i, "Top" + i, "Top " + (i + 1), gear[i]);
		for (int i = 0; i < gear.Length; i++) Item(b.Items03, b, 4, i, "Bottom" + i, "Bottoms " + (i + 1), gear[i]);
		// 16 tricks (0-15): 0 to 2 come with a new game; the others unlock with the level, as the unlock pop-ups say.
		int[] trickLevels = { 0, 1, 1, 2, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
		for (int i = 0; i <= 15; i++)
		{
			var t = Item(b.Items04, b, 5, i, "Trick" + i, "Trick " + i, 0, trickLevels[i]);
			t.UnlockedOnStart = i <= 2;
			t.ItemPriceUpgrade01 = 200; t.ItemPriceUpgrade02 = 500; t.ItemPriceUpgrade03 = 1000; t.ItemPriceUpgrade04 = 2000;
		}
		string[] perks = { null, "Magnet", "Shield", "Invisibility", "Coin Doubler", "Multiplier", "Power-up Spawn" };
		for (int i = 1; i <= 6; i++)
		{
			var p = Item(b.Items04, b, 6, i, "Perk" + perks[i].Replace(" ", "").Replace("-", ""), perks[i], 300);
			p.PerkName = perks[i];
			p.ItemPriceUpgrade01 = 300; p.ItemPriceUpgrade02 = 800; p.ItemPriceUpgrade03 = 1500; p.ItemPriceUpgrade04 = 3000;
			p.UpgradeTime01 = "8"; p.UpgradeTime02 = "11"; p.UpgradeTime03 = "14"; p.UpgradeTime04 = "17";
		}
		Item(b.Items04, b, 9, 0, "TrailForest", "Forest", 0, 1);
		Item(b.Items04, b, 9, 1, "TrailDesert", "Desert", 3000, 10);
		Item(b.Items04, b, 9, 2, "TrailFavela", "Favela", 6000, 15);

		gm.GoldMainPanel = Go("GoldMainPanel", shop, active: false);
		gm.GoldMainPanelBackButton = Go("GoldMainPanelBackButton", shop);
		int[] packPrices = { 5, 20, 50 }, packCoins = { 500, 2500, 7500 };
		for (int i = 0; i < 3; i++)
		{
			var c = Item(gm.GoldMainPanel, b, 7, i, "CoinPack" + (i + 1), packCoins[i] + " Coins", packPrices[i]);
			c.CoinsValue = packCoins[i];
			c.ItemPriceTextUI.text = packPrices[i].ToString();
		}
		for (int i = 1; i <= 6; i++) Go("BuyGold0" + i, gm.GoldMainPanel);
		Go("WatchVideo", gm.GoldMainPanel);
		var toggle = Add<MenuToggle>(store);
		toggle.CoinsPanel = gm.GoldMainPanel;
		toggle.OtherPanels = new[] { b.ButtonsPanel, b.Items01, b.Items02, b.Items03, b.Items04 };
		gm.GoldPanelScript = toggle;

		var over = gm.MenuGameOver = Go("MenuGameOver", group, active: false);
		gm.LevelScoreText = Label("LevelScoreText", over, "0");
		gm.BestScoreText = Label("BestScoreText", over, "0");
		gm.CoinsCollectedText = Label("CoinsCollectedText", over, "0");
		gm.LevelDistanceText = Label("LevelDistanceText", over, "0");
		gm.TricksScoreText = Label("TricksScoreText", over, "0");
		gm.ScoreMultiplierText = Label("ScoreMultiplierText", over, "X 1");
		gm.NextLevelGameText = Label("NextLevelGameText", over, "X 2");
		gm.MultiplierLevelBar = Img("MultiplierLevelBar", over);
		gm.EveryPlayPanel = Go("EveryPlayPanel", over, active: false);
		gm.Confetti = Go("Confetti", over, active: false);
		var unlocks = new GameObject[13];
		for (int i = 0; i < 13; i++) unlocks[i] = Go("TricksUnlock" + (i + 3).ToString("00"), over, active: false);
		gm.TricksUnlock03 = unlocks[0]; gm.TricksUnlock04 = unlocks[1]; gm.TricksUnlock05 = unlocks[2];
		gm.TricksUnlock06 = unlocks[3]; gm.TricksUnlock07 = unlocks[4]; gm.TricksUnlock08 = unlocks[5];
		gm.TricksUnlock09 = unlocks[6]; gm.TricksUnlock10 = unlocks[7]; gm.TricksUnlock11 = unlocks[8];
		gm.TricksUnlock12 = unlocks[9]; gm.TricksUnlock13 = unlocks[10]; gm.TricksUnlock14 = unlocks[11];
		gm.TricksUnlock15 = unlocks[12];
		gm.DesertUnlockPop = Go("DesertUnlockPop", over, active: false);
		gm.FavelaUnlockPop = Go("FavelaUnlockPop", over, active: false);
	}

	static ShopItem Item(GameObject parent, ItemsBroadcaster b, int type, int index, string objectName, string itemName, int price, int unlockLevel = 0)
	{
		var g = Go(objectName, parent);
		var s = Add<ShopItem>(g);
		s.ItemType = type;
		s.ItemIndex = index;
		s.ItemName = itemName;
		s.ItemPrice = price;
		s.UnlockLevel = unlockLevel;
		s.Coins = type == 7;
		s.ItemsBroadcaster = b;
		s.ItemPriceTextUI = Label(objectName + " price", g, "");
		s.ItemUnlockScoreTextUI = Label(objectName + " unlock", g, unlockLevel > 1 ? "Level " + unlockLevel : " ");
		if (type == 5 || type == 6)
		{
			s.ItemUpgradePriceTextUI = Label(objectName + " upgrade price", g, "");
			s.ItemUpgradeTextUI = Label(objectName + " rank", g, "");
		}
		return s;
	}

	/// <summary>A trigger box carrying a RoadEventTrigger: `w` wide (x), placed at lane x and road z.</summary>
	static RoadEventTrigger Event(string name, GameObject parent, float x, float z, float w = 6, bool active = true)
	{
		var g = Go(name, parent, x, 0, z, active);
		Box(g, w, 2, 1);
		return Add<RoadEventTrigger>(g);
	}

	/// <summary>
	/// A short road of two pieces (Road15: 0-150 m, Road23: 150-300 m) on three lanes (x = -2, 0, 2), looped by the
	/// lane paths. Lanes, perks, gold, a ramp with coins, a bridge, a tunnel, obstacles and tutorial triggers.
	/// </summary>
	static void Road(GameObject world, GameManager gm, PathManagerMy pm)
	{
		var road = Go("Road", world);
		var paths = new GameObject[3];
		for (int p = 0; p < 3; p++)
		{
			paths[p] = Go("Path" + (p + 1), road);
			for (int i = 0; i <= RoadLength / 10; i++) Go("Waypoint" + i, paths[p], (p - 1) * 2, 0, i * 10);
		}

		var pools = Go("Pools");
		Add<SpawnPool>(Go("CoinsPool", pools)).poolName = "Coins";
		Add<SpawnPool>(Go("PerksPool", pools)).poolName = "Perks";
		Add<SpawnPool>(Go("ObstaclesPool", pools)).poolName = "Obstacles";
		var prefabs = Go("Prefabs", null, active: false);
		var coin = Go("Coin", prefabs);
		Box(coin, 0.6f, 0.6f, 0.6f);
		Add<Coin>(coin);
		var treePrefab = Go("TreeObstacle", prefabs);
		var treeOb = Add<ObsticleTrigger>(treePrefab);
		treeOb.Tree = true;
		treeOb.PoolName = "Obstacles";
		var treeHit = Event("TreeHit", treePrefab, 0, 0, 1.5f);
		treeHit.Coliider = treeHit.TreeCollider = true;
		// The perk pick-ups the rider's path manager spawns ahead every PerkRate seconds.
		string[] perks = { "PerkMagnet", "PerkShield", "PerkInvesibilty", "PerkBoost", "PerkCoinDoubler", "GoldBar" };
		pm.PerkPickUps = new GameObject[perks.Length];
		for (int i = 0; i < perks.Length; i++)
		{
			var pickup = Event(perks[i] + "PickUp", prefabs, 0, 0, 1.5f);
			typeof(RoadEventTrigger).GetField(perks[i]).SetValue(pickup, true);
			Pickup(pickup);
			pm.PerkPickUps[i] = pickup.gameObject;
		}

		// Road15.
		var road15 = Go("Road15", road);
		gm.Road15 = Add<RoadInfo>(road15);
		var cc15 = gm.RoadParent15 = Add<CentralController>(road15);
		cc15.Prefab = treePrefab;
		var tutorial15 = new List<GameObject>();
		var t = Event("TutorialSwipeSides", road15, 0, 3, active: false);
		t.TutorialSwipeSides = true;
		tutorial15.Add(t.gameObject);
		Event("AllLanes", road15, 0, 10).AllLanes = true;
		var gold = Event("GoldBar", road15, 0, 25, 1.5f);
		gold.GoldBar = true;
		Pickup(gold);
		var magnet = Event("PerkMagnet", road15, -2, 40, 1.5f);
		magnet.PerkMagnet = true;
		Pickup(magnet);
		var doubler = Event("PerkCoinDoubler", road15, 2, 40, 1.5f);
		doubler.PerkCoinDoubler = true;
		Pickup(doubler);
		t = Event("TutorialSwipeUp", road15, 0, 55, active: false);
		t.TutorialSwipeUp = true;
		tutorial15.Add(t.gameObject);

		// The ramp: RampsPosition puts it on one of three lanes and lays a row of coins over it.
		var rampPositions = Go("RampsPositions", road15);
		for (int i = 0; i < 3; i++) Go("RampPosition" + i, rampPositions, (i - 1) * 2, 0, 70);
		var rampGo = Go("Ramp", road15, 0, 0, 70);
		var ramp = Add<RampsPosition>(rampGo);
		ramp.RampsPositions = rampPositions;
		ramp.Coin = coin;
		ramp.CoinsPath = Go("CoinsPath", rampGo);
		// The coins' arc follows the rider's jump off the ramp (up to 1.8 m over the path, 12 m long).
		for (int i = 0; i < 5; i++) Go("CoinPoint" + i, ramp.CoinsPath, 0, i == 2 ? 1.8f : 0, i * 6 - 6);
		// 10 m wide: it spans the three lanes wherever the ramp stands (x = -2, 0 or 2)
		var rampLanes = Event("RampLanes", rampGo, 0, -12, 10);
		rampLanes.RampLaneTrigger = true;
		var rampFloor = Event("RampFloor", rampGo, 0, -1, 1.5f);
		rampFloor.OnRampFloorTrue = true;
		var jump = Event("RampJump", rampGo, 0, 0, 1.5f);
		jump.JumpRamp = true;
		jump.JumpForce = 0.4f;
		var rampOff = Event("RampFloorOff", road15, 0, 80);
		rampOff.OnRampFloorFalse = true;
		rampOff.AllLanes = true;

		var shield = Event("PerkShield", road15, 0, 95, 1.5f);
		shield.PerkShield = true;
		Pickup(shield);
		var downhill = Event("Downhill", road15, 0, 100);
		downhill.SpeedFast = true;
		downhill.SloapSpeed = 4;
		downhill.CamTilt = true;
		downhill.CamTiltSloap = 5;
		Event("DownhillEnd", road15, 0, 112).SpeedNormal = true;
		t = Event("TutorialSwipeDown", road15, 0, 105, active: false);
		t.TutorialSwipeDown = true;
		tutorial15.Add(t.gameObject);

		// The bridge: entering it makes one of its three parts collapse; that lane's fall trigger ends the run.
		var bridgeGo = Go("Bridge", road15, 0, 0, 120);
		var bridge = Add<GapBridgePosition>(bridgeGo);
		bridge.Bridge = Go("BridgeDeck", bridgeGo);
		// the deck rolls half a metre left, none or right: each lane stays on its own part
		bridge.BridgeOffset01 = -0.5f; bridge.BridgeOffset03 = 0.5f;
		var breaks = new GameObject[3];
		var falls = new GameObject[3];
		var whole = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			breaks[i] = Go("BridgeBreak0" + (i + 1), bridge.Bridge, (i - 1) * 2, 0, 10);
			Anim(breaks[i], "BridgeFall0" + (i + 1));
			whole[i] = Go("BridgeBreakNoAnimation0" + (i + 1), bridge.Bridge, (i - 1) * 2, 0, 10);
			var fall = Event("BridgeFallLane" + (i + 1), bridge.Bridge, (i - 1) * 2, 10, 1.5f);
			fall.Bridge = true;
			falls[i] = fall.gameObject;
		}
		bridge.BridgeBreak01 = breaks[0]; bridge.BridgeBreak02 = breaks[1]; bridge.BridgeBreak03 = breaks[2];
		bridge.BridgeBreakNoAnimation01 = whole[0]; bridge.BridgeBreakNoAnimation02 = whole[1]; bridge.BridgeBreakNoAnimation03 = whole[2];
		bridge.Trigger01 = falls[0]; bridge.Trigger02 = falls[1]; bridge.Trigger03 = falls[2];
		var onBridge = Event("BridgeStart", bridgeGo, 0, 0);
		onBridge.BridgeFall = true;
		onBridge.BridgeFallScript = bridge;
		onBridge.BridgeSoundOn = true;
		Event("BridgeEnd", road15, 0, 140).BridgeSoundOff = true;
		var tilt = Event("Tilt", road15, 0, 145);
		tilt.TriggerTilt = true;
		tilt.TiltDirection = 1;

		// Road23.
		var road23 = Go("Road23", road, 0, 0, 150);
		gm.Road23 = Add<RoadInfo>(road23);
		pm.RoadPieces = new[] { road15, road23 };
		var cc23 = gm.RoadParent23 = Add<CentralController>(road23);
		cc23.Prefab = treePrefab;
		var tutorial23 = new List<GameObject>();
		t = Event("TutorialSwipeTrick", road23, 0, 5, active: false);
		t.TutorialSwipeTrick = true;
		tutorial23.Add(t.gameObject);

		// The tunnel (170-200 m): the wind stops, a rock blocks a side lane, the light dims.
		Event("InTunnel", road23, 0, 15).InTunnel = true;
		var lights = Go("TunnelLight", road23, 0, 0, 32.5f);
		Box(lights, 6, 3, 35);
		var light = Add<TriggerLight>(lights);
		light.Light01 = Add<Light>(Go("Sun", lights));
		light.Light02 = Add<Light>(Go("Ambient", lights));
		var spawnerGo = Go("TunnelObstacles", road23, 0, 0, 25);
		var spawner = Add<TunnelObstacleSpawner>(spawnerGo);
		var rocks = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var rock = Event("TunnelRock0" + (i + 1), spawnerGo, i == 1 ? 2 : -2, 0, 1.5f);
			rock.Coliider = rock.TunnelRocks = true;
			rocks[i] = rock.gameObject;
		}
		spawner.TunnelObsticale01 = rocks[0]; spawner.TunnelObsticale02 = rocks[1]; spawner.TunnelObsticale03 = rocks[2];
		spawner.ObsticalPos01 = Go("TunnelPos01", road23, 0, 0, 22);
		spawner.ObsticalPos02 = Go("TunnelPos02", road23, 0, 0, 30);
		spawner.ObsticalPos03 = Go("TunnelPos03", road23, 0, 0, 38);
		Event("OutOfTunnel", road23, 0, 50).OutOfTunnel = true;

		// A tree lying on the middle lane (a fixed obstacle, not from a pool): a low box, jumped over.
		var tree = Go("Tree", road23, 0, 0, 60);
		var treeScript = Add<ObsticleTrigger>(tree);
		treeScript.Tree = true;
		treeScript.FixedObsticle = true;
		treeScript.PoolName = "Obstacles";
		var treeCrash = Event("TreeCrash", tree, 0, 0, 1.5f);
		treeCrash.Coliider = treeCrash.TreeCollider = true;
		Height(treeCrash, 0, 0.5f);

		// A stag that starts crossing the road 10 m before the rider comes: it is on the lanes as the rider gets there.
		var stagGo = Go("Stag", road23, 0, 0, 130);
		var stag = Add<ObsticleTrigger>(stagGo);
		stag.AnimalObstical = stag.Stag = stag.FixedObsticle = true;
		stag.StagGameObject = Go("StagBody", stagGo, 5, 0, 0);
		stag.AnimalStartPosX = 5;
		stag.AnimationMesh = Go("StagMesh", stag.StagGameObject);
		Anim(stag.AnimationMesh, "walk_", "run_", "getHit_", "idle1_");
		var stagHit = Event("StagHit", stag.StagGameObject, 0, 0, 1.5f);
		stagHit.Coliider = stagHit.AnimalObsticalCollider = true;
		stagHit.FallTreeScript = stag;
		var stagStart = Event("StagStart", road23, 0, 120);
		stagStart.AnimalObstical = true;
		stagStart.FallTreeScript = stag;

		// A tree that falls beside the road.
		var fallGo = Go("FallingTree", road23, 4, 0, 110);
		var fallTree = Add<ObsticleTrigger>(fallGo);
		fallTree.TreeFall = fallTree.FixedObsticle = true;
		fallTree.AnimationMesh = Go("TreeMesh", fallGo);
		Anim(fallTree.AnimationMesh, "TreeStump14");
		var fallStart = Event("TreeFallStart", road23, 0, 100);
		fallStart.TreeFall = true;
		fallStart.FallTreeScript = fallTree;

		t = Event("TutorialGreat", road23, 0, 140, active: false);
		t.TutorialGreat = true;
		tutorial23.Add(t.gameObject);
		Scenery(road15, road23, gm);
		Obstacles(road15, road23);
		cc15.TutorialTriggers = tutorial15.ToArray();
		cc23.TutorialTriggers = tutorial23.ToArray();

		for (int p = 0; p < 3; p++) WaypointManager.AddPath(paths[p]);
		pm.Path1 = paths[0].GetComponent<PathManager>();
		pm.Path2 = paths[1].GetComponent<PathManager>();
		pm.Path3 = paths[2].GetComponent<PathManager>();
		var tutorial = new List<GameObject>(tutorial15);
		tutorial.AddRange(tutorial23);
		pm.TutorialTriggers = tutorial.ToArray();
	}

	/// <summary>Road-side pieces, off the lanes but for the slide trees: each randomises its look when the piece is enabled.</summary>
	static void Scenery(GameObject road15, GameObject road23, GameManager gm)
	{
		var side = Go("Scenery", road15, 6, 0, 0);
		// The slide trees hang over the side lanes after the swipe-down hint: a high box, slid under.
		var slide = Add<TreeSlider>(Go("TreeSlider", road15, 0, 0, 110));
		slide.TreeSlide = true;
		slide.Manager = gm;
		var hanging = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			var hang = Event("TreeSlide0" + (i + 2), slide.gameObject, i * 4 - 2, 0, 1.5f);
			hang.Coliider = hang.TreeCollider = true;
			Height(hang, 1, 3);
			hanging[i] = hang.gameObject;
		}
		slide.TreeSlide02 = hanging[0];
		slide.TreeSlide03 = hanging[1];
		var cloth = Add<TreeSlider>(Go("FavelaCloth", side, 0, 0, 35));
		cloth.FavelaCloth = true;
		cloth.Manager = gm;
		var car = Go("ParkedCar", side, 0, 0, 45);
		Add<MeshRenderer>(car);
		Add<CarVisuals>(car).WheelsSpeed = 360;
		Add<LightBeamPosition>(Go("LightBeam", side, 0, 3, 60));
		Add<RotateRandom>(Go("Trash", side, 0, 0, 65));
		Add<ObsticalShow>(Go("ElectricPole", side, 0, 0, 85)).ElectricPole = true;
		Add<ObsticalShow>(Go("Bush", side, 0, 0, 90));
		Add<ObsticalShowswitch>(Go("SignSwitch", side, 0, 0, 100));
		var fixedParent = Go("FixedObstacles", side, 0, 0, 130);
		Add<ObsticalsFixedParent>(fixedParent);
		Add<ObsticalsSpawnPosition>(Go("SpawnPosition", fixedParent));
		Add<ObsticalsSpawnPosition1>(Go("FloorPosition", fixedParent, 0, 2, 0));
		var fence = Add<RoadObstacle>(Go("Fence", Go("Scenery", road23, -6, 0, 0), 0, 0, 20));
		fence.Fence = true;
		fence.FixedObsticle = true;
		fence.PoolName = "Obstacles";
		var follow = Add<FollowTarget>(Go("FollowTarget", side));
		follow.player = Go("Birds", side, 0, 5, 0);
		follow.target = Go("BirdsTarget", side, 0, 6, 50);
	}

	/// <summary>An obstacle's crash box from `bottom` to `top` above the road.</summary>
	static void Height(RoadEventTrigger trigger, float bottom, float top)
	{
		var box = trigger.GetComponent<Collider>();
		box.size = new Vector3(box.size.x, top - bottom, box.size.z);
		box.center = new Vector3(0, (top + bottom) / 2, 0);
	}

	/// <summary>
	/// The obstacles on the lanes, each with its crash box: Road15 keeps its middle lane open for the first swipes, so
	/// its obstacles stand on a side lane; Road23 has them on every lane. Those with spawn points take one of them
	/// each time their road piece is enabled, the others roll their look.
	/// </summary>
	static void Obstacles(GameObject road15, GameObject road23)
	{
		// Trash bins on the right lane (some runs a standing cleaner instead).
		var trash = Trigger("TrashBins", road15, 2, 16);
		trash.Trash = true;
		Crash(trash.gameObject, 1.5f).TreeCollider = true;

		// RoadObstacle's moves and hit reactions have no caller (the road's triggers call an ObsticleTrigger): its
		// trees, cars and animals stand on the lane and stop the rider as a tree does.
		var car = Obstacle("StandingCar", road15, 2, 47);
		car.CarObstical = true;
		Crash(car.gameObject, 1.8f).TreeCollider = true;
		var dog = Obstacle("StandingDog", road15, -2, 50);
		dog.Dog = dog.AnimalObstical = true;
		dog.DogGameObject = Go("StandingDogBody", dog.gameObject);
		dog.DogMesh = Go("StandingDogMesh", dog.DogGameObject);
		Add<MeshRenderer>(dog.DogMesh);
		dog.DogTextures = new[] { new Texture { name = "DogBrown" }, new Texture { name = "DogSpotted" } };
		dog.AnimationMesh = dog.DogMesh;
		Anim(dog.AnimationMesh, "walk", "run", "jump", "idle1");
		Crash(dog.DogGameObject, 1.5f).TreeCollider = true;
		var broken = Obstacle("BrokenDownCar", road15, -2, 91);
		broken.CarHighWay = true;
		broken.PositionsParent = SpawnPoints("BrokenDownCarPositions", road15, 91, -2, 2);
		Crash(broken.gameObject, 1.8f).TreeCollider = true;
		var leaning = Obstacle("LeaningTree", road15, -2, 116);
		leaning.TreeFall = true;
		leaning.PositionsParent = SpawnPoints("LeaningTreePositions", road15, 116, -2, 2);
		leaning.AnimationMesh = Go("LeaningTreeMesh", leaning.gameObject);
		Anim(leaning.AnimationMesh, "TreeStump14");
		leaning.AudioSoundScript = Sound(leaning.gameObject, "TreeCrack");
		Crash(leaning.gameObject, 1.5f).TreeFallCollider = true;

		var tree = Obstacle("RoadTree", road23, 0, 8);
		tree.Tree = true;
		tree.PositionsParent = SpawnPoints("RoadTreePositions", road23, 8, -2, 0, 2);
		Crash(tree.gameObject, 1.5f).TreeCollider = true;

		// In the tunnel: a rock block on one lane (the rocks' box is 3 m wide on a side lane, 1 m in the middle) ...
		var block = Add<GapBridgePosition>(Go("TunnelBlock", road23, 0, 0, 26));
		block.TunnelBlock = true;
		block.Bridge = Go("TunnelBlockRocks", block.gameObject);
		block.BridgeOffset01 = 2; block.BridgeOffset03 = -2;
		Crash(block.Bridge, 1).TunnelRocks = true;
		// ... and a wall piece moved onto one of three lanes.
		var wall = Add<GapBridgePosition>(Go("TunnelWall", road23, 0, 0, 44));
		wall.TunnelWallObstical = true;
		wall.ObsticalPos01 = Go("TunnelWallPos01", road23, -2, 0, 44);
		wall.ObsticalPos02 = Go("TunnelWallPos02", road23, 0, 0, 44);
		wall.ObsticalPos03 = Go("TunnelWallPos03", road23, 2, 0, 44);
		Crash(wall.gameObject, 1.5f).TunnelRocks = true;

		var deer = Obstacle("StandingDeer", road23, -2, 55);
		deer.AnimalObstical = true;
		deer.PositionsParent = SpawnPoints("StandingDeerPositions", road23, 55, -2, 2);
		deer.AnimationMesh = Go("StandingDeerMesh", deer.gameObject);
		Anim(deer.AnimationMesh, "walk_", "run_", "getHit_", "idle1_");
		Crash(deer.gameObject, 1.5f).TreeCollider = true;

		// A dog (some runs a street cleaner or a worker) crossing from the right, started 15 m before: walking or
		// running, it is on the lanes as the rider comes.
		var crossing = Crossing("CrossingDog", road23, 0, 78, 15);
		crossing.Dog = crossing.AnimalObstical = true;
		crossing.DogGameObject = Go("CrossingDogBody", crossing.gameObject, 5, 0, 0);
		crossing.AnimalStartPosX = 5;
		crossing.DogMesh = Go("CrossingDogMesh", crossing.DogGameObject);
		Add<MeshRenderer>(crossing.DogMesh);
		crossing.DogTextures = new[] { new Texture { name = "DogBrown" }, new Texture { name = "DogSpotted" } };
		crossing.DogAnimationMesh = Go("CrossingDogAnimation", crossing.DogMesh);
		Anim(crossing.DogAnimationMesh, "walk", "run", "jump", "idle1");
		crossing.CleanerMesh = Go("CleanerMesh", crossing.DogGameObject);
		Anim(crossing.CleanerMesh, "walk", "sweep");
		crossing.WorkerMesh = Go("WorkerMesh", crossing.DogGameObject);
		Anim(crossing.WorkerMesh, "walk", "working");
		crossing.DogShadow = Add<PackedSprite>(Go("CrossingDogShadow", crossing.DogGameObject));
		crossing.DogShadow.FrameCounts = new[] { 8, 8 };
		crossing.AudioSoundScript = Sound(crossing.gameObject, "DogYelp");
		Hit(crossing, crossing.DogGameObject, 1.5f);

		// A car parked left of the road (one of two spots) pulls out over 2 s when the rider passes its start, to
		// x = -4 or -3: the second blocks the left lane.
		var pulling = Crossing("PullingOutCar", road23, -6, 88, 19);
		pulling.CarObstical = true;
		pulling.PositionsParent = Go("ParkingSpots", road23);
		Go("ParkingSpot0", pulling.PositionsParent, -6, 0, 88);
		Go("ParkingSpot1", pulling.PositionsParent, -6, 0, 92);
		pulling.AudioSoundScript01 = Sound(pulling.gameObject, "CarEngine");
		pulling.AudioSoundScript = Sound(pulling.gameObject, "CarCrash");
		Hit(pulling, pulling.gameObject, 3);

		// A highway car on the right lane drives on ahead at 7 m/s (140 m in 20 s): the rider catches it up.
		var highway = Crossing("HighwayCar", road23, 2, 84, 10);
		highway.transform.localEulerAngles = new Vector3(0, 90, 0);   // its local x runs back along the road
		highway.CarHighWay = highway.RightLane = highway.FourCars = true;
		highway.CarPassTime = 20;
		highway.CarGameObject = Go("HighwayCarBody", highway.gameObject);
		highway.Car01 = Go("HighwayCar01", highway.CarGameObject);
		highway.Car02 = Go("HighwayCar02", highway.CarGameObject);
		highway.Car03 = Go("HighwayCar03", highway.CarGameObject);
		highway.Car04 = Go("HighwayCar04", highway.CarGameObject);
		highway.AudioSoundScript = Sound(highway.gameObject, "CarCrash");
		Hit(highway, highway.CarGameObject, 1.8f).GetComponent<Collider>().size = new Vector3(1.8f, 2, 4);

		// A ramp on one of the lanes, the favela one on the favela level: riding onto it jumps.
		var ramps = Trigger("RampSwitch", road23, 0, 103);
		ramps.RampSwitch = true;
		ramps.PositionsParent = SpawnPoints("RampSwitchPositions", road23, 103, -2, 0, 2);
		ramps.Ramp = Go("StreetRamp", ramps.gameObject);
		ramps.FavelaRamp = Go("FavelaRamp", ramps.gameObject);
		Event("StreetRampJump", ramps.Ramp, 0, 0, 1.5f).JumpRamp = true;
		Event("FavelaRampJump", ramps.FavelaRamp, 0, 0, 1.5f).JumpRamp = true;
	}

	/// <summary>A RoadObstacle standing on the road piece, not from a pool.</summary>
	static RoadObstacle Obstacle(string name, GameObject road, float x, float z)
	{
		var o = Add<RoadObstacle>(Go(name, road, x, 0, z));
		o.FixedObsticle = true;
		o.PoolName = "Obstacles";
		return o;
	}

	/// <summary>An ObsticleTrigger standing on the road piece, not from a pool.</summary>
	static ObsticleTrigger Trigger(string name, GameObject road, float x, float z)
	{
		var o = Add<ObsticleTrigger>(Go(name, road, x, 0, z));
		o.FixedObsticle = true;
		o.PoolName = "Obstacles";
		return o;
	}

	/// <summary>An ObsticleTrigger that moves when the rider passes its start trigger, `ahead` metres before it.</summary>
	static ObsticleTrigger Crossing(string name, GameObject road, float x, float z, float ahead)
	{
		var o = Trigger(name, road, x, z);
		var start = Event(name + "Start", road, 0, z - ahead);
		start.AnimalObstical = true;
		start.FallTreeScript = o;
		return o;
	}

	/// <summary>The crash box of a moving ObsticleTrigger: an animal crash, and the obstacle plays its hit.</summary>
	static RoadEventTrigger Hit(ObsticleTrigger o, GameObject parent, float w)
	{
		var hit = Crash(parent, w);
		hit.AnimalObsticalCollider = true;
		hit.FallTreeScript = o;
		return hit;
	}

	/// <summary>An obstacle's crash box, `w` wide; the caller sets what kind of crash it is.</summary>
	static RoadEventTrigger Crash(GameObject obstacle, float w)
	{
		var hit = Event(obstacle.name + "Hit", obstacle, 0, 0, w);
		hit.Coliider = true;
		return hit;
	}

	/// <summary>Spawn points at road z, one at each lane x given.</summary>
	static GameObject SpawnPoints(string name, GameObject road, float z, params float[] lanes)
	{
		var g = Go(name, road);
		for (int i = 0; i < lanes.Length; i++) Go(name + i, g, lanes[i], 0, z);
		return g;
	}

	/// <summary>A sound an obstacle plays: the clip on its own AudioSource.</summary>
	static AudioSound Sound(GameObject obstacle, string clip)
	{
		var s = Add<AudioSound>(Go(clip, obstacle));
		Add<AudioSource>(s.gameObject);
		s.Clip = new AudioClip(clip);
		return s;
	}

	/// <summary>A pick-up (perk or gold bar): its trigger's Unspawn broadcast sends it back to the "Perks" pool.</summary>
	static void Pickup(RoadEventTrigger trigger)
	{
		var ob = Add<ObsticleTrigger>(trigger.gameObject);
		ob.PoolName = "Perks";
	}

	// ---------- scene 2: the camera kit ----------

	static void CameraKit()
	{
		var cam = Go("Main Camera", null, 0, 5, -10);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		var dyn = Add<DynamicCamera>(cam);
		dyn.modeSettings = new DynamicCamera.ModeSettings();
		dyn.movementSettings = new DynamicCamera.MoveSettings();

		// The mover rides a closed curve (hotweenTest), the ball rolls, the tower stands.
		var mover = Go("Mover");
		Add<Rigidbody>(mover).isKinematic = true;
		Add<hotweenTest>(mover);
		var ball = Go("Ball", null, 6, 0, 0);
		var body = Add<Rigidbody>(ball);
		body.useGravity = false;
		body.velocity = new Vector3(0, 0, 1);
		var tower = Go("Tower", null, -6, 0, 10);
		dyn.mainTarget = mover.transform;

		var targets = Add<TargetToggle>(cam);
		targets.keybindings = new TargetToggle.KeybindList();
		targets.targets = new List<Transform> { mover.transform, ball.transform, tower.transform };
		var tracking = Add<TrackingToggle>(cam);
		tracking.keybindings = new TrackingToggle.KeybindList { toggleKey = KeyCode.R };
		tracking.trackingTargets = new List<Transform> { ball.transform, tower.transform, mover.transform };

		Add<FollowerObject>(Go("Follower", null, 0, 0, -10)).followTarget = ball.transform;
		Add<LookAtBehaviour>(Go("Sign", null, 3, 0, 3)).Target = mover.transform;
		Add<LookAtCameraBehaviour>(Go("Billboard", null, -3, 0, 3));
		Add<RotateBehaviour>(Go("Windmill", null, 0, 0, 8)).RotationAmount = new Vector3(0, 90, 0);
		var river = Go("River", null, 0, -1, 0);
		TwoMaterials(river);
		Add<ScrollBehaviour>(river).uvAnimationRate = new Vector2(0.5f, 0);
	}

	// ---------- scene 3: the lab ----------

	static void Lab()
	{
		var cam = Go("Main Camera", null, 0, 2, -10);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<FingerGestures>(Go("FingerGestures"));
		Go("DespawnParent").tag = "DespawnParent";

		Add<ArrayRoadsTest>(Go("ArrayRoadsTest"));
		var colorRider = Go("ColorRider");
		TwoMaterials(colorRider);
		Add<ColorTest>(Go("ColorTest")).RiderMenu = colorRider;
		Add<FingerGestureTest>(Go("FingerGestureTest"));
		var incript = Add<IncriptTest>(Go("IncriptTest"));
		incript.highscoretest = 1200;
		incript.moneytest = 30;

		var jumper = Go("JumpTest");
		var jump = Add<JumpTest>(jumper);
		jump.NoRotationGO = Go("NoRotation", jumper);
		jump.JumpForceStart = 0.6f;

		// SWpathmover and SWpathmoverTest each walk a rider along their own path.
		var pathA = Go("PathA");
		for (int i = 0; i < 5; i++) Go("Waypoint" + i, pathA, 0, 0, i * 5);
		var riderA = Go("RiderA");
		var moverA = Add<hoMove>(riderA);
		var sw = Add<SWpathmover>(Go("SWpathmover"));
		sw.path = pathA;
		sw.Player = riderA;
		sw.PlayerHoMove = moverA;
		var pathB = Go("PathB");
		for (int i = 0; i < 5; i++) Go("Waypoint" + i, pathB, 5, 0, i * 5);
		var riderB = Go("RiderB");
		var swt = Add<SWpathmoverTest>(Go("SWpathmoverTest"));
		swt.path = pathB;
		swt.PlayerMover = riderB;
		swt.PlayerHoMove = Add<hoMove>(riderB);
		swt.StartSpeed = 5;

		// A tree prefab shared by the pool test and the central controller's pool.
		var prefabs = Go("Prefabs", null, active: false);
		var tree = Go("Tree", prefabs);
		var treeOb = Add<ObsticleTrigger>(tree);
		treeOb.Tree = true;
		treeOb.PoolName = "TreeTest";
		Add<SpawnPool>(Go("TreeTestPool")).poolName = "TreeTest";
		var pool = Add<TestPool>(Go("TestPool", null, 0, 0, 20));
		pool.TreeNew = tree;
		var ccGo = Go("CentralController");
		Add<CentralController>(ccGo).Prefab = tree;
		Add<SpawnTest>(Go("SpawnTest", null, 3, 0, 20)).cc = ccGo.GetComponent<CentralController>();

		var arrow = Add<arrowmotion>(Go("Arrow", null, 0, 1, 0));
		arrow.velocity = new Vector3(0, 5, 10);
		arrow.moving = true;
		Add<curutineTest>(Go("curutineTest"));
		var ball = Go("FallBall", null, 0, 3, 5);
		var fall = Add<fallforce>(ball);
		fall.RigidB = Add<Rigidbody>(ball);

		var player = Go("Jump2Player", null, 4, 0, 0);
		Box(player, 1, 1, 1, false);
		Add<Rigidbody>(player).useGravity = false;
		var character = Go("Jump2Character", player);
		var j2 = Add<jumptest2>(Go("jumptest2"));
		j2.Player = player;
		j2.Character = character;
		j2.controller = Add<CharacterController>(character);
		j2.playerTransform = player.transform;
		var walker = Go("jumptest3", null, -4, 0, 0);
		Add<CharacterController>(walker);
		Add<jumptest3>(walker);

		var arrayTest = Add<testArray>(Go("testArray"));
		arrayTest.prefab = tree;
		var parents = new GameObject[4];
		for (int p = 0; p < 4; p++)
		{
			parents[p] = Go("Positions0" + (p + 1), null, 0, 0, 40 + p * 10);
			for (int i = 0; i < 3; i++) Go("Point" + i, parents[p], (i - 1) * 2, 0, 0);
		}
		arrayTest.PositionsParent01 = parents[0]; arrayTest.PositionsParent02 = parents[1];
		arrayTest.PositionsParent03 = parents[2]; arrayTest.PositionsParent04 = parents[3];
		arrayTest.SpawnFromPos01 = arrayTest.SpawnFromPos02 = arrayTest.SpawnFromPos03 = arrayTest.SpawnFromPos04 = true;
		arrayTest.TwoObsticalsAtPointsPosition = true;
		var tp = Add<testposition>(Go("testposition"));
		tp.PlayerMover = riderA;
		tp.ParticlesBirds = Go("ParticlesBirds", null, active: false);
	}
}
