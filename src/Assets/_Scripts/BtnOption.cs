/*
 * Drives an options-screen button that shrinks while pressed and returns to its resting scale on
 * release or when the pointer leaves. On release it plays an optional sound and logs an analytics
 * event through the Game object's manager, then acts by id: it opens a store or web page, slides
 * the panel into view, or slides it in before asking the Manager object to restore purchases.
 * Start must run first, since it records the resting scale and finds the Game object.
 */
using UnityEngine;

public class BtnOption : MonoBehaviour {
	
	private Game game;
	
	public string id = "";
	
	public Vector3 initialSize;
	
	public GameObject panel;
	
	public AudioClip 	btnSound;
	
	// Use this for initialization
	public void Start () 
	{
		initialSize = transform.localScale;
		game = (Game)GameObject.FindGameObjectWithTag("Game").GetComponent("Game");
		
		// A "ranking" button deactivates itself at startup, so it takes no clicks.
		if(id == "ranking")
			gameObject.SetActive(false);
	}
	
	public void OnMouseDown () {
		// Press feedback at 90% of resting scale, e.g. 1 becomes 0.9.
		transform.localScale = initialSize*0.9f;
	}
	
	public void OnMouseUpAsButton () {
		
		if(btnSound)
			AudioSource.PlayClipAtPoint(	btnSound, Vector3.zero, 0.5f);
		transform.localScale = initialSize;
		
		if(id == "rate")
		{
			game.manager.GALogEvent("Button Clicked","Rate Game", string.Empty, 0);
			Application.OpenURL("market://details?id=com.privovex.game4fun");
		}
		else if(id == "reset")
		{
			game.manager.GALogEvent("Button Clicked","Reset Game", string.Empty, 0);
			iTween.MoveTo(panel.gameObject, iTween.Hash(
			"y", 			0, 
			"time",			0.5f, 
			"easetype", 	"easeOutQuad",
			"islocal",		true
			));
			
		}
		else if(id == "restore"){
			game.manager.GALogEvent("Button Clicked","Restore Purchases", string.Empty, 0);
			
			panel.SendMessage("ConnectingTxt");
			
			// Restore on this button runs only once the slide ends, so the restore request follows
			// the panel's arrival.
			iTween.MoveTo(panel.gameObject, iTween.Hash(
			"y", 			0, 
			"time",			0.5f, 
			"easetype", 	"easeOutQuad",
			"islocal",		true,
			"oncompletetarget",	gameObject,
			"oncomplete"	, "Restore"
			));
		}
		else if(id == "logo")
		{
			game.manager.GALogEvent("Button Clicked","Company Logo", string.Empty, 0);
			Application.OpenURL("http://www.privovex.com");
		}
		else if(id == "ranking"){
		}
	}
	
	public void OnMouseExit () {
		transform.localScale = initialSize;
	}
	
	public void Restore () 
	{
		GameObject.FindGameObjectWithTag("Manager").SendMessage("RestorePurchases");
	}
}
