using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the scene that example/ builds, as a player would, with typed commands.
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	protected static Game Game { get { return Host.Game; } }

	protected static void Start(DeviceType device = DeviceType.Handheld, SystemLanguage language = SystemLanguage.English)
	{
		Host.Start(device, language);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Host.Do(line);
	}

	protected static GameObject Find(string name) { return Host.Find(name); }

	protected static bool Shown(string name) { return Host.Visible(Find(name)); }

	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	// Swipes the four tutorial funs off the board in their own directions: the game starts at a score of 4.
	protected static void FinishTutorial()
	{
		Do("swipe 2 1 left", "swipe 1 2 up", "swipe 3 2 down", "swipe 2 3 right", "wait 1");
	}

	// Lets the board fill up until the game is over and the restart button shows.
	protected static void PlayUntilGameOver()
	{
		for (int i = 0; i < 120 && !Game.gameOver; i++) Do("wait 1");
	}
}
