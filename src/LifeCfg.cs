/*
 * Static hit-point tables per unit type, indexed by level with slot 0 set to 0. Every type has 100
 * at each of levels 1 to 4, so no type or level is tougher than another.
 */
using UnityEngine;

public class LifeCfg : MonoBehaviour
{
    //1-5级后卫的生命值
    public static int[] FOOTMAN_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级弓兵的生命值
    public static int[] BOWMAN_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级牧师的生命值
    public static int[] PRAYER_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级魔法师的生命值
    public static int[] MAGICIAN_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级骑士的生命值
    public static int[] KNIGHT_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级炮兵的生命值
    public static int[] CANON_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级箭塔的生命值
    public static int[] ARROWTOWER_LIFE = { 0, 100, 100, 100, 100 };
    //1-5机械弓兵的生命值
    public static int[] ROBINHOOD_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级机械骑士的生命值
    public static int[] LANCELOT_LIFE = { 0, 100, 100, 100, 100 };
    //1-5级机魔物兵的生命值
    public static int[] ARCHMAGE_LIFE = { 0, 100, 100, 100, 100 };



}
