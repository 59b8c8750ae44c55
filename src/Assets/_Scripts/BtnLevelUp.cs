/*
 * Shows a reward popup for several gift kinds and turns a tap on it into the matching reward.
 * ShowGift stores the gift id, chooses which texts show and what they say, sets scale and
 * position, enables the background colliders and starts an endless wobble through RotatePowerUp1
 * and RotatePowerUp2. OnMouseUpAsButton reads that stored id to hand out tokens or confetti, and
 * for some ids flies the icon to the shop button before Hide. Prize chooses between the video coin
 * gift and a one-time "pigfun" gift from the "nAds" and "doublecoin" PlayerPrefs values, which
 * ShowGift also advances. Start caches the parent and adjusts layout to the screen aspect.
 */
using UnityEngine;

public class BtnLevelUp : MonoBehaviour {
	
	/// <summary>
	/// Cached in Start so ShowGift can reattach the popup after the collect animation has set its
	/// parent to null.
	/// </summary>
	Transform myParent;
	
	public TextMesh text;
	
	public GameObject bg;
	public GameObject bg2;
	
	public Game 	game;
	public TextMesh giftTxt;
	public TextMesh youGotTxt;
	
	
	/// <summary>
	/// Set by ShowGift and read on tap to pick the reward, so both methods must use the same id
	/// strings.
	/// </summary>
	public string 	id = "levelUp";
	
	public Texture 	iconTexture;
	
	public GameObject	group;
	
	// ADS
	public SpriteRenderer bar20;
	/// <summary>
	/// Indexed by "nAds" right after it is raised, which gives indexes 1 to 20, so the array needs
	/// at least 21 sprites.
	/// </summary>
	public Sprite[]	barSprites;
	
	public GameObject 	adDesc;
	public TextMesh[] 	adDescTxt;
	
	// Use this for initialization
	public void Start () 
	{
		myParent = transform.parent;	
		// Width over height: for example, 1080x1920 gives 0.5625, which is below 0.565, so adDesc
		// moves to y -5.14. At 0.76 or wider the prefab positions are kept.
		float aspect = Screen.width*1.0f/Screen.height*1.0f;
		if(aspect < 0.565f)
		{
			Vector3 posAdDesc = adDesc.transform.localPosition;
			posAdDesc.y = -5.14f;
			adDesc.transform.localPosition = posAdDesc;
		}
		else if(aspect < 0.63f)
		{
			Vector3 posAdDesc = adDesc.transform.localPosition;
			posAdDesc.y = -4.79f;
			adDesc.transform.localPosition = posAdDesc;
		}
		else if(aspect < 0.68f)
		{
			Vector3 posAdDesc = adDesc.transform.localPosition;
			posAdDesc.y = -4.35f;
			adDesc.transform.localPosition = posAdDesc;
		}
		else if(aspect < 0.76f)
		{
			Vector3 posAdDesc = adDesc.transform.localPosition;
			posAdDesc.y = -3.87f;
			adDesc.transform.localPosition = posAdDesc;
			
			// Only the 0.68 to 0.76 band also moves the group.
			Vector3 posGroup = group.transform.localPosition;
			posGroup.y = 0.61f;
			group.transform.localPosition = posGroup;
		}
		
		
		
	}
	
	public void ShowGift (string s, Texture iconTexture, string str,string str2)
	{
		
		// Turns the Manager's filter on while the popup is open. The check lets the popup work in
		// a scene with no Manager.
		if(GameObject.FindGameObjectWithTag("Manager"))
			GameObject.FindGameObjectWithTag("Manager").SendMessage("FilterOn", true);
		
		id 				= s;
		
		text.text 		= str;
		
		// All three texts are hidden first, so each branch enables only what it needs. Ids with no
		// branch here, such as the token ids, show no text.
		text			.renderer.enabled = false;
		giftTxt			.renderer.enabled = false;
		youGotTxt		.renderer.enabled = false;
		
		
		if(s == "levelUp")
		{
			text		.renderer.enabled = true;
			giftTxt		.renderer.enabled = true;
			giftTxt		.text 	= str2;
			youGotTxt	.text 	= "YOU GOT";
		}
		else if(s == "videoCoins")
		{
			
			// With doublecoin at 1 the full COST_COINS is shown, otherwise half. The text "100" in
			// word 38 is replaced by that amount, which is the same amount OnMouseUpAsButton adds.
			if(PlayerPrefs.GetInt("doublecoin") == 1)
				giftTxt		.text 	= game.translations.GetWord(38).Replace("100",game.COST_COINS.ToString());
			else
				giftTxt		.text 	= game.translations.GetWord(38).Replace("100",(game.COST_COINS/2).ToString());
			giftTxt		.renderer.enabled = true;
			youGotTxt	.renderer.enabled = true;
			youGotTxt	.text 	= game.translations.GetWord(39);
			
			// Without doublecoin, each videoCoins popup raises nAds by one, up to 20. For example,
			// 7 becomes 8: bar sprite 8 shows and the remaining 12 is shown in yellow in place of
			// "20".
			if(PlayerPrefs.GetInt("doublecoin") == 0)
			{
				int n = PlayerPrefs.GetInt("nAds");
				if(n < 20)
				{
					n++;
					PlayerPrefs.SetInt("nAds",n);
					bar20.sprite 	= barSprites[n];
					
					adDescTxt[0].text = game.translations.GetWord(48).Replace("20","<color=\"#FFFF00\">" + (20-n).ToString()+"</color>");
					adDescTxt[1].text = game.translations.GetWord(60);
					adDesc.SetActive(true);
				}
			}
		}
		else if(s == "freecoins")
		{
						
			youGotTxt		.text = game.translations.GetWord(37);
			giftTxt			.text = str;
			
			giftTxt			.renderer.enabled = true;
			youGotTxt		.renderer.enabled = true;
		}
		
		
		// Any id not listed here gets the largest scale.
		if(s == "ads"|| s == "revive100" || s == "revive1" )
			transform.localScale= new Vector3(3.822255f,3.822255f,3.822255f);
		else if(s == "levelUp")
			transform.localScale = new Vector3(4.17f,4.17f,4.17f);
		else if(s == "videoCoins")
			transform.localScale = new Vector3(4.17f,4.17f,4.17f);
		else if(s == "pigfun")
			transform.localScale = new Vector3(4.139558f,4.139558f,4.139558f);
		else
			transform.localScale= new Vector3(5.141368f,5.141368f,5.141368f);
		
		// Reattaches the popup, because the collect animations detach it.
		if(myParent != null)
			transform.parent = myParent;
		// Recentres the popup under its parent, undoing any earlier fly-to-shop move.
		transform.localPosition = new Vector3(0,0,-4);
		
		renderer.material.mainTexture = iconTexture;
		this.renderer.enabled = true;
		this.collider2D.enabled = true;
		
		bg.renderer.enabled = true;
		
		// On game over, OnMouseUpAsButton moves bg back to z 3 instead of hiding it.
		Vector3 pos = bg.transform.localPosition; 
		pos.z= game.Z_DEPTH_CASE; 
		bg.transform.localPosition = pos;
		
		bg.collider2D.enabled = true;
		
		
		bg2.collider.enabled = true;
		
		// The wobble keeps looping until iTween.Stop runs on tap.
		RotatePowerUp1();
	}
	
	public void OnMouseUpAsButton () 
	{
		renderer.enabled = false;
		collider2D.enabled = false;
		// On game over, bg and both colliders stay enabled and bg is only pushed back to z 3.
		// Otherwise bg and bg2 are fully disabled.
		if(game.gameOver)
		{
			Vector3 pos = bg.transform.localPosition;  pos.z = 3; bg.transform.localPosition = pos;
		}
		else
		{
			bg.renderer.enabled = false;
			bg.collider2D.enabled = false;
			bg2.collider.enabled = false;
		}

		
		text			.renderer.enabled = false;
		giftTxt			.renderer.enabled = false;
		youGotTxt		.renderer.enabled = false;
		
		// Stopping all tweens first ends the rotate loop, whose oncomplete callbacks would
		// otherwise keep restarting it alongside the move.
		iTween.Stop(gameObject);
			
		if(id == "levelUp")
		{
			// The icon is shown again and detached, so it can fly in world space to the shop
			// button and shrink over 0.4 s after a 0.3 s delay. Hide then runs about 0.7 s after
			// the tap.
			renderer.enabled = true;
			
			game.ColectLevelUp();
			
			transform.parent = null;
			
			iTween.MoveTo(gameObject, iTween.Hash(
			"position", 	game.shopBtn.transform.position, 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad",
			"oncomplete",	"Hide" 		));
						
			iTween.ScaleTo(gameObject, iTween.Hash( 
			"scale", 		new Vector3(0.75f,0.75f,0.75f), 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad" ));
		}
		else if(id == "doublexp")
		{
			game.MakeConffetti();
		}
		else if(id == "token3")
		{
			game.AddTokens(3);
			game.MakeConffetti();
		}
		else if(id == "token7") 
		{
			game.AddTokens(7);
			game.MakeConffetti();
		}
		else if(id == "token20")
		{
			game.AddTokens(20);
			game.MakeConffetti();
		}
		else if(id == "ads")
		{
			game.MakeConffetti();
		}
		else if(id == "1000coins")
		{
			
			game.MakeConffetti();
			game.AddTokens(1000);
			
			renderer.enabled = true;
			
			game.ColectLevelUp();
			
			transform.parent = null;
			
			iTween.MoveTo(gameObject, iTween.Hash(
			"position", 	game.shopBtn.transform.position, 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad",
			"oncomplete",	"Hide" 		));
						
			iTween.ScaleTo(gameObject, iTween.Hash( 
			"scale", 		new Vector3(0.75f,0.75f,0.75f), 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad" ));
			
			// The flag is cleared before the panel is shown, so the revive panel appears once for
			// each time the flag is set.
			if(PlayerPrefs.GetInt("ShowReviveBtn") == 1)
			{
				PlayerPrefs.SetInt("ShowReviveBtn",0);
				game.ShowReviveBtnPanel();
			}
		}
		else if(id == "pigfun")
		{
			game.MakeConffetti();
		}
		else if(id == "freecoins")
		{
			
			game.MakeConffetti();
			game.AddTokens(50);
			
			renderer.enabled = true;
			
			
			transform.parent = null;
			
			iTween.MoveTo(gameObject, iTween.Hash(
			"position", 	game.shopBtn.transform.position, 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad",
			"oncomplete",	"Hide" 		));
						
			iTween.ScaleTo(gameObject, iTween.Hash( 
			"scale", 		new Vector3(0.75f,0.75f,0.75f), 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad" ));
		}
		else if(id == "videoCoins")
		{
			
			game.MakeConffetti();
			// This amount matches what ShowGift displayed for videoCoins.
			if(PlayerPrefs.GetInt("doublecoin") == 1)
				game.AddTokens(game.COST_COINS);
			else
				game.AddTokens(game.COST_COINS/2);
			
			renderer.enabled = true;
			
			transform.parent = null;
			
			iTween.MoveTo(gameObject, iTween.Hash(
			"position", 	game.shopBtn.transform.position, 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad",
			"oncomplete",	"Hide" 		));
						
			iTween.ScaleTo(gameObject, iTween.Hash( 
			"scale", 		new Vector3(0.75f,0.75f,0.75f), 
			"time",			0.4f, 
			"delay",		0.3f, 
			"easetype", 	"easeInQuad" ));
			
			// Hides the ad progress text that ShowGift may have activated.
			adDesc.SetActive(false);
		}
		
		
		// Turns the filter off again, whichever id was handled.
		if(GameObject.FindGameObjectWithTag("Manager"))
			GameObject.FindGameObjectWithTag("Manager").SendMessage("FilterOn", false);
		
				
		
	}
	
	public void Hide () 
	{
		this.renderer.enabled = false;

	}
	
	
	/// <summary>
	/// RotatePowerUp1 and RotatePowerUp2 start each other on completion, swinging z between -10 and
	/// 10 every 0.5 s.
	/// </summary>
	public void RotatePowerUp1 () 
	{
		iTween.RotateTo(gameObject, iTween.Hash(
		"z", 					-10, 
		"time",					0.5f, 
		"easetype", 			"easeInOutQuad",
		"oncompletetarget",		gameObject,
		"oncomplete",			"RotatePowerUp2" 		));
	}
	
	public void RotatePowerUp2 () {
	
	iTween.RotateTo(gameObject, iTween.Hash(
	"z", 					10, 
	"time",					0.5f, 
	"easetype", 			"easeInOutQuad",
	"oncompletetarget",		gameObject,
	"oncomplete",			"RotatePowerUp1" 		));
}
	
	
	/// <summary>
	/// When nAds is 19, the free pig gift is given once: nAds becomes 20 and doublecoin becomes 1,
	/// so later calls take the full-coin branch. Otherwise a videoCoins gift is shown, and ShowGift
	/// raises nAds. For example, 18 becomes 19 here, and the next call gives pigfun.
	/// </summary>
	public void Prize () 
	{
		int n = 0;
		if(PlayerPrefs.GetInt("doublecoin") == 0)
		{
			n = PlayerPrefs.GetInt("nAds");
			if(n == 19)
			{
				n++;
				PlayerPrefs.SetInt("nAds",n);
				ShowGift("pigfun", game.upgrades.iconTextures[1], game.translations.GetWord(29), string.Empty);
				PlayerPrefs.SetInt("doublecoin",1);
				AudioSource.PlayClipAtPoint(game.upgrades.purchaseSound, Vector3.zero, game.SFX_VOLUME);
				
				game.manager.GALogEvent("Prize","PIG BANK FOR FREE","nAds "+n.ToString(),n);
			}
			else
			{
				game.manager.GALogEvent("Prize","50 COINS","nAds "+n.ToString(),n);
				ShowGift("videoCoins", this.iconTexture, string.Empty, string.Empty);
			}
		}
		else
		{
			n = PlayerPrefs.GetInt("nAds");
			game.manager.GALogEvent("Prize","100 COINS","nAds "+n.ToString(),n);
			ShowGift("videoCoins", this.iconTexture, string.Empty, string.Empty);
		}
		
		// The video button is hidden on every path.
		game.HideVideoBtn();
	}
}
