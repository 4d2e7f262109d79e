/*
 * Holds the enums shared by enemy and pickup scripts, which inherit this class to use them
 * unqualified.
 */
using UnityEngine;

public class ConsumableEnums : MonoBehaviour
{
	public enum NPCType
	{
		none,
		damned,
	}

	public enum PickupType
	{
		nozzle,
		health,
		armor,
		enemy,
		soul,
	}

	/// <summary>
	/// Names must match prefab names under Prefabs/Enemies.
	/// </summary>
	public enum EnemyType
	{
		none,
		fire,
		fireBlue,
		firePurple,
		fireRed,
		demon,
		imp,
		brute,
		bloater,
		bossSuckubus,
		bossBigBrute,
		bossLucifer,
		projectileKiss,
	}

	public enum NPCMovement
	{
		none,
		wander,
		target,
		targetRaycast,
	}

	/// <summary>
	/// Random nozzle picks draw from the leading entries, so order matters.
	/// </summary>
	public enum ActiveNoz
	{
		none,
		defaultNoz,
		pressureNoz,
		freezeNoz,
		blastNoz,
		suckNoz,
	}

	public enum PickupSize
	{
		none,
		small,
		medium,
		large,
	}

	public enum SoulTypes
	{
		none,
		enemy,
		boss,
	}
}
