/*
 * Runs one unit of a two-sided battle, from spawn to removal. The unit's type must be set before
 * init, because init reads it for sprite names, depth, name and life; init then places the unit at
 * its castle and gives it full life at the given level. Each frame, Update runs a WAIT, BACK or
 * ATTACK state machine. It picks targets from the other castle's unit list through the Main
 * singleton, then moves, strikes or heals. Hits and heals land after Config.DEMAGE_DELAY through
 * coroutines and add experience to their source, and the exp setter turns that into level-ups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Unit : UnitBasic
{
    public AudioSource swordAttackSound;
    public AudioSource knightComeOutSound;
    public AudioSource knightWalkStepSound;
    public AudioSource levelUpSound;

    private AudioSource audioSource;

    /// <summary>
    /// Filled once by init with one CastUI each for cure, curse, fireball and freeze, and searched
    /// by getCastUIByType. Once it is non-empty, a repeated init does not add the components again.
    /// </summary>
    private List<CastUI> allCastUIs = new List<CastUI>();
    /// <summary>
    /// Cast icons currently shown, in the order they were enabled. enableCast appends to it.
    /// disableCast removes the first match and then calls refreshPosition on each remaining icon.
    /// </summary>
    public List<CastUI> enabledCastUIs = new List<CastUI>();
    /// <summary>
    /// Multiplies moveSpeedX in goForward and goBack and moveSpeedY in moveYToEnemy; 1 keeps the
    /// configured speed.
    /// </summary>
    public float moveSpeedBeiShu = 1.0f;
    /// <summary>
    /// Divides the cooldown in every attack, cure and castle check: with attackCD 2, this value 2
    /// and GAME_SPEED 1, the gap between hits drops from 2 seconds to 1.
    /// </summary>
    public float attackSpeedBeiShu = 1.0f;

    /// <summary>
    /// Direction of the cure glow's alpha blink in Update: +1 while brightening, -1 while fading.
    /// It flips at the 1 and 0 bounds.
    /// </summary>
    public int cureAniSpAlphaDir = 1;

    /// <summary>
    /// Last unit that damaged this one, overwritten on every beUnitDemage call and set to null by
    /// splash damage. Archmage, lancelot and robinhood keep attacking it while it is alive and in
    /// range.
    /// </summary>
    private Unit curEnemy;

    /// <summary>
    /// Shared by all units. init advances it before use and wraps it back to 1 on reaching 100,
    /// then uses it for the draw depth and the GameObject name.
    /// </summary>
    public static int unitID = 1;
    public static int bulletID = 1;

    /// <summary>
    /// Current hit points. Damage subtracts from it and heals add to it, capped at getMaxLife.
    /// Update turns a value of 0 or below into death on its next frame.
    /// </summary>
    public float life;

    private float _exp;
    /// <summary>
    /// Setting experience recomputes the level from the total through ExpCfg.getLevleByExp. levelUp
    /// runs only when that level is higher, so the level never drops and a jump of several levels
    /// happens in one call. Experience comes from damage dealt, kills and healing.
    /// </summary>
    public float exp
    {
        get
        {
            return _exp;
        }

        set
        {
            _exp = value;

            int newLevel = ExpCfg.getLevleByExp(_exp);
            if (newLevel > level)
            {
                levelUp(newLevel);
            }
        }
    }


    public string name;

    /// <summary>
    /// Plays one of four clips by name and does nothing when the setting isEffectSoundOn is 0. Any
    /// other name, such as "arrow" or "fireball" from attackUnit, matches no branch and plays
    /// nothing here.
    /// </summary>
    public void playEffectSound(string str)
    {
        if (Main.getInstance().sysConfig.isEffectSoundOn == 0)
        {
            return;
        }
        if (str == "swordAttack")
        {
            swordAttackSound.Play();
        }
        else if (str == "knightComeOut")
        {
            knightComeOutSound.Play();
        }
        else if (str == "knightWalkStep")
        {
            knightWalkStepSound.Play();
        }
        else if (str == "levelUp")
        {
            levelUpSound.Play();
        }
    }

    private int _level;
    public int level
    {
        get
        {
            return _level;
        }

        set
        {
            _level = value;
        }
    }


    /// <summary>
    /// Sets the new level and then refills life to the new maximum; the order matters because
    /// getMaxLife reads level. It then updates the star sprite, plays the level-up clip and starts
    /// the label animation that Update drives.
    /// </summary>
    private void levelUp(int newLevel)
    {
        level = newLevel;

        life = getMaxLife();

        refreshLevelUI();
        playSound("levelUp");
        playLeveUpAnimation();
    }
    /// <summary>
    /// Enabling levelUpLb is the signal Update watches; the label then rises and blinks until it
    /// reaches y 74.
    /// </summary>
    private void playLeveUpAnimation()
    {
        levelUpLb.gameObject.SetActive(true);
        levelUpLb.enabled = true;
    }
    /// <summary>
    /// The star sprite name uses level minus one, so level 1 shows "levelStar_00" and level 3 shows
    /// "levelStar_02". Nothing happens when no star sprite is assigned.
    /// </summary>
    private void refreshLevelUI()
    {

        if (starSp)
        {
            starSp.spriteName = "levelStar_0" + (level - 1);
        }

    }

    private UnitType _type;
    /// <summary>
    /// Assigning a type reloads every speed and cooldown through setSpeed. When the main sprite
    /// exists, it also shows that type's stand frame.
    /// </summary>
    public UnitType type
    {
        get
        {
            return _type;
        }

        set
        {
            _type = value;
            setSpeed(_type);

            if (sp)
            {
                sp.spriteName = _type + "_stand";
            }


        }
    }

    /// <summary>
    /// Counts 99% as full: with a maximum of 200, any life of 198 or more is full, and
    /// getBestFriendUnitInCureRange then heals no one.
    /// </summary>
    public bool isFullLife()
    {
        if (life >= 0.99f * getMaxLife())
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Starts the heal in a coroutine, so it lands after Config.DEMAGE_DELAY like every other hit
    /// type.
    /// </summary>
    public void beCure(float _life, Unit _prayer)
    {
        StartCoroutine(beCureDelay(_life, _prayer));

        showCureAnimate();
    }
    /// <summary>
    /// Heals up to the maximum and credits the healer with only the amount actually restored. With
    /// max 100 and life 90, a cure of 25 sets life to 100 and gives the prayer 10 exp. A unit that
    /// died during the delay gets nothing. The cure icon and glow are switched on afterwards.
    /// </summary>
    IEnumerator beCureDelay(float _life, Unit _prayer)
    {
        yield return new WaitForSeconds(Config.DEMAGE_DELAY);

        if (isDead)
        {
            yield break;
        }

        float addedExp = 0;

        if (life + _life > getMaxLife())
        {
            addedExp = getMaxLife() - life;

            life = getMaxLife();
        }
        else
        {
            addedExp = _life;
            life += _life;
        }
        _prayer.exp += addedExp;

        enableCast(CastType.cure);
    }
    public void showCurseAnimate()
    {

    }
    public void showCureAnimate()
    {

    }
    public void showFreezeAnimate()
    {

    }

    /// <summary>
    /// Curse, freeze and fireball all deal damage through beUnitDemage after the delay and then
    /// switch on their cast icon.
    /// </summary>
    public void beCurse(float _life, Unit attacker)
    {
        StartCoroutine(beCurseDelay(_life, attacker));

        showCurseAnimate();
    }
    IEnumerator beCurseDelay(float _life, Unit attacker)
    {
        yield return new WaitForSeconds(Config.DEMAGE_DELAY);

        if (isDead)
        {
            yield break;
        }

        beUnitDemage(_life, attacker);

        enableCast(CastType.curse);
    }

    public void beFreeze(float _life, Unit attacker)
    {
        StartCoroutine(beFreezeDelay(_life, attacker));

        showFreezeAnimate();
    }
    /// <summary>
    /// After the delay, the damage lands and enableCast(freeze) sets isFreezed. Update then skips
    /// all movement and attacks until disableCast(freeze) is called.
    /// </summary>
    IEnumerator beFreezeDelay(float _life, Unit attacker)
    {
        yield return new WaitForSeconds(Config.DEMAGE_DELAY);

        if (isDead)
        {
            yield break;
        }

        beUnitDemage(_life, attacker);

        enableCast(CastType.freeze);
    }

    public void beFireball(float _life, Unit attacker)
    {
        StartCoroutine(beFireballDelay(_life, attacker));
    }
    IEnumerator beFireballDelay(float _life, Unit attacker)
    {
        yield return new WaitForSeconds(Config.DEMAGE_DELAY);

        if (isDead)
        {
            yield break;
        }

        beUnitDemage(_life, attacker);

        enableCast(CastType.fireball);
    }

    /// <summary>
    /// Physical hits deal delayed damage but show no cast icon.
    /// </summary>
    public void bePhysicAttack(float _life, Unit attacker)
    {
        StartCoroutine(bePhysicAttackDelay(_life, attacker));
    }
    IEnumerator bePhysicAttackDelay(float _life, Unit attacker)
    {
        yield return new WaitForSeconds(Config.DEMAGE_DELAY);

        if (isDead)
        {
            yield break;
        }

        beUnitDemage(_life, attacker);
    }


    /// <summary>
    /// Applies a hit and hands out experience. Damage to player units is scaled by (4 + RANK / 2) /
    /// 5, so RANK 0 gives 0.8 and RANK 2 gives 1. The guide step 4 test reads lifeSlider.value,
    /// which still holds the life share from the last Update, before this hit.
    /// </summary>
    private void beUnitDemage(float _life, Unit attacker)
    {
        // Stored even when null, so splash damage clears the unit's current enemy.
        curEnemy = attacker;

        if (!isEnemy)
        {
            _life *= (4 + Main.getInstance().sysConfig.RANK / 2) / 5f;
        }

        if (!isEnemy && lifeSlider.value <= 0.3f)
        {
            GuideInfo.showStep(4);
        }

        life -= _life;

        if (attacker == null)
        {
            return;
        }

        // The attacker's experience equals the damage after scaling: with RANK 0, a 10-point hit
        // on a player unit gives 8 exp. A hit that takes life to 0 or below adds ExpCfg.KILL_EXP
        // on top. A null attacker, as in splash damage, gets nothing.
        attacker.exp += _life;

        if (life <= 0)
        {
            attacker.exp += ExpCfg.KILL_EXP;
        }
    }

    /// <summary>
    /// True between enableCast(freeze) and disableCast(freeze). While it is set, Update stops
    /// before any move or attack, and prayers skip this unit when choosing whom to heal.
    /// </summary>
    public bool isFreezed;

    /// <summary>
    /// Linear scan of the shown cast icons for the given type.
    /// </summary>
    private bool isCastBuffing(CastType castType)
    {
        for (int i = 0; i < enabledBuffNum; i++)
        {
            if (enabledCastUIs[i].castType == castType)
            {
                return true;
            }
        }
        return false;
    }
    private int enabledBuffNum
    {
        get
        {
            return enabledCastUIs.Count;
        }
    }
    /// <summary>
    /// Shows a cast icon and resets its startTime. A CastUI already flagged isBuffing is not added
    /// to the list again, though its startTime is still reset. Cure also starts the glow blink;
    /// freeze sets isFreezed and shows the large freeze sprite. init must have run first, because
    /// the lookup needs allCastUIs filled.
    /// </summary>
    private void enableCast(CastType castType)
    {
        if (castType == CastType.cure)
        {
            cureAniSp.gameObject.SetActive(true);
            isCureAniSpActived = true;
        }

        CastUI castUI = getCastUIByType(castType);
        if (castUI.isBuffing == false)
        {
            enabledCastUIs.Add(castUI);
            castUI.sp.gameObject.SetActive(true);
            castUI.refreshPosition();
        }

        castUI.startTime = Time.time;

        if (castType == CastType.freeze)
        {
            isFreezed = true;
            freezeBigSp.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Removes only the first matching icon. The loop breaks right after Remove, so shifted indices
    /// are never read. The remaining icons then refresh their positions, and freeze or cure also
    /// switch off their flag and sprites.
    /// </summary>
    public void disableCast(CastType castType)
    {
        for (int i = 0; i < enabledBuffNum; i++)
        {
            if (enabledCastUIs[i].castType == castType)
            {
                enabledCastUIs.Remove(enabledCastUIs[i]);
                break;
            }
        }
        for (int i = 0; i < enabledBuffNum; i++)
        {
            enabledCastUIs[i].refreshPosition();
        }

        if (castType == CastType.freeze)
        {
            isFreezed = false;
            freezeBigSp.gameObject.SetActive(false);
        }
        if (castType == CastType.cure)
        {
            cureAniSp.gameObject.SetActive(false);
            isCureAniSpActived = false;
        }
    }
    /// <summary>
    /// Looked up by type on every read; isInMyAttackRange and getEnemyCastleInAttackRange compare
    /// against it.
    /// </summary>
    public float attackRange
    {
        get
        {
            return Config.getAttackRangeByUnitType(type);
        }
    }

    /// <summary>
    /// Shows the bonus icon a hero grants to its own side. Robinhood boosts bowman and canon,
    /// lancelot boosts footman and knight, and archmage boosts magician and prayer; the heroes
    /// themselves show their own icon. Alpha is the hero's level over 4, so a level 2 hero gives
    /// 0.5. The atlas is assigned the first time a name is present.
    /// </summary>
    private void refreshUpSp()
    {
        if (upSp.spriteName != string.Empty && upSp.atlas == null)
        {
            upSp.atlas = Atlas.getInstance().atlas;
        }

        upSp.gameObject.SetActive(upSp.spriteName != string.Empty);


        if (type == UnitType.robinhood || type == UnitType.lancelot || type == UnitType.archmage)
        {
            upSp.spriteName = type + "Up";
        }
        else if (type == UnitType.bowman || type == UnitType.canon)
        {
            if (castle.isHaveRobinhoodInScene)
            {
                upSp.spriteName = "arrowAttackUp";
                upSp.alpha = castle.Robinhood.level / 4f;
            }
            else
            {
                upSp.spriteName = string.Empty;
            }
        }
        else if (type == UnitType.footman || type == UnitType.knight)
        {
            if (castle.isHaveLancelotInScene)
            {
                upSp.spriteName = "defendUp";
                upSp.alpha = castle.Lancelot.level / 4f;
            }
            else
            {
                upSp.spriteName = string.Empty;
            }
        }
        else if (type == UnitType.magician || type == UnitType.prayer)
        {
            if (castle.isHaveArchmageInScene)
            {
                upSp.spriteName = "fireAttackUp";
                upSp.alpha = castle.Archmage.level / 4f;
            }
            else
            {
                upSp.spriteName = string.Empty;
            }
        }

    }
    /// <summary>
    /// Base power from the type's PowerCfg entry at index 0, times ExpCfg.LEVEL_BEISHU[level - 1],
    /// so level must be at least 1. When the own side has the matching hero, a bonus indexed by
    /// that hero's level is applied: ROBINHOOD_UP_POWER for bowman, ARCHMAGE_UP_POWER for magician
    /// and prayer. Footman alone also takes a Cheat multiplier, which differs for player and enemy
    /// units. An unknown type logs an error and returns 0.
    /// </summary>
    public float attackPower
    {
        get
        {
            float robinHoodUp = 1.0f;
            float archmageMagicianUp = 1.0f;
            float archmagePrayerUp = 1.0f;
            if (castle.isHaveRobinhoodInScene)
            {
                robinHoodUp = PowerCfg.ROBINHOOD_UP_POWER[castle.Robinhood.level];
            }
            if (castle.isHaveArchmageInScene)
            {
                archmageMagicianUp = PowerCfg.ARCHMAGE_UP_POWER[castle.Archmage.level];
                archmagePrayerUp = PowerCfg.ARCHMAGE_UP_POWER[castle.Archmage.level];
            }


            if (type == UnitType.footman)
            {
                float cheat_beishu = 1.0f;
                if (!isEnemy)
                {
                    cheat_beishu = Cheat.MY_ATTACK_BEISHU;
                }
                else
                {
                    cheat_beishu = Cheat.ENEMY_ATTACK_BEISHU;
                }

                return cheat_beishu * PowerCfg.FOOTMAN_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.bowman)
            {
                return PowerCfg.BOWMAN_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1] * robinHoodUp;
            }
            else if (type == UnitType.prayer)
            {
                return PowerCfg.PRAYER_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1] * archmagePrayerUp;
            }
            else if (type == UnitType.magician)
            {
                return PowerCfg.MAGICIAN_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1] * archmageMagicianUp;
            }
            else if (type == UnitType.knight)
            {
                return PowerCfg.KNIGHT_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.canon)
            {
                return PowerCfg.CANON_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.arrowTower)
            {
                return PowerCfg.ARROWTOWER_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.robinhood)
            {
                return PowerCfg.ROBINHOOD_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.lancelot)
            {
                return PowerCfg.LANCELOT_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.archmage)
            {
                return PowerCfg.ARCHMAGE_ATTACK_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else
            {
                Debug.LogError("忘记设置新兵种的attackPower了！");
                return 0;
            }
        }
    }
    /// <summary>
    /// Same shape as attackPower: base times LEVEL_BEISHU[level - 1]. Footman and knight gain
    /// LANCELOT_UP_POWER at the lancelot's level when that hero is on their side, and footman also
    /// takes Cheat.DEFENDE_POWER_BEISHU. Defence enters every hit as the divisor 100 + defendPower.
    /// </summary>
    public float defendPower
    {
        get
        {
            float lancelotDefendUp = 1.0f;
            if (castle.isHaveLancelotInScene)
            {
                lancelotDefendUp = PowerCfg.LANCELOT_UP_POWER[castle.Lancelot.level];
            }

            if (type == UnitType.footman)
            {
                return PowerCfg.FOOTMAN_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1] * Cheat.DEFENDE_POWER_BEISHU * lancelotDefendUp;
            }
            else if (type == UnitType.bowman)
            {
                return PowerCfg.BOWMAN_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.prayer)
            {
                return PowerCfg.PRAYER_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.magician)
            {
                return PowerCfg.MAGICIAN_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.knight)
            {
                return PowerCfg.KNIGHT_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1] * lancelotDefendUp;
            }
            else if (type == UnitType.canon)
            {
                return PowerCfg.CANON_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.arrowTower)
            {
                return PowerCfg.ARROWTOWER_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.robinhood)
            {
                return PowerCfg.ROBINHOOD_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.lancelot)
            {
                return PowerCfg.LANCELOT_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else if (type == UnitType.archmage)
            {
                return PowerCfg.ARCHMAGE_DEFEND_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            }
            else
            {
                Debug.LogError("忘记设置新兵种的defengPower了！");
                return 0;
            }
        }
    }

    public bool isEnemy;
    /// <summary>
    /// Castle sprites; half their width marks the castle edge in isNoSpaceToBack and
    /// getEnemyCastleInAttackRange.
    /// </summary>
    public UISprite enemyCastleUI
    {
        get
        {
            return Main.getInstance().enemyCastleUI;
        }
    }
    public UISprite myCastleUI
    {
        get
        {
            return Main.getInstance().myCastleUI;
        }
    }

    public Castle enemyCastleInstance
    {
        get
        {
            return Main.getInstance().enemyCastleInstance;
        }
    }
    public Castle myCastleInstance
    {
        get
        {
            return Main.getInstance().myCastleInstance;
        }
    }
    /// <summary>
    /// +1 for player units, which advance toward positive X, and -1 for enemy units. Movement,
    /// bullet mirroring and the bullet aim offset all multiply by it.
    /// </summary>
    public int forwardDir
    {
        get
        {
            int dir = 1;
            if (isEnemy)
            {
                dir = -1;
            }
            return dir;
        }
    }

    /// <summary>
    /// Per-type speeds loaded by setSpeed: X drives goForward and goBack, Y drives moveYToEnemy.
    /// </summary>
    private float moveSpeedX;
    private float moveSpeedY;
    public UnitStatus status;
    public bool isDead;


    /// <summary>
    /// Time of the last attack, cure or castle hit; every cooldown check measures from it.
    /// </summary>
    public float lastAttackTime;
    /// <summary>
    /// Walk frames per second: walkStep advances a frame every 1 / (walkStepSpeed * GAME_SPEED)
    /// seconds.
    /// </summary>
    private float walkStepSpeed;
    private float lastWalkStepTime;
    /// <summary>
    /// Attack frames per second, used the same way by attackStep.
    /// </summary>
    private float attackStepSpeed;
    private float lastAttackStepTime;
    /// <summary>
    /// Minimum seconds between knight step sounds. setSpeed sets it only for knights.
    /// </summary>
    private float walkStepSoundInterval;
    private float lastWalkStepSoundTime;

    private float swordAttackSoundInterval;
    private float lastSwordAttackSoundTime;
    /// <summary>
    /// Seconds between attacks, before attackSpeedBeiShu and GAME_SPEED divide it.
    /// </summary>
    private float attackCD;

    /// <summary>
    /// Copies the SpeedCfg values for the given type into the fields above. Arrow towers get move
    /// speeds and a cooldown but no walk or attack step speed; walkStep and attackStep return early
    /// for them anyway. A type not listed keeps whatever values were there.
    /// </summary>
    public void setSpeed(UnitType type)
    {

        swordAttackSoundInterval = SpeedCfg.SWORD_ATTACK_SOUND_INTERVAL;

        if (type == UnitType.footman)
        {
            moveSpeedX = SpeedCfg.FOOTMAN_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.FOOTMAN_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.FOOTMAN_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.FOOTMAN_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.FOOTMAN_ATTACK_CD;
        }
        else if (type == UnitType.bowman)
        {
            moveSpeedX = SpeedCfg.BOWMAN_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.BOWMAN_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.BOWMAN_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.BOWMAN_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.BOWMAN_ATTACK_CD;
        }
        else if (type == UnitType.prayer)
        {
            moveSpeedX = SpeedCfg.PRAYER_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.PRAYER_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.PRAYER_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.PRAYER_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.PRAYER_ATTACK_CD;
        }
        else if (type == UnitType.magician)
        {
            moveSpeedX = SpeedCfg.MAGICIAN_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.MAGICIAN_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.MAGICIAN_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.MAGICIAN_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.MAGICIAN_ATTACK_CD;
        }
        else if (type == UnitType.knight)
        {
            moveSpeedX = SpeedCfg.KNIGHT_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.KNIGHT_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.KNIGHT_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.KNIGHT_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.KNIGHT_ATTACK_CD;
            walkStepSoundInterval = SpeedCfg.KNIGHT_WALK_STEP_SOUND_INTERVAL;
        }
        else if (type == UnitType.canon)
        {
            moveSpeedX = SpeedCfg.CANON_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.CANON_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.CANON_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.CANON_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.CANON_ATTACK_CD;
        }
        else if (type == UnitType.robinhood)
        {
            moveSpeedX = SpeedCfg.ROBINHOOD_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.ROBINHOOD_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.ROBINHOOD_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.ROBINHOOD_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.ROBINHOOD_ATTACK_CD;
        }
        else if (type == UnitType.lancelot)
        {
            moveSpeedX = SpeedCfg.LANCELOT_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.LANCELOT_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.LANCELOT_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.LANCELOT_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.LANCELOT_ATTACK_CD;
        }
        else if (type == UnitType.archmage)
        {
            moveSpeedX = SpeedCfg.ARCHMAGE_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.ARCHMAGE_MOVE_SPEEDY;
            walkStepSpeed = SpeedCfg.ARCHMAGE_WALK_STEP_SPEED;
            attackStepSpeed = SpeedCfg.ARCHMAGE_ATTACK_STEP_SPEED;
            attackCD = SpeedCfg.ARCHMAGE_ATTACK_CD;
        }
        else if (type == UnitType.arrowTower)
        {
            moveSpeedX = SpeedCfg.ARROWTOWER_MOVE_SPEEDX;
            moveSpeedY = SpeedCfg.ARROWTOWER_MOVE_SPEEDY;
            attackCD = SpeedCfg.ARROWTOWER_ATTACK_CD;
        }


    }
    /// <summary>
    /// Vertical gap below which a unit may strike. Footman, knight and lancelot use
    /// ATTACK_MIN_DISTANCE_Y1 and every other type uses Y2. A larger gap makes the unit close in
    /// with moveYToEnemy.
    /// </summary>
    public float attackMinDistanceY
    {
        get
        {
            float distance = 0;
            if (type == UnitType.footman || type == UnitType.knight || type == UnitType.lancelot)
            {
                distance = Config.ATTACK_MIN_DISTANCE_Y1;
            }
            else
            {
                distance = Config.ATTACK_MIN_DISTANCE_Y2;
            }
            return distance;
        }
    }
    /// <summary>
    /// Builds the unit after type has been set. It finds the child sprites by name, places the unit
    /// at its castle's spawn X, and sets level and full life. On the first call it creates the four
    /// CastUI components. It leaves the unit in WAIT with its panel scaled to 0.7.
    /// </summary>
    public void init(UIPanel parent, bool _isEnemy, int _level)
    {
        // Guide step 3 is shown while the player's castle lists no units yet.
        if (Main.getInstance().myCastleInstance.units.Count == 0)
        {
            GuideInfo.showStep(3);
        }

        basicPanel = GetComponent<UIPanel>();

        sp = transform.FindChild("sp").GetComponent<UISprite>();
        upSp = transform.FindChild("upSp").GetComponent<UISprite>();

        spCtnerPanel = transform.FindChild("spCtnerPanel").GetComponent<UISprite>();
        cureSp = spCtnerPanel.transform.FindChild("cureSp").GetComponent<UISprite>();
        // The cure and freeze icons start parked at (10000, 10000), out of view.
        cureSp.transform.localPosition = new Vector3(10000f, 10000f);
        cureAniSp = spCtnerPanel.transform.FindChild("cureAniSp").GetComponent<UISprite>();
        starSp = spCtnerPanel.transform.FindChild("starSp").GetComponent<UISprite>();
        curseSp = spCtnerPanel.transform.FindChild("curseSp").GetComponent<UISprite>();
        fireBallSp = spCtnerPanel.transform.FindChild("fireBallSp").GetComponent<UISprite>();
        freezeSp = spCtnerPanel.transform.FindChild("freezeSp").GetComponent<UISprite>();
        freezeSp.transform.localPosition = new Vector3(10000f, 10000f);
        nameLb = spCtnerPanel.transform.FindChild("nameLb").GetComponent<UILabel>();

        levelUpLb = spCtnerPanel.transform.FindChild("levelUpLb").GetComponent<UILabel>();

        lifeSlider = spCtnerPanel.transform.FindChild("lifeSlider").GetComponent<UISlider>();
        expSlider = spCtnerPanel.transform.FindChild("expSlider").GetComponent<UISlider>();

        freezeBigSp = transform.FindChild("freezeBigSp").GetComponent<UISprite>();

        // The overhead container's height comes from spCtnerPanel_Y, for example 195 for knight
        // and lancelot.
        spCtnerPanel.transform.localPosition = new Vector3(spCtnerPanel.transform.localPosition.x, spCtnerPanel_Y);

        footCircleSp = transform.FindChild("footCircleSp").GetComponent<UISprite>();
        shadowSp = transform.FindChild("shadowSp").GetComponent<UISprite>();

        freezeBigSp.gameObject.SetActive(false);

        curseSp.spriteName = "cast_curse";
        fireBallSp.spriteName = "cast_fireball";
        freezeBigSp.spriteName = "unit_freeze";

        cureAniSp.spriteName = "cureAni";

        statusLb = transform.FindChild("statusLb").GetComponent<UILabel>();
        statusLb.text = UnitStatus.WAIT.ToString();
        statusLb.depth = DepthCfg.TOP_INFO;
        statusLb.enabled = false;
        statusLb.gameObject.SetActive(false);

        sp.atlas = Atlas.getInstance().atlas;
        sp.spriteName = type + "_walk01";

        Util.setPanelParent(basicPanel, parent);

        // The counter is bumped before use, so the first unit gets 2; after 99 it wraps to 1.
        // Ordinary units therefore get depths from UNIT_CONTAINER + 101 to UNIT_CONTAINER + 199.
        unitID++;
        if (unitID >= 100)
        {
            unitID = 1;
        }

        // Arrow towers sit at UNIT_CONTAINER + 1, below every other unit's depth.
        if (type == UnitType.arrowTower)
        {
            basicPanel.depth = DepthCfg.UNIT_CONTAINER + 1;
        }
        else
        {
            basicPanel.depth = DepthCfg.UNIT_CONTAINER + unitID + 100;
        }

        gameObject.name = type.ToString() + unitID;

        // Local direction used for the spawn offset below: 1 for player units, -1 for enemy units.
        int forwardDir = 1;
        isEnemy = _isEnemy;

        float bornX;
        if (isEnemy)
        {
            forwardDir = -1;
            // Enemy units face left from the start.
            turnLeft();

            bornX = Main.getInstance().enemyCastleInstance.getUnitBornPositionX();
        }
        else
        {
            bornX = Main.getInstance().myCastleInstance.getUnitBornPositionX();
        }

        if (type == UnitType.arrowTower)
        {
            // Towers spawn exactly at the castle point, 120 above the unit line, with no jitter.
            basicPanel.transform.localPosition = new Vector3(bornX - forwardDir * 0f, Config.UINT_START_Y + 120f);
        }
        else
        {
            // Ordinary units spawn half a unit width ahead of the castle point. X jitter is -10 to
            // 9 and Y jitter is -100 to 99 around UINT_START_Y, because integer Random.Range
            // excludes its upper bound.
            basicPanel.transform.localPosition = new Vector3(bornX + forwardDir * unitWidth / 2 + UnityEngine.Random.Range(-10, 10), Config.UINT_START_Y + UnityEngine.Random.Range(-100, 100));
        }
        basicPanel.transform.localScale = new Vector3(1, 1, 1);

        // level must be set before life, because getMaxLife indexes the life table by level.
        level = _level;

        // Starting life is the full life of the unit's own type at its level.
        life = getMaxLife();

        if (type == UnitType.lancelot)
        {
            playSound("knightComeOut");
        }

        expSlider.gameObject.SetActive(false);

        // Only the first init creates the CastUI components, so re-initialising the same object
        // adds no duplicates. Each component is linked to this unit and to its icon sprite.
        if (allCastUIs.Count == 0)
        {
            cureCastUI = gameObject.AddComponent<CastUI>();
            cureCastUI.castType = CastType.cure;
            cureCastUI.unit = this;

            curseCastUI = gameObject.AddComponent<CastUI>();
            curseCastUI.castType = CastType.curse;
            curseCastUI.unit = this;

            fireBallCastUI = gameObject.AddComponent<CastUI>();
            fireBallCastUI.castType = CastType.fireball;
            fireBallCastUI.unit = this;

            freezeCastUI = gameObject.AddComponent<CastUI>();
            freezeCastUI.castType = CastType.freeze;
            freezeCastUI.unit = this;

            cureSp.gameObject.SetActive(false);
            curseSp.gameObject.SetActive(false);
            fireBallSp.gameObject.SetActive(false);
            freezeSp.gameObject.SetActive(false);

            cureAniSp.gameObject.SetActive(false);
            isCureAniSpActived = false;

            cureCastUI.sp = cureSp;
            curseCastUI.sp = curseSp;
            fireBallCastUI.sp = fireBallSp;
            freezeCastUI.sp = freezeSp;

            allCastUIs.Add(cureCastUI);
            allCastUIs.Add(curseCastUI);
            allCastUIs.Add(fireBallCastUI);
            allCastUIs.Add(freezeCastUI);
        }

        setStatus(UnitStatus.WAIT);

        upSp.spriteName = string.Empty;

        // Heroes show their type as a name, first letter upper-cased and the rest lower-cased, so
        // "archmage" becomes "Archmage". Other units hide the label.
        if (nameLb)
        {
            if (type == UnitType.archmage || type == UnitType.lancelot || type == UnitType.robinhood)
            {

                string nameStr = _type.ToString();
                nameStr = nameStr.Substring(0, 1).ToUpper() + nameStr.Substring(1).ToLower();
                nameLb.text = nameStr;

            }
            else
            {
                nameLb.gameObject.SetActive(false);
            }
        }

        levelUpLb.gameObject.SetActive(false);
        levelUpLb.enabled = false;

        // Enemy foot circles are tinted blue; every foot circle is half transparent.
        if (isEnemy)
        {
            footCircleSp.color = Color.blue;
        }

        footCircleSp.alpha = 0.5f;

        basicPanel.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }

    public float unitWidth
    {
        get
        {
            return WidthCfg.getUnitWidthByType(type);
        }
    }
    /// <summary>
    /// Linear search of allCastUIs. It logs an error and returns null when the type is absent, as
    /// happens before init has run.
    /// </summary>
    private CastUI getCastUIByType(CastType type)
    {
        for (int i = 0; i < allCastUIs.Count; i++)
        {
            if (type == allCastUIs[i].castType)
            {
                return allCastUIs[i];
            }
        }

        Debug.LogError("没有添加好CastUI！");
        return null;
    }

    /// <summary>
    /// Guards status changes. A dead unit refuses any change. A BACK request during an attack
    /// animation is stored in isNeedBackAfterAttack, and attackStep applies it when the animation
    /// ends. A BACK request with no room behind is dropped, and a unit already in BACK is turned to
    /// WAIT instead. That WAIT call cannot recurse again, since only BACK takes this path.
    /// </summary>
    public void setStatus(UnitStatus s)
    {
        if (isDead)
        {
            Debug.LogError("已经死亡了，无法设置状态！");
            return;
        }

        if (s == UnitStatus.BACK)
        {
            if (isAttacking)
            {
                isNeedBackAfterAttack = true;

                return;
            }

            if (isNoSpaceToBack())
            {
                if (status == UnitStatus.BACK)
                {
                    setStatus(UnitStatus.WAIT);
                }
                return;
            }
        }

        status = s;

    }

    /// <summary>
    /// True when the unit is within 10 units of its own castle's front edge, or behind it. For a
    /// player castle at X -500 with width 200, the limit is -390: a unit at -380 may still back
    /// off, but one at -395 may not. A dead unit reports false.
    /// </summary>
    private bool isNoSpaceToBack()
    {
        if (isDead)
        {
            return false;
        }

        float myCastlePositionX = 0;
        if (isEnemy)
        {
            myCastlePositionX = enemyCastleInstance.basicPanel.transform.localPosition.x - enemyCastleUI.width / 2 - 10f;
            if (basicPanel.transform.localPosition.x < myCastlePositionX)
            {
                return false;
            }
        }
        else
        {
            myCastlePositionX = myCastleInstance.basicPanel.transform.localPosition.x + myCastleUI.width / 2 + 10f;
            if (basicPanel.transform.localPosition.x > myCastlePositionX)
            {
                return false;
            }
        }


        return true;
    }
    /// <summary>
    /// Per-frame driver. It does nothing if Main is missing, the game is paused or over, or a
    /// sprite or slider is missing. It fades dead units and turns life at or below 0 into death on
    /// one frame. Otherwise it refreshes the bars and, unless frozen, runs the animation timers and
    /// the WAIT, BACK or ATTACK logic, then facing, the cure glow and the level-up animation.
    /// </summary>
    void Update()
    {
        if (Main.getInstance() == null)
        {
            return;
        }

        if (Main.getInstance().isPaused)
        {
            return;
        }

        if (Main.getInstance().isGameOver)
        {
            return;
        }

        if (sp == null || lifeSlider == null || expSlider == null)
        {
            return;
        }

        if (isDead)
        {
            // The fade takes 1 second from alpha 1 at GAME_SPEED 1 and half that at GAME_SPEED 2.
            // Meanwhile the sprite spins 45 degrees a second, in opposite directions for the two
            // sides.
            basicPanel.alpha -= Time.deltaTime * Cheat.GAME_SPEED;

            //大炮和箭塔没有旋转
            if (type != UnitType.canon && type != UnitType.arrowTower)
            {
                int dir = (isEnemy ? -1 : 1);
                sp.transform.Rotate(new Vector3(0, 0, 45 * dir * Time.deltaTime * Cheat.GAME_SPEED));
            }
            // Once fully transparent, the unit's objects are destroyed.
            if (basicPanel.alpha <= 0)
            {
                destorySelf();
            }
            return;
        }

        // Death happens once: the unit leaves Main's list and isDead is set, so this branch is not
        // reached again. Enemy deaths add the type's score, and a falling arrow tower is broadcast
        // with its side. Fading starts on the next frame.
        if (life <= 0)
        {
            lifeSlider.value = 0;

            Main.getInstance().removeUnitFromList(this);


            isDead = true;

            if (isEnemy)
            {
                Main.getInstance().score += Config.getScoreByUnitType(type);
            }

            if (type == UnitType.arrowTower)
            {
                Main.getInstance().BroadcastMessage("arrowTowerCollapsed", isEnemy);
            }

            return;
        }


        // The bonus icon and life bar are refreshed even while the unit is frozen.
        refreshUpSp();

        lifeSlider.value = life / getMaxLife();

        Util.setLifeSliderColor(lifeSlider);


        // Frozen units stop here, so they neither animate, move nor attack, and the exp bar,
        // facing and glow are not updated.
        if (isFreezed)
        {

            return;
        }



        attackStep();
        attackSound();

        // While the player's castle orders an attack, every player unit is forced into ATTACK,
        // bypassing the checks in setStatus.
        if (!isEnemy && Main.getInstance().myCastleInstance.warStatus == WarStatus.ATTACK)
        {
            if (status != UnitStatus.ATTACK)
            {
                status = UnitStatus.ATTACK;
            }
        }




        // A unit sent back that has reached its castle settles into WAIT.
        if (isNoSpaceToBack() && status == UnitStatus.BACK)
        {
            setStatus(UnitStatus.WAIT);
        }


        if (statusLb.enabled)
        {
            statusLb.text = status.ToString();
        }

        // In WAIT, a prayer with a friend to heal does so once its cooldown passes. Any other
        // unit, or a prayer with nobody to heal, switches to ATTACK when an enemy unit is in
        // range. Otherwise it stands on its first walk frame.
        if (status == UnitStatus.WAIT)
        {
            if (type == UnitType.prayer && haveFriendToCure())
            {
                if (Time.time - lastAttackTime > attackCD / (attackSpeedBeiShu * Cheat.GAME_SPEED))
                {
                    tryToCureFriend();

                }

            }
            else
            {
                if (getBestEnemyUnitInAttackRange() != null)
                {
                    setStatus(UnitStatus.ATTACK);
                }
                else
                {

                    sp.spriteName = type + "_walk01";
                    setStatus(UnitStatus.WAIT);
                }
            }

        }
        else if (status == UnitStatus.BACK)
        {
            goBack();
        }
        else if (status == UnitStatus.ATTACK)
        {
            // In ATTACK, a prayer heals first if a friend in range is at half life or less.
            if (type == UnitType.prayer && haveFriendToCureEmergency())
            {
                tryToCureFriend();
            }
            else
            {
                // Cannons shoot the enemy castle whenever it is in reach, even with enemy units
                // nearby.
                if (type == UnitType.canon)
                {
                    Castle enemyCastle = getEnemyCastleInAttackRange();
                    if (enemyCastle != null)
                    {
                        attackCastle(enemyCastle);
                        return;
                    }
                }

                // Heroes stay on the unit that last hurt them while it is alive and in range.
                // Otherwise, like the other types, they take getBestEnemyUnitInAttackRange.
                if (type == UnitType.archmage || type == UnitType.lancelot || type == UnitType.robinhood)
                {
                    if (curEnemy != null)
                    {
                        if (isInMyAttackRange(curEnemy))
                        {
                            if (!curEnemy.isDead)
                            {
                                targetEnemy = curEnemy;
                            }
                            else
                            {
                                targetEnemy = getBestEnemyUnitInAttackRange();
                            }
                        }
                        else
                        {
                            targetEnemy = getBestEnemyUnitInAttackRange();
                        }
                    }
                    else
                    {
                        targetEnemy = getBestEnemyUnitInAttackRange();
                    }
                }
                else
                {
                    targetEnemy = getBestEnemyUnitInAttackRange();
                }


                if (targetEnemy != null)
                {
                    // Only the vertical gap decides between striking and closing in; horizontal
                    // range was already checked when the target was chosen.
                    float distance = Mathf.Abs(Mathf.Abs(targetEnemy.transform.localPosition.y - basicPanel.transform.localPosition.y));
                    if (distance < attackMinDistanceY)
                    {
                        attackUnit(targetEnemy);
                    }
                    else
                    {
                        moveYToEnemy(targetEnemy);
                        walkStep();
                    }


                    // The signed X distance from Util.getUnitDistanceX is then checked. A negative
                    // value for an enemy unit, or a positive one for a player unit, makes the unit
                    // step back one frame's worth toward home, in the same frame as the strike or
                    // vertical move.
                    float distanceX = Util.getUnitDistanceX(this, targetEnemy);

                    if (isEnemy && distanceX < 0 || !isEnemy && distanceX > 0)
                    {
                        goBack();
                    }


                }
                else
                {
                    // With no enemy unit in range, a prayer heals anyone it can reach. Other units
                    // hit the enemy castle if it is in reach, and otherwise advance.
                    if (type == UnitType.prayer && haveFriendToCure())
                    {
                        tryToCureFriend();
                    }
                    else
                    {
                        Castle enemyCastle = getEnemyCastleInAttackRange();
                        if (enemyCastle != null)
                        {
                            attackCastle(enemyCastle);
                        }
                        else
                        {
                            goForward();
                        }
                    }


                }
            }

        }

        // The exp bar shows the ratio that ExpCfg.getCurLevelRatio gives for the current level and
        // exp.
        expSlider.value = ExpCfg.getCurLevelRatio(level, exp);



        //正在攻击或者等待时，正面朝向对手
        if (status == UnitStatus.ATTACK || status == UnitStatus.WAIT)
        {
            if (isEnemy)
            {
                turnLeft();
            }
            else
            {
                turnRight();
            }
        }
        else //回城时朝向移动方向
        {
            if (isEnemy)
            {
                turnRight();
            }
            else
            {
                turnLeft();
            }

        }

        //cureAni 的闪烁动画
        if (isCureAniSpActived)
        {

            // Alpha bounces between 0 and 1 at 2 units a second times GAME_SPEED, so one full
            // blink takes 1 second at GAME_SPEED 1.
            if (cureAniSp.alpha >= 1)
            {
                cureAniSpAlphaDir = -1;
            }
            else if (cureAniSp.alpha <= 0.0f)
            {
                cureAniSpAlphaDir = 1;
            }
            cureAniSp.alpha += cureAniSpAlphaDir * Time.deltaTime * Cheat.GAME_SPEED * 2f;
        }
        else
        {
            // After the cure ends, the glow fades at 2 units a second, without the GAME_SPEED
            // factor.
            if (cureAniSp.alpha > 0)
            {
                cureAniSp.alpha -= Time.deltaTime * 2f;
            }
        }

        //升级动画
        if (levelUpLb.enabled)
        {
            // The overhead container is raised above the unit's own panel while the animation
            // runs.
            spCtnerPanel.depth = basicPanel.depth + 1;

            sp.color = Color.yellow;

            // The label rises 20 units a second. Its colour and the unit's alternate between white
            // and yellow every 10 units from 24 to 74; starting from the reset height of 14, that
            // takes 3 seconds.
            levelUpLb.transform.localPosition = new Vector3(levelUpLb.transform.localPosition.x, levelUpLb.transform.localPosition.y + Time.deltaTime * 20f);

            if (levelUpLb.transform.localPosition.y < 24f)
            {
                sp.color = Color.white;
                levelUpLb.color = Color.white;
            }
            else if (levelUpLb.transform.localPosition.y < 34f)
            {
                sp.color = Color.yellow;
                levelUpLb.color = Color.yellow;
            }
            else if (levelUpLb.transform.localPosition.y < 44f)
            {
                sp.color = Color.white;
                levelUpLb.color = Color.white;
            }
            else if (levelUpLb.transform.localPosition.y < 54f)
            {
                sp.color = Color.yellow;
                levelUpLb.color = Color.yellow;
            }
            else if (levelUpLb.transform.localPosition.y < 64f)
            {
                sp.color = Color.white;
                levelUpLb.color = Color.white;
            }
            else if (levelUpLb.transform.localPosition.y < 74f)
            {
                sp.color = Color.yellow;
                levelUpLb.color = Color.yellow;
            }

            // At 74 the label returns to 14 and hides, and both colours go back to white, ready
            // for the next level-up.
            if (levelUpLb.transform.localPosition.y >= 74f)
            {
                levelUpLb.transform.localPosition = new Vector3(levelUpLb.transform.localPosition.x, 14f);

                levelUpLb.enabled = false;
                levelUpLb.gameObject.SetActive(false);

                sp.color = Color.white;
                levelUpLb.color = Color.white;
            }

        }
    }

    /// <summary>
    /// Chosen anew on each ATTACK frame; unitsDemage also uses it as the centre of cannon splash.
    /// </summary>
    private Unit targetEnemy;
    /// <summary>
    /// Set by haveFriendToCure and haveFriendToCureEmergency; tryToCureFriend relies on one of them
    /// having just run.
    /// </summary>
    private Unit targetFriend;
    /// <summary>
    /// Once the cooldown passes, heals targetFriend for PRAYER_CURE_POWER[0] times
    /// LEVEL_BEISHU[level - 1]. It also restarts the attack animation and records lastAttackTime.
    /// Non-prayers return at once.
    /// </summary>
    private void tryToCureFriend()
    {
        if (type != UnitType.prayer)
        {
            return;
        }

        if (Time.time - lastAttackTime > attackCD / (attackSpeedBeiShu * Cheat.GAME_SPEED))
        {
            attackStepId = 1;
            lastAttackTime = Time.time;

            float _attackPower = PowerCfg.PRAYER_CURE_POWER[0] * ExpCfg.LEVEL_BEISHU[level - 1];
            targetFriend.beCure(_attackPower, this);
        }
    }

    /// <summary>
    /// True when the chosen friend is at half of its maximum life or less, for example 60 of 120.
    /// </summary>
    private bool haveFriendToCureEmergency()
    {
        if (type == UnitType.prayer)
        {
            targetFriend = getBestFriendUnitInCureRange();
        }
        if (targetFriend != null && targetFriend.life / targetFriend.getMaxLife() <= 0.5)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// True whenever getBestFriendUnitInCureRange found a friend below 99% of its maximum life.
    /// </summary>
    private bool haveFriendToCure()
    {
        if (type == UnitType.prayer)
        {
            targetFriend = getBestFriendUnitInCureRange();
        }
        if (targetFriend != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Advances one frame's worth along X toward the enemy; towers never move. A prayer stops once
    /// it is within PRAYER_CURE_RANGE[level] behind the friend that castle.getFrontestFriend()
    /// returns. For a player prayer, with that friend at X 200 and a range of 150, it halts at X 50
    /// or beyond.
    /// </summary>
    private void goForward()
    {
        if (type == UnitType.arrowTower)
        {
            return;
        }
        if (type == UnitType.prayer)
        {
            if (isEnemy)
            {
                if (transform.localPosition.x <= castle.getFrontestFriend().transform.localPosition.x + Config.PRAYER_CURE_RANGE[level])
                {
                    return;
                }
            }
            if (!isEnemy)
            {
                if (transform.localPosition.x >= castle.getFrontestFriend().transform.localPosition.x - Config.PRAYER_CURE_RANGE[level])
                {
                    return;
                }
            }
        }

        basicPanel.transform.Translate(new Vector3(forwardDir * moveSpeedX * moveSpeedBeiShu * Time.deltaTime * Cheat.GAME_SPEED, 0, 0));
        walkStep();
    }
    /// <summary>
    /// Moves away from the enemy, mirroring goForward. It does nothing for towers or once
    /// isNoSpaceToBack reports the castle edge.
    /// </summary>
    private void goBack()
    {
        if (isNoSpaceToBack() || type == UnitType.arrowTower)
        {
            return;
        }

        basicPanel.transform.Translate(new Vector3(-1 * forwardDir * moveSpeedX * moveSpeedBeiShu * Time.deltaTime * Cheat.GAME_SPEED, 0, 0));
        walkStep();
    }

    /// <summary>
    /// Reads the type's LifeCfg table at index level, whereas the power tables use level - 1. An
    /// unknown type logs an error and returns 0.
    /// </summary>
    private float getMaxLife()
    {
        if (type == UnitType.footman)
        {
            return LifeCfg.FOOTMAN_LIFE[level];
        }
        else if (type == UnitType.bowman)
        {
            return LifeCfg.BOWMAN_LIFE[level];
        }
        else if (type == UnitType.prayer)
        {
            return LifeCfg.PRAYER_LIFE[level];
        }
        else if (type == UnitType.magician)
        {
            return LifeCfg.MAGICIAN_LIFE[level];
        }
        else if (type == UnitType.knight)
        {
            return LifeCfg.KNIGHT_LIFE[level];
        }
        else if (type == UnitType.canon)
        {
            return LifeCfg.CANON_LIFE[level];
        }
        else if (type == UnitType.arrowTower)
        {
            return LifeCfg.ARROWTOWER_LIFE[level];
        }
        else if (type == UnitType.robinhood)
        {
            return LifeCfg.ROBINHOOD_LIFE[level];
        }
        else if (type == UnitType.lancelot)
        {
            return LifeCfg.LANCELOT_LIFE[level];
        }
        else if (type == UnitType.archmage)
        {
            return LifeCfg.ARCHMAGE_LIFE[level];
        }
        else
        {
            Debug.LogError("忘记设置新兵种的Life了！");
            return 0;
        }
    }

    /// <summary>
    /// Strikes once per cooldown for attackPower * 5 / (100 + defendPower): power 40 against
    /// defence 60 gives 40 * 5 / 160 = 1.25. The target is pulled into ATTACK unless it is going
    /// back. The kind of damage, the bullet and the sound follow the attacker's type. Setting
    /// attackStepId to 1 restarts the attack animation.
    /// </summary>
    private void attackUnit(Unit unit)
    {
        if (status == UnitStatus.WAIT)
        {
            status = UnitStatus.ATTACK;
        }


        if (Time.time - lastAttackTime > attackCD / (attackSpeedBeiShu * Cheat.GAME_SPEED))
        {
            attackStepId = 1;
            lastAttackTime = Time.time;

            if (unit.status != UnitStatus.BACK)
            {
                unit.status = UnitStatus.ATTACK;
            }


            float _attackPower = attackPower * 5 / (100f + unit.defendPower);

            if (type == UnitType.footman)
            {
                unit.bePhysicAttack(_attackPower, this);
                playSound("footManAttack");
            }
            else if (type == UnitType.bowman)
            {
                unit.bePhysicAttack(_attackPower, this);
                shoot(unit.basicPanel, BulletType.arrow);
                playSound("arrow");
            }
            else if (type == UnitType.robinhood)
            {
                unit.bePhysicAttack(_attackPower, this);
                shoot(unit.basicPanel, BulletType.arrowRobinhood);
                playSound("arrowRobinhood");
            }
            else if (type == UnitType.archmage)//增加冰冻
            {
                // The archmage freezes with chance RatioCfg.FREEZE_CAST and curses otherwise.
                // Cannons and towers always take plain physical damage from it.
                if (unit.type == UnitType.canon || unit.type == UnitType.arrowTower)
                {
                    unit.bePhysicAttack(_attackPower, this);
                }
                else
                {
                    float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (randomValue < RatioCfg.FREEZE_CAST)
                    {
                        unit.beFreeze(_attackPower, this);
                        playSound("freeze");
                        shoot(unit.basicPanel, BulletType.iceArrow);
                    }
                    else
                    {
                        unit.beCurse(_attackPower, this);
                        playSound("curse");
                        shoot(unit.basicPanel, BulletType.curseArrow);
                    }

                }

            }
            else if (type == UnitType.magician)
            {
                unit.beFireball(_attackPower, this);
                playSound("fireball");
                shoot(unit.basicPanel, BulletType.fireBall);
            }
            else if (type == UnitType.prayer)
            {
                unit.bePhysicAttack(_attackPower, this);
                playSound("prayerAttack");
            }
            else if (type == UnitType.knight)
            {
                unit.bePhysicAttack(_attackPower, this);
                playSound("footManAttack");
            }
            else if (type == UnitType.lancelot)
            {
                unit.bePhysicAttack(_attackPower, this);
                playSound("footManAttack");
            }
            else if (type == UnitType.canon)
            {
                unit.bePhysicAttack(_attackPower, this);
                shoot(unit.basicPanel, BulletType.canonBall);
                playSound("canonBall");
                // Cannon splash also hits every other unit on the target's side within
                // CANONBALL_SPURT_RANGE[level] of the target.
                unitsDemage(getNearEnemyUnits(unit, Config.CANONBALL_SPURT_RANGE[level]));
            }
            else if (type == UnitType.arrowTower)
            {
                unit.bePhysicAttack(_attackPower, this);
                shoot(unit.basicPanel, BulletType.arrow);
                playSound("arrow");
            }
        }
    }

    /// <summary>
    /// Splash damage falls off linearly with distance from targetEnemy. With a range of 100, a unit
    /// 25 away gets ratio 0.75, so spurtPower = 0.75 * CANONBALL_SPURT_RATIO[level] * attackPower.
    /// That is then reduced to spurtPower * 10 / (100 + defendPower). It goes through beUnitDemage
    /// with no attacker and no delay, so it grants no exp.
    /// </summary>
    private void unitsDemage(List<Unit> units)
    {
        for (int i = 0; i < units.Count; i++)
        {
            float distance = Util.getAbsDistanceXY(targetEnemy, units[i]);

            float ratio = (Config.CANONBALL_SPURT_RANGE[level] - distance) / Config.CANONBALL_SPURT_RANGE[level];
            float spurtPower = ratio * Config.CANONBALL_SPURT_RATIO[level] * attackPower;

            float _attackPower = spurtPower * 10f / (100f + units[i].defendPower);
            units[i].beUnitDemage(_attackPower, null);

        }
    }

    /// <summary>
    /// Collects the opposing units within range of targetUnit by X/Y distance, leaving targetUnit
    /// itself out.
    /// </summary>
    private List<Unit> getNearEnemyUnits(Unit targetUnit, float range)
    {
        List<Unit> tempList = new List<Unit>();
        for (int i = 0; i < oppsiteUnits.Count; i++)
        {
            if (targetUnit != oppsiteUnits[i])
            {
                float distance = Util.getAbsDistanceXY(targetUnit, oppsiteUnits[i]);

                if (distance <= range)
                {
                    tempList.Add(oppsiteUnits[i]);
                }
            }
        }
        return tempList;
    }

    /// <summary>
    /// Only the visual projectile; the caller deals the damage separately.
    /// </summary>
    public void shoot(UIPanel targetBasicPanel, BulletType bulletType)
    {
        StartCoroutine(shootDelay(targetBasicPanel, bulletType));
    }
    /// <summary>
    /// After Config.SHOOT_DELAY, builds a bullet from Main's prefab. If the target panel was
    /// destroyed in the meantime, Unity's null check ends the coroutine. Cannonballs start 50
    /// higher and any archmage bullet 20 higher. The end point is pulled back by a tenth of the
    /// target sprite's width and given Y jitter of -10 to 9.
    /// </summary>
    IEnumerator shootDelay(UIPanel targetBasicPanel, BulletType bulletType)
    {
        yield return new WaitForSeconds(Config.SHOOT_DELAY);

        if (targetBasicPanel == null)
        {
            yield break;
        }

        float offsetY = 0;
        if (bulletType == BulletType.canonBall)
        {
            offsetY = 50f;
        }
        if (type == UnitType.archmage)
        {
            offsetY = 20f;
        }

        Vector3 startP = new Vector3(basicPanel.transform.localPosition.x, basicPanel.transform.localPosition.y + offsetY + Config.BULLET_ATTITUDE);

        UISprite targetSp = targetBasicPanel.gameObject.transform.FindChild("sp").GetComponent<UISprite>();
        float spWidth = targetSp.width;
        Vector3 endP = new Vector3(targetBasicPanel.transform.localPosition.x - forwardDir * spWidth / 10f, targetBasicPanel.transform.localPosition.y + Config.BULLET_ATTITUDE + UnityEngine.Random.Range(-10, 10), 0);

        GameObject go = Instantiate(Main.getInstance().bulletPrefeb) as GameObject;
        Bullet b = go.GetComponent<Bullet>();
        b.init(Main.getInstance().unitContainer, bulletType, targetBasicPanel, basicPanel);
        Util.setPanelParent(b.basicPanel, Main.getInstance().unitContainer);

        b.isEnemy = isEnemy;
        // Y scale by forwardDir mirrors enemy bullets. The angle from Util.PointToAngle is
        // converted from radians to degrees and given the same sign.
        b.basicPanel.gameObject.transform.localScale = new Vector3(1, forwardDir, 1);
        b.basicPanel.gameObject.transform.localPosition = startP;
        b.sp.gameObject.transform.Rotate(0, 0, forwardDir * Util.PointToAngle(startP, endP) * 360 / (2 * Mathf.PI));

        b.tween(endP);

        Main.getInstance().bullets.Add(b);
    }

    /// <summary>
    /// Subtracts life at once, with no delay, scaling, attacker or exp.
    /// </summary>
    public void beBuffDemage(float _life)
    {
        life -= _life;
    }

    public bool isCureAniSpActived;
    /// <summary>
    /// Hits a castle once per cooldown for attackPower * ratio * 10 / (100 + castle.defendPower);
    /// ratio is 1 except for cannons. Power 40 against castle defence 100 gives 2. Bowman,
    /// magician, canon, robinhood and archmage also fire a bullet at the castle; the other types
    /// fire none.
    /// </summary>
    private void attackCastle(Castle castle)
    {
        if (Time.time - lastAttackTime > attackCD / (attackSpeedBeiShu * Cheat.GAME_SPEED))
        {
            float ratio = 1.0f;
            if (type == UnitType.canon)
            {
                ratio = PowerCfg.CANON_ATTACK_POWER_BEISHU_TO_CASTLE;
            }

            castle.beDemage(attackPower * ratio * 10f / (100f + castle.defendPower));
            attackStepId = 1;
            lastAttackTime = Time.time;

            if (type == UnitType.bowman)
            {
                shoot(castle.basicPanel, BulletType.arrow);
            }
            else if (type == UnitType.magician)
            {
                shoot(castle.basicPanel, BulletType.fireBall);
            }
            else if (type == UnitType.canon)
            {
                shoot(castle.basicPanel, BulletType.canonBall);
            }
            else if (type == UnitType.robinhood)
            {
                shoot(castle.basicPanel, BulletType.arrowRobinhood);
            }
            else if (type == UnitType.archmage)
            {
                shoot(castle.basicPanel, BulletType.iceArrow);
            }
        }
    }
    private int attackDir
    {
        get
        {
            if (isEnemy)
            {
                return -1;
            }
            return 1;
        }
    }

    public void playSound(string str)
    {
        playEffectSound(str);
    }

    /// <summary>
    /// Returns an empty list while the unit goes back, so a retreating unit picks no target.
    /// </summary>
    private List<Unit> getEnemyUnitsInAttackRange()
    {
        if (status == UnitStatus.BACK)
        {
            return new List<Unit>();
        }

        List<Unit> tempUnits = new List<Unit>();
        for (int i = 0; i < oppsiteUnits.Count; i++)
        {
            if (isInMyAttackRange(oppsiteUnits[i]))
            {
                tempUnits.Add(oppsiteUnits[i]);
            }
        }

        return tempUnits;
    }

    /// <summary>
    /// Uses absolute X distance only, and must be strictly below attackRange.
    /// </summary>
    private bool isInMyAttackRange(Unit unit)
    {
        float unitDistance = Util.getUnitAbsDistanceX(this, unit);

        if (unitDistance < attackRange)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Archmages target the strongest attacker in range; every other type uses getBestEnemy.
    /// </summary>
    private Unit getBestEnemyUnitInAttackRange()
    {
        List<Unit> tempUnits = getEnemyUnitsInAttackRange();

        if (tempUnits.Count == 0)
        {
            return null;
        }

        if (type == UnitType.archmage)
        {
            return getMaxAttackPowerEnemy(tempUnits);
        }
        else
        {
            return getBestEnemy(tempUnits);
        }

    }
    /// <summary>
    /// Returns the closest opposing unit by X/Y distance, or null if there are none. On ties the
    /// later one in the list wins, because the comparison is &lt;=.
    /// </summary>
    private Unit getNearestEnemyUnit()
    {
        float minDistance = int.MaxValue;
        Unit bestEnemy = null;
        for (int i = 0; i < oppsiteUnits.Count; i++)
        {
            float distance = Util.getAbsDistanceXY(this, oppsiteUnits[i]);

            if (distance <= minDistance)
            {
                minDistance = distance;

                bestEnemy = oppsiteUnits[i];
            }
        }
        return bestEnemy;
    }

    /// <summary>
    /// The highest attackPower wins. Strict &lt; keeps the first of equal values, and if no unit
    /// exceeds 0 the first one is returned.
    /// </summary>
    private Unit getMaxAttackPowerEnemy(List<Unit> tempUnits)
    {
        List<Unit> attackList = new List<Unit>();
        if (tempUnits.Count == 0)
        {
            return null;
        }
        float maxAttackPower = 0;

        int index = 0;
        for (int i = 0; i < tempUnits.Count; i++)
        {
            if (maxAttackPower < tempUnits[i].attackPower)
            {
                maxAttackPower = tempUnits[i].attackPower;
                index = i;
            }
        }


        return tempUnits[index];
    }


    /// <summary>
    /// Candidates are own-side units within PRAYER_CURE_RANGE[level] in X, skipping cannons, towers
    /// and frozen units. The list is not filtered for this unit, so the prayer itself qualifies
    /// whenever it is in homeUnits. Returns null while going back.
    /// </summary>
    private Unit getBestFriendUnitInCureRange()
    {
        if (status == UnitStatus.BACK)
        {
            return null;
        }

        List<Unit> tempUnits = new List<Unit>();
        for (int i = 0; i < homeUnits.Count; i++)
        {
            if (homeUnits[i].type == UnitType.canon || homeUnits[i].type == UnitType.arrowTower || homeUnits[i].isFreezed) //不能治疗大炮
            {
                continue;
            }

            float unitDistanceX = Mathf.Abs(Util.getUnitDistanceX(this, homeUnits[i]));
            if (unitDistanceX < Config.PRAYER_CURE_RANGE[level])
            {
                tempUnits.Add(homeUnits[i]);

            }
        }


        if (tempUnits.Count == 0)
        {
            return null;
        }

        // Picks the friend with the lowest share of its maximum life. If even that friend is at
        // 99% or more of its maximum, no one is healed.
        float minLifeShare = int.MaxValue;
        int index = 0;
        for (int i = 0; i < tempUnits.Count; i++)
        {
            float lifeShare = tempUnits[i].life / tempUnits[i].getMaxLife();
            if (lifeShare < minLifeShare)
            {
                minLifeShare = lifeShare;
                index = i;
            }
        }

        if (tempUnits[index].isFullLife())
        {
            return null;
        }

        return tempUnits[index];
    }

    /// <summary>
    /// Unit list of this unit's own castle; oppsiteUnits below is the other castle's list.
    /// </summary>
    public List<Unit> homeUnits
    {
        get
        {
            if (isEnemy)
            {
                return Main.getInstance().enemyCastleInstance.units;
            }
            else
            {
                return Main.getInstance().myCastleInstance.units;
            }
        }
    }
    public List<Unit> oppsiteUnits
    {
        get
        {
            if (isEnemy)
            {
                return Main.getInstance().myCastleInstance.units;
            }
            else
            {
                return Main.getInstance().enemyCastleInstance.units;
            }
        }
    }
    public Castle getHomeCastle()
    {
        if (isEnemy)
        {
            return Main.getInstance().enemyCastleInstance;
        }
        else
        {
            return Main.getInstance().myCastleInstance;
        }
    }

    private bool isCaster()
    {
        if (type == UnitType.prayer || type == UnitType.magician)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public Castle getOppsiteCastle()
    {
        if (isEnemy)
        {
            return Main.getInstance().myCastleInstance;
        }
        else
        {
            return Main.getInstance().enemyCastleInstance;
        }
    }

    /// <summary>
    /// Works in two passes. First it finds the smallest whole-number X distance and drops every
    /// unit farther than that. Then it returns the one with the least life among those left.
    /// Distances 40.7, 40.2 and 55 round down to 40, 40 and 55, keeping the first two. The removal
    /// loop runs backwards so deleting does not skip entries.
    /// </summary>
    private Unit getBestEnemy(List<Unit> tempUnits)
    {
        List<Unit> bestList = new List<Unit>();
        if (tempUnits.Count == 0)
        {
            return null;
        }

        for (int i = 0; i < tempUnits.Count; i++)
        {
            bestList.Add(tempUnits[i]);
        }

        int minDistance = int.MaxValue;
        for (int i = 0; i < bestList.Count; i++)
        {
            int distance = (int)(Mathf.Abs(Util.getUnitDistanceX(this, bestList[i])));
            if (distance < minDistance)
            {
                minDistance = distance;
            }
        }

        for (int i = bestList.Count - 1; i >= 0; i--)
        {
            int distance = (int)Mathf.Floor(Mathf.Abs(Util.getUnitDistanceX(this, bestList[i])));

            if (distance > minDistance)
            {
                bestList.Remove(bestList[i]);
            }
        }

        float minLife = int.MaxValue;
        int index = 0;
        for (int i = 0; i < bestList.Count; i++)
        {
            if (bestList[i].life < minLife)
            {
                minLife = bestList[i].life;

                index = i;
            }
        }

        return bestList[index];
    }
    /// <summary>
    /// Moves vertically toward the enemy, at moveSpeedY times moveSpeedBeiShu, only while the gap
    /// exceeds attackMinDistanceY.
    /// </summary>
    public void moveYToEnemy(Unit enemy)
    {
        if (enemy != null)
        {
            float yDistance = enemy.transform.localPosition.y - basicPanel.transform.localPosition.y;
            if (Mathf.Abs(yDistance) > attackMinDistanceY)
            {
                int moveDir = 1;
                if (yDistance < 0)
                {
                    moveDir = -1;
                }
                basicPanel.transform.Translate(new Vector3(0, moveDir * moveSpeedY * moveSpeedBeiShu * Time.deltaTime * Cheat.GAME_SPEED, 0));
            }
        }
    }

    /// <summary>
    /// The enemy castle is in reach when the unit's centre is within castle half-width plus own
    /// half-width plus attackRange of the castle centre. For a player unit of width 60 and range
    /// 50, facing a castle at X 800 of width 200, the threshold is 800 - 100 - 30 - 50 = 620.
    /// Returns null while going back.
    /// </summary>
    private Castle getEnemyCastleInAttackRange()
    {
        if (status == UnitStatus.BACK)
        {
            return null;
        }

        if (isEnemy)
        {
            if (basicPanel.transform.localPosition.x <= myCastleInstance.basicPanel.transform.localPosition.x + myCastleUI.width / 2 + unitWidth / 2 + attackRange)
            {
                return myCastleInstance;
            }
        }
        else
        {
            if (basicPanel.transform.localPosition.x >= enemyCastleInstance.basicPanel.transform.localPosition.x - enemyCastleUI.width / 2 - unitWidth / 2 - attackRange)
            {
                return enemyCastleInstance;
            }
        }

        return null;
    }

    /// <summary>
    /// Found by name in init; Update returns early until sp and both sliders exist.
    /// </summary>
    public UISprite sp;
    public UISprite upSp;
    public UISprite starSp;

    public UISprite cureSp;
    public UISprite curseSp;
    public UISprite fireBallSp;
    public UISprite freezeSp;
    public UISprite cureAniSp;

    public UISprite spCtnerPanel;
    public UISprite freezeBigSp;
    public UISprite footCircleSp;
    public UISprite shadowSp;
    public UILabel statusLb;
    public UILabel nameLb;
    public UILabel levelUpLb;


    public UISlider lifeSlider;
    public UISlider expSlider;






    private CastUI cureCastUI;
    private CastUI curseCastUI;
    private CastUI fireBallCastUI;
    private CastUI freezeCastUI;
    /// <summary>
    /// Current walk frame, from 1 to 4.
    /// </summary>
    private int walkStepId = 1;
    /// <summary>
    /// Passed to each new footprint and incremented afterwards.
    /// </summary>
    private int footPrintId = 1;
    /// <summary>
    /// Advances the walk frame every 1 / (walkStepSpeed * GAME_SPEED) seconds, cycling 2, 3, 4, 1.
    /// It sets the sprite on every call to names like "knight_walk03". A footprint is left on a
    /// frame advance only when curSeasonId is 2 or 4. Knights also play a step sound at most once
    /// per walkStepSoundInterval.
    /// </summary>
    public void walkStep()
    {
        if (type == UnitType.arrowTower)
        {
            return;
        }


        if (Time.time - lastWalkStepTime > 1 / (walkStepSpeed * Cheat.GAME_SPEED))
        {
            lastWalkStepTime = Time.time;

            walkStepId++;
            int walkStepNum = 4;
            if (walkStepId == walkStepNum + 1)
            {
                walkStepId = 1;
            }
            if (Main.getInstance().sysConfig.curSeasonId == 2 || Main.getInstance().sysConfig.curSeasonId == 4)
            {
                makeFootPrint();
            }

        }
        sp.spriteName = type.ToString() + "_walk0" + walkStepId.ToString();


        if (Time.time - lastWalkStepSoundTime > walkStepSoundInterval)
        {
            lastWalkStepSoundTime = Time.time;
            if (type == UnitType.knight)
            {
                playSound("knightWalkStep");
            }
        }
    }

    /// <summary>
    /// The footprint direction is -1 when the unit moves toward negative X, which is an enemy
    /// attacking or a player going back, and 1 otherwise.
    /// </summary>
    private void makeFootPrint()
    {
        GameObject go = Instantiate(Main.getInstance().footPrintPrefeb) as GameObject;
        FootPrint footPrint = go.GetComponent<FootPrint>();
        int dir = 1;
        if (isEnemy && status == UnitStatus.ATTACK)
        {
            dir = -1;


        }
        else if (!isEnemy && status == UnitStatus.BACK)
        {
            dir = -1;

        }
        footPrint.init(Main.getInstance().unitContainer, type, this, footPrintId, dir);

        footPrintId++;

    }
    /// <summary>
    /// Starts above attackStepNum, so no attack frames play until an attack sets it to 1.
    /// </summary>
    private int attackStepId = 4;
    private int attackStepNum = 3;

    /// <summary>
    /// True while attack frames play. setStatus defers BACK while it is set, and attackSound plays
    /// only then.
    /// </summary>
    private bool isAttacking;
    private bool isNeedBackAfterAttack;
    /// <summary>
    /// Steps through attack frames 1 to 3 at attackStepSpeed, then returns to the first walk frame
    /// and clears isAttacking. A deferred BACK is applied at that point, but only if the castle's
    /// warStatus is still BACK.
    /// </summary>
    public void attackStep()
    {
        if (type == UnitType.arrowTower)
        {
            return;
        }


        if (Time.time - lastAttackStepTime > 1 / (attackStepSpeed * Cheat.GAME_SPEED))
        {
            lastAttackStepTime = Time.time;

            if (attackStepId <= attackStepNum)
            {
                sp.spriteName = type + "_attack0" + attackStepId;
                attackStepId++;
                isAttacking = true;
            }
            else
            {
                sp.spriteName = type + "_walk01";
                isAttacking = false;

                if (isNeedBackAfterAttack)
                {
                    isNeedBackAfterAttack = false;

                    if (castle.warStatus == WarStatus.BACK)
                    {
                        setStatus(UnitStatus.BACK);
                    }

                }
            }
        }


    }

    /// <summary>
    /// Footmen and knights play the sword clip while attacking, at most once per
    /// swordAttackSoundInterval.
    /// </summary>
    public void attackSound()
    {
        if (isAttacking)
        {
            if (Time.time - lastSwordAttackSoundTime > swordAttackSoundInterval)
            {
                lastSwordAttackSoundTime = Time.time;
                if (type == UnitType.knight || type == UnitType.footman)
                {
                    playSound("swordAttack");
                }
            }
        }
    }
    /// <summary>
    /// Facing is the sign of the sprite's X scale; its size stays at Config.UNIT_SCALE.
    /// </summary>
    public void turnLeft()
    {
        sp.transform.localScale = new Vector3(-1 * Config.UNIT_SCALE, 1 * Config.UNIT_SCALE, 1 * Config.UNIT_SCALE);
    }
    public void turnRight()
    {
        sp.transform.localScale = new Vector3(1 * Config.UNIT_SCALE, 1 * Config.UNIT_SCALE, 1 * Config.UNIT_SCALE);
    }
    /// <summary>
    /// The castle of this unit's own side, the same one getHomeCastle returns.
    /// </summary>
    public Castle castle
    {
        get
        {
            if (isEnemy)
            {
                return Main.getInstance().enemyCastleInstance;
            }
            else
            {
                return Main.getInstance().myCastleInstance;
            }
        }
    }

    /// <summary>
    /// Height of the overhead container by type: 195 for knight and lancelot, 164 for archmage, 52
    /// for canon, 143 for arrowTower, 135 otherwise.
    /// </summary>
    private float spCtnerPanel_Y
    {
        get
        {
            if (type == UnitType.lancelot || type == UnitType.knight)
            {
                return 195f;
            }
            else if (type == UnitType.archmage)
            {
                return 164f;
            }
            else if (type == UnitType.canon)
            {
                return 52f;
            }
            else if (type == UnitType.arrowTower)
            {
                return 143f;
            }
            else
            {
                return 135f;
            }
        }
    }

    /// <summary>
    /// Destroys the sprite, the panel and this object; Update calls it when the death fade reaches
    /// 0.
    /// </summary>
    public void destorySelf()
    {
        Destroy(sp.gameObject);
        Destroy(basicPanel.gameObject);
        Destroy(gameObject);
    }
}
