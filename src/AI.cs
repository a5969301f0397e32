/*
 * Drives a computer-controlled castle from Update. On every frame it advances the building and
 * unit-training timers. Then, at most once per rank-scaled interval and after a rank-based random
 * roll, it either starts a building or buys a unit, orders units in the scene to attack, and may
 * flag the castle for repair. Building progress and training status live in this component's
 * fields, while ownership flags, gold and unit lists live on the assigned Castle. Status is
 * tracked per unit type, so several types can train in parallel but each type only one unit at a
 * time.
 */
using System;
using System.Linq;
using UnityEngine;
public class AI : MonoBehaviour
{
    public static bool isFixing;
    public Castle castle;
    /// <summary>
    /// Base seconds between decisions. Update divides it by sysConfig.RANK, so a value of 2 with a
    /// rank of 2 lets the AI act about once per second.
    /// </summary>
    public float intervalTime = 2f;
    /// <summary>
    /// Starts far in the past so the first unpaused frame after castle is set passes the interval
    /// check at once.
    /// </summary>
    public float lastExecuteTime = -1000f;
    /// <summary>
    /// Per-type status: training while a bought unit is being prepared, and enable again once it is
    /// sent to the scene. While training, it also blocks buying a second unit of that type.
    /// </summary>
    public TrainingStatus footmanTrainingStatus = TrainingStatus.enable;
    public TrainingStatus bowmanTrainingStatus = TrainingStatus.enable;
    public TrainingStatus prayerTrainingStatus = TrainingStatus.enable;
    public TrainingStatus magicianTrainingStatus = TrainingStatus.enable;
    public TrainingStatus knightTrainingStatus = TrainingStatus.enable;
    public TrainingStatus canonTrainingStatus = TrainingStatus.enable;
    public TrainingStatus robinhoodTrainingStatus = TrainingStatus.enable;
    public TrainingStatus lancelotTrainingStatus = TrainingStatus.enable;
    public TrainingStatus archmageTrainingStatus = TrainingStatus.enable;
    /// <summary>
    /// Training progress per type. refreshTrainProgress grows it from 0 toward 1 and resets it to 0
    /// when the unit is sent.
    /// </summary>
    public float footmanTrainingProgress = 0;
    public float bowmanTrainingProgress = 0;
    public float prayerTrainingProgress = 0;
    public float magicianTrainingProgress = 0;
    public float knightTrainingProgress = 0;
    public float canonTrainingProgress = 0;
    public float robinhoodTrainingProgress = 0;
    public float lancelotTrainingProgress = 0;
    public float archmageTrainingProgress = 0;
    /// <summary>
    /// Building progress per building. Unlike training, it is not reset on completion; only the
    /// arrow tower is reset, in arrowTowerCollapsed.
    /// </summary>
    public float barracksBuildingProgress = 0;
    public float blackSmithBuildingProgress = 0;
    public float churchBuildingProgress = 0;
    public float magicRoomBuildingProgress = 0;
    public float stableBuildingProgress = 0;
    public float canonRoomBuildingProgress = 0;
    public float pubBuildingProgress = 0;
    public float millBuildingProgress = 0;
    public float arrowTowerBuildingProgress = 0;
    void Start()
    {

    }

    void Update()
    {
        // 暫停遊戲不執行
        if (Main.getInstance().isPaused)
        {
            return;
        }
        // 遊戲結束, 不執行
        if (Main.getInstance().isGameOver)
        {
            return;
        }
        // 未init時返回
        if (castle == null)
        {
            return;
        }
        // The timers are advanced before the interval check, so building and training progress on
        // every frame, not only on decision frames.
        refreshBuildingProgress();
        // 刷新兵营訓練進度
        refreshTrainProgress();
        // 是否可以執行下個動作
        if (Time.time - lastExecuteTime > this.intervalTime / Main.getInstance().sysConfig.RANK)
        {
            // Only the decision part is throttled. With intervalTime 2 and RANK 4, a new decision
            // is allowed after 0.5 seconds.
            lastExecuteTime = Time.time;
        }
        else
        {
            return;
        }


        // Range(0, 4) with ints yields 0 to 3, so a decision is skipped only when the roll exceeds
        // RANK. With RANK 1, rolls of 2 and 3 skip, which is half of them; with RANK 3 or more, no
        // roll skips.
        if (UnityEngine.Random.Range(0, 4) > Main.getInstance().sysConfig.RANK)
        {
            return;
        }
        // Starts at most one building, or buys at most one unit, possibly also sending an arrow
        // tower to the scene.
        tryToBuildAndTrain();

        // the last step is command the unit
        command();

        // 收復失地
        // 城堡受损且金币大于0时, 通知主场景修复敌方城堡
        if (castle.curCastleLife < castle.maxCastleLife && castle.gold > 0)
        {
            // Only sets the shared flag; it is not cleared here.
            Main.getInstance().isFixingEnemyCastle = true;
        }
    }
    /// <summary>
    /// Hands the whole attack order to the castle, and only when at least one of its units is in
    /// the scene.
    /// </summary>
    private void command()
    {
        // 命令当前场景的兵进攻
        if (castle.curUnitInScene >= 1)
        {
            castle.attack();
        }
        else
        {
            return;
        }
    }
    //刷新建造进度
    private void refreshBuildingProgress()
    {
        // Each block runs only while its building is under construction. Progress grows by frame
        // time times the building's speed times the game speed, so a speed of 0.1 at game speed 1
        // finishes in about 10 seconds. At that point the flags switch from building to owned.
        if (this.castle.isBuildingBarracks)
        {
            this.barracksBuildingProgress += Time.deltaTime * SpeedCfg.BARRACKS_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.barracksBuildingProgress >= 1)
            {
                this.castle.isBuildingBarracks = false;
                this.castle.isHaveBarracks = true;
                Debug.LogError("AI Barracks is builded!");
            }
        }
        if (this.castle.isBuildingBlackSmith)
        {
            this.blackSmithBuildingProgress += Time.deltaTime * SpeedCfg.BLACKSMITH_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.blackSmithBuildingProgress >= 1)
            {
                this.castle.isBuildingBlackSmith = false;
                this.castle.isHaveBlackSmith = true;
                Debug.LogError("AI BlackSmith is builded!");
            }
        }
        if (this.castle.isBuildingChurch)
        {
            this.churchBuildingProgress += Time.deltaTime * SpeedCfg.CHURCH_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.churchBuildingProgress >= 1)
            {
                this.castle.isBuildingChurch = false;
                this.castle.isHaveChurch = true;
                Debug.LogError("AI Church is builded!");
            }
        }
        if (this.castle.isBuildingMagicRoom)
        {
            this.magicRoomBuildingProgress += Time.deltaTime * SpeedCfg.MAGICROOM_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.magicRoomBuildingProgress >= 1)
            {
                this.castle.isBuildingMagicRoom = false;
                this.castle.isHaveMagicRoom = true;
                Debug.LogError("AI MagicRoom is builded!");
            }
        }
        if (this.castle.isBuildingStable)
        {
            this.stableBuildingProgress += Time.deltaTime * SpeedCfg.STABLE_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.stableBuildingProgress >= 1)
            {
                this.castle.isBuildingStable = false;
                this.castle.isHaveStable = true;
                Debug.LogError("AI Stable is builded!");
            }
        }
        if (this.castle.isBuildingCanonRoom)
        {
            this.canonRoomBuildingProgress += Time.deltaTime * SpeedCfg.CANONROOM_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.canonRoomBuildingProgress >= 1)
            {
                this.castle.isBuildingCanonRoom = false;
                this.castle.isHaveCanonRoom = true;
                Debug.LogError("AI CanonRoom is builded!");
            }
        }
        if (this.castle.isBuildingPub)
        {
            this.pubBuildingProgress += Time.deltaTime * SpeedCfg.PUB_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.pubBuildingProgress >= 1)
            {
                this.castle.isBuildingPub = false;
                this.castle.isHavePub = true;
                Debug.LogError("AI Pub is builded!");
            }
        }
        if (this.castle.isBuildingMill)
        {
            this.millBuildingProgress += Time.deltaTime * SpeedCfg.MILL_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.millBuildingProgress >= 1)
            {
                this.castle.isBuildingMill = false;
                this.castle.isHaveMill = true;
                Debug.LogError("AI Mill is builded!");
            }
        }
        if (this.castle.isBuildingArrowTower)
        {
            this.arrowTowerBuildingProgress += Time.deltaTime * SpeedCfg.ARROWTOWER_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.arrowTowerBuildingProgress >= 1)
            {
                this.castle.isBuildingArrowTower = false;
                this.castle.isHaveArrowTower = true;
                Debug.LogError("AI ArrowTower is builded!");
            }
        }
    }
    // 刷新訓練進度
    private void refreshTrainProgress()
    {
        // Every unit type follows the same pattern. Progress grows only while the status is
        // training; when it reaches 1 it resets, the status returns to enable, and the castle
        // sends that unit into the scene.
        if (this.footmanTrainingStatus == TrainingStatus.training)
        {
            this.footmanTrainingProgress += Time.deltaTime * SpeedCfg.FOOTMAN_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.footmanTrainingProgress >= 1)
            {
                this.footmanTrainingProgress = 0;
                this.footmanTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.footman);
            }
        }


        if (this.bowmanTrainingStatus == TrainingStatus.training)
        {
            this.bowmanTrainingProgress += Time.deltaTime * SpeedCfg.BOWMAN_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.bowmanTrainingProgress >= 1)
            {
                this.bowmanTrainingProgress = 0;
                this.bowmanTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.bowman);
            }
        }


        if (this.prayerTrainingStatus == TrainingStatus.training)
        {
            this.prayerTrainingProgress += Time.deltaTime * SpeedCfg.PRAYER_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.prayerTrainingProgress >= 1)
            {
                this.prayerTrainingProgress = 0;
                this.prayerTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.prayer);
            }
        }


        if (this.magicianTrainingStatus == TrainingStatus.training)
        {
            this.magicianTrainingProgress += Time.deltaTime * SpeedCfg.MAGICIAN_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.magicianTrainingProgress >= 1)
            {
                this.magicianTrainingProgress = 0;
                this.magicianTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.magician);
            }
        }

        if (this.knightTrainingStatus == TrainingStatus.training)
        {
            this.knightTrainingProgress += Time.deltaTime * SpeedCfg.KNIGHT_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.knightTrainingProgress >= 1)
            {
                this.knightTrainingProgress = 0;
                this.knightTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.knight);
            }
        }


        if (this.canonTrainingStatus == TrainingStatus.training)
        {
            this.canonTrainingProgress += Time.deltaTime * SpeedCfg.CANON_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.canonTrainingProgress >= 1)
            {
                this.canonTrainingProgress = 0;
                this.canonTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.canon);
            }
        }


        if (this.robinhoodTrainingStatus == TrainingStatus.training)
        {
            this.robinhoodTrainingProgress += Time.deltaTime * SpeedCfg.ROBINHOOD_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.robinhoodTrainingProgress >= 1)
            {
                this.robinhoodTrainingProgress = 0;
                this.robinhoodTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.robinhood);
            }
        }

        if (this.lancelotTrainingStatus == TrainingStatus.training)
        {
            this.lancelotTrainingProgress += Time.deltaTime * SpeedCfg.LANCELOT_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.lancelotTrainingProgress >= 1)
            {
                this.lancelotTrainingProgress = 0;
                this.lancelotTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.lancelot);
            }
        }

        if (this.archmageTrainingStatus == TrainingStatus.training)
        {
            this.archmageTrainingProgress += Time.deltaTime * SpeedCfg.ARCHMAGE_BUILD_SPEED * Cheat.GAME_SPEED;
            if (this.archmageTrainingProgress >= 1)
            {
                this.archmageTrainingProgress = 0;
                this.archmageTrainingStatus = TrainingStatus.enable;
                this.castle.SendUnitToScene(UnitType.archmage);
            }
        }
    }
    /// <summary>
    /// Walks a fixed prerequisite chain and starts at most one building per call. The order is
    /// barracks, then blacksmith, then church and mill (both need the blacksmith), the arrow tower
    /// (needs the mill), the magic room (needs the church), then stable, canon room and pub, each
    /// needing the one before. A building needs enough gold, must be neither owned nor under
    /// construction, and must pass a random roll. A failed roll falls through to later entries
    /// instead of ending the call.
    /// </summary>
    private void tryToBuild()
    {
        /**
          * 1. 需要兵營
          * 2. 要鐵匠鋪
          * 3. 要教堂
          * 4. 要磨坊
          * 5. 要箭塔
          * 6. 要魔法間
          * 7. 要馬厩
          * 8. 要炮房
          * 9. 要酒館
          */

        if (!this.castle.isHaveBarracks
            && !this.castle.isBuildingBarracks
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.barracks)
            && UnityEngine.Random.Range(0, 100) < 100
            )
        {
            // Range(0, 100) yields 0 to 99, so the barracks roll always passes; the later rolls
            // pass 90 or 80 times in 100.
            this.castle.BuildBarracks();
            return;
        }

        if (!this.castle.isHaveBlackSmith
            && !this.castle.isBuildingBlackSmith
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.blacksmith)
            && this.castle.isHaveBarracks
            && UnityEngine.Random.Range(0, 100) < 90
            )
        {
            this.castle.BuildBlackSmith();
            return;
        }

        if (!this.castle.isHaveChurch
            && !this.castle.isBuildingChurch
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.church)
            && this.castle.isHaveBlackSmith
            && UnityEngine.Random.Range(0, 100) < 80
            )
        {
            this.castle.BuildChurch();
            return;
        }

        if (!this.castle.isHaveMill
            && !this.castle.isBuildingMill
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.mill)
            && this.castle.isHaveBlackSmith
            && UnityEngine.Random.Range(0, 100) < 80
            )
        {
            this.castle.BuildMill();
            return;
        }

        if (!this.castle.isHaveArrowTower
            && !this.castle.isBuildingArrowTower
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.arrowTower)
            && this.castle.isHaveMill
            && UnityEngine.Random.Range(0, 100) < 80
            )
        {
            // When the cheat flag is off, the decision goes on to the next building in the chain.
            if (Cheat.IS_AI_CAN_BUILD_ARROWTOWER)
            {
                this.castle.BuildArrowTower();
                return;
            }
        }

        if (!this.castle.isHaveMagicRoom
            && !this.castle.isBuildingMagicRoom
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.magicRoom)
            && this.castle.isHaveChurch
            && UnityEngine.Random.Range(0, 100) < 80
            )
        {
            this.castle.BuildMagicRoom();
            return;
        }

        if (!this.castle.isHaveStable
            && !this.castle.isBuildingStable
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.stable)
            && this.castle.isHaveMagicRoom
            && UnityEngine.Random.Range(0, 100) < 80
            )
        {
            this.castle.BuildStable();
            return;
        }

        if (!this.castle.isHaveCanonRoom
            && !this.castle.isBuildingCanonRoom
            && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.canonRoom)
            && this.castle.isHaveStable
            && UnityEngine.Random.Range(0, 100) < 80
            )
        {
            this.castle.BuildCanonRoom();
            return;
        }

        if (!this.castle.isHavePub
           && !this.castle.isBuildingPub
           && this.castle.gold >= Price.getPriceByBuildingType(BuildingType.pub)
           && this.castle.isHaveCanonRoom
           && UnityEngine.Random.Range(0, 100) < 80
           )
        {
            this.castle.BuildPub();
            return;
        }
    }
    /// <summary>
    /// Buys at most one unit per call, in a fixed priority order, and marks its type as training so
    /// that refreshTrainProgress later delivers it.
    /// </summary>
    private void tryToTrain()
    {
        // With a pub, a 10 percent roll lets the AI buy a hero type it neither has nor is
        // training, checked in the order robinhood, lancelot, archmage.
        if (castle.isHavePub && UnityEngine.Random.Range(0, 100) < 10)
        {
            if (isCanBuyUnit(UnitType.robinhood) && this.getUnitNumByType(UnitType.robinhood) == 0)
            {
                this.robinhoodTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.robinhood);
                return;
            }
            if (isCanBuyUnit(UnitType.lancelot) && this.getUnitNumByType(UnitType.lancelot) == 0)
            {
                this.lancelotTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.lancelot);
                return;
            }
            if (isCanBuyUnit(UnitType.archmage) && this.getUnitNumByType(UnitType.archmage) == 0)
            {
                this.archmageTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.archmage);
                return;
            }
        }
        // Ratio-based types are bought only once the castle holds at least the type's minimum unit
        // count and the type's share, counting one in training, is below its ratio. With 10 units
        // and 1 prayer the share is 0.1, so a ratio of 0.2 buys another prayer and a ratio of 0.1
        // does not.
        if (castle.isHaveChurch && isCanBuyUnit(UnitType.prayer) && castle.units.Count >= RatioCfg.PRAYER_TRAIN_MIN_NUM)
        {
            float value = (float)getUnitNumByType(UnitType.prayer) / castle.units.Count;
            if (value < RatioCfg.PRAYER_RATIO)
            {
                prayerTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.prayer);
                return;
            }
        }
        if (castle.isHaveBlackSmith && isCanBuyUnit(UnitType.bowman) && castle.units.Count >= RatioCfg.BOWMAN_TRAIN_MIN_NUM)
        {
            float value = (float)getUnitNumByType(UnitType.bowman) / castle.units.Count;
            if (value < RatioCfg.BOWMAN_RATIO)
            {
                bowmanTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.bowman);
                return;
            }
        }
        if (castle.isHaveMagicRoom && isCanBuyUnit(UnitType.magician) && castle.units.Count >= RatioCfg.MAGICIAN_TRAIN_MIN_NUM)
        {
            float value = (float)getUnitNumByType(UnitType.magician) / castle.units.Count;
            if (value < RatioCfg.MAGICIAN_RATIO)
            {
                magicianTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.magician);
                return;
            }
        }
        if (castle.isHaveStable && isCanBuyUnit(UnitType.knight) && castle.units.Count >= RatioCfg.KNIGHT_TRAIN_MIN_NUM)
        {
            float value = (float)getUnitNumByType(UnitType.knight) / castle.units.Count;
            if (value < RatioCfg.KNIGHT_RATIO)
            {
                knightTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.knight);
                return;
            }
        }
        if (castle.isHaveCanonRoom && isCanBuyUnit(UnitType.canon) && castle.units.Count >= RatioCfg.CANON_TRAIN_MIN_NUM)
        {
            float value = (float)getUnitNumByType(UnitType.canon) / castle.units.Count;
            if (value < RatioCfg.CANON_RATIO)
            {
                canonTrainingStatus = TrainingStatus.training;
                this.castle.BuyUnit(UnitType.canon);
                return;
            }
        }

        // Sends an arrow tower without returning, so the footman purchase below can still happen
        // in the same call.
        if (castle.isHaveArrowTower && !Castle.isEnemyArrowTowerInCastle)
        {
            castle.SendUnitToScene(UnitType.arrowTower);
        }
        // Footmen are the fallback when no earlier type was bought.
        if (castle.isHaveBarracks && isCanBuyUnit(UnitType.footman))
        {
            footmanTrainingStatus = TrainingStatus.training;
            this.castle.BuyUnit(UnitType.footman);
            return;
        }
    }
    /// <summary>
    /// Trains when myCastleInstance has more units than enemyCastleInstance plus a random margin
    /// and this castle is below its cap; otherwise it builds. With 5 units against 4, a margin of
    /// -3 gives 5 &gt; 1 and trains, while a margin of 2 gives 5 &gt; 6 and builds.
    /// </summary>
    private void tryToBuildAndTrain()
    {
        // Range(-3, 3) with ints returns -3 to 2.
        int randomMargin = UnityEngine.Random.Range(-3, 3);
        if (Main.getInstance().myCastleInstance.units.Count > Main.getInstance().enemyCastleInstance.units.Count + randomMargin
            && castle.units.Count < castle.getMaxUnit())
        {
            tryToTrain();
        }
        else
        {
            tryToBuild();
        }
    }
    // 训练中的单位也算作拥有的单位
    private int getUnitNumByType(UnitType type)
    {
        // Adds one when this type is in training, since at most one unit per type can be. Types
        // outside the switch, such as arrowTower, return only the existing count.
        int result = Util.getExistUnitNumByType(type, this.castle.units);
        switch (type)
        {
            case UnitType.footman:
                if (this.footmanTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.bowman:
                if (this.bowmanTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.prayer:
                if (this.prayerTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.magician:
                if (this.magicianTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.knight:
                if (this.knightTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.canon:
                if (this.canonTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.robinhood:
                if (this.robinhoodTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.lancelot:
                if (this.lancelotTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;
            case UnitType.archmage:
                if (this.archmageTrainingStatus == TrainingStatus.training)
                {
                    result = result + 1;
                }
                break;

        }
        return result;
    }
    /// <summary>
    /// A type already in training cannot be bought again. Otherwise the purchase needs enough gold
    /// and room under getMaxUnit after adding units in the scene and getBuildingUnitNum. With a max
    /// of 10 and 6 units in the scene, 3 being built leaves room for one more, but 4 being built
    /// leaves none.
    /// </summary>
    private bool isCanBuyUnit(UnitType type)
    {
        switch (type)
        {
            case UnitType.footman:
                if (this.footmanTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.bowman:
                if (this.bowmanTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.prayer:
                if (this.prayerTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.magician:
                if (this.magicianTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.knight:
                if (this.knightTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.canon:
                if (this.canonTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.robinhood:
                if (this.robinhoodTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.lancelot:
                if (this.lancelotTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
            case UnitType.archmage:
                if (this.archmageTrainingStatus == TrainingStatus.training)
                {
                    return false;
                }
                break;
        }
        if (castle.gold >= Price.getPriceByUnitType(type) && castle.curUnitInScene + castle.getBuildingUnitNum() < castle.getMaxUnit())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Acts only when the enemy flag is set. Clearing ownership and zeroing progress lets
    /// tryToBuild start the arrow tower again and rebuild it from zero.
    /// </summary>
    public void arrowTowerCollapsed(bool _isEnemy)
    {
        if (_isEnemy)
        {
            this.castle.isHaveArrowTower = false;
            this.arrowTowerBuildingProgress = 0;
        }
    }
}
