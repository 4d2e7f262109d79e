using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the scripts. It registers the scenes and assets, loads the main
/// menu, turns each line of standard input into held input for some frames, runs the frames and prints
/// the screen.
/// </summary>
public static class Host
{
	/// <summary>The circle of hell that the level is, from the command line.</summary>
	public static int circle;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		Console.WriteLine(Screen());
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null; )
		{
			Command(line);
			Console.WriteLine(Screen());
		}
	}

	/// <summary>Registers the scenes and assets and loads the main menu.</summary>
	public static void Start(int circleOfHell)
	{
		circle = circleOfHell;
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene("MainMenu");
	}

	/// <summary>"N [input ...]" runs N frames holding the inputs, "click NAME" clicks a shown Button and
	/// "list" prints the scene's active objects.</summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "click" && words.Length > 1)
		{
			string name = line.Trim().Substring(6).Trim();
			Button button = Shown<Button>().FirstOrDefault(b => b.gameObject.name == name);
			if (button != null)
				button.onClick();
			else
				Engine.output("no shown button " + name);
		}
		else if (words[0] == "list")
		{
			foreach (GameObject go in Engine.Shown())
				Engine.output(go.name + " [" + go.tag + "] at " + go.transform.position + " turned " + go.transform.eulerAngles + " scaled " + go.transform.localScale);
		}
		else if (int.TryParse(words[0], out int frames))
		{
			var keys = new List<KeyCode>();
			var buttons = new List<string>();
			var axes = new Dictionary<string, float>();
			foreach (string word in words.Skip(1))
			{
				string[] axis = word.Split('=');
				if (axis.Length == 2)
					axes[axis[0].Replace('_', ' ')] = float.Parse(axis[1], CultureInfo.InvariantCulture);
				else if (Enum.TryParse(word, out KeyCode key))
					keys.Add(key);
				else
					buttons.Add(word);
			}
			Input.Hold(keys, buttons, axes);
			for (int i = 0; i < frames && !Engine.quit; i++)
				Engine.Frame();
		}
		else
			Engine.output("unknown command: " + line);
	}

	static IEnumerable<T> Shown<T>() where T : Behaviour => Engine.Shown().Select(go => go.GetComponent<T>()).Where(c => c != null && c.enabled);

	/// <summary>What a player would see: the time, the scene, the cursor, the shown Texts and Buttons and the
	/// player's position.</summary>
	public static string Screen()
	{
		var lines = new List<string> { string.Format(CultureInfo.InvariantCulture, "time {0:0.00} s, scene {1}, timeScale {2}, cursor {3}, {4}",
			Time.time, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, Time.timeScale, Cursor.lockState, Cursor.visible ? "visible" : "hidden") };
		lines.AddRange(Shown<Text>().Select(t => "  " + t.gameObject.name + ": " + t.text));
		lines.AddRange(Shown<Button>().Select(b => "  [" + b.gameObject.name + "]"));
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
			lines.Add("  player at " + player.transform.position);
		return string.Join(Environment.NewLine, lines);
	}
}
