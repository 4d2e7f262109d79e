using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Starts the game as a player does: Play in the main menu, then the level's frames.</summary>
static class Level
{
	public static List<string> Start(int circle = 0)
	{
		var log = new List<string>();
		Engine.output = log.Add;
		Host.Start(circle);
		Host.Command("click Play");
		Host.Command("175");
		// the player's health, armor and nozzle outlive a scene, so each test starts from a death
		Host.Command("1 M");
		Host.Command("1");
		return log;
	}

	public static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	public static PlayerControl Control => Player.GetComponent<PlayerControl>();
	public static GameObject Find(string name) => Engine.Shown().FirstOrDefault(go => go.name == name);
	public static string Hud(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

	/// <summary>Puts the player at a place, at rest.</summary>
	public static void Put(Vector3 position)
	{
		Player.transform.position = position;
		Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
}
