/*
 * Static spell tuning: curse and fireball damage per second, the curse slowdown divisor and the
 * buff length in seconds.
 */
using UnityEngine;

public class CastCfg : MonoBehaviour {

	

	public static float CURSE_DEMAGE = 2f;
	public static float FIREBALL_DEMAGE = 1f;
	//修改这个值可以修改施法提升减速值
	public static float CURSE_LOW = 2f;
	
	public static float DELAY_TIME = 5f;
}
