/*
 * Runs one battle scene as a single MonoBehaviour that other code reaches through the static
 * instance. Start picks a background track, loads saved data and prefabs, shows the rank window
 * and calls init to advance the season background. gameStart later builds nine buildings, nine
 * unit buttons and two castles as components on this GameObject. Update advances speed-scaled game
 * time, clears stale messages and swaps panel depths among the castles' units so sprites lower on
 * screen draw in front. Pause and game-over flags stop that per-frame work, and GameOver shows the
 * result panel, plays a sound and destroys every unit and bullet.
 */
using UnityEngine;
using System.Collections.Generic;

public class Main:MonoBehaviour
{
	public UISprite rankSp;
	public RenderTexture renderTexture;
	public UITexture bgTexture;
	public UITexture youWinLoseTexture;
	public ParticleSystem snowPS;
	public ParticleSystem rainPS;
	
	
	public UIPanel guidePanel;
	public UIPanel topInfoPanel;
	
	/// <summary>
	/// Flipped by excuteFixCastle each time it is called.
	/// </summary>
	public bool isFixingMyCastle = false;
	public bool isFixingEnemyCastle = false;
	
	
	public UISprite speedTitleBtn;
	public UISprite speedNumSp;
	public UIButton attackBtn;
	
	/// <summary>
	/// Set by MyWindow.openWindow and cleared by MyWindow.closeWindow; while true, Update skips
	/// game time, message expiry and depth swapping.
	/// </summary>
	public bool isPaused = false;
	
	public Transform mTrans;
	
	/// <summary>
	/// Live bullets; clearAllBullets destroys their GameObjects and removeBulletFromList drops a
	/// single entry.
	/// </summary>
	public List<Bullet> bullets = new List<Bullet>();
	
	public GameObject unitPrefeb;
	public GameObject bulletPrefeb;
	public GameObject footPrintPrefeb;
	public GameObject myCastlePrefeb;
	public UIPanel youWinLosePanel;
	
	/// <summary>
	/// Set by GameOver and cleared by init; while true, Update returns before any game work.
	/// </summary>
	public bool isGameOver = false;
	
	public UIPanel uiContainer;
	public UIPanel unitBtnContainer;
	public UIPanel unitContainer;
	public UIPanel bgContainer;
	public UIPanel castleContainer;
	public UIPanel unitHelpWindowPanel;
	public UIPanel buildingHelpWindowPanel;
	public UIPanel configWindowPanel;
	public UIPanel rankWindowPanel;
	
	public Background bg;
	
	public Building barracks;
	public Building blackSmith;
	public Building church;
	public Building magicRoom;
	public Building stable;
	public Building canonRoom;
	public Building pub;
	public Building arrowTower;
	public Building mill;
	
	public UnitBtn footman_btn;
	public UnitBtn bowman_btn;
	public UnitBtn prayer_btn;
	public UnitBtn magician_btn;
	public UnitBtn knight_btn;
	public UnitBtn canon_btn;
	public UnitBtn robinhood_btn;
	public UnitBtn lancelot_btn;
	public UnitBtn archmage_btn;
	
	/// <summary>
	/// Filled by the add* methods in component order, so each index is tied to one building, castle
	/// or button.
	/// </summary>
	public List<Building> buildings;
	public List<Castle> castles;
	public List<UnitBtn> unitBtns;
	
	public UIProgressBar footman_pg;
	public UIProgressBar bowman_pg;
	public UIProgressBar barracks_pg;
	public UIProgressBar blackSmith_pg;
	
	public UILabel msgLb;
	
	public UISprite myCastleUI;
	public UISprite enemyCastleUI;
	
	/// <summary>
	/// Time.time of the last showMsg call; Update blanks the label once this is more than 3 seconds
	/// old.
	/// </summary>
	private float lastShowMsgTime;
	
	public float gameStartTime;
	/// <summary>
	/// Game time scaled by Cheat.GAME_SPEED, so it grows faster than real time at higher speeds.
	/// </summary>
	public float gameLastTime;
	
	/// <summary>
	/// Points at the most recently constructed Main, which is what getInstance returns.
	/// </summary>
	public static Main instance;
	
	public Castle myCastleInstance;
	public Castle enemyCastleInstance;
	
	public UILabel goldNumLb;
	public UILabel unitNumLb;
	public UILabel killedNumLb;
	public UILabel lostNumLb;
	public UILabel scoreLb;
	
	public UISlider myCastleLifeSlider;
	public UISlider enemyCastleLifeSlider;
	
	public int score;
	
	public bool isWin;
	
	public Main()
	{
		Debug.LogError("Main 构造函数！");
		// Set in the constructor rather than in Start, so getInstance already works when other
		// components run their own Start.
		instance = this;
		
	}
	
	public static Main getInstance()
	{
		return instance;
	}
	
	void OnGUI()
	{
		
	}
	
	public UIRoot root;
	
	// Use this for initialization
	void Start ()
	{
		YoumiAD.getInstance().showYouMiADFirst();
		
		sysConfig = new SysConfig();
		
		initSpeed();
		
		gameLastTime = 0;
		
		// Both bounds are ints, so the int overload is used and the result is 0, 1 or 2, which
		// selects exactly one of the three tracks.
		float random = Random.Range(0, 3);
		if(random < 1)
		{
			curBGSound = BGSound01;
		}
		else if(random < 2)
		{
			curBGSound = BGSound02;
		}
		else if(random < 3)
		{
			curBGSound = BGSound03;
		}
		// The chosen track stays silent until gameStart calls playBgSound.
		curBGSound.Stop();
		
		gameData = new GameData();
		// Loaded before the config and rank windows refresh, because those refreshes display this
		// data.
		gameData.LoadSetFrmXml();
		//更新界面上面的音量值
		
		configWindowPanel.GetComponent<ConfigWindow>().refreshSound();
		
		rankWindowPanel.GetComponent<RankWindow>().refreshRank();
		
		unitPrefeb = Resources.Load<GameObject>("others/Unit");
		bulletPrefeb = Resources.Load<GameObject>("others/Bullet");
		footPrintPrefeb = Resources.Load<GameObject>("others/FootPrint");
		myCastlePrefeb = Resources.Load<GameObject>("others/myCastle");
		
		showRankWindow();
		
		// init runs on every Start, so each new scene load moves on to the next season.
		init();
		
	}
	
	/// <summary>
	/// While true, Update re-applies the rank window's position, open call and activation on every
	/// frame.
	/// </summary>
	public bool isRankWindowShowing = false;
	
	/// <summary>
	/// 显示排行榜
	/// </summary>
	void showRankWindow()
	{
		isRankWindowShowing = true;
		// All of the windows are placed at (-640, 360).
		rankWindowPanel.transform.localPosition = new Vector3(-640, 360, 0);
		rankWindowPanel.GetComponent<RankWindow>().openWindow();
		rankWindowPanel.gameObject.SetActive(true);
	}
	
	
	
	void addBuildingBtns()
	{
		for(int i = 0; i < 9; i++)
		{
			this.gameObject.AddComponent<Building>();
		}
		// GetComponents returns the Building components in the order they were attached. Indexes 0
		// to 8 map to the fields below, and mill sits at index 3.
		Building[] buildingArr = this.gameObject.GetComponents<Building>();
		
		for(int i = 0; i < buildingArr.Length; i++)
		{
			
			buildings.Add(buildingArr[i]);
		}
		
		barracks = buildings[0];
		blackSmith = buildings[1];
		church = buildings[2];
		mill = buildings[3];
		magicRoom = buildings[4];
		arrowTower = buildings[5];
		stable = buildings[6];
		canonRoom = buildings[7];
		pub = buildings[8];
		
		// Only the barracks starts enabled; the other eight buildings begin disabled.
		barracks.init(this.unitBtnContainer, BuildingType.barracks, BuildingStatus.enable);
		blackSmith.init(this.unitBtnContainer, BuildingType.blacksmith, BuildingStatus.disable);
		church.init(this.unitBtnContainer, BuildingType.church, BuildingStatus.disable);
		mill.init(this.unitBtnContainer, BuildingType.mill, BuildingStatus.disable);
		magicRoom.init(this.unitBtnContainer, BuildingType.magicRoom, BuildingStatus.disable);
		arrowTower.init(this.unitBtnContainer, BuildingType.arrowTower, BuildingStatus.disable);
		stable.init(this.unitBtnContainer, BuildingType.stable, BuildingStatus.disable);
		canonRoom.init(this.unitBtnContainer, BuildingType.canonRoom, BuildingStatus.disable);
		pub.init(this.unitBtnContainer, BuildingType.pub, BuildingStatus.disable);
		
		barracks.refresh();
		blackSmith.refresh();
		church.refresh();
		mill.refresh();
		magicRoom.refresh();
		arrowTower.refresh();
		stable.refresh();
		canonRoom.refresh();
		pub.refresh();
	}
	
	void addCastles()
	{
		for(int i = 0; i < 2; i++)
		{
			this.gameObject.AddComponent<Castle>();
		}
		Castle[] castleArr = this.gameObject.GetComponents<Castle>();
		for(int i = 0; i < castleArr.Length; i++)
		{
			// The first castle belongs to the player and the second to the enemy. isEnemy is set
			// before init, which receives the container.
			if(i == 0)
			{
				castleArr[i].isEnemy = false;
			}
			else
			{
				castleArr[i].isEnemy = true;
			}
			
			castleArr[i].init(castleContainer);
			castles.Add(castleArr[i]);
		}
		
		// Indexes 0 and 1 follow the order of castleArr, so myCastleInstance is the player castle.
		myCastleInstance = castles[0];
		enemyCastleInstance = castles[1];
		
		myCastleInstance.isEnemy = false;
		enemyCastleInstance.isEnemy = true;
		
		myCastleUI = myCastleInstance.sp;
		enemyCastleUI = enemyCastleInstance.sp;
	}
	
	void addUnitBtns()
	{
		for(int i = 0; i < 9; i++)
		{
			this.gameObject.AddComponent<UnitBtn>();
		}
		UnitBtn[] unitBtnArr = this.gameObject.GetComponents<UnitBtn>();
		
		for(int i = 0; i < unitBtnArr.Length; i++)
		{
			unitBtns.Add(unitBtnArr[i]);
		}
		
		// The index order matches the UnitType passed to each init below.
		footman_btn = unitBtns[0];
		bowman_btn = unitBtns[1];
		prayer_btn = unitBtns[2];
		magician_btn = unitBtns[3];
		knight_btn = unitBtns[4];
		canon_btn = unitBtns[5];
		robinhood_btn = unitBtns[6];
		lancelot_btn = unitBtns[7];
		archmage_btn = unitBtns[8];
		
		footman_btn.init(unitBtnContainer, UnitType.footman);
		bowman_btn.init(unitBtnContainer, UnitType.bowman);
		prayer_btn.init(unitBtnContainer, UnitType.prayer);
		magician_btn.init(unitBtnContainer, UnitType.magician);
		knight_btn.init(unitBtnContainer, UnitType.knight);
		canon_btn.init(unitBtnContainer, UnitType.canon);
		robinhood_btn.init(unitBtnContainer, UnitType.robinhood);
		lancelot_btn.init(unitBtnContainer, UnitType.lancelot);
		archmage_btn.init(unitBtnContainer, UnitType.archmage);
	}
	
	public void showMsg(string s)
	{
		msgLb.text = s;
		
		// Recording the time here restarts the 3-second window that Update uses to blank the
		// label.
		lastShowMsgTime = Time.time;
	}
	
	/// <summary>
	/// Counts cheatSpeed calls; every fifth call changes the speed, and Update sets it back to
	/// zero.
	/// </summary>
	private int cheatSpeedID = 0;
	
	// Update is called once per frame
	void Update()
	{
		if(isRankWindowShowing)
		{
			rankWindowPanel.transform.localPosition = new Vector3(-640, 360, 0);
			rankWindowPanel.GetComponent<RankWindow>().openWindow();
			rankWindowPanel.gameObject.SetActive(true);
		}
		
		
		// The rank window is re-shown and the counter reset checked before the pause and game-over
		// returns, so both keep running while the game is stopped.
		int t = (int)(Mathf.Floor(Time.time));
		
		
		
		// This fires on every frame within a whole second that is a multiple of 10. For example,
		// at Time.time 20.4, t is 20 and the counter is reset.
		if(t % 10 == 0)
		{
			cheatSpeedID = 0;
		}
		
		
		
		// GetKey is true on each frame the key is held, so holding Escape quits the application.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		if(isPaused)
		{
			return;
		}
		if(isGameOver)
		{
			return;
		}
		
		// For example, a 0.02 s frame at speed 3 adds 0.06.
		gameLastTime += Time.deltaTime * Cheat.GAME_SPEED;
		
		if(Time.time - lastShowMsgTime > 3)
		{
			// Once the message is more than 3 seconds old, it is blanked here on every frame, and
			// each call resets lastShowMsgTime.
			showMsg(string.Empty);
		}
		// Castles only exist after gameStart, so before that the depth pass is skipped.
		if(this.myCastleInstance == null)
		{
			return;
		}
		// The units of both castles go into one list, so depths are compared across both sides.
		List<UnitBasic> unitBasicList = new List<UnitBasic>();
		
		for(int i = 0; i < myCastleInstance.units.Count; i++)
		{
			unitBasicList.Add(myCastleInstance.units[i]);
		}
		
		for(int i = 0; i < enemyCastleInstance.units.Count; i++)
		{
			unitBasicList.Add(enemyCastleInstance.units[i]);
		}
		
		for(int i = 0; i < unitBasicList.Count; i++)
		{
			if(unitBasicList[i].basicPanel == null)
			{
				unitBasicList.Remove(unitBasicList[i]);
				// After Remove, the next element moves into slot i, so i is stepped back to check
				// that slot again.
				i--;
			}
			
		}
		
		// Each ordered pair swaps depths when the higher unit also has the higher depth. For
		// example, A (y 100, depth 5) and B (y 50, depth 3) swap to A 3, B 5, which puts B in
		// front.
		for(int i = 0; i < unitBasicList.Count; i++)
		{
			for(int j = 0; j < unitBasicList.Count; j++)
			{
				float hh0 = unitBasicList[i].basicPanel.transform.localPosition.y;
				float hh1 = unitBasicList[j].basicPanel.transform.localPosition.y;
				if(unitBasicList[i] is Bullet)
				{
					// A bullet is compared by its y minus Config.BULLET_ATTITUDE, so it sorts by
					// the ground point below it rather than its drawn height.
					hh0 -= Config.BULLET_ATTITUDE;
				}
				if(unitBasicList[j] is Bullet)
				{
					hh1 -= Config.BULLET_ATTITUDE;
				}
				if(i != j && hh0 > hh1 && unitBasicList[i].basicPanel.depth > 
									   unitBasicList[j].basicPanel.depth)
				{
					int tmpDepth0 = unitBasicList[i].basicPanel.depth;
					int tmpDepth1 = unitBasicList[j].basicPanel.depth;
					unitBasicList[i].basicPanel.depth = tmpDepth1;
					unitBasicList[j].basicPanel.depth = tmpDepth0;
				}
			}
		}
	}
	
	/// <summary>
	/// When the player loses a unit, the enemy's killedNum goes up, and the reverse is also true.
	/// Arrow tower units are removed without counting, and each loop stops at the first match.
	/// </summary>
	public void removeUnitFromList(Unit u)
	{
		for(int i = 0; i < myCastleInstance.units.Count; i++)
		{
			if(u == myCastleInstance.units[i])
			{
				myCastleInstance.units.Remove(u);
				if(u.type != UnitType.arrowTower)
				{
					//我死了一个兵
					enemyCastleInstance.killedNum++;
				}
				break;
			}
		}
		
		for(int i = 0; i < enemyCastleInstance.units.Count; i++)
		{
			if(u == enemyCastleInstance.units[i])
			{
				enemyCastleInstance.units.Remove(u);
				
				if(u.type != UnitType.arrowTower)
				{
					myCastleInstance.killedNum++;
				}
				break;
			}
		}
	}
	
	public void removeBulletFromList(Bullet b)
	{
		bullets.Remove(b);
	}
	
	public void init()
	{
		mTrans = transform;
		
		// The top info panel gets its depth now but stays hidden until gameStart shows it.
		this.topInfoPanel.depth = DepthCfg.TOP_INFO;
		
		topInfoPanel.gameObject.SetActive(false);
		
		
		this.unitContainer.depth = DepthCfg.UNIT_CONTAINER;
		this.unitBtnContainer.depth = DepthCfg.UNITBTN_CONTAINER;
		
		isGameOver = false;
		
		msgLb.GetComponent<UIPanel>().depth = DepthCfg.TOP_INFO;
		
		Debug.LogError("sysConfig.curSeasonId = " + sysConfig.curSeasonId);
		
		// The season cycles 1 to 4. For example, 4 becomes 5 and then wraps to 1. The id picks the
		// background texture path.
		sysConfig.curSeasonId += 1;
		if(sysConfig.curSeasonId > 4)
		{
			sysConfig.curSeasonId = 1;
		}
		
		bgTexture.mainTexture = Resources.Load("bg/background_0" + sysConfig.curSeasonId) as Texture;
		
		// Both systems are switched off first because refreshPS only ever activates one.
		this.snowPS.gameObject.SetActive(false);
		this.rainPS.gameObject.SetActive(false);
		refreshPS();
	}
	
	/// <summary>
	/// 根据 声效设置 和 季节ＩＤ 决定显示哪个粒子系统
	/// </summary>
	public void refreshPS()
	{
		// Turning effects off hides both systems. Otherwise season 2 shows rain, season 4 shows
		// snow, and seasons 1 and 3 show neither.
		if(sysConfig.isEffectOn == 0)
		{
			this.snowPS.gameObject.SetActive(false);
			this.rainPS.gameObject.SetActive(false);
			return;
		}
		switch(sysConfig.curSeasonId)
		{
			case 1:
				
			break;
			case 2:
				this.rainPS.gameObject.SetActive(true);
			break;
			case 3:
				
			break;
			case 4:
				this.snowPS.gameObject.SetActive(true);
			break;
		}
	}
	
	
	public void gameStart()
	{
		// Only RANK values 1, 2 and 4 set an icon; any other value leaves the sprite unchanged.
		switch(sysConfig.RANK)
		{
			case 1:
				rankSp.spriteName = "footman_icon01";
			break;
			case 2:
				rankSp.spriteName = "knight_icon01";
			break;
			case 4:
				rankSp.spriteName = "lancelot_icon01";
			break;
		}
		gameStartTime = Time.time;
		// Buildings, buttons and castles are created here rather than in Start, so
		// myCastleInstance stays null and Update skips its work until the game begins.
		addBuildingBtns();
		addUnitBtns();
		addCastles();
		
		closeUnitHelpWindow();
		closeBuildingHelpWindow();
		closeConfigWindow();
		
		
		GuideInfo.showStep(1);
		
		this.topInfoPanel.gameObject.SetActive(true);
		
		playBgSound();
	}
	
	public void GameOver(bool _isWin)
	{
		Debug.LogError("胜利了吗？" + _isWin);
		
		// The static arrow tower flags are reset so that the next battle starts without them.
		Castle.isMyArrowTowerInCastle = false;
		Castle.isEnemyArrowTowerInCastle = false;
		
		this.snowPS.gameObject.SetActive(false);
		this.rainPS.gameObject.SetActive(false);
		
		// Setting this flag stops Update's game work from the next frame onward.
		isGameOver = true;
		
		isWin = _isWin;
		
		curBGSound.Stop();
		
		youWinLosePanel.depth = DepthCfg.YOU_WIN_LOSE;
		youWinLosePanel.gameObject.SetActive(true);
		youWinLosePanel.transform.localPosition = new Vector3(-640, 360, 0);
		
		if(isWin)
		{
			youWinLoseTexture.mainTexture = Resources.Load("bigImg/you_win_01") as Texture;
			// This uses the same isEffectSoundOn switch that playEffectSound checks.
			if(sysConfig.isEffectSoundOn == 1)
			{
				youWinSound.Play();
			}
			
		}
		else
		{
			youWinLoseTexture.mainTexture = Resources.Load("bigImg/you_lose_01") as Texture;
			if(sysConfig.isEffectSoundOn == 1)
			{
				youLoseSound.Play();
			}
		}
		
		youWinLosePanel.GetComponent<GameOverInfo>().showScore();
		
		// Destroy takes effect at the end of the frame, and the unit and bullet lists themselves
		// are not emptied here.
		clearAllUnits();
		clearAllBullets();
	}
	
	public void clearAllUnits()
	{
		for(int i = 0; i < myCastleInstance.units.Count; i++)
		{
			Destroy(myCastleInstance.units[i].gameObject);
		}
		
		for(int i = 0; i < enemyCastleInstance.units.Count; i++)
		{
			Destroy(enemyCastleInstance.units[i].gameObject);
		}
	}
	
	public void clearAllBullets()
	{
		for(int i = 0; i < bullets.Count ; i++)
		{
			Destroy(this.bullets[i].gameObject);
		}
	}
	
	public void attack()
	{
		// After the castle acts, guide step 3 is hidden and the attack sound plays if effect
		// sounds are on.
		myCastleInstance.attack();
		GuideInfo.hideStep(3);
		this.playEffectSound("attack");	
	}
	
	public void back()
	{
		myCastleInstance.back();
		GuideInfo.hideStep(4);
	}
	
	public void openUnitHelpWindow()
	{
		this.unitHelpWindowPanel.gameObject.SetActive(true);
		unitHelpWindowPanel.depth = DepthCfg.HELP_WINDOW;
		unitHelpWindowPanel.GetComponent<HelpWindow>().openWindow();
		unitHelpWindowPanel.transform.localPosition = new Vector3(-640, 360, 0);
	}
	
	/// <summary>
	/// 修理,或 不修理
	/// </summary>
	public void excuteFixCastle()
	{
		// Each call toggles repair of the player castle and hides guide step 5.
		isFixingMyCastle = !isFixingMyCastle;
		
		GuideInfo.hideStep(5);
	}
	
	public void closeUnitHelpWindow()
	{
		this.unitHelpWindowPanel.gameObject.SetActive(false);
	}
	
	public void openBuildingHelpWindow()
	{
		this.buildingHelpWindowPanel.gameObject.SetActive(true);
		buildingHelpWindowPanel.depth = DepthCfg.HELP_WINDOW;
		buildingHelpWindowPanel.GetComponent<HelpWindow>().openWindow();
		buildingHelpWindowPanel.transform.localPosition = new Vector3(-640, 360, 0);
	}
	
	public void closeBuildingHelpWindow()
	{
		this.buildingHelpWindowPanel.gameObject.SetActive(false);
	}
	
	
	public void closeConfigWindow()
	{
		this.configWindowPanel.gameObject.SetActive(false);
	}
	
	public void openConfigWindow()
	{
		// Unlike the help windows, this does not call SetActive.
		configWindowPanel.depth = DepthCfg.CONFIG_WINDOW;
	 	configWindowPanel.GetComponent<ConfigWindow>().openWindow();
		configWindowPanel.transform.localPosition = new Vector3(-640, 360, 0);
	}
	
	public void playBgSound()
	{
		
		curBGSound.Play();
	}
	
	public void playEffectSound(string str)
	{
		// A value of 0 mutes every effect sound, and a name not in the switch plays nothing.
		if(sysConfig.isEffectSoundOn == 0)
		{
			return;
		}
		switch(str)
		{
			case "attack":
				attackSound.Play();
			break;
			case "button":
				buttonSound.Play();
			break;
			case "youWin":
				youWinSound.Play();
			break;
			case "youLose":
				youLoseSound.Play();
			break;
		}
	}
	
	public void PlayAudioClip(AudioClip clip)
	{
		// The implicit Unity bool conversion makes this return for a null or destroyed clip.
		if(!clip){
			return;
		}
		// Each call adds its own AudioSource component, removed when the clip has played.
		AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
		audioSource.clip = clip;
		audioSource.minDistance = 1;
		audioSource.maxDistance = 50;
		// Volume falls off linearly from full at distance 1 to silence at 50.
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		audioSource.transform.localPosition = this.transform.localPosition;
		audioSource.Play();
		Destroy(audioSource, clip.length);
	}
	
	public void initSpeed()
	{
		// Speed 1 is shown with the "X1" sprite.
		Cheat.GAME_SPEED = 1;
		speedNumSp.spriteName = "X1";
	}
	
	public void changeSpeed()
	{
		GuideInfo.hideStep(6);
		// The speed cycles 1 → 3 → 5 → 1 with the sprites X1, X2 and X3. Any other value is left
		// unchanged.
		if(Cheat.GAME_SPEED == 1)
		{
			Cheat.GAME_SPEED = 3;
			speedNumSp.spriteName = "X2";
		}
		else if(Cheat.GAME_SPEED == 3)
		{
			Cheat.GAME_SPEED = 5;
			speedNumSp.spriteName = "X3";
		}
		else if(Cheat.GAME_SPEED == 5)
		{
			Cheat.GAME_SPEED = 1;
			speedNumSp.spriteName = "X1";
		}
	}
	
	public void cheatSpeed()
	{
		cheatSpeedID++;
		// Only every fifth call takes effect; for example, calls 5 and 10 change the speed, and
		// calls 1 to 4 do not.
		if(cheatSpeedID % 5 == 0)
		{
			changeSpeed();
		}
	}
	
	public GameData gameData;
	/// <summary>
	/// Created in Start; init, refreshPS, gameStart and the sound methods read its season, rank and
	/// switch values.
	/// </summary>
	public SysConfig sysConfig;
	
	/// <summary>
	/// Set to one of the three tracks in Start; playBgSound and GameOver start and stop it.
	/// </summary>
	public UnityEngine.AudioSource curBGSound;
	public UnityEngine.AudioSource BGSound01;
	public UnityEngine.AudioSource BGSound02;
	public UnityEngine.AudioSource BGSound03;
	
	public UnityEngine.AudioSource attackSound;
	public UnityEngine.AudioSource youWinSound;
	public UnityEngine.AudioSource youLoseSound;
	public UnityEngine.AudioSource buttonSound;
}
