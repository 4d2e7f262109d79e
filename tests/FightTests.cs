/*
 * Checks combat by running frames with inputs held through Host.Command, then reading tags, names,
 * velocities, HUD text and the log. Each test starts with Level.Start, but
 * PlayerControl.currentNoz is a static member that the tests set directly. The timings below are
 * counted in frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	/// <summary>A projectile of the given coolant where the test puts it.</summary>
	static GameObject Shot(string coolant, Vector3 at) => (GameObject)Object.Instantiate(Resources.Load("Prefabs/Ammo/" + coolant), at, Quaternion.identity);

	[Fact]
	public void Fire1SpraysWaterAwayFromThePlayerWhoRecoilsWhileTheHoseRuns()
	{
		Level.Start();
		ParticleSystem spray = Level.Control.hose.GetComponent<ParticleSystem>();
		Host.Command("10 Fire1");
		GameObject[] water = Tagged("Water");
		// Ten frames of Fire1 give five drops, one every second frame, and each moves along +z
		// faster than 8.
		Assert.Equal(5, water.Length);
		Assert.All(water, w => Assert.InRange(w.transform.localScale.x, 0.05f, 0.2f));
		Assert.All(water, w => Assert.True(w.GetComponent<Rigidbody>().velocity.z > 8f));
		// The player recoils along -z, against the spray.
		Assert.True(Level.Player.GetComponent<Rigidbody>().velocity.z < -0.2f);
		Assert.True(spray.emission.enabled && Level.Control.hoseAudio.isPlaying);
		Host.Command("2");
		// Two frames after Fire1 is let go, the spray and the hose sound are both off.
		Assert.False(spray.emission.enabled || Level.Control.hoseAudio.isPlaying);
	}

	[Fact]
	public void EachNozzleFiresAtItsRateAndFire2PushesHalfAndLastsAFifth()
	{
		Level.Start();
		PlayerControl.currentNoz = ConsumableEnums.ActiveNoz.blastNoz;
		Host.Command("1");
		Host.Command("1 Fire1");
		GameObject full = Tagged("Cluster").Single();
		Assert.Equal(1f, full.transform.localScale.x);
		Host.Command("10");
		Host.Command("1 Fire2");
		// After ten idle frames, Fire2 fires a cluster at half the z speed of the Fire1 one.
		GameObject shotgun = Tagged("Cluster").Single(c => c != full);
		Assert.Equal(full.GetComponent<Rigidbody>().velocity.z / 2f, shotgun.GetComponent<Rigidbody>().velocity.z, 0);
		// The Fire2 cluster lasts its own frame and 19 more, then goes while the Fire1 one stays.
		Host.Command("19");
		Assert.Contains(shotgun, Tagged("Cluster"));
		Host.Command("1");
		Assert.DoesNotContain(shotgun, Tagged("Cluster"));
		Assert.Contains(full, Tagged("Cluster"));
		Host.Command("50 Fire1");
		Assert.Equal(6, Tagged("Cluster").Length);

		PlayerControl.currentNoz = ConsumableEnums.ActiveNoz.pressureNoz;
		Host.Command("20");
		Host.Command("10 Fire1");
		Assert.Equal(10, Tagged("Water").Length);
		Host.Command("100");
		PlayerControl.currentNoz = ConsumableEnums.ActiveNoz.suckNoz;
		Host.Command("1");
		Host.Command("10 Fire1");
		Assert.Equal(10, Tagged("Air").Length);
		// The suck nozzle pulls the player forward along +z, against the water recoil.
		Assert.True(Level.Player.GetComponent<Rigidbody>().velocity.z > 1f);
	}

	[Fact]
	public void AProjectileIsRemovedOnSolidGroundOrBelowTheWorld()
	{
		var log = Level.Start();
		// Of shots at y 1, y 0 and y -100.1, only the first is left after a frame, and the log
		// holds one 'Non-water hit!' print.
		GameObject passing = Shot("Water", new Vector3(0f, 1f, 6f));
		GameObject landing = Shot("Water", new Vector3(20f, 0f, 20f));
		GameObject falling = Shot("Water", new Vector3(50f, -100.1f, 50f));
		Host.Command("1");
		Assert.True(passing);
		Assert.False(landing);
		Assert.False(falling);
		Assert.Single(log, "print: Non-water hit!");
	}

	[Fact]
	public void EnemiesTakeEachCoolantsDamageAndFiresHealAndGrow()
	{
		Level.Start();
		GameObject imp = Level.Find("imp");
		Transform sprite = imp.GetComponentInChildren<SpriteRenderer>().transform;
		// The tag, not the prefab, picks the coolant. From 15 health the values give Gas no change
		// at full health, then Water -1, Ice -3, Air -3.5 and Gas +1; the sprite's x scale is
		// health over 15.
		foreach ((string coolant, float health) in new[] { ("Gas", 15f), ("Water", 14f), ("Ice", 11f), ("Air", 7.5f), ("Gas", 8.5f) })
		{
			Shot("Water", imp.transform.position).tag = coolant;
			Host.Command("1");
			Assert.Equal(health / 15f, sprite.localScale.x, 3);
		}

		GameObject fire = Level.Find("fire");
		float height = fire.transform.localScale.y;
		Host.Command("50");
		Assert.InRange(fire.transform.localScale.y - height, 0.08f, 0.1f);
		// In 50 frames the fire grows 0.08 to 0.1 taller and stays centred at half its height.
		Assert.Equal(fire.transform.localScale.y / 2f, fire.transform.position.y, 3);
	}

	[Fact]
	public void EnemiesChaseJumpAndTheBossKissesOnlyWhenTheySeeThePlayer()
	{
		Level.Start();
		GameObject imp = Level.Find("imp"), demon = Level.Find("demon"), boss = Level.Find("bossSuckubus");
		imp.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		float highest = 0f;
		for (int i = 0; i < 100; i++)
		{
			Host.Command("1");
			highest = System.Math.Max(highest, demon.transform.position.y);
		}
		// Before the player is seen, the turned imp ends below z 36 and the demon only jumps in
		// place, above 1.3 at (0, -110).
		Assert.True(imp.transform.position.z < 36f);
		Assert.True(highest > 1.3f);
		Assert.Equal((0f, -110f), (demon.transform.position.x, demon.transform.position.z));
		Assert.Null(Level.Find("SuckubusKiss"));

		Level.Put(new Vector3(20f, 1f, -20f));
		Host.Command("1");
		Assert.Single(Engine.Shown(), go => go.name == "SuckubusKiss");
		Host.Command("50");
		Assert.True(demon.transform.position.z > -109f);
		Assert.True(boss.transform.position.x < 109f);
		// Kiss timing after the move: still one at 291 frames, two by 311 and one again by 461,
		// with health down to 98.
		Host.Command("240");
		Assert.Single(Engine.Shown(), go => go.name == "SuckubusKiss");
		Host.Command("20");
		Assert.Equal(2, Engine.Shown().Count(go => go.name == "SuckubusKiss"));
		Host.Command("150");
		Assert.Single(Engine.Shown(), go => go.name == "SuckubusKiss");
		Assert.Equal("98", Level.Hud("healthHUD"));
	}

	[Fact]
	public void ADeadEnemyFlingsItsSoulsHidesAndGoesWhenItsDeathSoundEnds()
	{
		Level.Start();
		GameObject fire = Level.Find("fire");
		GameObject[] placed = Engine.Shown().Where(go => go.name == "SoulPickup_enemy").ToArray();
		Shot("Cluster", fire.transform.position);
		Host.Command("1");
		// A Cluster shot kills the fire in one frame: collider and sprites go off and three or
		// four new souls appear, at least one flung sideways.
		Assert.False(fire.GetComponent<Collider>().enabled);
		Assert.All(fire.GetComponentsInChildren<SpriteRenderer>(), sprite => Assert.False(sprite.enabled));
		GameObject[] souls = Engine.Shown().Where(go => go.name == "SoulPickup_enemy").Except(placed).ToArray();
		Assert.InRange(souls.Length, 3, 4);
		Assert.Contains(souls, soul => new Vector3(soul.GetComponent<Rigidbody>().velocity.x, 0f, soul.GetComponent<Rigidbody>().velocity.z).magnitude > 0.1f);
		Host.Command("49");
		Assert.True(fire);
		Host.Command("1");
		Assert.False(fire);

		Level.Put(new Vector3(souls[0].transform.position.x, 1f, souls[0].transform.position.z));
		Host.Command("1");
		Assert.StartsWith(Level.Control.GetStat("Souls") + " / 10", Level.Hud("soulHUD"));
		Assert.True(Level.Control.GetStat("Souls") >= 1f);
	}

	[Fact]
	public void TouchingAnEnemyHurtsTheArmorThenTheHealthAtItsRateUntilDeathReloads()
	{
		var log = Level.Start();
		Level.Control.ChangeStat("Armor", 2f);
		Level.Put(new Vector3(9f, 1f, 0f));
		Host.Command("1");
		// With 2 armor on the fire, the first frame takes one armor point and the ninth the other,
		// so the fire hurts once every eight frames.
		Assert.Equal(("1", "100"), (Level.Hud("armorHUD"), Level.Hud("healthHUD")));
		Host.Command("7");
		Assert.Equal("1", Level.Hud("armorHUD"));
		Host.Command("1");
		Assert.Equal(("0", "100"), (Level.Hud("armorHUD"), Level.Hud("healthHUD")));
		PlayerControl.currentNoz = ConsumableEnums.ActiveNoz.freezeNoz;
		Host.Command("8");
		Assert.Equal("97", Level.Hud("healthHUD"));

		PlayerControl.currentNoz = ConsumableEnums.ActiveNoz.defaultNoz;
		Host.Command("1");
		GameObject imp = Level.Find("imp");
		// Next to the imp, one frame takes health from 97 to 92, and 24 more take nothing.
		Level.Put(new Vector3(imp.transform.position.x + 0.8f, 1f, imp.transform.position.z));
		Host.Command("1");
		Assert.Equal("92", Level.Hud("healthHUD"));
		Host.Command("24");
		Assert.Equal("92", Level.Hud("healthHUD"));

		// 92 - 91 leaves 1, so one touch of the fire kills and reloads; a frame later health is
		// 100.
		Level.Control.ChangeStat("Health", -91f);
		Level.Put(new Vector3(9f, 1f, 0f));
		Host.Command("1");
		Assert.Contains("scene loaded: CircleOfHell", log.TakeLast(2));
		Host.Command("1");
		Assert.Equal("100", Level.Hud("healthHUD"));
	}
}
