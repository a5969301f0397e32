using UnityEngine;

public class RatioCfg : MonoBehaviour {

	/// <summary>
	/// 冰冻系统命中几率
	/// </summary>
	public static float FREEZE_CAST=0.9f;
	/// <summary>
	/// 函数战命中率，法师系
	/// </summary>
	public static int PRAYER_TRAIN_MIN_NUM=3;
	/// <summary>
	/// Chance from 0 to 1; the minimum training count above sits beside it.
	/// </summary>
	public static float PRAYER_RATIO=0.25f;

	/// <summary>
	/// 弓箭手命中率，弓手系
	/// </summary>
	public static int BOWMAN_TRAIN_MIN_NUM=2;
	public static float BOWMAN_RATIO=0.33f;

	/// <summary>
	/// 魔法师命中率,法师系
	/// </summary>
	public static int MAGICIAN_TRAIN_MIN_NUM=5;
	public static float MAGICIAN_RATIO=0.167f;

	/// <summary>
	/// 骑士命中率，骑兵系
	/// </summary>
	public static int KNIGHT_TRAIN_MIN_NUM=5;
	public static float KNIGHT_RATIO=0.167f;
	/// <summary>
	/// 加农炮命中率，加农炮系
	/// </summary>
	public static int CANON_TRAIN_MIN_NUM=7;
	/// <summary>
	/// Cannon uses 0.17 where magician and knight use 0.167.
	/// </summary>
	public static float CANON_RATIO=0.17f;
}
