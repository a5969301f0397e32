/*
 * Maps a unit type to its width: 40 for footman, bowman and magician, 50 for knight, and 0 for
 * every other type.
 */
using UnityEngine;

public class WidthCfg : MonoBehaviour
{
		public static float getUnitWidthByType (UnitType type)
		{
				switch (type) {
				case UnitType.footman:
						return  40;
				case UnitType.bowman:
						return  40;
				case UnitType.magician:
						return  40;					
				case UnitType.knight:
						return  50;
				default:
						return 0;
				}
		}
}
