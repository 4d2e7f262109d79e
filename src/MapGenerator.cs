using UnityEngine;

/// <summary>
/// The level's own stats: which circle of hell it is (0 = Limbo) and how many souls that circle asks
/// for, both set on it in the scene.
/// </summary>
public class MapGenerator : MonoBehaviour
{
	public int circle;
	public int souls;

	public int GetStatInt(string whatStat)
	{
		//Retrieve passed out stat
		if(whatStat == "circle")
		{
			return circle;
		}
		else if(whatStat == "souls")
		{
			return souls;
		}
		else
		{
			return 0;
		}
	}
}
