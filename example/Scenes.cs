// The editor's two scenes, built in code: the menu (0) and the game (1), every component placed and
// its inspector fields set as the game uses them. Art is blank: plain objects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
	public static void Register()
	{
		Host.Scene(0, Menu);
		Host.Scene(1, Game);
	}

	// What a tap on a visible button does.
	public static void Tap(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();

	static GameObject Obj(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, 0, z);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() => Obj(name, parent: parent).AddComponent<T>();

	static Button Button(string name, GameObject parent, Action click = null)
	{
		Button button = Add<Button>(name, parent);
		if (click != null) button.onClick.AddListener(click);
		return button;
	}

	static GameObject Prefab(GameObject g)
	{
		Host.Prefab(g);
		return g;
	}

	static GameController Controller(bool isInMenu)
	{
		GameController gc = Obj("GameController").AddComponent<GameController>();
		gc.isInMenu = isInMenu;
		gc.challenges = new[] {
			new Challenge { name = "Run 30 meters", difficulty = 0, neededDistance = 30 },
			new Challenge { name = "Survive 20 seconds", difficulty = 0, neededTime = 20 },
			new Challenge { name = "Take down a police car", difficulty = 1, neededChasers = 1 },
			new Challenge { name = "Run 300 meters", difficulty = 2, neededDistance = 300 },
			new Challenge { name = "Run 100 meters", difficulty = 1, neededDistance = 100 },
		};
		return gc;
	}

	static void Menu()
	{
		Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		GameController gc = Controller(true);
		GameObject canvas = Obj("Canvas");
		GameObject rateWindow = Obj("Rate window", parent: canvas);
		AnalyticsMenuManager analytics = canvas.AddComponent<AnalyticsMenuManager>();
		analytics.PlayGameMM = Button("Play", canvas, () => gc._LoadScene(1));
		analytics.RateGameMM = Button("Rate", canvas, () => rateWindow.SetActive(true));
		analytics.MoreAppsMM = Button("More games", canvas);
		analytics.CloseShopMM = Button("Close shop", canvas);
		analytics.CrossPromoMM = Button("Crosspromo", canvas);
		analytics.YoutubeMM = Button("Youtube", canvas);

		RateAs rate = rateWindow.AddComponent<RateAs>();
		// Star i, lit or not, rates the game at i.
		Func<int, GameObject> star = i => Button("Star " + i, rateWindow, () => rate.RateAsButton(i)).gameObject;
		rate.starsOn = Enumerable.Range(1, 5).Select(star).ToArray();
		rate.starsOff = Enumerable.Range(1, 5).Select(star).ToArray();
		Array.ForEach(rate.starsOn, s => s.SetActive(false));
		ShowHide showHide = canvas.AddComponent<ShowHide>();
		showHide.menu = new[] { rateWindow };
		showHide.btns = new[] { Button("Back", canvas, () => rateWindow.SetActive(false)).gameObject };
		rateWindow.SetActive(false);

		Resizer resizer = canvas.AddComponent<Resizer>();
		resizer.btn = new[] { analytics.PlayGameMM.gameObject, analytics.RateGameMM.gameObject };
		resizer.btn[0].transform.position = new Vector3(300, 0, 0);
		GBNHZShowCarrier carrier = canvas.AddComponent<GBNHZShowCarrier>();
		carrier.youtubeButtons = new[] { analytics.YoutubeMM.gameObject };
		carrier.crosspromoButtons = new[] { analytics.CrossPromoMM.gameObject };
		carrier.rewardButtons = new[] { Button("Free coins", canvas).gameObject };
		carrier.policyButton = Button("Policy", canvas).gameObject;
	}

	static void Game()
	{
		GameController gc = Controller(false);
		GameObject player = Obj("player", tag: "Player");
		player.AddComponent<CharacterController>().radius = 1;
		gc.pl = player.AddComponent<playerController>();
		GameObject cam = Obj("Main Camera", 0, -30, tag: "MainCamera");
		cam.AddComponent<Camera>().farClipPlane = 150;
		cam.AddComponent<FollowIzometr>().target = player.transform;
		gc.soundSouce = cam.AddComponent<AudioSource>();
		gc.soundClip = new[] { "tap", "coin", "rocket" }.Select(n => new AudioClip { name = n }).ToArray();

		GameObject canvas = Obj("Canvas");
		gc.wndGame = Obj("Game window", parent: canvas);
		gc.wndLose = Obj("Lose window", parent: canvas);
		gc.tutorScreen = Obj("Tutorial", parent: canvas);
		Button("Tutorial OK", gc.tutorScreen, () => { gc.tutorScreen.SetActive(false); gc._Pause(1); });
		gc.moneyTexts = new[] { Add<Text>("Money", gc.wndGame), Add<Text>("Lose money", gc.wndLose) };
		gc.scoreText = Add<Text>("Score", gc.wndGame);
		gc.txtLoseInfo = Add<Text>("Lose info", gc.wndLose);
		gc.txtLoseGained = Add<Text>("Lose gained", gc.wndLose);
		Add<InputAxisScrollbar>("Scrollbar", gc.wndGame).axis = "Horizontal";
		UIController ui = canvas.AddComponent<UIController>();
		ui.challengeTexts = Enumerable.Range(0, 3).Select(i => Add<Text>("Challenge " + i, gc.wndLose)).ToArray();
		ui.challengeButtons = Enumerable.Range(0, 3).Select(i => Button("Collect challenge " + i, gc.wndLose, () => gc.CompleteChallenge(i)).gameObject).ToArray();

		AnalyticsGameManager analytics = canvas.AddComponent<AnalyticsGameManager>();
		analytics.ShopOpenButton = Button("Shop", gc.wndGame, gc._LoadShop);
		analytics.ReplayPM = Button("Replay", gc.wndGame, () => gc._LoadScene(1));
		analytics.ReplayGO = Button("Replay lose", gc.wndLose, () => gc._LoadScene(1));
		analytics.RessurectionForReward = Button("Resurrect for video", gc.wndLose, gc.Resurection);
		canvas.AddComponent<CatchReward>().rewardButtonDissapear = analytics.RessurectionForReward.gameObject;
		Button("Pause", gc.wndGame, () => gc._Pause(0));
		Button("Collect", gc.wndLose, () => { gc.AddGainedMoney(); gc._Save(); gc._LoadScene(0); });
		GameObject resume = Button("Resume for 99", gc.wndLose).gameObject;
		resume.GetComponent<Button>().onClick.AddListener(() => gc._Resume(resume));
		gc.wndLose.SetActive(false);
		gc.tutorScreen.SetActive(false);

		// The city: two block prefabs that fill each other's neighbours, and the block the run starts on.
		GameObject passive = Prefab(Obj("Passive car"));
		passive.AddComponent<aiPasiveCar>();
		GameObject bot = Prefab(Police("Police bot", 0, 0));
		GenerationBlock a = Block("Block A", passive, bot), b = Block("Block B", passive, bot);
		Prefab(a.transform.parent.gameObject);
		Prefab(b.transform.parent.gameObject);
		a.Blocks = new[] { b.transform.parent.gameObject };
		b.Blocks = new[] { a.transform.parent.gameObject };
		Block("City block", passive, bot).Blocks = new[] { a.transform.parent.gameObject, b.transform.parent.gameObject };

		GameObject chick = Prefab(Obj("Chick"));
		chick.AddComponent<Collider>();
		chick.AddComponent<NavMeshAgent>().speed = 12;
		Chick cub = chick.AddComponent<Chick>();
		cub.attackDamage = new float[3];
		cub.stageTime = new float[2];
		cub.firstStage = Models(chick, "Cub");
		cub.secondStage = Models(chick, "Young");
		cub.thirdStage = Models(chick, "Adult");
		GameObject egg = Obj("Egg", 6.4f, 0);
		egg.AddComponent<Collider>().radius = 6;
		Egg hatch = egg.AddComponent<Egg>();
		hatch.progressBar = Add<Image>("Egg progress", egg);
		hatch.chickPrefab = chick;

		GameObject[] wps = { Obj("WP 1", -20, 60, tag: "WP"), Obj("WP 2", 20, 60, tag: "WP"), Obj("WP 3", 20, 100, tag: "WP"), Obj("WP 4", -20, 100, tag: "WP") };
		for (int i = 0; i < wps.Length; i++) wps[i].AddComponent<AwalableWps>().nextPoints = new[] { wps[(i + 1) % wps.Length].transform };
		GameObject car = Obj("Traffic car", -20, 62);
		car.AddComponent<Collider>().radius = 2;
		car.AddComponent<NavMeshAgent>().speed = 8;
		car.AddComponent<CarMove>().models = new[] { Prefab(Obj("Car model")) };

		AiHelicopter heli = Obj("Helicopter", 30, 130).AddComponent<AiHelicopter>();
		heli.attackReload = 3;
		heli.rocket = Prefab(Obj("Rocket"));
		Police("Police chaser", 0, 50).GetComponent<aiChaser>().maxHealth = 12;
	}

	static GenerationBlock Block(string name, GameObject passive, GameObject bot)
	{
		GameObject root = Obj(name);
		GameObject ground = Obj("Ground", parent: root);
		ground.AddComponent<Collider>().radius = 60;
		GenerationBlock block = ground.AddComponent<GenerationBlock>();
		block.carSpawnPos = new[] { Obj("Car spawn 1", 40, 40, root).transform, Obj("Car spawn 2", -40, -40, root).transform };
		block.carPasive = new[] { passive };
		block.carBot = new[] { bot };
		return block;
	}

	static GameObject Police(string name, float x, float z)
	{
		GameObject police = Obj(name, x, z);
		police.AddComponent<Collider>().radius = 1.5f;
		police.AddComponent<NavMeshAgent>().speed = 14;
		police.AddComponent<aiChaser>();
		return police;
	}

	// One stage model for each idModel, each with its Animator.
	static GameObject[] Models(GameObject chick, string stage) =>
		Enumerable.Range(0, 2).Select(i => Obj(stage + " model " + i, parent: chick).AddComponent<Animator>().gameObject).ToArray();
}
