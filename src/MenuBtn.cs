/*
 * Enlarges a menu button while it is pressed and, on release, opens the upgrades panel, either
 * scaling it up in cheat mode or sliding it to local y 0, then refreshes its bars and messages the
 * object tagged Manager. Start records initialSize, which the press, release and exit handlers
 * restore.
 */
using UnityEngine;

[System.Serializable]
public class MenuBtn : MonoBehaviour
{
	
	public Upgrades upgrades;
	public Vector3 initialSize;
	public bool isCheat = false;
	public AudioClip btnSound;
	
	void Start ()
	{
		if (isCheat == false) {
			var screenRes = (Screen.width * 1f) / (Screen.height * 1f);
			
			// Width over height above 0.74 shrinks the button; 1080x1920 gives 0.5625 and keeps
			// its scale, while 1536x2048 gives 0.75 and shrinks.
			if (!(screenRes <= 0.74f)) {
				transform.localScale = (Vector3.one * 0.8749138f);
				initialSize = transform.localScale;
			} else {
				initialSize = transform.localScale;
			}
		} else {
			initialSize = transform.localScale;
		}
	}
	
	void OnMouseDown ()
	{
		// Scaling from initialSize rather than the current scale keeps repeated presses from
		// compounding.
		transform.localScale = initialSize * 1.5f;
	}
	
	void OnMouseUpAsButton ()
	{
		if (btnSound) {
			AudioSource.PlayClipAtPoint (btnSound, Vector3.zero, 0.5f);
		}
		
		transform.localScale = initialSize;
		
		if (isCheat == true) {
			iTween.ScaleTo (upgrades.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.5f, "easetype", "easeOutBack", "islocal", true, "oncomplete", "CanDrag"));
		} else {
			iTween.MoveTo (upgrades.gameObject, iTween.Hash ("y", 0f, "time", 0.5f, "easetype", "easeOutQuad", "islocal", true, "oncomplete", "CanDrag"));
			var pos = upgrades.clickAndDrag.gameObject.transform.localPosition;
			pos.y = -3.68862f;
			upgrades.clickAndDrag.gameObject.transform.localPosition = pos;
		}
		
		upgrades.RefreshBars ();
		GameObject.FindGameObjectWithTag ("Manager").SendMessage ("FilterOn", true);
		
		GameObject.FindGameObjectWithTag ("Manager").SendMessage ("GALogScreen", "Upgrades Screen");
	}
	
	void OnMouseExit ()
	{
		transform.localScale = initialSize;
	}
}
