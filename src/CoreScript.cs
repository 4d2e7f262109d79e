using UnityEngine;

public class CoreScript : MonoBehaviour
{
	GameObject[] fireSpawns;	//array to store fire spawns
	GameObject[] enemySpawns;	//array to store enemy spawns

	void Start ()
	{
		PopulateFire ();		//on start populate FIRE enemies first
		PopulateEnemies();		//and then populate with enemies second
	}

	/// <summary>
	/// Each slot swaps with a random slot at or after itself, with Random.Range's max exclusive, so
	/// an empty array does nothing.
	/// </summary>
	void ReshuffleArray(GameObject[] items)		// standard fisher-yates shuffle alg to shuffle objects in an array
	{
		for (int t = 0; t < items.Length; t++)
		{
			GameObject tmp = items[t];
			int r = Random.Range(t, items.Length);
			items[t] = items[r];
			items[r] = tmp;
		}
	}

	public void PopulateFire()					//used to populate fire enemies from FIRE spawns
	{
		// Nothing runs for an empty result, but the parent lookup below needs a FireParent-tagged
		// object as soon as one spawn exists.
		fireSpawns = GameObject.FindGameObjectsWithTag ("Fire");	// assigns an array of objects with the tag of "Fire"

		for(int i = 0; i < fireSpawns.Length; i++)
		{
			GameObject m_Fire = (GameObject) Instantiate(Resources.Load("Prefabs/Enemies/Fire"), fireSpawns[i].transform.position, fireSpawns[i].transform.rotation);
			// instantiates a fire enemy from FIRE spawns
			m_Fire.transform.parent = GameObject.FindGameObjectWithTag ("FireParent").transform;
			if (Random.Range(0.0f, 1.0f) >= 0.5)
			{
				m_Fire.transform.localScale = new Vector3(-m_Fire.transform.localScale.x, m_Fire.transform.localScale.y, m_Fire.transform.localScale.z);
				// flips the fire enemy in X for a sprite flip effect
			}
			else
			{
				m_Fire.transform.localScale = new Vector3(m_Fire.transform.localScale.x, m_Fire.transform.localScale.y, m_Fire.transform.localScale.z);
				// doesn't flips the fire enemy in X
			}

			if (Random.Range(0.0f, 1.0f) >= 0.5)
			{
				m_Fire.transform.localScale = new Vector3(m_Fire.transform.localScale.x, m_Fire.transform.localScale.y, -m_Fire.transform.localScale.z);
				// flips the fire enemy in Z for a sprite flip effect
			}
			else
			{
				m_Fire.transform.localScale = new Vector3(m_Fire.transform.localScale.x, m_Fire.transform.localScale.y, m_Fire.transform.localScale.z);
				// doesn't flip the fire enemy in Z
			}
		}

		// The markers are destroyed only after every spawn has been read, because the loop above
		// reads their transforms.
		foreach(var fire in fireSpawns)
		{
			Destroy (fire);	//destroys the references to all FIRE spawns once it has finished creating the enemies
		}
	}

	public void PopulateEnemies()				// when called populates enemies at enemy spawns designated by enemy stats defined on the gameobject
	{
		enemySpawns = GameObject.FindGameObjectsWithTag ("EnemySpawn");		//creates a reference array to all enemy spawns found

		for(int i = 0; i < enemySpawns.Length; i++)
		{
			// The prefab path is the enemy type's name, so a value without a matching prefab gives
			// a null result and fails on the next line.
			GameObject m_Prefab = (GameObject) Resources.Load("Prefabs/Enemies/" + enemySpawns[i].GetComponent<EnemyStats>().currentEnemy.ToString());
			Vector3 pos = Vector3.zero;
			if (m_Prefab.GetComponent<CapsuleCollider>()) // used to adjust for the 0 position in the Y when spawning NPC's
			{
				// The spawn is raised by the full collider height, so a height of 2 places the
				// enemy 2 units above its marker.
				pos = new Vector3 (0, m_Prefab.GetComponent<CapsuleCollider> ().height, 0);	// gets the height of the capsule collider for the NPC being created
			}
			GameObject m_Instance = Instantiate(m_Prefab, enemySpawns[i].transform.position + pos, enemySpawns[i].transform.rotation);
			// instantiates the enemy
			m_Instance.transform.parent = GameObject.FindGameObjectWithTag ("EnemyParent").transform;
		}

		foreach(var enemy in enemySpawns)
		{
			Destroy (enemy);	//destroys the references to all enemy spawns once it has finished creating the enemies
		}
	}
}
