/*
 * Runs an upgrade and purchase screen. RefreshBars reads upgrade levels 0 to 8 from the
 * PlayerPrefs keys UpgradeLvl0, 5, 6, 8 and 9 and writes bar sprites, cost labels and level
 * labels. Upgrade changes a stored level, either freely when isCheatCode is set or by paying
 * game.COST_COINS, and then redraws everything through RefreshBars. Purchase buttons slide
 * connectingPanel into view, and on completion iTween calls a method here that forwards a message
 * to the object tagged "Manager". Result handlers such as CoinsPurchased take a success flag; on
 * success they show a gift and slide the panels away through CloseUpgradesAndShop. OpenItem, Hide
 * and CalculateY run an accordion list whose items move by 1.8 units.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Upgrades : MonoBehaviour {

	public Shop shop;
	public ClickAndDrag clickAndDrag;
	/// <summary>
	/// When true, Start skips RefreshBars, and Upgrade moves levels up or down by one without
	/// charging coins.
	/// </summary>
	public bool isCheatCode;
	public Game game;
	/// <summary>
	/// Per-slot arrays such as this one, funs, barSpriteRenderers and the three TextMesh arrays map
	/// upgrade types 5, 6, 8 and 9 to slots 0, 1, 3 and 4 (type minus 5), and type 0 to slot 5.
	/// RefreshBars never writes slot 2.
	/// </summary>
	public GameObject[] buyBtns;
	public string[] upgradeNames;
	public GameObject[] funs;
	/// <summary>
	/// Indexed directly by a stored level from 0 to 8, so it needs at least nine sprites.
	/// </summary>
	public Sprite[] barSprites;
	public SpriteRenderer[] barSpriteRenderers;
	public GameObject[] funsGame;
	
	public TextMesh[] upgradeLvlTxt;
	public TextMesh[] upgradeNextLvlTxt;
	public TextMesh[] coinsCostTxt;
	
	public BtnLevelUp giftBtn;
	public AudioClip purchaseSound;
	public GameObject btnPig;
	public GameObject pigPurchased;
	public GameObject coinsObj;
	public AudioClip noCoinsSound;

	
	public OpenUpgradeItem[] items;
	
	/// <summary>
	/// Holds the per-item vertical move for the current accordion change, as a relative delta
	/// rather than a position. It is reset to zero at the start of every OpenItem and Hide call.
	/// </summary>
	public float[] itemsY;
	
	/// <summary>
	/// Index into items of the expanded entry, or -1 when none is open.
	/// </summary>
	public int currentOpened = -1;

	public GameObject connectingPanel;
	public GameObject optionsPanel;
	public TextMesh videoAdsCounterTxt;

	/// <summary>
	/// Index 0 is the icon for the coin-pack gift and index 1 the icon for the pig gift.
	/// </summary>
	public Texture[] iconTextures;

	/// <summary>
	/// RefreshBars does not touch itemsY, so allocating that array after the refresh is harmless.
	/// </summary>
	void Start () {


		if (!isCheatCode)
			RefreshBars();

		itemsY = new float[items.Length];
	}


	/// <summary>
	/// Rebuilds every upgrade bar from PlayerPrefs on each call, so it is safe to call repeatedly
	/// after any level change.
	/// </summary>
	public void RefreshBars() {
		// Once doublecoin is 1, the pig button is hidden and the purchased marker shown. The ads
		// counter is hidden only when pigPurchased is assigned.
		if (PlayerPrefs.GetInt("doublecoin")==1) {

			if (btnPig)
				btnPig.SetActive(false);
			
			if (pigPurchased) {
				pigPurchased.SetActive(true);
				if (videoAdsCounterTxt != null)
					videoAdsCounterTxt.gameObject.SetActive(false);
			}
		}


		// The translated text has its "20" replaced by 20 minus the stored nAds count, for example
		// nAds 5 gives 15.
		if (videoAdsCounterTxt != null)
			videoAdsCounterTxt.text = game.translations.GetWord(31).Replace("20",(20-PlayerPrefs.GetInt("nAds")).ToString());

		
		string nextLvlString = string.Empty;

		int upgradeLvl;

		// Covers types 5, 6, 8 and 9, skipping 7; each one writes into slot i - 5.
		for (int i = 5; i <= 9; i++) {

			if (i != 7) {

				upgradeLvl = PlayerPrefs.GetInt("UpgradeLvl" + i);
				
				
				// This check only tests that the array is non-empty, so any non-empty cost array
				// must reach index 4.
				if (coinsCostTxt.Length > 0) coinsCostTxt[i - 5].text = game.COST_COINS.ToString();
				
				// All per-type label and button updates sit inside this check, so an empty
				// renderer array skips them entirely.
				if (barSpriteRenderers.Length > 0) {
					
					barSpriteRenderers[i - 5].sprite = barSprites[upgradeLvl];
				
					switch (i) {
						
					case 5:
						nextLvlString = (upgradeLvl + 1).ToString();
						
						// Level 8 is the cap that Upgrade enforces, so the buy button and cost
						// label are hidden and word 43 is shown instead of a next-level line.
						if (upgradeLvl == 8) {
							buyBtns[i - 5].SetActive(false);
							if (coinsCostTxt.Length > 0) coinsCostTxt[i - 5].gameObject.SetActive(false);
							
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(16) + "\n<color=#ffff00>" + game.translations.GetWord(43) + "</color>";
						
						} else {
							// string.Replace swaps every "1" in word 17 for the next level, for
							// example stored level 3 gives "4".
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(16) + "\n<color=#ffff00>"+game.translations.GetWord(58) + "</color> " + game.translations.GetWord(17).Replace("1",nextLvlString);
						}
						
						
						
						// At level 0 only the title is shown, with no level suffix.
						if (upgradeLvl != 0) {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(59) + " : " + game.translations.GetWord(17).Replace("1",upgradeLvl.ToString());
						} else {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(59);
						}
						
						break;
						
					case 6:
						nextLvlString = (upgradeLvl + 1).ToString();
						
						if (upgradeLvl == 8) {
							buyBtns[i - 5].SetActive(false);
							if (coinsCostTxt.Length > 0) coinsCostTxt[i - 5].gameObject.SetActive(false);
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(19) + "\n<color=#ffff00>"+game.translations.GetWord(43) + "</color>";
						} else {
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(19) + "\n<color=#ffff00>"+game.translations.GetWord(58) + "</color> " + game.translations.GetWord(20).Replace("1",nextLvlString);
						}
						
						if (upgradeLvl != 0) {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(18) + " : " + game.translations.GetWord(17).Replace("1",upgradeLvl.ToString());
						} else {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(18);
						}
						
						break;
					case 8:
						
						nextLvlString = (upgradeLvl + 1).ToString();
						
						if (upgradeLvl == 8) {
							buyBtns[i - 5].SetActive(false);
							if (coinsCostTxt.Length > 0) coinsCostTxt[i - 5].gameObject.SetActive(false);
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(22) + "\n<color=#ffff00>"+game.translations.GetWord(43) + "</color>";
						} else {
							// This case substitutes "2" rather than "1" in word 23; the next value
							// is still level + 1, so stored level 3 gives "4".
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(22) + "\n<color=#ffff00>"+game.translations.GetWord(58) + "</color> " + game.translations.GetWord(23).Replace("2",nextLvlString);
						}
						
						if (upgradeLvl != 0) {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(21) + " : " + upgradeLvl + " FUNS";
						} else {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(21);
						}
						
						break;
					case 9:
						// Type 9 is displayed one higher than its stored level. Stored level 3
						// shows a current value of 4 and a next value of 5, and level 0 offers 2.
						nextLvlString = (upgradeLvl+2).ToString();
						
						if (upgradeLvl == 8) {
							buyBtns[i - 5].SetActive(false);
							if (coinsCostTxt.Length > 0) coinsCostTxt[i - 5].gameObject.SetActive(false);
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(25) + "\n<color=#ffff00>"+game.translations.GetWord(43) + "</color>";
						} else {
							if (upgradeNextLvlTxt.Length > 0)
								upgradeNextLvlTxt[i - 5].text = game.translations.GetWord(25) + "\n<color=#ffff00>"+game.translations.GetWord(58) + "</color> " + game.translations.GetWord(26).Replace("2",nextLvlString);
						}
						
						if (upgradeLvl != 0) {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(24) + " : " + (upgradeLvl + 1) + " FUNS";
						} else {
							if (upgradeLvlTxt.Length > 0)
								upgradeLvlTxt[i - 5].text = game.translations.GetWord(24);
						}
						
						break;
					}
				}
			}
		}
		
		// Type 0 is handled outside the loop and always writes into slot 5.
		upgradeLvl = PlayerPrefs.GetInt("UpgradeLvl0");
		
		// The next value is 1 + (level + 1) × 0.2, for example level 2 gives 1.6. It replaces the
		// literal "1.2" in word 15.
		nextLvlString = (1f + (upgradeLvl+1) * 0.2f).ToString();
		
		if (coinsCostTxt.Length > 0) 
			coinsCostTxt[5].text = game.COST_COINS.ToString();
		
		if (barSpriteRenderers.Length > 0) {
			
			barSpriteRenderers[5].sprite = barSprites[upgradeLvl];
			
			if (upgradeLvl == 8) {
				buyBtns[5].SetActive(false);
				if (coinsCostTxt.Length > 0) coinsCostTxt[5].gameObject.SetActive(false);
				if (upgradeNextLvlTxt.Length > 0) 
					upgradeNextLvlTxt[5].text = game.translations.GetWord(14) + "\n<color=#ffff00>"+game.translations.GetWord(43) + "</color>";
			}
			else {
				if (upgradeNextLvlTxt.Length > 0) 
					upgradeNextLvlTxt[5].text = game.translations.GetWord(14) + "\n<color=#ffff00>"+game.translations.GetWord(58) + "</color> " + game.translations.GetWord(15).Replace("1.2",nextLvlString);
			}
			
			if (upgradeLvl != 0) {
				if (upgradeLvlTxt.Length > 0) 
					upgradeLvlTxt[5].text = game.translations.GetWord(13) + " : " + (1f + upgradeLvl * 0.2f) + " %";
			} else {
				if (upgradeLvlTxt.Length > 0) 
					upgradeLvlTxt[5].text = game.translations.GetWord(13);
			}
		}
	}
	
	
	/// <summary>
	/// upgradeType is 0 or one of 5, 6, 8 and 9, matching the PlayerPrefs key suffix. isPlus
	/// selects raising or lowering, but lowering only has an effect in cheat mode.
	/// </summary>
	public void Upgrade(int upgradeType, bool isPlus) {

		int upgradeLvl = PlayerPrefs.GetInt("UpgradeLvl" + upgradeType);

		// This flag is set before any cost or range check, so it is set even when the purchase
		// then fails or the level does not change.
		if (upgradeType != 0)
			game.lastPowerUpUpgraded[upgradeType] = 1;
		
		// Cheat mode: the level moves by one within 0..8 with a random drop sound and a shake. The
		// sprite and the saved value are rewritten even when the level was already at a limit.
		if (isCheatCode) {
			
			if (upgradeType == 0) {
				
				if (isPlus) {
					if (upgradeLvl < 8) {
						upgradeLvl++;
						AudioSource.PlayClipAtPoint(
							game.soundsDrops[UnityEngine.Random.Range(
								0,
								game.soundsDrops.Length
							)],
							Vector3.zero,
							game.SFX_VOLUME
						);
						iTween.ShakeScale(
							funs[5],
							new Hashtable() {
								{"amount", Vector3.one * 0.5f},
								{"time", 0.5f}
							}
						);
					}
				} else if (upgradeLvl>0) {
					upgradeLvl --;
					AudioSource.PlayClipAtPoint(
						game.soundsDrops[UnityEngine.Random.Range(
							0,
							game.soundsDrops.Length
						)],
						Vector3.zero,
						game.SFX_VOLUME
					);
					iTween.ShakeScale(
						funs[5],
						new Hashtable() {
							{"amount", Vector3.one * 0.5f},
							{"time", 0.5f}
						}
					);
				}

				barSpriteRenderers[5].sprite = barSprites[upgradeLvl];
				PlayerPrefs.SetInt("UpgradeLvl" + upgradeType, upgradeLvl);

			} else {
				
				if (isPlus) {
					if (upgradeLvl < 8) {
						upgradeLvl++;
						
						AudioSource.PlayClipAtPoint(
							game.soundsDrops[UnityEngine.Random.Range(
								0,
								game.soundsDrops.Length
							)],
							Vector3.zero,
							game.SFX_VOLUME
						);
						
						iTween.ShakeScale(
							funs[upgradeType - 5],
							new Hashtable() {
								{"amount", Vector3.one * 0.5f},
								{"time", 0.5f}
							}
						);
					}
				}
				else {
					if (upgradeLvl > 0) {
						upgradeLvl--;
						
						AudioSource.PlayClipAtPoint(
							game.soundsDrops[UnityEngine.Random.Range(
								0,
								game.soundsDrops.Length
							)],
							Vector3.zero,
							game.SFX_VOLUME
						);
						
						iTween.ShakeScale(
							funs[upgradeType - 5],
							new Hashtable() {
								{"amount", Vector3.one * 0.5f},
								{"time", 0.5f}
							}
						);
					}
				}
				
				barSpriteRenderers[upgradeType - 5].sprite = barSprites[upgradeLvl];
				
				PlayerPrefs.SetInt("UpgradeLvl" + upgradeType, upgradeLvl);
			}
			
		}
		
		else {

			// Paid mode: only raising is handled, and a lowering request falls through to
			// RefreshBars.
			int myCost = game.COST_COINS;
			
			if (upgradeType==0) {
				if (isPlus) {
					if (upgradeLvl < 8) {
						// The balance must cover the full cost. The new level is saved before
						// RemoveCoins runs.
						if (game.nTokens >= myCost) {
							upgradeLvl++;
							
							PlayerPrefs.SetInt("UpgradeLvl" + upgradeType, upgradeLvl);
							barSpriteRenderers[5].sprite = barSprites[upgradeLvl];
							
							game.RemoveCoins(myCost);
							game.manager.GALogEvent("Upgrade Up", "Luck", "", upgradeLvl);
							
							// The cost label is reset to the same COST_COINS, which this code does
							// not vary by level.
							coinsCostTxt[5].text = game.COST_COINS.ToString();
							
							AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
							
							iTween.ShakeScale(funs[5],
							                  new Hashtable() {{"amount", Vector3.one * 0.5f},
								                  {"time", 0.5f}});
							
						} else {
							
							// With too few coins, the level is left unchanged, noCoinsSound plays
							// and coinsObj wobbles 15 degrees about z.
							AudioSource.PlayClipAtPoint(noCoinsSound, Vector3.zero, game.SFX_VOLUME);
							
							iTween.ShakeRotation(
								coinsObj,
								new Hashtable() {
									{"z", 15f},
									{"time", 0.5f}
								}
							);
						}
					}

				}
			} else {
				
				if (isPlus) {
					if (upgradeLvl < 8) {
						if (game.nTokens >= myCost) {
							upgradeLvl++;
							
							PlayerPrefs.SetInt("UpgradeLvl" + upgradeType, upgradeLvl);
							barSpriteRenderers[upgradeType - 5].sprite = barSprites[upgradeLvl];
							
							game.RemoveCoins(myCost);
							
							// The analytics label comes from upgradeNames[type - 5], while type 0
							// uses the fixed label "Luck".
							game.manager.GALogEvent("Upgrade Up", upgradeNames[upgradeType - 5], "", upgradeLvl);
							
							coinsCostTxt[upgradeType - 5].text = game.COST_COINS.ToString();
							
							AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
							
							iTween.ShakeScale(funs[upgradeType - 5],
							                  new Hashtable() {{"amount", Vector3.one * 0.5f},
								                  {"time", 0.5f}});
							
							
						} else {
							
							AudioSource.PlayClipAtPoint(noCoinsSound, Vector3.zero, game.SFX_VOLUME);
							
							iTween.ShakeRotation(
								coinsObj,
								new Hashtable() {
									{"z", 15f},
									{"time", 0.5f}
								}
							);
						}
					}
				}
			}
		}
		// Runs on every path, so the labels and the level-8 hiding always follow the stored level.
		RefreshBars();

	}

	/// <summary>
	/// CanDrag and CantDrag forward to clickAndDrag only when it is assigned.
	/// </summary>
	void CanDrag() {
		if (clickAndDrag)
			clickAndDrag.CanDrag();
	}
	
	public void CantDrag() {
		if (clickAndDrag)
			clickAndDrag.CantDrag();
	}

	/// <summary>
	/// Slides connectingPanel to local y 0 over 0.5 s. When the slide finishes, iTween invokes
	/// Request1000coins2 on this object by name, so renaming that method breaks the chain.
	/// </summary>
	public void Resquest1000CoinsForRevive() {

		this.connectingPanel.SendMessage("ConnectingTxt");

		iTween.MoveTo (
			connectingPanel.gameObject,
			new Hashtable {
				{"y",0f},
				{"time",0.5f},
				{"easetype","easeOutQuad"},
				{"islocal",true},
				{"oncompletetarget", gameObject},
				{"oncomplete", "Request1000coins2"}
			}
		);
	}

	/// <summary>
	/// COIN and PIG use the same slide-then-callback pattern with different completion methods; any
	/// other TYPE value does nothing.
	/// </summary>
	public void SelectButton(TYPE type) {

		if (type == TYPE.COIN) {
			game.manager.GALogEvent("Button Clicked", "Request 1000 Coins Pack", "", 0);

			this.connectingPanel.SendMessage("ConnectingTxt");
			
			iTween.MoveTo (
				connectingPanel.gameObject,
				new Hashtable {
					{"y",0f},
					{"time",0.5f},
					{"easetype","easeOutQuad"},
					{"islocal",true},
					{"oncompletetarget", gameObject},
					{"oncomplete", "Request1000coins"}
				}
			);

		} else if (type == TYPE.PIG) {
			game.manager.GALogEvent("Button Clicked", "Request Pig Bank", "", 0);

			this.connectingPanel.SendMessage("ConnectingTxt");
			
			iTween.MoveTo (
				connectingPanel.gameObject,
				new Hashtable {
					{"y",0f},
					{"time",0.5f},
					{"easetype","easeOutQuad"},
					{"islocal",true},
					{"oncompletetarget", gameObject},
					{"oncomplete", "RequestPig"}
				}
			);
		}

	}

	public void RequestRevive() {

		print ("RequestRevive");

		this.connectingPanel.SendMessage("ConnectingTxt");
		
		iTween.MoveTo (
			connectingPanel.gameObject,
			new Hashtable {
				{"y",0f},
				{"time",0.5f},
				{"easetype","easeOutQuad"},
				{"islocal",true},
				{"oncompletetarget", gameObject},
				{"oncomplete", "RequestRevive2"}
			}
		);
	}

	/// <summary>
	/// This and the next three methods are reached only through the iTween oncomplete strings. Each
	/// forwards a same-named message to the object tagged "Manager", and FindGameObjectWithTag
	/// returns null if no such object exists.
	/// </summary>
	void RequestRevive2() {
		print ("RequestRevive2");
		
		GameObject.FindGameObjectWithTag("Manager").SendMessage("RequestRevive");
	}

	void Request1000coins() {
		GameObject.FindGameObjectWithTag("Manager").SendMessage("Request1000coins");
	}

	void Request1000coins2() {
		GameObject.FindGameObjectWithTag("Manager").SendMessage("Request1000coins2");
	}

	void RequestPig() {
		GameObject.FindGameObjectWithTag("Manager").SendMessage("RequestPig");
	}

	/// <summary>
	/// On success, doublecoin is set to 1 so that the next RefreshBars hides the pig button. On
	/// failure, connectingPanel is told to show its error text and stays in view.
	/// </summary>
	void PigPurchased(bool success) {
		if (success) {
			CloseUpgradesAndShop();
			giftBtn.ShowGift("pigfun", iconTextures[1], game.translations.GetWord(29), "");
			PlayerPrefs.SetInt("doublecoin", 1);
			AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
			
		} else {
			print("PigPurchased ERROR");
			connectingPanel.SendMessage("ErrorTxt");
		}
	}

	/// <summary>
	/// On success, closes the panels and shows the coin-pack gift using iconTextures[0]. On
	/// failure, only the error text is shown.
	/// </summary>
	void CoinsPurchased(bool success) {
		if (success) {
			CloseUpgradesAndShop();
			giftBtn.ShowGift("1000coins", iconTextures[0], game.translations.GetWord(28), "");
			AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
			
		} else {
			print("CoinsPurchased ERROR");
			connectingPanel.SendMessage("ErrorTxt");
		}
	}

	/// <summary>
	/// Same as CoinsPurchased, but also stores ShowReviveBtn as 1 and hides the not-enough-coins
	/// panel first.
	/// </summary>
	void CoinsPurchased2(bool success) {
		if (success) {
			CloseUpgradesAndShop();
			PlayerPrefs.SetInt("ShowReviveBtn",1);

			game.HideNotEnoughCoinsPanel();

			giftBtn.ShowGift("1000coins", iconTextures[0], game.translations.GetWord(28), "");
			AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);

		} else {
			print("CoinsPurchased ERROR");
			connectingPanel.SendMessage("ErrorTxt");
		}
	}

	/// <summary>
	/// On success, closes the panels and calls game.Revive(0); on failure, shows the error text.
	/// </summary>
	void RevivePurchased(bool success) {
		if (success) {
			CloseUpgradesAndShop();
			game.Revive(0);
		} else {
			print("RevivePurchased ERROR");
			connectingPanel.SendMessage("ErrorTxt");
		}
	}

	/// <summary>
	/// Does nothing once doublecoin is already 1. Otherwise it closes the panels whether or not the
	/// restore succeeded, and grants the pig gift only on success.
	/// </summary>
	void ItemsRestored(bool success) {

		if (PlayerPrefs.GetInt("doublecoin")==0) {
			if (success) {
				AudioSource.PlayClipAtPoint(purchaseSound, Vector3.zero, game.SFX_VOLUME);
				giftBtn.ShowGift("pigfun", iconTextures[1], game.translations.GetWord(29), "");
				PlayerPrefs.SetInt("doublecoin", 1);
			}

			CloseUpgradesAndShop();
		}
	}
	
	/// <summary>
	/// Offsets combine additively. For example, opening item 0 while item 2 is open first closes 2,
	/// giving item 3 +1.8, then opens 0, giving items 1 to 3 −1.8. The net result is items 1 and 2
	/// at −1.8 and item 3 at 0.
	/// </summary>
	public void OpenItem(int id, bool opened) {
		for (int i = 0; i < items.Length; i++)
			itemsY[i] = 0;
		
		// The previously open item is collapsed only when a different item is opening. Toggling
		// the same item is left to that item.
		if (opened && currentOpened != id && currentOpened != -1) {
			items[currentOpened].OpenClose();
			CalculateY(currentOpened, false);
		}
		
		if (opened) currentOpened = id;
		else currentOpened = -1;
		
		CalculateY(id, opened);
		
		
		for (int i = 0; i < items.Length; i++) {
			// MoveBy is relative, so any item with a zero offset stays where it is.
			iTween.MoveBy(
				items[i].gameObject,
				new Hashtable() {
					{"y", itemsY[i]},
					{"time", 0.1f},
					{"islocal", true}
				}
			);
		}
	}
	
	/// <summary>
	/// Adds −1.8 (opening) or +1.8 (closing) to every item whose index is greater than id; items at
	/// or above id are untouched.
	/// </summary>
	void CalculateY(int id, bool opened) {
		for (int i = 0; i < items.Length; i++)
			if (i > id) if (opened) itemsY[i] -= 1.8f; else itemsY[i] += 1.8f;
	}
	
	/// <summary>
	/// Collapses the open item and lifts the items below it back by 1.8; it does nothing when
	/// currentOpened is -1.
	/// </summary>
	public void Hide() {
		
		if (currentOpened != -1) {
			for (int i = 0; i < items.Length; i++)
				itemsY[i] = 0;
			
			CalculateY(currentOpened, false);
			items[currentOpened].OpenClose();
			
			for (int i = 0; i < items.Length; i++) {
				iTween.MoveBy(
					items[i].gameObject,
					new Hashtable() {
						{"y", itemsY[i]},
						{"time", 0.1f},
						{"islocal", true}
					}
				);
			}
			
			currentOpened = -1;
		}
	}

	/// <summary>
	/// Slides the options panel, connecting panel, this object and the shop to local y −14, and
	/// moves both drag handles to fixed local heights. Dragging is disabled on both handles before
	/// they move, and Hide runs first so the accordion collapses before the screen slides away.
	/// </summary>
	public void CloseUpgradesAndShop() {

		iTween.MoveTo(
			optionsPanel.gameObject,
			new Hashtable {
				{"y",-14f},
				{"time",0.5f},
				{"easetype","easeOutQuad"},
				{"islocal",true}
			}
		);


		iTween.MoveTo(
			connectingPanel.gameObject,
			new Hashtable {
				{"y",-14f},
				{"time",0.5f},
				{"easetype","easeOutQuad"},
				{"islocal",true}
			}
		);

		Hide();
		CantDrag();
		iTween.MoveTo(
			gameObject,
			new Hashtable {
				{"y",-14f},
				{"time",0.5f},
				{"easetype","easeInQuad"},
				{"islocal",true}
			}
		);
		
		
		iTween.MoveTo(
			clickAndDrag.gameObject,
			new Hashtable {
				{"y",-3.68862f},
				{"time",0.5f},
				{"easetype","easeInOutQuad"},
				{"islocal",true}
			}
		);

		shop.CantDrag();

		iTween.MoveTo(
			shop.gameObject,
			new Hashtable {
				{"y",-14f},
				{"time",0.5f},
				{"easetype","easeInQuad"},
				{"islocal",true}
			}
		);
		
		iTween.MoveTo(
			shop.clickAndDrag.gameObject,
			new Hashtable {
				{"y",-1.98f},
				{"time",0.1f},
				{"easetype","easeOutQuad"},
				{"islocal",true}
			}
		);


	}

	/// <summary>
	/// Forwards directly to game.HideTutorial.
	/// </summary>
	public void HideTutorial() {
		game.HideTutorial();
	}

	void Main () {
	
	}
}
