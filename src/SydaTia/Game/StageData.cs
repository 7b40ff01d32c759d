/*
 * Holds the current level and period, both starting at 1; passing a period advances the period,
 * passing a level advances the level and resets the period to 1, and each marks the data dirty.
 */
using Qarth;

/// <summary>
/// StageData
/// Stage Data Model
/// </summary>
namespace SydaTia.Game
{
	public class StageData : DataDirtyHandler
	{
		// 初始关卡
		public int levelId = 1;
		// 初始波次
		public int periodId = 1;
		public void SetDefaultValue()
		{
		}

		public void Init()
		{


		}


		public int GetCurLevel()
		{
			return levelId;
		}
		
		
		public int GetCurPeriod()
		{
			return periodId;
		}

		// 当前波次通过，进入下一波
		public void OnPeriodPassed()
		{
			periodId++;
			SetDataDirty();
		}


		// 当前关卡通过，进入下一关
		public void OnLevelPassed()
		{
			levelId ++;
			periodId = 1;
			SetDataDirty();
		}

	}
}
