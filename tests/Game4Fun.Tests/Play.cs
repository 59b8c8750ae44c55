using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the scene that example/ builds, as a player would, with typed commands.
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts with no prefs and its own
	/// captured output.
	/// </summary>
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		// Tests share the static Host, PlayerPrefs and Console, which is why parallel runs are
		// turned off.
		Console.SetOut(output);
	}

	protected static Game Game { get { return Host.Game; } }

	protected static void Start(DeviceType device = DeviceType.Handheld, SystemLanguage language = SystemLanguage.English, int width = 720)
	{
		Host.Start(device, language, width);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Host.Do(line);
	}

	protected static GameObject Find(string name) { return Host.Find(name); }

	protected static bool Shown(string name) { return Host.Visible(Find(name)); }

	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	/// <summary>
	/// Joined with newlines, so Contains and EndsWith check the whole log of hits.
	/// </summary>
	protected static string Hits { get { return string.Join("\n", GameObject.FindGameObjectWithTag("Manager").GetComponent<GoogleAnalyticsV3>().hits); } }

	protected static Monster[] OnBoard(TYPE type = TYPE.NONE)
	{
		// Funs that are moving or have their collider off are left out. TYPE.NONE matches every
		// type.
		return Player.Objects().Select(o => o.GetComponent<Monster>())
			.Where(m => m != null && !m.moving && m.collider2D.enabled && (type == TYPE.NONE || m.type == type)).ToArray();
	}

	// Plays on until a fun or bubble of that type is on the board.
	protected static Monster WaitFor(TYPE type)
	{
		// This waits at most 100 × 0.1 s = 10 s. If nothing comes, indexing [0] throws and the
		// test fails here.
		for (int i = 0; i < 100 && OnBoard(type).Length == 0; i++) Do("wait 0.1");
		return OnBoard(type)[0];
	}

	protected static void Tap(Monster m) { Do("tap " + Host.CellName(m.gameObject)); }

	protected static void Swipe(Monster m, string direction)
	{
		string cell = Host.CellName(m.gameObject);
		// Characters 1 and 3 of the cell name are used as the two coordinates, so both must be
		// single digits.
		Do("swipe " + cell[1] + " " + cell[3] + " " + direction);
	}

	// Swipes the four tutorial funs off the board in their own directions: the game starts at a score of 4.
	protected static void FinishTutorial()
	{
		Do("swipe 2 1 left", "swipe 1 2 up", "swipe 3 2 down", "swipe 2 3 right", "wait 1");
	}

	// Lets the board fill up until the game is over and the restart button shows.
	protected static void PlayUntilGameOver()
	{
		// This waits at most 120 s.
		for (int i = 0; i < 120 && !Game.gameOver; i++) Do("wait 1");
	}
}
