using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets Start run in the editor too, where it renames the parent and sets its
/// sprite.
/// </summary>
[ExecuteInEditMode]
public class ItemPickup : ConsumableEnums
{
	MapGenerator mapStats;
	UIUpdater uiObj;
	GameObject capsule;
	public PickupType currentPickup;
	public ActiveNoz currentNoz;
	public PickupSize currentSize;
	public SoulTypes soulType;
	SpriteRenderer sr;
	public bool recharges;
	public float rechargeTime;
	private bool enabledItem = true;
	private float repairAmount;
	private void Start()
	{
		mapStats = FindObjectOfType<MapGenerator>();					// assigns the map generator object
		uiObj = FindObjectOfType<UIUpdater>();							// assigns the ui updater object
		// The trigger must sit on a child of the capsule, because the naming, sprite and destroy
		// steps all act on the parent.
		capsule = gameObject.transform.parent.gameObject;				// assigns the capsule object
		sr = capsule.GetComponentInChildren<SpriteRenderer>();			// assigns the sprite child object on the capsule

		switch (currentPickup)
		{
		case PickupType.nozzle:											// defines behaviours for nozzles
			sr.sprite = Resources.Load<Sprite>("Sprites/PickupNozzle");	// loads the nozzle pickup sprite onto the object
			// GetRandomEnum may return none on circle 0, so the check below turns it into the
			// default nozzle.
			currentNoz = GetRandomEnum<ActiveNoz>();					// assigns a start pickup a random nozzle type
			if (currentNoz == ActiveNoz.none)							// used to ensure that no "None" type gets generated, special case can be added here in future development if "None" becomes an actual pickup type / random generation
			{
				currentNoz = ActiveNoz.defaultNoz;
			}

			if (recharges)
			{
				capsule.name = "NozzleSpawn_" + currentNoz.ToString();		// used for debugging spawns only, object name based off current spawn and changes when a new one is created essentially
			}
			else
			{
				capsule.name = "NozzlePickup_" + currentNoz.ToString();		// used for debugging spawns at start of game (logs what noz is available)
			}

			// This colour mapping has to match the one in OnTriggerStay so that a swapped nozzle
			// shows its matching colour.
			switch (currentNoz)
			{
			case ActiveNoz.defaultNoz:
				sr.color = Color.grey;
				break;
			case ActiveNoz.freezeNoz:
				sr.color = Color.blue;
				break;
			case ActiveNoz.blastNoz:
				sr.color = Color.cyan;
				break;
			case ActiveNoz.pressureNoz:
				sr.color = Color.yellow;
				break;
			case ActiveNoz.suckNoz:
				sr.color = Color.white;
				break;
			}
			break;
		case PickupType.health:
			sr.sprite = Resources.Load<Sprite>("Sprites/PickupHealth");
			if (recharges)
			{
				capsule.name = "HealthSpawn_" + currentSize.ToString();
			}
			else
			{
				capsule.name = "HealthPickup_" + currentSize.ToString();
			}

			switch (currentSize)				// size breakdown for health restoration amounts
			{
			case PickupSize.small:
				sr.color = Color.white;
				repairAmount = 10;
				break;
			case PickupSize.medium:
				sr.color = Color.blue;
				repairAmount = 50;
				break;
			case PickupSize.large:
				sr.color = Color.green;
				repairAmount = 100;
				break;
			}
			break;
		case PickupType.armor:
			sr.sprite = Resources.Load<Sprite>("Sprites/PickupArmor");
			if (recharges)
			{
				capsule.name = "ArmorSpawn_" + currentSize.ToString();
			}
			else
			{
				capsule.name = "ArmorPickup_" + currentSize.ToString();
			}

			switch (currentSize)				// size breakdown for armor restoration amounts
			{
			case PickupSize.small:
				sr.color = Color.white;
				repairAmount = 10;
				break;
			case PickupSize.medium:
				sr.color = Color.blue;
				repairAmount = 50;
				break;
			case PickupSize.large:
				sr.color = Color.green;
				repairAmount = 100;
				break;
			}
			break;
		case PickupType.soul:
			sr.sprite = Resources.Load<Sprite>("Sprites/PickupSoul");			// described above, this is for souls to inflate wallets and can get dropped from enemies
			capsule.name = "SoulPickup_" + soulType.ToString();
			break;
		case PickupType.enemy:
			break;
		default:
			break;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.CompareTag("Player") && other.GetComponent<PlayerControl>() && enabledItem)	// debounce to check that the item can be interacted with, and simple collider detection first between player
		{
			PlayerControl player = other.GetComponent<PlayerControl> ();

			enabledItem = false;	// turns off interact debounce

			switch (currentPickup)
			{
			case PickupType.enemy:
				break;
			case PickupType.nozzle:
				uiObj.nozzleNotif.SetActive (true);
				// The debounce is restored at once because the swap itself is done in
				// OnTriggerStay while F is held.
				enabledItem = true;				// nozzle trigger "sets" a popup message saying the player can press F to interact with the object
				break;
			case PickupType.health:
				// The check is against a fraction of 1, so the stat counts as full only at exactly
				// max.
				if (player.GetStat ("Health") != 1.0f)		//will do nothing if player is at max health and returns interact debounce
				{
					player.ChangeStat ("Health", repairAmount);
					DestroySelf ();			// destroys the instance if the player is not at max health, restoring the player's health basically
				}
				else
				{
					enabledItem = true;
				}
				break;
			case PickupType.armor:
				if (player.GetStat ("Armor") != 1.0f)		//will do nothing if player is at max armor and returns interact debounce
				{
					player.ChangeStat ("Armor", repairAmount);
					DestroySelf ();			// destroys the instance if the player is not at max Armor, restoring the player's armor basically
				}
				else
				{
					enabledItem = true;
				}
				break;
			case PickupType.soul:
				player.ChangeStat ("Souls", 1);		// souls item, increments the player's souls by one to be used later in the game, representing a currency
				DestroySelf ();
				break;
			default:
				break;
			}
		}
	}

	private void OnTriggerStay(Collider other)
	{
		// enabledItem is cleared while a frame is handled, so one held key can not swap again
		// until InteractAgain runs 0.25 seconds later.
		if (other.transform.CompareTag("Player") && other.GetComponent<PlayerControl>() && enabledItem)
		{
			PlayerControl player = other.GetComponent<PlayerControl> ();
			switch (currentPickup)
			{
			case PickupType.nozzle:		// nozzle is the only type that counts if the player "stays" within a trigger
				enabledItem = false;
				uiObj.nozzleNotif.SetActive (true);

				if (Input.GetKey(KeyCode.F))
				{
					ActiveNoz lastNoz;
					// If the name does not parse, lastNoz stays at its default of none, and the
					// pickup then holds none with no colour change.
					System.Enum.TryParse(player.GetStatString ("NozzleType"), out lastNoz);
					// gets the player's last nozzle type to aid in swapping between nozzles
					player.ChangeStatEnum(currentNoz.ToString());
					// changes player's equipped nozzle
					currentNoz = lastNoz;
					// assigns a new current enum for the nozzle
					uiObj.nozzleNotif.SetActive (false);
					switch (currentNoz)
					{// switch statements used for swapping nozzle colour between uses to signify what is available beforehand, and give some player ability to work out what is available
					case ActiveNoz.defaultNoz:
						sr.color = Color.grey;
						break;
					case ActiveNoz.freezeNoz:
						sr.color = Color.blue;
						break;
					case ActiveNoz.blastNoz:
						sr.color = Color.cyan;
						break;
					case ActiveNoz.pressureNoz:
						sr.color = Color.yellow;
						break;
					case ActiveNoz.suckNoz:
						sr.color = Color.white;
						break;
					}
					Invoke("InteractAgain", 0.25f);
					// if you interact with at least one nozzle, applies a refresh on the UI like it would in DestroySelf
				}
				else
				{
					enabledItem = true;
				}
				break;
			default:
				break;
			}
		}
	}


	private void DestroySelf()		// used for recharge spawns, some souls are recharge spawns from NPCs, and some basic item spawns can recharge such as health / armor
	{
		if (!recharges)
		{
			Destroy (capsule);
		}
		else
		{
			sr.enabled = false;										// disables the sprite's renderer
			// Only the sprite is hidden, and enabledItem stays false until BringBackItem runs, so
			// nothing can be picked up during the recharge time.
			Invoke("BringBackItem" ,rechargeTime);					// cycle for a recharge timer takes rechargeTime seconds (a reboot of the item's spawn process) and is a multi use item that can be obtained multiple times through the course of the level, randomising behaviours
		}
	}

	private void BringBackItem()									// used as part of the recharge feature above
	{
		sr.enabled = true;											// turns the sprite's renderer back on, showing the sprite once again
		enabledItem = true;											// allows the item to be interacted with again
		gameObject.SetActive(true);									// resets the object, essentially performing a restart on the spawn to act as a new spawn after recharge has completed
	}

	private void InteractAgain()
	{
		enabledItem = true;											// used with the repair behaviour for nozzles to alow the player to interact again quickly (serves as a sort of debouncer)
	}

	private void OnTriggerExit(Collider other)
	{
		switch (currentPickup)
		{
		case PickupType.nozzle:
			uiObj.nozzleNotif.SetActive (false);					// removes UI notif when nothing is in range of nozzle pickup
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// This reads the circle from mapStats, so MapGenerator must exist before Start runs.
	/// </summary>
	private T GetRandomEnum<T>()									// randomises the item spawn value for nozzles, and "visually" randomises the entry UI for the first weapon spawned
	{
		int index = 1;

		System.Array values = System.Enum.GetValues(typeof(T));	// takes the Enum.Values used for a certain type

		switch (mapStats.GetStatInt("circle"))						// conditional loop used for entry UI spawn, for the first set of nozzle pickups, spawn ranges are different so the entry weapon always differs per level
		{
		case 0:
			index = 2;												// first circle, there are 3 spawns with 2 different random values, hence it is index 2
			break;
		case 1:
			index = 3;												// second circle has 3 random spawns, default, suck noz, or blast noz, hence index 3
			break;
		case 2:
			index = 4;												// third circle has 4 random spawns, default, suck, blast, or ice nozzle, hence index 4
			break;
		case 3:
			index = values.Length;									// fourth circle has ALL spawns accessibile, random comparison like normal for nozzle pickups, so that the player can get any weapon at any time
			break;
		default:
			index = values.Length;
			break;
		}

		// The max is exclusive, so index 2 gives none or defaultNoz and values.Length gives every type.
		return (T) values.GetValue (Random.Range(0, index));			// returns a random value from the first "index" entries of the enum
	}
}
