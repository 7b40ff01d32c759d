/*
 * Identifies soldiers by integer value: None is 0, Soldier1 to Soldier30 take 1 to 30, and
 * GiantMan, the road-block enemies and bosses follow from 31.
 */
namespace SydaTia.Game
{
	public enum SoldierType
	{
		// 不可更改顺序

		None,

		Soldier1,
		Soldier2,
		Soldier3,
		Soldier4,
		Soldier5,
		Soldier6,
		Soldier7,
		Soldier8,
		Soldier9,
		Soldier10,

		Soldier11,
		Soldier12,
		Soldier13,
		Soldier14,
		Soldier15,
		Soldier16,
		Soldier17,
		Soldier18,
		Soldier19,
		Soldier20,

		Soldier21,
		Soldier22,
		Soldier23,
		Soldier24,
		Soldier25,
		Soldier26,
		Soldier27,
		Soldier28,
		Soldier29,
		Soldier30,

		GiantMan,
		RoadBlock1EnemySoldier,		// 骷髅
		RoadBlock2EnemySoldier,		// 狮子王
		RoadBlock3EnemySoldier,		// 滚石
		EnemyBoss1,
		EnemyBoss2,
		EnemyBoss3,
		EnemyBoss4,
		EnemyBoss5,
		/// <summary>
		/// EnemyBoss6 is 40, the highest value.
		/// </summary>
		EnemyBoss6,

	}
}
