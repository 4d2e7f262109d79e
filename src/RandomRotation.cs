/*
 * Gives the object a random yaw between -180 and 180 degrees when it starts.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.Rotate(0f, Random.Range(-180f, 180f), 0f);
    }
}
