/*
 * String keys for sound effects, each equal to its constant's name, so callers can use the
 * constant instead of the literal.
 */
using UnityEngine;

public class SoundName {

	public const string attack="attack";

	public const string swordAttack="swordAttack";

	public const string knightComeOut="knightComeOut";

	public const string knightWalkStep="knightWalkStep";

	public const string youWin="youWin";

	public const string youLose="youLose";

	public const string button="button";

	public const string levelUp="levelUp";
}
