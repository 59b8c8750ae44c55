/*
 * Runs one round of a tap game on a 5x5 grid: it spawns monsters and power-up bubbles, tracks
 * score, combos, XP and level, stores progress and coins in PlayerPrefs, and handles game over and
 * revive. Start reads saved progress, fits the camera and bars to the screen, and finds or creates
 * the Manager. AddScore advances the tutorial, and at score 4 it schedules StartGame, which begins
 * the CreateMonster loop that reschedules itself through Invoke. Live monsters sit in the monsters
 * array, where null means a free entry, and nMonsters counts them; CreateMonster calls GameOver
 * once no entry is free. ActivatePoweUp applies an effect, and CancelPowerUp or CancelAllPowerUps
 * undo it. AddTokens, RemoveToken, RemoveCoins and ColectLevelUp each save the coin balance and
 * refresh the affordable-upgrade badge through CheckIfCanAfford.
 */
using UnityEngine;
using UnityEngine.Advertisements;

#pragma warning disable 618

[System.Serializable]
public class Game : MonoBehaviour {

	public Translations translations;

	public Manager manager;
	public GameObject managerPrefab;

	/// <summary>
	/// Volume passed to most PlayClipAtPoint calls here; the revive sound in Revive is played
	/// without it.
	/// </summary>
	public float SFX_VOLUME = 0.5f;

	/// <summary>
	/// Coins granted for each pending level-up token when ColectLevelUp runs.
	/// </summary>
	public int EARN_COINS = 50;
	/// <summary>
	/// Price of one upgrade. CheckIfCanAfford divides the balance by it, and GameOver writes it, or
	/// half of it, into the free-coins offer text.
	/// </summary>
	public int COST_COINS = 50;
	public int COST_COINS_INITIAL;

	public Upgrades upgrades ;

	/// <summary>
	/// The effect now running. AddScore skips combo tracking while it is FRENZY, and CancelPowerUp
	/// sets it back to NONE.
	/// </summary>
	public TYPE currentPowerUp;

	public GameObject hand;
	public animateBG animageBGScript;
	public GameObject bg;
	public Texture[] bgTextures;
	public Texture[] powerUpTextures;

	/// <summary>
	/// Target sprite scale for each power-up bubble, indexed by (int)type - 5 in step with
	/// powerUpPrefabs.
	/// </summary>
	public Vector3[] powerUpScales;

	public Sprite funDustSprite;

	public Sprite[] funSprites;
	public Sprite[] funSpritesDes;
	public Sprite[] funSpritesPin;
	public Sprite[] funSpritesDesGameOver;
	public Sprite funAnimatedSprite;
	public float monstersSpeed = 15f;
	
	public Monster[] monstersPrefabs;
	/// <summary>
	/// Indexed by (int)type - 5, so enum values from 5 upward map to entries in order, COIN
	/// included.
	/// </summary>
	public Monster[] powerUpPrefabs; 
	
	public Row[] matrix;
	public int[,] board = new int[5, 5];
	
	public AudioClip[] sounds;
	public AudioClip[] soundsWee;
	public AudioClip   soundNo;
	
	public AudioClip[] soundsPop;
	
	public AudioClip[] soundsDrops;
	
	/// <summary>
	/// Score for this run. Its first four values also drive the tutorial steps in AddScore.
	/// </summary>
	private int score;
	public TextMesh scoreTxt;
	public TextMesh bestScoreTxt;
	public TextMesh scoreFinalTxt;
	public TextMesh bestScoreFinalTxt;
	public GameObject bestScoreTag;
	
	public TextMesh scoreStrTxt;
	public TextMesh scoreStrFinalTxt;
	
	/// <summary>
	/// Once true, CreateMonster stops rescheduling itself; Revive clears it.
	/// </summary>
	public bool gameOver;
	public GameObject gameOverTxt;
	
	/// <summary>
	/// Fixed set of entries for live monster objects, where null means free. CreateMonster calls
	/// GameOver when it finds no null entry.
	/// </summary>
	public GameObject[] monsters;
	
	public GameObject initialTip;
	public GameObject faixaPreta;
	
	private bool canRestart;
	
	/// <summary>
	/// Delay between spawns. It starts at 1.5 and drops by 0.05 on each spawn while it is above
	/// 0.35, so it reaches its floor after about 23 spawns.
	/// </summary>
	public float interval = 1.5f;

	/// <summary>
	/// Count of live monsters. CreateMonster raises it before the object exists, and a value of 25
	/// triggers the game-over feedback.
	/// </summary>
	public int nMonsters;
	
	public GameObject[] fireworksParticle;
	public AudioClip[] fireworksSounds;
	
	public GameObject explosionParticle;
	public AudioClip[] explosionSounds;
	
	public GameObject rayParticle;
	public AudioClip[] raySounds;
	
	public Monster currentMonster;
	
	public AudioClip soundGameOver;

	public GameObject barraMenu;
	public GameObject barraMenuBaixo;
	
	public GameObject killParticle;
	public GameObject popParticle;
	
	public float funRotateTime = 1f;
	
	public AudioClip slowDownSound;
	public AudioClip slowUpSound;
	public AudioClip freezeSound;
	public AudioClip glassSound;
	
	public GameObject icePrefab;
	
	/// <summary>
	/// Power-up bubbles on the board. CreatePowerUp raises it and ActivatePoweUp lowers it; while
	/// it is above 0, no random or guaranteed power-up spawns.
	/// </summary>
	public int nPowerUps;
	/// <summary>
	/// Coin bubbles on the board. The coin branch of CreateMonster spawns a plain monster once
	/// there are 3.
	/// </summary>
	public int nCoinBubbles;

	public GameObject xpBar;
	public TextMesh xpTxt;
	public TextMesh lvlTxt;
	public int multiplier = 2;
	/// <summary>
	/// XP needed for the next level, always level * 20; level 3 needs 60.
	/// </summary>
	public int toTheNextLevel = 10;
	public int currentXp;
	public int baseXpNumber = 10;

	public int level = 1;
	/// <summary>
	/// Coin balance, saved under "nTokens". nNewTokens counts levels gained whose reward
	/// ColectLevelUp has not yet paid out.
	/// </summary>
	public int nTokens;
	public int nNewTokens;
	
	public GameObject lvlUpBtn;
	public GameObject lvlUpTxt;
	
	public bool leveledUp;
	
	public ParticleSystem[] confetiParticles;
	public GameObject lvlUpParticles;
	
	public TextMesh nTokensTxt;
	public TextMesh nTokensInUpgradePanelTxt;

	public GameObject nTokensCircle;

	public GameObject BarraBtn;

	public GameObject optionBtn;
	public GameObject shopBtn;

	public bool gameStarted;
	public AudioClip lvlUpSound;

	public GameObject powerUpTimeBar;

	/// <summary>
	/// Flags indexed by upgrade type 5 to 9, where 1 asks for one guaranteed spawn of that
	/// power-up. CheckIfWeNeedToGivePowerUp gathers the flagged types into the Random buffer, which
	/// needs room for five entries.
	/// </summary>
	public int[] lastPowerUpUpgraded;
	public int[] lastPowerUpUpgradedRandom;
	public int nLastPowerUpUpgradedRandom;

	public GameObject topBarUpgrades;

	public GameObject btnMoreCoins;
	public BtnLevelUp giftBtn;


	public GameObject blackBG;
	public GameObject blackBG2;
	public GameObject whiteBG;
	public float Z_DEPTH_CASE = -3f;

	public float fingerSensibility = 0.04f;

	public SpriteText comboTxt;
	public SpriteText comboTxt2;
	public int highestCombo = 0;
	public int	currentCombo = 0;
	/// <summary>
	/// Type of the last scored monster, which the combo chain in AddScore compares against. NONE
	/// means no chain has started.
	/// </summary>
	public TYPE lastDeadFun;

	public bool lastDeadFunWasFrenzy;

	/// <summary>
	/// Out of a roll of 0 to 499 in CreateMonster, so 10 gives a coin bubble on about 2% of spawns.
	/// </summary>
	private int chanceToCoin = 10;

	public GameObject[] gameOverOffersBtns;

	public GameObject alertCircle;
	public TextMesh alertNumber;

	public bool canTouch = true ;

	private bool showHighscoreTag;
	
	public AudioClip soundPunch;

	public int nPurchasedPowerUps;
	/// <summary>
	/// Rebuilt on each spawn from the upgrade types 5 to 9 that have a saved level above 0, so it
	/// needs room for five entries.
	/// </summary>
	public int[] purchasedPowerUps;

	/// <summary>
	/// Counts every spawn, bubbles included. Compared with lastGivenPowerUp, it keeps guaranteed
	/// power-ups at least 5 spawns apart.
	/// </summary>
	public int nTotalMonsters;

	private int lastGivenPowerUp;

	public GameObject[] reviveAngel;
	public AudioClip audioRevive;
    
    public TextMesh freeCoinsTxt;

	public Vector3 barraBtnInitialPos;
	public Vector3 barraBtnInitialScale;
	
	public GameObject tutorialText;

	public GameObject reviveBtn;
	public GameObject btnRestart;
	public BoxCollider reviveBtnCollider1;
	public SphereCollider reviveBtnCollider2;
	public bool revived;
	public GameObject reviveTimer;

	public GameObject panelNotEnoughCoins;
	public GameObject[] panelNotEnoughCoinsBtns;
	public TextMesh panelNotEnoughCoinsText;

	public GameObject panelNotEnoughCoins_nCoins;
	public TextMesh panelNotEnoughCoins_nCoinsText;
	
	/// <summary>
	/// Runs one second after StartConfeti through Invoke and stops each confetti system.
	/// </summary>
	public virtual void StopConfeti() {
		for (var i = 0; i < confetiParticles.Length; i++)
		confetiParticles[i].Stop();
	}

	/// <summary>
	/// Does nothing when the EffectsOn setting is 0. An unset key reads as 1, so effects are on by
	/// default.
	/// </summary>
	public virtual void StartConfeti() {
		if (PlayerPrefs.GetInt("EffectsOn", 1) == 1) {
			
			for (var i = 0; i < confetiParticles.Length; i++) {
				// Turning the object off and on again lets a system that plays on activation start
				// over, even when it is already active.
				confetiParticles[i].gameObject.SetActive(true);
				confetiParticles[i].gameObject.SetActive(false);
				new WaitForSeconds(0.1f);
				confetiParticles[i].gameObject.SetActive(true);
			}
			
			Invoke("StopConfeti",1.0f);
		}
	}
	
	public virtual void Start () {


		
		// Saves the button's rest pose so FeedbackBtnUpgrades can tween it back to this position
		// and scale.
		barraBtnInitialPos = BarraBtn.transform.localPosition;
		barraBtnInitialScale = BarraBtn.transform.localScale;


		// Session counter. An unset key reads 0, so the first run stores 1.
		var currentGame = PlayerPrefs.GetInt("currentGame");
		currentGame++;
		PlayerPrefs.SetInt("currentGame",currentGame);

		// Uses an object tagged Manager if one is present, and otherwise creates one from the
		// prefab. In both cases the filter is turned off and the initial screen is logged.
		if (GameObject.FindGameObjectWithTag("Manager")!= null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponent("Manager") as Manager;
			manager.FilterOn(false);
			manager.googleAnalytics.LogScreen("Initial Screen");

		} else {
			var managerGo = Instantiate(managerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			manager = managerGo.GetComponent("Manager") as Manager;
			manager.FilterOn(false);
			manager.googleAnalytics.LogScreen("Initial Screen");
		}

		if (IsTablet()) {
			fingerSensibility = 0.04f;
		} else {
			fingerSensibility = 0.03f;
		}

		// Level defaults to 1 when it has never been saved. The threshold follows the same level *
		// 20 rule that AddScore uses.
		level = PlayerPrefs.GetInt("level",1);

		toTheNextLevel = level * 20;

		currentXp = PlayerPrefs.GetInt("currentXp");
		xpTxt.text = currentXp.ToString() + "/" + toTheNextLevel.ToString();
		lvlTxt.text = translations.GetWord(3) + " " + level.ToString();
		// The bar's x scale is the fraction of the level completed. At level 2 with 30 XP that is
		// 30 * (1/40) = 0.75.
		var xpSize =  1f/toTheNextLevel;
		var xpScale = currentXp * xpSize;
		var xpScaleV3 = xpBar.transform.localScale;
		xpScaleV3.x = xpScale;
		xpBar.transform.localScale = xpScaleV3;

		Application.targetFrameRate = 60;

		interval = 1.5f;


		float height = 7.487108f;
		// Sizes the orthographic view so that 7.487108 world units fill the screen width. For
		// 1080x1920 the half-height is 3.7436 * 1920/1080 ≈ 6.66.
		Camera.main.orthographicSize = height / 2 * Screen.height / Screen.width;

		
		// Screens wider than about 3:4 get a thinner, higher power-up bar and a moved, rescaled
		// tutorial text.
		var aspect =  (Screen.width * 1.0f) / (Screen.height * 1.0f);
		
		if (aspect > 0.74f){
			Vector3 pos = powerUpTimeBar.transform.localPosition;
			pos.y = 3.717f ;
			powerUpTimeBar.transform.localPosition = pos;
			
			Vector3 scale = powerUpTimeBar.transform.localScale;
			scale.y = 0.5374996f ;
			powerUpTimeBar.transform.localScale = scale;

			Vector3 posTutorialText = tutorialText.transform.localPosition;
			posTutorialText.y = -3.25996f;
			tutorialText.transform.localPosition = posTutorialText;
			
			tutorialText.transform.localScale = new Vector3 (3.25996f,2.868386f, 2.868386f);

		}

		bestScoreTxt.text = PlayerPrefs.GetInt("highscore").ToString();
		bestScoreFinalTxt.text = bestScoreTxt.text;

		//////////////////////////////////////////////////////////////////////////

		Vector3 posTop = Camera.main.WorldToScreenPoint(  new Vector3(0, 3.779777f, 0));
		// Puts the top bar halfway between the screen top and the world line y 3.779777. Half the
		// gap is taken as a screen y near the bottom, mapped to world space and negated, which
		// mirrors it to the top when the view is centered on y 0.
		int screenHeight = Screen.height;
		float top = -1f * Camera.main.ScreenToWorldPoint(new Vector3(0, (screenHeight - posTop.y) / 2, 0)).y;
		
		Vector3 barPosTop = barraMenu.transform.position;
		barPosTop.y = top;
		barraMenu.transform.position = barPosTop;

		//////////////////////////////////////////////////////////////////////////

		Vector3 posBottom = Camera.main.WorldToScreenPoint( new Vector3(0, -3.9f, 0));
		// Puts the bottom bar halfway between the screen bottom and the world line y -3.9.
		float bottom = Camera.main.ScreenToWorldPoint(new Vector3(0, posBottom.y / 2, 0)).y;
		Vector3 barPosBottom = barraMenuBaixo.transform.position;
		barPosBottom.y = bottom;
		barraMenuBaixo.transform.position = barPosBottom;

		// The hand hint first appears after 8 seconds and then repeats through HideHand until
		// CancelHand stops it.
		Invoke("ShowHand",8f);
		
		// The tip slides in only at level 1 or below; otherwise it is parked off screen at x 15.
		if (level <= 1) {
			iTween.MoveTo(initialTip, iTween.Hash("x", 0f, "time", 0.5f, "delay", 0.5f,"easetype","easeOutBack"));
		} else {
			var tipPos = initialTip.transform.localPosition;
			tipPos.x = 15;
			initialTip.transform.localPosition = tipPos;
		}


		if (PlayerPrefs.GetInt("leveledUp") == 1) {
			leveledUp = true;
		} else {
			leveledUp = false;
		}

		nTokens = PlayerPrefs.GetInt("nTokens");
		nTokensTxt.text = nTokens.ToString();
		// The "000" format pads to three digits, so 7 shows as "007".
		nTokensInUpgradePanelTxt.text = nTokens.ToString("000");

		CheckIfCanAfford();
	}



	/// <summary>
	/// Takes one coin only when the balance is positive, so the balance never goes below zero here.
	/// </summary>
	public virtual void RemoveToken() {

		if (nTokens > 0) {
			nTokens --;
			PlayerPrefs.SetInt("nTokens",nTokens);
			CheckIfCanAfford();
			nTokensTxt.text = nTokens.ToString();
			nTokensInUpgradePanelTxt.text = nTokens.ToString("000");
		}
	}

	/// <summary>
	/// Takes n coins only if the balance covers them. Otherwise nothing changes and nothing signals
	/// it, so callers such as RevivePurchasedWithCoins check the balance first.
	/// </summary>
	public virtual void RemoveCoins(int n) {
		if (nTokens >= n) {
			nTokens -= n;
			PlayerPrefs.SetInt("nTokens",nTokens);
			CheckIfCanAfford();
			nTokensTxt.text = nTokens.ToString();
			nTokensInUpgradePanelTxt.text = nTokens.ToString("000");
		}
	}
	
	public virtual void HideCircle() {
	}
	
	

	public virtual void MakeConffetti() {
		
		
		if (lvlUpSound) AudioSource.PlayClipAtPoint(lvlUpSound, Vector3.zero,SFX_VOLUME);
		
		// Indexes fireworksSounds[1] directly, so the array needs at least two clips.
		AudioSource.PlayClipAtPoint(fireworksSounds[1], Vector3.zero,SFX_VOLUME);
		Instantiate(lvlUpParticles, new Vector3(0.157116f, 0.05812502f,-9f), Quaternion.identity);

		StartConfeti();

	}

	/// <summary>
	/// Turns the saved pending level tokens into coins. For example, 3 pending with EARN_COINS 50
	/// adds 150. It then clears the pending count and the leveledUp flag, and the first collection
	/// ever also opens the tutorial.
	/// </summary>
	public virtual void ColectLevelUp() {

		
		
		nNewTokens = PlayerPrefs.GetInt("nNewTokens");

		nTokens  += nNewTokens * EARN_COINS;
		CheckIfCanAfford();

		PlayerPrefs.SetInt("nTokens",nTokens);
		nTokensTxt.text = nTokens.ToString();
		nTokensInUpgradePanelTxt.text = nTokens.ToString("000");

		PlayerPrefs.SetInt("nNewTokens",0);
		nNewTokens = 0;
		
		MakeConffetti();

		PlayerPrefs.SetInt("leveledUp",0);
		leveledUp = false;
		
		if (PlayerPrefs.GetInt("ShowedTutorial") == 0) {
			ShowTutorial();
			PlayerPrefs.SetInt("ShowedTutorial",1);
		}
	}

	/// <summary>
	/// Dims the screen with blackBG at z 3 and turns on the colliders of both overlays. It then
	/// moves BarraBtn and shopBtn to z 2.5, a smaller z than the overlay; HideTutorial puts them
	/// back at 4.04.
	/// </summary>
	public virtual void ShowTutorial() {
		tutorialText.SetActive(true);

		blackBG.collider2D.enabled = true;
		blackBG2.collider.enabled = true;

		var posW =  blackBG.transform.localPosition;
		posW.z = 3 ;
		blackBG.transform.localPosition = posW;

		blackBG.renderer.enabled = true;
		iTween.FadeTo(blackBG,iTween.Hash("alpha",0.9f,"time",0.2f));
		


		var posBtn =  BarraBtn.transform.localPosition;
		posBtn.z = 2.5f ;
		BarraBtn.transform.localPosition = posBtn;

		
		var posBtn2 =  shopBtn.transform.localPosition;
		posBtn2.z = 2.5f ;
		shopBtn.transform.localPosition = posBtn2;
	}

	public virtual void HideTutorial() {
		tutorialText.SetActive(false);
		
		var posBtn =  BarraBtn.transform.localPosition;
		posBtn.z = 4.04f ;
		BarraBtn.transform.localPosition = posBtn;
		
		
		var posBtn2 =  shopBtn.transform.localPosition;
		posBtn2.z = 4.04f ;
		shopBtn.transform.localPosition = posBtn2;
		
		blackBG.collider2D.enabled = false;
		blackBG2.collider.enabled = false;
		blackBG.renderer.enabled = false;
	}

	/// <summary>
	/// Pops the upgrades button to scale 15 at world y 0, then tweens it back to the pose saved in
	/// Start. A punch sound plays 0.6 seconds in.
	/// </summary>
	public virtual void FeedbackBtnUpgrades() {
		BarraBtn.transform.localScale = new Vector3(15,15,15);

		var pos =  BarraBtn.transform.position;
		pos.y = 0f ;
		BarraBtn.transform.position = pos;

		iTween.MoveTo(BarraBtn, iTween.Hash("position", barraBtnInitialPos, "time", 0.3f,"easetype","easeInQuad","islocal",true));
		iTween.ScaleTo(BarraBtn, iTween.Hash("scale", barraBtnInitialScale, "time", 1.1f,"easetype","easeOutBounce","islocal",true));

		Invoke("PlayPunchSound",0.6f);

	}

	/// <summary>
	/// Starts the spawn loop; CreateMonster keeps it going by invoking itself again.
	/// </summary>
	public virtual void StartGame() {
		manager.googleAnalytics.LogScreen("Started Game");
		CreateMonster();
	}

	/// <summary>
	/// Stops the hand's tweens and resets its y and alpha, so each ShowHand starts from the same
	/// hidden pose.
	/// </summary>
	public virtual void RestartHand() {
		iTween.Stop(hand);
		hand.renderer.enabled = false;
		var handPos = hand.transform.position;
		handPos.y = -0.4772706f;
		hand.transform.position = handPos;
		var handColor = hand.renderer.material.color;
		handColor.a = 0;
		hand.renderer.material.color = handColor;
	}

	/// <summary>
	/// The hand rises while fading out, and on completion calls HideHand, which queues the next
	/// ShowHand after 8 seconds. CancelHand breaks this loop.
	/// </summary>
	public virtual void ShowHand() {
		hand.renderer.enabled = true;
		var handColor = hand.renderer.material.color;
		handColor.a = 1;
		hand.renderer.material.color = handColor;
		iTween.FadeTo(hand,iTween.Hash("alpha",0f,"time",0.6f,"delay",1.4f));
		iTween.MoveTo(hand, iTween.Hash("y", 1.747663f, "time", 2f,"easetype","easeInOutQuad","oncompletetarget",gameObject,"oncomplete","HideHand"));
	}
	
	public virtual void HideHand() {
		RestartHand();
		Invoke("ShowHand",8f);
	}
	
	public virtual void CancelHand() {
		RestartHand();
		CancelInvoke("ShowHand");
	}

	/// <summary>
	/// type indexes fireworksParticle. The sound plays even when effects are off; only the
	/// particles are skipped.
	/// </summary>
	public virtual void Explode(int type, Vector3 pos) {
		
		if (PlayerPrefs.GetInt("EffectsOn", 1) == 1)
			Instantiate(fireworksParticle[type], pos, Quaternion.identity);
		
		AudioSource.PlayClipAtPoint(fireworksSounds[Random.Range(0, fireworksSounds.Length)], Vector3.zero,SFX_VOLUME);
	}

	
	public virtual void ExplodeGameOver(int type, Vector3 pos) {
		iTween.ShakeRotation(Camera.main.gameObject, iTween.Hash("z", 10f, "time", 0.4f));
		
		if (PlayerPrefs.GetInt("EffectsOn", 1) == 1)
			Instantiate(explosionParticle, pos, Quaternion.identity);
		AudioSource.PlayClipAtPoint(explosionSounds[Random.Range(0, explosionSounds.Length)], Vector3.zero,SFX_VOLUME);

	}
	
	/// <summary>
	/// Maps slot 0 to 24 to a grid column i = s/5 - 2 and row j = s%5 - 2, each from -2 to 2. Slot
	/// 13 gives (0, 1). A monster occupies a cell if its position divided by the cell size 1.497422
	/// rounds to those values. Moving monsters are skipped, so a cell one is passing through counts
	/// as free.
	/// </summary>
	public virtual bool IsSlotFree(int s) {
		int i;
		int j;
		
		int column;
		int line;
		
		Monster m;
		
		i = s / 5 - 2;
		j = s % 5 - 2;
		
		for (int k = 0; k < monsters.Length; k++) {
			if (monsters[k] != null) {
				m = monsters[k].GetComponent("Monster") as Monster;
				if(!m.moving) {
					column = Mathf.RoundToInt(monsters[k].transform.position.x / 1.497422f);
					line = Mathf.RoundToInt(monsters[k].transform.position.y / 1.497422f);
					
					if (column == i && line == j) {
						return false;
					}
				}
			}
		}	
		
		return true;
	}

	public virtual Monster InstantiateMonster(Vector3 pos) {	
			// Picks a random prefab, spawns it at zero scale and grows it with an elastic tween
			// that calls AnimateFun on the monster when done. With effects off it snaps to full
			// size and that callback does not run.
			var m = Instantiate(monstersPrefabs[Random.Range(0, monstersPrefabs.Length)], pos, Quaternion.identity) as Monster;
			m.spr.transform.localScale = Vector3.zero;
			
		if (PlayerPrefs.GetInt("EffectsOn", 1) == 1) {
			iTween.ScaleTo(m.spr, iTween.Hash("scale", new Vector3(0.7569286f, 0.7569286f, 0.7569286f), "time", 0.8f,"easetype", "easeOutElastic", "oncompletetarget",m.gameObject,"oncomplete","AnimateFun"));
		} else
			m.spr.transform.localScale = new Vector3(0.7569286f, 0.7569286f, 0.7569286f);
			
			
			// Only the spawn total is counted here; CreateMonster raises nMonsters.
			nTotalMonsters++;
			return m;
	}



	/// <summary>
	/// Gathers the upgrade types 5 to 9 flagged 1 and returns one at random, or 0 when none is
	/// flagged. With flags at 6 and 8, each is returned half the time.
	/// </summary>
	public virtual int CheckIfWeNeedToGivePowerUp() {

		nLastPowerUpUpgradedRandom = 0;
		
		for (int upgradeType = 5; upgradeType<10; upgradeType++) {
			if (lastPowerUpUpgraded[upgradeType] == 1) {
				lastPowerUpUpgradedRandom[nLastPowerUpUpgradedRandom] = upgradeType;
				nLastPowerUpUpgradedRandom ++ ;
			}
		}



		int type;
		if (nLastPowerUpUpgradedRandom > 0) {
			int r = Random.Range(0, nLastPowerUpUpgradedRandom);

			type = lastPowerUpUpgradedRandom[r];

			return type;
		} else {
			return 0;
		}
	}

	public virtual void CreateMonster() {
		bool hasFreeSlot = false;
		
		// A free entry in monsters is needed to place a new spawn; if none is found the else
		// branch ends the game.
		for (var i = 0; i < monsters.Length; i++) {

			if (monsters[i] == null) {
				hasFreeSlot = true;
				break;
			}
		}
		
		if (hasFreeSlot) {
			
			// Each spawn shortens the delay and speeds the background animation to match.
			if (interval > 0.35f) {
				interval -= 0.05f;
				animageBGScript.SpeedTo(interval);
			}
		
			int slot;
			// Retries random slots until IsSlotFree accepts one. The check only looks at
			// positions, not at the free entries found above.
			do {
				slot = Random.Range(0, 25);
			} while (!IsSlotFree(slot));
			

			nMonsters++;
			UpdateFunsDancingSpeed();
	
			int i;
			int j;
			float x;
			float y;
			Vector3 pos;
			

				// Same slot-to-cell mapping as IsSlotFree. For slot 7, i = -1 and j = 0, giving
				// world (-1.497422, 0, -1).
				i = slot / 5 - 2;
				j = slot % 5 - 2;
				
				x = i * 1.497422f;
				y = j * 1.497422f;
				
				pos = new Vector3(x, y, -1);

			
			// The roll in 0..499 picks the spawn: below chanceToCoin gives a coin bubble, below
			// chanceToCoin + chanceToPowerUp gives a power-up, and anything else gives a monster.
			// With UpgradeLvl0 at 3, chanceToPowerUp is 8, so rolls 10 to 17 give a power-up.
			int random = Random.Range(0, 500);
			Monster m = null;
			
			

			nPurchasedPowerUps = 0;
			
			for (int upgradeType = 5; upgradeType <= 9; upgradeType++) {
				var lvl = PlayerPrefs.GetInt("UpgradeLvl"+ upgradeType);
				if (lvl > 0) {
					purchasedPowerUps[nPurchasedPowerUps] = upgradeType;
					nPurchasedPowerUps++;
				}
				
			}

			var chanceToPowerUp = 5 + PlayerPrefs.GetInt("UpgradeLvl0");

			bool needToGivePowerUp = false;
			

			var powerUpToGive = CheckIfWeNeedToGivePowerUp();


			// A guaranteed power-up needs at least 5 spawns since the last one was activated, a
			// flagged type, no power-up already on the board, and at least one purchased power-up.
			if (( nTotalMonsters  - lastGivenPowerUp) >= 5 && powerUpToGive != 0 &&  nPowerUps == 0 && nPurchasedPowerUps > 0) {

				needToGivePowerUp = true;
			}
			
			
			if (needToGivePowerUp) {
				m = CreatePowerUp((TYPE)powerUpToGive, pos);
				// Clearing the flag means each flagged upgrade yields one guaranteed spawn.
				lastPowerUpUpgraded[powerUpToGive]= 0; // reseta a flag
			} else if (random < chanceToCoin ) {
				if (nCoinBubbles < 3) {
					m = CreatePowerUp(TYPE.COIN, pos);
				} else {
					m = InstantiateMonster(pos);
				}
				
			} else if (random < chanceToCoin  + chanceToPowerUp) {

				print("createPowerUp");

				if (nPowerUps == 0  && nPurchasedPowerUps > 0) {
					var randomType = Random.Range(0, nPurchasedPowerUps);
					m = CreatePowerUp((TYPE)purchasedPowerUps[randomType], pos);
				} else {
					m = InstantiateMonster(pos);
				}
				
			} else {
				m = InstantiateMonster(pos);
			}
			
			// Reaching 25 monsters starts the game-over feedback: selection cleared, touch
			// disabled and time slowed to 0.15. GameOver itself runs on a later call that finds no
			// null entry in monsters.
			if (nMonsters == 25) {
				UnselectFun();
				AudioSource.PlayClipAtPoint(soundNo, Vector3.zero,SFX_VOLUME);
				bg.renderer.material.mainTexture = bgTextures[0];
				canTouch = false;
				GameOverFeedback(m.gameObject, 0.15f);
			}
			// Gives the monster a reference back to this game.
			m.game = this;
			
			AudioSource.PlayClipAtPoint(soundsPop[Random.Range(0, soundsPop.Length)], Vector3.zero,SFX_VOLUME);
			
			// Stores the new object in the first null entry, which is the same free entry found at
			// the top.
			for (i = 0; i < monsters.Length; i++) {
				if (monsters[i] == null) {
					monsters[i] = m.gameObject;
					break;
				}
			}
				

		} else {

			GameOver();
		}
	
		// Queues the next spawn unless the game ended. GameOver also cancels any spawn that is
		// already queued.
		if (!gameOver)
			Invoke("CreateMonster", interval);
	}
	
	/// <summary>
	/// Coin bubbles are counted in nCoinBubbles and all other types in nPowerUps. The prefab and
	/// scale are looked up at (int)t - 5, so t must be 5 or higher.
	/// </summary>
	public virtual Monster CreatePowerUp(TYPE t, Vector3 pos) {
		
		if (t == TYPE.COIN)
			nCoinBubbles++;
		else
			nPowerUps++;
		
		var m = Instantiate(powerUpPrefabs[(int)t - 5], pos, Quaternion.identity) as Monster;
		m.spr.transform.localScale = Vector3.zero;
		
		if (PlayerPrefs.GetInt("EffectsOn", 1) == 1) {
			iTween.ScaleTo(m.spr, iTween.Hash("scale", powerUpScales[(int)t-5], "time", 0.8f,"easetype", "easeOutElastic", "oncompletetarget",m.gameObject, "oncomplete", "AnimateFun"));
		} else
			m.spr.transform.localScale = powerUpScales[(int)t-5];
			
		nTotalMonsters++;
		return m;
	}

	/// <summary>
	/// Frees the entry holding this object and lowers nMonsters, which lets CreateMonster reuse the
	/// entry.
	/// </summary>
	public virtual void RemoveFun(GameObject fun) {
		
		for (int i = 0; i < monsters.Length; i++) {
			if (monsters[i] != null && monsters[i].gameObject == fun) {
				monsters[i] = null;
				break;
			}
		}
   	
		
		nMonsters--;

		UpdateFunsDancingSpeed();
	}
	
	/// <summary>
	/// Has no body here. It is virtual and is called whenever nMonsters or the power-up state
	/// changes.
	/// </summary>
	public virtual void UpdateFunsDancingSpeed() {
	}
	
	public virtual void HideCombo() {
		comboTxt2.transform.parent.gameObject.SetActive(false);
	}

 /// <summary>
 /// Combos are skipped during FRENZY. A run of the same type raises currentCombo, and from 5 on it
 /// is shown near pos. A different type ends the run: a run of 5 or more shows "max N" in yellow,
 /// and the count restarts at 1. For example, five kills of A show 5, then a B shows "max 5" and
 /// sets the combo to 1.
 /// </summary>
 public virtual void AddScore(int v, bool shake, TYPE type, Vector3 pos) {
 	

		
		if (currentPowerUp == TYPE.FRENZY) {
	
		} else  {
		
		if (lastDeadFun == TYPE.NONE) {
			lastDeadFun = type;
		}

		if (type == lastDeadFun) {
			currentCombo ++;
			if (currentCombo >= 5) {
				if (PlayerPrefs.GetInt("EffectsOn", 1) == 1) {
					CancelInvoke("HideCombo");
					comboTxt2.text = currentCombo.ToString();
					
					comboTxt.SetColor(Color.white);
					comboTxt2.SetColor(Color.white);
					comboTxt2.transform.parent.gameObject.SetActive(true);
					comboTxt2.transform.parent.gameObject.transform.position = pos;
		            var posc = comboTxt2.transform.parent.gameObject.transform.position ;
		            posc.z = -5f ;
		            comboTxt2.transform.parent.gameObject.transform.position = posc;


		             var posc2 = comboTxt2.transform.parent.gameObject.transform.position ;
		             // Keeps the popup inside x -2.95 to 2.88 and at z -5, whatever the monster's
		             // position.
		             posc2.x = Mathf.Clamp(posc2.x,-2.95f,2.88f) ;
		             comboTxt2.transform.parent.gameObject.transform.position = posc2;


					Invoke("HideCombo",1);

				}
				
				// highestCombo is updated even with effects off; only the popup depends on the
				// setting.
				if (currentCombo > highestCombo) {
					highestCombo = currentCombo;
				}
			}
		} else {
			if (currentCombo >= 5 ) {
				if (PlayerPrefs.GetInt("EffectsOn", 1) == 1) {

					AudioSource.PlayClipAtPoint(glassSound, Vector3.zero,SFX_VOLUME);

					CancelInvoke("HideCombo");
					comboTxt2.text = "max " + currentCombo;
					
					comboTxt.SetColor(Color.yellow);
					comboTxt2.SetColor(Color.yellow);
					comboTxt2.transform.parent.gameObject.SetActive(true);
					comboTxt2.transform.parent.gameObject.transform.position = pos;
		            var poscz = comboTxt2.transform.parent.gameObject.transform.position ;
		            poscz.z = -5f ;
		            comboTxt2.transform.parent.gameObject.transform.position = poscz;
					
					currentCombo = 0;
					
					
		            var posc3 = comboTxt2.transform.parent.gameObject.transform.position ;
		            posc3.x = Mathf.Clamp(posc3.x,-2.95f,2.88f) ;
		            comboTxt2.transform.parent.gameObject.transform.position = posc3;

					Invoke("HideCombo",1);
				}
				
			}
			currentCombo = 1;
		}
		
		lastDeadFun = type;

		}


		if (shake)
			iTween.ShakeRotation(Camera.main.gameObject, iTween.Hash("z", 3f, "time", 0.2f));
		
		
		// With doublexp on, XP gains double, but the score below still adds v.
		if (PlayerPrefs.GetInt("doublexp") == 1) {
			currentXp += v * 2;
		} else {
			currentXp += v;
		}
			
		// Grants at most one level per call. For example, at level 2 (needs 40) with 38 XP, a gain
		// of 5 gives 43, which leaves 3 XP at level 3 with 60 needed. Any XP still above the new
		// threshold levels up again on the next call.
		if (currentXp >= toTheNextLevel) {
			StartConfeti();
			if (lvlUpSound) AudioSource.PlayClipAtPoint(lvlUpSound, Vector3.zero,SFX_VOLUME);

			nNewTokens ++;
			currentXp -= toTheNextLevel;
			level ++;

			manager.GALogEvent("Player Level", level.ToString(),"",level);

			toTheNextLevel = level * 20;
			PlayerPrefs.SetInt("nNewTokens",nNewTokens);
			PlayerPrefs.SetInt("level",level);
			
			
			// Saved for the next Start; the leveledUp field itself is not changed here.
			PlayerPrefs.SetInt("leveledUp",1);
			
			lvlTxt.text = translations.GetWord(3) + " " + level.ToString();
		}
		
		PlayerPrefs.SetInt("currentXp",currentXp);
		// Tweens the bar to the new fraction of the level, matching the setup in Start.
		var xpSize =  1f/toTheNextLevel;
		iTween.ScaleTo(xpBar, iTween.Hash("x", currentXp*xpSize, "time", 0.2f, "easetype", "easeInOutQuad"));
		xpTxt.text = currentXp.ToString() + "/" + toTheNextLevel.ToString();

		score += v;
		scoreTxt.text = score.ToString();


	
		// A new best is saved as soon as it is passed. Both score texts turn yellow, and
		// showHighscoreTag makes the game-over screen show the best-score tag.
		if (score > PlayerPrefs.GetInt("highscore")) {
			PlayerPrefs.SetInt("highscore", score);
			bestScoreTxt.text = score.ToString();
			scoreTxt.renderer.material.color = Color.yellow;
			scoreStrTxt.renderer.material.color = scoreTxt.renderer.material.color;
			
			showHighscoreTag = true;
			
			scoreFinalTxt.color = new Color(1, 216f / 255, 3f / 255);
			scoreStrFinalTxt.color = scoreFinalTxt.color;
		}
		
		scoreFinalTxt.text = scoreTxt.text;
		bestScoreFinalTxt.text = bestScoreTxt.text;

		// The first four points are the tutorial, and each one moves the background through
		// bgTextures 0 to 3 unless the game was revived. At 1 the hand hint stops. At 4 the tip
		// and the black strip slide away, spawning starts 0.3 seconds later, and gameStarted lets
		// CancelAllPowerUps use bgTextures[3].
		if (score == 1) {
			manager.googleAnalytics.LogScreen("Started Tutorial");


			CancelHand();
			
			if (!revived)
			bg.renderer.material.mainTexture = bgTextures[0];
		} else if (score == 2) {

			if (!revived)
			bg.renderer.material.mainTexture = bgTextures[1];
		} else if (score == 3) {
			if (!revived)
			bg.renderer.material.mainTexture = bgTextures[2];
		} else if (score == 4) {
			if (!revived)
			bg.renderer.material.mainTexture = bgTextures[3];
			
			if (initialTip.transform.localPosition.x == 0)
				iTween.MoveTo(initialTip, iTween.Hash("x", 10f, "time", 0.3f,"easetype","easeInQuad"));
			
			iTween.MoveTo(faixaPreta, iTween.Hash("x", -10f, "time", 0.3f,"easetype","easeInQuad"));
			
			Invoke("StartGame",0.3f);
						
			gameStarted = true;
			
		} 
  	}
    
    public virtual void GameOver() {
    	
    	manager.googleAnalytics.LogScreen("Game Over Screen");
    	manager.GALogEvent("GameOver Score", score.ToString(),"",score);
    	manager.GALogEvent("GameOver MaxCombo", highestCombo.ToString(),"",highestCombo);

    	manager.FilterOn(true);

    	upgrades.CloseUpgradesAndShop();
    
		// Offer 1 is a video offer, shown only when an ad is ready; otherwise offer 2 or 3 is
		// chosen at random, since Random.Range with ints excludes 4. With doublecoin, offer 2 is
		// always used and the video text shows the full COST_COINS. At nAds 19 a different text is
		// used.
		gameOverOffersBtns[1].SetActive(false);
		gameOverOffersBtns[2].SetActive(false);
		gameOverOffersBtns[3].SetActive(false);
		
		if (Advertisement.isReady()) {
			gameOverOffersBtns[1].SetActive(true);

			if (PlayerPrefs.GetInt("doublecoin") == 1 ) {
					freeCoinsTxt.text = translations.GetWord(40).Replace("100",COST_COINS.ToString());
			} else {

				var nAds = PlayerPrefs.GetInt("nAds");
				if (nAds == 19) {
					freeCoinsTxt.text = translations.GetWord(41);
				} else {
					freeCoinsTxt.text = translations.GetWord(40).Replace("100",(COST_COINS/2).ToString());
				}

			}



		} else {

			
			int randomOption = Random.Range(2,4);
			
			if (PlayerPrefs.GetInt("doublecoin") == 1)
				randomOption = 2;
			
			gameOverOffersBtns[randomOption].SetActive(true);
		}

		
		// The restart button stays hidden until ShowRestartBtn runs.
		gameOverOffersBtns[0].SetActive(false);
		
		// The revive offer, index 4, appears only for runs that got past the tutorial and have not
		// been revived yet. Its button shrinks away after 4 seconds and then calls ShowRestartBtn,
		// while the timer bar drains over 3 seconds.
		if (score >= 4) {
	
			if (!revived) {
				gameOverOffersBtns[4].SetActive(true);

				// Apareca a opcao de revive depois de um certo tempo
				iTween.ScaleTo(reviveBtn, iTween.Hash("scale", Vector3.zero, "time", 0.3f,"delay", 4f,"easetype", "easeInBack", "oncompletetarget",gameObject, "oncomplete", "ShowRestartBtn"));
				iTween.ScaleTo(reviveTimer, iTween.Hash("x", 0, "time", 3f,"delay", 1f,"easetype", "linear"));
			} else {
				gameOverOffersBtns[4].SetActive(false);
				Invoke("ShowRestartBtn",1.5f);
			}
			

			

		} else {
			gameOverOffersBtns[4].SetActive(false);
			Invoke("ShowRestartBtn",1.5f);
		}

		var blackPos = blackBG.transform.localPosition;
		blackPos.z = 3 ;
		blackBG.transform.localPosition = blackPos;

		blackBG.renderer.enabled = true;
		var blackColor = blackBG.renderer.material.color;
		blackColor.a = 0;
		blackBG.renderer.material.color = blackColor;
		iTween.FadeTo(blackBG,iTween.Hash("alpha",0.7843f,"time",0.5f));

		powerUpTimeBar.SetActive(false);
		
		// Besides ending any power-up, this sets Time.timeScale back to 1, undoing the 0.15
		// slowdown from GameOverFeedback.
		CancelAllPowerUps();
		CancelHand();
		Invoke("PlayGameOverSound", 0.2f);
		// Cancelling the queued spawn and setting gameOver together stop the CreateMonster loop.
		CancelInvoke("CreateMonster");
		gameOver = true;
		
		if (initialTip.transform.localPosition.x <= 5)
				iTween.MoveTo(initialTip, iTween.Hash("x", 10f, "time", 0.3f,"easetype","easeInQuad"));
		
		iTween.MoveTo(faixaPreta, iTween.Hash("x", -10f, "time", 0.3f,"easetype","easeInQuad"));
		
		// The selected monster is returned to its initial size and to z -1, then animated again.
		if (currentMonster != null) {
			iTween.Stop(currentMonster.spr);
			currentMonster.spr.transform.localScale = currentMonster.initialSize;
			var monsterPos = currentMonster.transform.localPosition;
			monsterPos.z = -1 ;
			currentMonster.transform.localPosition = monsterPos;
			
			currentMonster.AnimateFun();
		}
		
		bg.renderer.material.mainTexture = bgTextures[0];
    }

    public virtual void ShowRestartBtn() {
    	// Turning off both revive colliders stops the revive offer from being tapped once restart
    	// is available.
    	reviveBtnCollider1.enabled = false;
    	reviveBtnCollider2.enabled = false;

    	gameOverOffersBtns[0].SetActive(true);
		btnRestart.transform.localScale = Vector3.zero;
    	iTween.ScaleTo(btnRestart, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f,"easetype", "easeOutBack","islocal",true));
    }

    public virtual void PlayGameOverSound() {
    	// canRestart is set by the tween callback, about 1.5 seconds after the text starts
    	// growing.
    	iTween.ScaleTo(gameOverTxt, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 1.5f,"easetype", "easeOutElastic", "oncompletetarget",gameObject, "oncomplete", "CanRestart"));

    	if (showHighscoreTag) {
    		Invoke("ShowHighscoreTag",1.2f);
    		Invoke("PlayPunchSound",1.5f);
    	}
    	
		if (soundGameOver) AudioSource.PlayClipAtPoint(soundGameOver, Vector3.zero,SFX_VOLUME);
    }

    public virtual void ShowHighscoreTag() {
    	bestScoreTag.SetActive(true);
    	bestScoreTag.transform.localScale = new Vector3(3,3,3);
    	iTween.ScaleTo(bestScoreTag, iTween.Hash("scale", new Vector3(0.3432267f,0.3432267f,0.3432267f), "time", 1.1f,"easetype", "easeOutBounce"));
    }
    
    public virtual void PlayPunchSound() {
				AudioSource.PlayClipAtPoint(soundPunch, Vector3.zero,SFX_VOLUME);
    }
    
    /// <summary>
    /// Stops spawning and sets gameOver without showing the game-over screen or its offers.
    /// </summary>
    public virtual void Miss() {
    	bg.renderer.material.mainTexture = bgTextures[0];
    	CancelInvoke("CreateMonster");
    	gameOver = true;
    }
    
    public virtual void CanRestart() {
    	canRestart = true;
    }
    
    public virtual void Update () {
    	
    }
    
    public virtual void ActivatePoweUp(TYPE type , Vector3 pos) {
    	
    	// Coin bubbles pay 2 coins with doublecoin and 1 coin otherwise. Other types record
    	// lastGivenPowerUp, which restarts the 5-spawn spacing in CreateMonster.
    	if (type == TYPE.COIN) {

    		if (nCoinBubbles > 0)
    		nCoinBubbles --;

    		if (PlayerPrefs.GetInt("doublecoin") == 1) {
				manager.GALogEvent("Power Up Bubbles", "2Coins","",0);
				AddTokens(2);
			} else {
				manager.GALogEvent("Power Up Bubbles", "1Coin","",0);
				AddTokens(1);
			}
			
		} else {

			lastGivenPowerUp = nTotalMonsters;

			if (nPowerUps > 0)
				nPowerUps --;

			var currentLvl =  PlayerPrefs.GetInt("UpgradeLvl"+(int)type);
			manager.GALogEvent("Power Up Bubbles", upgrades.upgradeNames[(int)type-5],"level "+currentLvl,currentLvl);
			
			
			// The queued end of the previous effect is cancelled and that effect is undone before
			// the new one starts, so only one effect runs at a time.
			CancelInvoke("CancelPowerUp");
			
			
			
			currentPowerUp = type;
			
			CancelAllPowerUps();
			
			iTween.Stop(powerUpTimeBar);
			
			switch(type) {
				case TYPE.SLOWMO:
					
					AudioSource.PlayClipAtPoint(slowDownSound, Vector3.zero,SFX_VOLUME);

					// Halves game speed. The end is measured in scaled time by Invoke, so at level
					// 3 it is (3+1)*0.5 = 2 game seconds, about 4 real seconds. At level 0 no end
					// is scheduled here.
					Time.timeScale = 0.5f;
					if (GameObject.FindGameObjectWithTag("Manager"))
						GameObject.FindGameObjectWithTag("Manager").SendMessage("PitchDown");
	
					
					for (var i = 0; i < monsters.Length; i++) {
						if (monsters[i] != null) {
							monsters[i].SendMessage("DesaturatedFun");
						}
					}
					
					if (currentLvl > 0) {
						Invoke("CancelPowerUp",(currentLvl+1)*0.5f);

						bg.renderer.material.mainTexture = bgTextures[0];
						powerUpTimeBar.SetActive(true);
						var slowmoScale = powerUpTimeBar.transform.localScale;
						slowmoScale.x = 1f;
						powerUpTimeBar.transform.localScale = slowmoScale;
						iTween.ScaleTo(powerUpTimeBar, iTween.Hash("x", 0f, "time", (currentLvl+1)*0.5f,"delay",0.01f,"easetype", "linear"));
					}

					break;
					
				case TYPE.FRENZY:
					

					
					for (var i = 0; i < monsters.Length; i++) {
						if (monsters[i] != null) {
							monsters[i].SendMessage("GreyFun");
						}
					}

					if (GameObject.FindGameObjectWithTag("Manager"))
						GameObject.FindGameObjectWithTag("Manager").SendMessage("PitchUp");
					
					UpdateFunsDancingSpeed();
					
					// Lasts level + 1 seconds, so level 2 gives 3 seconds. The time bar drains
					// over the same span.
					Invoke("CancelPowerUp",(currentLvl+1)*1);
					bg.renderer.material.mainTexture = bgTextures[0];
					powerUpTimeBar.SetActive(true);


					var frenzyScale = powerUpTimeBar.transform.localScale;
					frenzyScale.x = 1f;
					powerUpTimeBar.transform.localScale = frenzyScale;
					iTween.ScaleTo(powerUpTimeBar, iTween.Hash("x", 0f, "time", (currentLvl+1)*1f,"delay",0.01f,"easetype", "linear"));
					
					break;
					
				case TYPE.ICE:
					AudioSource.PlayClipAtPoint(freezeSound, Vector3.zero,SFX_VOLUME);
		
					// Places the ice 1 unit toward negative z from the bubble, then ends the
					// effect at once, so ICE leaves no lasting state here.
					Instantiate(icePrefab, pos - new Vector3(0,0,1), Quaternion.EulerAngles(0,0,0));
	  				
					CancelPowerUp();
					
					break;
				case TYPE.PIN:
					
					for (var i = 0; i < monsters.Length; i++) {
						if (monsters[i] != null) {
							monsters[i].SendMessage("PinFun");
						}
	  				}
					
					// PIN and RAY use a fixed 5-second window regardless of level; RayPowerUp can
					// end RAY sooner.
					Invoke("CancelPowerUp",5);
					
					bg.renderer.material.mainTexture = bgTextures[0];
					powerUpTimeBar.SetActive(true);
					
					var pinScale = powerUpTimeBar.transform.localScale;
					pinScale.x = 1f;
					powerUpTimeBar.transform.localScale = pinScale;
					iTween.ScaleTo(powerUpTimeBar, iTween.Hash("x", 0f, "time", 5,"delay",0.01f,"easetype", "linear"));
					
					break;
				case TYPE.RAY:
					
					powerUpTimeBar.SetActive(true);
					
					var rayScale = powerUpTimeBar.transform.localScale;
					rayScale.x = 1f;
					powerUpTimeBar.transform.localScale = rayScale;
					iTween.ScaleTo(powerUpTimeBar, iTween.Hash("x", 0f, "time", 5,"delay",0.01f,"easetype", "linear"));
					
	  				Invoke("CancelPowerUp",5);
					break;
			}
			
		} // m diferente de moeda
    	
    } // fim ActivatePoweUp
    
    /// <summary>
    /// Undoes all effects, plays the speed-up sound when SLOWMO ends, and clears currentPowerUp.
    /// </summary>
    public virtual void CancelPowerUp() {
    	CancelAllPowerUps();
    	
    	switch(currentPowerUp) {
				case TYPE.FRENZY:
					
					break;
				case TYPE.SLOWMO:
					AudioSource.PlayClipAtPoint(slowUpSound, Vector3.zero,SFX_VOLUME);
 					break;
			}
			
			currentPowerUp = TYPE.NONE;
 
    }
    
    public virtual void HideWhiteBG() {
    	whiteBG.renderer.enabled = false;
    }
    
    /// <summary>
    /// Flashes the screen white, then strikes monsters of type t other than thisFun, up to the RAY
    /// upgrade level, in the order of the monsters array. At level 2 with four matches, the first
    /// two are hit. It then ends the power-up and empties the time bar.
    /// </summary>
    public virtual void RayPowerUp(TYPE t, GameObject thisFun) {
    	
    	whiteBG.renderer.enabled = true;
    	var whiteColor = whiteBG.renderer.material.color;
    	whiteColor.a = 1f;
    	whiteBG.renderer.material.color = whiteColor;
    	iTween.FadeTo(whiteBG,iTween.Hash("alpha",0f,"time",0.2f,"oncompletetarget",gameObject, "oncomplete","HideWhiteBG"));

    	var upgradeLvl = PlayerPrefs.GetInt("UpgradeLvl"+(int)TYPE.RAY);
    	
    	int k = 0;
    	
    	for (int i = 0; i < monsters.Length; i++) {
    		
			if (monsters[i] != null && monsters[i] != thisFun) {
				

				var m = monsters[i].GetComponent("Monster") as Monster;
				if (m.type == t) {
				 if (k < upgradeLvl) {
				 	k++;
				 	m.ThunderFun();
				 }
				}
			}
			
		}
		
				
		
		CancelInvoke("CancelPowerUp");
		CancelPowerUp();
		
		
		 powerUpTimeBar.SetActive(false);
	  var barScale = powerUpTimeBar.transform.localScale;
	  barScale.x = 0f;
	  powerUpTimeBar.transform.localScale = barScale;
	  
		
		
	}
    
    /// <summary>
    /// Shared reset for every effect: background (only once the game has started), music pitch,
    /// time scale 1, and each monster's original look. It does not change currentPowerUp.
    /// </summary>
    public virtual void CancelAllPowerUps() {
    	if (gameStarted)
			bg.renderer.material.mainTexture = bgTextures[3];
			
		if (GameObject.FindGameObjectWithTag("Manager"))
			GameObject.FindGameObjectWithTag("Manager").SendMessage("iTweenPitchNormal");
		
		Time.timeScale = 1f;
    		for (int i = 0; i < monsters.Length; i++) {
			if (monsters[i] != null) {
				monsters[i].SendMessage("RestoreOriginalFun");
			}
		}
		
		UpdateFunsDancingSpeed();
    }
    
   	/// <summary>
   	/// Adds coins, refreshes the badge, saves the balance, and updates both coin labels.
   	/// </summary>
   	public virtual void AddTokens(int newTokens) {
   		
   		nTokens += newTokens;

   		CheckIfCanAfford();
		PlayerPrefs.SetInt("nTokens",nTokens);

   		
   		nTokensTxt.text = nTokens.ToString();

   		nTokensInUpgradePanelTxt.text =   nTokens.ToString("000");

   	}
    	
    public virtual void Restart() {
    
       	// Reloads the current scene, which starts a new run through Start.
       	Application.LoadLevel(Application.loadedLevel);
    	    
    }
    

    public virtual void Prize() {
    }



	/// <summary>
	/// Desktops never count as tablets. Otherwise the screen diagonal is worked out from dpi;
	/// 1080x1920 at 440 dpi gives about 2.45 by 4.36 inches, a diagonal near 5.0, which counts as a
	/// tablet.
	/// </summary>
	public virtual bool IsTablet() {
		
		if (SystemInfo.deviceType == DeviceType.Desktop) {
			return false;
		} else {
			
			
			var screenWidthInInches = Screen.width / Screen.dpi;
			var screenHeightInInches = Screen.height / Screen.dpi;
			
			var screenDiagonalInInches = Mathf.Sqrt(Mathf.Pow(screenWidthInInches, 2) + Mathf.Pow(screenHeightInInches, 2));
			
			// a tablet must have a diagonal of at least 4.5 inches //
			if (screenDiagonalInInches >= 4.5f) {
				print(" ------ > IsTablet");
				return true;
			} else {
				print(" ------ > Is Smart Phone");
				return false;
			}
		}
	}

	public virtual void HideVideoBtn() {
		gameOverOffersBtns[1].SetActive(false);
	}

	/// <summary>
	/// Shows how many upgrades the player can buy now. That is the balance divided by COST_COINS,
	/// capped by the levels still available: 40 minus the saved levels of types 5, 6, 8, 9 and 0,
	/// with type 7 skipped. For example, 230 coins at 50 each allows 4, but if the levels sum to 38
	/// the badge shows 2. A result of 0 hides the badge.
	/// </summary>
	public virtual void CheckIfCanAfford() {
		print(">>>>> CheckIfCanAfford");
		
		var nCanBuy = 0;

		var maxUpgradesIndex = 40;

		nCanBuy = nTokens / COST_COINS;


		for (int upgradeType = 5; upgradeType <= 9; upgradeType++) {
			
			if (upgradeType - 5 != 2){
				var lvl = PlayerPrefs.GetInt("UpgradeLvl" + upgradeType);
				
				maxUpgradesIndex -= lvl;
				

			}
	
		}

		maxUpgradesIndex -= PlayerPrefs.GetInt("UpgradeLvl0");


		print("nCanBuy = "+maxUpgradesIndex);

		if ( nCanBuy > maxUpgradesIndex) {
				nCanBuy = maxUpgradesIndex;
		}
		
		
		if (nCanBuy == 0) {
			alertCircle.SetActive(false);
		} else{
			alertNumber.text = nCanBuy.ToString();
			alertCircle.SetActive(true);
		}
	}

	/// <summary>
	/// Desaturates every monster except the one passed in, then slows time and lowers the music
	/// pitch for the end-of-round effect.
	/// </summary>
	public virtual void GameOverFeedback(GameObject monster, float timeScale) {
		for (int i = 0; i < monsters.Length; i++) {
			if (monsters[i] != null && monsters[i] != monster) {
				monsters[i].SendMessage("DesaturatedFunGameOver");
			}
		}
		
		Time.timeScale = timeScale;
		if (GameObject.FindGameObjectWithTag("Manager"))
			GameObject.FindGameObjectWithTag("Manager").SendMessage("PitchDownGameOver");
	}
	


	/// <summary>
	/// Removes every monster and resets the bubble counts, clears gameOver and queues spawning
	/// after 1 second. interval is not reset, so the spawn speed carries over. Setting revived
	/// blocks a second revive offer and the tutorial background changes.
	/// </summary>
	public virtual void Revive(int id) {

		manager.googleAnalytics.LogScreen("Game Revived");

		revived = true;
		bg.renderer.material.mainTexture = bgTextures[3];

		blackBG.renderer.enabled = false;
    	blackBG.collider2D.enabled = false;
		blackBG2.collider.enabled = false;

		// Detaching the angel lets it fly toward z -30 in world space while growing and fading.
		reviveAngel[id].transform.parent = null;

		iTween.MoveTo(reviveAngel[id], iTween.Hash("position",  new Vector3(0, 0f, -30f), "time", 1f,"easetype","easeInQuad"));
		iTween.ScaleTo(reviveAngel[id], iTween.Hash("scale",  new Vector3(25f, 25f, 25f), "time", 1f,"easetype","easeInQuad"));
		iTween.FadeTo(reviveAngel[id], iTween.Hash("alpha",  0f, "time", 1f,"easetype","easeInQuad"));

		AudioSource.PlayClipAtPoint(audioRevive, Vector3.zero);
		



		for (int i = 0; i < monsters.Length; i++) {
			if (monsters[i]!= null) {
				
				nMonsters --;
				Destroy(monsters[i].gameObject);
				monsters[i] = null;

			}
		}
		nPowerUps = 0;
		nCoinBubbles = 0;

		gameOver = false;
		canRestart = false;


		
		iTween.ScaleTo(gameOverTxt, iTween.Hash("scale", new Vector3(0f,0f,0f), "time", 0.2f,"easetype", "easeInQuad", "oncompletetarget",gameObject));
		
		

		Invoke("CreateMonster",1);

	}




	public virtual void PigBankPurchased() {
		upgrades.SelectButton(TYPE.PIG);
	}

	public virtual void RevivePurchased() {
		upgrades.RequestRevive();
	}

	public virtual void RevivePurchasedWithCoins() {
		
		// A revive costs 250 coins. Without enough coins, the not-enough-coins panel slides in
		// with button 0 and no coin count.
		if (nTokens >= 250) {
			manager.GALogEvent("GameOver Offer Click","RevivePurchasedWithCoins","",0);
			
			RemoveCoins(250);
			
			Revive(0);
			
		} else {
			manager.GALogEvent("GameOver Offer Click","Revive Not Enough Coins","",0);
			
			
			iTween.MoveTo(panelNotEnoughCoins.gameObject, iTween.Hash("y", 0.0f,"time", 0.5f,"easetype", "easeOutQuad","islocal",true));
			
			panelNotEnoughCoinsBtns[0].SetActive(true);
			panelNotEnoughCoinsBtns[1].SetActive(false);

			panelNotEnoughCoins_nCoins.SetActive(false);
		}

	}
	
	public virtual void CoinPackPurchased() {

		upgrades.SelectButton(TYPE.COIN);
	}

	public virtual void CoinPackPurchased2() {
		upgrades.Resquest1000CoinsForRevive();
	}



	public virtual void UnselectFun() {
		if (currentMonster != null )
		currentMonster.UnselectFun();
	}

	/// <summary>
	/// Slides in the same panel, this time with button 1 and the current coin count in place of its
	/// message text.
	/// </summary>
	public virtual void ShowReviveBtnPanel() {

			iTween.MoveTo(panelNotEnoughCoins.gameObject, iTween.Hash("y", 0.0f,"time", 0.5f,"easetype", "easeOutQuad","islocal",true));
			
			panelNotEnoughCoinsBtns[1].SetActive(true);
			panelNotEnoughCoinsBtns[0].SetActive(false);

			panelNotEnoughCoins_nCoins.SetActive(true);
			panelNotEnoughCoinsText.gameObject.SetActive(false);

			panelNotEnoughCoins_nCoinsText.text = nTokens.ToString();

	}

	/// <summary>
	/// Slides the panel back down to its hidden local y of -14.
	/// </summary>
	public virtual void HideNotEnoughCoinsPanel() {
			iTween.MoveTo(panelNotEnoughCoins.gameObject, iTween.Hash("y", -14.0f,"time", 0.5f,"easetype", "easeInQuad","islocal",true));
	}

}
