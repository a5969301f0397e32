/*
 * Declares the game's shared enums for buildings, bullets, units, war and unit states, training,
 * footprints and cast skills. UnitType member names are joined into sprite names elsewhere, so
 * renaming a member changes which sprites load. TrainingStatus has disable as 0, so a fresh field
 * of that type starts locked.
 */
using UnityEngine;

public enum BuildingType
{

		none = 0,
	
		barracks = 1,
	
		blacksmith = 2,
	
		church = 3,

		mill = 4,
	
		magicRoom = 5,

		arrowTower = 6,
	
		stable = 7,
	
		canonRoom = 8,
	
		pub = 9,
}

public enum BuildingStatus
{
		disable = 0,
	
		enable = 1,
	
		building = 2,
	
		builded = 3,
}

public enum BulletType
{
		arrow = 0,
		fireBall = 1,
		towerArrow = 2,
		canonBall = 3,
		arrowRobinhood = 4,
		fireBallArchmage = 5,
		iceArrow = 6,
		curseArrow = 7,
}

public  enum  UnitType
{
		footman = 0,
		bowman = 1,
		prayer = 2,
		magician = 3,
		knight = 4,
		canon = 5,
		arrowTower = 6,
		robinhood= 7,
		lancelot= 8,
		archmage= 9,
}

public enum UnitStatus
{
		WAIT = 0,
		ATTACK = 1,
		BACK = 2
}

public enum WarStatus
{
		WAIT = 0,
		ATTACK = 1,
		BACK = 2
}

/// <summary>
/// 训练状态 0-不可训练 1-可训练 2-训练中
/// </summary>
public enum TrainingStatus
{
		disable = 0,
		enable = 1,
		training = 2
}

public enum FootPrintType
{
		man=0,
		horse=1,
		canon=2,
}

public  enum  CastType{
		none=0, 
		//新战术：
		cure=1,//治疗
		curse=2,//诅咒
		fireball=3,//火球术
		freeze=4,//寒冰箭
}
