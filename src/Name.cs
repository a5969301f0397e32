/*
 * Maps unit and building types to fixed English display names, and returns an empty string for any
 * other type.
 */
using UnityEngine;

public class Name:MonoBehaviour
{
	public Name()
	{
		
	}
	
	public static string getNameByUnitType(UnitType type)
	{
		switch(type)
		{
			case UnitType.footman:
				return "Footman";
			case UnitType.bowman:
				return "Bowman";
			case UnitType.prayer:
				return "Prayer";
			case UnitType.magician:
				return "Magician";
			case UnitType.knight:
				return "Knight";
			// The canon type is shown as "Catapult", and canonRoom is shown as "CatapultRoom".
			case UnitType.canon:
				return "Catapult";
			case UnitType.arrowTower:
				return "ArrowTower";
			case UnitType.lancelot:
				return "Lancelot";
			case UnitType.robinhood:
				return "Robinhood";
			case UnitType.archmage:
				return "Archmage";
			// An unlisted unit type, including any added later, gets an empty name.
			default:
				return string.Empty;
		}
	}
	
	public static string getNameByBulidingType(BuildingType type)
	{
		switch(type)
		{
			case BuildingType.barracks:
				return "Barracks";
			case BuildingType.blacksmith:
				return "Blacksmith";
			case BuildingType.church:
				return "Church";
			case BuildingType.magicRoom:
				return "MagicRoom";
			case BuildingType.mill:
				return "Mill";
			case BuildingType.arrowTower:
				return "ArrowTower";
			case BuildingType.stable:
				return "Stable";
			case BuildingType.pub:
				return "Pub";
			case BuildingType.canonRoom:
				return "CatapultRoom";
		}
		return string.Empty;
	}
}
