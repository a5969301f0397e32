/*
 * Static attack and defense figures for each unit type, plus castle defense, cure and UP tables,
 * each kept as a small float array. The two lookup methods return one fixed entry of the matching
 * attack or defense array. Other code can also read the public arrays directly by index. The
 * arrays are public static and not readonly, so an entry changed at run time is seen by every
 * reader.
 */
using UnityEngine;

public class PowerCfg : MonoBehaviour {

	public static float CANON_ATTACK_POWER_BEISHU_TO_CASTLE=3;

	public static float MAX_ATTACK_POWER=500;
	public static float MAX_DEFEND_POWER=500;

	/// <summary>
	/// Each attack and defense array has four entries. The lookup methods below read only index 1,
	/// so footman attack gives 200, not 100.
	/// </summary>
	public static float[] FOOTMAN_ATTACK_POWER = {100,200,400,400};
	public static float[] BOWMAN_ATTACK_POWER = {240,280,320,400};
	public static float[] PRAYER_ATTACK_POWER = {20,30,40,40};
	public static float[] MAGICIAN_ATTACK_POWER = {250,270,290,310};
	public static float[] KNIGHT_ATTACK_POWER = {300,320,340,360};
	public static float[] CANON_ATTACK_POWER = {250,280,300,320};
	public static float[] ARROWTOWER_ATTACK_POWER = {300,350,450,500};
	public static float[] ROBINHOOD_ATTACK_POWER = {500,550,600,650};
	public static float[] LANCELOT_ATTACK_POWER = {500,550,600,650};
	public static float[] ARCHMAGE_ATTACK_POWER = {500,550,600,650};

	public static float[] PRAYER_CURE_POWER={10,12,15,18};

	/// <summary>
	/// These three arrays have five entries, one more than the attack and defense arrays. Index 0
	/// holds 0, followed by 1.2 up to 1.5.
	/// </summary>
	public static float[] ROBINHOOD_UP_POWER = {0,1.2f,1.3f,1.4f,1.5f};

	public static float[] ARCHMAGE_UP_POWER = {0,1.2f,1.3f,1.4f,1.5f};

	public static float[] LANCELOT_UP_POWER = {0,1.2f,1.3f,1.4f,1.5f};

	public static float[] FOOTMAN_DEFEND_POWER = {200,220,240,260};
	public static float[] BOWMAN_DEFEND_POWER = {50,70,90,90};
	public static float[] PRAYER_DEFEND_POWER = {10,20,30,30};
	public static float[] MAGICIAN_DEFEND_POWER = {50,50,50,50};
	public static float[] KNIGHT_DEFEND_POWER = {350,370,400,430};
	public static float[] CANON_DEFEND_POWER = {150,150,150,150};
	public static float[] ARROWTOWER_DEFEND_POWER = {800,1000,1100,1200};
	public static float[] ROBINHOOD_DEFEND_POWER = {350,350,350,350};
	public static float[] LANCELOT_DEFEND_POWER = {500,500,500,500};
	public static float[] ARCHMAGE_DEFEND_POWER = {350,350,350,350};
	public static float[] CASTLE_DEFEND_POWER = {50,60,70,70};

	/// <summary>
	/// Returns the index-1 attack entry for the given type. Any UnitType value without a case here
	/// falls to default and yields 0.
	/// </summary>
	public static float getAttackPowerByType(UnitType type){
		switch (type) {
		case UnitType.footman:return FOOTMAN_ATTACK_POWER[1];break;
		case UnitType.bowman:return BOWMAN_ATTACK_POWER[1];break;
		case UnitType.knight:return KNIGHT_ATTACK_POWER[1];break;
		case UnitType.prayer:return PRAYER_ATTACK_POWER[1];break;
		case UnitType.canon:return CANON_ATTACK_POWER[1];break;
		case UnitType.magician:return MAGICIAN_ATTACK_POWER[1];break;
		case UnitType.lancelot:return LANCELOT_ATTACK_POWER[1];break;
		case UnitType.archmage:return ARCHMAGE_ATTACK_POWER[1];break;
		case UnitType.robinhood:return ROBINHOOD_ATTACK_POWER[1];break;
		default:return 0;
		}
	}

	/// <summary>
	/// Same mapping for defense, so knight gives 370. CASTLE_DEFEND_POWER and
	/// ARROWTOWER_DEFEND_POWER are never reached through this method.
	/// </summary>
	public static float getDefendPowerByType(UnitType type){
		switch (type) {
		case UnitType.footman:return FOOTMAN_DEFEND_POWER[1];break;
		case UnitType.bowman:return BOWMAN_DEFEND_POWER[1];break;
		case UnitType.knight:return KNIGHT_DEFEND_POWER[1];break;
		case UnitType.prayer:return PRAYER_DEFEND_POWER[1];break;
		case UnitType.canon:return CANON_DEFEND_POWER[1];break;
		case UnitType.magician:return MAGICIAN_DEFEND_POWER[1];break;
		case UnitType.lancelot:return LANCELOT_DEFEND_POWER[1];break;
		case UnitType.archmage:return ARCHMAGE_DEFEND_POWER[1];break;
		case UnitType.robinhood:return ROBINHOOD_DEFEND_POWER[1];break;
		default:return 0;
		}
	}
}
