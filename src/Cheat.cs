using UnityEngine;

/// <summary>
/// 作弊类
/// </summary>
public class Cheat : MonoBehaviour {

    /// <summary>
    /// 整体速度倍数
    /// </summary>
    public static int GAME_SPEED = 1;

    /// <summary>
    /// AI是可以造箭塔的
    /// </summary>
    public static bool IS_AI_CAN_BUILD_ARROWTOWER = true;

    /// <summary>
    /// 我的攻击倍数
    /// </summary>
    public static float MY_ATTACK_BEISHU = 1;
    /// <summary>
    /// 敌方的攻击倍数
    /// </summary>
    public static float ENEMY_ATTACK_BEISHU = 1;

    /// <summary>
    /// 初始我方金币
    /// </summary>
    public static float MY_START_GOLD = 500f;
    /// <summary>
    /// 初始敌方金币
    /// </summary>
    public static float ENEMY_START_GOLD = 500f;

    /// <summary>
    /// 防御力倍数
    /// </summary>
    public static float DEFENDE_POWER_BEISHU = 1;

    /// <summary>
    /// 我家城堡初始血量
    /// </summary>
    public static int MY_CASTLE_MAX_LIFE_1 = 5000;

    /// <summary>
    /// 敌方城堡初始血量
    /// </summary>
    public static int ENEMY_CASTLE_MAX_LIFE_1 = 5000;

    /// <summary>
    /// 是否解锁全部兵种
    /// </summary>
    public static bool IS_ALL_UNIT_UNLOCKED = false;

    /// <summary>
    /// 各城堡等级可拥有的兵种数量
    /// </summary>
    public static int[] UNIT_NUM_ARR = new int[]
    {
        0,3,5,6,7,8,9,10
    };

    /// <summary>
    /// 建筑费用0表示免费
    /// </summary>
    public static int BUILDING_BEISHU = 1;

    /// <summary>
    /// 兵种费用0表示免费
    /// </summary>
    public static int TRAINING_BEISHU = 1;
}
