/*
 * Drives the shop screen. SelectButton routes a pressed item id to one of three paths: an
 * immediate gift and sound, a one-time free reward, or a slide of the connecting panel that ends
 * by asking the object tagged Manager to start a request. PigPurchased and CoinsPurchased read
 * currentid, currenticonTexture and currenttxt, so a non-empty currentid must be set before either
 * callback arrives. PlayerPrefs flags decide which purchase widgets and labels show, and Start and
 * UpdateItens both apply them.
 */
using UnityEngine;

[System.Serializable]
public class Shop : MonoBehaviour
{
	public GameObject connectingPanel;
	public Upgrades upgrades;
	public BtnLevelUp giftBtn;
	public ClickAndDrag clickAndDrag;
	public Game game;
	
	public TextMesh nTokensTxt;
	public TextMesh[] upgradeLvlTxt;
	public TextMesh[] upgradeNextLvlTxt;

	public AudioClip purchaseSound;
	public AudioClip freeSound;
	
	public TextMesh doublexpPurchasedTxt;
	public GameObject doublexpBuyBtn;
	public GameObject doublexpPrice;
	
	public TextMesh freeTokenTxt;
	public GameObject coinIcon;
	
	public GameObject likeUsQuad;
	public Texture likeUsTexture;

	public string currentid = "";
	public Texture currenticonTexture;
	public string currenttxt = "";
	
	public TextMesh videoAdsCounterTxt;

	public void Start(){
		// A recorded doublecoin purchase shows the purchased label and hides the buy button, the
		// price and the ad counter.
		if(PlayerPrefs.GetInt("doublecoin") == 1){
			doublexpPurchasedTxt.gameObject.SetActive(true);
			doublexpBuyBtn.gameObject.SetActive(false);
			doublexpPrice.gameObject.SetActive(false);
			videoAdsCounterTxt.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("freetoken") == 1)
			freeTokenTxt.text = game.translations.GetWord(42);
	}
	
	public void CanDrag(){
		if(clickAndDrag)
			clickAndDrag.CanDrag();
	}
	
	public void CantDrag(){
		if(clickAndDrag)
			clickAndDrag.CantDrag();
	}

	public void SelectButton(string id, Texture iconTexture, string txt){
		if(id == "free"){
			game.manager.GALogEvent("Button Clicked", "Facebook page", "", 0);
			OpenFacebookPage();
			// The free reward is granted only once: the freetoken flag is set at once, and
			// AddFreeCoins runs 1.5 s later.
			if(PlayerPrefs.GetInt("freetoken") == 0){
				Invoke("AddFreeCoins", 1.5f);
				PlayerPrefs.SetInt("freetoken", 1);
			}
		}else
		if(id == "doublexp"){
			giftBtn.ShowGift(id, iconTexture, txt, "");
			// Records the purchase and puts the double-xp widgets into their purchased state right
			// away.
			PlayerPrefs.SetInt("doublexp", 1);
			AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
			videoAdsCounterTxt.gameObject.SetActive(false);

			doublexpPurchasedTxt.gameObject.SetActive(true);
			doublexpBuyBtn.gameObject.SetActive(false);
			doublexpPrice.gameObject.SetActive(false);
		}else
		if(id == "token3"){
			giftBtn.ShowGift(id, iconTexture, txt, "");
			AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
		}else
		if(id == "token7"){
			giftBtn.ShowGift(id, iconTexture, txt, "");
			AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
		}else
		if(id == "token20"){
			giftBtn.ShowGift(id, iconTexture, txt, "");
			AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
		}else
		if(id == "ads"){
			return;
		}else
		if(id == "1000coins"){
			game.manager.GALogEvent("Button Clicked", "Request 1000 Coins Pack", "", 0);
			connectingPanel.SendMessage("ConnectingTxt");
			
			// Slides the connecting panel to local y 0 over 0.5 s; when the tween ends, it calls
			// Request1000coins on this object, which forwards the request to the Manager.
			iTween.MoveTo(connectingPanel.gameObject, iTween.Hash("y", 0f, "time", 0.5f, "easetype", "easeOutQuad", "islocal", true, "oncompletetarget", gameObject, "oncomplete", "Request1000coins"));
		}else
		if(id == "pigfun"){
			game.manager.GALogEvent("Button Clicked", "Request Pig Bank", "", 0);
			connectingPanel.SendMessage("ConnectingTxt");
			
			iTween.MoveTo(connectingPanel.gameObject, iTween.Hash("y", 0f, "time", 0.5f, "easetype", "easeOutQuad", "islocal", true, "oncompletetarget", gameObject, "oncomplete", "RequestPig"));
		}
	}
	
	/// <summary>
	/// Needs an object tagged Manager in the scene; otherwise FindGameObjectWithTag returns null
	/// and the SendMessage call throws.
	/// </summary>
	public void Request1000coins(){
		GameObject.FindGameObjectWithTag("Manager").SendMessage("Request1000coins");
	}
	
	public void RequestPig(){
		GameObject.FindGameObjectWithTag("Manager").SendMessage("RequestPig");
	}
	
	public void PigPurchased(bool param){
		bool error = false;
		
		// Success with a pending currentid saves the doublecoin flag and switches the shop to its
		// purchased layout; any other case sets error.
		if (param) {
			if(currentid != ""){
				currentid = "";
				giftBtn.ShowGift(currentid, currenticonTexture, currenttxt, "");
				AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
				
				PlayerPrefs.SetInt("doublecoin", 1);
				
				videoAdsCounterTxt.gameObject.SetActive(false);

				doublexpPurchasedTxt.gameObject.SetActive(true);
				doublexpBuyBtn.gameObject.SetActive(false);
				doublexpPrice.gameObject.SetActive(false);
			}else
				error = true;
		}else{
			print("PigPurchased ERROR");
			error = true;
		}

		if(error){
		}
	}
	
	public void CoinsPurchased(bool param){
		bool error = false;
		
		if (param) {
			// Shows the pending gift, then clears currentid, so a later callback with nothing
			// pending counts as an error.
			if(currentid != ""){
				giftBtn.ShowGift(currentid, currenticonTexture, currenttxt, "");
				currentid = "";
			}else
				error = true;
		}else{
			print("CoinsPurchased ERROR");
			error = true;
		}
		
		if(error){
		}
	}
	
	/// <summary>
	/// Shows the coin-icon gift captioned with word 34 and replaces the free button's label with
	/// word 42.
	/// </summary>
	public void AddFreeCoins(){
		AudioSource.PlayClipAtPoint(freeSound, Vector3.zero, game.SFX_VOLUME);
		giftBtn.ShowGift("freecoins", coinIcon.renderer.material.mainTexture, game.translations.GetWord(34), "");
		freeTokenTxt.text = game.translations.GetWord(42);
	}

	/// <summary>
	/// Opens the app link, then opens the web link when the level clock has moved at most one
	/// second between the two reads.
	/// </summary>
	public void OpenFacebookPage(){
		float t = Time.timeSinceLevelLoad;
		
		Application.OpenURL("fb://profile/PAGE_ID_PLACEHOLDER");
		
		if((Time.timeSinceLevelLoad - t) <= 1)
			Application.OpenURL("http://www.facebook.com/examplepage");
	}
		
	public void UpdateItens(){
		if(PlayerPrefs.GetInt("doublecoin") == 1){
			doublexpPurchasedTxt.gameObject.SetActive(true);
			doublexpBuyBtn.gameObject.SetActive(false);
			doublexpPrice.gameObject.SetActive(false);
			videoAdsCounterTxt.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("freetoken") == 1)
			freeTokenTxt.text = game.translations.GetWord(42);
		
		// Writes the number of ads left into word 31 by replacing each "20" in it with 20 minus
		// nAds, so nAds 7 gives "13".
		videoAdsCounterTxt.text = game.translations.GetWord(31).Replace("20", (20 - PlayerPrefs.GetInt("nAds")).ToString());
	}
}
