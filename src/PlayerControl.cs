/*
 * Drives a physics-based first-person player. Update handles the pause and debug keys, recomputes
 * every spray stat from the static currentNoz and turns the body with the mouse, while FixedUpdate
 * moves, jumps, aims the hose and fires. Firing clears shootDB and starts the SprayWater
 * coroutine, which spawns a projectile prefab, starts its decay coroutine and sets shootDB again
 * after the nozzle's sprayRate. Enemy trigger and collision contacts deal damage through
 * ChangeStat, and each kind is gated by its own debounce flag that Invoke re-arms later. Health,
 * armor and the nozzle are static, so they outlive the scene reload that KillPlayer performs, and
 * other scripts read them through GetStat and GetStatString.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerControl : ConsumableEnums
{
    //Player Variables. So many.
    private Rigidbody rb;
    private Camera cam;
    public GameObject hose;
	private ParticleSystem hoseSpray;
    private float walkSpeed = 10.0f;
	private bool jumpDB = true;
	private string nozzleName;
    private float sprayAccuracy;
    private float sprayRate;
    private float waterKnockback;
    private float playerKnockback;
    private float extinguishRate;
    private float sprayLifetime;
    private string coolantType;
	/// <summary>
	/// Static, so the chosen nozzle is shared by every PlayerControl and survives scene reloads
	/// until KillPlayer sets it back to defaultNoz.
	/// </summary>
	public static ActiveNoz currentNoz = ActiveNoz.defaultNoz;

	private float maxHealth = 100.0f;
	private float maxArmor = 100.0f;
	/// <summary>
	/// Static like the armor below, so the value carries across scene loads; KillPlayer restores
	/// health to maxHealth and armor to zero before reloading.
	/// </summary>
	private static float playerHealth = 100.0f;
	private static float playerArmor = 0.0f;
	/// <summary>
	/// Scales every hit taken, and Update overwrites it each frame from the active nozzle, e.g. 3.0
	/// with the freeze nozzle triples the damage.
	/// </summary>
	private float vulnMultiplier = 1.0f;
	private int soulsCollected = 0;

	private bool pauseBool = false;
	public GameObject pauseMenu;

	/// <summary>
	/// Cleared when a shot starts and set again by SprayWater after sprayRate seconds, so at most
	/// one shot is waiting at a time.
	/// </summary>
	private bool shootDB = true;
	/// <summary>
	/// Separate gates for trigger and collision damage, re-armed after 0.125 s and 0.5 s, so the
	/// two kinds of contact tick independently.
	/// </summary>
	private bool damageDB = true;
	private bool dynamicDamageDB = true;

	/// <summary>
	/// When set, Start, Update and FixedUpdate skip all their work, and rb, cam and hoseSpray stay
	/// unassigned.
	/// </summary>
	public bool mainMenu;

	public AudioSource playerAudio;
	public AudioClip[] playerSFXHurt;

	public AudioSource pickupAudio;
	public AudioClip[] pickupSFX;

	public AudioSource hoseAudio;
	public AudioClip[] hoseSFX;
	
	void Start ()
	{
		if(!mainMenu)
		{
			rb = this.gameObject.GetComponent<Rigidbody>();
			cam = Camera.main;
			// Locks and hides the cursor for mouse look; the pause toggle in Update reverses this.
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			hoseSpray = hose.GetComponent<ParticleSystem>();
		}
	}

	void Update ()
	{
		if(!mainMenu)
		{
			// While M is held, KillPlayer runs, which resets the stats and reloads the scene.
			if(Input.GetKey(KeyCode.M))
			{
				KillPlayer();
			}
			if(Input.GetKeyDown(KeyCode.Mouse4))
			{
				// Mouse4 writes the soul count directly and skips ChangeStat and its pickup sound.
				soulsCollected = 7777777;
			}
			// Escape toggles pause: a timeScale of 0 halts physics steps and scaled timers, and
			// the mouse-look check below stops turning while paused.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(pauseBool == true)
				{
					pauseBool = false;
					pauseMenu.SetActive(pauseBool);
					Cursor.lockState = CursorLockMode.Locked;
					Cursor.visible = false;
					Time.timeScale = 1.0f;
				}
				else
				{
					pauseBool = true;
					pauseMenu.SetActive(pauseBool);
					Cursor.lockState = CursorLockMode.None;
					Cursor.visible = true;
					Time.timeScale = 0.0f;
				}
			}

			// Stats are rewritten every frame from currentNoz, so a pickup takes effect on the
			// next Update, and sprayAccuracy is re-rolled each frame within the nozzle's range,
			// e.g. ±0.0625 for the standard nozzle. hoseSFX needs at least two clips because
			// suction uses index 1.
			switch(currentNoz)
	        {
		        case ActiveNoz.none:
                    nozzleName = "None";
		        	sprayAccuracy = 0.0f;
                    // With this rate a shot waits 999 seconds before shootDB is set again.
                    sprayRate = 999.0f;
                    waterKnockback = 0.0f;
                    playerKnockback = 0.0f;
                    extinguishRate = 0.0f;
		            sprayLifetime = 0.0f;
		            coolantType = "Air";
                    vulnMultiplier = 999.0f;
					hoseAudio.clip = hoseSFX[0];
					hoseAudio.pitch = 1.0f;
		            break;
		        case ActiveNoz.defaultNoz:
                    nozzleName = "Standard";
		        	sprayAccuracy = Random.Range(-0.0625f, 0.0625f);
                    sprayRate = 0.005f;
                    waterKnockback = 1.0f;
                    playerKnockback = 1.0f;
                    extinguishRate = 1.0f;
		            sprayLifetime = 5.0f;
		            coolantType = "Water";
                    vulnMultiplier = 1.0f;
					hoseAudio.clip = hoseSFX[0];
					hoseAudio.pitch = 1.0f;
		            break;
		        case ActiveNoz.pressureNoz:
                    nozzleName = "Pressure";
		        	sprayAccuracy = Random.Range(-0.0125f, 0.0125f);
                    sprayRate = 0.0f;
                    waterKnockback = 1.25f;
                    playerKnockback = 1.25f;
                    extinguishRate = 1.0f;
		            sprayLifetime = 5.0f;
		            coolantType = "Water";
                    vulnMultiplier = 0.75f;
					hoseAudio.clip = hoseSFX[0];
					hoseAudio.pitch = 2.0f;
		            break;
		        case ActiveNoz.freezeNoz:
                    nozzleName = "Freeze";
		        	sprayAccuracy = Random.Range(-0.0925f, 0.0925f);
                    sprayRate = 0.005f;
                    waterKnockback = 0.75f;
                    playerKnockback = 0.85f;
                    extinguishRate = 2.0f;
		            sprayLifetime = 0.75f;
		            coolantType = "Ice";
                    vulnMultiplier = 3.0f;
					hoseAudio.clip = hoseSFX[0];
					hoseAudio.pitch = 0.75f;
		            break;
		        case ActiveNoz.blastNoz:
                    nozzleName = "Blast";
		        	sprayAccuracy = 0.0f;
                    sprayRate = 0.2f;
                    waterKnockback = 3.0f;
                    playerKnockback = 3.0f;
                    extinguishRate = 5.0f;
		            sprayLifetime = 2.0f;
		            coolantType = "Cluster";
                    vulnMultiplier = 1.25f;
					hoseAudio.clip = hoseSFX[0];
					hoseAudio.pitch = 3.0f;
		            break;
		        case ActiveNoz.suckNoz:
                    nozzleName = "Suction";
		        	sprayAccuracy = Random.Range(-0.0625f, 0.0625f);
                    sprayRate = 0.0f;
                    waterKnockback = 1.0f;
                    // A negative recoil factor reverses the push in FixedUpdate and draws the
                    // player toward the hose instead of away from it.
                    playerKnockback = -1.0f;
                    extinguishRate = 3.5f;
		            sprayLifetime = 0.75f;
		            coolantType = "Air";
                    vulnMultiplier = 2.5f;
					hoseAudio.clip = hoseSFX[1];
					hoseAudio.pitch = 1.0f;
		            break;
	        }

			//Rotate with mouse
			if(Time.timeScale > 0.0f)
			{
	            float lateralRotation = Input.GetAxis("Mouse X") * 5.0f;
	            transform.Rotate(new Vector3(0, lateralRotation));
	        }
		}
	}

    void FixedUpdate () 
    {
		if(!mainMenu)
		{
			//Translation axes
			float forwardMove = Input.GetAxis("Vertical") * walkSpeed;
	        float sideMove = Input.GetAxis("Horizontal") * walkSpeed;
	        
	        // In FixedUpdate, Time.deltaTime is the fixed step, so with the axis at 1, walkSpeed
	        // 10 and a 0.02 s step, each step adds an impulse of 0.2 along local forward.
	        forwardMove *= Time.deltaTime;
	        sideMove *= Time.deltaTime;

	        //Walk
	        rb.AddRelativeForce(sideMove, 0, forwardMove, ForceMode.Impulse); 

	        //Jump
	        if(Input.GetButton("Jump") && jumpDB)
	        {
	        	// jumpDB stays false until OnCollisionEnter reports any contact, which allows one
	        	// jump per landing.
	        	jumpDB = false;
	        	rb.AddForce(new Vector3(0.0f, 200.0f, 0.0f));
	        }

	        //Point hose in mouse direction
	        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
	        // Places the hose one unit along the ray from the camera through the cursor and half a
	        // unit lower, so it follows the mouse.
	        hose.transform.position = (mouseRay.GetPoint(1.0f) - new Vector3(0.0f, 0.5f));

	        // Input is read only when no shot is waiting, and the stop branch is inside this check
	        // too, so if both buttons are released during a shot's wait the spray keeps running
	        // until shootDB is set again.
	        if(shootDB)
	        {
	        	if(Input.GetButton("Fire1"))
		        {
		        	shootDB = false;

					hoseSpray.Play();
					var emission = hoseSpray.emission;
					emission.enabled = true;

		        	// Recoil is applied at the hose along the hose-minus-body offset scaled by -10
		        	// × playerKnockback, which pushes the player away from the hose; the blast
		        	// nozzle gives -30 times that offset.
		        	rb.AddForceAtPosition((hose.transform.position - gameObject.transform.position) * (-10.0f * playerKnockback), hose.transform.position);
					hoseAudio.volume = 0.75f;
					if (hoseAudio.isPlaying == false)
					{
						hoseAudio.Play();
					}

		        	// Started by name, so renaming SprayWater breaks this call without a compile
		        	// error.
		        	StartCoroutine("SprayWater", false);
		        }
				// When both buttons are held, Fire1 has already cleared shootDB, so this check
				// makes primary fire win.
				if(Input.GetButton("Fire2") && shootDB)
				{
					shootDB = false;

					hoseSpray.Play();
					var emission = hoseSpray.emission;
					emission.enabled = true;
					
		        	// Secondary fire gets half the recoil and quieter audio; SprayWater doubles
		        	// its spread and extinguish value and halves its projectile force.
		        	rb.AddForceAtPosition((hose.transform.position - gameObject.transform.position) * (-10.0f * playerKnockback / 2), hose.transform.position);
					hoseAudio.volume = 0.5f;
					if (hoseAudio.isPlaying == false)
					{
						hoseAudio.Play();
					}

		        	StartCoroutine("SprayWater", true);
		        }
				if(!Input.GetButton("Fire1") && !Input.GetButton("Fire2"))
				{
					hoseSpray.Stop();
					var emission = hoseSpray.emission;
					emission.enabled = false;
					
					if (hoseAudio.isPlaying == true)
					{
						hoseAudio.Stop();
					}
				}
			}

	        //Clamp Velocity
		    rb.velocity = Vector3.ClampMagnitude(rb.velocity, 25.0f);
		}
    }

    void OnCollisionEnter(Collision collision)
    {
    	//Touching anything resets the jump debounce
    	if (!jumpDB)
    	{
    		jumpDB = true;
    	}
    }

    /// <summary>
    /// Runs on every physics step while inside an enemy trigger, and damageDB limits hits to one
    /// per 0.125 s.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
    	//Player damage behaviors: damage-over-time
    	if(other.CompareTag("Enemy") && damageDB)
    	{
    		damageDB = false;

			if(playerAudio.isPlaying == false)
			{
				playerAudio.PlayOneShot(playerSFXHurt[UnityEngine.Random.Range(0, playerSFXHurt.Length)], 0.75f);
			}

			// Armor takes the whole hit while it is above zero and nothing carries over into
			// health, so health changes only once armor is clamped to zero.
			if(playerArmor > 0.0f)
			{
				// The enemy must carry EnemyStats; its Damage value times vulnMultiplier is passed
				// to ChangeStat as the amount.
				ChangeStat("Armor", other.gameObject.GetComponent<EnemyStats>().GetStat("Damage") * vulnMultiplier);
			}
			else
			{
				ChangeStat("Health", other.gameObject.GetComponent<EnemyStats>().GetStat("Damage") * vulnMultiplier);
			}
    		

    		if(playerHealth <= 0.0f)
    		{
    			KillPlayer();
    		}

    		// Called by name after 0.125 s to re-arm damageDB.
    		Invoke("DamageDebounce", 0.125f);
    	}
    }

    private void DamageDebounce()
    {
    	damageDB = true;
    }

	/// <summary>
	/// Same flow as the trigger handler but for solid contacts, re-armed only after 0.5 s.
	/// </summary>
	void OnCollisionStay(Collision collision)
    {
    	//Player damage behaviors: single-collision damage
    	if(collision.gameObject.CompareTag("Enemy") && dynamicDamageDB)
    	{
    		dynamicDamageDB = false;

			if(playerAudio.isPlaying == false)
			{
				playerAudio.PlayOneShot(playerSFXHurt[UnityEngine.Random.Range(0, playerSFXHurt.Length)], 0.75f);
			}

			if(playerArmor > 0.0f)
			{
				ChangeStat("Armor", collision.gameObject.GetComponent<EnemyStats>().GetStat("Damage") * vulnMultiplier);
			}
			else
			{
				ChangeStat("Health", collision.gameObject.GetComponent<EnemyStats>().GetStat("Damage") * vulnMultiplier);
			}

    		if(playerHealth <= 0.0f)
    		{
    			KillPlayer();
    		}

    		Invoke("DamageDebounceDynamic", 0.5f);
    	}
    }

    private void DamageDebounceDynamic()
    {
    	dynamicDamageDB = true;
    }

    /// <summary>
    /// Resets the static stats because they survive scene loads, and restores timeScale so that
    /// dying while paused does not reload into a frozen scene.
    /// </summary>
    public void KillPlayer()
    {
		//Reset player stats
    	currentNoz = ActiveNoz.defaultNoz;
    	playerHealth = maxHealth;
    	playerArmor = 0.0f;
    	Time.timeScale = 1.0f;
    	
    	//Load Current Scene
    	SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Spawns one projectile per shot; shotgunBlast doubles spreadMod, so a standard shot with
    /// sprayAccuracy 0.05 is offset by 0.1 on each axis.
    /// </summary>
    IEnumerator SprayWater(bool shotgunBlast)
    {
		float spreadMod = 1.0f;
		if (shotgunBlast == true)
		{
			spreadMod *= 2.0f;
		}
    	float xDirPositive = 1.0f * spreadMod;
    	float yDirPositive = 1.0f * spreadMod;
    	float zDirPositive = 1.0f * spreadMod;
    	// Each axis gets its own coin flip for the sign of its offset, and sprayAccuracy can
    	// itself be negative.
    	if(Random.Range(0.0f, 1.0f) >= 0.5f)
    	{
    		xDirPositive = -1.0f * xDirPositive;
    	}
    	if(Random.Range(0.0f, 1.0f) >= 0.5f)
    	{
    		yDirPositive = -1.0f * yDirPositive;
    	}
    	if(Random.Range(0.0f, 1.0f) >= 0.5f)
    	{
    		zDirPositive = -1.0f * zDirPositive;
    	}
    	// Loads the prefab named after coolantType from Resources under Prefabs/Ammo, so each
    	// coolant string set in Update needs a matching prefab there.
    	GameObject water = Instantiate((GameObject)Resources.Load("Prefabs/Ammo/" + coolantType), 
    		hose.transform.position + new Vector3(sprayAccuracy*xDirPositive, sprayAccuracy*yDirPositive, sprayAccuracy*zDirPositive), transform.rotation);

    	//Cluster type nozzle always uses the full-size clusters
    	float waterScale = 1.0f;
    	// Projectiles other than Cluster get a random uniform scale from 0.05 to 0.2.
    	if(coolantType != "Cluster")
    	{
    		waterScale = Random.Range(0.05f, 0.2f);
    	}
    	water.transform.localScale = new Vector3(waterScale, waterScale, waterScale);
    	// The force points along the projectile-minus-player offset, so the shot flies away from
    	// the body; pressure-nozzle secondary fire scales it by -500 × 1.25 / 2 = -312.5.
    	water.GetComponent<Rigidbody>().AddForce((this.transform.position - water.transform.position) * (-500.0f * waterKnockback / spreadMod));
		// The prefab needs a Rigidbody and a WaterBehavior; blast secondary fire sets an
		// effectiveness of 5 × 2 = 10.
		water.GetComponent<WaterBehavior>().SetEffectiveness(extinguishRate * spreadMod);
		if (shotgunBlast == true)
		{
			// Shotgun projectiles last a fifth as long, e.g. the standard nozzle's 5 s becomes 1
			// s.
			StartCoroutine("WaterDecayShotgun", water);
		}
		else
		{
			StartCoroutine("WaterDecay", water);
		}

        //Timer to decide when next particle effect will be spawned
        //Some guns have no timer between shots to make shotgun/machine gun variants
		yield return new WaitForSeconds(sprayRate);
		// Firing is re-armed only after the nozzle's sprayRate, so a rate of 0 lets the next shot
		// follow almost at once.
		shootDB = true;
    }

    /// <summary>
    /// The lifetime is read when the coroutine starts, so changing nozzles later does not alter an
    /// existing projectile's lifespan.
    /// </summary>
    IEnumerator WaterDecay(GameObject liquid)
    {
    	//Timer to destroy spawned particle effect
    	yield return new WaitForSeconds(sprayLifetime);
    	Destroy(liquid);
    }

	IEnumerator WaterDecayShotgun(GameObject liquid)
    {
    	//Shorter lifetime until destruction, for Shotgun variant
    	yield return new WaitForSeconds(sprayLifetime/5.0f);
    	Destroy(liquid);
    }

    /// <summary>
    /// Unknown stat names are ignored. Health and armor clamp to between 0 and their maximum:
    /// health 90 with +20 gives 100, and health 10 with -30 gives 0. Positive amounts play pickup
    /// sounds, so pickupSFX needs at least four clips for souls.
    /// </summary>
    public void ChangeStat(string whatStat, float amount)
    {
    	//Check which stat needs to be changed
    	if(whatStat == "Health")
    	{
    		//Play pickup sound.
			if(amount > 0.0f)
			{
				pickupAudio.PlayOneShot(pickupSFX[0], 1.0f);
			}

    		//Make sure health is produced correctly as the condition of being around maximum health / 0 health
    		if(playerHealth + amount >= maxHealth)
    		{
    			playerHealth = maxHealth;
    		}
    		else if(playerHealth + amount > 0.0f)
    		{
    			playerHealth += amount;
    		}
    		else
    		{
    			playerHealth = 0.0f;
    		}
    	}
    	else if(whatStat == "Armor")
    	{
    		//Play pickup sound.
			if(amount > 0.0f)
			{
				pickupAudio.PlayOneShot(pickupSFX[1], 1.0f);
			}

    		//Make sure armor is produced correctly as the condition of being around maximum armor / 0 armor
    		if(playerArmor + amount >= maxArmor)
    		{
    			playerArmor = maxArmor;
    		}
    		else if(playerArmor + amount > 0.0f)
    		{
    			playerArmor += amount;
    		}
    		else
    		{
    			playerArmor = 0.0f;
    		}
    	}
    	else if(whatStat == "Souls")
    	{
    		//Play pickup sound.
			if (amount > 0.0f)
			{
				pickupAudio.PlayOneShot(pickupSFX[3], 1.0f);
			}

    		//Soul count increases
    		soulsCollected += (int)amount;
    	}
    }

    /// <summary>
    /// The pickup sound plays even when whatEnum matches no case and the nozzle stays unchanged;
    /// there is no case that selects none.
    /// </summary>
    public void ChangeStatEnum(string whatEnum)
    {
    	//Play pickup sound.
		pickupAudio.PlayOneShot(pickupSFX[2], 1.0f);

    	//Check which enum is going to change
    	switch(whatEnum)
	    {
	        case "defaultNoz":
	            currentNoz = ActiveNoz.defaultNoz;
	            break;
	        case "freezeNoz":
		        currentNoz = ActiveNoz.freezeNoz;
	            break;
	        case "blastNoz":
		        currentNoz = ActiveNoz.blastNoz;
	            break;
	        case "pressureNoz":
	            currentNoz = ActiveNoz.pressureNoz;
	            break;
	        case "suckNoz":
		        currentNoz = ActiveNoz.suckNoz;
	            break;
	        default:
	            break;
	    }
    }

    /// <summary>
    /// Health and Armor return fractions of their maxima, e.g. 50 of 100 returns 0.5; the Raw keys
    /// return the stored values, and unknown keys return 0.
    /// </summary>
    public float GetStat(string whatStat)
    {
    	//Retrieve passed out stat
    	if(whatStat == "Health")
    	{
    		return playerHealth / maxHealth;
    	}
    	else if(whatStat == "Armor")
    	{
    		return playerArmor / maxArmor;
    	}
    	else if(whatStat == "RawHealth")
    	{
    		return playerHealth;
    	}
    	else if(whatStat == "RawArmor")
    	{
    		return playerArmor;
    	}
        else if(whatStat == "Souls")
        {
            return soulsCollected;
        }
    	else
    	{
    		return 0.0f;
    	}
    }

    /// <summary>
    /// nozzleName is set only in Update, so it is null before the first non-menu Update; NozzleType
    /// returns the enum member's name.
    /// </summary>
    public string GetStatString(string whatStat)
    {
    	//Retrieve passed out stat
    	if(whatStat == "NozzleName")
    	{
    		return nozzleName;
    	}
		else if(whatStat == "NozzleType")
		{
			return currentNoz.ToString();
		}
    	else
    	{
    		return "";
    	}
    }
}
