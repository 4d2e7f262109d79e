/*
 * Checks the main menu's Play, Credits and Quit buttons by clicking them through Host and timing
 * the camera animation in frames. The constructor, which xUnit runs for each test, gives every
 * test a fresh log and a fresh menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainMenuTests
{
	readonly List<string> log = new List<string>();

	public MainMenuTests()
	{
		Engine.output = log.Add;
		Host.Start(0);
	}

	/// <summary>
	/// The menu counts as shown while the title or the Play button is on screen.
	/// </summary>
	static bool MenuShown => Host.Screen().Contains("gameTitle") || Host.Screen().Contains("[Play]");

	[Fact]
	public void PlayHidesTheMenuAndLoadsTheLevelWhenTheCameraHasMoved()
	{
		Host.Command("click Play");
		Assert.False(MenuShown);
		Assert.DoesNotContain(Engine.Shown(), go => go.name == "autopsy");
		Assert.Contains("animator Main Camera: StartGame", log);
		// The scene changes on the 175th frame after the click, not the 174th.
		Host.Command("174");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Host.Command("1");
		Assert.Equal("CircleOfHell", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CreditsOpenThenCloseBackToTheMenu()
	{
		Host.Command("click Credits");
		Assert.False(MenuShown);
		Assert.Contains("animator Main Camera: OpenCredits", log);
		Host.Command("174");
		Assert.DoesNotContain("[closeCredits]", Host.Screen());
		Host.Command("1");
		Assert.Contains("[closeCredits]", Host.Screen());

		Host.Command("click closeCredits");
		Assert.DoesNotContain("[closeCredits]", Host.Screen());
		Assert.Equal("animator Main Camera: CloseCredits", log.Last());
		Host.Command("174");
		Assert.False(MenuShown);
		Host.Command("1");
		Assert.Contains("gameTitle", Host.Screen());
		Assert.Contains("[Quit]", Host.Screen());
	}

	[Fact]
	public void QuitEndsTheGameWhenTheCameraHasMoved()
	{
		Host.Command("click Quit");
		Assert.False(MenuShown);
		Assert.Contains("animator Main Camera: QuitGame", log);
		Host.Command("174");
		Assert.False(Engine.quit);
		Host.Command("100");
		Assert.True(Engine.quit);
		Assert.Equal("quit", log.Last());
		// The clock reads 3.5 s, which is 175 frames at 50 a second, though 274 frames were run
		// after the click.
		Assert.Equal(3.5f, Time.time, 2);
	}
}
