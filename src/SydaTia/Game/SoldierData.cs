/*
 * Stores each soldier type's level, star level and lock state, and changes them on unlock,
 * level-up, star-up and reset, marking the data dirty after each change. Unlocking and level-ups
 * also send refresh events, and unlocking equips the soldier through OurSoldierDataMgr. Lookups
 * scan the list and take the first entry of a type.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class SoldierData : DataDirtyHandler, IResetHandler
	{

		// 大兵相关的所有数据
		// 有：大兵的等级、星级；
		public List<SoldierItemData> soldierList = new List<SoldierItemData>();

		#region defaultValue

		// 设置默认值
		public void SetDefaultValue()
		{
			// Types 1 to SOLDIER_MAX_TYPE are added in order, then GiantMan; through the item
			// constructor only Soldier1 starts in use, the rest locked.
			for (int i = 1; i <= Define.SOLDIER_MAX_TYPE; i++)
			{
				soldierList.Add(new SoldierItemData((SoldierType)i));
			}

            //创建守卫兵
            soldierList.Add(new SoldierItemData(SoldierType.GiantMan));
		}

		public void Init()
		{


		}

		#endregion

		#region OurSoldier

		// 解锁新的大兵
		public void OnSoldierUnlocked(SoldierType type)
		{
			// Already unlocked types return here without marking data dirty; a type missing from
			// the list falls through and is still marked dirty.
			if (IsSoldierUnlocked(type))
			{
				return;
			}

			SoldierItemData data = GetSoldierData(type);
			if (data != null)
			{
				data.UnlockSoldier();

				TSingleton<EventSystem>.S.Send(EventID.OnSoldierUpgradeRefresh, data.type);
				TSingleton<EventSystem>.S.Send(EventID.OnSoldierUnlock, TDSoldierListTable.GetData((int)data.type));

				TSingleton<OurSoldierDataMgr>.S.EquipSoldier(TSingleton<OurSoldierDataMgr>.S.GetOurSoldierDataWrapper(data.type));
			}
			else
			{
                Log.e("This soldier data can't be found: " + type.ToString());
			}
			SetDataDirty();
		}

		// 获取大兵数据
		public SoldierItemData GetSoldierData(SoldierType t)
		{
			foreach (SoldierItemData data in soldierList)
			{
				if (data.type == t)
				{
					return data;
				}
			}
            Log.w("This soldier data can't be found: " + t.ToString());
			return null;
		}


		// 获取解锁的大兵数量
		public int GetUnlockedSoldierCount()
		{
			return GetUnlockedSoldierList().Count;
		}

		// 获取所有大兵
		public List<SoldierItemData> GetAllSoldierList()
		{
			return soldierList;
		}


		// 获取已解锁的大兵，以List的形式返回
		public List<SoldierItemData> GetUnlockedSoldierList()
		{
			// A new list each call; both the Unlock and Using states count as unlocked.
			List<SoldierItemData> temp = new List<SoldierItemData>();
            foreach (SoldierItemData data in soldierList)
            {
                //如果兵种是可使用的、解锁，都是已经解锁的状态
                if (data.m_LockType != SoldierLockType.Lock)
                {
                    temp.Add(data);
                }
            }

			return temp;
		}

		#endregion

		#region judgement

		// 判断大兵是否已被解锁
		public bool IsSoldierUnlocked(SoldierType type)
		{
			foreach (SoldierItemData data in soldierList)
			{
				if (data.type == type)
				{
					return data.m_LockType != SoldierLockType.Lock;//是则返回状态
				}
			}

			// A type absent from the list reads as locked.
			return false;
		}
		#endregion



		#region Eat & Increase Star

		public void OnSoldierLevelUp(SoldierItemData data, int delta)
		{
			data.level += delta;

			int maxLevel = data.GetMaxLevel();
			// Looked up with the star level from before any bump below.
			int endlevelInStarLevel = TDSoldierUpgradeTable.GetEndLevelInThisStarLevel(data.GetSoldierType(), data.GetStarLevel());

			// 超出最大等级
			if (maxLevel != -1 && data.level > maxLevel)
			{
				data.level = maxLevel;
			}

			// 当前星级无法提升到这么多级，自动提起星级
			if (data.level > endlevelInStarLevel)
			{
				// The star rises by at most one per call and is capped at 3; if this star tier
				// ends at level 10 and level 9 gains 3, level becomes 12 (given a maximum of at
				// least 12) and the star goes from 1 to 2.
				data.starLevel++;
				if (data.starLevel > 3)
					data.starLevel = 3;

			}
			TSingleton<EventSystem>.S.Send(EventID.OnSoldierUpgradeRefresh, data.type);
			SetDataDirty();
		}

		public void OnSoldierStarUp(SoldierItemData data, int delta)
		{
			data.starLevel += delta;
			// Star-ups cap at 7, above the level-up path's cap of 3, and send no refresh event.
			if (data.starLevel > 7)
			{
				data.starLevel = 7;
			}

			SetDataDirty();
		}
		#endregion

		#region Reset
		public void OnReset()
		{
			// After reset only Soldier1 remains, in use; other types, GiantMan included, are gone
			// until added again.
			soldierList.Clear();
			//第一种大兵默认解锁状态
			soldierList.Add(new SoldierItemData(SoldierType.Soldier1));

			SetDataDirty();
		}

		public void SetSoliderLockSate(SoldierItemData data, SoldierLockType soldierLockType)
		{
			data.m_LockType = soldierLockType;
			TSingleton<EventSystem>.S.Send(EventID.OnSoldierUpgradeRefresh, data.type);
			SetDataDirty();
		}
		#endregion

		// 每个大兵的数据
		[Serializable]
		public class SoldierItemData
		{
			public SoldierType type;
			public int level = 1;
			public int starLevel = 1;
			public SoldierLockType m_LockType;

			public SoldierItemData() { }

			/// <summary>
			/// Every type starts locked except Soldier1, which starts in use.
			/// </summary>
			public SoldierItemData(SoldierType type)
			{
				this.type = type;
				this.m_LockType = SoldierLockType.Lock;
                if(type == SoldierType.Soldier1)
                {
                    this.m_LockType = SoldierLockType.Using;
                }
			}

			// 获取大兵类型
			public SoldierType GetSoldierType()
			{
				return this.type;
			}

			public int GetLevel()
			{
				return this.level;
			}

			public int GetStarLevel()
			{
				return this.starLevel;
			}

			public int GetMaxLevel()
			{
				return Define.SOLDIER_MAX_LEVEL;
			}

			public SoldierLockType GetSoldierLockType()
			{
                return this.m_LockType;
			}

			public void UnlockSoldier()
			{
                // Unlocking sets Unlock rather than Using.
                this.m_LockType = SoldierLockType.Unlock;
			}
		}
	}
}
