/*
 * Picks a display language and writes localized text and per-language scales onto the game's
 * TextMesh labels. The constructor builds one word table per language, and every table uses the
 * same word ids (0 to 60). Start first records each label's editor scale, then resolves langId,
 * then calls Translate. Translate fills every label group from the chosen table and applies
 * per-language scale overrides, falling back to the recorded scales. GetWord exposes the same
 * table to other code, and Translate itself relies on it for the level and gift texts.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Translations : MonoBehaviour
{
	public Game game;
	/// <summary>
	/// Indexed as translationsWords[langId].words[wordId]. Because the ids are shared, adding a
	/// word means appending it at the same index in every table, or GetWord throws for the
	/// languages that lack it.
	/// </summary>
	private TranslationsClass[] translationsWords;
	
	public TextMesh[] labels;
	/// <summary>
	/// Indexed by langId, and each entry's size array by label index. Its size array must be at
	/// least as long as labels, since Translate reads size[a] for every label. A Vector3.zero entry
	/// means "keep the recorded editor scale".
	/// </summary>
	public TranslationsSizesClass[] labelsSize;
	/// <summary>
	/// The label scales as they were when Start ran. Start overwrites whatever the inspector put
	/// here, and Translate restores these whenever a language has no override. The other *Size0
	/// arrays work the same way for their groups.
	/// </summary>
	public Vector3[] labelsSize0;
	public TextMesh[] labelsOptions;
	public TranslationsSizesClass[] labelsOptionsSize;
	public Vector3[] labelsOptionsSize0;
	public TextMesh[] labelsGameOver;
	public TranslationsSizesClass[] labelsGameOverSize;
	public Vector3[] labelsGameOverSize0;
	public TextMesh[] labelsShop;
	public TranslationsSizesClass[] labelsShopSize;
	public Vector3[] labelsShopSize0;
	public TextMesh[] labelsUpgrades;
	public TranslationsSizesClass[] labelsUpgradesSize;
	public Vector3[] labelsUpgradesSize0;
	
	public BtnSoundOnOff[] OnOffBtns;
	
	/// <summary>
	/// Index into translationsWords and into every per-language array below (funObjPosX,
	/// funObjScale, dragTextPosX and each *Size array). All of them need at least as many entries
	/// as there are word tables.
	/// </summary>
	public int langId;
	public GameObject funObj;
	/// <summary>
	/// Per-language x positions and scales for funObj, and x positions for labels[2]. Translate
	/// replaces only x, so y and z keep their scene values.
	/// </summary>
	public float[] funObjPosX;
	public Vector3[] funObjScale;
	public float[] dragTextPosX;
	
	/// <summary>
	/// Fills the word table in one fixed order. That order matches the ids chosen by the
	/// system-language check in Start: 0 is the fallback, then Portuguese 1, Spanish 2, French 3,
	/// German 4, Japanese 5, Chinese 6 and Russian 7.
	/// </summary>
	public Translations () {
		translationsWords = new TranslationsClass[]{
			new TranslationsClass(new string[]{
			"SCORE", //0
			"BEST",  //1
			"drag                     in the right direction!", // 2
			"Level", // 3
			"options", //4
			"Music",  //5
			"Reset Data", //6
			"Restore Purchases", //7
			"Rate the game!", //8
			"All data will be erased,\nare you sure?", //9
			"yes", //10
			"no", //11
			"upgrades", //12
			"LUCK", //13
			"Chance to appear Power Ups!", //14
			"1.2% chance", //15
			"Slow motion!", //16
			"1 sec", //17
			"FRENZY", //18
			"Tap to pop a FUN!", //19
			"pop for 1 sec", //20
			"PIN BEAK", //21
			"Poke another FUN!", //22
			"poke 2 FUNS", //23
			"POWER THUNDER", //24
			"Tap a FUN color to\nBLOW THEM UP!", //25
			"blow 2 FUNS", //26
			"Coins pack", //27
			"1,000 coins", //28
			"Piggy Bank", //29
			"Double coins forever!", //30
			"or watch 20\nvideo ads", //31
			"buy", //32
			"Store", //33
			"50 FREE coins", //34
			"Connecting to Google Play...", //35
			"Cannot connect to Google Play,\nplease try again later...", //36
			"YOU won", //37
			"100 coins!", //38
			"Free coins!", //39
			"100 FREE coins", //40
			"FREE Piggy Bank", //41
			"Free coins won!", //42
			"Maximum level!", //43
			"You have 100 coins", //44
			"Not enough coins!", //45
			"Effects", //46
			"Language", //47
			"watch 20 videos more", //48
			"On", //49
			"Off", //50
			"Level Up!", //51
			"owned", //52
			"You have", //53
			"Watch a short video", //54
			"Revive", //55
			"keep playin'", //56
			"Restart", //57
			"Next level:", //58
			"SLOW MO", //59
			"to get the Piggy Bank for FREE!" //60
			
			}),
			new TranslationsClass(new string[]{
			"PONTOS", //0
			"MELHOR", //1
			"arraste os                     na direção correta", // 2
			"Nível", // 3
			"opções", //4
			"Música",  //5
			"Apagar dados", //6
			"Recuperar compras", //7
			"Avalie o jogo!", //8
			"Todos os dados serão apagados,\ntem certeza disso?", //9
			"sim", //10
			"não", //11
			"melhorias", //12
			"SORTE", //13
			"Chance de aparecer Power Ups!", //14
			"1.2% de chance", //15
			"Câmera lenta!", //16
			"1 s", //17
			"FRENESI", //18
			"Toque para estourar os FUNS!", //19
			"estoure por 1 s", //20
			"BICO DE ALFINETE", //21
			"Fure outros FUNS!", //22
		    "\nfure 2 FUNS", //23
			"PODER DO TROVÃO", //24
    		"Toque uma cor de FUN\npara EXPLODI-LOS!", //25
            "\nexploda 2 FUNS", //26
			"Pacote de moedas", //27
			"1.000 moedas", //28
			"Cofrinho", //29
			"Dobre as moedas para sempre!", //30
			"ou assista 20\npropagandas", //31
			"comprar", //32
			"loja", //33
			"50 moedas\nGRÁTIS", //34
			"Conectando a Google Play...", //35
			"Não foi possível se\nconectar com a Google Play,\npor favor tente mais tarde...", //36
			"VOCÊ GANHOU", //37
			"100 moedas!", //38
			"Moedas Grátis!", //39
			"100 moedas GRÁTIS", //40
			"Cofrinho GRÁTIS", //41
			"Moedas grátis\nobtidas!", //42
			"Nível máximo!", //43
			"Você tem 100 moedas", //44
			"Sem moedas suficientes!", //45
			"Efeitos", //46
			"Idioma", //47
			"Assista mais 20 videos para", //48
			"On", //49
			"Off", //50
			"Subiu de Nível!", //51
			"conquistado", //52
			"Você tem", //53
			"Assista um vídeo curto", //54
			"Reviver", //55
			"continue jogando", //56
			"Reiniciar", //57
			"Próximo nível:", //58
			"SLOW MO", //59
			"conseguir o Cofrinho de GRAÇA!" //60
			}),
			new TranslationsClass(new string[]{
			"PUNTOS", //0
			"MEJOR", //1
			"arrastrar                     en la dirección correcta!", // 2
			"Nivel", // 3
			"opciones", //4
			"Música",  //5
			"borrar datos", //6
			"Restaurar\nlas compras", //7
			"Valorar el juego!", //8
			"Se borrarán todos los datos,\n¿estás seguro?", //9
			"sí", //10
			"no", //11
			"actualizaciones", //12
			"SUERTE", //13
			"Oportunidad de\naparecer Power Ups!", //14
			"\n1,2% de probabilidad", //15
			"Camara lenta!", //16
			"1 s", //17
			"DELIRIO", //18
			"Toque para que aparezca FUNS!", //19
			"pop durante 1 s", //20
			"PICO de alfiler", //21
			"Atizar otros FUNS!", //22
            "\nmeter 2 FUNS", //23
			"PODER DEL TRONIDO", //24
    		"Toque un color FUN\npara volarlos!", //25
            "\n2 explosion FUNS", //26
			"Paquete de monedas", //27
			"1.000 monedas", //28
			"Alcancía", //29
			"Monedas dobles eternas!", //30
			"o ver 20\nvídeos", //31
			"comprar", //32
			"tienda", //33
			"50 monedas\nGRATIS", //34
			"Conectar a Google Play...", //35
			"No se puede conectar a\nGoogle Play, por favor intente\nde nuevo despues...", //36
			"TU TIENES", //37
			"100 monedas!", //38
			"Monedas gratis!", //39
			"100 monedas GRATIS", //40
			"GRATIS Alcancia", //41
			"Monedas de libre\ncobrado!", //42
			"Nivel máximo!", //43
			"Usted tiene 100 monedas", //44
			"Las monedas no son suficientes!", //45
			"Efectos", //46
			"Idioma", //47
			"ver más 20 vídeos para", //48
			"On", //49
			"Off", //50
			"Nivelado para arriba!", //51
			"conquistado", //52
			"Tienes", //53
			"Mire un video corto", //54
			"Resucitar", //55
			"sigue jugando", //56
			"Reiniciar", //57
			"Siguiente Nivel:", //58
			"SLOW MO", //59
			"conseguir la alcancía GRATIS!" //60
			}),
			new TranslationsClass(new string[]{
			"POINTS", //0
			"MEILLEUR", //1
			"glisser                     dans la direction correcte!", // 2
			"Niveau", // 3
			"options", //4
			"Musique",  //5
			"Réinitialiser\nles données", //6
			"Restaurer achats", //7
			"Noter le jeu!", //8
			"Toutes les données seront\neffacées, êtes-vous sûr?", //9
			"oui", //10
			"non", //11
			"mises à jour", //12
			"CHANCE", //13
			"Chance d'apparaître power-ups!", //14
			"1,2% de chance", //15
			"Ralenti!", //16
			"1 s", //17
			"FRÉNÉSIE", //18
			"Appuyez sur l'ecran pour\nfaire apparaître FUN!", //19
			"\npop pendant 1 s", //20
			"POINTE D'AIGUILLE", //21
			"\nPercez autre FUNS!", //22
            "\npercez 2 FUNS", //23
			"TONNERRE PUISSANT", //24
    		"Tapez sur une FUN couleur\npour les EXPLOSER!", //25
            "\nexploser 2 FUNS", //26
			"Paquet de pièces", //27
			"1000 pièces", //28
			"Cochon tirelire", //29
			"Pièces doubles pour toujours!", //30
			"ou regarder 20\nannonces vidéo", //31
			"acheter", //32
			"boutique", //33
			"50 pièces\nGRATUITES", //34
			"Connexion à l'Google Play ...", //35
			"Impossible de se connecter à\nl'Google Play, s'il vous\nplaît réessayer plus tard ...", //36
			"VOUS AVEZ", //37
			"100 pièces!", //38
			"Pièces gratuites!", //39
			"100 pièces GRATUITES", //40
			"Couchon tirelire GRATUIT", //41
			"Pièces gratuites\nobtenus!", //42
			"Niveau maximum!", //43
			"Vous avez 100 pièces", //44
			"Pas assez de pièces!", //45
			"Effets", //46
			"Langue", //47
			"regarder plus de 20 vidéos pour", //48
			"On", //49
			"Off", //50
			"Nivelé!", //51
			"en propriété", //52
			"Vous avez", //53
			"Visionnez une courte vidéo", //54
			"Relancer", //55
			"continuer à jouer", //56
			"Redémarrage", //57
			"Niveau suivant:", //58
			"SLOW MO", //59
			"obtenir un couchon tirelire GRATUIT!" //60
			}),
			new TranslationsClass(new string[]{
			"SPIELSTAND", //0
			"DER BESTE", //1
			"Bitte ziehen Sie                     in die richtige Richtung!", // 2
			"Stufe", // 3
			"Optionen", //4
			"Musik",  //5
			"Daten zurücksetzen", //6
			"Käufe\nwiederherstellen", //7
			"Bewerten Sie bitte\ndieses Spiel!", //8
			"Sind Sie sicher,\ndaß alle Daten gelöchst werden?", //9
			"ja", //10
			"nein", //11
			"Aktualisierungen", //12
			"CHANCE", //13
			"Chance, um Power-ups\nzu erscheinen!", //14
			"1,2% Chance", //15
			"Zeitlupe!", //16
			"1 s", //17
			"WAHNSINN", //18
			"Bitte tippen Sie,\num FUN zu knallen!", //19
			"\nbitte knallen Sie für 1 Sekunde", //20
			"NADELSPITZE", //21
			"Stoßen Sie anderen FUNS!", //22
            "\nbite 2x FUNS stoßen", //23
			"MACHTIGER DONNER", //24
    		"Bitte tippen Sie auf einen\nFUN Farbe, um sie zu SPRENGEN!", //25
            "\n2x FUNS sprengen", //26
			"Münzen päckchen", //27
			"1.000 Münzen", //28
			"Sparschwein", //29
			"Doppelten Münzen für immer!", //30
			"oder 20 Video\nAnzeigen schauen", //31
			"kaufen", //32
			"Geschäft", //33
			"50 kostenlosen\nMünzen", //34
			"Verbindung zum Google Play\nwird hergestellt ...", //35
			"Verbindung zum Google Play\nnicht möglich. Bitte versuchen Sie\nes später noch einmal ...", //36
			"SIE HABEN ES", //37
			"100 Münzen!", //38
			"Kostenlosen Münzen!", //39
			"100 kostenlosen Münzen", //40
			"KOSTENLOSES Sparschwein", //41
			"Kostenlosen Münzen\ngenommen!", //42
			"Maximales Niveau!", //43
			"Sie haben 100 Münzen", //44
			"Zu wenig Coins!", //45
			"Effects", //46
			"Sprache", //47
			"bitte sehen Sie noch 20 cideos, um", //48
			"Ein", //49
			"Aus", //50
			"Nivelliert Up!", //51
			"eigen", //52
			"Sie haben", //53
			"Sehen Sie sich ein kurzes Video", //54
			"Beleben", //55
			"weiter spielen", //56
			"Neustart", //57
			"Nächste Stufe:", //58
			"SLOW MO", //59
			"ein kostenloses Sparschwein zu bekommen!" //60
			}),
			new TranslationsClass(new string[]{
			"スコア", //0
			"ベスト", //1
			"                     を正しい方向にスライド", // 2
			"レベル", // 3
			"オプション", //4
			"BGM", // 5
			"データ消去", //6
			"購入商品を復元", //7
			"アプリを評価\nしませんか。", //8
			"全てのデータを消去しますか。", //9
			"はい", //10
			"いいえ", //11
			"アップグレード", //12
			"4つ葉のクローバー", //13
			"パワーアップの出現率アップ", //14
			"1.2％のチャンス", //15
			"スローモーション", //16
			"1秒", //17
			"フレンジー", //18
			"FUNをタップして破裂させよう！", //19
			"1秒間フレンジー", //20
			"ハリ先", //21
			"FUNをハリでプッツン！", //22
			"FUNを2個刺す", //23
			"パワーサンダー", //24
			"FUN一個をタップして同\nじ色を全て破裂させよう！", //25
			"FUNを2個破裂", //26
			"コインパック", //27
			"コイン1000個", //28
			"貯金箱", //29
			"これからずっとコイン2倍!", //30
			"広告動画\n20件見る", //31
			"買う", //32
			"ショップ", //33
			"コイン50\n個プレゼント", //34
			"Google Playに接続中", //35
			"Google Playに接続できません。\nしばらくしてからやり直してください。", //36
			"獲得！", //37
			"コイン100個", //38
			"ボーナスコイン", //39
			"コイン100個プレゼント", //40
			"貯金箱をプレゼント", //41
			"ボーナスコインゲット！", //42
			"レベル上限", //43
			"所持コイン100個", //44
			"コインがたりません", //45
			"効果音", //46
			"言語", //47
			"広告動画20件を見ると", //48
			"オン", //49
			"オフ", //50
			"レベルアップ！", //51
			"持っている", //52
			"持っています", //53
			"短い動画を見る", //54
			"復活", //55
			"プレイし続ける", //56
			"リスタート", //57
			"次のレベル:", //58
			"スローモーション", //59
			"貯金箱をプレゼント！" //60
			}),
			new TranslationsClass(new string[]{
				"分数",			//0
				"最高分",		//1
				"按正确方向拖拽",	//2
				"等级",		//3
				"设置",			//4
				"音乐",			//5
				"清空数据",			//6
				"恢复物品",			//7
				"给我们评分",				//8
				"所有数据即将清除，您确定吗？",//9
				"是",		//10
				"否",		//11
				"升级",		//12
				"幸运女神",		//13
				"增加道具出现几率",				//14
				"1.2%",		//15
				"凝固时间的手表",					//16
				"1秒",		//17
				"暴怒的辣椒",	//18
				"轻触以清除FUNS",			//19
				"持续1秒",					//20
				"疯狂的大头针",				//21
				"戳破其他的FUNS",				//22
				"戳破2个FUNS",					//23
				"强力闪电",				//24
				"轻触以消除所有\n同色的FUNS",	//25
				"消除两种颜色",			//26
				"金币包",			//27
				"1000金币",			//28
				"小猪银行",				//29
				"永久双倍分数！",		//30
				"或者观看\n20条广告",			//31
				"购买",					//32
				"商店",				//33
				"50免费金币",			//34
				"连接Google Play商店",				//35
				"暂时不能连接到Google Play商店，\n请稍后再试。。。",//36
				"您获胜啦！",					//37
				"100金币",				//38
				"免费金币",						//39
				"100免费金币",						//40
				"免费小猪银行",							//41
				"获得免费金币",						//42
				"最高等级",									//43
				"您拥有100金币",						//44
				"金币余额不足",							//45
				"效果",							//46
				"语言",							//47
				"再观看20个视频，",							//48
				"开",							//49
				"关",							//50
				"垫平！",							//51
				"拥有",							//52
				"你拥有",							//53
				"观看一个简短的视频",							//54
				"复活",							//55
				"继续游戏",							//56
				"重新开始",							//57
				"下一等级：",							//58
				"慢动作",								//59
				"免费赢取“小猪银行”！"							//60
			}),
			new TranslationsClass(new string[]{
				"ГОЛ",		//0								
				"ЛУЧШИЙ",	//1							
				"перетащить                     в правильном направлении!",	//2							
				"Й Уровень",  //3							
				"опции",		//4						
				"музыка",		//5						
				"Сброс данных",	//6								
				"Восстановление\nЗакупки",		//7						
				"Оценить игру!",							//8					
				"Все данные будут стерты,\nвы уверены?",	//9					
				"да",					//10			
				"нет",		//11					
				"Обновления",	//12								
				"УДАЧИ",	//13					
				"Шанс появляются бонусы!",							//14		
				"1.2% шанс",		//15					
				"Замедленное движение!",					//16			
				"1 сек",			//17					
				"FRENZY",	//18					
				"Нажмите, чтобы поп FUNS!",								//19	
				"поп за 1 сек",								//20	
				"PIN-код Клюв",				//21
				"Совать другой FUNS!",							//22	
				"\nтыкать 2 FUNS",				//23				
				"ПИТАНИЕ ГРОМ",			//24
				"Нажмите на FUN цвет,\nчтобы взорвать их!",			//25	
				"\nудар 2 FUNS",			//26	
				"Монеты пакет",		//27	
				"1000 монет",		//28			
				"Свинья-Банк", //29		
				"Двойные монеты навсегда!",		//30
				"или смотреть\nвидео 20",		//31				
				"купить",		//32					
				"магазин",		//33		
				"50 Бесплатные\nмонеты",		//34		
				"Подключение к Google Play, ...",	//35		
				"Не удается подключиться\nк Google Play, пожалуйста,\nпопробуйте еще раз позже ...",			//36		
				"ТЫ ПОЛУЧИЛ",		//37		
				"100 монет!",		//38		
				"Бесплатные монеты!",		//39		
				"100 бесплатных монет",	//40		
				"Бесплатно Свинья-Банк",//41		
				"Бесплатные монеты\nВзятые!",	//42		
				"Максимальный уровень!",//43			
				"У вас есть 100 монет",	//44		
				"Не достаточно монет!",	//45		
				"Эффекты",	//46		
				"Язык",		//47			
				"смотреть более 20 видео,",	//48		
				"On",		//49		
				"Off",		//50			
				"Уровень!",	//51		
				"принадлежащий",//52		
				"У вас есть",//53			
				"Смотрите короткое видео",//54			
				"Возрождать",//55			
				"продолжай играть",//56			
				"Перезапуск",//57			
				"Следующий уровень:",//58			
				"SLOW MO",//59			
				"чтобы получить Свинья банк бесплатно!"//60
			})	
		};
		
	}
	
	/// <summary>
	/// Must run before any call to Translate, because Translate reads the *Size0 arrays that are
	/// filled here.
	/// </summary>
	public void  Start (){
		int a = 0;
		
		
		// The scales are captured before Translate changes them. Capturing afterwards would store
		// one language's override as the base scale, and later language switches would fall back
		// to that override.
		labelsSize0= new Vector3[labels.Length];
		for (a=0; a<labels.Length; a++)  labelsSize0[a] = labels[a].transform.localScale;
		labelsOptionsSize0= new Vector3[labelsOptions.Length];
		for (a=0; a<labelsOptions.Length; a++)  labelsOptionsSize0[a] = labelsOptions[a].transform.localScale;
		labelsGameOverSize0= new Vector3[labelsGameOver.Length];
		for (a=0; a<labelsGameOver.Length; a++)  labelsGameOverSize0[a] = labelsGameOver[a].transform.localScale;
		labelsShopSize0= new Vector3[labelsShop.Length];
		for (a=0; a<labelsShop.Length; a++)  labelsShopSize0[a] = labelsShop[a].transform.localScale;
		labelsUpgradesSize0= new Vector3[labelsUpgrades.Length];
		for (a=0; a<labelsUpgrades.Length; a++)  labelsUpgradesSize0[a] = labelsUpgrades[a].transform.localScale;
		
		
		// -1 is the "nothing stored" default. A stored value is used as is and is not
		// range-checked, so a number outside 0 to 7 makes Translate throw
		// IndexOutOfRangeException.
		langId = PlayerPrefs.GetInt("CurrentLanguage",-1);
		if (langId == -1) // se não tem idioma salvo
		{
			// Starts at 0 so that any system language without its own table gets table 0. The
			// chosen id is only kept in langId and is not written back to PlayerPrefs here.
			langId = 0;
			// Example: a device reporting SystemLanguage.French, with no saved key, gets langId 3.
			if (Application.systemLanguage == SystemLanguage.Portuguese) langId = 1;
			else if (Application.systemLanguage == SystemLanguage.Spanish) langId = 2;
			else if (Application.systemLanguage == SystemLanguage.French) langId = 3;
			else if (Application.systemLanguage == SystemLanguage.German) langId = 4;
			else if (Application.systemLanguage == SystemLanguage.Japanese) langId = 5;
			else if (Application.systemLanguage == SystemLanguage.Chinese) langId = 6;
			else if (Application.systemLanguage == SystemLanguage.Russian) langId = 7;
			else langId = 0;
		}
		
		// Applies the resolved language right away, so labels show translated text from the first
		// frame this component updates.
		Translate();
	}
		
	
	
	/// <summary>
	/// Returns word wordid from the current language's table. An id outside 0 to 60, or an
	/// out-of-range langId, throws instead of returning a fallback string.
	/// </summary>
	public string GetWord(int wordid) {
		return translationsWords[langId].words[wordid];
	}
	

	/// <summary>
	/// Can be run again after langId changes, because every label text and scale handled here is
	/// set outright rather than adjusted relative to its current value. Each group is written in
	/// the same way: texts by fixed word id, then a scale pass over the whole group.
	/// </summary>
	public void  Translate (){
		int a = 0;
		
		// The position is copied, changed and assigned back, because transform.localPosition
		// returns a struct and changing its x in place would not move the object.
		Vector3 funObjPos = funObj.transform.localPosition;
		funObjPos.x = funObjPosX[langId];
		funObj.transform.localPosition = funObjPos;
		funObj.transform.localScale = funObjScale[langId];
		
		// labels[2] is repositioned per language, but only on x. Its text is assigned a few lines
		// below.
		Vector3 dragTextPos = labels[2].transform.localPosition;
		dragTextPos.x = dragTextPosX[langId];
		labels[2].transform.localPosition = dragTextPos;
		
		
		// Exactly two sound toggle buttons are expected, and both are told to refresh for the new
		// language.
		OnOffBtns[0].Translate();
		OnOffBtns[1].Translate();
		
		// labels title
		labels[0].text = translationsWords[langId].words[0];
		// labels[0] to labels[2] take word ids 0 to 2 directly, so label index and word id match
		// only for these three labels.
		labels[1].text = translationsWords[langId].words[1];
		labels[2].text = translationsWords[langId].words[2];
		
		// Reuses word 12, which the upgrades screen shows in its original case at
		// labelsUpgrades[0], and upper-cases it for this title.
		labels[3].text = translationsWords[langId].words[12].ToUpper(); //upgrades
		
		// Per-label override or base scale. Example: if labelsSize[3].size[2] is Vector3.zero,
		// then under langId 3 labels[2] goes back to labelsSize0[2]. Any other value replaces the
		// scale outright.
		for (a=0; a<labels.Length; a++) if (labelsSize[langId].size[a]!=Vector3.zero) labels[a].transform.localScale = labelsSize[langId].size[a]; else labels[a].transform.localScale = labelsSize0[a];
		
		

		// labels options
		labelsOptions[0].text = translationsWords[langId].words[4];
		// The options labels map to words 4 and 6 to 11, then to 47 at index 7. Word 5 is not
		// assigned in this group.
		labelsOptions[1].text = translationsWords[langId].words[6];
		labelsOptions[2].text = translationsWords[langId].words[7];
		labelsOptions[3].text = translationsWords[langId].words[8];
		labelsOptions[4].text = translationsWords[langId].words[9];
		labelsOptions[5].text = translationsWords[langId].words[10];
		labelsOptions[6].text = translationsWords[langId].words[11];
		labelsOptions[7].text = translationsWords[langId].words[47];
		
		for (a=0; a<labelsOptions.Length; a++) if (labelsOptionsSize[langId].size[a]!=Vector3.zero) labelsOptions[a].transform.localScale = labelsOptionsSize[langId].size[a]; else labelsOptions[a].transform.localScale = labelsOptionsSize0[a];
		
		//upgrades
		labelsUpgrades[0].text = translationsWords[langId].words[12];
		// Word 32 is repeated across indices 1 to 7, so the seven buttons show the same text in
		// every language.
		labelsUpgrades[1].text = translationsWords[langId].words[32];
		labelsUpgrades[2].text = translationsWords[langId].words[32];
		labelsUpgrades[3].text = translationsWords[langId].words[32];
		labelsUpgrades[4].text = translationsWords[langId].words[32];
		labelsUpgrades[5].text = translationsWords[langId].words[32];
		labelsUpgrades[6].text = translationsWords[langId].words[32];
		labelsUpgrades[7].text = translationsWords[langId].words[32];
		labelsUpgrades[8].text = translationsWords[langId].words[27];
		labelsUpgrades[9].text = translationsWords[langId].words[28];
		labelsUpgrades[10].text = translationsWords[langId].words[29];
		labelsUpgrades[11].text = translationsWords[langId].words[30];
		// Indices 8 to 13 share words 27 to 30, 48 and 52 with the shop group below. Changing one
		// of those words therefore changes both screens.
		labelsUpgrades[12].text = translationsWords[langId].words[48];
		labelsUpgrades[13].text = translationsWords[langId].words[52];
		
		// Same rule as the title pass: labelsUpgradesSize[langId].size needs at least
		// labelsUpgrades.Length entries.
		for (a=0; a<labelsUpgrades.Length; a++) if (labelsUpgradesSize[langId].size[a]!=Vector3.zero) labelsUpgrades[a].transform.localScale = labelsUpgradesSize[langId].size[a]; else labelsUpgrades[a].transform.localScale = labelsUpgradesSize0[a];
	
	
		// shop
		labelsShop[0].text = translationsWords[langId].words[33];
		// In the shop group, words 27 to 30 sit at indices 2 to 5. The upgrades group uses the
		// same words at indices 8 to 11.
		labelsShop[1].text = translationsWords[langId].words[34];
		labelsShop[2].text = translationsWords[langId].words[27];
		labelsShop[3].text = translationsWords[langId].words[28];
		labelsShop[4].text = translationsWords[langId].words[29];
		labelsShop[5].text = translationsWords[langId].words[30];
		
		labelsShop[6].text = translationsWords[langId].words[32];
		labelsShop[7].text = translationsWords[langId].words[32];
		// Words 48 and 52 appear here as well as in the upgrades group, at indices 8 and 9.
		labelsShop[8].text = translationsWords[langId].words[48];
		labelsShop[9].text = translationsWords[langId].words[52];
		
		// Scale pass for the shop labels, with the same zero means "recorded scale" rule as the
		// other groups.
		for (a=0; a<labelsShop.Length; a++) if (labelsShopSize[langId].size[a]!=Vector3.zero) labelsShop[a].transform.localScale = labelsShopSize[langId].size[a]; else labelsShop[a].transform.localScale = labelsShopSize0[a];
		
	
		// gameover
		labelsGameOver[0].text = translationsWords[langId].words[0];
		// The game-over screen repeats the score and best words 0 and 1 used by the title labels.
		labelsGameOver[1].text = translationsWords[langId].words[1];
		labelsGameOver[2].text = translationsWords[langId].words[57];
		labelsGameOver[3].text = translationsWords[langId].words[34];
		
		// Indices 4 to 10 and 11 to 16 reuse word groups already used above, such as 27, 28 and
		// 55, 56. Each of the 17 slots still needs its own TextMesh in the inspector array.
		labelsGameOver[4].text = translationsWords[langId].words[54];
		labelsGameOver[5].text = translationsWords[langId].words[27];
		labelsGameOver[6].text = translationsWords[langId].words[28];
		labelsGameOver[7].text = translationsWords[langId].words[29];
		labelsGameOver[8].text = translationsWords[langId].words[30];
		labelsGameOver[9].text = translationsWords[langId].words[55];
		labelsGameOver[10].text = translationsWords[langId].words[56];
		
		// Index 11 holds word 45. labelsGameOver must have at least 17 entries, or these
		// assignments throw.
		labelsGameOver[11].text = translationsWords[langId].words[45];
		labelsGameOver[12].text = translationsWords[langId].words[27];
		labelsGameOver[13].text = translationsWords[langId].words[28];
		labelsGameOver[14].text = translationsWords[langId].words[53];
		labelsGameOver[15].text = translationsWords[langId].words[55];
		labelsGameOver[16].text = translationsWords[langId].words[56];
		
		// Scale pass for the game-over labels; it walks the full labelsGameOver array.
		for (a=0; a<labelsGameOver.Length; a++) if (labelsGameOverSize[langId].size[a]!=Vector3.zero) labelsGameOver[a].transform.localScale = labelsGameOverSize[langId].size[a]; else labelsGameOver[a].transform.localScale = labelsGameOverSize0[a];
		
		// Combines the localized word 3 with the saved level, which defaults to 1. Example: langId
		// 0 with a saved level of 5 gives "Level 5".
		game.lvlTxt.text = GetWord(3) + " " + PlayerPrefs.GetInt("level",1);
		
		// Only the value 1 triggers the gift. The default of 0, or any other value, skips it.
		int leveledUp = PlayerPrefs.GetInt("leveledUp",0);
		// Word 38 contains "100" in every table, and that substring is replaced by nNewTokens
		// times EARN_COINS. Example: nNewTokens 3 with an EARN_COINS of 10 would turn the word
		// into "+ 30 coins!" under langId 0. A missing nNewTokens key reads as 0 and gives "+ 0
		// coins!".
		if (leveledUp == 1) game.giftBtn.ShowGift("levelUp",game.shopBtn.renderer.material.mainTexture, GetWord(51), "+ " + game.translations.GetWord(38).Replace("100", (PlayerPrefs.GetInt("nNewTokens")* game.EARN_COINS).ToString() ));

	}
}
