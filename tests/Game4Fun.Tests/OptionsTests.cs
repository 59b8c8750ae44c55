/*
 * Checks the options panel, the info panel, the layout, the frame-rate guard, analytics and the
 * power-up button against saved prefs, text, textures and transforms. Output from the engine stubs
 * is captured in `output`, so opened URLs are checked as console text. One test restarts at a
 * different width and language to compare the scaling.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : Play
{
	[Fact]
	public void Options_turn_music_and_effects_off_and_on_change_the_language_and_open_the_rate_and_logo_addresses()
	{
		Start();
		// Turning music off saves SoundsOn as 0 and stops the manager's audio source. A second tap
		// starts it again.
		Do("tap options", "wait 1", "tap opt.music");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundsOn"));
		Assert.False(GameObject.FindGameObjectWithTag("Manager").audio.isPlaying);
		Do("tap opt.music", "tap opt.effects");
		Assert.True(GameObject.FindGameObjectWithTag("Manager").audio.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("EffectsOn"));
		// The off state of the effects setting is marked with a yellow colour tag inside the
		// label.
		Assert.Equal("Effects On/<color=#FFFF00>Off</color>", Text("opt.effects.text"));
		Do("tap opt.lang");
		// One tap of the language button moves from English to Portuguese.
		Assert.Equal("opções", Text("optionsTitle"));
		Assert.Equal("flag1", Find("opt.lang.flag").renderer.material.mainTexture.name);
		Do("tap opt.rate", "tap opt.logo");
		Assert.Contains("OpenURL market://details?id=com.privovex.game4fun", output.ToString());
		Assert.Contains("OpenURL http://www.privovex.com", output.ToString());
		Do("tap opt.back", "wait 1");
		Assert.False(Shown("optionsTitle"));
	}

	[Fact]
	public void The_language_wraps_from_the_eighth_back_to_the_first()
	{
		Start();
		Do("tap options", "wait 1");
		// Seven taps reach the eighth language, Russian. The next tap wraps back to index 0, which
		// is English.
		for (int i = 0; i < 7; i++) Do("tap opt.lang");
		Assert.EndsWith("Уровень 1", Text("level"));
		Do("tap opt.lang");
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLanguage"));
		Assert.Equal("Level 1", Text("level"));
		Assert.Equal("flag0", Find("opt.lang.flag").renderer.material.mainTexture.name);
	}

	[Fact]
	public void Reset_data_asks_first_and_yes_clears_the_prefs_and_reloads()
	{
		// A saved best of 9 survives "no", and "yes" clears it to 0.
		PlayerPrefs.SetInt("highscore", 9);
		Start();
		Do("tap options", "wait 1", "tap opt.reset", "wait 1");
		Assert.True(Shown("resetText"));
		Do("tap reset.no", "wait 1");
		Assert.False(Shown("resetText"));
		Assert.Equal("9", Text("best"));
		Do("tap opt.reset", "wait 1", "tap reset.yes", "wait 0.5");
		Assert.Equal("0", Text("best"));
		Assert.False(Shown("optionsTitle"));
	}

	[Fact]
	public void The_info_panel_slides_open_and_shut_from_its_button_or_the_space_key()
	{
		Start();
		Do("tap info", "wait 1");
		// At x 0 the info panel is open. The space key slides it shut to −5.782.
		Assert.Equal(0, Find("infoPanel").transform.localPosition.x);
		Assert.True(Shown("arrowLeft"));
		Do("key space", "wait 1");
		Assert.Equal(-5.782f, Find("infoPanel").transform.localPosition.x);
		Assert.True(Shown("arrowRight"));
	}

	[Fact]
	public void The_give_coins_button_adds_100_coins()
	{
		Start();
		Do("tap givecoins");
		Assert.Equal("100", Text("coins"));
	}

	[Fact]
	public void Under_25_frames_a_second_effects_turn_off()
	{
		Start();
		// Twenty frames of 0.05 s run at 20 frames a second, which is below 25. Player.Frame is
		// called directly because Wait always steps 1/60 s.
		for (int i = 0; i < 20; i++) Player.Frame(0.05f);
		Assert.Equal(0, PlayerPrefs.GetInt("EffectsOn"));
		Assert.Equal("Effects On/<color=#FFFF00>Off</color>", Text("opt.effects.text"));
	}

	[Fact]
	public void Layout_aligns_and_scales_to_the_screen_and_the_decor_moves()
	{
		Start();
		Assert.Equal(3.29f, Find("options").transform.position.x, 2);
		// The camera size is 7.487108 / 2 × 1280 / 720 ≈ 6.655 at this 720 width.
		Assert.Equal(7.487108f / 2 * 1280 / 720, Camera.main.orthographicSize, 3);
		Assert.False(Find("opt.restore").activeSelf);
		Vector2 offset = Game.bg.renderer.material.mainTextureOffset;
		float angle = Find("loading").transform.localEulerAngles.z;
		Do("wait 1");
		Assert.True(Game.bg.renderer.material.mainTextureOffset.y > offset.y);
		Assert.True(Find("loading").transform.localEulerAngles.z > angle);

		// A second Start reloads the scene at width 1024 in Portuguese, and the buttons scale to
		// 0.8749138.
		Start(DeviceType.Handheld, SystemLanguage.Portuguese, 1024);
		Assert.Equal(0.8749138f, Find("options").transform.localScale.x);
		Assert.Equal(0.8749138f, Find("upgrades").transform.localScale.x);
		Assert.Equal(3.717f, Find("powerUpBar").transform.localPosition.y);
		Assert.Equal("Arraste cada FUN para fora na sua direção!", Text("infoText"));
	}

	[Fact]
	public void Screens_and_events_go_through_the_manager_to_analytics()
	{
		Start();
		Do("tap options", "wait 1", "tap opt.rate", "tap opt.back");
		Assert.Contains("screen: Options Screen", Hits);
		Assert.Contains("event: Button Clicked / Rate Game /  / 0", Hits);
		// Going back from options logs the initial screen again, so it is the last hit.
		Assert.EndsWith("screen: Initial Screen", Hits);
	}

	[Fact]
	public void The_powerup_pops_and_is_removed_when_tapped()
	{
		Start();
		// Tapping the power-up removes it and spawns a Kill effect.
		Do("tap powerup");
		Assert.Null(Find("powerup"));
		Assert.NotNull(Find("Kill(Clone)"));
	}
}
