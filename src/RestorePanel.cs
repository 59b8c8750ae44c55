/*
 * Switches the restore panel between two states: a connecting message raised to local y 1 with the
 * loading indicator shown, and an error message at y 0 with it hidden.
 */
using UnityEngine;

[System.Serializable]
public class RestorePanel : MonoBehaviour
{
	public Translations translations;
	
	public TextMesh txt;
	public GameObject loading;

	public void Start(){
	}

	public void ConnectingTxt(){
		txt.text = translations.GetWord(35);
		
		txt.transform.localPosition = new Vector3(txt.transform.localPosition.x, 1, txt.transform.localPosition.z);
		
		loading.SetActive(true);
	}
	
	public void ErrorTxt(){
		txt.text = translations.GetWord(36);
		
		txt.transform.localPosition = new Vector3(txt.transform.localPosition.x, 0, txt.transform.localPosition.z);
		
		loading.SetActive(false);
	}
}
