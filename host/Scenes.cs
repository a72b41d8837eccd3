// The start's part of the engine: the game's scenes and Resources, which the repository does not hold, built from
// what the code expects to find in them, and registered with the engine stand-in under the names the code loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string Boot = "Boot";
	public const string Loader = "Loader";
	public const string Main = "MainScene";

	public static readonly string[] Skins = { "Jack", "Baseballer", "Scientist", "Robot", "Rugbier", "Parkour", "Diesel", "Irish" };

	static readonly Assembly GameAssembly = typeof(GameManager).Assembly;

	public static void Register()
	{
		Engine.RegisterScene(Boot, BuildBoot);
		Engine.RegisterScene(Loader, BuildLoader);
		Engine.RegisterScene(Main, BuildMain);
		Engine.RegisterScene("PayPalGUITest", delegate { Alone(typeof(PayPalGUITest)); });
		Engine.RegisterScene("StartupCommandTester", delegate { Alone(typeof(StartupQuery)); Alone(typeof(StartupCommandTester)); });
		Engine.RegisterScene("StatsTester", delegate { Alone(typeof(StatsTester)); });
		Engine.RegisterScene("StatsManagerTest", delegate { Alone(typeof(StatsManagerTest)); });
		Engine.RegisterScene("SimpleTest", BuildDemo);
		Engine.Build(RegisterResources);
		RegisterClipEvents();
	}

	// ---- scenes ----

	static void BuildBoot()
	{
		new GameObject("TimeLock").AddComponent<TimeLock>().LoadScene = Loader;
	}

	static void BuildLoader()
	{
		GameObject loader = new GameObject("Loader");
		loader.AddComponent<StartupQuery>();
		loader.AddComponent<TorvaDorLocalizationChecker>();
	}

	static void Alone(Type behaviour)
	{
		GameObject go = new GameObject(behaviour.Name);
		Wire((MonoBehaviour)Add(go, behaviour), null, true, 0);
	}

	static void BuildMain()
	{
		// Managers: made from their prefabs by ManagersInstantiator when it wakes.
		ManagersInstantiator managers = new GameObject("Managers").AddComponent<ManagersInstantiator>();
		managers.prefabsToInstantiate = new GameObject[]
		{
			SoundManagerPrefab(), PoolManagerPrefab(), ItemFactoryPrefab(), NotificationManagerPrefab(),
			Prefab("EMPManager", typeof(EMPManager)), Prefab("CharacterFactory", typeof(CharacterFactory)),
			Prefab("DistanceManager", typeof(DistanceManager)), Prefab("ScoreManager", typeof(ScoreManager)),
			Prefab("SessionManager", typeof(SessionManager)), Prefab("AchievementsManager", typeof(AchievementsManager)),
			Prefab("Shop", typeof(Shop), typeof(ShopInAppsBilling)), Prefab("SolnoLioTapJoy", typeof(SolnoLioTapJoy)),
			Prefab("TapjoyPointsChecker", typeof(TapjoyPointsChecker)), Prefab("TorvaDorManager", typeof(TorvaDorManager)),
			Prefab("HTTPClient", typeof(HTTPClient)), Prefab("LocationServicesManager", typeof(LocationServicesManager)),
			Prefab("PickupRotatorManager", typeof(PickupRotatorManager)), Prefab("DoorManager", typeof(DoorManager)),
			Prefab("AdManager", typeof(AdManager)), Prefab("AdImageCacheManager", typeof(AdImageCacheManager)),
			Prefab("DetonatorManager", typeof(DetonatorManager)),
			Prefab("ReporterGUI", typeof(Reporter), typeof(ReporterGUI)), Prefab("TorvaDorDebuggerGUI", typeof(TorvaDorDebuggerGUI)),
		};

		// The train: its first wagon in the scene, the level chunk prefabs it strings after it. It comes before the
		// intro, so that it listens for the run's reset when the intro's start begins the first run.
		GameObject train = new GameObject("Train");
		TrainRandomManager2 trm = train.AddComponent<TrainRandomManager2>();
		trm.sid = SettingId.TRAIN;
		trm.lvlMaterial = new Material[TrainRandomManager2.MAX_LEVEL_CAP];
		for (int i = 0; i < trm.lvlMaterial.Length; i++)
			trm.lvlMaterial[i] = NewMaterial("TrainLevel" + i);
		trm.lvlBonusMaterial = NewMaterial("TrainBonus");
		trm.defConnMaterial = trm.defInnerMaterial = trm.defOuterMaterial = NewMaterial("TrainDefault");
		TrainRandomAssets assets = train.AddComponent<TrainRandomAssets>();
		assets.connectors = new GameObject[] { Group("Connector", true, false) };
		GameObject[][] groups = new GameObject[11][];
		for (int i = 0; i < groups.Length; i++)
			groups[i] = new GameObject[] { Group(i < 10 ? "Group" + i : "GroupP", false, true) };
		assets.group0 = groups[0]; assets.group1 = groups[1]; assets.group2 = groups[2]; assets.group3 = groups[3];
		assets.group4 = groups[4]; assets.group5 = groups[5]; assets.group6 = groups[6]; assets.group7 = groups[7];
		assets.group8 = groups[8]; assets.group9 = groups[9]; assets.groupP = groups[10];
		assets.bonus = Group("Bonus", false, false);
		assets.tutorial = Group("Tutorial", false, false);
		TutorialTrigger(assets.tutorial, TriggerType.TutorialJump, 30f);
		TutorialTrigger(assets.tutorial, TriggerType.TutorialDrag, 60f);
		GameObject first = Chunk(train, "Chunk0", true, false);
		first.GetComponent<LevelChunkUnit>().CanBeDisabled = true;
		first.GetComponent<LevelChunkUnit>().originalChunkName = "Connector";
		first.GetComponentInChildren<MeshRenderer>().sharedMaterial = trm.defConnMaterial;
		// The level's floor: the runner stands where an active chunk lies under him, from its start over its length.
		CharacterController.floorAt = delegate(Vector3 p)
		{
			foreach (LevelChunkUnit unit in UnityEngine.Object.FindObjectsOfType(typeof(LevelChunkUnit)))
				if (p.z >= unit.transform.position.z && p.z <= unit.transform.position.z + unit.chunkLength)
					return true;
			return false;
		};

		// The player as the scene holds it, the camera and the intro's rocket.
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Character/Prefabs/" + CharacterFactory.DEFAULT_CHARACTER_NAME)).name = CharacterFactory.DEFAULT_CHARACTER_NAME;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		FredCamera fred = camera.AddComponent<FredCamera>();
		IntroManager intro = new GameObject("IntroManager").AddComponent<IntroManager>();
		intro.Rocket = Child(intro.gameObject, "Rocket");
		intro.Rocket.AddComponent<Animator>();

		// The game's UI, under a Canvas; GameManager's UI objects start hidden until it shows them.
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.MainMenuUI = Ui(canvas, "MainMenuUI", typeof(MainMenuUI));
		gm.IGMenuUI = Ui(canvas, "IGMenuUI", typeof(PopupIGMenu));
		gm.SelectCharacterUI = Ui(canvas, "SelectCharacterUI", typeof(PopUpCharacterSelection));
		// The character-select screen's list of skins, filled from its pool into a horizontal row.
		CharacterSelectScrollList skins = (CharacterSelectScrollList)Add(Child(gm.SelectCharacterUI, "Characters"), typeof(CharacterSelectScrollList));
		skins.containerTransform = Child(skins.gameObject, "Row").GetComponent<RectTransform>();
		skins.containerTransform.gameObject.AddComponent<HorizontalLayoutGroup>();
		gm.RevivePlayForFree = Ui(canvas, "RevivePlayForFree", typeof(PopUpRevivePlay));
		gm.RevivePlayForMoney = Ui(canvas, "RevivePlayForMoney", typeof(PopUpRevivePlay));
		gm.RevivePlayForMoney.GetComponent<PopUpRevivePlay>().isForMoney = true;
		gm.ResultsPlayForFree = Ui(canvas, "ResultsPlayForFree", typeof(PopupResultsPlay));
		gm.ResultsPlayForMoney = Ui(canvas, "ResultsPlayForMoney", typeof(PopupResultsPlay));
		gm.Processing = Ui(canvas, "Processing", typeof(ProcessingScreen));
		gm.TorvaDorLoggedIn = Ui(canvas, "TorvaDorLoggedIn", typeof(PopupTorvaDorLoggedIn));
		// The shop's skills page: a scroll list filled from the skill items' pool.
		gm.ShopScreen = Ui(canvas, "ShopScreen", typeof(ShopScreen)).GetComponent<ShopScreen>();
		gm.ShopScreen.Skills = Child(gm.ShopScreen.gameObject, "Skills");
		Add(gm.ShopScreen.Skills, typeof(SkillShopScrollList));
		// The shop's categories page: the current skin's icon and a button per category.
		gm.ShopScreen.Categories = Child(gm.ShopScreen.gameObject, "Categories");
		PopUpShopCategories categories = (PopUpShopCategories)Add(gm.ShopScreen.Categories, typeof(PopUpShopCategories));
		categories.CharactersOption = NewButton(gm.ShopScreen.Categories, "CharactersOption", gm.ShopScreen.UIOnClickCharacters);
		NewButton(gm.ShopScreen.Categories, "SkillsOption", gm.ShopScreen.UIOnClickSkills);
		NewButton(gm.ShopScreen.Categories, "ResurectsOption", gm.ShopScreen.UIOnClickResurects);
		NewButton(gm.ShopScreen.Categories, "CoinsOption", gm.ShopScreen.UIOnClickCoins);
		// The shop's coin packs, and the free-coins popup that an unpaid purchase offers, with the earnings popup after.
		gm.ShopScreen.Coins = Child(gm.ShopScreen.gameObject, "Coins");
		Add(gm.ShopScreen.Coins, typeof(CoinShopScrollList));
		// The shop's characters (a horizontal row) and resurrect packs.
		gm.ShopScreen.Characters = Child(gm.ShopScreen.gameObject, "Characters");
		CharacterSelectScrollList characters = (CharacterSelectScrollList)Add(gm.ShopScreen.Characters, typeof(CharacterSelectScrollList));
		characters.containerTransform = (RectTransform)Child(gm.ShopScreen.Characters, "containerTransform").transform;
		characters.containerTransform.gameObject.AddComponent<HorizontalLayoutGroup>();
		gm.ShopScreen.Resurects = Child(gm.ShopScreen.gameObject, "Resurects");
		Add(gm.ShopScreen.Resurects, typeof(ResurectsShopScrollList));
		gm.popupFreeCoins = (PopupFreeCoins)Add(Ui(canvas, "popupFreeCoins", typeof(GUI3DTransition)), typeof(PopupFreeCoins));
		gm.popupTapjoyEarnings = (PopupTapjoyEarnings)Add(Ui(canvas, "popupTapjoyEarnings", typeof(GUI3DTransition)), typeof(PopupTapjoyEarnings));
		// The achievements popup: a row per Google Play achievement (the ids and titles AchievementsManager knows, the
		// scores its UpdateScore asks for), its tick shown once unlocked.
		gm.PopupAchievements = (PopupAchievements)Add(Ui(canvas, "PopupAchievements", typeof(GUI3DTransition)), typeof(PopupAchievements));
		string[] titles = { "Jack of all trades", "Jack Fever", "Hard Die Jack", "Ninja Jack", "Master Jack" };
		string[] goals = { "Score 5000 on level 1", "Score 5000 on level 2", "Score 3500 on level 3", "Score 1500 on level 4", "Score 6500 on level 4" };
		gm.PopupAchievements.Achievements = new PopupAchievements.AchieventUI[titles.Length];
		for (int i = 0; i < titles.Length; i++)
		{
			PopupAchievements.AchieventUI row = new PopupAchievements.AchieventUI();
			GameObject item = Child(gm.PopupAchievements.gameObject, "Achievement" + i);
			row.AndroidId = row.IPhoneId = "ACHIEVEMENT_ID_" + i;
			row.Icon = Child(item, "Icon").AddComponent<Image>();
			row.Tilde = Child(item, "Tilde");
			row.Title = Child(item, "Title").AddComponent<Text>();
			row.Title.text = titles[i];
			row.Description = Child(item, "Description").AddComponent<Text>();
			row.Description.text = goals[i];
			gm.PopupAchievements.Achievements[i] = row;
		}
		// Popups that find their transition on themselves: the launch ad and the incentives after a run, whose
		// evaluators are asked in this order.
		gm.adPopup = (PopupAd)Add(Ui(canvas, "adPopup", typeof(GUI3DTransition)), typeof(PopupAd));
		gm.popupTurnOnLocation = (PopupTurnOnLocation)Add(Ui(canvas, "popupTurnOnLocation", typeof(GUI3DTransition)), typeof(PopupTurnOnLocation));
		IncentivesManager incentives = new GameObject("IncentivesManager").AddComponent<IncentivesManager>();
		Type[] evaluators = { typeof(RaiseDiffEval), typeof(LowDiffEval), typeof(DoubleJumpEval), typeof(BuySomethingEval) };
		incentives.Evaluators = new PriorityEvaluatorBase[evaluators.Length];
		for (int i = 0; i < evaluators.Length; i++)
		{
			incentives.Evaluators[i] = (PriorityEvaluatorBase)Add(incentives.gameObject, evaluators[i]);
			incentives.Evaluators[i].Popup = (IncentivePopup)Add(Ui(canvas, evaluators[i].Name + "Popup", typeof(GUI3DTransition)), typeof(IncentivePopup));
		}
		gm.CameraMovement = fred;
		Wire(gm, canvas.transform, true, 0);

		// The debug GUIs where the game holds them.
		new GameObject("LevelRandomResetGUI").AddComponent<LevelRandomResetGUI>();
		train.AddComponent<LevelMaterialDebug>();

		foreach (MonoBehaviour c in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			Wire(c, null, true, 0);
		// The run's tutorial hints show one at a time.
		ActionGameUI hud = gm.actionGameUI;
		hud.Drag.SetActive(false);
		hud.Jump.SetActive(false);
		hud.Steer.SetActive(false);
		hud.Parkour.SetActive(false);
		// The run's HUD texts: the score and the run's coins.
		Child(hud.gameObject, "Score").AddComponent<Text>().gameObject.AddComponent<MoneyText>().Type = MoneyText.MoneyType.Score;
		Child(hud.gameObject, "Coins").AddComponent<Text>().gameObject.AddComponent<MoneyText>().Type = MoneyText.MoneyType.SoftCashWonSession;
		// The main menu's free-coins button.
		Button getFreeCoins = Child(gm.MainMenuUI, "GetFreeCoinsButton").AddComponent<Button>();
		getFreeCoins.onClick.AddListener(getFreeCoins.gameObject.AddComponent<GetFreeCoinsButton>().OnClick);
		// The popups' buttons, each calling the handler its popup names.
		foreach (GameObject popup in new GameObject[] { gm.RevivePlayForFree, gm.RevivePlayForMoney })
		{
			PopUpRevivePlay revive = popup.GetComponent<PopUpRevivePlay>();
			revive.ReviveForAd.onClick.AddListener(revive.OnClickReviveAd);
			NewButton(popup, "Revive", revive.OnClickRevive);
			NewButton(popup, "No", revive.OnClickNo);
		}
		foreach (GameObject popup in new GameObject[] { gm.ResultsPlayForFree, gm.ResultsPlayForMoney })
		{
			PopupResultsPlay results = popup.GetComponent<PopupResultsPlay>();
			results.ButtonPlay.onClick.AddListener(results.UIRestGame);
			results.ButtonPlayForFree.onClick.AddListener(results.UIRestGame);
			results.ButtonPlayForMoney.onClick.AddListener(results.UIPlayForMoney);
		}
		gm.Processing.GetComponent<ProcessingScreen>().ButtonCancel.AddComponent<Button>().onClick.AddListener(gm.UIOnCancelTorvaDorProcessing);
		NewButton(gm.popupTapjoyEarnings.gameObject, "ButtonClose", gm.ClosePopupTapjoyEarnings);
		for (int i = 0; i < canvas.transform.childCount; i++)
			canvas.transform.GetChild(i).gameObject.SetActive(false);
		// The settings toggles call the popup's handlers when they flip.
		PopupSettings settings = gm.popupSettings;
		settings.Music.onValueChanged.AddListener(delegate { settings.UIMusicChange(); });
		settings.SoundFX.onValueChanged.AddListener(delegate { settings.UISoundFXChange(); });
		// The difficulty names (settings label, change-difficulty popup) and the popup's toggles, one on at a time.
		string[] difficulties = { "Easy", "Normal", "Hard", "Nightmare" };
		settings.difficultiesTexts = gm.popupChangeDifficulty.difficultiesTexts = difficulties;
		Child(settings.ChangeDifficulty.gameObject, "Label").AddComponent<Text>();
		Toggle[] levels = new Toggle[difficulties.Length];
		for (int i = 0; i < levels.Length; i++)
			levels[i] = Child(gm.popupChangeDifficulty.gameObject, difficulties[i]).AddComponent<Toggle>();
		foreach (Toggle level in levels)
		{
			Toggle own = level;
			own.onValueChanged.AddListener(delegate(bool on) { foreach (Toggle other in levels) if (on && other != own) other.isOn = false; });
		}
		gm.popupChangeDifficulty.difficulties = levels;
		// How to play: four pages and the two wagering ones, a dot each.
		PopupHowToPlay howTo = gm.popupHowToPlay;
		howTo.Pages = new GameObject[6];
		howTo.Dots = new Toggle[6];
		for (int i = 0; i < 6; i++)
		{
			howTo.Pages[i] = Child(howTo.gameObject, "Page" + (i + 1));
			howTo.Dots[i] = Child(howTo.gameObject, "Dot" + (i + 1)).AddComponent<Toggle>();
		}
		// The four game pages' dots call UIClickDot1..4 when they flip.
		UnityEngine.Events.UnityAction[] dots = { howTo.UIClickDot1, howTo.UIClickDot2, howTo.UIClickDot3, howTo.UIClickDot4 };
		for (int i = 0; i < dots.Length; i++)
		{
			UnityEngine.Events.UnityAction dot = dots[i];
			howTo.Dots[i].onValueChanged.AddListener(delegate { dot(); });
		}
	}

	// The wagering SDK's demo scene: its manager with the canvas and the panels it switches between, their buttons, the
	// plug-in's version, the wagering buttons and, on the gameplay panel, the session's widgets.
	static void BuildDemo()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		torvaDor.Example.SimpleTest.DemoSceneManager demo = new GameObject("DemoSceneManager").AddComponent<torvaDor.Example.SimpleTest.DemoSceneManager>();
		demo.guiCanvas = canvas.GetComponent<Canvas>();
		demo.panels = new torvaDor.Example.SimpleTest.DemoPanelCache();
		GameObject modal = Prefab("ModalPanel", typeof(Canvas), typeof(torvaDor.Example.SimpleTest.GUI.ModalPanel));
		WiredButton(Child(modal, "Dismiss"), modal.GetComponent<torvaDor.Example.SimpleTest.GUI.ModalPanel>(), "OnDismissModal", null);
		demo.panels.modalPanelPrefab = modal.GetComponent<torvaDor.Example.SimpleTest.GUI.ModalPanel>();
		demo.panels.login = Ui(canvas, "LoginPanel", typeof(torvaDor.Example.SimpleTest.GUI.LoginPanel)).GetComponent<torvaDor.Example.SimpleTest.GUI.LoginPanel>();
		WiredButton(Child(demo.panels.login.gameObject, "Login"), demo, "OnLoginButtonClicked", null);
		WiredButton(Child(demo.panels.login.gameObject, "DisplayLoginPanel"), demo, "OnDisplayLoginPanel", null);
		demo.panels.loading = Ui(canvas, "LoadingPanel", typeof(torvaDor.Example.SimpleTest.GUI.LoadingPanel)).GetComponent<torvaDor.Example.SimpleTest.GUI.LoadingPanel>();
		demo.panels.gameplay = Ui(canvas, "GameplayPanel", typeof(torvaDor.Example.SimpleTest.GUI.GameplayPanel)).GetComponent<torvaDor.Example.SimpleTest.GUI.GameplayPanel>();
		demo.panels.gameplay.tokenDetailWidgetPrefab = Prefab("TokenDetailsWidget", typeof(RectTransform), typeof(torvaDor.Example.SimpleTest.GUI.Widgets.TokenDetailsWidget)).GetComponent<torvaDor.Example.SimpleTest.GUI.Widgets.TokenDetailsWidget>();
		foreach (Type widget in new Type[] { typeof(torvaDor.Example.SimpleTest.GUI.Widgets.AccountBalancesGUI), typeof(torvaDor.Example.SimpleTest.GUI.Widgets.SessionDetailsGUI), typeof(torvaDor.Example.SimpleTest.GUI.Widgets.TokenSummaryGUI) })
			Ui(demo.panels.gameplay.gameObject, widget.Name, widget);
		Ui(canvas, "VersionNumberTextWidget", typeof(torvaDor.Example.SimpleTest.GUI.Widgets.VersionNumberTextWidget));
		torvaDor.Example.SimpleTest.GUI.Widgets.WageringGUI wagering = (torvaDor.Example.SimpleTest.GUI.Widgets.WageringGUI)Add(Child(canvas, "WageringGUI"), typeof(torvaDor.Example.SimpleTest.GUI.Widgets.WageringGUI));
		wagering.twoStepShowWageringPanelWidget = Child(wagering.gameObject, "twoStepShowWageringPanelWidget");
		WiredButton(Child(wagering.twoStepShowWageringPanelWidget, "ShowWageringPanel"), wagering, "OnShowWageringPanelButtonClicked", null);
		wagering.twoStepPlaceWagerPanelWidget = Child(wagering.gameObject, "twoStepPlaceWagerPanelWidget");
		wagering.twoStepWagerButton = WiredButton(Child(wagering.twoStepPlaceWagerPanelWidget, "PlaceWager"), wagering, "OnPlaceWagerButtonClicked", null);
		wagering.twoStepWagerButtonLabel = Child(wagering.twoStepWagerButton.gameObject, "twoStepWagerButtonLabel").AddComponent<Text>();
		foreach (MonoBehaviour c in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			Wire(c, null, true, 0);
	}

	// ---- level chunks ----

	// A group prefab: one wagon (or connector) carrying its floor, pickups and, past the first group, a trap.
	static GameObject Group(string name, bool connector, bool trap)
	{
		GameObject group = Engine.NewPrefab(name);
		group.AddComponent<LevelRandomGroup>();
		Chunk(group, "Chunk", connector, trap);
		return group;
	}

	static GameObject Chunk(GameObject parent, string name, bool connector, bool trap)
	{
		GameObject chunk = Child(parent, name);
		LevelChunkUnit unit = chunk.AddComponent<LevelChunkUnit>();
		unit.IsConnector = connector;
		unit.CanBeDisabled = false;
		unit.chunkLength = connector ? 10f : 90f;
		GameObject floor = Child(chunk, "Floor");
		floor.AddComponent<MeshRenderer>();
		floor.AddComponent<MeshFilter>();
		floor.AddComponent<LevelFloor>().decoration = new GameObject[0];
		if (connector)
			return chunk;
		// The wagon's checkpoint, as it is entered: a revive goes on from there.
		GameObject checkPoint = Child(chunk, "CheckPoint");
		checkPoint.transform.localPosition = new Vector3(0f, 1f, 2f);
		checkPoint.AddComponent<BoxCollider>();
		checkPoint.AddComponent<MeshRenderer>();
		checkPoint.AddComponent<CheckPointTrigger>();
		for (int i = 0; i < 6; i++)
		{
			GameObject spawn = Child(chunk, "CoinSpawn" + i);
			spawn.transform.localPosition = new Vector3(0f, 1f, 20f + 8f * i);
			PickeableItemGenerator generator = spawn.AddComponent<PickeableItemGenerator>();
			generator.SetAsOneCoin();
		}
		// After the coins, a coin pack and the two power-ups.
		GameObject packSpawn = Child(chunk, "CoinPackSpawn");
		packSpawn.transform.localPosition = new Vector3(0f, 1f, 66f);
		PickeableItemGenerator pack = packSpawn.AddComponent<PickeableItemGenerator>();
		pack.coin = pack.coinPack10 = true;
		GameObject empSpawn = Child(chunk, "EMPSpawn");
		empSpawn.transform.localPosition = new Vector3(0f, 1f, 69f);
		PickeableItemGenerator emp = empSpawn.AddComponent<PickeableItemGenerator>();
		emp.powerup = emp.emp = true;
		GameObject resurrectSpawn = Child(chunk, "ResurrectSpawn");
		resurrectSpawn.transform.localPosition = new Vector3(0f, 1f, 72f);
		PickeableItemGenerator resurrect = resurrectSpawn.AddComponent<PickeableItemGenerator>();
		resurrect.powerup = resurrect.resurrect = true;
		if (trap)
		{
			GameObject reference = Child(chunk, "TrapReference");
			reference.transform.localPosition = new Vector3(0f, 0f, 75f);
			reference.AddComponent<ItemReference>().itemId = "KillingSurface";
		}
		return chunk;
	}

	static void TutorialTrigger(GameObject group, TriggerType type, float z)
	{
		GameObject go = Child(group.transform.GetChild(0).gameObject, type.ToString());
		go.transform.localPosition = new Vector3(0f, 1f, z);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Trigger>().triggerType = type;
	}

	// ---- manager prefabs ----

	static GameObject SoundManagerPrefab()
	{
		GameObject go = Prefab("SoundManager", typeof(SoundManager));
		Child(go, "SoundListGlobal").AddComponent<SoundListGlobal>();
		Child(go, "SoundListJack").AddComponent<SoundListJack>();
		return go;
	}

	// The notification banner, its text inside it, so the text hides with it.
	static GameObject NotificationManagerPrefab()
	{
		GameObject go = Prefab("NotificationManager", typeof(Canvas), typeof(NotificationManager));
		NotificationManager notifications = go.GetComponent<NotificationManager>();
		notifications.notifText.transform.parent = notifications.notifGO.transform;
		return go;
	}

	static GameObject PoolManagerPrefab()
	{
		GameObject go = Prefab("PoolManager", typeof(PoolManager));
		List<Pool> pools = new List<Pool>();
		pools.Add(NewPool("CoinsPool", Pickup("Coin", PickeableItemType.COIN, 1)));
		foreach (int n in new int[] { 5, 10, 20, 50, 100, 250, 500 })
			pools.Add(NewPool("CoinsPack" + n + "Pool", Pickup("CoinPack" + n, PickeableItemType.COIN_PACK, n)));
		for (int i = 1; i <= 6; i++)
			pools.Add(NewPool("ContainersPickupsGem" + i + "Pool", Pickup("Gem" + i, PickeableItemType.GEM, 0)));
		pools.Add(NewPool("PickupEMP", Pickup("EMP", PickeableItemType.POWERUP_EMP, 0)));
		pools.Add(NewPool("PickupResurrect", Pickup("Resurrect", PickeableItemType.POWERUP_RESURRECT, 0)));
		pools.Add(NewPool("PickupMysteryBox", Pickup("MysteryBox", PickeableItemType.POWERUP_EMP, 0)));
		pools.Add(NewPool("SkillShopItemPool", Row(typeof(SkillShopItem), "buttonBuy", "UIOnOpenSkillInfo")));
		Pool skinRows = NewPool("CharacterSelectItemPool", Row(typeof(CharacterSelectItem), "buttonBuy", "UIOnClickItem", "buttonSelect", "UIOnClickItem"));
		skinRows.size = 0; // rows made as the list asks for them, in its order
		pools.Add(skinRows);
		Pool coinRows = NewPool("CoinShopItemPool", Row(typeof(CoinShopItem), "buttonBuy", "UIOnBuyCoinsOrFree", "buttonFree", "UIOnBuyCoinsOrFree"));
		coinRows.size = 0; // rows made as the list asks for them, in its order
		pools.Add(coinRows);
		Pool resurrectRows = NewPool("ResurectsShopItemPool", Row(typeof(ResurectsShopItem), "buttonBuy", "UIOnBuyResurects", "buttonAdd", "UIOnAdResurects"));
		resurrectRows.size = 0;
		pools.Add(resurrectRows);
		go.GetComponent<PoolManager>().pools = pools.ToArray();
		return go;
	}

	// A shop list's row: each of its buttons (named after its field) calls the row's handler given after it.
	static GameObject Row(Type row, params string[] buttons)
	{
		GameObject go = Prefab(row.Name, typeof(RectTransform), row);
		for (int i = 0; i < buttons.Length; i += 2)
		{
			WiredButton(go.transform.Find(buttons[i]).gameObject, go.GetComponent<MonoBehaviour>(), buttons[i + 1], null);
		}
		return go;
	}

	static Pool NewPool(string name, GameObject prefab)
	{
		Pool pool = new Pool();
		pool.name = name;
		pool.prefab = prefab;
		pool.size = 4;
		return pool;
	}

	static GameObject Pickup(string name, PickeableItemType type, int coins)
	{
		GameObject go = Prefab(name, typeof(BoxCollider), typeof(MeshRenderer));
		PickeableItem item = go.AddComponent<PickeableItem>();
		item.itemType = type;
		item.coinPackCoinCount = coins;
		item.generateShadow = false;
		return go;
	}

	static GameObject ItemFactoryPrefab()
	{
		GameObject go = Prefab("ItemFactory", typeof(ItemFactory));
		GameObject trap = Prefab("KillingSurface", typeof(BoxCollider), typeof(MeshRenderer), typeof(Rigidbody));
		TrapKillingSurface surface = trap.AddComponent<TrapKillingSurface>();
		surface.itemId = "KillingSurface";
		surface.itemParticles = new ParticleSystem[0];
		surface.obstacleColliders = new Collider[0];
		go.GetComponent<ItemFactory>().items = new Item[] { surface };
		return go;
	}

	// ---- Resources ----

	static void RegisterResources()
	{
		foreach (string skin in Skins)
		{
			Resources.Register("Character/Prefabs/" + skin, CharacterPrefab(skin));
			Resources.Register("Icons/CharacterPortraits/Portrait-" + skin, Blank());
			Resources.Register("Icons/Character/" + skin, Blank());
		}
		Resources.Register("Prefabs/PickupBlob", Prefab("PickupBlob", typeof(MeshRenderer)));
		foreach (string effect in new string[] { "JumpHardLand", "SmokeSweepPS", "RespawnPS" })
			Resources.Register("Prefabs/" + effect, Prefab(effect, typeof(ParticleSystem)));
		Resources.Register("Decals/explosion_decal", Prefab("explosion_decal", typeof(MeshRenderer)));

		foreach (string side in new string[] { "left", "right" })
		{
			foreach (string wall in new string[] { "WallBasic", "WallBasic2", "WallBasic3", "WallBasic4", "WallWindow", "WallFullWindow", "WallBonus" })
				Resources.Register("Prefabs/Train/" + side + wall, Prefab(side + wall, typeof(MeshRenderer), typeof(MeshFilter), typeof(LevelWall)));
			Resources.Register("Prefabs/Train/" + side + "OuterWall", Prefab(side + "OuterWall", typeof(MeshRenderer), typeof(MeshFilter), typeof(LevelOuterWall)));
		}
		GameObject ceil = Prefab("ceil", typeof(MeshRenderer), typeof(MeshFilter));
		ceil.AddComponent<LevelCeil>().decoration = new GameObject[] { Child(ceil, "Decoration0"), Child(ceil, "Decoration1") };
		Resources.Register("Prefabs/Train/ceil", ceil);
		Resources.Register("Prefabs/Train/roof", Prefab("roof", typeof(MeshRenderer), typeof(MeshFilter), typeof(LevelRoof)));
		GameObject door = Prefab("innerDoorWithIndicator", typeof(LevelDoorIndicator));
		LevelInnerDoor inner = door.AddComponent<LevelInnerDoor>();
		// At the wagon's far end; it closes 8 s after the runner comes within a wagon's length of it.
		door.transform.localPosition = new Vector3(0f, 0f, 90f);
		inner.minDistanceToPlayer = 90f;
		inner.doorChunks = new Transform[0];
		inner.doorFrame = Child(door, "DoorFrame");
		inner.doorFrame.AddComponent<MeshRenderer>();
		inner.doorFrame.AddComponent<MeshFilter>();
		inner.digitController = Child(door, "Digits").AddComponent<WagonDigitController>();
		inner.digitController.digits = new Texture[10];
		for (int i = 0; i < 10; i++)
			inner.digitController.digits[i] = new Texture2D(1, 1);
		Wire(door);
		Resources.Register("Prefabs/Train/innerDoorWithIndicator", door);
		GameObject outer = Prefab("outerDoor", typeof(LevelOuterDoor));
		outer.GetComponent<LevelOuterDoor>().doorFrame = Child(outer, "DoorFrame");
		Resources.Register("Prefabs/Train/outerDoor", outer);

		// The wagering SDK's prefab and what its manager loads.
		Resources.Register("b Spot Manager", SpotManagerPrefab());
		Resources.Register("UniWebViewNativeListener", Prefab("UniWebViewNativeListener", typeof(UniWebViewNativeListener)));
		Resources.Register("torvaDor Login Panel", SdkLoginPanel());
		Resources.Register("torvaDor Wagering Panel", SdkWageringPanel());
		Resources.Register("torvaDor Location Locked Panel", SdkLocationLockedPanel());
		Resources.Register("torvaDor Location Locked Background", Blank());
		foreach (string pack in new string[] { "Pack1", "Pack2", "Pack3", "Pack4", "Pack5", "Pack6", "Pack7", "PackxFree" })
			Resources.Register("Icons/Coin/" + pack, Blank());
		foreach (string skill in new string[] { "DoubleJump", "SweepDuration", "WallRun", "Dive", "ExtraJump", "ClimbSpeed", "FastRecovery", "Magnet", "Luck" })
			Resources.Register("Icons/Skill/Skill" + skill, Blank());
		foreach (string pack in new string[] { "Pack1", "Pack2", "Pack3" })
			Resources.Register("Icons/Resurrects/" + pack, Blank());
	}

	static GameObject SpotManagerPrefab()
	{
		GameObject go = Engine.NewPrefab("b Spot Manager");
		torvaDor.TorvaDorManager sdk = go.AddComponent<torvaDor.TorvaDorManager>();
		sdk.configurations = new torvaDor.Configurations();
		sdk.configurations.androidSandbox = SandboxConfiguration();
		sdk.configurations.iOSSandbox = SandboxConfiguration();
		sdk.autoUpdateAccountConfiguration = new torvaDor.AutoUpdateAccountConfiguration();
		sdk.guiConfiguration = new torvaDor.TorvaDorGUIConfiguration();
		sdk.guiConfiguration.wagerPanel = new torvaDor.WagerPanelConfiguration();
		sdk.guiConfiguration.locationLockedPanel = new torvaDor.LocationLockedPanelConfiguration();
		return go;
	}

	// The SDK's login panel, hidden until the SDK displays it: the overlay it fades and the pane it slides in, with the
	// panel's buttons.
	static GameObject SdkLoginPanel()
	{
		GameObject go = Engine.NewPrefab("torvaDor Login Panel");
		torvaDor.GUI.LoginPanel panel = go.AddComponent<torvaDor.GUI.LoginPanel>();
		panel.canvas = go.AddComponent<Canvas>();
		panel.overlay = Tween(go, "overlay");
		panel.transitionPane = Tween(go, "transitionPane");
		WiredButton(Child(panel.transitionPane.gameObject, "LoginButton"), panel, "OnLoginPressed", null);
		WiredButton(Child(panel.transitionPane.gameObject, "About"), panel, "OnAboutTorvaDorPressed", null);
		go.SetActive(false);
		return go;
	}

	// The SDK's wagering panel, active (its Start moves it out of sight; Display fades its overlay before activating it):
	// the overlay, the pane it slides in, and on it the wager controls (the container it slides aside) and the account
	// container with its funds message.
	static GameObject SdkWageringPanel()
	{
		GameObject go = Engine.NewPrefab("torvaDor Wagering Panel");
		torvaDor.GUI.WageringPanel panel = go.AddComponent<torvaDor.GUI.WageringPanel>();
		panel.canvas = go.AddComponent<Canvas>();
		panel.overlay = Tween(go, "overlay");
		panel.transitionPane = Tween(go, "transitionPane");
		panel.wageringContainer = Tween(panel.transitionPane.gameObject, "wageringContainer");
		GameObject wager = panel.wageringContainer.gameObject;
		panel.availableGameplayBalanceLabel = Child(wager, "availableGameplayBalanceLabel").AddComponent<Text>();
		panel.upcomingWagerLabel = Child(wager, "upcomingWagerLabel").AddComponent<Text>();
		panel.largeDecrementButton = WiredButton(Child(wager, "largeDecrementButton"), panel, "ModifyCustomValueLarge", "false");
		panel.smallDecrementButton = WiredButton(Child(wager, "smallDecrementButton"), panel, "ModifyCustomValueSmall", "false");
		panel.smallIncrementButton = WiredButton(Child(wager, "smallIncrementButton"), panel, "ModifyCustomValueSmall", "true");
		panel.largeIncrementButton = WiredButton(Child(wager, "largeIncrementButton"), panel, "ModifyCustomValueLarge", "true");
		panel.customWagerImage = Child(wager, "customWagerImage").AddComponent<Button>();
		Child(panel.customWagerImage.gameObject, "Label").AddComponent<Text>();
		panel.playButtonLabel = Child(WiredButton(Child(wager, "PlayButton"), panel, "StartButtonPressed", null).gameObject, "playButtonLabel").AddComponent<Text>();
		panel.backButton = WiredButton(Child(wager, "backButton"), panel, "DismissPanel", null).gameObject;
		panel.accountContainer = (RectTransform)Child(panel.transitionPane.gameObject, "accountContainer").transform;
		panel.addFundsMessage = Child(panel.accountContainer.gameObject, "addFundsMessage").AddComponent<Text>();
		WiredButton(Child(panel.accountContainer.gameObject, "PurchaseButton"), panel, "PurchaseButtonPressed", null);
		panel.buttons = new Image[0];
		return go;
	}

	// The SDK's location-lock panel: its background (the sprite it loads) and the button to the website.
	static GameObject SdkLocationLockedPanel()
	{
		GameObject go = Engine.NewPrefab("torvaDor Location Locked Panel");
		torvaDor.GUI.LocationLockedPanel panel = go.AddComponent<torvaDor.GUI.LocationLockedPanel>();
		panel.canvas = go.AddComponent<Canvas>();
		panel.backgroundImage = Child(go, "backgroundImage").AddComponent<Image>();
		WiredButton(Child(go, "WebsiteButton"), panel, "LaunchTorvaDorWebsite", null);
		return go;
	}

	// A part of an SDK panel that its tween manager slides or fades.
	static torvaDor.GUI.TweenManager Tween(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<Image>();
		return go.AddComponent<torvaDor.GUI.TweenManager>();
	}

	// A button whose persistent call runs the target's method (with the argument, if any) when it is pressed.
	static Button WiredButton(GameObject go, MonoBehaviour target, string method, string argument)
	{
		Button button = go.AddComponent<Button>();
		PersistentCall call = go.AddComponent<PersistentCall>();
		call.target = target;
		call.method = method;
		call.argument = argument;
		return button;
	}

	static torvaDor.SandboxConfiguration SandboxConfiguration()
	{
		torvaDor.SandboxConfiguration c = new torvaDor.SandboxConfiguration();
		c.APIKey = "sandbox";
		c.SuccessUrl = "https://torvador.example/success";
		c.URLScheme = "endlessrunner";
		c.locationCheck = new torvaDor.LocationCheckConfiguration();
		return c;
	}

	// The player character's prefab: the root with its controller and state machine, and the model with the Animator,
	// the skinned mesh and a ragdoll bone. The intro's release clip sends its events to the model.
	static GameObject CharacterPrefab(string skin)
	{
		GameObject player = Engine.NewPrefab(skin);
		player.tag = "Player";
		GameObject model = Child(player, "Model");
		model.AddComponent<Animator>();
		Child(model, "Mesh").AddComponent<SkinnedMeshRenderer>();
		GameObject bone = Child(model, "Spine");
		bone.AddComponent<BoxCollider>();
		bone.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<CharacterController>();
		player.AddComponent<CharStateMachine>();
		player.AddComponent<CharEffects>();
		player.AddComponent<Character>().model = model;
		Wire(player);
		return player;
	}

	// Clip events of the animations the jobs wait for: the intro's release (the player's model breaks free, then hands
	// the camera back).
	static void RegisterClipEvents()
	{
		Animator.AddClipEvent("release", 0.5f, "OnRelease");
		Animator.AddClipEvent("release", 2.5f, "OnEndReleaseCamera");
	}

	// ---- helpers ----

	// A child object; under a Canvas it is UI, with a RectTransform.
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent.GetComponentInParent<Canvas>() != null)
			go.AddComponent<RectTransform>();
		go.transform.parent = parent.transform;
		return go;
	}

	// A scene button under parent that calls handler when pressed, as the editor wires it (a prefab's buttons take
	// WiredButton, whose call its copies keep).
	static Button NewButton(GameObject parent, string name, UnityEngine.Events.UnityAction handler)
	{
		Button button = Child(parent, name).AddComponent<Button>();
		button.onClick.AddListener(handler);
		return button;
	}

	static GameObject Ui(GameObject canvas, string name, Type component)
	{
		GameObject go = Child(canvas, name);
		Add(go, component);
		return go;
	}

	// A prefab asset with the given components, its serialized references filled.
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Engine.NewPrefab(name);
		foreach (Type t in components)
			Add(go, t);
		Wire(go);
		return go;
	}

	// AddComponent by type, as the editor adds the component a scene names.
	public static Component Add(GameObject go, Type type)
	{
		MethodInfo add = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type);
		return (Component)add.Invoke(go, null);
	}

	static Material NewMaterial(string name)
	{
		GameObject holder = Engine.NewPrefab("Material");
		Material m = holder.AddComponent<MeshRenderer>().material;
		m.name = name;
		UnityEngine.Object.DestroyImmediate(holder);
		return m;
	}

	// Missing art: a blank placeholder.
	static Sprite Blank()
	{
		return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	}

	// A prefab's references: only to its own parts.
	static void Wire(GameObject prefab)
	{
		foreach (MonoBehaviour c in prefab.GetComponentsInChildren<MonoBehaviour>(true))
			Wire(c, null, false, 0);
	}

	// What the editor would have filled in: every empty serialized reference of a game component gets an existing
	// scene object of a game type, else a new child object (under parent when given) named after the field, carrying
	// the field's component, wired in turn; a popup's transition sits on the popup itself. Empty arrays, as Unity
	// deserializes them.
	static void Wire(MonoBehaviour c, Transform parent, bool scene, int depth)
	{
		if (depth > 3)
			return;
		for (Type t = c.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				bool serialized = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), true);
				if (!serialized || f.IsDefined(typeof(HideInInspector), true) || f.GetValue(c) != null)
					continue;
				if (ft.IsArray)
				{
					f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					continue;
				}
				bool reference = ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(MonoBehaviour) && ft != typeof(Behaviour));
				if (!reference || (UnityEngine.Object)f.GetValue(c) != null)
					continue;
				UnityEngine.Object value = null;
				if (typeof(GUI3DTransition).IsAssignableFrom(ft))
				{
					foreach (Component own in c.gameObject.GetComponents<Component>())
						if (ft.IsInstanceOfType(own))
							value = own;
					if (value == null)
						value = Add(c.gameObject, ft);
				}
				else if (scene && ft.Assembly == GameAssembly)
					value = UnityEngine.Object.FindObjectOfType(ft);
				if (value == null)
				{
					GameObject go = Child(parent != null ? parent.gameObject : c.gameObject, f.Name);
					if (ft == typeof(GameObject))
						value = go;
					else if (typeof(Transform).IsAssignableFrom(ft))
						value = ft == typeof(Transform) ? go.transform : Add(go, ft);
					else
						value = Add(go, ft);
					MonoBehaviour added = value as MonoBehaviour;
					if (added != null && ft.Assembly == GameAssembly)
						Wire(added, null, scene, depth + 1);
				}
				f.SetValue(c, value);
			}
		}
	}
}
