// The build's scenes, built in code as the editor's scenes and prefabs would hold them: the objects, tags,
// components and field links that the scripts use.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when Host loads that scene; Register maps build indices to these
/// builders.
/// </summary>
public static class Scenes
{
	// The kills that each level's waves bring, levels 1 to 10.
	static readonly int[] targetEnemies = { 2, 3, 3, 4, 4, 5, 5, 6, 6, 8 };
	// The levels that start with the jeep and its steering.
	static readonly int[] jeepLevels = { 2, 3, 5, 6, 8, 9 };

	/// <summary>
	/// Index 0 is the menu and 2 the level selection. Level n gets its mission scene at 2n+1 and
	/// its level at 2n+2, so level 1 uses 3 and 4, and level 10 uses 21 and 22.
	/// </summary>
	public static void Register()
	{
		Host.AddScene(0, "MainMenu", MainMenu);
		Host.AddScene(2, "LevelSelection", LevelSelection);
		for (int n = 1; n <= 10; n++)
		{
			// A copy for each pass, so each lambda keeps its own level; capturing the loop
			// variable n would give every lambda the value 11 that ends the loop.
			int level = n;
			// All ten mission scenes share one builder; only the name differs.
			Host.AddScene(2 * n + 1, "Mission_" + n, Mission);
			Host.AddScene(2 * n + 2, "Level_" + n, () => Level(level));
		}
	}

	/// <summary>
	/// The object joins the scene's list at once; inactive ones get no Start or Update, and Find
	/// can't see them until they are activated.
	/// </summary>
	static GameObject Make(string name, bool active, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the same object so creation and placement fit in one expression.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Removing the object from Host's list keeps it out of Start, Update and Find, while
	/// Instantiate can still clone it.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components) => Host.Prefab(new GameObject(name, components));

	// Sets a field as the Inspector does, private [SerializeField] ones too.
	static void Link(object script, string field, object value) => script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

	static void MainMenu()
	{
		new GameObject("Camera", typeof(Camera), typeof(CameraRotate));
		var menu = new GameObject("MainMenu", typeof(AudioSource), typeof(MainMenu_Script)).GetComponent<MainMenu_Script>();
		// The quit panel and the sound-off button start hidden; the sound-on button starts shown.
		menu.quitPanel = Make("QuitPanel", false);
		menu.soundOnBtn = Make("SoundOnBtn", true);
		menu.soundOffBtn = Make("SoundOffBtn", false);
	}

	static void LevelSelection()
	{
		var selection = new GameObject("LevelSelection", typeof(AudioSource), typeof(Level_Selection)).GetComponent<Level_Selection>();
		// Link is used because these fields may be private.
		Link(selection, "LoadingPanel", Make("LoadingPanel", true));
		var unlock = new GameObject("LevelUnlock", typeof(levelUnlock)).GetComponent<levelUnlock>();
		// Nine locks, Lock1 to Lock9, all shown at the start.
		for (int n = 1; n <= 9; n++)
			Link(unlock, "Lock" + n, Make("Lock" + n, true));
	}

	static void Mission()
	{
		var rotate = new GameObject("Camera", typeof(Camera), typeof(CameraRotate)).GetComponent<CameraRotate>();
		rotate.Objective = Make("Objective", false);
		rotate.Missionbtn = Make("Missionbtn", false);
		new GameObject("Mission", typeof(AudioSource), typeof(MissionScript));
	}

	// An enemy prefab: a trigger collider, a silent AudioSource, and its script disabled until a waypoint
	// enables it, firing from the enemy's own position.
	static GameObject Enemy(string name, string tag, Type script, GameObject flash, GameObject missile)
	{
		GameObject enemy = Prefab(name, typeof(AudioSource), typeof(Collider), script);
		enemy.tag = tag;
		enemy.GetComponent<Collider>().isTrigger = true;
		enemy.GetComponent<AudioSource>().enabled = false;
		// The script is the prefab's only MonoBehaviour, since AudioSource and Collider are not
		// MonoBehaviours, so this returns it whatever its type.
		var behaviour = enemy.GetComponent<MonoBehaviour>();
		behaviour.enabled = false;
		Link(behaviour, "MuzzleFlash", flash);
		// The enemy's own object serves as both firing positions, so flashes and missiles start
		// where the enemy is.
		Link(behaviour, "MuzzleFlashPos", enemy);
		Link(behaviour, "Missile", missile);
		Link(behaviour, "MissilePos", enemy);
		return enemy;
	}

	static void Level(int n)
	{
		bool jeep = jeepLevels.Contains(n);
		var bar = new GameObject("HealthBar", typeof(Image)).GetComponent<Image>();
		// Staring is active only on jeep levels. The same object goes to Health, PanelShow,
		// TimeScript and JeepController.
		GameObject levelFail = Make("LevelFail", false), staring = Make("Staring", jeep), enemy1 = Make("Enemy1", true);

		// Tagged "Player" so FindWithTag("Player") reaches it.
		var health = new GameObject("Player", typeof(AudioSource), typeof(Collider), typeof(Health)).GetComponent<Health>();
		health.gameObject.tag = "Player";
		health.health = bar;
		health.LevelFail = levelFail;
		health.Staring = staring;

		// The Image makes AddComponent swap in a RectTransform, so the cast on the next line
		// holds. The position (100, 100) is the origin that RectTransformUtility subtracts from
		// drag points.
		var joystick = At(new GameObject("Joystick", typeof(Image), typeof(AudioSource), typeof(Joystick)), 100, 100, 0);
		((RectTransform)joystick.transform).sizeDelta = new Vector2(200, 200);
		// The knob becomes the joystick's first child, reachable with GetChild(0).
		new GameObject("Knob", typeof(Image)).transform.SetParent(joystick.transform);
		var stick = joystick.GetComponent<Joystick>();
		stick.Clip = joystick.GetComponent<AudioSource>();
		// One cannon object serves MouseLook, the pause panels, the jeep, and the player's muzzle
		// and missile positions.
		var cannon = At(new GameObject("Cannon", typeof(MouseLook)), 0, 2, 0);
		cannon.GetComponent<MouseLook>().vj = stick;
		var fireBtn = Make("FireBtn", true);

		var panelManage = new GameObject("panelManage", typeof(AudioSource), typeof(PanelShow));
		var panels = panelManage.GetComponent<PanelShow>();
		panels.PausePanel = Make("PausePanel", false);
		panels.Staring = staring;
		panels.Cannon = cannon;

		var timer = new GameObject("Timer", typeof(Text), typeof(TimeScript)).GetComponent<TimeScript>();
		timer.TimeSet = timer.GetComponent<Text>();
		// The timer starts at 2:00.
		timer.Minutes = 2;
		timer.Seconds = 0;
		timer.LevelFail = levelFail;
		timer.Staring = staring;

		if (jeep)
		{
			// The jeep and its links exist only on levels 2, 3, 5, 6, 8 and 9.
			var driving = At(new GameObject("Jeep", typeof(Rigidbody), typeof(Collider), typeof(JeepController)), 0, 0, -50).GetComponent<JeepController>();
			driving.Cannon = cannon;
			driving.joystick = joystick;
			driving.firebtn = fireBtn;
			driving.Enemy1 = enemy1;
			driving.jeep = driving.gameObject;
			driving.staring = staring;
			driving.Race = Make("Race", true);
			driving.Break = Make("Break", true);
			driving.CannonSphere = At(new GameObject("CannonSphere", typeof(Collider)), 0, 0, -5);
		}

		// Two trigger waypoints, 250 units in front of and behind the origin at height 100.
		At(new GameObject("Point1", typeof(Collider), typeof(Point1Script)), 0, 100, 250).GetComponent<Collider>().isTrigger = true;
		At(new GameObject("Point2", typeof(Collider), typeof(Point2Script)), 0, 100, -250).GetComponent<Collider>().isTrigger = true;
		// The obstacle and the drum are told apart only by their tags, "Obstacle" and "drum".
		At(new GameObject("Obstacle", typeof(AudioSource), typeof(Collider)), 20, 0, 40).tag = "Obstacle";
		At(new GameObject("Drum", typeof(AudioSource), typeof(Collider)), -20, 0, 40).tag = "drum";

		// The level camera carries all three image effects. Host calls their OnRenderImage each
		// frame because the object has a Camera.
		var camera = At(new GameObject("Camera", typeof(Camera), typeof(GrayscaleEffect), typeof(ColorCorrectionEffect), typeof(EdgeDetectEffect)), 0, 5, -10);
		var grayscale = camera.GetComponent<GrayscaleEffect>();
		grayscale.shader = Shader.Find("Hidden/Grayscale Effect");
		// The 1×1 ramps are named so that Show's material line can tell them apart.
		grayscale.textureRamp = new Texture2D(1, 1) { name = "GrayscaleRamp" };
		var correction = camera.GetComponent<ColorCorrectionEffect>();
		correction.shader = Shader.Find("Hidden/Color Correction Effect");
		correction.textureRamp = new Texture2D(1, 1) { name = "ColorRamp" };
		camera.GetComponent<EdgeDetectEffect>().shader = Shader.Find("Hidden/Edge Detect Effect");

		// One flash and one pain-fade prefab are shared by all four enemies and the player.
		GameObject flash = Prefab("MuzzleFlash"), painFade = Prefab("PainFade", typeof(PainFade));
		GameObject enemyMissile = Prefab("EnemyMissile", typeof(Collider), typeof(EnemyMissileScript));
		enemyMissile.GetComponent<Collider>().isTrigger = true;
		var homing = enemyMissile.GetComponent<EnemyMissileScript>();
		homing.explosion = Prefab("EnemyExplosion");
		homing.painFadeObj = painFade;
		var playerMissile = Prefab("PlayerMissile", typeof(Collider), typeof(MissileScript)).GetComponent<MissileScript>();
		playerMissile.Explosion = Prefab("Explosion");
		playerMissile.Explosion2 = Prefab("Explosion2");
		playerMissile.Explosion3 = Prefab("Explosion3");

		var player = new GameObject("PlayerController", typeof(PlayerController)).GetComponent<PlayerController>();
		// Two planes share the tag "plane"; the helicopters are tagged "heli" and "heli2" and use
		// different scripts.
		player.A_Plane1 = Enemy("Plane1", "plane", typeof(PlaneScript), flash, enemyMissile);
		player.A_Plane2 = Enemy("Plane2", "plane", typeof(PlaneScript), flash, enemyMissile);
		player.A_plane1Pos = At(new GameObject("PlanePos"), 0, 100, 300);
		player.Heli1 = Enemy("Heli1", "heli", typeof(HeliScript), flash, enemyMissile);
		player.Heli2 = Enemy("Heli2", "heli2", typeof(Heli2Script), flash, enemyMissile);
		player.Heli1Pos = At(new GameObject("HeliPos"), 50, 60, 200);
		player.MuzzleFlash = flash;
		player.MuzzleFlashPos = cannon;
		player.Missile = playerMissile.gameObject;
		player.MissilePos = cannon;
		player.LevelComplete = Make("LevelComplete", false);
		// Level n takes entry n - 1: level 1 gets 2 kills, level 10 gets 8.
		player.targetEnemies = targetEnemies[n - 1];
		player.Staring = staring;
		player.HBar = bar;
		player.panelManage = panelManage;
	}
}
