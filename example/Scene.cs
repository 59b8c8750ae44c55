// The host's part of what Unity's scene files did: builds level 0 (splash) and level 1 (the game) in code,
// with every script placed and its inspector fields wired. Art and sounds are named blank placeholders.
using System;
using UnityEngine;

// The scene's click wiring, as a Unity UI button's onClick: runs its action when tapped.
public class Click : MonoBehaviour
{
	/// <summary>
	/// Has no default and is called without a check, so it must be set before the first tap;
	/// Clicked assigns it right after adding the component.
	/// </summary>
	public Action action;
	/// <summary>
	/// In this host, Player.Frame sends this message to the pressed object on release, after
	/// OnMouseUp.
	/// </summary>
	void OnMouseUpAsButton() { action(); }
}

/// <summary>
/// Static builder for both levels. The game and translations fields carry state from Level1 into
/// the helpers, so Level1 must assign them, and fill game.funSprites, before it calls Fun or
/// UpgradesPanel.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Indexed by upgrade index i. The row order {5, 0, 1, 3, 4} used below never includes 2
	/// ("ice"), so slot 2 of every per-upgrade array in an Upgrades panel stays null.
	/// </summary>
	static readonly string[] upgradeIds = { "slowmo", "frenzy", "ice", "pin", "ray", "luck" };
	/// <summary>
	/// Set by Level1 and read by Fun and UpgradesPanel; a call before Level1 assigns it would wire
	/// null into every script.
	/// </summary>
	static Game game;
	static Translations translations;

	/// <summary>
	/// Level 0 is a single root object carrying the Skip script.
	/// </summary>
	public static void Splash()
	{
		Obj("Skip", null).AddComponent<Skip>();
	}

	/// <summary>
	/// The new object enters the scene on construction. SetParent with keepWorld false keeps the
	/// given x, y, z as coordinates local to the parent. For a root object, local and world are the
	/// same.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The Renderer makes the object drawable. Callers later toggle go.renderer.enabled or set its
	/// material texture, so every Quad must keep it.
	/// </summary>
	static GameObject Quad(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// The 3D BoxCollider is what Unity needs before OnMouse messages reach the object.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject go = Quad(name, parent, x, y, z);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// Built on Quad so the label has a Renderer that can be switched off, as the gift texts are in
	/// Level1. A z of -0.1 puts it just in front of its parent, nearer the camera at z -10.
	/// </summary>
	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		GameObject go = Quad(name, parent, x, y, -0.1f);
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Returns the Click so a caller can keep it. Level1 only needs the side effect.
	/// </summary>
	static Click Clicked(GameObject go, Action action)
	{
		Click c = go.AddComponent<Click>();
		c.action = action;
		return c;
	}

	/// <summary>
	/// Makes n blank assets named name0 to name(n-1). For example, Named&lt;Sprite&gt;("fun", 4)
	/// gives fun0, fun1, fun2, fun3.
	/// </summary>
	static T[] Named<T>(string name, int n) where T : UnityEngine.Object, new()
	{
		var all = new T[n];
		for (int i = 0; i < n; i++) all[i] = new T { name = name + i };
		return all;
	}

	/// <summary>
	/// Always returns 8 entries, the same count as lang.flags and translations.funObjPosX. Each
	/// entry holds n zero vectors, one per label, so Sizes(4) gives 8 arrays of 4 Vector3.zero.
	/// </summary>
	static TranslationsSizesClass[] Sizes(int n)
	{
		var all = new TranslationsSizesClass[8];
		for (int i = 0; i < 8; i++) all[i] = new TranslationsSizesClass { size = new Vector3[n] };
		return all;
	}

	/// <summary>
	/// Builds a template for a fun or power-up of the given type, linked to the shared game.
	/// </summary>
	static Monster Fun(string name, TYPE type)
	{
		GameObject go = Obj(name, null, 0, 0, -1);
		// Relies on the four direction types coming no later than RIGHT in TYPE. Every later type
		// is tagged PowerUp.
		go.tag = type <= TYPE.RIGHT ? "Monster" : "PowerUp";
		// The host's physics only pairs boxes when at least one has a Rigidbody2D. The Off borders
		// have none, so this body is what lets a fun and a border meet.
		go.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
		go.AddComponent<Rigidbody2D>();
		Monster m = go.AddComponent<Monster>();
		m.game = game;
		m.type = type;
		m.spr = Obj("spr", go);
		m.spr.transform.localScale = Vector3.one * 0.7569286f;
		GameObject sprite = Obj("sprite", m.spr);
		m.spriteRenderer = sprite.AddComponent<SpriteRenderer>();
		m.animator = sprite.AddComponent<Animator>();
		// The animator is added but starts disabled; nothing here turns it on.
		m.animator.enabled = false;
		if (type <= TYPE.RIGHT)
		{
			// The index is (int)type - 1 into a four-entry array, so the direction types must map
			// to 1 to 4.
			m.spriteRenderer.sprite = game.funSprites[(int)type - 1];
			m.eyesClosed = Quad("eyesClosed", m.spr);
			m.eyesClosed.SetActive(false);
		}
		else m.spr2 = Quad("bubble", m.spr);
		if (type == TYPE.COIN)
		{
			GameObject coin = Quad("coinValue", m.spr);
			// The coin's value text starts hidden.
			coin.renderer.enabled = false;
			m.coinValue = coin.AddComponent<SpriteText>();
		}
		// This must stay the last step. Prefab removes the object and the children it has now from
		// the scene, so a child added afterwards would stay live in the scene.
		Player.Prefab(go);
		return m;
	}

	/// <summary>
	/// A particle template, taken out of the scene like the funs; copies come from Instantiate.
	/// </summary>
	static GameObject Particles(string name)
	{
		GameObject go = Obj(name, null);
		go.AddComponent<ParticleSystem>();
		Player.Prefab(go);
		return go;
	}

	// One row of an upgrades panel for upgrade index i (TYPE - 5, luck is 5): icon, bar, texts, buy or +/- buttons.
	static void UpgradeRow(Upgrades u, GameObject list, int i, TYPE type, float y, bool cheat, TextMesh[] buyLabels)
	{
		// For example, i = 0 gives "up.slowmo", or "cheat.slowmo" on the cheat panel.
		string id = (cheat ? "cheat." : "up.") + upgradeIds[i];
		// Cheat rows are bare objects. Normal rows are quads named up.item.<id>, so they can be
		// drawn and clicked.
		GameObject row = cheat ? Obj(id + ".row", list, 0, y) : Quad("up.item." + upgradeIds[i], list, 0, y);
		// Each of these fills slot i, not the row's display position.
		u.funs[i] = Quad(id + ".icon", row, -2.5f, 0);
		u.barSpriteRenderers[i] = Obj(id + ".bar", row, 0, -0.4f).AddComponent<SpriteRenderer>();
		u.upgradeLvlTxt[i] = Text(id + ".level", row, -0.5f, 0.3f);
		u.coinsCostTxt[i] = Text(id + ".cost", row, 2.5f, 0.4f);
		GameObject info = Obj(id + ".info", row, 0, -1.2f);
		u.upgradeNextLvlTxt[i] = Text(id + ".next", info, 0, 0);
		// On the cheat panel this button is the plus, named id + "+". Only the minus below sets
		// isPlus false.
		BtnUpgrade buy = Button(cheat ? id + "+" : id, row, 2.5f, -0.2f).AddComponent<BtnUpgrade>();
		buy.upgrades = u;
		buy.funType = type;
		u.buyBtns[i] = buy.gameObject;
		if (cheat)
		{
			BtnUpgrade minus = Button(id + "-", row, 1.5f, -0.2f).AddComponent<BtnUpgrade>();
			minus.upgrades = u;
			minus.funType = type;
			minus.isPlus = false;
			// Cheat rows end here: no buy label, no collider and no OpenUpgradeItem, and their
			// info stays visible.
			return;
		}
		// Stored at slot i; UpgradesPanel copies it into display order afterwards.
		buyLabels[i] = Text(id + ".buy", buy.gameObject, 0, 0, "buy");
		// The details stay hidden until OpenUpgradeItem opens the row.
		info.SetActive(false);
		// At 1.6 high, the collider is shorter than the 1.7 row step, so neighbouring rows never
		// overlap.
		row.AddComponent<BoxCollider2D>().size = new Vector2(7, 1.6f);
		OpenUpgradeItem item = row.AddComponent<OpenUpgradeItem>();
		item.upgrades = u;
		// Gives the row's display position. For example, i = 5 gives 0, i = 0 gives 1, and i = 3
		// gives 3. This array must match rows in UpgradesPanel, or IndexOf returns -1 and the next
		// line indexes items[-1].
		item.id = Array.IndexOf(new[] { 5, 0, 1, 3, 4 }, i);
		item.openedPanel = info;
		u.items[item.id] = item;
	}

	/// <summary>
	/// Builds either the real upgrades panel or the cheat panel. When cheat is true, labels may be
	/// null and is never touched.
	/// </summary>
	static Upgrades UpgradesPanel(string name, bool cheat, TextMesh[] labels)
	{
		// The normal panel sits at y -14, the same place as the options, shop and not-enough-coins
		// panels. The cheat panel is centred at z -7 and hidden by a zero scale below.
		GameObject panel = Obj(name, null, 0, cheat ? 0 : -14, cheat ? -7 : -6);
		Upgrades u = panel.AddComponent<Upgrades>();
		u.isCheatCode = cheat;
		u.game = game;
		u.upgradeNames = new[] { "SlowMo", "Frenzy", "Ice", "Pin", "Ray" };
		u.barSprites = Named<Sprite>("bar", 9);
		// Six slots, one per upgradeIds entry.
		u.funs = new GameObject[6];
		u.barSpriteRenderers = new SpriteRenderer[6];
		u.buyBtns = new GameObject[6];
		u.upgradeLvlTxt = new TextMesh[6];
		u.upgradeNextLvlTxt = new TextMesh[6];
		u.coinsCostTxt = new TextMesh[6];
		// The cheat panel needs no slots, because its rows return before adding an
		// OpenUpgradeItem.
		u.items = new OpenUpgradeItem[cheat ? 0 : 5];
		u.iconTextures = new[] { new Texture { name = "coinsIcon" }, new Texture { name = "pigIcon" } };
		BtnUpgrade back = Button(cheat ? "cheat.back" : "up.back", panel, 2.8f, 5.5f).AddComponent<BtnUpgrade>();
		back.upgrades = u;
		back.isBack = true;
		// Cheat rows hang straight off the panel. Normal rows go into a draggable list with its
		// own scroll bar.
		GameObject list = panel;
		if (cheat) panel.transform.localScale = Vector3.zero;
		else
		{
			list = Obj("upList", panel, 0, -3.68862f, -0.5f);
			list.AddComponent<BoxCollider>();
			u.clickAndDrag = list.AddComponent<ClickAndDrag>();
			u.clickAndDrag.bar = Quad("upBar", panel, 3.5f, 0.71f);
		}
		var buyLabels = new TextMesh[6];
		// Paired by position with rows. For example, row 0 is upgrade 5 ("luck") with TYPE.NONE,
		// and row 3 is upgrade 3 ("pin") with TYPE.PIN.
		TYPE[] types = { TYPE.NONE, TYPE.SLOWMO, TYPE.FRENZY, TYPE.PIN, TYPE.RAY };
		int[] rows = { 5, 0, 1, 3, 4 };
		// Rows step down by 1.7. The normal panel puts them at 8.2, 6.5, 4.8, 3.1 and 1.4; the
		// cheat panel at 4.5, 2.8, 1.1, -0.6 and -2.3.
		float top = cheat ? 4.5f : 8.2f;
		for (int r = 0; r < 5; r++) UpgradeRow(u, list, rows[r], types[r], top - 1.7f * r, cheat, buyLabels);
		// The cheat panel must return here, since labels is null for it.
		if (cheat) return u;
		labels[0] = Text("upTitle", panel, 0, 5.5f);
		// Fills labels 1 to 5 in display order. For example, labels[1] is the luck row's buy
		// label.
		for (int r = 0; r < 5; r++) labels[r + 1] = buyLabels[rows[r]];
		// top - 8.5 gives -0.3, one 1.7 step below the last upgrade row. The pig row at top - 10.2
		// comes one step further down.
		GameObject coins = Obj("up.coins.row", list, 0, top - 8.5f);
		BtnUpgrade coinsBuy = Button("up.coins", coins, 2.5f, 0).AddComponent<BtnUpgrade>();
		coinsBuy.upgrades = u;
		coinsBuy.funType = TYPE.COIN;
		labels[6] = Text("up.coins.buy", coinsBuy.gameObject, 0, 0);
		labels[8] = Text("up.coins.title", coins, -0.5f, 0.3f);
		labels[9] = Text("up.coins.amount", coins, -0.5f, -0.3f);
		GameObject pig = Obj("up.pig.row", list, 0, top - 10.2f);
		BtnUpgrade pigBuy = Button("up.pig", pig, 2.5f, 0).AddComponent<BtnUpgrade>();
		pigBuy.upgrades = u;
		pigBuy.funType = TYPE.PIG;
		u.btnPig = pigBuy.gameObject;
		labels[7] = Text("up.pig.buy", pigBuy.gameObject, 0, 0);
		labels[10] = Text("up.pig.title", pig, -0.5f, 0.3f);
		labels[11] = Text("up.pig.text", pig, -0.5f, -0.1f);
		labels[12] = Text("up.pig.more", pig, -0.5f, -0.5f);
		u.videoAdsCounterTxt = Text("up.pig.ads", pig, -0.5f, -0.8f);
		labels[13] = Text("up.pig.owned", pig, 2.5f, 0);
		// The owned label doubles as the purchased marker and starts hidden.
		u.pigPurchased = labels[13].gameObject;
		u.pigPurchased.SetActive(false);
		// Only the normal panel reaches this, so game.nTokensInUpgradePanelTxt always points at
		// its counter.
		game.nTokensInUpgradePanelTxt = Text("up.coinsCount", panel, -1.5f, 5.5f, "000");
		u.coinsObj = Quad("up.coinsIcon", panel, -2.5f, 5.5f);
		return u;
	}

	/// <summary>
	/// Builds the game level. The order matters: game and translations first, placeholder assets
	/// before Fun, and each panel before the buttons that point at it.
	/// </summary>
	public static void Level1()
	{
		GameObject cameraGo = Obj("Main Camera", null, 0, 0, -10);
		cameraGo.tag = "MainCamera";
		Camera cam = cameraGo.AddComponent<Camera>();
		cameraGo.AddComponent<FPS>();

		GameObject gameGo = Obj("Game", null);
		gameGo.tag = "Game";
		game = gameGo.AddComponent<Game>();
		translations = Obj("Translations", null).AddComponent<Translations>();
		translations.game = game;
		game.translations = translations;

		// All art and sounds here are blank named placeholders made by Named.
		game.bgTextures = Named<Texture>("bg", 4);
		game.funSprites = Named<Sprite>("fun", 4);
		game.funSpritesDes = Named<Sprite>("funDesaturated", 4);
		game.funSpritesPin = Named<Sprite>("funPin", 4);
		game.funSpritesDesGameOver = Named<Sprite>("funGameOver", 4);
		game.funDustSprite = new Sprite { name = "funDust" };
		game.sounds = Named<AudioClip>("select", 1);
		game.soundsWee = Named<AudioClip>("wee", 1);
		game.soundsPop = Named<AudioClip>("pop", 1);
		game.soundsDrops = Named<AudioClip>("drop", 1);
		game.fireworksSounds = Named<AudioClip>("fireworks", 2);
		game.explosionSounds = Named<AudioClip>("explosion", 1);
		game.raySounds = Named<AudioClip>("ray", 1);
		game.soundNo = new AudioClip { name = "no" };
		// One scale for each of the six power-up templates built below.
		game.powerUpScales = new Vector3[6];
		for (int i = 0; i < 6; i++) game.powerUpScales[i] = Vector3.one * 0.8f;
		// Room for 25 board slots; the tutorial fills the first four.
		game.monsters = new GameObject[25];
		game.lastPowerUpUpgraded = new int[10];
		game.lastPowerUpUpgradedRandom = new int[10];
		game.purchasedPowerUps = new int[10];

		GameObject managerGo = Obj("Manager", null);
		managerGo.tag = "Manager";
		Manager manager = managerGo.AddComponent<Manager>();
		manager.googleAnalytics = managerGo.AddComponent<GoogleAnalyticsV3>();
		managerGo.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		manager.filterLow = managerGo.AddComponent<AudioLowPassFilter>();
		manager.filterHigh = managerGo.AddComponent<AudioHighPassFilter>();
		// The manager becomes a template held in game.managerPrefab rather than a live object.
		Player.Prefab(managerGo);
		game.managerPrefab = managerGo;

		// The order LEFT, UP, DOWN, RIGHT matches the cells array below, index for index.
		game.monstersPrefabs = new[] { Fun("FunLeft", TYPE.LEFT), Fun("FunUp", TYPE.UP), Fun("FunDown", TYPE.DOWN), Fun("FunRight", TYPE.RIGHT) };
		game.powerUpPrefabs = new[] { Fun("SlowMo", TYPE.SLOWMO), Fun("Frenzy", TYPE.FRENZY), Fun("Ice", TYPE.ICE), Fun("Pin", TYPE.PIN), Fun("Ray", TYPE.RAY), Fun("Coin", TYPE.COIN) };
		GameObject fireworks = Particles("Fireworks");
		// All five slots share one fireworks template.
		game.fireworksParticle = new[] { fireworks, fireworks, fireworks, fireworks, fireworks };
		game.explosionParticle = Particles("Explosion");
		game.rayParticle = Particles("RayParticle");
		game.killParticle = Particles("Kill");
		game.popParticle = Particles("Pop");
		game.lvlUpParticles = Particles("LevelUpParticles");
		game.icePrefab = Particles("IceBlock");

		// Level 1 starts with one fun of each direction on the board for the tutorial.
		float cell = 1.497422f;
		// In order: left, up, down and right of the centre, each one cell away, at the funs' z of
		// -1.
		Vector3[] cells = { new Vector3(-cell, 0, -1), new Vector3(0, cell, -1), new Vector3(0, -cell, -1), new Vector3(cell, 0, -1) };
		for (int i = 0; i < 4; i++)
		{
			// In this host, Instantiate given a component returns the clone's matching component,
			// so the cast holds. The clone is a live scene object.
			Monster m = (Monster)UnityEngine.Object.Instantiate(game.monstersPrefabs[i], cells[i], Quaternion.identity);
			// Names each clone after TYPE value i + 1.
			m.gameObject.name = ((TYPE)(i + 1)).ToString();
			m.onTheBoard = true;
			game.monsters[i] = m.gameObject;
		}
		// Must match the number of slots filled above.
		game.nMonsters = 4;
		string[] offs = { "OffUp", "OffDown", "OffLeft", "OffRight" };
		for (int i = 0; i < 4; i++)
		{
			// i = 0 is OffUp at (0, 4.6), 1 is OffDown at (0, -4.6), 2 is OffLeft at (-4.6, 0) and
			// 3 is OffRight at (4.6, 0).
			GameObject off = Obj(offs[i], null, i < 2 ? 0 : i == 2 ? -4.6f : 4.6f, i == 0 ? 4.6f : i == 1 ? -4.6f : 0);
			off.tag = offs[i];
			// The top and bottom borders are 9 wide and 1 high; the side borders are 1 wide and 9
			// high.
			off.AddComponent<BoxCollider2D>().size = i < 2 ? new Vector2(9, 1) : new Vector2(1, 9);
		}

		// At z 10 the background lies behind everything else.
		game.bg = Quad("bg", null, 0, 0, 10);
		game.bg.renderer.material.mainTexture = game.bgTextures[0];
		game.animageBGScript = game.bg.AddComponent<animateBG>();
		game.hand = Quad("hand", null, 0, -0.4772706f, -3);
		game.hand.renderer.enabled = false;
		// The 20 by 20 box covers the view once enabled; both it and the renderer start off.
		game.blackBG = Quad("blackBG", null, 0, 0, 3);
		game.blackBG.renderer.enabled = false;
		BoxCollider2D blackBox = game.blackBG.AddComponent<BoxCollider2D>();
		blackBox.size = new Vector2(20, 20);
		blackBox.enabled = false;
		game.blackBG2 = Obj("blackBG2", null, 0, 0, 3);
		game.blackBG2.AddComponent<BoxCollider>().enabled = false;
		// At z -8 this layer is in front of nearly everything, so it starts hidden.
		game.whiteBG = Quad("whiteBG", null, 0, 0, -8);
		game.whiteBG.renderer.enabled = false;
		game.confetiParticles = new[] { Obj("confetti0", null).AddComponent<ParticleSystem>(), Obj("confetti1", null).AddComponent<ParticleSystem>() };

		// Top bar: score, best, level and XP, the upgrades, shop and options buttons.
		var labels = new TextMesh[4];
		game.barraMenu = Obj("barraMenu", null, 0, 5.6f, -1);
		labels[0] = Text("scoreStr", game.barraMenu, -2.6f, 0.3f);
		game.scoreStrTxt = labels[0];
		game.scoreTxt = Text("score", game.barraMenu, -2.6f, -0.3f, "0");
		labels[1] = Text("bestStr", game.barraMenu, -1.5f, 0.3f);
		game.bestScoreTxt = Text("best", game.barraMenu, -1.5f, -0.3f);
		game.lvlTxt = Text("level", game.barraMenu, 0, 0.4f);
		game.xpBar = Quad("xpBar", game.barraMenu, 0, 0);
		game.xpTxt = Text("xp", game.barraMenu, 0, -0.4f);
		game.BarraBtn = Button("upgrades", game.barraMenu, 1.2f, 0);
		labels[3] = Text("upgradesLabel", game.BarraBtn, 0, -0.4f);
		// At relative z -0.2 it sits in front of the button's own label at -0.1.
		game.alertCircle = Quad("alert", game.BarraBtn, 0.3f, 0.3f, -0.2f);
		game.alertNumber = Text("alertNumber", game.alertCircle, 0, 0);
		game.shopBtn = Button("shop", game.barraMenu, 2.2f, 0);
		game.shopBtn.renderer.material.mainTexture = new Texture { name = "coinIcon" };
		game.nTokensTxt = Text("coins", game.shopBtn, 0, -0.4f);
		game.optionBtn = Button("options", game.barraMenu, 3.2f, 0);
		AlignObject align = game.optionBtn.AddComponent<AlignObject>();
		align.pos = POS.RIGHT;
		align.offset = -0.45f;
		game.powerUpTimeBar = Quad("powerUpBar", game.barraMenu, 0, -0.9f);
		game.powerUpTimeBar.SetActive(false);
		Ratio ratio = cameraGo.AddComponent<Ratio>();
		// Equals, to rounding, five times cell (5 × 1.497422 ≈ 7.4871).
		ratio.boardSize = 7.487108f;
		ratio.menuBar = game.barraMenu;

		// The tutorial tip, its band, and the bottom bar.
		game.initialTip = Obj("tip", null, 15, -4.4f, -2);
		labels[2] = Text("tipText", game.initialTip, 0, 0);
		translations.funObj = Quad("tipFun", game.initialTip, -0.6f, 0);
		game.faixaPreta = Quad("faixaPreta", null, 0, -4.4f, -1.5f);
		game.barraMenuBaixo = Obj("barraMenuBaixo", null, 0, -5.9f, -1);
		game.tutorialText = Quad("tutorialText", game.barraMenuBaixo, 0, 1.2f);
		game.tutorialText.SetActive(false);
		BtnGiveCoins give = Button("givecoins", game.barraMenuBaixo, 3, 0).AddComponent<BtnGiveCoins>();
		give.game = game;
		PowerUp powerUp = Button("powerup", game.barraMenuBaixo, 0, 0).AddComponent<PowerUp>();
		powerUp.game = game;
		powerUp.type = POWERUPTYPE.SLOWMO;

		GameObject comboGroup = Obj("combo", null);
		game.comboTxt = Quad("comboLabel", comboGroup, 0, 0.3f).AddComponent<SpriteText>();
		game.comboTxt.text = "COMBO";
		game.comboTxt2 = Quad("comboCount", comboGroup, 0, -0.3f).AddComponent<SpriteText>();
		comboGroup.SetActive(false);

		// Game over: score and best, then the offers, the revive with its timer and the restart button.
		var labelsGameOver = new TextMesh[17];
		game.gameOverTxt = Obj("gameOver", null, 0, 2.5f, -2);
		// Hidden by a zero scale, not by SetActive.
		game.gameOverTxt.transform.localScale = Vector3.zero;
		labelsGameOver[0] = Text("scoreStrFinal", game.gameOverTxt, -1, 0.4f);
		game.scoreStrFinalTxt = labelsGameOver[0];
		game.scoreFinalTxt = Text("scoreFinal", game.gameOverTxt, -1, -0.4f);
		labelsGameOver[1] = Text("bestStrFinal", game.gameOverTxt, 1, 0.4f);
		game.bestScoreFinalTxt = Text("bestFinal", game.gameOverTxt, 1, -0.4f);
		game.bestScoreTag = Quad("bestTag", game.gameOverTxt, 1, 1);
		game.bestScoreTag.SetActive(false);
		game.gameOverOffersBtns = new GameObject[5];
		// Slots: 0 restart group, 1 video, 2 coins offer, 3 pig offer, 4 revive group.
		GameObject restartGroup = game.gameOverOffersBtns[0] = Obj("restartGroup", game.gameOverTxt, 0, -7.1f);
		BtnRevive restart = Button("restart", restartGroup, 0, 0).AddComponent<BtnRevive>();
		restart.id = "restart";
		game.btnRestart = restart.gameObject;
		labelsGameOver[2] = Text("restartLabel", game.btnRestart, 0, 0);
		// The video, coins and pig offers share one spot at y -4.9.
		GameObject video = game.gameOverOffersBtns[1] = Button("video", game.gameOverTxt, 0, -4.9f);
		BtnRevive videoOffer = video.AddComponent<BtnRevive>();
		videoOffer.id = "free";
		labelsGameOver[3] = Text("videoFree", video, 0, 0.6f);
		labelsGameOver[4] = Text("videoLabel", video, 0, 0.2f);
		game.freeCoinsTxt = Text("videoCoins", video, 0, -0.3f);
		GameObject coinsOffer = game.gameOverOffersBtns[2] = Button("coinsoffer", game.gameOverTxt, 0, -4.9f);
		BtnGameOverOfferGA coinsGA = coinsOffer.AddComponent<BtnGameOverOfferGA>();
		// The tracking event is sent before the purchase call.
		Clicked(coinsOffer, () => { coinsGA.SendGAEvent("Coins Pack"); game.CoinPackPurchased(); });
		labelsGameOver[5] = Text("coinsofferTitle", coinsOffer, 0, 0.3f);
		labelsGameOver[6] = Text("coinsofferAmount", coinsOffer, 0, -0.3f);
		GameObject pigOffer = game.gameOverOffersBtns[3] = Button("pigoffer", game.gameOverTxt, 0, -4.9f);
		BtnGameOverOfferGA pigGA = pigOffer.AddComponent<BtnGameOverOfferGA>();
		Clicked(pigOffer, () => { pigGA.SendGAEvent("Pig Bank"); game.PigBankPurchased(); });
		labelsGameOver[7] = Text("pigofferTitle", pigOffer, 0, 0.3f);
		labelsGameOver[8] = Text("pigofferText", pigOffer, 0, -0.3f);
		GameObject reviveGroup = game.gameOverOffersBtns[4] = Obj("reviveGroup", game.gameOverTxt, 0, -2.9f);
		game.reviveBtn = Quad("revive", reviveGroup, 0, 0);
		// The revive quad carries both a box and a sphere collider, and game keeps both.
		game.reviveBtnCollider1 = game.reviveBtn.AddComponent<BoxCollider>();
		game.reviveBtnCollider2 = game.reviveBtn.AddComponent<SphereCollider>();
		BtnGameOverOfferGA reviveGA = game.reviveBtn.AddComponent<BtnGameOverOfferGA>();
		Clicked(game.reviveBtn, () => { reviveGA.SendGAEvent("Revive"); game.RevivePurchasedWithCoins(); });
		labelsGameOver[9] = Text("reviveLabel", game.reviveBtn, 0, 0.2f);
		labelsGameOver[10] = Text("reviveText", game.reviveBtn, 0, -0.2f);
		game.reviveTimer = Quad("reviveTimer", reviveGroup, 0, -0.6f);
		game.reviveAngel = new[] { Quad("reviveAngel", reviveGroup, -1.5f, 0) };
		// Hides all five offers. Each slot must be set by now, or SetActive is called on null.
		foreach (GameObject offer in game.gameOverOffersBtns) offer.SetActive(false);

		// The not-enough-coins panel: buy 1000 coins, then revive with them.
		game.panelNotEnoughCoins = Obj("noCoins", null, 0, -14, -6);
		// One text is stored both as a game.over label slot and in game's own field.
		labelsGameOver[11] = game.panelNotEnoughCoinsText = Text("noCoinsText", game.panelNotEnoughCoins, 0, 2);
		GameObject buy = Button("nocoins.buy", game.panelNotEnoughCoins, 0, -1);
		Clicked(buy, game.CoinPackPurchased2);
		labelsGameOver[12] = Text("nocoins.buyTitle", buy, 0, 0.3f);
		labelsGameOver[13] = Text("nocoins.buyAmount", buy, 0, -0.3f);
		game.panelNotEnoughCoins_nCoins = Obj("noCoinsHave", game.panelNotEnoughCoins, 0, 1);
		labelsGameOver[14] = Text("noCoinsHaveLabel", game.panelNotEnoughCoins_nCoins, -0.8f, 0);
		game.panelNotEnoughCoins_nCoinsText = Text("noCoinsCount", game.panelNotEnoughCoins_nCoins, 0.8f, 0);
		GameObject reviveNow = Button("nocoins.revive", game.panelNotEnoughCoins, 0, -1);
		Clicked(reviveNow, game.RevivePurchasedWithCoins);
		labelsGameOver[15] = Text("nocoins.reviveLabel", reviveNow, 0, 0.2f);
		labelsGameOver[16] = Text("nocoins.reviveText", reviveNow, 0, -0.2f);
		// Ordered buy first, then revive.
		game.panelNotEnoughCoinsBtns = new[] { buy, reviveNow };
		reviveNow.SetActive(false);
		BtnBackOptions closeNoCoins = Button("nocoins.close", game.panelNotEnoughCoins, 2.8f, 3).AddComponent<BtnBackOptions>();
		closeNoCoins.optionsPanel = game.panelNotEnoughCoins;

		// The gift: level up, purchases and video rewards.
		GameObject giftHolder = Obj("giftHolder", null);
		BtnLevelUp gift = Quad("gift", giftHolder, 0, 0, -4).AddComponent<BtnLevelUp>();
		gift.renderer.enabled = false;
		gift.gameObject.AddComponent<BoxCollider2D>().enabled = false;
		gift.game = game;
		gift.bg = game.blackBG;
		gift.bg2 = game.blackBG2;
		// These texts are roots, not children of the gift.
		gift.text = Text("giftText", null, 0, 2.2f);
		gift.giftTxt = Text("giftAmount", null, 0, -2.2f);
		gift.youGotTxt = Text("giftYouGot", null, 0, 3);
		foreach (TextMesh t in new[] { gift.text, gift.giftTxt, gift.youGotTxt })
		{
			// Text already placed them at z -0.1, so each ends at z -5.1.
			t.transform.localPosition += new Vector3(0, 0, -5);
			t.renderer.enabled = false;
		}
		gift.iconTexture = new Texture { name = "videoCoinsIcon" };
		gift.group = Obj("giftGroup", null);
		gift.adDesc = Obj("adDesc", null, 0, -5, -5);
		gift.adDescTxt = new[] { Text("adDesc0", gift.adDesc, 0, 0.3f), Text("adDesc1", gift.adDesc, 0, -0.3f) };
		gift.bar20 = Obj("bar20", gift.adDesc, 0, -0.8f).AddComponent<SpriteRenderer>();
		// 21 sprites, bar20_0 to bar20_20.
		gift.barSprites = Named<Sprite>("bar20_", 21);
		gift.adDesc.SetActive(false);
		game.giftBtn = gift;
		// The video offer was built earlier but can only be linked now that the gift exists.
		videoOffer.giftBtn = gift;

		// At z -8 it sits in front of the other panels at -6 and -7.
		GameObject connecting = Obj("connecting", null, 0, -14, -8);
		RestorePanel restorePanel = connecting.AddComponent<RestorePanel>();
		restorePanel.translations = translations;
		restorePanel.txt = Text("connectingText", connecting, 0, 1);
		restorePanel.loading = Quad("loading", connecting, 0, -1);
		restorePanel.loading.AddComponent<RotateIcon>();
		BtnBackOptions closeConnecting = Button("connecting.close", connecting, 2.8f, 3).AddComponent<BtnBackOptions>();
		closeConnecting.optionsPanel = connecting;
		closeConnecting.canRemoveFilter = true;

		// Options, with the reset confirmation.
		var labelsOptions = new TextMesh[8];
		GameObject options = Obj("optionsPanel", null, 0, -14, -6);
		game.optionBtn.AddComponent<BtnOptions>().panel = options;
		labelsOptions[0] = Text("optionsTitle", options, 0, 5.5f);
		var onOff = new BtnSoundOnOff[2];
		for (int i = 0; i < 2; i++)
		{
			// i = 0 is music at x -1.5; i = 1 is effects at x 1.5.
			GameObject btn = Button(i == 0 ? "opt.music" : "opt.effects", options, i == 0 ? -1.5f : 1.5f, 3);
			onOff[i] = btn.AddComponent<BtnSoundOnOff>();
			onOff[i].translations = translations;
			onOff[i].isEffects = i == 1;
			onOff[i].quad = Quad(btn.name + ".quad", btn, 0, 0);
			onOff[i].textures = Named<Texture>(i == 0 ? "musicOff" : "effectsOff", 2);
			onOff[i].txt = Text(btn.name + ".text", btn, 0, -0.7f);
		}
		// Sets the tag on the effects button's object through Component.tag.
		onOff[1].tag = "BtnEffects";
		translations.OnOffBtns = onOff;
		OptionChangeLang lang = Button("opt.lang", options, 0, 1).AddComponent<OptionChangeLang>();
		lang.tranlations = translations;
		lang.flags = Named<Texture>("flag", 8);
		lang.btn = Quad("opt.lang.flag", lang.gameObject, 0, 0);
		labelsOptions[7] = Text("opt.lang.text", lang.gameObject, 0, -0.7f);
		GameObject resetPanel = Obj("resetPanel", null, 0, -14, -7);
		labelsOptions[4] = Text("resetText", resetPanel, 0, 1);
		string[] optionIds = { "reset", "restore", "rate", "logo" };
		var optionBtns = new BtnOption[4];
		for (int i = 0; i < 4; i++)
		{
			// Reset at (0, -1), restore at (0, -2.5), rate at (-1.5, -4) and logo at (1.5, -4).
			optionBtns[i] = Button("opt." + optionIds[i], options, i < 2 ? 0 : i == 2 ? -1.5f : 1.5f, i < 2 ? -1 - 1.5f * i : -4).AddComponent<BtnOption>();
			optionBtns[i].id = optionIds[i];
		}
		// Only reset and restore open a panel; restore reuses the connecting panel.
		optionBtns[0].panel = resetPanel;
		optionBtns[1].panel = connecting;
		labelsOptions[1] = Text("opt.reset.text", optionBtns[0].gameObject, 0, 0);
		labelsOptions[2] = Text("opt.restore.text", optionBtns[1].gameObject, 0, 0);
		labelsOptions[3] = Text("opt.rate.text", optionBtns[2].gameObject, 0, 0);
		Options layout = options.AddComponent<Options>();
		layout.restoreBtn = optionBtns[1].gameObject;
		layout.langBtn = lang.gameObject;
		layout.resetBtn = optionBtns[0].gameObject;
		BtnBackOptions optionsBack = Button("opt.back", options, 2.8f, 5.5f).AddComponent<BtnBackOptions>();
		optionsBack.optionsPanel = options;
		optionsBack.canRemoveFilter = true;
		// Yes carries isResetData; no only closes the reset panel.
		BtnBackOptions yes = Button("reset.yes", resetPanel, -1, -1).AddComponent<BtnBackOptions>();
		yes.optionsPanel = resetPanel;
		yes.isResetData = true;
		labelsOptions[5] = Text("reset.yes.text", yes.gameObject, 0, 0);
		BtnBackOptions no = Button("reset.no", resetPanel, 1, -1).AddComponent<BtnBackOptions>();
		no.optionsPanel = resetPanel;
		labelsOptions[6] = Text("reset.no.text", no.gameObject, 0, 0);

		// Shop: free coins for the Facebook page, 1000 coins and the piggy bank.
		var labelsShop = new TextMesh[10];
		GameObject shopGo = Obj("shopPanel", null, 0, -14, -6);
		Shop shop = shopGo.AddComponent<Shop>();
		game.shopBtn.AddComponent<BtnShop>().shop = shop;
		shop.game = game;
		shop.giftBtn = gift;
		shop.connectingPanel = connecting;
		shop.coinIcon = game.shopBtn;
		labelsShop[0] = Text("shopTitle", shopGo, 0, 5.5f);
		GameObject shopList = Obj("shopList", shopGo, 0, -1.98f, -5);
		shopList.AddComponent<BoxCollider>();
		shop.clickAndDrag = shopList.AddComponent<ClickAndDrag>();
		shop.clickAndDrag.isShop = true;
		string[] buyIds = { "free", "1000coins", "pigfun" }, buyNames = { "shop.free", "shop.1000", "shop.pig" };
		var buys = new BtnBuy[3];
		for (int i = 0; i < 3; i++)
		{
			// The rows sit at y 5.5, 3.5 and 1.5 in the shop list.
			buys[i] = Button(buyNames[i], shopList, 0, 5.5f - 2 * i).AddComponent<BtnBuy>();
			buys[i].shop = shop;
			buys[i].id = buyIds[i];
			buys[i].icon = Quad(buyNames[i] + ".icon", buys[i].gameObject, -2.5f, 0);
			buys[i].icon.renderer.material.mainTexture = new Texture { name = buyIds[i] + "Icon" };
		}
		labelsShop[1] = Text("shop.free.title", buys[0].gameObject, 0, 0.3f);
		shop.freeTokenTxt = Text("shop.free.note", buys[0].gameObject, 0, -0.3f);
		labelsShop[2] = Text("shop.1000.title", buys[1].gameObject, 0, 0.3f);
		labelsShop[3] = Text("shop.1000.amount", buys[1].gameObject, 0, -0.3f);
		labelsShop[6] = Text("shop.1000.buy", buys[1].gameObject, 2.5f, 0);
		labelsShop[4] = Text("shop.pig.title", buys[2].gameObject, 0, 0.3f);
		labelsShop[5] = Text("shop.pig.text", buys[2].gameObject, 0, -0.1f);
		labelsShop[7] = Text("shop.pig.buy", buys[2].gameObject, 2.5f, 0);
		shop.doublexpBuyBtn = labelsShop[7].gameObject;
		shop.doublexpPrice = Quad("shop.pig.price", buys[2].gameObject, 2.5f, -0.4f);
		labelsShop[8] = Text("shop.pig.more", buys[2].gameObject, 0, -0.5f);
		shop.videoAdsCounterTxt = Text("shop.pig.ads", buys[2].gameObject, 0, -0.8f);
		labelsShop[9] = shop.doublexpPurchasedTxt = Text("shop.pig.owned", buys[2].gameObject, 2.5f, 0);
		shop.doublexpPurchasedTxt.gameObject.SetActive(false);
		Button("shop.back", shopGo, 2.8f, 5.5f).AddComponent<BtnBackShop>().shop = shop;

		// Upgrades, its cheat panel and the menu buttons that open them.
		var labelsUpgrades = new TextMesh[14];
		Upgrades upgrades = game.upgrades = UpgradesPanel("upgradesPanel", false, labelsUpgrades);
		upgrades.shop = shop;
		upgrades.giftBtn = gift;
		upgrades.connectingPanel = connecting;
		upgrades.optionsPanel = options;
		shop.upgrades = upgrades;
		game.BarraBtn.AddComponent<MenuBtn>().upgrades = upgrades;
		MenuBtn cheat = Button("cheat", game.barraMenuBaixo, -1.5f, 0).AddComponent<MenuBtn>();
		cheat.isCheat = true;
		// The cheat panel gets no labels array, which UpgradesPanel allows when cheat is true.
		cheat.upgrades = UpgradesPanel("cheatPanel", true, null);

		// The info panel and its button.
		InfoPanel info = Button("infoPanel", null, -5.782f, -3.4f, -3).AddComponent<InfoPanel>();
		// Both arrows sit at the same spot, and the left one starts hidden.
		info.setaEsq = Quad("arrowLeft", info.gameObject, 2.6f, 0);
		info.setaDir = Quad("arrowRight", info.gameObject, 2.6f, 0);
		info.setaEsq.SetActive(false);
		info.infoTxt = Text("infoText", info.gameObject, 0, 0);
		TranslateText infoText = info.infoTxt.gameObject.AddComponent<TranslateText>();
		infoText.tranlations = new[] { "Swipe each FUN off the board its own way!", "Arraste cada FUN para fora na sua direção!", "¡Arrastra cada FUN fuera en su dirección!" };
		// One size per translated string, all zero.
		infoText.sizes = new float[3];
		BtnInfo infoBtn = Button("info", game.barraMenuBaixo, -3, 0).AddComponent<BtnInfo>();
		infoBtn.infoPanel = info;

		// Each label array is paired with a Sizes array built from its own length, so every entry
		// holds one vector per label.
		translations.labels = labels;
		translations.labelsSize = Sizes(labels.Length);
		translations.labelsOptions = labelsOptions;
		translations.labelsOptionsSize = Sizes(labelsOptions.Length);
		translations.labelsGameOver = labelsGameOver;
		translations.labelsGameOverSize = Sizes(labelsGameOver.Length);
		translations.labelsShop = labelsShop;
		translations.labelsShopSize = Sizes(labelsShop.Length);
		translations.labelsUpgrades = labelsUpgrades;
		translations.labelsUpgradesSize = Sizes(labelsUpgrades.Length);
		translations.funObjPosX = new[] { -0.6f, -0.9f, -0.7f, -0.8f, -0.7f, -0.5f, -0.5f, -0.8f };
		// Eight entries, matching funObjPosX.
		translations.funObjScale = new Vector3[8];
		for (int i = 0; i < 8; i++) translations.funObjScale[i] = Vector3.one * 0.5f;
		translations.dragTextPosX = new float[8];
	}
}
