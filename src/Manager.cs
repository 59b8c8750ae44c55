/*
 * Keeps the audio object alive across scene loads. On Start it resets two PlayerPrefs counters and
 * plays or stops its AudioSource by the SoundsOn pref, which defaults to on. Pitch setters apply
 * fixed values, and iTweenPitchNormal ramps back to 1. Purchase requests pass the billing result
 * to the Game's upgrades object by message.
 */
using UnityEngine;

[System.Serializable]
public class Manager : MonoBehaviour
{
	
	public AudioLowPassFilter filterLow;
	public AudioHighPassFilter filterHigh;
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	void Start ()
	{
		PlayerPrefs.SetInt("currentGame",0);
		PlayerPrefs.SetInt("lastGameFreeCoinsGiven",0);
		
		DontDestroyOnLoad(gameObject);
		
		if (PlayerPrefs.GetInt("SoundsOn", 1) == 1) {
			audio.Play();
		} else {
			audio.Stop();
		}
	}
	
	public virtual void FilterOn (bool b)
	{
		filterLow.enabled = b;
		filterHigh.enabled = b;
	}
	
	public virtual void PitchDown ()
	{
		// Stopping tweens first keeps a running iTweenPitchNormal ramp from overwriting the fixed
		// pitch on its next update.
		iTween.Stop (gameObject);
		audio.pitch = 0.8f;
	}
	
	public virtual void PitchUp ()
	{
		iTween.Stop (gameObject);
		audio.pitch = 1.2f;
	}
	
	public virtual void PitchNormal ()
	{
		iTween.Stop (gameObject);
		audio.pitch = 1f;
	}
	
	public virtual void PitchDownGameOver ()
	{
		iTween.Stop (gameObject);
		audio.pitch = 0.5f;
	}
	
	public virtual void iTweenPitchNormal ()
	{
		// Ramps from the current pitch, for example 0.5 after game over, up to 1 over 0.3 s,
		// calling UpdatePitch on each update.
		iTween.ValueTo (gameObject, iTween.Hash ("from", audio.pitch, "to", 1f, "time", 0.3f, "onupdate", "UpdatePitch"));
	}
	
	
	public virtual void UpdatePitch (float v)
	{
		audio.pitch = v;
	}
	
	public virtual void GALogScreen (string screenName)
	{
		googleAnalytics.LogScreen (screenName);
	}
	
	public virtual void GALogEvent (string category, string action, string label, int val)
	{
		googleAnalytics.LogEvent (category, action, label, val);
	}
	
	void AnswerUpgrades (string answer, bool success)
	{
		// Requires an object tagged Game that carries a Game component. SendMessage calls the
		// method named by answer on upgrades, passing the success flag.
		var game = GameObject.FindGameObjectWithTag ("Game").GetComponent ("Game") as Game;
		game.upgrades.SendMessage (answer, success);
	}
	
	public virtual void RequestPig ()
	{
		AnswerUpgrades ("PigPurchased", GooglePlayBilling.Purchase ("pigfun"));
	}
	
	public virtual void Request1000coins ()
	{
		AnswerUpgrades ("CoinsPurchased", GooglePlayBilling.Purchase ("1000coins"));
	}
	
	public virtual void Request1000coins2 ()
	{
		AnswerUpgrades ("CoinsPurchased2", GooglePlayBilling.Purchase ("1000coins"));
	}
	
	public virtual void RequestRevive ()
	{
		AnswerUpgrades ("RevivePurchased", GooglePlayBilling.Purchase ("revive"));
	}
	
	public virtual void RestorePurchases ()
	{
		AnswerUpgrades ("ItemsRestored", GooglePlayBilling.Restore ());
	}
}
