/*
 * Holds two public static size strings, one for bullets and one for level stars.
 */
using UnityEngine;

public class PngSizeCfg:MonoBehaviour
{
	public PngSizeCfg()
	{
		
	}
	
	public static string BULLET = "32x16";
	public static string LEVEL_STAR = "48x12";
}
