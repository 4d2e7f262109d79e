using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs, built in code as the editor would hold them; art and sound are blank
/// placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each prefab is built as a scene object, and Register then takes it out of the scene, so
	/// nothing built here stays in a loaded scene.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("CircleOfHell", CircleOfHell);
		// Paths come from the enum names, so renaming an EnemyType value moves its prefab path.
		foreach (ConsumableEnums.EnemyType type in new[] { ConsumableEnums.EnemyType.fire, ConsumableEnums.EnemyType.fireBlue, ConsumableEnums.EnemyType.firePurple, ConsumableEnums.EnemyType.fireRed,
			ConsumableEnums.EnemyType.imp, ConsumableEnums.EnemyType.bloater, ConsumableEnums.EnemyType.demon, ConsumableEnums.EnemyType.bossSuckubus, ConsumableEnums.EnemyType.projectileKiss })
			Resources.Register("Prefabs/Enemies/" + type, Enemy(type));
		// This second kiss is kept under its own name and path; the projectileKiss prefab from the
		// loop above stays registered too.
		GameObject kiss = Enemy(ConsumableEnums.EnemyType.projectileKiss);
		kiss.name = "SuckubusKiss";
		Resources.Register("Prefabs/Enemies/SuckubusKiss", kiss);
		Resources.Register("Prefabs/Pickups/HealthPickup", Pickup("HealthPickup", ConsumableEnums.PickupType.health, ConsumableEnums.PickupSize.small, false));
		Resources.Register("Prefabs/Pickups/ArmorPickup", Pickup("ArmorPickup", ConsumableEnums.PickupType.armor, ConsumableEnums.PickupSize.small, false));
		Resources.Register("Prefabs/Pickups/NozzlePickup", Pickup("NozzlePickup", ConsumableEnums.PickupType.nozzle, ConsumableEnums.PickupSize.none, false));
		Resources.Register("Prefabs/Pickups/SoulPickup", Pickup("SoulPickup", ConsumableEnums.PickupType.soul, ConsumableEnums.PickupSize.none, false));
		// Each shot's tag is its coolant name, so a tag check tells which coolant it is.
		foreach (string coolant in new[] { "Water", "Ice", "Cluster", "Air" })
		{
			GameObject shot = new GameObject(coolant) { tag = coolant };
			shot.AddComponent<Rigidbody>();
			shot.AddComponent<SphereCollider>().isTrigger = true;
			shot.AddComponent<WaterBehavior>();
			Resources.Register("Prefabs/Ammo/" + coolant, shot);
		}
		foreach (string sprite in new[] { "PickupNozzle", "PickupHealth", "PickupArmor", "PickupSoul" })
			Resources.Register("Sprites/" + sprite, new Sprite { name = sprite });
	}

	/// <summary>A capsule that rests on the ground, with a child trigger that holds the ItemPickup and a child
	/// sprite.</summary>
	static GameObject Pickup(string name, ConsumableEnums.PickupType type, ConsumableEnums.PickupSize size, bool recharges)
	{
		// The capsule and its trigger child both carry the Pickup tag, so a tag check matches
		// whichever of the two is touched.
		GameObject capsule = new GameObject(name) { tag = "Pickup" };
		capsule.AddComponent<Rigidbody>().drag = 1f;
		CapsuleCollider body = capsule.AddComponent<CapsuleCollider>();
		// Radius 0.25 and height 1: placed at y 0.5, as in CircleOfHell, the bottom sits at y 0.
		body.radius = 0.25f;
		body.height = 1f;
		GameObject trigger = Child(capsule, "Trigger", Vector3.zero);
		trigger.tag = "Pickup";
		SphereCollider reach = trigger.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 1f;
		ItemPickup item = trigger.AddComponent<ItemPickup>();
		item.currentPickup = type;
		item.currentSize = size;
		// Only soul pickups hold a soul type, enemy; all others hold none.
		item.soulType = type == ConsumableEnums.PickupType.soul ? ConsumableEnums.SoulTypes.enemy : ConsumableEnums.SoulTypes.none;
		item.recharges = recharges;
		// This is used only where recharges is true.
		item.rechargeTime = 10f;
		SpriteChild(capsule);
		return capsule;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void SpriteChild(GameObject parent)
	{
		Add<SpriteRenderer>(parent, "Sprite").gameObject.AddComponent<Billboard>();
	}

	/// <summary>A fire is a trigger that stands still; the others are bodies, and a kiss is not pulled down.</summary>
	static GameObject Enemy(ConsumableEnums.EnemyType type)
	{
		GameObject enemy = new GameObject(type.ToString()) { tag = "Enemy" };
		EnemyStats stats = enemy.AddComponent<EnemyStats>();
		stats.currentEnemy = type;
		stats.enemyIdle = Clip("idle");
		stats.enemyIdleWeak = Clip("idle weak");
		stats.enemyTakeDamage = Clip("take damage");
		stats.enemyDeathNoise = Clip("death");
		enemy.AddComponent<AudioSource>();
		// This goes by name: fire, fireBlue, firePurple and fireRed all start with "fire" and get
		// a trigger with no Rigidbody.
		if (type.ToString().StartsWith("fire"))
		{
			enemy.AddComponent<BoxCollider>().isTrigger = true;
			enemy.AddComponent<RandomRotation>();
		}
		else
		{
			Rigidbody body = enemy.AddComponent<Rigidbody>();
			body.drag = 1f;
			// The kiss keeps its drag but has no gravity.
			body.useGravity = type != ConsumableEnums.EnemyType.projectileKiss;
			enemy.AddComponent<CapsuleCollider>().height = 2f;
		}
		SpriteChild(enemy);
		return enemy;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// The offset is in world axes and is added before parenting, so it equals the local offset
		// only while the parent is unrotated and unscaled.
		child.transform.position = parent.transform.position + localPosition;
		child.transform.parent = parent.transform;
		return child;
	}

	static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name, Vector3.zero).AddComponent<T>();
	}

	static Text Label(GameObject parent, string name, string text)
	{
		Text label = Add<Text>(parent, name);
		label.text = text;
		return label;
	}

	static void MainMenu()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();

		GameObject canvas = new GameObject("Canvas");
		MainMenuInteractivity menu = canvas.AddComponent<MainMenuInteractivity>();
		menu.gameTitle = Label(canvas, "gameTitle", "A Firefighter in the Circles of Hell");
		menu.buttons = new[] { Add<Button>(canvas, "Play"), Add<Button>(canvas, "Credits"), Add<Button>(canvas, "Quit") };
		// The button order is Play, Credits, Quit; Credits and closeCredits call the same method,
		// with false and true.
		menu.buttons[0].onClick = menu.Play;
		menu.buttons[1].onClick = () => menu.Credits(false);
		menu.buttons[2].onClick = menu.Quit;
		menu.closeCredits = Add<Button>(canvas, "closeCredits");
		menu.closeCredits.onClick = () => menu.Credits(true);
		// The close button starts hidden.
		menu.closeCredits.gameObject.SetActive(false);
		menu.autopsy = new GameObject("autopsy");

		new GameObject("Menu Player").AddComponent<PlayerControl>().mainMenu = true;
	}

	static GameObject Placed(string name, string tag, Vector3 position)
	{
		GameObject placed = new GameObject(name) { tag = tag };
		placed.transform.position = position;
		return placed;
	}

	static void CircleOfHell()
	{
		// A box of size 1 scaled to 300 x 1 x 300 at y -0.5, so its top face lies at y 0 and it
		// spans -150 to 150 in x and z.
		Placed("Ground", "Ground", new Vector3(0f, -0.5f, 0f)).AddComponent<BoxCollider>().transform.localScale = new Vector3(300f, 1f, 300f);

		// At y 1, a capsule of height 2 has its bottom at y 0, on the ground.
		GameObject player = Placed("Player", "Player", new Vector3(0f, 1f, 0f));
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.drag = 2f;
		body.freezeRotation = true;
		player.AddComponent<CapsuleCollider>().height = 2f;
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.hose = Add<ParticleSystem>(player, "Hose").gameObject;
		control.playerAudio = player.AddComponent<AudioSource>();
		control.pickupAudio = player.AddComponent<AudioSource>();
		control.hoseAudio = player.AddComponent<AudioSource>();
		control.playerSFXHurt = new[] { Clip("hurt"), Clip("hurt 2") };
		control.pickupSFX = new[] { Clip("health"), Clip("armor"), Clip("nozzle"), Clip("soul") };
		control.hoseSFX = new[] { Clip("spray"), Clip("suction") };
		// The camera is 0.8 above the player's centre, so at y 1.8 while the player stands at y 1.
		GameObject camera = Child(player, "Main Camera", new Vector3(0f, 0.8f, 0f));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraController>();

		GameObject hud = new GameObject("HUD");
		UIUpdater ui = hud.AddComponent<UIUpdater>();
		hud.AddComponent<AudioSource>();
		ui.locationHUD = Label(hud, "locationHUD", "");
		ui.locationHUD.gameObject.AddComponent<Animator>();
		ui.nozzleHUD = Label(hud, "nozzleHUD", "");
		ui.healthHUD = Label(hud, "healthHUD", "");
		ui.armorHUD = Label(hud, "armorHUD", "");
		ui.soulHUD = Label(hud, "soulHUD", "");
		ui.hoseViewmodel = Add<Image>(hud, "hoseViewmodel");
		ui.hoseHUD = Add<Image>(hud, "hoseHUD");
		ui.nozzleNotif = Label(hud, "nozzleNotif", "Press F to swap nozzles").gameObject;
		ui.nozzleNotif.SetActive(false);
		Text fps = Label(hud, "FPS", "");
		fps.gameObject.AddComponent<FPSCounter>().display_Text = fps;
		control.pauseMenu = Label(hud, "pauseMenu", "Paused").gameObject;
		control.pauseMenu.SetActive(false);

		MapGenerator map = new GameObject("MapGenerator").AddComponent<MapGenerator>();
		map.circle = Host.circle;
		// Ten souls per circle, with circles counted from 0: circle 0 gives 10 and circle 2 gives
		// 30.
		map.souls = 10 * (Host.circle + 1);

		new GameObject("CoreScript").AddComponent<CoreScript>();
		Placed("FireParent", "FireParent", Vector3.zero);
		Placed("EnemyParent", "EnemyParent", Vector3.zero);
		// Fire markers hold only a tag and a position.
		Placed("Fire", "Fire", new Vector3(9f, 0.5f, 0f));
		Placed("Fire", "Fire", new Vector3(-10f, 0.5f, 12f));
		Placed("Fire", "Fire", new Vector3(10f, 0.5f, 12f));
		// The nozzle and health pickups recharge; the armor and soul pickups do not.
		Pickup("NozzlePickup", ConsumableEnums.PickupType.nozzle, ConsumableEnums.PickupSize.none, true).transform.position = new Vector3(-5f, 0.5f, 0f);
		Pickup("HealthPickup", ConsumableEnums.PickupType.health, ConsumableEnums.PickupSize.medium, true).transform.position = new Vector3(5f, 0.5f, 0f);
		Pickup("ArmorPickup", ConsumableEnums.PickupType.armor, ConsumableEnums.PickupSize.large, false).transform.position = new Vector3(0f, 0.5f, 6f);
		// Three souls, at x -3, 0 and 3, all at z -5.
		for (int i = -1; i <= 1; i++)
			Pickup("SoulPickup", ConsumableEnums.PickupType.soul, ConsumableEnums.PickupSize.none, false).transform.position = new Vector3(i * 3f, 0.5f, -5f);
		Pad(ConsumableEnums.EnemyType.imp, new Vector3(0f, 0f, 40f));
		Pad(ConsumableEnums.EnemyType.bloater, new Vector3(-30f, 0f, 30f));
		Pad(ConsumableEnums.EnemyType.demon, new Vector3(0f, 0f, -110f));
		Pad(ConsumableEnums.EnemyType.bossSuckubus, new Vector3(110f, 0f, 0f));
	}

	/// <summary>
	/// A spawn pad is an EnemyStats marked spawnPad that names the enemy type; it has no collider
	/// or body.
	/// </summary>
	static void Pad(ConsumableEnums.EnemyType type, Vector3 position)
	{
		EnemyStats pad = Placed("EnemySpawn", "EnemySpawn", position).AddComponent<EnemyStats>();
		pad.spawnPad = true;
		pad.currentEnemy = type;
	}
}
