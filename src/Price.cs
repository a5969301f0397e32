/*
 * Cost tables for buildings and units, with two lookups that turn an enum value into an index into
 * the matching int array.
 */
using UnityEngine;

public class Price : MonoBehaviour {
	/// <summary>
	/// 价格系数，如果需要公开，打包成上架前程序时，随机调此值
	/// </summary>
	public static float FIX_CASTLE=0.1f;
	
	/// <summary>
	/// 建筑物成本
	/// </summary>
	public static int[] BUILDINGS={100,200,200,300,350,250,400,500,500};
	/// <summary>
	/// 作战单位成本
	/// </summary>
	public static int[] UNITS={20,30,50,60,100,150,200,250,300};
	/// <summary>
	/// 获取建筑物成本
	/// </summary>
	/// <returns>成本金钱数</returns>
	/// <param name="type">建筑物类型</param>
	public static int getPriceByBuildingType(BuildingType type){
		// j starts at 0, so a BuildingType with no case is charged the index-0 price of 100.
		// Stable, for instance, maps to 6 and returns 400.
		int j=0;
		switch (type) {
		case BuildingType.barracks:j=0;break;
		case BuildingType.blacksmith:j=1;break;
		case BuildingType.church:j=2;break;
		case BuildingType.mill:j=3;break;
		case BuildingType.magicRoom:j=4;break;
		case BuildingType.arrowTower:j=5;break;
		case BuildingType.stable:j=6;break;
		case BuildingType.canonRoom:j=7;break;
		case BuildingType.pub:j=8;break;
		}
		return BUILDINGS[j];
	}

	/// <summary>
	/// 获取作战单位成本
	/// </summary>
	/// <returns>The price by unit type.</returns>
	/// <param name="type">Type.</param>
	public static int getPriceByUnitType(UnitType type){
		// The indexes follow this array's order: knight maps to 4 and costs 100, and archmage maps
		// to 8 and costs 300. An unmatched type falls back to 20.
		int j=0;
		switch (type) {
		case UnitType.footman:j=0;break;
		case UnitType.bowman:j=1;break;
		case UnitType.prayer:j=2;break;
		case UnitType.magician:j=3;break;
		case UnitType.knight:j=4;break;
		case UnitType.canon:j=5;break;
		case UnitType.robinhood:j=6;break;
		case UnitType.lancelot:j=7;break;
		case UnitType.archmage:j=8;break;
		}
		return UNITS[j];
	}
}
