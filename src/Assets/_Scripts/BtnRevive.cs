/*
 * Handles a game-over button that shrinks while pressed and plays an optional sound on release.
 * Depending on id it reloads the current scene or, for "free", shows an ad when one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BtnRevive : MonoBehaviour {
	
	public string 		id = string.Empty;
	public Vector3 		initialSize;
	public Texture		iconTexture;
	public BtnLevelUp	giftBtn;
	
	public AudioClip 	btnSound;
	
	// Use this for initialization
	public void Start () 
	{
		initialSize = transform.localScale;
	}
	
	public void OnMouseDown() {
		transform.localScale = initialSize*0.9f;
	}
	
	public void OnMouseUpAsButton () {
		if(btnSound)
			AudioSource.PlayClipAtPoint(	btnSound, Vector3.zero, 0.5f);
		transform.localScale = initialSize;
		
		if(id == "restart")
			Application.LoadLevel(Application.loadedLevel);
		
		else if(id == "1000")
		{
			// The "1000" and "doublecoins" ids stop here with no further action.
			return;
		}

		else if(id == "doublecoins")
		{
			return;
		}
		
		else if(id == "free")
		{
			// giftBtn.Prize is called only for a Finished result, so a skipped or failed ad gives
			// nothing.
			if(Advertisement.isReady())
				Advertisement.Show(null, new ShowOptions { resultCallback = result => { if(result == ShowResult.Finished) giftBtn.Prize(); } });
		}
		
	}
	
	public void OnMouseExit () {
		transform.localScale = initialSize;
	}
}
