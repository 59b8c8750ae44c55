/*
 * Plays the tutorial and ordinary rounds with typed swipes, checking score, xp, the background,
 * combos and game over. Funs are located with WaitFor and OnBoard and swiped by their cell names.
 * Most checks follow a short wait, so the animations can finish.
 */
using UnityEngine;
using Xunit;

public class PlayTests : Play
{
	[Fact]
	public void Four_correct_swipes_score_one_to_four_change_the_background_slide_the_tip_away_and_start_spawning()
	{
		Start();
		Do("wait 1");
		// The four tutorial funs sit around the centre cell (row 2, col 2), and each is swiped
		// outward in its own direction.
		string[] swipes = { "swipe 2 1 left", "swipe 1 2 up", "swipe 3 2 down", "swipe 2 3 right" };
		for (int i = 0; i < 4; i++)
		{
			Do(swipes[i], "wait 0.6");
			Assert.Equal((i + 1).ToString(), Text("score"));
			// Each correct tutorial swipe moves the background to the next texture, bg0 to bg3.
			Assert.Equal("bg" + i, Game.bg.renderer.material.mainTexture.name);
		}
		Assert.False(Shown("tipText"));
		Do("wait 4");
		Assert.NotEmpty(OnBoard());
		// After the tutorial the spawn interval has dropped below 1.5 s.
		Assert.True(Game.interval < 1.5f);
	}

	[Fact]
	public void A_fun_swiped_its_own_way_explodes_off_the_board_and_raises_score_xp_and_the_saved_best()
	{
		Start();
		FinishTutorial();
		Monster fun = WaitFor(TYPE.NONE);
		// The lower-cased type name is the swipe direction, so LEFT becomes "left".
		Swipe(fun, fun.type.ToString().ToLower());
		Do("wait 0.6");
		// Unity's overloaded equality makes a destroyed fun compare equal to null.
		Assert.True(fun == null);
		Assert.NotNull(Find("Fireworks(Clone)"));
		Assert.Equal("5", Text("score"));
		// Four tutorial points plus this one give 5 xp and a score of 5.
		Assert.Equal("5/20", Text("xp"));
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
	}

	/// <summary>
	/// This polls up to 100 × 0.2 s = 20 s for five settled funs of one type other than `not`, and
	/// gives NONE if none appear.
	/// </summary>
	static TYPE FiveOfOneType(TYPE not)
	{
		for (int i = 0; i < 100; i++)
		{
			// The loop relies on the direction types lying between LEFT and RIGHT in the enum.
			for (TYPE t = TYPE.LEFT; t <= TYPE.RIGHT; t++) if (t != not && OnBoard(t).Length >= 5) return t;
			Do("wait 0.2");
		}
		return TYPE.NONE;
	}

	static void SwipeOff(TYPE type, int count)
	{
		foreach (Monster fun in System.Linq.Enumerable.Take(OnBoard(type), count)) Swipe(fun, type.ToString().ToLower());
		Do("wait 0.3");
	}

	[Fact]
	public void Five_of_a_type_in_a_row_show_the_combo_and_a_break_shows_its_max_and_starts_a_new_row()
	{
		Start();
		FinishTutorial();
		TYPE type = FiveOfOneType(TYPE.NONE);
		SwipeOff(type, 5);
		Assert.True(Shown("comboCount"));
		Assert.Equal("5", Game.comboTxt2.text);
		TYPE other = FiveOfOneType(type);
		SwipeOff(other, 1);
		// A fun of another type breaks the combo, and the label shows the best run, "max 5".
		Assert.Equal("max 5", Game.comboTxt2.text);
		SwipeOff(other, 4);
		// The breaking fun plus four more make a new run of 5.
		Assert.Equal("5", Game.comboTxt2.text);
	}

	[Fact]
	public void A_fun_swiped_another_way_ends_the_game_when_it_leaves_the_board()
	{
		Start();
		FinishTutorial();
		Monster fun = WaitFor(TYPE.LEFT);
		// A LEFT fun swiped right keeps moving and ends the game only once it has left the board.
		Swipe(fun, "right");
		Assert.DoesNotContain("Game Over Screen", Hits);
		Do("wait 3");
		Assert.True(fun == null);
		Assert.Contains("Game Over Screen", Hits);
		Assert.Equal(Vector3.one, Find("gameOver").transform.localScale);
	}

	[Fact]
	public void The_mouse_on_a_desktop_swipes_as_the_finger_does_on_a_phone()
	{
		// On a desktop the tutorial swipes are made with the mouse.
		Start(DeviceType.Desktop);
		FinishTutorial();
		Assert.Equal("4", Text("score"));
		Assert.True(Game.gameStarted);
	}
}
