using UnityEngine;

public class EnemyStats : ConsumableEnums
{	
	enum specialList
	{
		none,
		kiss,
	}

	bool damageSoundDB = true;
	float initialSFXPitch = 1;
	bool specialDB = true;
	bool healDB = true;
	bool jumpDB = true;

	public EnemyType currentEnemy;
	/// <summary>
	/// Spawn pads skip all setup and Update, so drops, player and audio stay unset on them.
	/// </summary>
	public bool spawnPad;	// used for the spawn pads to create the icons for new enemies
	Rigidbody rb;
	GameObject player;
	float enemyHealth;
	float enemyMaxHealth;
	float enemySpeed;
	float visionDistance;
	bool doesJump;
	float enemyDamage;
	bool healsOverTime;
	float healAmount;
	bool isDead = false;
	float dropChance;
	int soulDrops;
	NPCMovement movementStrat;
	bool destroyOnTouch = false;
	int suicideEnemy = 0;
	specialList specialMove = specialList.none;
	Vector3 rootPos;

	Object[] drops;
	AudioSource enemyAudio;
	public AudioClip enemyIdle;
	public AudioClip enemyIdleWeak;
	public AudioClip enemyTakeDamage;
	public AudioClip enemyDeathNoise;

	void Start ()
	{
		if (!spawnPad)
		{
			player = FindObjectOfType<PlayerControl>().gameObject;
			drops = Resources.LoadAll ("Prefabs/Pickups");
			rb = GetComponent<Rigidbody> ();
			enemyAudio = GetComponent<AudioSource>();

			switch (currentEnemy)
			{
			case EnemyType.none:
				enemyHealth = 0;
				enemyMaxHealth = 0;
				enemySpeed = 0;
				visionDistance = 0;
				doesJump = false;
				enemyDamage = 0;
				healsOverTime = false;
				healAmount = 0;
				dropChance = 0;
				soulDrops = 0;
				movementStrat = NPCMovement.none;
				break;
			case EnemyType.fire:
				// Fires start at half of max health, so they begin at half height and grow as they
				// heal.
				enemyHealth = 12.5f;
				enemyMaxHealth = 25;
				enemySpeed = 0;
				visionDistance = 0;
				doesJump = false;
				// Damage is stored as a negative value, as read through GetStat.
				enemyDamage = -1;
				healsOverTime = true;
				healAmount = 0.25f;
				dropChance = 10;
				soulDrops = 3;
				movementStrat = NPCMovement.none;
				break;
			case EnemyType.fireBlue:
				enemyHealth = 25;
				enemyMaxHealth = 50;
				enemySpeed = 0;
				visionDistance = 0;
				doesJump = false;
				enemyDamage = -2;
				healsOverTime = true;
				healAmount = 0.5f;
				dropChance = 20;
				soulDrops = 6;
				movementStrat = NPCMovement.none;
				break;
			case EnemyType.firePurple:
				enemyHealth = 35;
				enemyMaxHealth = 70;
				enemySpeed = 0;
				visionDistance = 0;
				doesJump = false;
				enemyDamage = -5;
				healsOverTime = true;
				healAmount = 0.75f;
				dropChance = 30;
				soulDrops = 12;
				movementStrat = NPCMovement.none;
				break;
			case EnemyType.fireRed:
				enemyHealth = 50;
				enemyMaxHealth = 100;
				enemySpeed = 0;
				visionDistance = 0;
				doesJump = false;
				enemyDamage = -10;
				healsOverTime = true;
				healAmount = 1;
				dropChance = 50;
				soulDrops = 18;
				movementStrat = NPCMovement.none;
				break;
			case EnemyType.imp:
				enemyHealth = 15;
				enemyMaxHealth = 15;
				enemySpeed = 5;
				visionDistance = 999;
				doesJump = true;
				enemyDamage = -5;
				healsOverTime = false;
				healAmount = 0;
				dropChance = 5;
				soulDrops = 3;
				movementStrat = NPCMovement.target;
				break;
			case EnemyType.bloater:
				enemyHealth = 25;
				enemyMaxHealth = 50;
				enemySpeed = 1;
				visionDistance = 999;
				doesJump = false;
				enemyDamage = -30;
				healsOverTime = true;
				healAmount = 0.25f;
				dropChance = 30;
				soulDrops = 5;
				movementStrat = NPCMovement.target;
				break;
			case EnemyType.demon:
				enemyHealth = 50;
				enemyMaxHealth = 50;
				enemySpeed = 4;
				visionDistance = 100;
				doesJump = true;
				enemyDamage = -15;
				healsOverTime = false;
				healAmount = 0;
				dropChance = 10;
				soulDrops = 6;
				movementStrat = NPCMovement.targetRaycast;
				break;
			case EnemyType.bossSuckubus:
				enemyHealth = 100;
				enemyMaxHealth = 100;
				enemySpeed = 3;
				visionDistance = 100;
				doesJump = true;
				enemyDamage = -45;
				healsOverTime = false;
				healAmount = 0;
				dropChance = 15;
				soulDrops = 9;
				movementStrat = NPCMovement.targetRaycast;
				specialMove = specialList.kiss;
				initialSFXPitch = 1.25f;
				break;
			case EnemyType.projectileKiss:
				enemyHealth = 1;
				enemyMaxHealth = 1;
				enemySpeed = 15;
				visionDistance = 999;
				doesJump = false;
				enemyDamage = -2;
				healsOverTime = false;
				healAmount = 0.25f;
				dropChance = 0;
				soulDrops = 0;
				movementStrat = NPCMovement.target;
				initialSFXPitch = 0.5f;
				destroyOnTouch = true;
				// After this many seconds EnemyDeath runs on its own, so the kiss projectile has a
				// limited lifetime even if it hits nothing.
				suicideEnemy = 24;
				break;
			default:
				break;
			}

			// The anchor is lowered by the health fraction, so a fire at 12.5 of 25 starts 0.5
			// below its spawn height.
			rootPos = gameObject.transform.position - new Vector3 (0, enemyHealth/enemyMaxHealth, 0);

			if (suicideEnemy > 0)
			{
				// Invoke takes whole seconds here, and the value must be above zero to schedule
				// the timed death.
				Invoke ("EnemyDeath", suicideEnemy);
			}
		}
	}

	void Update ()
	{
		if (!spawnPad) // used to turn off Update behaviours for Spawn pads (enemy creation only)
		{
			if (healsOverTime && healDB && !isDead)
			{
				// The heal is applied at most once every 0.1 seconds whatever the frame rate,
				// because this flag is reset only by HealDebounce.
				healDB = false;

				if (enemyHealth < enemyMaxHealth)
				{
					// One step may overshoot the max by part of healAmount, and the growth check
					// above stops any further healing.
					enemyHealth += healAmount;
				}

				Invoke ("HealDebounce", 0.1f);
			}

			if (currentEnemy == EnemyType.fire || currentEnemy == EnemyType.fireBlue || currentEnemy == EnemyType.firePurple || currentEnemy == EnemyType.fireRed) // used to scale the FIRE enemies down for effect
			{
				gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x, enemyHealth / enemyMaxHealth, gameObject.transform.localScale.z);
				// The height equals the health fraction and the position sits half that height
				// above rootPos, so the base stays on the same spot while the fire shrinks.
				gameObject.transform.position = rootPos + new Vector3 (0, enemyHealth / enemyMaxHealth / 2, 0);

				if (!enemyAudio.isPlaying)
				{
					if (enemyHealth / enemyMaxHealth >= 0.5f)
					{
						enemyAudio.PlayOneShot (enemyIdle, 0.75f);
					}
					else
					{
						enemyAudio.PlayOneShot (enemyIdleWeak, 0.75f);
					}
				}
			}
			else
			{
				gameObject.GetComponentInChildren<SpriteRenderer> ().gameObject.transform.localScale = new Vector3 (enemyHealth / enemyMaxHealth, enemyHealth / enemyMaxHealth, enemyHealth / enemyMaxHealth);
				// this looks for the sprite on the enemy (gameobject nested) and scales it down first so that the drops don't end up clipping through the ground
			}

			Vector3 endPoint;
			endPoint = player.transform.position;
			float distToTarget = Vector3.Distance (transform.position, endPoint);
			// sets up two variables, the end point to get towards being the player's position, and the distToTarget for which enemy is within the vision distance

			Vector3 vec;

			switch (movementStrat)
			{
			case NPCMovement.wander:
				rb.AddForce (new Vector3 (Random.Range(-enemySpeed, enemySpeed), Random.Range(-enemySpeed, enemySpeed), Random.Range(-enemySpeed, enemySpeed)));
				break;
			case NPCMovement.target:
				vec = Vector3.zero;
				// A distance of exactly zero is skipped, since there is no direction to normalise.
				if (distToTarget > 0 && distToTarget <= visionDistance)
				{
					vec = endPoint - transform.position;	// simple vector point to player and throw that vector in the direction of the player using the enemy's speed stat
					rb.AddForce(vec.normalized * enemySpeed * Time.deltaTime, ForceMode.VelocityChange);
				}
				break;
			case NPCMovement.targetRaycast:										// uses a raycast to the player to determine if they can run into the player
				vec = Vector3.zero;
				if (RaycastToPlayer())
				{
					vec = endPoint - transform.position;
					rb.AddForce(vec.normalized * enemySpeed * Time.deltaTime, ForceMode.VelocityChange);
				}
				break;
			case NPCMovement.none:
				break;
			default:
				break;
			}

			switch (specialMove)
			{
			case specialList.kiss:
				// specialDB limits the kiss to one every 6 seconds, which is set by
				// SpecialCooldown.
				if (RaycastToPlayer() && specialDB)
				{
					specialDB = false;
					// The kiss spawns half the enemy's scaled height above its position.
					GameObject m_Kiss = (GameObject) Instantiate(Resources.Load("Prefabs/Enemies/SuckubusKiss"), gameObject.transform.position + new Vector3(0, gameObject.transform.localScale.y/2, 0), transform.rotation);
					// only instantiates a kiss when the enemy (Suckubus) can hit the player
					m_Kiss.GetComponent<AudioSource>().PlayOneShot(m_Kiss.GetComponent<EnemyStats>().enemyIdle, 0.75f);
					Invoke ("SpecialCooldown", 6.0f);
				}
				break;
			case specialList.none:
				break;
			default:
				break;
			}
		}
	}

	void HealDebounce()
	{
		healDB = true;
	}

	void SpecialCooldown()
	{
		specialDB = true;
	}

	void OnTriggerEnter(Collider other)	// collider detection between bullets and air particles
	{
		if (other.CompareTag("Water"))
		{
			TakeDamage ("Health", 1.0f);
		}

		if (other.CompareTag("Cluster"))
		{
			TakeDamage ("Health", 15.0f);
		}

		if (other.CompareTag("Ice"))
		{
			TakeDamage ("Health", 3.0f);
		}

		if (other.CompareTag("Air"))
		{
			TakeDamage ("Health", 3.5f);
		}

		if (other.CompareTag ("Gas")) 
		{
			// Gas subtracts -1, which adds one health, and TakeDamage caps the result at max
			// health.
			TakeDamage ("Health", -1f);	// negative damage gives the enemy a small heal
		}
	}

	void OnCollisionEnter (Collision collision)		// used for imp enemy to make them jump towards the player
	{
		if (doesJump && collision.gameObject.CompareTag ("Ground") && jumpDB)
		{
			jumpDB = false;
			rb.AddForce (new Vector3 (0, 200, 0));
			Invoke ("JumpReset", 0.1f);						// allows the object to jump towards the player continuously with a counter for how often it jumps
		}

		if (destroyOnTouch && !collision.gameObject.CompareTag ("Enemy"))
		{
			Invoke ("EnemyDeath", 0.025f);
		}
	}

	void OnCollisionStay(Collision collision)
	{
		// This fires on any non-Wall contact, including the ground, with a 2 second reset, while
		// OnCollisionEnter resets after 0.1 seconds.
		if (doesJump && !collision.gameObject.CompareTag ("Wall") && jumpDB)
		{
			jumpDB = false;
			rb.AddForce (new Vector3 (0, 200, 0));
			Invoke ("JumpReset", 2.0f);						// newer variation of above that is used for jumping through stairs and repeating the jump behaviour with the debouncer set at 2 seconds instead of 0.1
		}
	}

	void JumpReset()
	{
		jumpDB = true;
	}

	bool RaycastToPlayer()	// used to determine if an enemy is within their "attack vision"
	{
		Ray ray = new Ray (transform.position, player.transform.position - transform.position);

		Debug.DrawRay (transform.position, player.transform.position - transform.position, Color.white, 1);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, visionDistance))					// based off vision distance to player
		{
			if (hit.collider)
			{
				// An Enemy hit also counts as a line of sight, so an enemy standing in the way
				// does not block the check.
				if (hit.collider.gameObject.CompareTag("Enemy"))
				{
					return true;										// return true if enemy is hit
				}
				
				if (hit.collider.gameObject.CompareTag("Player"))
				{
					return true;										// return true if the player is hit
				}
			}
		}

		return false;
	}

	public float GetStat(string whatStat)
	{
		float statValue = 0;

		if (whatStat == "Damage")
		{
			statValue = enemyDamage;
		}

		return statValue;
	}

	private void TakeDamage(string whatStat, float amount)
	{
		if (whatStat == "Health" && !isDead)
		{
			if (damageSoundDB)
			{
				damageSoundDB = false;
				// The pitch is varied by up to 0.125 either way around the type's base pitch, for
				// example 1.125 to 1.375 for the boss.
				enemyAudio.pitch = initialSFXPitch + Random.Range (-0.125f, 0.125f);
				enemyAudio.PlayOneShot (enemyTakeDamage, 0.75f);
				Invoke ("TakeDamageRefresh", 0.25f);
			}

			enemyHealth = enemyHealth - amount;

			if (enemyHealth <= 0)
			{
				// isDead is set before EnemyDeath so further hits and healing stop while the death
				// sound plays.
				isDead = true;
				EnemyDeath();
			}
			else
			{
				if (enemyHealth >= enemyMaxHealth)
				{
					enemyHealth = enemyMaxHealth;
				}
			}
		}
	}

	void TakeDamageRefresh()
	{
		damageSoundDB = true;
	}

	void EnemyDeath()
	{
		for (int i = 0; i < drops.Length; i++)
		{
			// This roll is made separately for every prefab in Prefabs/Pickups, so a 30 chance can
			// drop several items or none.
			if (Random.Range (0, 100.0f) <= dropChance)
			{
				GameObject m_Drop = (GameObject) Instantiate(drops[i], gameObject.transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0.0f, 0.5f), Random.Range(-0.5f, 0.5f)), transform.rotation);
				m_Drop.GetComponent<Rigidbody>().AddExplosionForce (200, new Vector3(Random.Range(-5f, 5f), Random.Range(0.0f, 5f), Random.Range(-5f, 5f)), 15);
			} // get a percentage to see if the enemy drops nozzle health or armour pickups at all
		}

		for (int j = 0; j < soulDrops; j++)
		{
			GameObject m_Soul = (GameObject) Instantiate(Resources.Load("Prefabs/Pickups/SoulPickup"), gameObject.transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0.0f, 0.5f), Random.Range(-0.5f, 0.5f)), transform.rotation);
			m_Soul.GetComponent<Rigidbody>().AddExplosionForce (200, new Vector3(Random.Range(-5f, 5f), Random.Range(0.0f, 5f), Random.Range(-5f, 5f)), 15);
		} // instantiates "soul" objects that are used for currency, with a ball of force on release

		gameObject.GetComponent<Collider> ().enabled = false;
		foreach (SpriteRenderer sr in gameObject.GetComponentsInChildren<SpriteRenderer>())
		{
			sr.enabled = false;
		} // hides the sprites displaying on the enemy

		if (gameObject.GetComponent<Rigidbody>())
		{
			gameObject.GetComponent<Rigidbody>().freezeRotation = true;
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
		} // freezes enemy position and rotation on death so they don't keep moving around or spinning

		enemyAudio.PlayOneShot (enemyDeathNoise, 0.75f);
		// The object is kept alive until the death clip ends, since destroying it sooner would cut
		// the sound off.
		Invoke ("DestroySelf", enemyDeathNoise.length);
	}

	void DestroySelf()
	{
		Destroy (gameObject);
	}
}
