using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the host's own scene and plays it through the host's commands.
public class ShooterTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own writer.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public ShooterTests()
	{
		// This swaps the process-wide writer, which holds only because the tests never run in
		// parallel.
		Console.SetOut(output);
	}

	static bool Drawn(string kind, string what)
	{
		return Engine.drawn.Exists(d => d.kind == kind && d.what == what);
	}

	// Clicks inside the button drawn with this style in the last frame.
	static void Click(string style)
	{
		// With no such button drawn, Find returns a default tuple and the click lands at (1, 1)
		// instead of failing; one unit in from the corner is inside, since Contains includes the
		// left and top edges.
		var r = Engine.drawn.Find(d => d.kind == "Button" && d.what == style).rect;
		Host.Run("click " + (r.x + 1f) + " " + (r.y + 1f));
	}

	/// <summary>
	/// Commands are separated by semicolons, and level 2 is always rebuilt from scratch first.
	/// </summary>
	static void Level(string commands)
	{
		Host.Begin(2);
		foreach (var command in commands.Split(';'))
			Host.Run(command);
	}

	[Fact]
	public void MenuPlayLoadsTheLevelAndLinksOpen()
	{
		Host.Begin(1);
		Host.Run("frames 1");
		// level1 is static and outlives earlier tests, so it is cleared before Play is pressed.
		menuScript.level1 = false;
		// Each Click runs a frame, and the next Click reads the buttons that frame drew.
		Click("6");
		Click("9");
		Assert.Contains("OpenURL https://play.google.com/store/search?q=examplegamestudio", output.ToString());
		Assert.Contains("OpenURL https://www.facebook.com/sharer/", output.ToString());
		Click("7");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(menuScript.level1);
	}

	[Fact]
	public void MenuHelpAndSettingsOpenOverTheMenuAndClose()
	{
		Host.Begin(1);
		Host.Run("frames 1");
		foreach (var (button, screen) in new[] { ("5", "helpscreen"), ("8", "settings") })
		{
			Click(button);
			Host.Run("frames 1");
			Assert.True(Drawn("DrawTexture", screen));
			Assert.False(Drawn("Button", "7"));
			Click("26");
			Assert.True(Drawn("Button", "7"));
		}
	}

	[Fact]
	public void SettingsStoreMusicAndSound()
	{
		Host.Begin(1);
		// Stored before the first frame, which is when the menu's Start runs.
		Host.Run("pref MusicOn False");
		Host.Run("frames 1");
		var audio = GameObject.Find("Menu").GetComponent<AudioSource>();
		Assert.False(audio.isPlaying);
		Click("8");
		Host.Run("frames 1");
		Click("28");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.True(audio.isPlaying);
		Host.Run("frames 1");
		Click("27");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.False(audio.isPlaying);
		Click("30");
		Assert.Equal("True", PlayerPrefs.GetString("Sound Status"));
		Host.Run("frames 1");
		Click("29");
		Assert.Equal("False", PlayerPrefs.GetString("Sound Status"));
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Host.Begin(1);
		Host.Run("key Escape");
		Assert.True(Drawn("Box", "13"));
		Assert.False(Drawn("Button", "7"));
		Click("15");
		Assert.True(Drawn("Button", "7"));
		Assert.False(Engine.quit);
		Host.Run("key Escape");
		Click("14");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelStartClearsTheFlagsAndRunsTime()
	{
		Host.Begin(2);
		foreach (var flag in new[] { "Pause", "GameOver", "LevelClear" })
			PlayerPrefs.SetInt(flag, 1);
		// With timeScale 0, the first frame's delta is 0.1 × 0 = 0, so Time.time can only rise on
		// the second frame, after Start has run.
		Time.timeScale = 0f;
		var gui = GameObject.Find("HUD").GetComponent<gameplayGUI>();
		gui.singlejoystick.SetActive(false);
		gui.staticjoypad.SetActive(false);
		Host.Run("frames 2");
		foreach (var flag in new[] { "Pause", "GameOver", "LevelClear" })
			Assert.Equal(0, PlayerPrefs.GetInt(flag));
		Assert.True(Time.time > 0f);
		Assert.True(gui.singlejoystick.activeSelf && gui.staticjoypad.activeSelf);
		Assert.Contains("LogScreen Level1", output.ToString());
	}

	[Fact]
	public void PauseFreezesAndItsButtonsResumeRestartOrLeave()
	{
		Level("frames 1;key Escape");
		var gui = GameObject.Find("HUD").GetComponent<gameplayGUI>();
		Assert.True(Drawn("Box", "16"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(gui.singlejoystick.activeSelf || gui.staticjoypad.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		Click("17");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(gui.singlejoystick.activeSelf && gui.staticjoypad.activeSelf);
		// Style 1 is FireButton's Pause button; the pause box appears on the next frame.
		Click("1");
		Host.Run("frames 1");
		Assert.True(Drawn("Box", "16"));
		Click("17");
		Host.Run("frames 1");
		Assert.False(Drawn("Box", "16"));
		// Setting 100 means that reading 500 after the restart proves FireButton.Start ran again
		// in the reloaded scene.
		FireButton.MAX_HEALTH = 100;
		Host.Run("key Escape");
		// The click frame only records the load, which happens at the end of that frame; the next
		// frame runs the new scene's Start.
		Click("19");
		Host.Run("frames 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(500, FireButton.MAX_HEALTH);
		Host.Run("key Escape");
		Click("18");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void NoHealthShowsGameOverAndRetryOnlyForLevelOne()
	{
		Level("frames 1");
		FireButton.MAX_HEALTH = 0;
		Host.Run("frames 1");
		Assert.True(Drawn("Box", "23"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Assert.False(Drawn("Button", "19"));
		Host.Run("pref Level 1");
		Host.Run("frames 1");
		Assert.True(Drawn("Button", "19"));
	}

	[Fact]
	public void TwentyKillsCompleteTheLevelAndTheGameTwoSecondsLater()
	{
		Level("frames 1");
		// Each of the 20 Fire clicks is one frame; the panels are still absent after 18 more
		// frames and drawn within 4 after that.
		for (int i = 0; i < 20; i++)
			Click("0");
		Assert.Equal(0, FireButton.enemiesLeft);
		Host.Run("frames 18");
		Assert.False(Drawn("Box", "20") || Drawn("Box", "21"));
		Host.Run("frames 4");
		Assert.True(Drawn("Box", "20") && Drawn("Box", "21"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
		// Level 4 is built by the same scene code as level 2.
		Click("22");
		Assert.Equal(4, Application.loadedLevel);
		// Resume takes the level complete panel down; game complete stays up.
		Level("frames 1");
		for (int i = 0; i < 20; i++)
			Click("0");
		Host.Run("frames 22");
		Click("17");
		Host.Run("frames 1");
		Assert.False(Drawn("Box", "20"));
		Assert.True(Drawn("Box", "21"));
	}

	[Fact]
	public void BulletAimsAtThePlayerAndHurtsOnlyThePlayer()
	{
		// The first enemy spawns at rw_ins_point (30, 0, 0), so the player at (30, 0, 5) stands 5
		// units away.
		Level("frames 1;move Player 30 0 5;frames 3");
		var bullet = GameObject.Find("Bullet(Clone)");
		var target = new Vector3(30f, 2f, 5f);
		// The bullet is expected to face the unit vector toward a point 2 units above the player.
		Assert.Equal((target - bullet.transform.position) * (1f / Vector3.Distance(target, bullet.transform.position)), bullet.transform.forward);
		// While in_health or show_resume is set, a hit costs nothing; only the third hit takes 20
		// off 500.
		FireButton.in_health = true;
		Host.Run("hit Bullet(Clone) Player");
		FireButton.in_health = false;
		FireButton.show_resume = true;
		Host.Run("hit Bullet(Clone) Player");
		Assert.Equal(500, FireButton.MAX_HEALTH);
		FireButton.show_resume = false;
		Host.Run("hit Bullet(Clone) Player");
		Assert.Equal(480, FireButton.MAX_HEALTH);
		Assert.Equal("RunJump", GameObject.Find("PlayerSolider").animation.played);
		// The bullet is destroyed at the end of this frame and a Water clone stays for under two
		// more frames.
		Host.Run("frames 1");
		Assert.False(bullet);
		Assert.True(GameObject.Find("Water(Clone)"));
		Host.Run("frames 2");
		Assert.False(GameObject.Find("Water(Clone)"));
		// At fireRate 2 s, 20 frames are enough for a fresh bullet; Find returns the first active
		// clone.
		Host.Run("frames 20");
		bullet = GameObject.Find("Bullet(Clone)");
		Host.Run("hit Bullet(Clone) Wall");
		Host.Run("frames 1");
		Assert.Equal(480, FireButton.MAX_HEALTH);
		Assert.False(bullet);
		Assert.True(GameObject.Find("Concrete(Clone)"));
	}

	[Fact]
	public void RewardVideoFreezesTimeOnceWithHealthFrom479()
	{
		Level("frames 1;move Player 30 0 5;frames 3");
		// 478 does not trigger the reward; 479 does, exactly once, as counter_h shows.
		FireButton.MAX_HEALTH = 478;
		Host.Run("pref isRewardVideo 1");
		Host.Run("frames 1");
		Assert.Equal(1f, Time.timeScale);
		FireButton.MAX_HEALTH = 479;
		Host.Run("frames 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(FireButton.in_health);
		Assert.Equal(1, FireButton.counter_h);
		Time.timeScale = 1f;
		Host.Run("frames 1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EnemyAttacksOnlyWithinTenUnits()
	{
		// The distance from (30, 0, 0) is 10.01, just out of range; the second enemy at (0, 0, 30)
		// is about 36 away.
		Level("frames 1;move Player 30 0 10.01;frames 3");
		var enemies = Engine.objects.FindAll(g => g.name == "Enemy(Clone)");
		Assert.True(enemies[0].GetComponent<PatrolBehavior>().enabled);
		Assert.False(enemies[0].GetComponent<StaticEnemyAI>().enabled);
		Assert.False(GameObject.Find("Bullet(Clone)"));
		// A distance of exactly 10 counts as within range.
		Host.Run("move Player 30 0 10");
		Host.Run("frames 2");
		Assert.False(enemies[0].GetComponent<PatrolBehavior>().enabled);
		Assert.True(enemies[0].GetComponent<StaticEnemyAI>().enabled);
		Assert.True(GameObject.Find("Bullet(Clone)"));
		Assert.True(enemies[1].GetComponent<PatrolBehavior>().enabled);
		Assert.False(enemies[1].GetComponent<StaticEnemyAI>().enabled);
	}

	[Fact]
	public void SpawnerRefillsEachPointTheFrameAfterAKill()
	{
		Level("frames 1");
		var point = GameObject.Find("rw_ins_point").transform.position;
		var enemies = Engine.objects.FindAll(g => g.name == "Enemy(Clone)");
		Assert.Equal(2, enemies.Count);
		Assert.Equal(point, enemies[0].transform.position);
		Assert.Equal(GameObject.Find("center_ins_point").transform.position, enemies[1].transform.position);
		// Fire destroys the first tagged enemy in scene order, enemies[0]; the destroy lands at
		// the end of the click frame and the refill comes in the frame after.
		Click("0");
		Host.Run("frames 1");
		Assert.False(enemies[0]);
		enemies = Engine.objects.FindAll(g => g.name == "Enemy(Clone)");
		Assert.Equal(2, enemies.Count);
		Assert.Contains(enemies, g => g.transform.position.Equals(point));
	}

	[Fact]
	public void FlashLightWaitsThenFadesToZero()
	{
		// After 3 frames the light is still off and at full intensity; after 5 it is on and drops
		// by 0.1 per frame.
		Level("frames 3");
		var light = GameObject.Find("FlashLight").GetComponent<Light>();
		Assert.False(light.enabled);
		Assert.Equal(1f, light.intensity);
		Host.Run("frames 2");
		Assert.True(light.enabled);
		var before = light.intensity;
		Host.Run("frames 1");
		Assert.Equal(0.1, before - light.intensity, 3);
		// Twelve more frames bring the intensity to zero or below, and it does not change after
		// that.
		Host.Run("frames 12");
		var end = light.intensity;
		Host.Run("frames 2");
		Assert.True(end <= 0f);
		Assert.Equal(end, light.intensity);
	}
}
