/*
 * Tests the power-up bubbles (coin, slowmo, ice, frenzy, pin, ray) and what a tap on each does.
 * Bought levels make a bubble type appear, and reseeding Random after the tutorial makes the
 * chance bubbles come reproducibly. The pin and ray tests first poll the board for a layout that
 * the effect can act on.
 */
using UnityEngine;
using Xunit;

public class PowerUpTests : Play
{
	// Buys one level of an upgrade in the upgrades panel: its bubble comes after five more funs.
	static void Buy(string upgrade)
	{
		// Fifty coins pay for exactly one upgrade level.
		PlayerPrefs.SetInt("nTokens", 50);
		Start();
		Do("tap upgrades", "wait 1", "tap up." + upgrade, "tap up.back", "wait 1");
		FinishTutorial();
	}

	[Fact]
	public void Bubbles_come_by_chance_and_by_bought_upgrades_and_a_tap_gives_their_effect()
	{
		Start();
		FinishTutorial();
		// Reseeding after the tutorial makes the run of spawns that follows reproducible.
		UnityEngine.Random.seed = 27;
		Tap(WaitFor(TYPE.COIN));
		Do("wait 1");
		// One coin bubble gives one coin.
		Assert.Equal(1, Game.nTokens);
		Assert.Empty(OnBoard(TYPE.COIN));

		Buy("slowmo");
		Tap(WaitFor(TYPE.SLOWMO));
		// Slowmo halves the time scale and lowers the music pitch to 0.8. After 2.2 s both are
		// back to normal.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0.8f, GameObject.FindGameObjectWithTag("Manager").audio.pitch);
		Do("wait 2.2");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void The_piggy_bank_doubles_coin_bubbles()
	{
		PlayerPrefs.SetInt("doublecoin", 1);
		Start();
		FinishTutorial();
		UnityEngine.Random.seed = 27;
		Tap(WaitFor(TYPE.COIN));
		// With the piggy bank a coin bubble gives 2 coins.
		Assert.Equal(2, Game.nTokens);
	}

	[Fact]
	public void An_ice_bubble_comes_by_chance_once_ice_is_owned_and_leaves_a_block_of_ice()
	{
		// UpgradeLvl7 gives the ice level, and UpgradeLvl0 is the luck that the cheat panel
		// raises.
		PlayerPrefs.SetInt("UpgradeLvl7", 1);
		PlayerPrefs.SetInt("UpgradeLvl0", 8);
		Start();
		FinishTutorial();
		UnityEngine.Random.seed = 11;
		Tap(WaitFor(TYPE.ICE));
		Assert.NotNull(Find("IceBlock(Clone)"));
	}

	[Fact]
	public void In_a_frenzy_a_tap_pops_a_fun()
	{
		Buy("frenzy");
		Tap(WaitFor(TYPE.FRENZY));
		Monster fun = WaitFor(TYPE.NONE);
		int score = int.Parse(Text("score"));
		Tap(fun);
		Do("wait 0.1");
		Assert.True(fun == null);
		Assert.Equal((score + 1).ToString(), Text("score"));
	}

	[Fact]
	public void With_the_pin_a_swiped_fun_pokes_the_fun_it_passes()
	{
		Buy("pin");
		Monster pin = WaitFor(TYPE.PIN);
		Monster fun = null, poked = null;
		// This polls up to 50 × 0.1 s for a pair in which g lies ahead of f in f's direction: more
		// than 1 unit away on the same row or column, within 0.1.
		for (int i = 0; i < 50 && poked == null; i++)
		{
			Do("wait 0.1");
			foreach (Monster f in OnBoard())
				foreach (Monster g in OnBoard())
				{
					Vector3 d = g.transform.position - f.transform.position;
					bool ahead = f.type == TYPE.RIGHT ? d.x > 1 && Mathf.Abs(d.y) < 0.1f : f.type == TYPE.LEFT ? d.x < -1 && Mathf.Abs(d.y) < 0.1f
						: f.type == TYPE.UP ? d.y > 1 && Mathf.Abs(d.x) < 0.1f : d.y < -1 && Mathf.Abs(d.x) < 0.1f;
					// Only direction funs count, that is types up to RIGHT, so bubbles are never
					// chosen.
					if (f.type <= TYPE.RIGHT && g.type <= TYPE.RIGHT && ahead) { fun = f; poked = g; }
				}
		}
		Tap(pin);
		int score = int.Parse(Text("score"));
		GameObject pokedObject = poked.gameObject;
		Swipe(fun, fun.type.ToString().ToLower());
		Do("wait 0.8");
		Assert.True(poked == null);
		// The poked fun is gone from the game's monster list as well as from the scene.
		Assert.DoesNotContain(Game.monsters, o => ReferenceEquals(o, pokedObject));
		// Both the swiped fun and the poked fun score, which makes +2.
		Assert.Equal((score + 2).ToString(), Text("score"));
	}

	[Fact]
	public void The_ray_blows_up_funs_of_the_tapped_colour()
	{
		Buy("ray");
		Tap(WaitFor(TYPE.RAY));
		Monster fun = null;
		for (int i = 0; i < 50 && fun == null; i++)
		{
			Do("wait 0.1");
			// The loop keeps the last direction type that has at least two funs, so the ray has a
			// second fun to hit.
			for (TYPE t = TYPE.LEFT; t <= TYPE.RIGHT; t++) if (OnBoard(t).Length >= 2) fun = OnBoard(t)[0];
		}
		int before = OnBoard(fun.type).Length, score = int.Parse(Text("score"));
		Tap(fun);
		// A single tap takes two funs of that colour off the board at once.
		Assert.Equal(before - 2, OnBoard(fun.type).Length);
		Assert.Equal((score + 2).ToString(), Text("score"));
		Do("wait 2");
		Assert.True(fun == null);
	}
}
