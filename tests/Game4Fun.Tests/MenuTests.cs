/*
 * Exercises the menu panels (level-up gift, upgrades, cheat, shop, restore) by tapping their
 * buttons and reading prices, levels and labels back from PlayerPrefs and text meshes. Purchases
 * go through the billing stub, so the shop's outcome depends on whether the test set `paid` first.
 * Some tests call shop methods directly to reach grants that no button offers.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Xp_at_level_times_20_levels_up_and_the_gift_on_the_next_start_pays_coins_and_shows_the_upgrades_tutorial()
	{
		// The tutorial adds 4 xp, so 18 + 4 = 22 passes the 20 that level 1 needs and reaches
		// level 2.
		PlayerPrefs.SetInt("currentXp", 18);
		Start();
		FinishTutorial();
		Assert.Equal("Level 2", Text("level"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Game.Restart();
		Do("wait 0.5");
		Assert.True(Shown("gift"));
		Assert.Equal("Level Up!", Text("giftText"));
		Do("tap gift", "wait 0.5");
		// The level-up gift is paid only on the next start, which is why the test restarts first.
		Assert.Equal(Game.EARN_COINS, Game.nTokens);
		Assert.NotNull(Find("LevelUpParticles(Clone)"));
		Assert.True(Shown("tutorialText"));
	}

	[Fact]
	public void An_upgrade_level_costs_coins_and_updates_the_bar_the_labels_and_the_alert_and_the_panel_opens_an_item_scrolls_and_closes()
	{
		// One frenzy level costs 50: 120 − 50 = 70. The coin label pads this to three digits,
		// "070".
		PlayerPrefs.SetInt("nTokens", 120);
		Start();
		Do("tap upgrades", "wait 1", "tap up.frenzy");
		Assert.Equal(70, Game.nTokens);
		// Frenzy is stored under UpgradeLvl6.
		Assert.Equal(1, PlayerPrefs.GetInt("UpgradeLvl6"));
		Assert.Equal("bar1", Game.upgrades.barSpriteRenderers[1].sprite.name);
		Assert.Equal("FRENZY : 1 sec", Text("up.frenzy.level"));
		Assert.Equal("070", Text("up.coinsCount"));
		Assert.Equal("1", Text("alertNumber"));
		Do("tap up.item.frenzy", "wait 0.3");
		Assert.True(Shown("up.frenzy.next"));
		Do("drag upList 0 200", "wait 0.5");
		Assert.True(Find("upList").transform.localPosition.y > -3);
		Do("tap up.back", "wait 1");
		Assert.False(Shown("upTitle"));
	}

	[Fact]
	public void Too_few_coins_or_the_eighth_level_refuse_an_upgrade()
	{
		// Thirty coins is below the 50 price. UpgradeLvl9, the ray, is set to the eighth level,
		// which is its maximum.
		PlayerPrefs.SetInt("nTokens", 30);
		PlayerPrefs.SetInt("UpgradeLvl9", 8);
		Start();
		Do("tap upgrades", "wait 1", "tap up.frenzy");
		Assert.Equal(30, Game.nTokens);
		Assert.Equal(0, PlayerPrefs.GetInt("UpgradeLvl6"));
		Do("tap up.ray");
		// The maxed ray button has its collider off, so Host's refusal message is the only trace
		// the tap leaves.
		Assert.Contains("up.ray cannot be touched now", output.ToString());
		Assert.Contains("Maximum level!", Text("up.ray.next"));
	}

	[Fact]
	public void The_cheat_panel_adds_and_removes_levels_for_free()
	{
		Start();
		// Two ray+ taps and one ray− leave the ray at level 1. Luck+ raises UpgradeLvl0, all
		// without spending coins.
		Do("tap cheat", "wait 1", "tap cheat.ray+", "tap cheat.ray+", "tap cheat.ray-", "tap cheat.luck+");
		Assert.Equal(1, PlayerPrefs.GetInt("UpgradeLvl9"));
		Assert.Equal(1, PlayerPrefs.GetInt("UpgradeLvl0"));
		Do("tap cheat.back", "wait 1");
		Assert.False(Shown("cheat.ray+"));
	}

	[Fact]
	public void The_shop_gives_free_coins_once_and_its_purchases_meet_the_store_which_does_not_pay()
	{
		Start();
		Do("tap shop", "wait 1", "tap shop.free", "wait 2");
		// The free-coins button opens a URL, and the Application stub records that as an OpenURL
		// line on the console.
		Assert.Contains("OpenURL fb://profile/PAGE_ID_PLACEHOLDER", output.ToString());
		Assert.False(Shown("shopTitle"));
		Do("tap gift", "wait 0.5");
		Assert.Equal(50, Game.nTokens);
		Do("tap shop", "wait 1");
		Assert.Equal("Free coins won!", Text("shop.free.note"));
		// A second free-coins tap brings no gift, because the coins are given once only.
		Do("tap shop.free", "wait 2");
		Assert.False(Shown("gift"));

		Do("tap shop", "wait 1", "tap shop.pig", "wait 0.2");
		Assert.Equal("Connecting to Google Play...", Text("connectingText"));
		Do("wait 0.5");
		Assert.Equal("Cannot connect to Google Play,\nplease try again later...", Text("connectingText"));
		// With the store unpaid, the 1000-coin purchase leaves the connection panel open and
		// grants nothing.
		Do("tap connecting.close", "tap shop", "wait 1", "tap shop.1000", "wait 1");
		Assert.True(Shown("connectingText"));
		Assert.Equal(0, PlayerPrefs.GetInt("doublecoin"));
		Do("tap connecting.close", "tap shop", "wait 1", "tap shop.back", "wait 1");
		Assert.False(Shown("shopTitle"));
		Assert.Equal(50, Game.nTokens);
	}

	[Fact]
	public void Paid_purchases_give_the_piggy_bank_and_1000_coins_through_the_gift()
	{
		Start();
		GooglePlayBilling.paid = true;
		Do("tap shop", "wait 1", "tap shop.pig", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("doublecoin"));
		Assert.True(Shown("gift"));
		// The piggy bank is granted on purchase, while the 1000 coins arrive only when the gift is
		// tapped.
		Do("tap gift", "tap shop", "wait 1", "tap shop.1000", "wait 1", "tap gift");
		Assert.Equal(1000, Game.nTokens);
	}

	[Fact]
	public void Restore_with_nothing_bought_closes_the_panels()
	{
		Start();
		Do("tap options", "wait 1");
		// The restore button starts out inactive on this device, so the test activates it before
		// tapping.
		Find("opt.restore").SetActive(true);
		Do("tap opt.restore", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("doublecoin"));
		Assert.False(Shown("connectingText"));
		Assert.False(Shown("optionsTitle"));
	}

	[Fact]
	public void Shop_ids_without_a_button_grant_through_the_gift()
	{
		Start();
		// The id "token7" with a null button still grants its 7 coins through the gift.
		Game.upgrades.shop.SelectButton("token7", null, "7 coins");
		Do("tap gift");
		Assert.Equal(7, Game.nTokens);
		Game.upgrades.shop.SelectButton("doublexp", null, "double XP");
		Do("tap gift");
		FinishTutorial();
		// With double XP, the tutorial's 4 points count as 8, giving "8/20".
		Assert.Equal("8/20", Text("xp"));
	}
}
