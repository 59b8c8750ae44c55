/*
 * Shows a flag for the current language and steps through eight languages on each click. Start
 * reads the saved id, or picks one from the system language if none is saved, and sets the flag.
 * OnMouseDown advances the id on the shared Translations object, saves it, updates the flag and
 * has Translations retranslate.
 */
using UnityEngine;

[System.Serializable]
public class OptionChangeLang : MonoBehaviour
{
	public Translations tranlations;
	public Texture[] flags;
	public GameObject btn;

	public void Start(){
		int langId = PlayerPrefs.GetInt("CurrentLanguage", -1);

		if(langId == -1){
			langId = 0;
			
			if(Application.systemLanguage == SystemLanguage.Portuguese) langId = 1;
			if(Application.systemLanguage == SystemLanguage.Spanish)	langId = 2;
			if(Application.systemLanguage == SystemLanguage.French)		langId = 3;
			if(Application.systemLanguage == SystemLanguage.German)		langId = 4;
			if(Application.systemLanguage == SystemLanguage.Japanese)	langId = 5;
			if(Application.systemLanguage == SystemLanguage.Chinese)	langId = 6;
			if(Application.systemLanguage == SystemLanguage.Russian)	langId = 7;
		}

		btn.renderer.material.mainTexture = flags[langId];
	}

	public void OnMouseDown(){
		tranlations.langId += 1;
		
		// Ids run from 0 to 7, so 7 + 1 wraps back to 0.
		if(tranlations.langId == 8)
			tranlations.langId = 0;
		
		PlayerPrefs.SetInt("CurrentLanguage", tranlations.langId);
		btn.renderer.material.mainTexture = flags[tranlations.langId];
		tranlations.Translate();
	}
}
