/*
 * Checks a started level's layout, HUD, movement, pause, death reload and billboards by running
 * frames through Host.Command. Results are read from transforms, HUD text, the output log and
 * Cursor and Time state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Compares by distance, so inexact movement can pass within a tolerance; the message shows
	/// both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within)
	{
		Assert.True(Vector3.Distance(expected, actual) <= within, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void TheStartPutsAFireAtEachMarkerAndEachPadsEnemyAboveIt()
	{
		Level.Start();
		Vector3[] fires = GameObject.FindGameObjectWithTag("FireParent").GetComponentsInChildren<EnemyStats>().Select(e => e.transform.position).ToArray();
		// Fires appear in child order at the markers x 9, -10, 10 and z 0, 12, 12.
		Assert.Equal(new[] { 9f, -10f, 10f }, fires.Select(p => p.x));
		Assert.Equal(new[] { 0f, 12f, 12f }, fires.Select(p => p.z));
		EnemyStats[] enemies = GameObject.FindGameObjectWithTag("EnemyParent").GetComponentsInChildren<EnemyStats>();
		Assert.Equal("imp bloater demon bossSuckubus", string.Join(" ", enemies.Select(e => e.currentEnemy)));
		// The bloater and the boss stand at y 2 over their pads at (-30, 30) and (110, 0).
		Near(new Vector3(-30f, 2f, 30f), enemies[1].transform.position, 0.05f);
		Near(new Vector3(110f, 2f, 0f), enemies[3].transform.position, 0.05f);
		// No object keeps the Fire or EnemySpawn tag once the level has started.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Fire"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("EnemySpawn"));
	}

	[Fact]
	public void TheHudNamesTheCircleAndFollowsThePlayer()
	{
		var log = Level.Start();
		Assert.Equal("The First Circle of Hell: Limbo", Level.Hud("locationHUD"));
		Assert.True(Level.Find("HUD").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("animator locationHUD: FadeIn", log.Last());
		Assert.Equal(("Standard", "100", "0", "0 / 10", "50 FPS"), (Level.Hud("nozzleHUD"), Level.Hud("healthHUD"), Level.Hud("armorHUD"), Level.Hud("soulHUD"), Level.Hud("FPS")));
		Assert.Equal(Color.grey, Level.Find("hoseHUD").GetComponent<Image>().color);
		// The location title starts fading out on the 149th frame, not the 148th.
		Host.Command("148");
		Assert.Equal("animator locationHUD: FadeIn", log.Last());
		Host.Command("1");
		Assert.Equal("animator locationHUD: FadeOut", log.Last());

		// 100 - 12.5 = 87.5 shows as 88.
		Level.Control.ChangeStat("Health", -12.5f);
		PlayerControl.currentNoz = ConsumableEnums.ActiveNoz.freezeNoz;
		Host.Command("1");
		Assert.Equal(("Freeze", "88"), (Level.Hud("nozzleHUD"), Level.Hud("healthHUD")));
		Assert.Equal(Color.blue, Level.Find("hoseViewmodel").GetComponent<Image>().color);
	}

	[Fact]
	public void OtherCirclesAreNamedWithoutTheIntro()
	{
		// Circle 6 names the seventh circle, sets a soul goal of 70 and plays no intro sound.
		Level.Start(6);
		Assert.Equal("The Seventh Circle of Hell: Violence", Level.Hud("locationHUD"));
		Assert.Equal("0 / 70", Level.Hud("soulHUD"));
		Assert.False(Level.Find("HUD").GetComponent<AudioSource>().isPlaying);
		Level.Start(9);
		Assert.Equal("The Lost Circle of Hell (#9)", Level.Hud("locationHUD"));
	}

	[Fact]
	public void ThePlayerWalksTurnsLooksAndJumpsOncePerLanding()
	{
		Level.Start();
		Host.Command("50 Vertical=1");
		// Fifty frames forward move the player about 3.2 along +z. After nine frames of Mouse_X=2
		// the heading is 90, so forward goes along +x and left strafing along +z.
		Near(new Vector3(0f, 1f, 3.2f), Level.Player.transform.position, 0.5f);
		Host.Command("9 Mouse_X=2");
		Assert.Equal(90f, Level.Player.transform.eulerAngles.y, 1);
		Level.Put(Vector3.up);
		Host.Command("50 Vertical=1");
		Near(new Vector3(3.2f, 1f, 0f), Level.Player.transform.position, 0.5f);
		Level.Put(Vector3.up);
		Host.Command("50 Horizontal=-1");
		Near(new Vector3(0f, 1f, 3.2f), Level.Player.transform.position, 0.5f);

		Transform camera = Camera.main.transform;
		Host.Command("10 Mouse_Y=-5");
		// Pitch stops at 90 looking down; ten frames the other way end at 300, which is -60 in
		// Unity's 0 to 360 angles.
		Assert.Equal(90f, camera.eulerAngles.x, 1);
		Host.Command("10 Mouse_Y=5");
		Assert.Equal(300f, camera.eulerAngles.x, 1);
		Assert.Equal(90f, camera.eulerAngles.y, 1);

		Host.Command("100");
		Host.Command("1 Jump");
		float rising = Level.Player.GetComponent<Rigidbody>().velocity.y;
		Assert.True(rising > 3f);
		// Holding Jump for ten more frames gives no second jump: the player rises past 1.3 while
		// the upward speed falls by more than 1.
		Host.Command("10 Jump");
		Assert.True(Level.Player.transform.position.y > 1.3f);
		Assert.True(Level.Player.GetComponent<Rigidbody>().velocity.y < rising - 1f);
		Host.Command("100");
		// Once the player has landed at y 1, Jump works again.
		Assert.Equal(1f, Level.Player.transform.position.y, 2);
		Host.Command("1 Jump");
		Assert.True(Level.Player.GetComponent<Rigidbody>().velocity.y > 3f);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Level.Start();
		Host.Command("1 Escape");
		Assert.Contains("pauseMenu: Paused", Host.Screen());
		// Pausing unlocks and shows the cursor and stops time, so 20 frames of walking and turning
		// change nothing.
		Assert.Equal((CursorLockMode.None, true, 0f), (Cursor.lockState, Cursor.visible, Time.timeScale));
		Vector3 position = Level.Player.transform.position;
		Host.Command("20 Vertical=1 Mouse_X=3");
		Assert.Equal(position, Level.Player.transform.position);
		Assert.Equal(0f, Level.Player.transform.eulerAngles.y);
		Host.Command("1 Escape");
		Assert.DoesNotContain("pauseMenu", Host.Screen());
		Assert.Equal((CursorLockMode.Locked, false, 1f), (Cursor.lockState, Cursor.visible, Time.timeScale));
	}

	[Fact]
	public void DeathRestoresThePlayerAndReloadsAndMouse4SetsTheSouls()
	{
		var log = Level.Start();
		Level.Control.ChangeStat("Health", -50f);
		Level.Control.ChangeStat("Armor", 30f);
		PlayerControl.currentNoz = ConsumableEnums.ActiveNoz.suckNoz;
		Host.Command("1 Mouse4");
		// Mouse4 sets the souls to 7777777; M then kills the player, and the reload resets nozzle,
		// health, armor and souls.
		Assert.Equal("7777777 / 10", Level.Hud("soulHUD"));
		Host.Command("1 M");
		Assert.Contains("scene loaded: CircleOfHell", log.TakeLast(3));
		Host.Command("1");
		Assert.Equal(("Standard", "100", "0", "0 / 10"), (Level.Hud("nozzleHUD"), Level.Hud("healthHUD"), Level.Hud("armorHUD"), Level.Hud("soulHUD")));
	}

	[Fact]
	public void SpritesFaceTheCameraAndFiresSpawnTurned()
	{
		Level.Start();
		Host.Command("7 Mouse_X=3 Mouse_Y=-1");
		Vector3 view = Camera.main.transform.forward;
		Assert.True(view.x > 0.3f && view.y < -0.3f);
		foreach (Billboard sprite in Engine.Shown().Select(go => go.GetComponent<Billboard>()).Where(b => b != null))
			Near(view, sprite.transform.forward, 0.01f);
		float[] headings = GameObject.FindGameObjectWithTag("FireParent").GetComponentsInChildren<EnemyStats>().Select(e => e.transform.eulerAngles.y).ToArray();
		// The three fires each get their own heading.
		Assert.Equal(3, headings.Distinct().Count());
	}
}
