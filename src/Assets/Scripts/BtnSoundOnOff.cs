/*
 * Shows and toggles either the sound setting or the effects setting, depending on isEffects, with
 * the value stored in PlayerPrefs. Start and Translate read the stored value and draw the switch
 * to match: they set the z angle (14.10684 for on, 37.44016 for off), highlight the chosen word in
 * yellow, and use textures[1] for on or textures[0] for off. OnMouseDown plays a click, animates
 * the flip with iTween, redraws the switch and then saves the inverted value. For sound, it also
 * stops or restarts the audio on the object tagged "Manager". TurnOffEffects forces effects off
 * without animation.
 */
using UnityEngine;

public class BtnSoundOnOff : MonoBehaviour
{
	public Translations translations;
	public GameObject quad;
	public Texture[] textures;
	public TextMesh txt;
	public AudioClip btnSound;
	public bool isEffects;

	/// <summary>
	/// Changes only the z Euler angle and keeps x and y, by copying the angles, editing the copy
	/// and assigning it back.
	/// </summary>
	private void SetAngleZ(float z)
	{
		Vector3 angles = transform.localEulerAngles;
		angles.z = z;
		transform.localEulerAngles = angles;
	}

	void Start()
	{
		if (isEffects)
		{
			// On device models containing "iPhone3" or "iPhone2", effects are saved as off before
			// the read below, so those devices always start with effects off.
			if (SystemInfo.deviceModel.Contains("iPhone3") || SystemInfo.deviceModel.Contains("iPhone2")) PlayerPrefs.SetInt("EffectsOn",0);

			// A missing key reads as 1, so both settings show as on the first time the game runs.
			if (PlayerPrefs.GetInt("EffectsOn",1) == 1)
			{
				SetAngleZ(14.10684f);
				// Words 49 and 50 are the two choices; the yellow rich-text colour marks the
				// selected one, here word 49 for the on state.
				txt.text = translations.GetWord(46) + " <color=#FFFF00>" + translations.GetWord(49) + "</color>/" + translations.GetWord(50)+"";
				quad.renderer.material.mainTexture = textures[1];
			}else{
				SetAngleZ(37.44016f);
				txt.text = translations.GetWord(46) + " " + translations.GetWord(49) + "/<color=#FFFF00>" + translations.GetWord(50) + "</color>";
				quad.renderer.material.mainTexture = textures[0];
			}
		}else{
			if (PlayerPrefs.GetInt("SoundsOn",1) == 1)
			{
				SetAngleZ(14.10684f);
				txt.text = translations.GetWord(5) + " <color=#FFFF00>" + translations.GetWord(49) + "</color>/" + translations.GetWord(50)+"";
				quad.renderer.material.mainTexture = textures[1];
			}else{
				SetAngleZ(37.44016f);
				txt.text = translations.GetWord(5) + " " + translations.GetWord(49) + "/<color=#FFFF00>" + translations.GetWord(50) + "</color>";
				quad.renderer.material.mainTexture = textures[0];
			}
		}
	}

	/// <summary>
	/// Repeats Start's drawing from the saved value and current translations, without the device
	/// check, so it can be called again later to redraw the label.
	/// </summary>
	public void Translate (){
		if (isEffects)
		{
			if (PlayerPrefs.GetInt("EffectsOn",1) == 1)
			{
				SetAngleZ(14.10684f);
				txt.text = translations.GetWord(46) + " <color=#FFFF00>" + translations.GetWord(49) + "</color>/" + translations.GetWord(50)+"";
				quad.renderer.material.mainTexture = textures[1];
			}else{
				SetAngleZ(37.44016f);
				txt.text = translations.GetWord(46) + " " + translations.GetWord(49) + "/<color=#FFFF00>" + translations.GetWord(50) + "</color>";
				quad.renderer.material.mainTexture = textures[0];
			}
		}else{
			if (PlayerPrefs.GetInt("SoundsOn",1) == 1)
			{
				SetAngleZ(14.10684f);
				txt.text = translations.GetWord(5) + " <color=#FFFF00>" + translations.GetWord(49) + "</color>/" + translations.GetWord(50)+"";
				quad.renderer.material.mainTexture = textures[1];
			}else{
				SetAngleZ(37.44016f);
				txt.text = translations.GetWord(5) + " " + translations.GetWord(49) + "/<color=#FFFF00>" + translations.GetWord(50) + "</color>";
				quad.renderer.material.mainTexture = textures[0];
			}
		}
	}

	public void OnMouseDown()
	{
		// Plays the click at the world origin at half volume, only when a clip is assigned.
		if(btnSound) AudioSource.PlayClipAtPoint(btnSound, Vector3.zero, 0.5f);

		if (isEffects)
		{
			// Branches on the old value. When it is on, the switch animates to the off angle and 0
			// is saved last, so each click flips the setting exactly once.
			if (PlayerPrefs.GetInt("EffectsOn",1) == 1)
			{
				iTween.RotateTo(gameObject, iTween.Hash("z", 37.44016f, "time", 0.5f, "easetype", "easeOutElastic"));
				txt.text = translations.GetWord(46) + " " + translations.GetWord(49) + "/<color=#FFFF00>" + translations.GetWord(50) + "</color>";
				quad.renderer.material.mainTexture = textures[0];

				PlayerPrefs.SetInt("EffectsOn",0);
			}else{
				iTween.RotateTo(gameObject, iTween.Hash("z", 14.10684f, "time", 0.5f, "easetype", "easeOutElastic"));
				txt.text = translations.GetWord(46) + " <color=#FFFF00>" + translations.GetWord(49) + "</color>/" + translations.GetWord(50)+"";
				quad.renderer.material.mainTexture = textures[1];

				PlayerPrefs.SetInt("EffectsOn",1);
			}
		}else{
			if (PlayerPrefs.GetInt("SoundsOn",1) == 1)
			{
				iTween.RotateTo(gameObject, iTween.Hash("z", 37.44016f, "time", 0.5f, "easetype", "easeOutElastic"));
				txt.text = translations.GetWord(5) + " " + translations.GetWord(49) + "/<color=#FFFF00>" + translations.GetWord(50) + "</color>";
				quad.renderer.material.mainTexture = textures[0];

				PlayerPrefs.SetInt("SoundsOn",0);
				// If no object has the "Manager" tag, the music is left alone but the new setting
				// is still saved.
				if (GameObject.FindGameObjectWithTag("Manager")) GameObject.FindGameObjectWithTag("Manager").audio.Stop();
			}else{
				if (GameObject.FindGameObjectWithTag("Manager")) GameObject.FindGameObjectWithTag("Manager").audio.Play();
				iTween.RotateTo(gameObject, iTween.Hash("z", 14.10684f, "time", 0.5f, "easetype", "easeOutElastic"));
				txt.text = translations.GetWord(5) + " <color=#FFFF00>" + translations.GetWord(49) + "</color>/" + translations.GetWord(50)+"";
				quad.renderer.material.mainTexture = textures[1];

				PlayerPrefs.SetInt("SoundsOn",1);
			}
		}
	}

	/// <summary>
	/// Sets the switch to off at once and saves EffectsOn as 0, whatever isEffects is set to on
	/// this instance.
	/// </summary>
	public void TurnOffEffects ()
	{
		SetAngleZ(37.44016f);
		txt.text = translations.GetWord(46) + " " + translations.GetWord(49) + "/<color=#FFFF00>" + translations.GetWord(50) + "</color>";
		quad.renderer.material.mainTexture = textures[0];
		
		PlayerPrefs.SetInt("EffectsOn",0);
	}
}
