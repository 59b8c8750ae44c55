/*
 * Sets the TextMesh to this object's string for the system language (0 by default, 1 for
 * Portuguese, 2 for Spanish) and may rescale it for that language.
 */
using UnityEngine;

[System.Serializable]
public class TranslateText : MonoBehaviour
{
	TextMesh txt;
	public string[] tranlations;
	public float[] sizes;

	public void Start(){
		txt = (TextMesh) GetComponent("TextMesh");
		int lang = 0;
		
		if(Application.systemLanguage == SystemLanguage.Portuguese)	lang = 1;
		if(Application.systemLanguage == SystemLanguage.Spanish)	lang = 2;
		
		if(tranlations.Length > 0){
			sizes[0] = transform.localScale.x;
			
			txt.text = tranlations[lang];
			
			// A size of 0 keeps the current scale.
			if(sizes[lang] != 0)
				transform.localScale = Vector3.one * sizes[lang];
		}
	}
}
