/*
 * Drives the game from the tutorial to a full board and checks what follows game over: the offer
 * panels, the revive timer, a restart, and reviving by coins, by a bought pack, through the store,
 * or after a video. Each test starts from cleared prefs and seeds any saved values before Start,
 * so those values are read when the scene loads. The billing and ad stubs answer "not paid" and
 * "not ready" until a test sets their flags.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameOverTests : Play
{
	[Fact]
	public void A_full_board_ends_the_game_with_an_offer_and_the_revive_then_restart_keeps_the_best_score()
	{
		Start();
		FinishTutorial();
		PlayUntilGameOver();
		// A 5×5 board holds 25 settled funs and bubbles, so a full board is exactly what ends the
		// game.
		Assert.Equal(25, OnBoard().Length);
		Assert.False(Find("video").activeSelf);
		// The XOR requires exactly one of the two shop offers to be active, never both or neither.
		Assert.True(Find("coinsoffer").activeSelf ^ Find("pigoffer").activeSelf);
		Assert.True(Shown("revive"));
		// The revive button disappears after five seconds, which is 300 frames.
		Do("wait 5");
		Assert.False(Shown("revive"));
		Do("tap restart", "wait 0.5");
		Assert.Equal("0", Text("score"));
		// The four tutorial swipes scored 4, so that score is saved as the best after the restart.
		Assert.Equal("4", Text("best"));
		Assert.Equal(4, OnBoard().Length);
	}

	[Fact]
	public void Revive_with_250_coins_clears_the_board_and_play_goes_on()
	{
		// The 300 coins pay for one slowmo level (50) and then a revive (250): 300 − 50 − 250 = 0,
		// as asserted below.
		PlayerPrefs.SetInt("nTokens", 300);
		Start();
		Do("tap upgrades", "wait 1", "tap up.slowmo", "tap up.back", "wait 1");
		FinishTutorial();
		PlayUntilGameOver();
		Assert.NotEmpty(OnBoard(TYPE.SLOWMO));
		Do("tap revive", "wait 0.1");
		Assert.Empty(OnBoard());
		Assert.False(Game.gameOver);
		Assert.Equal(0, Game.nTokens);
		Assert.Equal(0, Game.nPowerUps);
		Do("wait 3");
		Assert.NotEmpty(OnBoard());
		Assert.False(Shown("restart") || Shown("coinsoffer") || Shown("pigoffer") || Shown("revive"));
	}

	[Fact]
	public void Without_coins_the_revive_opens_the_not_enough_coins_panel_and_1000_coins_bought_there_revive()
	{
		Start();
		FinishTutorial();
		PlayUntilGameOver();
		Do("tap revive", "wait 0.6");
		Assert.Equal("Not enough coins!", Text("noCoinsText"));
		Assert.True(Shown("noCoinsText"));
		Do("tap nocoins.buy", "wait 1");
		Assert.Equal("Cannot connect to Google Play,\nplease try again later...", Text("connectingText"));
		Do("tap connecting.close", "wait 0.6");

		GooglePlayBilling.paid = true;
		Do("tap nocoins.buy", "wait 1", "tap gift", "wait 1");
		Assert.Equal(1000, Game.nTokens);
		Assert.Equal("1000", Text("noCoinsCount"));
		Do("tap nocoins.revive", "wait 0.1");
		Assert.False(Game.gameOver);
		// Buying 1000 coins and reviving costs 250, which leaves 750.
		Assert.Equal(750, Game.nTokens);
	}

	[Fact]
	public void A_paid_revive_goes_through_the_store()
	{
		Start();
		FinishTutorial();
		PlayUntilGameOver();
		// Calling the purchase handler directly with an unpaid store leaves the game over and
		// shows the connection error.
		Game.RevivePurchased();
		Do("wait 1");
		Assert.True(Game.gameOver);
		Assert.Equal("Cannot connect to Google Play,\nplease try again later...", Text("connectingText"));
		GooglePlayBilling.paid = true;
		Game.RevivePurchased();
		Do("wait 1");
		Assert.False(Game.gameOver);
	}

	[Fact]
	public void With_an_ad_ready_the_video_offer_shows_and_its_gift_pays_coins_and_counts_the_video()
	{
		Start();
		FinishTutorial();
		Advertisement.ready = true;
		PlayUntilGameOver();
		Assert.True(Shown("video"));
		Do("wait 5", "tap video", "wait 0.5");
		Assert.True(Shown("gift"));
		Do("tap gift", "wait 0.5");
		// A watched video pays 25 coins through the gift and adds one to the saved nAds count.
		Assert.Equal(25, Game.nTokens);
		Assert.Equal(1, PlayerPrefs.GetInt("nAds"));
	}

	[Fact]
	public void The_twentieth_video_gives_the_piggy_bank_and_hides_the_video_offer()
	{
		// Starting at 19 makes this video the twentieth.
		PlayerPrefs.SetInt("nAds", 19);
		Start();
		FinishTutorial();
		Advertisement.ready = true;
		PlayUntilGameOver();
		Do("wait 5", "tap video", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("doublecoin"));
		Assert.Equal(20, PlayerPrefs.GetInt("nAds"));
		Assert.False(Find("video").activeSelf);
	}
}
