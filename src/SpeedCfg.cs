/*
 * Tuning numbers for units and buildings: horizontal and vertical move speeds, step speeds,
 * projectile speeds, attack cooldowns, and training and building speeds. Two lookups turn a
 * UnitType into a horizontal move speed or an attack rate. Other code reads the remaining fields
 * directly. The fields are public static and writable, so a value changed at run time is seen by
 * every later reader.
 */
using UnityEngine;

public class SpeedCfg : MonoBehaviour {
	/// <summary>
	/// 城堡加金钱的速度系数
	/// </summary>
	public static float CASTLE_GOLD_RAISE_SPEED=5;
	public static float CASTLE_GOLD_RASE_SPEED_BEISHU=1.5f;

	#region 作战单位行走速度
	public static float FOOTMAN_MOVE_SPEEDX=0.2f;
	public static float BOWMAN_MOVE_SPEEDX=0.2f;
	public static float PRAYER_MOVE_SPEEDX=0.2f;
	public static float MAGICIAN_MOVE_SPEEDX=0.2f;
	public static float KNIGHT_MOVE_SPEEDX=0.35f;
	public static float CANON_MOVE_SPEEDX=0.1f;
	public static float ARROWTOWER_MOVE_SPEEDX=0;
	public static float ROBINHOOD_MOVE_SPEEDX=0.3f;
	public static float LANCELOT_MOVE_SPEEDX=0.5f;
	public static float ARCHMAGE_MOVE_SPEEDX=0.3f;
	/// <summary>
	/// 移动速度上限
	/// </summary>
	public static float MAX_MOVE_SPEEDX=0.4f;
	
	/// <summary>
	/// 燃烧步幅速度,参照步兵
	/// </summary>
	public static float FIRE_STEP_SPEED=5;
	
	/// <summary>
	/// Vertical speeds are 0.1 for every type except the arrow tower. Horizontal speeds range from
	/// 0.1 for canon to 0.5 for lancelot. This class defines no lookup for the Y values.
	/// </summary>
	public static float FOOTMAN_MOVE_SPEEDY=0.1f;
	public static float BOWMAN_MOVE_SPEEDY=0.1f;
	public static float PRAYER_MOVE_SPEEDY=0.1f;
	public static float MAGICIAN_MOVE_SPEEDY=0.1f;
	public static float KNIGHT_MOVE_SPEEDY=0.1f;
	public static float CANON_MOVE_SPEEDY=0.1f;
	public static float ARROWTOWER_MOVE_SPEEDY=0;
	public static float ROBINHOOD_MOVE_SPEEDY=0.1f;
	public static float LANCELOT_MOVE_SPEEDY=0.1f;
	public static float ARCHMAGE_MOVE_SPEEDY=0.1f;
	/// <summary>
	/// Reads the horizontal speed field at call time, so edits made at run time take effect. A type
	/// without a case gets 0.
	/// </summary>
	public static float getMoveSpeedXByType(UnitType type){
		switch (type) {
		case UnitType.footman:return FOOTMAN_MOVE_SPEEDX;break;
		case UnitType.bowman:return BOWMAN_MOVE_SPEEDX;break;
		case UnitType.knight:return KNIGHT_MOVE_SPEEDX;break;
		case UnitType.prayer:return PRAYER_MOVE_SPEEDX;break;
		case UnitType.magician:return MAGICIAN_MOVE_SPEEDX;break;
		case UnitType.canon:return CANON_MOVE_SPEEDX;break;
		case UnitType.robinhood:return ROBINHOOD_MOVE_SPEEDX;break;
		case UnitType.lancelot:return LANCELOT_MOVE_SPEEDX;break;
		case UnitType.archmage:return ARCHMAGE_MOVE_SPEEDX;break;
		default:return 0;
		}
	}
	#endregion
	#region 移动步幅速度
	/// <summary>
	/// Every walk and attack step speed is currently 5, yet each type keeps its own pair of fields.
	/// </summary>
	public static float FOOTMAN_WALK_STEP_SPEED=5;
	public static float FOOTMAN_ATTACK_STEP_SPEED=5;
	public static float BOWMAN_WALK_STEP_SPEED=5;
	public static float BOWMAN_ATTACK_STEP_SPEED=5;
	public static float PRAYER_WALK_STEP_SPEED=5;
	public static float PRAYER_ATTACK_STEP_SPEED=5;
	public static float MAGICIAN_WALK_STEP_SPEED=5;
	public static float MAGICIAN_ATTACK_STEP_SPEED=5;
	public static float KNIGHT_WALK_STEP_SPEED=5;
	public static float KNIGHT_ATTACK_STEP_SPEED=5;
	public static float CANON_WALK_STEP_SPEED=5;
	public static float CANON_ATTACK_STEP_SPEED=5;
	public static float ROBINHOOD_WALK_STEP_SPEED=5;
	public static float ROBINHOOD_ATTACK_STEP_SPEED=5;
	public static float LANCELOT_WALK_STEP_SPEED=5;
	public static float LANCELOT_ATTACK_STEP_SPEED=5;
	public static float ARCHMAGE_WALK_STEP_SPEED=5;
	public static float ARCHMAGE_ATTACK_STEP_SPEED=5;

	/// <summary>
	/// 骑士行军脚步声，完整迈出双脚一次的时间间隔
	/// </summary>
	public static float KNIGHT_WALK_STEP_SOUND_INTERVAL=0.5f;
	/// <summary>
	/// 近身战斗的时间间隔参考战士和混战 ,应该等于战士的攻击CD
	/// </summary>
	public static float SWORD_ATTACK_SOUND_INTERVAL=1;
	#endregion
	#region 作战单位其他特效中的速度
	/// <summary>
	/// 箭的飞行速度
	/// </summary>
	public static float ARROW_FLY_SPEED=400;
	/// <summary>
	/// 起始回血箭的飞行速度
	/// </summary>
	public static float ICEARROW_FLY_SPEED=400;
	/// <summary>
	/// 诅咒箭的飞行速度
	/// </summary>
	public static float CURSEARROW_FLY_SPEED=400;
	/// <summary>
	/// 火球的飞行速度
	/// </summary>
	public static float FIREBALL_FLY_SPEED=400;
	/// <summary>
	/// 加农炮的飞行速度
	/// </summary>
	public static float CANONBALL_FLY_SPEED=400;
	/// <summary>
	/// 箭塔箭的飞行速度
	/// </summary>
	public static float ARROW_T_FLY_SPEED=400;
	/// <summary>
	/// 罗宾汉箭的飞行速度
	/// </summary>
	public static float ARROW_ROBINHOOD_FLY_SPEED=400;
	/// <summary>
	/// 大法师火球的飞行速度
	/// </summary>
	public static float FIREBALL_ARCHMAGE_FLY_SPEED=400;
	
	#endregion
	#region 攻击CD
	public static float FOOTMAN_ATTACK_CD=1;
	public static float BOWMAN_ATTACK_CD=1;
	public static float PRAYER_ATTACK_CD=1.5f;
	public static float MAGICIAN_ATTACK_CD=1.3f;
	public static float KNIGHT_ATTACK_CD=2;
	public static float CANON_ATTACK_CD=3;
	public static float ARROWTOWER_ATTACK_CD=2;
	public static float ROBINHOOD_ATTACK_CD=1;
	public static float LANCELOT_ATTACK_CD=2;
	public static float ARCHMAGE_ATTACK_CD=2;
	public static float MAX_ATTACK_SPEED=1;
	/// <summary>
	/// Returns 1 divided by the cooldown: footman gives 1, magician 1/1.3 ≈ 0.77, and canon 1/3 ≈
	/// 0.33. Unmatched types return 0. A cooldown set to 0 gives float infinity here rather than an
	/// exception.
	/// </summary>
	public static float getAttackSpeedByType(UnitType type){
		switch (type) {
		case UnitType.footman:return 1/FOOTMAN_ATTACK_CD;break;
		case UnitType.bowman:return 1/BOWMAN_ATTACK_CD;break;
		case UnitType.prayer:return 1/PRAYER_ATTACK_CD;break;
		case UnitType.magician:return 1/MAGICIAN_ATTACK_CD;break;
		case UnitType.knight:return 1/KNIGHT_ATTACK_CD;break;
		case UnitType.canon:return 1/CANON_ATTACK_CD;break;
		case UnitType.robinhood:return 1/ROBINHOOD_ATTACK_CD;break;
		case UnitType.lancelot:return 1/LANCELOT_ATTACK_CD;break;
		case UnitType.archmage:return 1/ARCHMAGE_ATTACK_CD;break;
		default:return 0;
		}
	}
	#endregion

	#region 训练速度
	/// <summary>
	/// Each product is evaluated once, when SpeedCfg's static fields are initialized, so later
	/// changes to the Cheat values do not reach these fields. Relative to footman, knight and canon
	/// train at half speed, and robinhood, lancelot and archmage at 0.03 / 0.2 = 0.15 of it,
	/// whatever the multiplier.
	/// </summary>
	public static float FOOTMAN_BUILD_SPEED=0.2f*Cheat.TRAINING_BEISHU;
	public static float BOWMAN_BUILD_SPEED=0.2f*Cheat.TRAINING_BEISHU;
	public static float PRAYER_BUILD_SPEED=0.2f*Cheat.TRAINING_BEISHU;
	public static float MAGICIAN_BUILD_SPEED=0.2f*Cheat.TRAINING_BEISHU;
	public static float KNIGHT_BUILD_SPEED=0.1f*Cheat.TRAINING_BEISHU;
	public static float CANON_BUILD_SPEED=0.1f*Cheat.TRAINING_BEISHU;
	public static float ROBINHOOD_BUILD_SPEED=0.03f*Cheat.TRAINING_BEISHU;
	public static float LANCELOT_BUILD_SPEED=0.03f*Cheat.TRAINING_BEISHU;
	public static float ARCHMAGE_BUILD_SPEED=0.03f*Cheat.TRAINING_BEISHU;

	/// <summary>
	/// 建筑速度
	/// </summary>
	public static float BARRACKS_BUILD_SPEED=0.1f*Cheat.BUILDING_BEISHU;
	/// <summary>
	/// Buildings use Cheat.BUILDING_BEISHU instead. Stable, canonRoom and pub use 0.05, half the
	/// 0.1 base of the others.
	/// </summary>
	public static float BLACKSMITH_BUILD_SPEED=0.1f*Cheat.BUILDING_BEISHU;
	public static float CHURCH_BUILD_SPEED=0.1f*Cheat.BUILDING_BEISHU;
	public static float MAGICROOM_BUILD_SPEED=0.1f*Cheat.BUILDING_BEISHU;
	public static float STABLE_BUILD_SPEED=0.05f*Cheat.BUILDING_BEISHU;
	public static float CANONROOM_BUILD_SPEED=0.05f*Cheat.BUILDING_BEISHU;
	public static float PUB_BUILD_SPEED=0.05f*Cheat.BUILDING_BEISHU;
	public static float ARROWTOWER_BUILD_SPEED=0.1f*Cheat.BUILDING_BEISHU;
	public static float MILL_BUILD_SPEED=0.1f*Cheat.BUILDING_BEISHU;
	
	#endregion
}
