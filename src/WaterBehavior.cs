using UnityEngine;

/// <summary>
/// Behaviour attached to a sprayed projectile: it is removed when it falls below the world or hits
/// something solid.
/// </summary>
public class WaterBehavior : MonoBehaviour
{
	/// <summary>
	/// Written by SetEffectiveness; this class never reads it.
	/// </summary>
	private float extinguishAmount;
	
    void Update()
    {
		//Destroy if falls under world
    	if(gameObject.transform.position.y < -100.0f)
    	{
    		Destroy(gameObject);
    	}
    }

    void OnTriggerEnter(Collider other)
    {
    	//Collision behaviors
    	if(!other.gameObject.CompareTag("Player") && !other.gameObject.CompareTag("Water") && !other.gameObject.CompareTag("Cluster") && !other.gameObject.CompareTag("Air") && !other.gameObject.CompareTag("Ice") && !other.gameObject.CompareTag("Pickup"))
    	{
    		print("Non-water hit!");
    		Destroy(gameObject);
    	}
    }

    //External interaction to set how strongly this shot extinguishes
    public void SetEffectiveness(float newValue)
    {
    	extinguishAmount = newValue;
    }
}
