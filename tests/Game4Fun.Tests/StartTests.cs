/*
 * Checks the first load and a reload: the shown labels, the single persistent manager, and how
 * saved language, music and coins set up the scene. The second test clears the prefs mid-test and
 * starts again, to compare against the defaults.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void Skip_loads_the_game_which_shows_level_xp_best_and_coins_and_keeps_one_manager_across_reloads()
	{
		Start();
		// Start's six frames are enough for the splash to hand over to level 1.
		Assert.Equal(1, Application.loadedLevel);
		string shown = Host.Show();
		Assert.Contains("level: Level 1", shown);
		Assert.Contains("xp: 0/20", shown);
		Assert.Contains("best: 0", shown);
		Assert.Contains("coins: 0", shown);
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		Assert.True(manager.audio.isPlaying);
		Assert.Contains("screen: Initial Screen", manager.GetComponent<GoogleAnalyticsV3>().hits);

		Game.Restart();
		Do("wait 0.2");
		// After a restart the same manager object remains, and Single confirms that no second
		// manager was created.
		Assert.Same(manager, GameObject.FindGameObjectWithTag("Manager"));
		Assert.Single(Player.Objects(), o => o.tag == "Manager");
	}

	[Fact]
	public void Saved_settings_give_the_language_the_music_and_the_upgrade_alert()
	{
		PlayerPrefs.SetInt("SoundsOn", 0);
		PlayerPrefs.SetInt("nTokens", 120);
		PlayerPrefs.SetInt("CurrentLanguage", 1);
		// A saved CurrentLanguage of 1 overrides the Spanish system language and gives Portuguese.
		Start(DeviceType.Handheld, SystemLanguage.Spanish);
		Assert.Equal("Nível 1", Text("level"));
		Assert.False(GameObject.FindGameObjectWithTag("Manager").audio.isPlaying);
		Assert.True(Shown("alert"));
		Assert.Equal("2", Text("alertNumber"));

		PlayerPrefs.DeleteAll();
		// With no saved language, the Spanish system language is used.
		Start(DeviceType.Handheld, SystemLanguage.Spanish);
		Assert.Equal("Nivel 1", Text("level"));
		// With no coins saved, the upgrade alert stays hidden.
		Assert.False(Game.alertCircle.activeSelf);
	}
}
