/*
 * Checks pickups in a started level: health and armor pickups, a soul, and nozzle capsules swapped
 * with F. The player is placed or walked, and the results are read from stats, sprites, HUD text
 * and the screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
	[Fact]
	public void HealthAndArmorRestoreTheirSizeAndARechargingOneComesBack()
	{
		Level.Start();
		SpriteRenderer health = Level.Find("HealthSpawn_medium").GetComponentInChildren<SpriteRenderer>();
		Level.Put(new Vector3(5f, 1f, 0f));
		// At full health, standing at (5, 1, 0) leaves the health pickup on.
		Host.Command("5");
		Assert.True(health.enabled);
		Level.Put(new Vector3(9f, 1f, 0f));
		// The fire at (9, 1, 0) brings raw health to 80 to 95; walking left then takes the medium
		// health pickup, back to 100.
		Host.Command("50");
		Assert.InRange(Level.Control.GetStat("RawHealth"), 80f, 95f);
		Host.Command("50 Horizontal=-1");
		Assert.Equal(100f, Level.Control.GetStat("RawHealth"));
		Assert.False(health.enabled);
		// The taken pickup returns after more than 490 frames and within 500.
		Host.Command("490");
		Assert.False(health.enabled);
		Host.Command("10");
		Assert.True(health.enabled);

		Level.Put(new Vector3(0f, 1f, 6f));
		Host.Command("2");
		// The large armor gives 100 and is removed, not recharged.
		Assert.Equal("100", Level.Hud("armorHUD"));
		Assert.Null(Level.Find("ArmorPickup_large"));
	}

	[Fact]
	public void ASoulCountsOnTheHudAndIsGone()
	{
		Level.Start();
		Host.Command("60 Vertical=-1");
		// Walking back for 60 frames picks up one soul; the two left stand at x -3 and 3.
		Assert.Equal("1 / 10", Level.Hud("soulHUD"));
		Assert.Equal(new[] { -3f, 3f }, Engine.Shown().Where(go => go.name == "SoulPickup_enemy").Select(go => go.transform.position.x));
	}

	[Fact]
	public void ANozzleFromTheCirclesRangeSwapsWithThePlayersOnF()
	{
		Level.Start();
		Assert.NotNull(Level.Find("NozzleSpawn_defaultNoz"));
		Level.Start(3);
		GameObject capsule = Engine.Shown().Single(go => go.name.StartsWith("NozzleSpawn_"));
		ItemPickup pickup = capsule.GetComponentInChildren<ItemPickup>();
		SpriteRenderer sprite = capsule.GetComponentInChildren<SpriteRenderer>();
		Assert.Contains(pickup.currentNoz, new[] { ConsumableEnums.ActiveNoz.defaultNoz, ConsumableEnums.ActiveNoz.pressureNoz, ConsumableEnums.ActiveNoz.freezeNoz, ConsumableEnums.ActiveNoz.blastNoz, ConsumableEnums.ActiveNoz.suckNoz });
		Assert.Equal("NozzleSpawn_" + pickup.currentNoz, capsule.name);
		Assert.Equal(pickup.currentNoz == ConsumableEnums.ActiveNoz.defaultNoz ? Color.grey : pickup.currentNoz == ConsumableEnums.ActiveNoz.pressureNoz ? Color.yellow : pickup.currentNoz == ConsumableEnums.ActiveNoz.freezeNoz ? Color.blue : pickup.currentNoz == ConsumableEnums.ActiveNoz.blastNoz ? Color.cyan : Color.white, sprite.color);

		pickup.currentNoz = ConsumableEnums.ActiveNoz.blastNoz;
		Host.Command("60 Horizontal=-1");
		Assert.Contains("nozzleNotif", Host.Screen());
		// F swaps the player's nozzle with the capsule's: the player gets Blast, and the capsule
		// gets the default in grey.
		Host.Command("1 F");
		Assert.Equal("Blast", Level.Hud("nozzleHUD"));
		Assert.Equal((ConsumableEnums.ActiveNoz.defaultNoz, Color.grey), (pickup.currentNoz, sprite.color));
		Assert.DoesNotContain("nozzleNotif", Host.Screen());
		// Ten more frames of F swap nothing, but within five further frames it swaps back, leaving
		// Standard on the player and cyan on the capsule.
		Host.Command("10 F");
		Assert.Equal("Blast", Level.Hud("nozzleHUD"));
		Host.Command("5 F");
		Assert.Equal("Standard", Level.Hud("nozzleHUD"));
		Assert.Equal(Color.cyan, sprite.color);

		Host.Command("15");
		Assert.Contains("nozzleNotif", Host.Screen());
		Host.Command("60 Horizontal=1");
		Assert.DoesNotContain("nozzleNotif", Host.Screen());
	}
}
