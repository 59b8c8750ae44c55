// The host: starts the game as Unity's player would (level 0, then level 1), runs frames at 60 a second,
// and takes typed commands, one a line, until the end of input.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	const float Frame = 1f / 60;
	const float Cell = 1.497422f;
	static readonly string[] marks = { ".", "<", "^", "v", ">", "S", "F", "I", "P", "R", "C" };

	public static void Main()
	{
		Start(DeviceType.Handheld, SystemLanguage.English);
		Console.WriteLine("Game 4 Fun. Commands: tap NAME, swipe ROW COL left|right|up|down, drag NAME DX DY, wait SECONDS, key NAME, board, show, prefs");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Do(line); }
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine("usage: see the README for " + line); }
		}
	}

	public static void Start(DeviceType device, SystemLanguage language, int width = 720)
	{
		// Reset comes first, so each Start begins from a fresh player state before the levels and
		// settings are installed.
		Player.Reset();
		Screen.width = width;
		Player.levels[0] = Scene.Splash;
		Player.levels[1] = Scene.Level1;
		SystemInfo.deviceType = device;
		Application.systemLanguage = language;
		// A fixed seed makes every Start replay the same spawns.
		UnityEngine.Random.seed = 4;
		Player.Load(0);
		// The tests expect level 1 to be loaded after these six frames.
		Wait(0.1f);
	}

	/// <summary>
	/// The Game is looked up by tag on each access, so it follows scene reloads.
	/// </summary>
	public static Game Game { get { return (Game)GameObject.FindGameObjectWithTag("Game").GetComponent("Game"); } }

	public static void Do(string line)
	{
		// Repeated spaces are dropped. A missing word raises IndexOutOfRangeException, which Main
		// turns into the usage line.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			// Release happens only after a successful press. A refused tap leaves just the
			// message.
			case "tap": if (Press(w[1])) Release(); break;
			case "swipe": Swipe(int.Parse(w[1]), int.Parse(w[2]), w[3]); break;
			case "drag": Drag(w[1], Number(w[2]), Number(w[3]), 10); break;
			case "wait": Wait(Number(w[1])); break;
			// The key press is applied during one frame.
			case "key": Input.PressKey(w[1]); Player.Frame(Frame); break;
			case "board": Console.Write(Board()); break;
			case "show": Console.Write(Show()); break;
			case "prefs": foreach (var p in PlayerPrefs.saved) Console.WriteLine(p.Key + " = " + p.Value); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Wait(float seconds)
	{
		// Seconds are rounded to whole 1/60 s frames: 0.5 gives 30 frames and 0.1 gives 6.
		for (int i = 0; i < Math.Round(seconds / Frame); i++) Player.Frame(Frame);
	}

	// A named object, or the fun or bubble at a board cell written rROWcCOL (rows from the top, columns from the left).
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach (GameObject go in Player.Objects())
		{
			Monster m = go.GetComponent<Monster>();
			// A cell name matches only a settled monster, one that is not moving and has its
			// collider enabled, so flying funs are never picked.
			bool onCell = m != null && !m.moving && m.collider2D.enabled && name == CellName(go);
			// An inactive match never replaces an earlier one. The result is the last active
			// match, or the first match if none is active.
			if ((go.name == name || onCell) && (found == null || go.activeInHierarchy)) found = go;
		}
		return found;
	}

	public static string CellName(GameObject go) { return "r" + Row(go) + "c" + Col(go); }

	/// <summary>
	/// Column 2 is at x = 0. For example, x = −1.497422 rounds to −1, giving column 1.
	/// </summary>
	static int Col(GameObject go) { return Mathf.RoundToInt(go.transform.position.x / Cell) + 2; }
	/// <summary>
	/// Rows count downward: y = 0 is row 2 and y = 1.497422 is row 1.
	/// </summary>
	static int Row(GameObject go) { return 2 - Mathf.RoundToInt(go.transform.position.y / Cell); }

	public static bool Visible(GameObject go)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		// The object's renderer must be absent or enabled, its x scale non-zero, and its screen
		// point inside the screen edges, inclusive.
		return go.activeInHierarchy && (go.renderer == null || go.renderer.enabled) && go.transform.lossyScale.x != 0
			&& p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	static bool Press(string name)
	{
		GameObject go = Find(name);
		// The && binds tighter than ||, so either an enabled 3D collider or an enabled 2D collider
		// will do.
		bool on = go != null && (go.collider != null && go.collider.enabled || go.collider2D != null && go.collider2D.enabled);
		if (!on || !Visible(go))
		{
			Console.WriteLine(name + " cannot be touched now");
			return false;
		}
		Player.Press(go);
		Player.Frame(Frame);
		return true;
	}

	static void Release()
	{
		Player.Release();
		Player.Frame(Frame);
	}

	static void Drag(string name, float dx, float dy, int steps)
	{
		if (!Press(name)) return;
		for (int i = 0; i < steps; i++)
		{
			// The move is split evenly: a drag of 200 over 10 steps moves 20 per frame.
			Player.Move(new Vector3(dx / steps, dy / steps, 0));
			Player.Frame(Frame);
		}
		Release();
	}

	static void Swipe(int row, int col, string direction)
	{
		int d = Array.IndexOf(new[] { "left", "right", "up", "down" }, direction);
		// An unknown direction gets the usage line through Main's FormatException handler.
		if (d < 0) throw new FormatException();
		// Each direction moves 180 in 3 steps of 60, so with the press and the release a swipe
		// takes 5 frames.
		Drag("r" + row + "c" + col, d == 0 ? -180 : d == 1 ? 180 : 0, d == 2 ? 180 : d == 3 ? -180 : 0, 3);
	}

	public static string Board()
	{
		// Each row is 5 marks and a newline, so a cell sits at row × 6 + col; row 1, col 2 is
		// index 8.
		var grid = new StringBuilder(".....\n.....\n.....\n.....\n.....\n");
		foreach (GameObject go in Player.Objects())
		{
			Monster m = go.GetComponent<Monster>();
			int row = Row(go), col = Col(go);
			// Cells outside the 5×5 grid are skipped. If two monsters round to the same cell, the
			// later one's mark wins.
			if (m != null && !m.moving && m.collider2D.enabled && row >= 0 && row < 5 && col >= 0 && col < 5)
				grid[row * 6 + col] = marks[(int)m.type][0];
		}
		return grid.ToString();
	}

	public static string Show()
	{
		var s = new StringBuilder();
		foreach (GameObject go in Player.Objects())
		{
			TextMesh t = go.GetComponent<TextMesh>();
			SpriteText st = go.GetComponent<SpriteText>();
			// A TextMesh is preferred over a SpriteText. Objects with neither get an empty text
			// and are skipped.
			string text = t != null ? t.text : st != null ? st.text : "";
			if (text != "" && Visible(go)) s.AppendLine(go.name + ": " + text.Replace("\n", " / "));
		}
		Game g = Game;
		s.AppendLine("coins " + g.nTokens + ", score " + g.scoreTxt.text + ", best " + PlayerPrefs.GetInt("highscore") + ", level " + g.level + ", xp " + g.xpTxt.text);
		return s.ToString();
	}
}
