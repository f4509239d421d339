/*
 * Drives the game end to end through text commands passed to Host.Execute, such as "tap Shop",
 * "run 50" and "axis Horizontal 1", and through direct calls to Engine.Frame. Assertions then
 * check which objects are active, what the PlayerPrefs saves hold, Time.timeScale, and the console
 * lines that sounds and ads print. The constructor gives each test a fresh start: a new console
 * writer, wiped saves, a time scale of 1 and centred axes, then a new boot. Tests run one at a
 * time because the engine's object list, PlayerPrefs, Time and Console are static state that all
 * tests share.
 */
using System;
using System.IO;
using System.Linq;
using JetFighter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as a player runs it: the host's scenes, its taps, the joystick and frames.
public class GameTests
{
	/// <summary>
	/// Receives every console line written during one test, so the "[sound] name volume" lines from
	/// AudioSource and any "[ad] ..." lines can be checked with Contains.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Console.SetOut is process-wide, so a new writer for each test keeps an earlier test's
		// lines out of these assertions.
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		CrossPlatformInputManager.SetAxis("Horizontal", 0);
		CrossPlatformInputManager.SetAxis("Vertical", 0);
		// Booting comes last, so nothing a previous test saved, paused or steered is still in
		// place when it runs.
		Host.Boot();
	}

	static void Do(params string[] commands) => Array.ForEach(commands, Host.Execute);

	/// <summary>
	/// The condition is checked before each frame, so no frame runs if it already holds. After
	/// maxFrames the loop stops without failing, and the assertion that follows reports the
	/// timeout.
	/// </summary>
	static void RunUntil(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			Engine.Frame();
	}

	/// <summary>
	/// Only active objects match, and parent compares only the direct parent's name. When nothing
	/// matches, the result is null, so TextOf and Fill throw on a hidden object instead of
	/// returning a value.
	/// </summary>
	static GameObject Find(string name, string parent = null) =>
		Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && (parent == null || o.transform.parent?.gameObject.name == parent));

	static bool Shown(string name, string parent = null) => Find(name, parent) != null;
	static string TextOf(string name, string parent = null) => Find(name, parent).GetComponent<Text>().text;
	static float Fill(string name) => Find(name).GetComponent<Image>().fillAmount;
	static int Money => int.Parse(TextOf("Money"));
	/// <summary>
	/// Unlike Find, this counts matching objects whether or not they are active.
	/// </summary>
	static int Count(string name) => Engine.objects.Count(o => o.name == name);

	// Starts a mission as the saves would have it after the previous win and the tutorial.
	static void Play(int mission)
	{
		// Setting "mission"+N to 1 unlocks that mission, and setting Tutorial to 1 skips the
		// tutorial panel. Without it, Play shows the tutorial and leaves Time.timeScale at 0, as
		// the game-states test shows.
		PlayerPrefs.SetInt("mission" + mission, 1);
		PlayerPrefs.SetInt("Tutorial", 1);
		Do("tap Missions", "tap Mission " + mission, "tap Play");
	}

	static void Win()
	{
		// Waits at most 300 frames for the Win panel. The tests that call this rely on one rocket
		// bringing down what the mission needs.
		Do("tap Rocket");
		RunUntil(() => Shown("Win panel"), 300);
	}

	[Fact]
	public void StartHidesTheLoadingOverlayOnceTheAdSdkHasLoadedAndPlaysMenuMusic()
	{
		Assert.False(Shown("Loading panel"));
		Assert.True(Shown("Main panel"));
		Assert.Contains("[sound] menu 0.5", output.ToString());
	}

	[Fact]
	public void MenuOpensAndClosesTheShopThenTheMissionListTheDifficultyAndPlay()
	{
		Do("tap Shop");
		Assert.True(Shown("Shop panel"));
		Assert.False(Shown("Main panel"));
		Do("tap Close shop", "tap Missions");
		Assert.True(Shown("Main panel"));
		Assert.True(Shown("Mission list"));
		Do("tap Mission 0");
		Assert.True(Shown("Difficulty panel"));
		Assert.False(Shown("Mission list"));
		Do("tap Play");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void MissionListLocksMissionsNotYetOpenShowsStarsAndSavesTheChoice()
	{
		// Only mission3 is unlocked, so Mission 4 stays locked. A saved difficulty of 2 shows Star
		// 1 but not Star 2.
		PlayerPrefs.SetInt("mission3", 1);
		PlayerPrefs.SetInt("3difficult", 2);
		Do("tap Missions");
		Assert.False(Shown("Locker", "Mission 3"));
		Assert.True(Shown("Star 1", "Mission 3"));
		Assert.False(Shown("Star 2", "Mission 3"));
		Assert.True(Shown("Locker", "Mission 4"));
		Assert.False(Shown("Label", "Mission 4"));
		Do("tap Mission 4");
		// A locked mission cannot be tapped: the host prints that no such button exists, and no
		// choice is saved.
		Assert.Contains("No button \"Mission 4\"", output.ToString());
		Do("tap Mission 3");
		Assert.Equal(3, PlayerPrefs.GetInt("selectedMission"));
		Assert.True(Shown("Difficulty panel"));
	}

	[Fact]
	public void ShopBrowsesWithWrapAroundSelectsOwnedPlanesAndBuysOnlyWithEnoughCoins()
	{
		// From the first plane, Previous wraps to the last one, Phantom. Buying it fails and money
		// stays at 1000; Next then wraps back to Falcon, which is already owned, so Buy is hidden.
		Do("tap Shop", "tap Previous");
		Assert.Equal("Phantom", TextOf("Item name"));
		Do("tap Buy");
		Assert.Equal(1000, Money);
		Assert.True(Shown("Buy"));
		Do("tap Next");
		Assert.Equal("Falcon", TextOf("Item name"));
		Assert.False(Shown("Buy"));
		// The second plane costs 500, so 1000 becomes 500, and it is saved both as bought and as
		// selected.
		Do("tap Next", "tap Buy");
		Assert.Equal(500, Money);
		Assert.Equal(1, PlayerPrefs.GetInt("ItemBuyed1"));
		Assert.Equal(1, PlayerPrefs.GetInt("selectedItem"));
		Assert.False(Shown("Buy"));
		Assert.Equal("(10.0, 0.0, -3.3)", Find("Item camera").transform.position.ToString());
		float turned = Find("Plane model 1").transform.eulerAngles.y;
		Do("run 50");
		// Precision 1 compares the turn rounded to one decimal, so 50 frames must turn the model
		// by about 30 degrees.
		Assert.Equal(30, Find("Plane model 1").transform.eulerAngles.y - turned, 1);
	}

	[Fact]
	public void UpgradeRaisesTheLevelForItsPriceAndItsSlotShowsIt()
	{
		Do("tap Shop", "tap Upgrade Speed");
		// The first Speed level costs 100, taking 1000 to 900, and the slot then shows 125 as the
		// next price.
		Assert.Equal(900, Money);
		Assert.Equal(1, PlayerPrefs.GetInt("Upgrade0"));
		Assert.Equal("Speed", TextOf("Name", "Speed"));
		Assert.Equal("125", TextOf("Price", "Speed"));
		Assert.Equal("1", TextOf("Level", "Speed"));
	}

	[Fact]
	public void UpgradeStopsAtTheMaximumLevelAndNeedsEnoughCoins()
	{
		PlayerPrefs.SetInt("Upgrade0", 9);
		PlayerPrefs.SetInt("Upgrade1", 9);
		PlayerPrefs.SetInt("money", 400);
		// The saves are changed after the constructor's boot, so the game is booted again to read
		// them.
		Host.Boot();
		Do("tap Shop", "tap Upgrade Speed");
		Assert.Equal("10", TextOf("Level", "Speed"));
		Assert.False(Shown("Upgrade Speed"));
		Do("tap Upgrade Turn speed");
		// The 400 coins pay for Speed going from 9 to 10 and leave 75. That is too little for Turn
		// speed, whose level stays at 9.
		Assert.Equal(75, Money);
		Assert.Equal("9", TextOf("Level", "Turn speed"));
	}

	[Fact]
	public void GameScenePutsTheSelectedSkinAndTheSavedUpgradeLevelsOnThePlane()
	{
		PlayerPrefs.SetInt("selectedItem", 2);
		// Slot i gets level i, so each stat asserted below comes from a different upgrade level.
		for (int i = 0; i < 10; i++)
			PlayerPrefs.SetInt("Upgrade" + i, i);
		Play(0);
		var player = Player.instance;
		Assert.Equal("Skin 2", player.GetComponent<MeshRenderer>().materials[0].name);
		Assert.Equal(30, player.playerMovement.speed);
		Assert.Equal(130, player.fuel.maxValue);
		Assert.Equal(40, player.health.armorNow);
		Assert.Equal(150, player.health.hpNow);
		Assert.Equal(12, player.weaponController.rocketsCount);
		Assert.Equal(12, player.antiRocketSystem.flaresCount);
	}

	[Fact]
	public void PlaneBanksYawsPitchesBoostsOnFuelAndIsTurnedBackAtTheEdge()
	{
		Play(0);
		var plane = Player.instance.transform;
		Do("axis Horizontal 1", "run 10");
		Assert.InRange(plane.eulerAngles.y, 10, 14);
		// Euler angles wrap into 0–360, so a bank of 10 to 30 degrees to the right reads as 330 to
		// 350.
		Assert.InRange(plane.eulerAngles.z, 330, 350);
		Do("axis Horizontal 0", "axis Vertical 1", "run 40", "axis Vertical 0");
		Assert.InRange(plane.eulerAngles.x, 300, 320);
		var from = plane.position;
		Do("tap Boost", "run 49");
		// 49 boosted frames cover 45 units, rounded to a whole number. The same 50 frames at
		// normal speed cover only 29 to 30.1.
		Assert.Equal(45, (plane.position - from).magnitude, 0);
		Assert.True(Fill("Fuel") < 1);
		Do("tap Boost off");
		RunUntil(() => plane.position.y > 300, 1000);
		Do("run 100");
		// After climbing past 300 units, the plane has been turned to point downward within 100
		// frames.
		Assert.True(plane.forward.y < 0);
	}

	[Fact]
	public void BoostEndsOnAnEmptyTankAndNeedsFuelLeftToStart()
	{
		Play(0);
		var plane = Player.instance.transform;
		Do("axis Horizontal 0.2", "tap Boost", "run 1000");
		Assert.Equal(0, Fill("Fuel"));
		var from = plane.position;
		Do("run 50");
		Assert.InRange((plane.position - from).magnitude, 29, 30.1f);
		// With an empty tank, tapping Boost again has no effect, so the next 50 frames still cover
		// normal-speed distance.
		Do("tap Boost off", "tap Boost");
		from = plane.position;
		Do("run 50");
		Assert.InRange((plane.position - from).magnitude, 29, 30.1f);
	}

	[Fact]
	public void AnyCrashDestroysThePlaneAndLosesTheGame()
	{
		Play(0);
		Do("run 700");
		Assert.Contains("[sound] explode 1", output.ToString());
		Assert.True(Shown("Lose panel"));
	}

	[Fact]
	public void TurretRocketsHitArmorFirstThenHpAndAtZeroHpThePlaneExplodesAndTheGameIsLost()
	{
		Play(2);
		Do("tap Rocket");
		var health = Player.instance.health;
		RunUntil(() => health.armorNow < 20, 1000);
		// The first turret rocket takes armor from 20 to 10, which shows as a 0.5 fill. Then
		// Damage(15) uses up the last 10 armor, and the remaining 5 take hp from 100 to 95.
		Assert.Equal(10, health.armorNow);
		Assert.Equal(0.5f, Fill("Armor"));
		Assert.Equal(1, Fill("Hp"));
		health.Damage(15);
		Assert.Equal(95, health.hpNow);
		Assert.Equal(0, Fill("Armor"));
		// 95 damage takes hp to 0. The plane explodes, the lose panel opens and the game stops at
		// a time scale of 0.
		health.Damage(95);
		Do("run 20");
		Assert.True(Shown("Lose panel"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void FlaresDivertTheNearestRocketWhichFliesStraightAndExplodesAfterOneSecond()
	{
		Play(2);
		Do("tap Rocket");
		// Waits for a kill to pay out and then for a turret rocket to exist, so the flare has a
		// rocket to divert.
		RunUntil(() => Money > 1000, 300);
		RunUntil(() => UnityEngine.Object.FindObjectsOfType<RocketScript>().Length > 0, 1000);
		var rocket = UnityEngine.Object.FindObjectsOfType<RocketScript>()[0];
		Do("tap Flares");
		var heading = rocket.transform.forward.ToString();
		Do("run 40");
		// A diverted rocket no longer steers: its heading string is unchanged after 40 frames, and
		// within 10 more frames it is destroyed and compares equal to null.
		Assert.Equal(heading, rocket.transform.forward.ToString());
		Do("run 10");
		Assert.True(rocket == null);
		Assert.Equal(2, Player.instance.antiRocketSystem.flaresCount);
	}

	[Fact]
	public void MinigunAndRocketsBringBotsDownAndEachKillPaysWithTheMissionMultiplier()
	{
		Play(1);
		Do("tap Fire", "run 40", "tap Fire off");
		// The minigun kill takes money from 1000 to 1075, and the rocket kills then bring it to
		// 1225.
		Assert.Equal(1075, Money);
		Assert.Equal(1, Count("Ship(Clone)"));
		Do("tap Rocket", "tap Rocket", "tap Rocket");
		RunUntil(() => Count("Ship(Clone)") == 0, 500);
		Assert.Equal(1225, Money);
		Assert.Equal(1, Player.instance.weaponController.rocketsCount);
	}

	[Fact]
	public void MissionShowsItsTextPointsTheMarkerAtTheTargetAndIsWonWhenTheTargetsAreDown()
	{
		Play(0);
		Assert.Equal("Destroy 1 fighters, 0 ships and 0 ground units", TextOf("Mission info"));
		var target = GameMissionController.instance.targets[0].transform.position;
		var onScreen = Camera.main.WorldToScreenPoint(target);
		// The marker sits at the target's screen point with depth dropped to 0.
		Assert.Equal(new Vector3(onScreen.x, onScreen.y, 0).ToString(), Find("Target icon").transform.position.ToString());
		Do("run 150");
		Assert.False(Shown("Mission info"));
		Win();
		Assert.Equal(1, PlayerPrefs.GetInt("mission1"));
		// Winning mission 0 unlocks mission 1 and records a difficulty of 1 for mission 0.
		Assert.Equal(1, PlayerPrefs.GetInt("0difficult"));
		Assert.False(Shown("Target icon"));
		Assert.Contains("You win Mission!", output.ToString());
	}

	[Fact]
	public void MissionSpawnsFightersOnFlyingPointsShipsOnShipPointsInOrderAndGroundUnitsOnIslands()
	{
		Play(5);
		var bots = UnityEngine.Object.FindObjectsOfType<Bot>();
		Assert.Equal(6, GameMissionController.instance.targets.Count);
		Assert.Equal(2, bots.Count(b => b.gameObject.name == "Fighter(Clone)" && b.transform.position.y == 100));
		// Ships are checked in spawn order, each on its own ship point at sea level. Fighters are
		// at height 100 and ground units at height 2.
		Assert.Equal(new[] { "(-150.0, 0.0, 400.0)", "(150.0, 0.0, 450.0)" }, bots.Where(b => b.gameObject.name == "Ship(Clone)").Select(b => b.transform.position.ToString()));
		Assert.Equal(2, bots.Count(b => b.gameObject.name == "Ground unit(Clone)" && b.transform.position.y == 2));
	}

	[Fact]
	public void MissionStarsStopAtTwoWins()
	{
		for (int i = 0; i < 3; i++)
		{
			Play(0);
			Win();
			Do("tap Main menu");
		}
		// Three wins leave the saved difficulty at 2, not 3.
		Assert.Equal(2, PlayerPrefs.GetInt("0difficult"));
		Do("tap Missions");
		Assert.True(Shown("Star 1", "Mission 0"));
		Assert.False(Shown("Star 2", "Mission 0"));
	}

	[Fact]
	public void FreeFlightHasNoMarkerBringsAFighterForEachKillPaysWithoutMultiplierAndShowsAnAdEvery150Seconds()
	{
		Play(10);
		Assert.False(Shown("Target icon"));
		Assert.Equal(2, Count("Fighter(Clone)"));
		Do("axis Horizontal 0.2", "tap Rocket");
		RunUntil(() => Money > 1000, 300);
		Do("run 1");
		// Free flight pays 50 per kill with no multiplier, so one or two kills give 1050 or 1100.
		Assert.Contains(Money, new[] { 1050, 1100 });
		Assert.Equal(2, Count("Fighter(Clone)"));
		Assert.DoesNotContain("[ad] freeInterval", output.ToString());
		// The test takes 7500 frames as 150 seconds, 50 frames a second, which is enough for the
		// interval ad.
		Do("run 7500");
		Assert.Contains("[ad] freeInterval", output.ToString());
	}

	[Fact]
	public void GameStatesTutorialOncePauseShopResumeRestartWinClearSavesAndMainMenu()
	{
		// No Tutorial save exists here, so the first Play opens the tutorial and pauses the game.
		Do("tap Missions", "tap Mission 0", "tap Play");
		Assert.True(Shown("Tutorial panel"));
		Assert.Equal(0, Time.timeScale);
		Do("tap Back", "tap Pause");
		Assert.True(Shown("Pause panel"));
		Assert.Equal(0, Time.timeScale);
		Do("tap Shop");
		Assert.True(Shown("Shop panel"));
		Do("tap Back");
		Assert.True(Shown("Game panel"));
		Assert.Equal(1, Time.timeScale);
		Do("tap Pause", "tap Restart");
		Assert.True(Shown("Game panel"));
		Win();
		// After a win, Resume goes to the levels panel.
		Do("tap Resume");
		Assert.True(Shown("Levels panel"));
		// Clear saves wipes the mission unlocks and the Tutorial flag, so the tutorial appears
		// again.
		Do("tap Back", "tap Pause", "tap Clear saves");
		Assert.Equal(0, PlayerPrefs.GetInt("mission1"));
		Assert.True(Shown("Tutorial panel"));
		Do("tap Back", "tap Pause", "tap Main menu");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void LevelButtonShowsLockedOrItsStarsAndLoadsTheGameScene()
	{
		var level = Find("Level 1").GetComponent<LevelButton>();
		level.SetStars(2);
		Assert.True(Shown("Star 1", "Level 1"));
		Assert.False(Shown("Star 2", "Level 1"));
		Assert.Equal("1", TextOf("Number"));
		Do("tap Level 1");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		// Tapping a level saves its number as levelCurrent and loads the Game scene.
		Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
		Host.Boot();
		// -1 marks the level as locked: no stars, an empty number, and a tap leaves scene 0
		// loaded.
		Find("Level 1").GetComponent<LevelButton>().SetStars(-1);
		Assert.False(Shown("Empty star 0"));
		Assert.Equal("", TextOf("Number"));
		Do("tap Level 1");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void SceneSwapperLoadsTheNextSceneAndAfterTheLastOneSceneZero()
	{
		Do("tap Next scene");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		var swapper = new GameObject("Scene swapper").AddComponent<SceneSwaper>();
		Do("run 1");
		swapper.NextScene();
		Do("run 1");
		// After the last scene, NextScene wraps back to build index 0.
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void EachSceneHasItsMusicAndFightsTheirSounds()
	{
		Play(0);
		Win();
		var log = output.ToString();
		Assert.Contains("[sound] menu 0.5", log);
		Assert.Contains("[sound] game 0.5", log);
		Assert.Contains("[sound] rocketExplode 1", log);
		Assert.Contains("[sound] explode 1", log);
	}

	[Fact]
	public void LevelBalanceReadsAsColouredText()
	{
		// Every field value is wrapped in a yellow color tag, after a green "Level" label.
		Assert.Equal("<color=green>Level</color> index:<color=yellow>2</color> speed:<color=yellow>1.5</color> time:<color=yellow>60</color> score:<color=yellow>300</color>",
			new LevelBalance { index = 2, speed = 1.5f, time = 60, score = 300 }.ToString());
	}

	[Fact]
	public void CheatGuiRemovesItselfTheInertPartsStayAndAKillLeavesGamePrefabsExplosions()
	{
		// On boot the cheat GUI has already removed itself, while the other menu objects stay
		// active.
		Assert.False(Shown("Cheat GUI"));
		Assert.True(Shown("Game center"));
		Assert.True(Shown("Lanridor menu"));
		Play(0);
		Win();
		// The bot that was shot down leaves both explosion clones active after the win.
		Assert.True(Shown("Big explosion(Clone)"));
		Assert.True(Shown("Little explosion(Clone)"));
	}
}
