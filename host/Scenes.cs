// The two scenes, built from the game's real classes with their scene data, as the engine's loader
// would. Art is a blank placeholder; prefabs lie under one inactive object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetFighter;
using UnityEngine;
using UnityEngine.UI;
using static GameMissionController;
using static JetFighter.GameManager;

public static class Scenes
{
	// In ItemLoader's order, with each upgrade's value at level 0 and its step per level.
	static readonly string[] upgrades = { "Speed", "Turn speed", "Boost", "Fuel", "Armor", "Hp", "Minigun damage", "Rocket damage", "Rockets", "Flares" };
	static readonly float[] firstValues = { 30, 60, 1.5f, 100, 20, 100, 5, 40, 4, 3 };
	static readonly float[] steps = { 2, 5, 0.1f, 10, 5, 10, 1, 10, 1, 1 };
	const int startMoney = 1000;

	public static void Menu()
	{
		var canvas = Obj("Menu");
		Add<GameManager>(canvas, "adsVerisonStartMoney", startMoney, "moneyTexts", new[] { Txt("Money", canvas) }, "panels", new Panel[0]);
		var main = Obj("Main panel", canvas);
		var shop = Obj("Shop panel", canvas);
		var list = Obj("Mission list", canvas);
		var difficulty = Obj("Difficulty panel", canvas);
		var menu = Add<MenuController>(canvas, "loadingPanel", Obj("Loading panel", canvas), "mainPanel", main, "shopPanel", shop,
			"levelsPanel", list, "difficultPanel", difficulty);
		Btn("Shop", main, menu.OpenShop);
		Btn("Missions", main, menu.OpenLevels);
		Btn("Close shop", shop, menu.CloseShop);
		Btn("Play", difficulty, menu.PlayGame);

		var missions = Add<MissionController>(list, "menuController", menu);
		Set(missions, "missions", Enumerable.Range(0, 11).Select(i =>
		{
			var button = Btn("Mission " + i, list, () => missions.SelectMission(i));
			Txt("Label", button).text = i < 10 ? "Mission " + i : "Free flight";
			return Add<MissionButton>(button, "locker", Obj("Locker", button), "starsGroup", Add<StarsGroup>(button, "stars", Objs("Star", button, 3)));
		}).ToArray());

		var itemCamera = Add<ItemCameraController>(Obj("Item camera"), "itemsPoints", Enumerable.Range(0, 6).Select(i => new Vector3(10 * i, 0, 0)).ToArray());
		itemCamera.gameObject.AddComponent<Camera>();
		for (int i = 0; i < 6; i++)
			Add<UI_ItemRotator>(Obj("Plane model " + i, null, new Vector3(10 * i, 0, 0)), "speed", 30f);
		var shopManager = shop.AddComponent<ShopManager>();
		Btn("Next", shop, shopManager.NextItem);
		Btn("Previous", shop, shopManager.PreviousItem);
		Set(shopManager, "itemCameraController", itemCamera, "itemName", Txt("Item name", shop), "itemPrice", Txt("Item price", shop),
			"buyButton", Btn("Buy", shop, shopManager.BuyItem),
			"items", new[] { "Falcon", "Hawk", "Eagle", "Raptor", "Viper", "Phantom" }.Select((name, i) => new ShopManager.Item { name = name, price = 500 * i }).ToArray(),
			"upgradeBars", upgrades.Select((name, i) =>
			{
				var bar = Obj(name, shop);
				var slot = Add<UpgradeSlot>(bar, "nameText", Txt("Name", bar), "priceText", Txt("Price", bar), "levelText", Txt("Level", bar),
					"upgradeButton", Btn("Upgrade " + name, bar, () => shopManager.UpgradeLevelUp(i)));
				return new ShopManager.UpgradeBars { name = name, slot = slot, upgradePrices = Enumerable.Range(0, 10).Select(level => 100 + 25 * level).ToArray() };
			}).ToArray());

		var level = Obj("Level 1", main);
		level.AddComponent<Image>();
		var opened = Objs("Star", level, 3);
		var levelButton = Add<LevelButton>(level, "levelNumber", 1, "textLevelNumber", Txt("Number", level), "spriteButtonOpened", new Sprite(),
			"spriteButtonLocked", new Sprite(), "starsOpened", opened, "starsLocked", Objs("Empty star", level, 3));
		level.AddComponent<Button>().onClick = levelButton.LoadLevel;
		Array.ForEach(opened, star => star.SetActive(false));

		Btn("Next scene", main, Obj("Scene swapper", canvas).AddComponent<SceneSwaper>().NextScene);
		Obj("Cheat GUI").AddComponent<CheatGUI>();
		Obj("Game center").AddComponent<GameCenterInit>();
		Obj("Lanridor menu").AddComponent<LANRIDORMenu>();
		Audio("menu");
		foreach (var panel in new[] { shop, list, difficulty })
			panel.SetActive(false);
	}

	public static void Game()
	{
		var prefabs = Obj("Prefabs");
		prefabs.SetActive(false);
		var little = Obj("Little explosion", prefabs);
		Add<GamePrefabs>(Obj("Game prefabs"), "littleExplode", little, "bigExplode", Obj("Big explosion", prefabs), "firePrefab", Obj("Fire", prefabs));
		var rocket = Obj("Rocket", prefabs);
		Add<RocketScript>(rocket, "explodePrefab", little, "rb", rocket.AddComponent<Rigidbody>(), "turnSpeed", 10f);
		Add<Collider>(rocket, "isTrigger", true, "size", new Vector3(2, 2, 2));
		var fighter = Enemy("Fighter", prefabs, 30, 50, new Vector3(8, 4, 8), null);
		var ship = Enemy("Ship", prefabs, 100, 100, new Vector3(20, 10, 40), rocket);
		var ground = Enemy("Ground unit", prefabs, 60, 60, new Vector3(6, 4, 6), rocket);

		var canvas = Obj("Game");
		var manager = Add<GameManager>(canvas, "adsVerisonStartMoney", startMoney, "moneyTexts", new[] { Txt("Money", canvas) }, "missionRewardMultiplier", 1.5f);
		manager.panels = Enum.GetValues<GameState>().Select(state => new Panel { state = state, gameObjects = new[] { Obj(state + " panel", canvas) } }).ToArray();
		GameObject PanelOf(GameState state) => manager.panels[(int)state].gameObjects[0];

		var center = new Vector3(0, 100, 200);
		var plane = Obj("Player", null, new Vector3(0, 100, 0));
		plane.tag = "Player";
		var player = plane.AddComponent<Player>();
		Add<Collider>(plane, "size", new Vector3(8, 4, 8));
		var movement = Add<PlayerMovement>(plane, "player", player, "rb", plane.AddComponent<Rigidbody>(), "levelPosition", center);
		var weapons = Add<WeaponController>(plane, "rocketPrefab", rocket);
		var flares = plane.AddComponent<AntiRocketMissile>();
		Set(player, "playerMovement", movement, "health", Add<PlayerHealth>(plane, "player", player), "weaponController", weapons,
			"antiRocketSystem", flares, "fuel", Bar("Fuel", canvas), "hp", Bar("Hp", canvas), "armor", Bar("Armor", canvas));
		Obj("Camera", plane, new Vector3(0, 5, -20)).AddComponent<Camera>();
		Add<ItemLoader>(Obj("Item loader"), "player", player, "newRenderers", new[] { plane.AddComponent<MeshRenderer>() },
			"skinMaterials", Enumerable.Range(0, 6).Select(i => new ItemLoader.SkinMaterials { materials = new[] { new Material { name = "Skin " + i } } }).ToArray(),
			"upgrades", upgrades.Select((name, i) => new ItemLoader.UpgradeParametres { Name = name, lvlValues = Enumerable.Range(0, 11).Select(level => firstValues[i] + steps[i] * level).ToArray() }).ToArray());

		var hud = PanelOf(GameState.Game);
		Btn("Pause", hud, manager.PauseGame);
		Btn("Fire", hud, weapons.StartShooting);
		Btn("Fire off", hud, weapons.StopShooting);
		Btn("Rocket", hud, weapons.LaunchRocket);
		Btn("Flares", hud, flares.LaunchFlares);
		Btn("Boost", hud, movement.SpeedUp);
		Btn("Boost off", hud, movement.NormalSpeed);
		var pause = PanelOf(GameState.Pause);
		Btn("Resume", pause, manager.ResumeGame);
		Btn("Restart", pause, manager.RestartLevel);
		Btn("Main menu", pause, manager.MainMenu);
		Btn("Shop", pause, manager.OpenShop);
		Btn("Clear saves", pause, manager.ClearPrefs);
		Btn("Resume", PanelOf(GameState.Win), manager.ResumeGame);
		Btn("Restart", PanelOf(GameState.Lose), manager.RestartLevel);
		foreach (var state in new[] { GameState.Win, GameState.Lose })
			Btn("Main menu", PanelOf(state), manager.MainMenu);
		foreach (var state in new[] { GameState.Tutorial, GameState.Shop, GameState.Levels, GameState.Map })
			Btn("Back", PanelOf(state), manager.ResumeGame);
		foreach (var panel in manager.panels)
			panel.gameObjects[0].SetActive(panel.state == GameState.Game);

		var block = Obj("Level block", null, center);
		Add<Collider>(block, "isTrigger", true, "size", new Vector3(1000, 400, 1000));
		block.AddComponent<LevelBlock>();
		var waypoints = Obj("Waypoints");
		Add<WaypointsController>(waypoints,
			"flyingWaypoints", Points("Flying waypoints", waypoints, new Vector3(0, 100, 250), new Vector3(3, 100, 300), new Vector3(-3, 100, 350)),
			"shipWaypoints", Points("Ship waypoints", waypoints, new Vector3(-150, 0, 400), new Vector3(150, 0, 450), new Vector3(0, 0, 550), new Vector3(-100, 0, 600)));
		var islands = Obj("Islands");
		var islandPoints = Points("Island waypoints", islands, new Vector3(-250, 0, -150), new Vector3(250, 0, -150), new Vector3(-200, 0, 150),
			new Vector3(200, 0, 150), new Vector3(0, 0, 200)).transform;
		islandPoints.localPosition = new Vector3(0, 0, 550);
		var islandGenerator = Add<IslandGenerator>(islands, "minIslandsCount", 2, "maxIslandsCount", 3, "islandWaypointsRoot", islandPoints, "islands", new[]
		{
			Points("Island", prefabs, new Vector3(-20, 2, 0), new Vector3(20, 2, 0), new Vector3(0, 2, 20)).gameObject,
			Points("Atoll", prefabs, new Vector3(-10, 2, -10), new Vector3(10, 2, 10)).gameObject,
		});

		var icon = Obj("Target icon");
		var iconTransform = icon.AddComponent<RectTransform>();
		iconTransform.rect = new Rect { width = 64, height = 64 };
		iconTransform.parent = canvas.transform;
		icon.AddComponent<Image>();
		Add<GameMissionController>(Obj("Mission controller"), "canvas", canvas.AddComponent<Canvas>(), "islandGenerator", islandGenerator,
			"missionInfoText", Txt("Mission info", canvas), "fighterForFreeMode", fighter, "targets", new List<Bot>(), "missionTargetIcon", iconTransform,
			"missions", Enumerable.Range(0, 11).Select(i => Mission(i, fighter, ship, ground)).ToArray());
		Audio("game");
		Obj("Free mode ad").AddComponent<FreeModeIntervalAd>();
	}

	// Missions 0 to 9 grow with their index; free flight (10) has a mix.
	static MissionTargets Mission(int id, GameObject fighter, GameObject ship, GameObject ground)
	{
		int fighters = id < 10 ? 1 + id / 3 : 2, ships = id < 10 ? (id + 2) / 3 : 1, units = id < 10 ? (id + 1) / 3 : 1;
		Enemie Enemies(GameObject prefab, int count, BotType type) => new Enemie { prefab = prefab, count = count, isTargetOfMission = true, myType = type };
		return new MissionTargets
		{
			missionDescription = $"Destroy {fighters} fighters, {ships} ships and {units} ground units",
			enemiesList = new[] { Enemies(fighter, fighters, BotType.Airplane), Enemies(ship, ships, BotType.Ship), Enemies(ground, units, BotType.Grounded) },
		};
	}

	static GameObject Enemy(string name, GameObject prefabs, int hp, int reward, Vector3 size, GameObject rocket)
	{
		var enemy = Obj(name, prefabs);
		enemy.tag = "Enemy";
		Add<Bot>(enemy, "hp", hp, "reward", reward);
		Add<Collider>(enemy, "size", size);
		if (rocket != null)
		{
			// The turret faces back, toward where the plane comes from.
			var turret = Obj("Turret", enemy);
			turret.transform.localRotation = Quaternion.Euler(0, 180, 0);
			Add<RocketTurret>(turret, "rocketPrefab", rocket);
		}
		return enemy;
	}

	static WaypointContainer Points(string name, GameObject parent, params Vector3[] points)
	{
		var container = Obj(name, parent);
		for (int i = 0; i < points.Length; i++)
			Obj("Point " + i, container, points[i]);
		return container.AddComponent<WaypointContainer>();
	}

	static Stat Bar(string name, GameObject parent)
	{
		var bar = Obj(name, parent);
		bar.AddComponent<Image>();
		return bar.AddComponent<Stat>();
	}

	static void Audio(string music)
	{
		var audio = Obj("Audio");
		Add<AudioManager>(audio, "clips", new[] { "menu", "game", "explode", "rocketExplode" }.Select(clip => new AudioClip { name = clip }).ToArray(),
			"soundSource", audio.AddComponent<AudioSource>(), "musicSource", audio.AddComponent<AudioSource>());
		Add<MusicActivator>(audio, "musicName", music);
	}

	static GameObject Obj(string name, GameObject parent = null, Vector3 position = default)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = position;
		return o;
	}

	static GameObject[] Objs(string name, GameObject parent, int count) => Enumerable.Range(0, count).Select(i => Obj(name + " " + i, parent)).ToArray();

	static GameObject Btn(string name, GameObject parent, Action onClick)
	{
		var button = Obj(name, parent);
		button.AddComponent<Button>().onClick = onClick;
		return button;
	}

	static Text Txt(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

	static T Add<T>(GameObject o, params object[] fields) where T : Component, new() => Set(o.AddComponent<T>(), fields);

	// Sets scene data, private [SerializeField] fields included, as the engine's loader does.
	static T Set<T>(T target, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2)
		{
			FieldInfo field = null;
			for (var type = target.GetType(); field == null; type = type.BaseType)
				field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			field.SetValue(target, fields[i + 1]);
		}
		return target;
	}
}
