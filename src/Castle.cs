/*
 * Runs one side's castle in the battle: its gold, life, buildings, unit training and fielded
 * units, plus its NGUI panel with labels, repair hammer and fire sprites. init must run first,
 * because the isEnemy setter and Start both read basicPanel. Awake fills life, and Start sets
 * starting gold and gives an enemy castle an AI. Each Update adds gold, runs repair, copies the
 * player's labels to Main's HUD, spreads attack orders and scales fire to lost life, while OnGUI
 * rewrites the castle's own labels. Purchases charge gold and set flags that buildingOk and
 * SendUnitToScene later complete, and rank from owned buildings caps the unit count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 城堡类
/// </summary>
public class Castle : MonoBehaviour {

    //城堡的可预设对象
    public GameObject prefeb;

    //城堡的UI对象
    public GameObject ui;
    //城堡的图片
    public UISprite sp;

    //基本面板
    public UIPanel basicPanel;

    //金币数值的标签
    public UILabel goldLabel;

    //城堡上单位数值的标签
    public UILabel unitLabel;

    //击杀数值的标签
    public UILabel killedLabel;

    //城堡生命数值的标签
    public UILabel lifeLabel;

    //修理时的锤子动画
    public UISprite hammerSp;
    //着火的动画
    public UISprite bigFireSp;
    /// <summary>
    /// The two smaller fire sprites: Update shows the first below 80% life and the second below
    /// 50%, while the big one appears below 30%.
    /// </summary>
    public UISprite littleFireSp1;
    public UISprite littleFireSp2;

    /// <summary>
    /// 城市的等级
    /// </summary>
    private int _level = 1;

    //金币
    public float gold = 0f;

    //城堡的死亡次数
    public int killedNum = 0;
    //当前的城堡生命
    public float curCastleLife;
    //最大城堡生命
    public float maxCastleLife;

    //建筑标志位
    public bool isBuildingBarracks = false;
    /// <summary>
    /// Each building has a flag pair: its BuildX method sets isBuildingX after charging gold, and
    /// buildingOk clears it and sets isHaveX. Owning a blacksmith, church, magic room, stable,
    /// canon room or pub feeds rank, the mill raises gold income, and the arrow tower spawns a
    /// tower unit.
    /// </summary>
    public bool isHaveBarracks = false;

    public bool isBuildingBlackSmith = false;
    public bool isHaveBlackSmith = false;

    public bool isBuildingChurch = false;
    public bool isHaveChurch = false;

    public bool isBuildingMill = false;
    public bool isHaveMill = false;

    public bool isBuildingMagicRoom = false;
    public bool isHaveMagicRoom = false;

    public bool isBuildingArrowTower = false;
    public bool isHaveArrowTower = false;

    /// <summary>
    /// Static, so one value is shared by every Castle instance. SendUnitToScene sets it when an
    /// enemy tower is spawned and arrowTowerCollapsed clears it, which keeps the enemy side at one
    /// tower on the field.
    /// </summary>
    public static bool isEnemyArrowTowerInCastle = false;

    public bool isBuildingStable = false;
    public bool isHaveStable = false;

    public bool isBuildingCanonRoom = false;
    public bool isHaveCanonRoom = false;

    public bool isBuildingPub = false;
    public bool isHavePub = false;

    //军营标志位
    public bool isBuildingFootMan = false;
    /// <summary>
    /// Per-unit-type training flags: BuyUnit sets the one for the type it accepts and refuses that
    /// type again while it is true.
    /// </summary>
    public bool isBuildingBowMan = false;
    public bool isBuildingPrayer = false;
    public bool isBuildingMagician = false;
    public bool isBuildingKnight = false;
    public bool isBuildingCanon = false;
    public bool isBuildingRobinhood = false;
    public bool isBuildingLancelot = false;
    public bool isBuildingArchmage = false;

    //士兵显示区
    public UIPanel unitPanel;
    

    //士兵
    public List<Unit> units = new List<Unit>();

    /// <summary>
    /// Counts units on the field, leaving out this side's arrow tower while its static in-scene
    /// flag is set. Example: 4 entries including the tower give 3. A null list gives 0, and the
    /// result is clamped so it cannot go below 0.
    /// </summary>
    public int curUnitInScene
    {
        get
        {
            if (units == null)
            {
                return 0;
            }
            int num = units.Count;

            //计算己方箭塔是否在场
            //只计算箭塔的移动状态，不计算建造状态
            if ((!isEnemy && isMyArrowTowerInCastle)
                || (isEnemy && isEnemyArrowTowerInCastle)
                )
            {
                num--;
            }

            if (num < 0)
            {
                num = 0;
            }

            return num;
        }
    }

    float hammerStartX = 0f;

    /// <summary>
    /// 初始化之前是否要作为敌方（有时候要通过level计算，留到创建时设置）
    /// </summary>
    bool _isEnemy = false;

    /// <summary>
    /// Plain wrapper over _level; defendPower indexes PowerCfg.CASTLE_DEFEND_POWER with it, and
    /// SendUnitToScene passes it to each new Unit.
    /// </summary>
    public int level
    {
        get {
            return _level;
        }
        set
        {
            this._level = value;
        }
    }

    /// <summary>
    /// 城堡的等级
    /// </summary>
    public int rank
    {
        // Rank comes from the single highest building owned, checked from pub (7) down to
        // blacksmith (2), else 1; barracks, mill and arrow tower don't count. Example: a church
        // plus a stable give 5, because the stable check comes first. getMaxUnit indexes
        // Cheat.UNIT_NUM_ARR with it.
        get
        {
            //修道院

            if (isHavePub)
            {
                return 7;
            }

            //大炮房

            if (isHaveCanonRoom)
            {
                return 6;
            }

            //马厩房
            if (isHaveStable)
            {
                return 5;
            }

            //魔法屋
            if (isHaveMagicRoom)
            {
                return 4;
            }

            //教堂
            if (isHaveChurch)
            {
                return 3;
            }

            //铁匠铺

            if (isHaveBlackSmith)
            {
                return 2;
            }

            return 1;
        }
    }

    /// <summary>
    /// 受到伤害
    /// </summary>
    /// <param name="_life"></param>
    public void beDemage(float _life)
    {
        //1.游戏结束时不管
        if (Main.getInstance().isGameOver)
        {
            return;
        }

        // Damage is applied later by the coroutine, so several hits in quick succession each run
        // their own delayed subtraction.
        StartCoroutine(beDemageDelay(_life));
    }

    /// <summary>
    /// 带延迟处理信息
    /// </summary>
    /// <returns></returns>
    IEnumerator beDemageDelay(float _life)
    {
        // The game may have ended during the wait, so the game-over check is repeated after it.
        yield return new WaitForSeconds(Config.DEMAGE_DELAY);

        //1.游戏结束时不管
        if (Main.getInstance().isGameOver)
        {
            yield break;
        }

        // Reads the player's life slider whichever castle is hit, calling GuideInfo.showStep(5)
        // once the player's castle is shown below 90%.
        if (Main.getInstance().myCastleLifeSlider.value < 0.9f)
        {
            GuideInfo.showStep(5);
        }

        //考虑护盾的减伤时不准确，加上伤害延迟
        curCastleLife -= _life;

        // At zero or below, life is clamped and both HUD sliders are refreshed here, since Update
        // returns early once the game is over. The losing side picks the result: the player's
        // castle falling calls GameOver(false), the enemy's calls GameOver(true).
        if (curCastleLife <= 0)
        {
            curCastleLife = 0;
            Main.getInstance().myCastleLifeSlider.value = Main.getInstance().myCastleInstance.lifePercent;
            Main.getInstance().enemyCastleLifeSlider.value = Main.getInstance().enemyCastleInstance.lifePercent;

            if (!isEnemy)
            {
                Debug.LogError("失败！");

                Main.getInstance().GameOver(false);
            }
            else
            {
                Debug.LogError("胜利！");

                Main.getInstance().GameOver(true);
            }
        }
    }

    /// <summary>
    /// Unit cap for the current rank from Cheat.UNIT_NUM_ARR: rank 1 allows 3 units and rank 7
    /// allows 10. Index 0 is not reached, because rank is at least 1.
    /// </summary>
    public int getMaxUnit()
    {
        return Cheat.UNIT_NUM_ARR[rank];
    }

    /// <summary>
    /// Fraction of life left, e.g. 1500 / 5000 = 0.3. This is float division, so a maxCastleLife of
    /// 0 gives NaN or infinity rather than an exception.
    /// </summary>
    public float lifePercent
    {
        get {
            return curCastleLife / maxCastleLife;
        }
    }

    /// <summary>
    /// 城堡的防御力
    /// </summary>
    public float defendPower
    {
        get {

            // Indexed by level, not rank, so building does not change it; only setting level does.
            return PowerCfg.CASTLE_DEFEND_POWER[level];
        }
    }

    //移动速度为0.2米每秒
    float unitMoveSpeed = 0.2f;

    /// <summary>
    /// Runs before the first frame and looks up the hammer and fire sprites under basicPanel, so
    /// init must already have created the panel. An enemy castle gets an AI component that is
    /// handed this castle; the ai property fetches it again on each access.
    /// </summary>
    void Start()
    {
        if (!isEnemy)
        {
            gold = Cheat.MY_START_GOLD;
        }
        else
        {
            gold = Cheat.ENEMY_START_GOLD;

            gameObject.AddComponent<AI>().castle = this;
        }

        if (hammerSp == null)
        {
            // The hammer is looked up only if it was not assigned in the inspector, while the
            // three fire sprites are always looked up, replacing any assigned ones.
            hammerSp = basicPanel.transform.FindChild("hammerSp").GetComponent<UISprite>();
        }

        bigFireSp = (basicPanel.transform.FindChild("bigFireSp").GetComponent<UISprite>());
        littleFireSp1 = (basicPanel.transform.FindChild("littleFireSp1").GetComponent<UISprite>());
        littleFireSp2 = (basicPanel.transform.FindChild("littleFireSp2").GetComponent<UISprite>());

        // All effect sprites start hidden; Update and showAndMoveHammer turn them on as needed.
        hammerSp.transform.gameObject.SetActive(false);

        bigFireSp.transform.gameObject.SetActive(false);

        littleFireSp1.transform.gameObject.SetActive(false);

        littleFireSp2.transform.gameObject.SetActive(false);

        //2014-11-4 新加火焰循环播放
        bigFireSp.enabled = false;
        littleFireSp1.enabled = false;
        littleFireSp2.enabled = false;

        // Mirrors the whole panel for the enemy side. init sets this scale back to 1, so the
        // mirroring holds only if init ran before Start.
        if (isEnemy)
        {
            basicPanel.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Looks up the AI component on each access. Unity returns null when there is none, as on the
    /// player's castle, so getBuildingUnitNum reads it only when isEnemy is true.
    /// </summary>
    public AI ai
    {
        get
        {
            return gameObject.GetComponent<AI>();
        }
    }

    /// <summary>
    /// Builds the castle UI from the prefab, finds its sprite and labels by child name (sp,
    /// goldNum, unitNum, killedNum, lifeLb) and attaches the panel under parent. It must run before
    /// isEnemy is set, because the setter places the panel only when basicPanel is not null, and
    /// before Start, which searches basicPanel's children.
    /// </summary>
    public void init(UIPanel parent)
    {
        if (!isEnemy)
        {
            prefeb = Main.getInstance().myCastlePrefeb;
        }
        else
        {
            prefeb = Main.getInstance().myCastlePrefeb;
        }
        ui = GameObject.Instantiate(prefeb) as GameObject;
        basicPanel = ui.GetComponent<UIPanel>();
        sp = ui.transform.FindChild("sp").GetComponent<UISprite>();
        goldLabel = ui.transform.FindChild("goldNum").GetComponent<UILabel>();
        unitLabel = ui.transform.FindChild("unitNum").GetComponent<UILabel>();
        killedLabel = ui.transform.FindChild("killedNum").GetComponent<UILabel>();
        lifeLabel = ui.transform.FindChild("lifeLb").GetComponent<UILabel>();

        Util.setPanelParent(basicPanel, parent);

        sp.atlas = Atlas.getInstance().atlas;

        basicPanel.transform.localScale = new Vector3(1f, 1f, 1f);

        basicPanel.depth = 2;
    }

    /// <summary>
    /// Setting the side also places the panel when it exists, at y 30. The player's castle goes to
    /// x = -CASTLE_START_X + half the sprite width (integer division), and the enemy's to the
    /// mirrored position. Example: CASTLE_START_X 500 and a width of 200 give -400 and 400. The
    /// enemy's sprite is also flipped with a negative x scale.
    /// </summary>
    public bool isEnemy
    {
        get { return _isEnemy; }
        set
        {
            _isEnemy = value;

            if (basicPanel != null)
            {
                if (!_isEnemy)
                {
                    float x = -1 * Config.CASTLE_START_X + sp.width / 2;
                    basicPanel.transform.localPosition = new Vector3(x, 30);
                }
                else
                {
                    float x = Config.CASTLE_START_X - sp.width / 2;
                    basicPanel.transform.localPosition = new Vector3(x, 30);

                    //因为属于同一个UIPanel，所以每个都转
                    sp.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
            }
        }
    }

	/// <summary>
	/// Starts the castle at full life, choosing the Cheat maximum by the value isEnemy holds when
	/// Awake runs.
	/// </summary>
	void Awake()
    {
        if (isEnemy)
        {
            maxCastleLife = Cheat.ENEMY_CASTLE_MAX_LIFE_1;
        }
        else
        {
            maxCastleLife = Cheat.MY_CASTLE_MAX_LIFE_1;
        }

        curCastleLife = maxCastleLife;
	}

    /// <summary>
    /// +1 or -1: the direction in which showAndMoveHammer rotates the repair hammer each frame.
    /// </summary>
    int hammerMoveDir = 1;

    void hideHammer()
    {
        hammerSp.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// One repair tick, called by Update every frame while repair is on. It charges
    /// Price.FIX_CASTLE * GAME_SPEED gold and adds 0.1 * GAME_SPEED life per frame rather than per
    /// second, so the repair rate follows the frame rate. At 60 frames a second and speed 1, that
    /// is 6 life a second.
    /// </summary>
    void showAndMoveHammer()
    {
        hammerSp.transform.gameObject.SetActive(true);

        //只有在修理的时候才会扣金币
        gold -= Price.FIX_CASTLE * Cheat.GAME_SPEED;

        curCastleLife += 0.1f * Cheat.GAME_SPEED;

        // Swings the hammer by GAME_SPEED degrees around z, reversing when the z component of its
        // local rotation quaternion leaves the range 0 to 0.2.
        hammerSp.gameObject.transform.Rotate(0, 0, hammerMoveDir * Cheat.GAME_SPEED);

        if (hammerSp.transform.localRotation.z < 0)
        {
            hammerMoveDir = 1;
        }
        else if (hammerSp.transform.localRotation.z > 0.2f)
        {
            hammerMoveDir = -1;

            Debug.LogError("转向了！");
        }
    }

    /// <summary>
    /// Time.time of each fire sprite's last frame change; fireStep measures its intervals from
    /// these.
    /// </summary>
    float lastLittleFire1StepTime = 0;
    float lastLittleFire2StepTime = 0;
    float lastBigFireStepTime = 0;

    /// <summary>
    /// Current animation frame of each fire, cycling 1 to 6.
    /// </summary>
    int littleFire1Id = 1;
    int littleFire2Id = 1;
    int bigFireId = 1;

    /// <summary>
    /// Fire animation steps per second before GAME_SPEED is applied, copied from SpeedCfg when the
    /// castle is created.
    /// </summary>
    float fireStepSpeed = SpeedCfg.FIRE_STEP_SPEED;

    /// <summary>
    /// Per-frame game logic, skipped while paused or after game over. It runs in this order:
    /// repair, gold income, HUD copy (player only), attack propagation, then fire sprites.
    /// </summary>
    void Update()
    {
        if (Main.getInstance().isPaused)
        {
            return;
        }

        //1.游戏结束时不管
        if (Main.getInstance().isGameOver)
        {
            return;
        }

        //为了游戏效果不应该持续修城堡到消失
        if (!isEnemy)
        {
            // Repair runs while Main's flag for this side is on. It stops itself, clearing that
            // flag, once gold is at or below 0 or life is full; otherwise the hammer stays hidden.
            if (Main.getInstance().isFixingMyCastle)
            {
                //2013-12-31 为了极速胜利
                if (gold <= 0 || lifePercent >= 1)
                {
                    Main.getInstance().isFixingMyCastle = false;

                    hideHammer();
                }
                else
                {
                    showAndMoveHammer();
                }
            }
            else
            {
                hideHammer();
            }
        }
        else
        {
            if (Main.getInstance().isFixingEnemyCastle)
            {
                //2013-12-31 为了极速胜利
                if (gold <= 0 || lifePercent >= 1)
                {
                    Main.getInstance().isFixingEnemyCastle = false;

                    hideHammer();
                }
                else
                {
                    showAndMoveHammer();
                }
            }
            else
            {
                hideHammer();
            }
        }

        //城堡增加战斗资源
        float mill_beishu = 1;
        //拥有磨坊后战斗资源产生速度乘以1.2
        if (isHaveMill)
        {
            mill_beishu = SpeedCfg.CASTLE_GOLD_RASE_SPEED_BEISHU;
        }

        // Income per frame is deltaTime * CASTLE_GOLD_RAISE_SPEED * mill multiplier * (20 + rank)
        // / 20 * GAME_SPEED. The expression is float from the left, so (20 + rank) / 20 is not
        // integer-divided. Example: rank 7 adds 35% (27 / 20 = 1.35), and rank 1 adds 5%.
        gold += Time.deltaTime * SpeedCfg.CASTLE_GOLD_RAISE_SPEED
                            * mill_beishu
                            * (20 + rank) / 20
                            * Cheat.GAME_SPEED;

        // Only the player's castle feeds Main's HUD. The texts copied are the ones OnGUI wrote
        // into this castle's labels, and Unity calls OnGUI after Update, so the HUD shows values
        // from the previous frame.
        if (!isEnemy
            && Main.getInstance().goldNumLb != null)
        {
            // Any exception while updating the HUD is caught and dropped, so the unit and fire
            // logic below still runs this frame.
            try
            {
                Main.getInstance().goldNumLb.text = goldLabel.text;
                Main.getInstance().unitNumLb.text = unitLabel.text;
                Main.getInstance().killedNumLb.text = killedLabel.text;
                Main.getInstance().lostNumLb.text = Main.getInstance().enemyCastleInstance.killedNum.ToString();
                Main.getInstance().scoreLb.text = Main.getInstance().score.ToString();

                Main.getInstance().myCastleLifeSlider.value = Main.getInstance().myCastleInstance.lifePercent;
                Main.getInstance().enemyCastleLifeSlider.value = Main.getInstance().enemyCastleInstance.lifePercent;


                Util.setLifeSliderColor(Main.getInstance().myCastleLifeSlider);
                Util.setLifeSliderColor(Main.getInstance().enemyCastleLifeSlider);
            }
            catch (Exception ex)
            {

            }
        }

        //单位出击逻辑
        //先寻找在城市中的士兵，如果有士兵在攻击，则其余的士兵也和他攻击的目标相同
        //本部分代码只执行真实单位

        //先查看是否有攻击的
        for (int i = 0; i < units.Count; ++i)
        {
            // Once any unit is attacking, every WAIT unit switches to ATTACK. The outer loop stops
            // at the first attacker, because one inner pass already covers all waiting units.
            if (units[i].status == UnitStatus.ATTACK)
            {
                for (int j = 0; j < units.Count; ++j)
                {
                    if (units[j].status == UnitStatus.WAIT)
                    {
                        units[j].status = UnitStatus.ATTACK;
                    }
                }

                //提前结束，不执行下一个
                break;
            }
        }

        //3个火焰 - 随着生命减少火势加大

        littleFireSp1.gameObject.SetActive(lifePercent < 0.8f);
        // Each threshold toggles both the GameObject and the sprite's enabled flag, and fireStep
        // animates only enabled sprites. With 5000 max life, the small fires appear below 4000 and
        // 2500 life and the big one below 1500.
        littleFireSp1.enabled = (lifePercent < 0.8f);

        littleFireSp2.gameObject.SetActive(lifePercent < 0.5f);
        littleFireSp2.enabled = (lifePercent < 0.5f);

        bigFireSp.gameObject.SetActive(lifePercent < 0.3f);
        bigFireSp.enabled = (lifePercent < 0.3f);

        //2014-11-4 火焰往上阵
        fireStep();
    }

    /// <summary>
    /// Advances each enabled fire sprite one frame when more than 1 / (fireStepSpeed * GAME_SPEED)
    /// seconds have passed since its last step. After 6 the id becomes 7 and is reset to 1, so
    /// names run from 01 to 06. Each fire keeps its own timer and frame, so a sprite that was just
    /// enabled steps on its next check.
    /// </summary>
    void fireStep()
    {
        if (littleFireSp1.enabled
            && Time.time - lastLittleFire1StepTime > 1f / (fireStepSpeed * Cheat.GAME_SPEED))
        {
            //小火焰1更新位置
            lastLittleFire1StepTime = Time.time;

            littleFire1Id++;

            int MAX_NUM = 6;

            if (littleFire1Id == MAX_NUM + 1)
            {
                littleFire1Id = 1;
            }

            littleFireSp1.spriteName = "castleLittleFire0" + littleFire1Id;
        }

        if (littleFireSp2.enabled
            && Time.time - lastLittleFire2StepTime > 1f / (fireStepSpeed * Cheat.GAME_SPEED))
        {
            //小火焰2更新位置
            lastLittleFire2StepTime = Time.time;

            littleFire2Id++;

            int MAX_NUM = 6;

            if (littleFire2Id == MAX_NUM + 1)
            {
                littleFire2Id = 1;
            }

            littleFireSp2.spriteName = "castleLittleFire0" + littleFire2Id;
        }

        if (bigFireSp.enabled
            && Time.time - lastBigFireStepTime > 1f / (fireStepSpeed * Cheat.GAME_SPEED))
        {
            //大火焰更新位置
            lastBigFireStepTime = Time.time;

            bigFireId++;

            int MAX_NUM = 6;

            if (bigFireId == MAX_NUM + 1)
            {
                bigFireId = 1;
            }

            bigFireSp.spriteName = "castleBigFire0" + bigFireId;
        }
    }

    /// <summary>
    /// Refreshes this castle's own labels, again skipped while paused or after game over. Unity may
    /// call OnGUI several times a frame, and each call rewrites the same text.
    /// </summary>
    void OnGUI()
    {
        if (Main.getInstance().isPaused)
        {
            return;
        }

        //1.游戏结束时不管
        if (Main.getInstance().isGameOver)
        {
            return;
        }

        //其实不管那么多显示金币数量了，简化2
        if (goldLabel)
        {
            // Gold is shown truncated toward zero by the int cast.
            goldLabel.text = (int)gold + "";

            //能造多少人是根据当前的军队人数而计算的，如及时刚造完还没出城堡也不算
            int buildNum = curUnitInScene + getBuildingUnitNum();

            if (buildNum < 0)
            {
                buildNum = 0;
            }

            // Shows units on the field plus types in training against the rank cap; e.g. 2 on the
            // field and 1 in training at rank 1 read 3/3.
            unitLabel.text = buildNum + "/" + getMaxUnit();

            // Life is clamped to 0 here as well, so the label never shows a negative value.
            if (curCastleLife < 0)
            {
                curCastleLife = 0;
            }

            lifeLabel.text = (int)curCastleLife + "/" + (int)maxCastleLife;

            killedLabel.text = killedNum + "";
        }

    }

    /// <summary>
    /// 城堡建设完毕时根据传递的建筑类型建设相应的建筑
    /// </summary>
    public void buildingOk(BuildingType type)
    {    
        // Completion updates only the player's castle; for an enemy castle the call changes
        // nothing. Each case moves a building from in progress to owned, which can raise rank and
        // with it the unit cap.
        if (!isEnemy)
        {
            switch (type)
            {
                case BuildingType.barracks:
                    isHaveBarracks = true;
                    isBuildingBarracks = false;

                    //兵营建造完毕，就应该造兵了，指引
                    GuideInfo.showStep(2);
                    break;

                case BuildingType.blacksmith:
                    isHaveBlackSmith = true;
                    isBuildingBlackSmith = false;	
                    break;

                case BuildingType.church:
                    isHaveChurch = true;
                    isBuildingChurch = false;
                    break;

                case BuildingType.mill:
                    isHaveMill = true;
                    isBuildingMill = false;        
                    break;

                case BuildingType.magicRoom:
                    isHaveMagicRoom = true;
                    isBuildingMagicRoom = false;
                    break;

                case BuildingType.arrowTower:
                    // The tower unit is spawned through SendUnitToScene, which refuses it if this
                    // side already has one on the field.
                    isHaveArrowTower = true;
                    isBuildingArrowTower = false;

                    //箭塔要自动出现在城堡内
                    SendUnitToScene(UnitType.arrowTower);
                    break;

                case BuildingType.stable:
                    isHaveStable = true;
                    isBuildingStable = false;
                    break;

                case BuildingType.canonRoom:
                    isHaveCanonRoom = true;
                    isBuildingCanonRoom = false;
                    break;

                case BuildingType.pub:
                    isHavePub = true;
                    isBuildingPub = false;
                    break;
            }
        }

    }

    /// <summary>
    /// Dispatches to the BuildX method for the type; a type with no case does nothing.
    /// </summary>
    public void build(BuildingType type)
    {
        switch (type)
        {
            case BuildingType.barracks:
                BuildBarracks();
                break;

            case BuildingType.blacksmith:
                BuildBlackSmith();
                break;

            case BuildingType.church:
                BuildChurch();
                break;

            case BuildingType.mill:
                BuildMill();
                break;

            case BuildingType.magicRoom:
                BuildMagicRoom();
                break;
        

            case BuildingType.arrowTower:
                BuildArrowTower();
                break;
           

            case BuildingType.stable:
                BuildStable();
                break;
            

            case BuildingType.canonRoom:
                BuildCanonRoom();
                break;
            

            case BuildingType.pub:
                BuildPub();
                break;        
        }
    }
    
    //建筑时也可以走这些逻辑，都一样
    public void BuildBarracks()
    {
        // The checks run in order: already in progress, already owned, then price. Each failure
        // shows a message, which only the player sees. Only when all pass is gold charged and the
        // in-progress flag set, and completion arrives later through buildingOk. Example: 300 gold
        // against a price of 400 leaves gold and flags untouched.
        if (isBuildingBarracks)
        {
            showMsg("Now is building BARRACKS! ");
        }
        else if (isHaveBarracks)
        {
            showMsg("BARRACKS is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.barracks))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.barracks);

            isBuildingBarracks = true;

            if (!isEnemy)
            {
                // Only the player's castle updates Main's matching building object; the enemy side
                // changes just its own flags.
                Main.getInstance().barracks.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same check-charge-flag sequence as BuildBarracks, for the blacksmith, whose ownership lifts
    /// rank to at least 2.
    /// </summary>
    public void BuildBlackSmith()
    {
        if (isBuildingBlackSmith)
        {
            showMsg("Now is building BLACKSMITH! ");
        }
        else if (isHaveBlackSmith)
        {
            showMsg("BLACKSMITH is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.blacksmith))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.blacksmith);

            isBuildingBlackSmith = true;

            if (!isEnemy)
            {
                Main.getInstance().blackSmith.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same sequence for the church, which lifts rank to at least 3.
    /// </summary>
    public void BuildChurch()
    {
        if (isBuildingChurch)
        {
            showMsg("Now is building CHURCH! ");
        }
        else if (isHaveChurch)
        {
            showMsg("CHURCH is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.church))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.church);

            isBuildingChurch = true;

            if (!isEnemy)
            {
                Main.getInstance().church.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same sequence for the mill, which raises gold income in Update instead of rank.
    /// </summary>
    public void BuildMill()
    {
        if (isBuildingMill)
        {
            showMsg("Now is building MILL! ");
        }
        else if (isHaveMill)
        {
            showMsg("MILL is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.mill))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.mill);

            isBuildingMill = true;

            if (!isEnemy)
            {
                Main.getInstance().mill.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same sequence for the magic room, which lifts rank to at least 4.
    /// </summary>
    public void BuildMagicRoom()
    {
        if (isBuildingMagicRoom)
        {
            showMsg("Now is building MAGICROOM! ");
        }
        else if (isHaveMagicRoom)
        {
            showMsg("MAGICROOM is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.magicRoom))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.magicRoom);

            isBuildingMagicRoom = true;

            if (!isEnemy)
            {
                Main.getInstance().magicRoom.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same sequence for the arrow tower, whose completion spawns a tower unit.
    /// </summary>
    public void BuildArrowTower()
    {
        if (isBuildingArrowTower)
        {
            showMsg("Now is building ARROWTOWER! ");
        }
        else if (isHaveArrowTower)
        {
            showMsg("ARROWTOWER is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.arrowTower))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.arrowTower);

            isBuildingArrowTower = true;

            if (!isEnemy)
            {
                Main.getInstance().arrowTower.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same sequence for the stable, which lifts rank to at least 5.
    /// </summary>
    public void BuildStable()
    {
        if (isBuildingStable)
        {
            showMsg("Now is building STABLE! ");
        }
        else if (isHaveStable)
        {
            showMsg("STABLE is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.stable))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.stable);

            isBuildingStable = true;

            if (!isEnemy)
            {
                Main.getInstance().stable.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same sequence for the canon room, which lifts rank to at least 6.
    /// </summary>
    public void BuildCanonRoom()
    {
        if (isBuildingCanonRoom)
        {
            showMsg("Now is building CANONROOM! ");
        }
        else if (isHaveCanonRoom)
        {
            showMsg("CANONROOM is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.canonRoom))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.canonRoom);

            isBuildingCanonRoom = true;

            if (!isEnemy)
            {
                Main.getInstance().canonRoom.status = BuildingStatus.building;
            }
        }
    }

    /// <summary>
    /// Same sequence for the pub, which lifts rank to 7 and changes BuyUnit's cap message.
    /// </summary>
    public void BuildPub()
    {
        if (isBuildingPub)
        {
            showMsg("Now is building Pub! ");
        }
        else if (isHavePub)
        {
            showMsg("Pub is already builded!");
        }
        else
        {
            if (gold < Price.getPriceByBuildingType(BuildingType.pub))
            {
                showMsg("Not enough gold!");
                return;
            }

            gold -= Price.getPriceByBuildingType(BuildingType.pub);

            isBuildingPub = true;

            if (!isEnemy)
            {
                Main.getInstance().pub.status = BuildingStatus.building;
            }
        }
    }
    /// <summary>
    /// Counts unit types currently in training, at most 9 (one per type). An enemy castle reads its
    /// AI's training statuses, and the player's reads Main's training buttons. OnGUI and BuyUnit
    /// add this to curUnitInScene, so units still in training count toward the cap.
    /// </summary>
    public int getBuildingUnitNum()
    {
        int num = 0;

        if (isEnemy)
        {
            if (ai.footmanTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.bowmanTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.prayerTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.magicianTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.knightTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.canonTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.robinhoodTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.lancelotTrainingStatus == TrainingStatus.training)
            {
                num++;
            }

            if (ai.archmageTrainingStatus == TrainingStatus.training)
            {
                num++;
            }
        }
        else
        {
            if (Main.getInstance().footman_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().bowman_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().prayer_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().magician_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().knight_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().canon_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().robinhood_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().lancelot_btn.status == TrainingStatus.training)
            {
                num++;
            }

            if (Main.getInstance().archmage_btn.status == TrainingStatus.training)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Starts training one unit if the cap, gold and the per-type flag allow it, returning true on
    /// success. Gold is checked before the per-type flag, so a type that is both too expensive and
    /// already training reports gold. Types without a case, such as arrowTower, never count as
    /// training and set no flag.
    /// </summary>
    public bool BuyUnit(UnitType type)
    {
        //加上建造的
        if (curUnitInScene + getBuildingUnitNum() >= getMaxUnit())
        {
            // With a pub the rank is already 7, the highest, so no building can raise the cap
            // further.
            if (isHavePub)
            {
                showMsg("You can't train more units!");
            }
            else
            {
                showMsg("Build more room to train more units!");
            }

            return false;
        }

        bool isTraining = false;

        switch (type)
        {
            case UnitType.footman:
                isTraining = isBuildingFootMan;
                break;

            case UnitType.bowman:
                isTraining = isBuildingBowMan;
                break;

            case UnitType.prayer:
                isTraining = isBuildingPrayer;
                break;

            case UnitType.magician:
                isTraining = isBuildingMagician;
                break;

            case UnitType.knight:
                isTraining = isBuildingKnight;
                break;
        
            case UnitType.canon:
                isTraining = isBuildingCanon;
                break;

            case UnitType.robinhood:
                isTraining = isBuildingRobinhood;
                break;

            case UnitType.lancelot:
                isTraining = isBuildingLancelot;
                break;

            case UnitType.archmage:
                isTraining = isBuildingArchmage;
                break;
        }

        int price = Price.getPriceByUnitType(type);

        if (gold < price)
        {
            showMsg("Not enough gold! ");

            return false;
        }

        if (isTraining)
        {
            showMsg("Now is training " + Name.getNameByUnitType(type) + "! ");

            return false;
        }

        // Gold is charged only after every check has passed.
        gold -= price;

        switch (type)
        {
            case UnitType.footman:
                isBuildingFootMan = true;
                break;

            case UnitType.bowman:
                isBuildingBowMan = true;
                break;

            case UnitType.prayer:
                isBuildingPrayer = true;
                break;

            case UnitType.magician:
                isBuildingMagician = true;
                break;

            case UnitType.knight:
                isBuildingKnight = true;
                break;

            case UnitType.canon:
                isBuildingCanon = true;
                break;

            case UnitType.robinhood:
                isBuildingRobinhood = true;
                break;

            case UnitType.lancelot:
                isBuildingLancelot = true;
                break;

            case UnitType.archmage:
                isBuildingArchmage = true;
                break;
        }

        // The message uses the enum name in upper case, e.g. FOOTMAN.
        showMsg("Training " + type.ToString().ToUpper() + "......");

        return true;
    }

    /// <summary>
    /// Spawn x just outside the castle sprite, on the side facing the enemy: panel x plus half the
    /// sprite width plus 10 for the player, and minus both for the enemy. Example: a panel at -400
    /// with width 200 gives -290.
    /// </summary>
    public float getUnitBornPositionX()
    {
        float x = 0;

        if (isEnemy)
        {
            x = basicPanel.transform.localPosition.x
                - sp.GetComponent<UISprite>().width / 2 - 10;
        }
        else
        {
            x = basicPanel.transform.localPosition.x
              + sp.GetComponent<UISprite>().width / 2 + 10;
        }

        return x;
    }

    /// <summary>
    /// 往军队中添加一个兵种
    /// </summary>
    /// <param name="type"></param>
    public void SendUnitToScene(UnitType type)
    {
        //箭塔只能有一个
        if (type == UnitType.arrowTower)
        {
            //自己的箭塔在场则不出产
            if ((!isEnemy && isMyArrowTowerInCastle) 
                || (isEnemy && isEnemyArrowTowerInCastle)
                )
            {
                return;
            }

            // The static flag is set before the unit is created, so a second request for this side
            // is refused until arrowTowerCollapsed clears it.
            if (isEnemy)
            {
                isEnemyArrowTowerInCastle = true;
            }
            else
            {
                isMyArrowTowerInCastle = true;
            }
        }

        // A new unit is made from Main's unit prefab. Its type is assigned before init, which
        // receives the container, the side and this castle's level. The unit is then tracked in
        // units, where curUnitInScene and Update's loops see it.
        GameObject unitObj = GameObject.Instantiate(Main.getInstance().unitPrefeb) as GameObject;

        Unit u = unitObj.GetComponent<Unit>();

        u.type = type;

        u.init(Main.getInstance().unitContainer, isEnemy, level);

        units.Add(u);
    }

    /// <summary>
    /// 设置所有的兵种都进行攻击
    /// </summary>
    public void attack()
    {
        // Records the order in warStatus and pushes ATTACK to every unit through setStatus; back
        // does the same with BACK.
        warStatus = WarStatus.ATTACK;

        for (int i = 0; i < units.Count; ++i)
        {
            units[i].setStatus(UnitStatus.ATTACK);
        }
    }

    /// <summary>
    /// 设置所有的兵种都向发射位置移动
    /// </summary>
    public void back()
    {
        warStatus = WarStatus.BACK;

        for (int i = 0; i < units.Count; ++i)
        {
            units[i].setStatus(UnitStatus.BACK);
        }
    }

    /// <summary>
    /// 战争的状态
    /// </summary>
    public WarStatus warStatus;

    /// <summary>
    /// Messages reach Main only for the player's castle, so the AI's refused purchases stay silent.
    /// </summary>
    public void showMsg(string s)
    {
        if (!isEnemy)
        {
            Main.getInstance().showMsg(s);
        }
    }

    /// <summary>
    /// 己方的箭塔是否在场上
    /// </summary>
    public static bool isMyArrowTowerInCastle = false;

    /// <summary>
    /// The argument names whose tower fell. True clears the shared enemy flag from any castle,
    /// while false clears the player's flag only when called on the player's castle. Afterwards
    /// SendUnitToScene can spawn a new tower for that side.
    /// </summary>
    public void arrowTowerCollapsed(bool _isEnemy)      
    {       
        if (_isEnemy)
        {
            //敌方的箭塔毁了就可以再次加了
            isEnemyArrowTowerInCastle = false;
        }
        else
        {
            if (!isEnemy)
            {
                isMyArrowTowerInCastle = false;
            }
        }
    }

    /// <summary>
    /// True only when Util.getExistUnitNumByType reports exactly one robinhood; 0 or more than 1
    /// give false. The lancelot and archmage properties below follow the same rule.
    /// </summary>
    public bool isHaveRobinhoodInScene
    {
        get {

            if (Util.getExistUnitNumByType(UnitType.robinhood, units) == 1)
            {
                return true;
            }

            return false;
        }
    }

    public bool isHaveLancelotInScene
    {
        get
        {

            if (Util.getExistUnitNumByType(UnitType.lancelot, units) == 1)
            {
                return true;
            }

            return false;
        }
    }

    public bool isHaveArchmageInScene
    {
        get
        {

            if (Util.getExistUnitNumByType(UnitType.archmage, units) == 1)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Returns the first robinhood in list order, or null when there is none, with no isDead check.
    /// Lancelot and Archmage below scan the same way.
    /// </summary>
    public Unit Robinhood
    {
        get
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i].type == UnitType.robinhood)
                {
                    return units[i];
                }
            }

            return null;
        }
    }

    public Unit Lancelot
    {
        get
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i].type == UnitType.lancelot)
                {
                    return units[i];
                }
            }

            return null;
        }
    }

    public Unit Archmage
    {
        get
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i].type == UnitType.archmage)
                {
                    return units[i];
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Returns the unit closest to the enemy: the smallest local x for the enemy castle and the
    /// largest for the player. Example for the player: units at x -100, 50 (dead) and 20 give the
    /// one at 20.
    /// </summary>
    public Unit getFrontestFriend()
    {
        if (units == null
            || units.Count == 0)
        {
            return null;
        }

        // units[0] is used as the starting unit even if it is dead; later dead units are skipped.
        Unit frontestUnit = units[0];

        if (isEnemy)
        {
            //越小则越往前
            for (int i = 1; i < units.Count; i++)
            {
                if (units[i].transform.localPosition.x < frontestUnit.transform.localPosition.x
                    && !units[i].isDead)
                {
                    frontestUnit = units[i];
                }
            }
        }
        else
        {
            //越大则越往前
            for (int i = 1; i < units.Count; i++)
            {
                if (units[i].transform.localPosition.x > frontestUnit.transform.localPosition.x
                    && !units[i].isDead)
                {
                    frontestUnit = units[i];
                }
            }
        }

        return frontestUnit;
    }

    /// <summary>
    /// 返回城堡中兵力
    /// </summary>
    /// <returns></returns>
    public int getNumByUnitType(UnitType type)
    {
        // Counts every entry of the given type in units, dead or not.
        int num = 0;

        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].type == type)
            {
                num++;
            }
        }

        return num;
    }
}
