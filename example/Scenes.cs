using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs, built in code as the editor would hold them; art and sound are blank
/// placeholders.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("CircleOfHell", CircleOfHell);
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.position = parent.transform.position + localPosition;
		child.transform.parent = parent.transform;
		return child;
	}

	static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Child(parent, name, Vector3.zero).AddComponent<T>();
	}

	static Text Label(GameObject parent, string name, string text)
	{
		Text label = Add<Text>(parent, name);
		label.text = text;
		return label;
	}

	static void MainMenu()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>();

		GameObject canvas = new GameObject("Canvas");
		MainMenuInteractivity menu = canvas.AddComponent<MainMenuInteractivity>();
		menu.gameTitle = Label(canvas, "gameTitle", "A Firefighter in the Circles of Hell");
		menu.buttons = new[] { Add<Button>(canvas, "Play"), Add<Button>(canvas, "Credits"), Add<Button>(canvas, "Quit") };
		menu.buttons[0].onClick = menu.Play;
		menu.buttons[1].onClick = () => menu.Credits(false);
		menu.buttons[2].onClick = menu.Quit;
		menu.closeCredits = Add<Button>(canvas, "closeCredits");
		menu.closeCredits.onClick = () => menu.Credits(true);
		menu.closeCredits.gameObject.SetActive(false);
		menu.autopsy = new GameObject("autopsy");

		new GameObject("Menu Player").AddComponent<PlayerControl>().mainMenu = true;
	}

	static void CircleOfHell()
	{
		new GameObject("MapGenerator").AddComponent<MapGenerator>().circle = Host.circle;
	}
}
