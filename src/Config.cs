/*
 * Holds static tuning values for units, towers and projectiles, and maps each UnitType to a point
 * value and a base attack range. The per-level arrays have five slots: slot 0 holds 0 and slots 1
 * to 4 hold the values. The range lookup below reads slot 1 only. Both lookup methods log an error
 * and return 0 for any type they do not list.
 */
using UnityEngine;

public class Config : MonoBehaviour {
	public static float UNIT_SCALE = 1; //单位缩放比例
	public static float UINT_START_Y = 10; //单位放置的纵坐标（第一条线）
	public static float CASTLE_START_X = 670;
	public static float DEMAGE_DELAY = 0.8f;//遭受伤害延时
	public static float SHOOT_DELAY = 0.5f; //攻击延时
	public static float BULLET_ATTITUDE = 43; //射弹弹射角度
	//1-5级后卫攻击范围
	public static float[] FOOTMAN_ATTACK_RANGE = { 0, 1, 1, 1, 1 };
	//1-5级弓兵攻击范围
	public static float[] BOWMAN_ATTACK_RANGE = { 0, 250, 250, 250, 250 };
	//1-5级牧师攻击范围
	public static float[] PRAYER_ATTACK_RANGE = { 0, 100, 100, 100, 100 };
	//1-5级魔法师攻击范围
	public static float[] MAGICIAN_ATTACK_RANGE = { 0, 300, 300, 300, 300 };
	//1-5级骑士攻击范围
	public static float[] KNIGHT_ATTACK_RANGE = { 0, 5, 5, 5, 5 };
	//1-5级炮兵攻击范围
	public static float[] CANON_ATTACK_RANGE = { 0, 500, 500, 500, 500 };
	//1-5机械弓兵攻击范围
	public static float[] ROBINHOOD_ATTACK_RANGE = { 0, 450, 350, 350, 350 };
	//1-5级机械骑士攻击范围
	public static float[] LANCELOT_ATTACK_RANGE = { 0, 5, 5, 5, 5 };
	//1-5级机魔物兵攻击范围
	public static float[] ARCHMAGE_ATTACK_RANGE = { 0, 400, 400, 400, 400 };
	//最大的兵种攻击范围
	public static float UNIT_MAX_ATTACK_RANGE = 500;
	//1-5级箭塔攻击范围
	public static float[] ARROWTOWER_ATTACK_RANGE = { 0, 400, 400, 400, 400 };
	//治疗的能力
	public static float[] PRAYER_CURE_RANGE = { 0, 200, 200, 200, 200 };
	//溅射范围
	public static float[] CANONBALL_SPURT_RANGE = { 0, 150, 150, 150, 150 };
	//溅射范围，攻击伤害的比例
	public static float[] CANONBALL_SPURT_RATIO = { 0, 0.5f, 0.5f, 0.5f, 0.5f };
	public static float ATTACK_MIN_DISTANCE_Y1 = 50;
	public static float ATTACK_MIN_DISTANCE_Y2 = 200;

	public static float RIGHT_CASTLE_POSITION_X = 251;
	public static float RIGHT_CASTLE_POSITION_Y = 121;

 
 


	/// <summary>
	/// Returns the points for a unit of this type. Towers and the three mechanical types are worth
	/// far more than basic troops: an archmage gives 350 against a footman's 10.
	/// </summary>
	public static int getScoreByUnitType(UnitType type){
		switch(type){
		case UnitType.footman:return 10;
		case UnitType.bowman:return 15;
		case UnitType.prayer:return 20;
		case UnitType.knight:return 30;
		case UnitType.magician:return 30;
		case UnitType.canon:return 50;
        case UnitType.robinhood: return 200;
        case UnitType.lancelot: return 300;
        case UnitType.archmage: return 350;
        case UnitType.arrowTower: return 200;

		}
		// Reached only for a type without a case above, so the caller gets 0 points instead of an
		// exception.
		Debug.LogError("出错了！没有给新兵种的死亡加分赋值！");
		return 0;
	}

    /// <summary>
    /// Returns only the level-1 range, so ROBINHOOD gets 450 here although its higher levels use
    /// 350.
    /// </summary>
    public static float getAttackRangeByUnitType(UnitType type)
    {
        // UNIT_MAX_ATTACK_RANGE (500) equals CANON's level-1 range, the largest value this switch
        // can return.
        switch (type)
        {
            case UnitType.footman: return FOOTMAN_ATTACK_RANGE[1];
            case UnitType.bowman: return BOWMAN_ATTACK_RANGE[1];
            case UnitType.prayer: return PRAYER_ATTACK_RANGE[1];
        
            case UnitType.knight: return KNIGHT_ATTACK_RANGE[1];
            case UnitType.magician: return MAGICIAN_ATTACK_RANGE[1];
            case UnitType.canon: return CANON_ATTACK_RANGE[1];
            case UnitType.robinhood: return ROBINHOOD_ATTACK_RANGE[1];
            case UnitType.lancelot: return LANCELOT_ATTACK_RANGE[1];
            case UnitType.archmage: return ARCHMAGE_ATTACK_RANGE[1];
            case UnitType.arrowTower: return ARROWTOWER_ATTACK_RANGE[1];
        }
        // This uses the same message text as the score method, and an unlisted type gets range 0.
        Debug.LogError("出错了！没有给新兵种的死亡加分赋值！");
        return 0;
    }
}
