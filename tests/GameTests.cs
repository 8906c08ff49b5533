/*
 * End-to-end tests of the game: each test loads a scene through Host, feeds Program.Run text
 * commands (wait, press, hit, drag, release, axis, key), then checks scene objects, component
 * values, PlayerPrefs, Time, audio state and how often a line was printed to the console. The
 * constructor must run first, since it registers the scenes, captures console output and resets
 * the shared statics. PlayerPrefs are not reset, so any test that depends on locks sets them
 * itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a freshly loaded scene of example/ and drives it with the commands a user types.
// The engine's statics carry over between scenes, so the tests run one after another.
public class GameTests
{
	/// <summary>
	/// Captures everything printed during one test. xUnit builds a new GameTests for every test, so
	/// Printed only sees this test's lines.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Resets statics a previous test can leave changed: a failed level or pause sets timeScale
		// to 0, the sound toggle and pause set the listener paused, Yes on the quit panel sets
		// Host.quit, and held axes would keep turning the cannon.
		Scenes.Register();
		Console.SetOut(output);
		Time.timeScale = 1;
		AudioListener.pause = false;
		Host.quit = false;
		Host.HoldAxes(0, 0);
	}

	/// <summary>
	/// Commands run strictly in order, so a wait advances time only after the presses and hits
	/// listed before it.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	// Loads level N and runs its first frame.
	static void Level(int n)
	{
		// Level n maps to scene 2n+2, so Level(1) loads scene 4 and Level(2) loads scene 6, which
		// is the scene the reload check in Panels expects.
		Host.Load(2 * n + 2);
		Run("wait 0.02");
	}

	/// <summary>
	/// Counts literal occurrences in all output so far. Regex.Escape makes dots, slashes and
	/// parentheses match as plain text, so a line printed twice gives 2.
	/// </summary>
	int Printed(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Only active objects count, and an object matches any of the given tags, so Count("plane",
	/// "heli", "heli2") adds up all three enemy kinds.
	/// </summary>
	static int Count(params string[] tags) => Host.Objects.Count(g => g.activeInHierarchy && tags.Contains(g.tag));
	static int Named(string name) => Host.Objects.Count(g => g.activeInHierarchy && g.name == name);
	/// <summary>
	/// These helpers assume the object exists; Find returns null for absent or inactive objects,
	/// and dereferencing that throws.
	/// </summary>
	static bool Playing(string name) => Find(name).GetComponent<AudioSource>().isPlaying;
	static float Fill => Find("HealthBar").GetComponent<Image>().fillAmount;
	static string Clock => Find("Timer").GetComponent<Text>().text;
	static Vector3 Angles(string name) => Find(name).transform.eulerAngles;
	static Vector2 Knob => ((RectTransform)Find("Knob").transform).anchoredPosition;

	[Fact]
	public void MainMenu_TogglesSoundOpensStoreLinksAndAsksBeforeQuitting()
	{
		Host.Load(0);
		Run("wait 0.02", "press onSoundOnButton");
		Assert.True(AudioListener.pause);
		// A UnityEngine.Object converts to false when missing, so these asserts check which of the
		// two sound buttons is currently shown.
		Assert.True(Find("SoundOffBtn") && !Find("SoundOnBtn"));
		Run("press onSoundOffButton");
		Assert.False(AudioListener.pause);
		Assert.True(Find("SoundOnBtn") && !Find("SoundOffBtn"));
		Run("press onRateUsButton", "press onMoreGames", "press onGame1Btn", "press onGame2Btn");
		Assert.Equal(4, Printed("open URL https://play.google.com/store/"));
		// The quit panel appears only after a frame has run, and showing it prints exactly one ad
		// request.
		Run("key escape", "wait 0.02");
		Assert.True(Find("QuitPanel"));
		Assert.Equal(1, Printed("ad asked for: StartApp"));
		Run("press onNoButton");
		Assert.False(Find("QuitPanel"));
		Run("press onPlayButton", "wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		// The menu is reloaded because pressing play left scene 0, and Yes on the reloaded menu
		// sets Host.quit at once, without a frame.
		Host.Load(0);
		Run("press onYesButton");
		Assert.True(Host.quit);
	}

	[Fact]
	public void LevelSelection_HidesStoredLocksAndLoadsTheMission()
	{
		// Lock1 stored as 1 hides Lock1, while Lock2 stored as 0 keeps it shown.
		PlayerPrefs.SetInt("Lock1", 1);
		PlayerPrefs.SetInt("Lock2", 0);
		Host.Load(2);
		Run("wait 0.02");
		Assert.True(!Find("Lock1") && Find("Lock2") && !Find("LoadingPanel"));
		// The activity indicator is started by 8.9 s after the press and stopped by 9.1 s, so the
		// 8.9 and 0.2 waits bracket the stop.
		Run("press showLoadingLevels", "wait 8.9");
		Assert.Equal(1, Printed("activity indicator started"));
		Assert.Equal(0, Printed("activity indicator stopped"));
		Run("wait 0.2");
		Assert.Equal(1, Printed("activity indicator stopped"));
		// Level 3's button loads scene 7, one below the scene 8 that Level(3) loads, and the
		// switch waits one frame after the loading panel and ad request.
		Run("press onLevel_3Button");
		Assert.True(Playing("LevelSelection") && Find("LoadingPanel"));
		Assert.Equal(1, Printed("ad asked for: interstitial"));
		Run("wait 0.02");
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void MissionIntro_TurnsTheCameraThenShowsTheObjectiveAndLoadsTheLevel()
	{
		Host.Load(5);
		// After one second the intro camera's yaw is 36 degrees, compared to two decimals.
		Run("wait 1");
		Assert.Equal(36, Angles("Camera").y, 2);
		Assert.False(Find("Missionbtn"));
		Run("wait 9.05");
		Assert.True(Find("Objective") && Find("Missionbtn"));
		float stopped = Angles("Camera").y;
		// Pressing the mission button freezes the camera, and the switch to scene 6 lands between
		// 0.95 and 1.05 s later.
		Run("press MissionBtnPressed", "wait 0.95");
		Assert.Equal(stopped, Angles("Camera").y);
		Assert.Equal(5, Application.loadedLevel);
		Run("wait 0.1");
		Assert.Equal(6, Application.loadedLevel);
		Host.Load(0);
		// The menu camera also turns, but it stops between 19.9 and 20.1 s and then holds its
		// angle.
		Run("wait 19.9");
		float turning = Angles("Camera").y;
		Run("wait 0.2");
		stopped = Angles("Camera").y;
		Run("wait 1");
		Assert.True(stopped > turning);
		Assert.Equal(stopped, Angles("Camera").y);
	}

	[Theory]
	[InlineData(1, 1, 1, 2, 2)]
	[InlineData(3, 1, 2, 3, 3)]
	[InlineData(4, 1, 2, 4, 4)]
	[InlineData(7, 2, 3, 5, 5)]
	[InlineData(8, 2, 3, 5, 6)]
	[InlineData(10, 2, 4, 6, 8)]
	public void Waves_ComeAsPlayerControllerSchedulesThem(int level, int planes, int planesAt5, int enemiesAt17, int enemiesAt22)
	{
		// Each row gives enemies alive at start, after 5 s, after 17 s and after 22 s. For level
		// 10: 2 planes, 4 at 5 s, 6 at 17 s, 8 at 22 s, and 8 must also equal targetEnemies.
		Level(level);
		Assert.Equal(planes, Count("plane"));
		// The checks fall 0.1 s before and after each spawn time, so a wave that comes early or
		// late fails.
		Run("wait 4.9");
		Assert.Equal(planes, Count("plane"));
		Run("wait 0.2");
		Assert.Equal(planesAt5, Count("plane"));
		Run("wait 11.8");
		Assert.Equal(planesAt5, Count("plane", "heli", "heli2"));
		Run("wait 0.2");
		Assert.Equal(enemiesAt17, Count("plane", "heli", "heli2"));
		Run("wait 5");
		Assert.Equal(enemiesAt22, Count("plane", "heli", "heli2"));
		Assert.Equal(enemiesAt22, Find("PlayerController").GetComponent<PlayerController>().targetEnemies);
	}

	[Fact]
	public void PlayerFire_MissileFliesForwardAndIsGoneAfterThreeSeconds()
	{
		Level(1);
		// After one second the missile is at z 150 and the fire sound is playing; by 3.05 s it is
		// gone.
		Run("press FireBtn", "wait 1");
		Assert.True(Playing("panelManage") && Find("MuzzleFlash(Clone)"));
		Assert.Equal(150, Find("PlayerMissile(Clone)").transform.position.z, 1);
		Run("wait 2.05");
		Assert.False(Find("PlayerMissile(Clone)"));
		// A hit drum plays its sound and is destroyed between 1.9 and 2.1 s after the hit.
		Run("press FireBtn", "hit PlayerMissile(Clone) Drum", "wait 1.9");
		Assert.True(Find("Drum") && Playing("Drum"));
		Run("wait 0.2");
		Assert.False(Find("Drum"));
	}

	[Theory]
	[InlineData("Plane1(Clone)", "Explosion2(Clone)", 1, false)]
	[InlineData("Heli1(Clone)", "Explosion2(Clone)", 1, false)]
	[InlineData("Heli2(Clone)", "Explosion2(Clone)", 1, false)]
	[InlineData("Obstacle", "Explosion(Clone)", 0, true)]
	[InlineData("Drum", "Explosion3(Clone)", 0, true)]
	[InlineData("Point1", null, 0, false)]
	public void MissileScript_EachTagHasItsOwnEffect(string target, string explosion, int kills, bool sound)
	{
		Level(4);
		// Level 4 at 17.1 s has planes and both heli kinds in the scene, so every target in the
		// rows exists.
		Run("wait 17.1", "press FireBtn");
		int before = Named(target);
		Run("hit PlayerMissile(Clone) " + target, "wait 0.02");
		Assert.False(Find("PlayerMissile(Clone)"));
		// PlayerController.count rises only for enemy hits. The name check confirms exactly one
		// matching object was removed.
		Assert.Equal(kills, PlayerController.count);
		Assert.Equal(before - kills, Named(target));
		foreach (string name in new[] { "Explosion(Clone)", "Explosion2(Clone)", "Explosion3(Clone)" })
			Assert.Equal(name == explosion, Named(name) == 1);
		// For targets that are not killed, the null-conditional compares false with false when the
		// target has no AudioSource, as for Point1.
		if (kills == 0)
			Assert.Equal(sound, Find(target).GetComponent<AudioSource>()?.isPlaying == true);
	}

	[Fact]
	public void Win_ShowsLevelCompleteThenAsksForTheAdAndStopsTime()
	{
		Level(2);
		// Level 2 has two planes and one heli after 17.1 s; killing all three reaches the target.
		Run("hit Plane1(Clone) Point1", "wait 17.1");
		foreach (string enemy in new[] { "Plane1(Clone)", "Plane1(Clone)", "Heli1(Clone)" })
			Run("press FireBtn", "hit PlayerMissile(Clone) " + enemy, "wait 0.02");
		// LevelComplete appears about 2 s after the final kill. Showing it removes live missiles,
		// the ad is asked for 0.25 s later, and time stops only then.
		Run("wait 1.5", "press FireBtn", "wait 0.45");
		Assert.True(!Find("LevelComplete") && Find("Staring") && Find("PlayerMissile(Clone)") && Find("EnemyMissile(Clone)"));
		Run("wait 0.1");
		Assert.True(Find("LevelComplete") && !Find("Staring") && !Find("PlayerMissile(Clone)") && !Find("EnemyMissile(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Printed("ad asked for: Unity Ads and AdMob"));
		Run("wait 0.25");
		Assert.Equal(1, Printed("ad asked for: Unity Ads and AdMob"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PlayerController_SchedulesCompletionOnceAndOnlyAtTheTarget()
	{
		Level(1);
		// One kill on level 1 is short of its target of 2, so no panel appears; the heli that
		// spawns at 17 s completes it.
		Run("press FireBtn", "hit PlayerMissile(Clone) Plane1(Clone)", "wait 3");
		Assert.False(Find("LevelComplete"));
		Run("wait 14.1", "press FireBtn", "hit PlayerMissile(Clone) Heli1(Clone)", "wait 2.5");
		Assert.True(Find("LevelComplete"));
		// Resuming and waiting still yields one ad request, so completion is not scheduled a
		// second time.
		Run("press ResumeBtnPressed", "wait 3");
		Assert.Equal(1, Printed("ad asked for: Unity Ads and AdMob"));
	}

	[Fact]
	public void EnemyAttack_PlaneFiresAHomingMissileThatHurtsThePlayer()
	{
		Level(1);
		// Reaching Point1 enables the plane's script and sound and fires a missile on the next
		// frame.
		Run("hit Plane1(Clone) Point1");
		var plane = Find("Plane1(Clone)");
		Assert.True(plane.GetComponent<PlaneScript>().enabled && plane.GetComponent<AudioSource>().enabled && Find("MuzzleFlash(Clone)"));
		Run("wait 0.02");
		Transform missile = Find("EnemyMissile(Clone)").transform;
		float distance = missile.position.magnitude;
		Run("wait 1");
		// The missile's distance from the world origin shrinks by 15 in one second.
		Assert.Equal(distance - 15, missile.position.magnitude, 2);
		// Point2 silences the plane and leaves PlaneScript.counter at 0.
		Run("hit Plane1(Clone) Point2");
		Assert.False(plane.GetComponent<AudioSource>().enabled);
		Assert.Equal(0, PlaneScript.counter);
		Run("hit EnemyMissile(Clone) Player", "wait 0.4");
		// One missile hit takes 0.05 off the bar, so a full bar drops to 0.95.
		Assert.Equal(0.95f, Fill, 3);
		Assert.True(Playing("Player") && Find("EnemyExplosion(Clone)") && !Find("EnemyMissile(Clone)"));
		// The pain fade's alpha is between 0.4 and 0.5 at 0.4 s after the hit, and the fade is
		// gone by 0.8 s.
		Assert.InRange(Find("PainFade(Clone)").guiTexture.color.a, 0.4f, 0.5f);
		Run("wait 0.4");
		Assert.False(Find("PainFade(Clone)"));
		Run("wait 16", "hit Heli1(Clone) Point1", "wait 0.05");
		Assert.Equal(1, Named("EnemyMissile(Clone)"));
	}

	[Theory]
	[InlineData(1, 20)]
	[InlineData(8, 13)]
	public void Health_EmptyBarFailsTheLevelOnceAtTheLastHit(int level, int hits)
	{
		// The loop asserts no fail panel before every hit, so the failure must land on exactly the
		// last hit, e.g. the 20th 0.05 hit on level 1.
		Level(level);
		for (int hit = 0; hit < hits; hit++)
		{
			Assert.False(Find("LevelFail"));
			Run("hit Plane1(Clone) Point1", "wait 0.02", "hit EnemyMissile(Clone) Player", "wait 0.02");
		}
		Assert.True(Find("LevelFail") && !Find("Staring"));
		Assert.Equal(0, Time.timeScale);
		Run("wait 0.5");
		Assert.Equal(1, Printed("ad asked for: Heyzap"));
		Assert.Equal(0, Count("plane", "heli"));
	}

	[Fact]
	public void Lose_TimerCountsDownAsMinutesAndSecondsAndEndsTheLevelOnce()
	{
		Level(2);
		// The timer shows minutes and two-digit seconds: 1:59 after the first frame, 1:09 after 50
		// s more, then 0:59, ending at 0:00 with the level failed and time stopped.
		Assert.Equal("1:59", Clock);
		Run("hit Plane1(Clone) Point1", "wait 50");
		Assert.Equal("1:09", Clock);
		Run("wait 9.1");
		Assert.Equal("0:59", Clock);
		Run("wait 59.5");
		Assert.Equal("0:00", Clock);
		Assert.True(Find("LevelFail") && !Find("Staring") && !Find("EnemyMissile(Clone)"));
		Assert.Equal(0, Count("plane", "heli"));
		Assert.Equal(0, Time.timeScale);
		Run("wait 1");
		Assert.Equal(1, Printed("ad asked for: Heyzap"));
	}

	[Fact]
	public void Panels_PauseResumeReloadHomeAndNext()
	{
		Level(2);
		// Pause stops time and audio, hides the steering control and asks for one ad; Resume
		// restores all three.
		Run("press PauseBtnPressed");
		Assert.True(AudioListener.pause && Find("PausePanel") && !Find("Staring"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Printed("ad asked for: Unity Ads and Heyzap"));
		Run("press ResumeBtnPressed");
		Assert.True(!AudioListener.pause && !Find("PausePanel") && Find("Staring"));
		Assert.Equal(1, Time.timeScale);
		// After the jeep collision, Resume does not bring back the steering control.
		Run("hit Jeep CannonSphere", "press PauseBtnPressed", "press ResumeBtnPressed");
		Assert.False(Find("Staring"));
		Run("wait 5", "press PauseBtnPressed", "press ReloadBtnPressed", "wait 0.02");
		Assert.Equal(6, Application.loadedLevel);
		Assert.True(Find("Jeep") && Find("Staring") && !AudioListener.pause);
		Run("press PauseBtnPressed", "press HomeBtnPressed", "wait 0.02");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(AudioListener.pause);
		PlayerPrefs.SetInt("Lock2", 0);
		Level(2);
		// Next from level 2 goes to level selection (scene 2) with Lock2 hidden.
		Run("press NextBtnPressed", "wait 0.05");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Find("Lock2"));
	}

	[Fact]
	public void NextStoresOnlyTheFinishedLevelsLock_AndALockHidesOnlyForItsOwnNumber()
	{
		// For each level n, Next stores Lock n = n and leaves every other lock at 0; level 10
		// writes none of Lock1 to Lock9.
		for (int n = 1; n <= 10; n++)
		{
			for (int k = 1; k <= 9; k++)
				PlayerPrefs.SetInt("Lock" + k, 0);
			Host.Load(2 * n + 2);
			Run("press NextBtnPressed");
			for (int k = 1; k <= 9; k++)
				Assert.Equal(k == n ? n : 0, PlayerPrefs.GetInt("Lock" + k));
		}
		// A lock hides only when its stored value equals its own number: Lock3 = 1 stays shown,
		// Lock4 = 4 hides.
		PlayerPrefs.SetInt("Lock3", 1);
		PlayerPrefs.SetInt("Lock4", 4);
		Host.Load(2);
		Run("wait 0.02");
		Assert.True(Find("Lock3") && !Find("Lock4"));
	}

	[Fact]
	public void Jeep_FirstCollisionSwapsTheDrivingControlsForTheCannon()
	{
		string[] cannon = { "Cannon", "Joystick", "FireBtn", "Enemy1" }, driving = { "Jeep", "Staring", "Race", "Break", "CannonSphere" };
		Level(5);
		Assert.True(cannon.All(n => !Find(n)) && driving.All(n => Find(n)));
		Run("hit Jeep CannonSphere", "wait 0.02");
		Assert.True(cannon.All(n => Find(n)) && driving.All(n => !Find(n)));
	}

	[Fact]
	public void Aim_DragMovesTheKnobAndTurnsTheCannon()
	{
		Level(1);
		// A 200 by 100 drag puts the knob at x ≈ 33.333 and turns the cannon to yaw -45.
		Run("drag 200 100", "wait 0.1");
		Assert.Equal(200 / 3f * 0.5f, Knob.x, 3);
		Assert.True(Playing("Joystick"));
		Assert.Equal(-45, Angles("Cannon").y, 3);
		Run("drag 200 100", "wait 0.1");
		// The second drag keeps the sound playing rather than restarting it, so its time reaches
		// 0.2 s.
		Assert.Equal(0.2f, Find("Joystick").GetComponent<AudioSource>().time, 3);
		Run("release");
		Assert.False(Playing("Joystick"));
		Assert.Equal(0, Knob.x);
	}

	[Fact]
	public void Joystick_ClampsPastTheRimAndTakesKeysWhereTheStickIsCentred_MouseLookKeepsItsLimits()
	{
		Level(1);
		var stick = Find("Joystick").GetComponent<Joystick>();
		// A drag past the rim is clamped to length 1, leaving the knob's y at 200/3 * √0.5 ≈
		// 47.14.
		Run("drag 400 400");
		Assert.Equal(1, Math.Sqrt(stick.Horizantle() * stick.Horizantle() + stick.Verticle() * stick.Verticle()), 4);
		Assert.Equal(200 / 3f * Math.Sqrt(0.5), Knob.y, 3);
		Run("drag 200 100", "axis 1 1");
		Assert.Equal(0.5f, stick.Horizantle());
		Assert.Equal(1f, stick.Verticle());
		// Keys turn the cannon but stop at its limits: pitch -30 and yaw 180 one way, pitch 30 and
		// yaw -180 the other.
		Run("release", "axis -1 1", "wait 1");
		Assert.Equal(-30, Angles("Cannon").x);
		Assert.Equal(180, Angles("Cannon").y);
		Run("axis 1 -1", "wait 2");
		Assert.Equal(30, Angles("Cannon").x);
		Assert.Equal(-180, Angles("Cannon").y);
	}

	[Fact]
	public void ImageEffects_PassTheirValuesAndBlitEachFrame()
	{
		Level(1);
		var camera = Find("Camera");
		// Enabling one effect at a time checks that each one blits with its own material to a
		// non-null source and destination.
		foreach (ImageEffectBase effect in camera.GetComponents<ImageEffectBase>())
		{
			foreach (ImageEffectBase other in camera.GetComponents<ImageEffectBase>())
				other.enabled = other == effect;
			Graphics.lastMaterial = null;
			Run("wait 0.02");
			Assert.Same(effect.material, Graphics.lastMaterial);
			Assert.NotNull(Graphics.lastSource);
			Assert.NotNull(Graphics.lastDestination);
		}
		var grayscale = camera.GetComponent<GrayscaleEffect>();
		var correction = camera.GetComponent<ColorCorrectionEffect>();
		var edges = camera.GetComponent<EdgeDetectEffect>();
		// With every effect enabled, the materials get their ramp textures and ramp offset; an
		// edge threshold of 0.5 reaches the shader as 0.25.
		grayscale.rampOffset = 0.3f;
		edges.threshold = 0.5f;
		foreach (ImageEffectBase effect in camera.GetComponents<ImageEffectBase>())
			effect.enabled = true;
		Run("wait 0.02");
		Assert.Same(grayscale.textureRamp, grayscale.material.GetTexture("_RampTex"));
		Assert.Equal(0.3f, grayscale.material.GetFloat("_RampOffset"));
		Assert.Same(correction.textureRamp, correction.material.GetTexture("_RampTex"));
		Assert.Equal(0.25f, edges.material.GetFloat("_Treshold"));
	}
}
