/*
 * Spawns soldier death, soldier spawn and spawn-point effects from pooled prefabs, asking
 * EffectLoader to load a prefab first when it has no finished one. Each effect is returned to the
 * pool after a fixed delay through GameplayMgr's CallWithDelay. Two lists track live death effects
 * so that the capped spawn methods can skip new ones while four are already alive.
 */
using System;
using UnityEngine;
using Qarth;
using System.Collections.Generic;


namespace SydaTia.Game{
	
	public class EffectMgr : TSingleton<EffectMgr>, IMgr
	{
		/// <summary>
		/// Holds the death effects started through SpawnSoldierDieEffect for both camps, and each
		/// entry leaves the list when its effect is recycled after 2 seconds.
		/// </summary>
		private List<GameObject> m_DieEffectList = new List<GameObject>();
		/// <summary>
		/// Only SpawnEnemySoldierKilledEffect fills this list.
		/// </summary>
		private List<GameObject> m_EnemyDieEffectList = new List<GameObject>();
		public void Init()
		{
		}

		public void Update()
		{
			
		}

		public void SpawnSoldierKilledEffect(SoldierType st, SoldierCampType campType, Vector3 pos)
		{
			// Death effects of either camp are skipped while four or more are alive. Loads still in
			// flight are not counted yet.
			if(m_DieEffectList.Count > 3) return;
			SpawnSoldierDieEffect(st, campType, pos);
		}
		
		/// <summary>
		/// This skips the cap, but the effect still joins m_DieEffectList, so it counts toward the
		/// cap seen by SpawnSoldierKilledEffect.
		/// </summary>
		public void SpawnSoldierKillEffectDontReturn(SoldierType st, SoldierCampType campType, Vector3 pos)
		{
			SpawnSoldierDieEffect(st, campType, pos);
		}

		
		private void SpawnSoldierDieEffect(SoldierType st, SoldierCampType campType, Vector3 pos)
		{
			string effectName = GetSoldierDieEffectPrefabNameBySoldierType(st, campType);
			SpawnEffect(effectName, pos, (obj) =>
			{
				// A pooled GameObject can come back while still listed, so the Contains check
				// keeps each one listed only once.
				if(!m_DieEffectList.Contains(obj))
					m_DieEffectList.Add(obj);
				//Effect 生命周期2秒
				(TMonoSingleton<GameplayMgr>.S.Mono).CallWithDelay(() =>
				{
					if(m_DieEffectList.Contains(obj))
						m_DieEffectList.Remove(obj);
					// The effect is recycled 2 seconds after it appears, whether or not it is
					// still in the list.
					RecycleEffect(obj);
				}, 2f);
			});
		}

		public void SpawnEnemySoldierKilledEffect(Vector3 pos)
		{
			// This method keeps its own list, with the same cap of four live effects.
			if(m_EnemyDieEffectList.Count > 3) return;
			// This always uses the plain enemy death effect, whatever type the soldier was.
			SpawnEffect(Define.EFFECT_ENEMY_SOLDIER_DIE, pos, (obj) =>
			{
				if(!m_EnemyDieEffectList.Contains(obj))
					m_EnemyDieEffectList.Add(obj);
				//Effect 生命周期2秒
				(TMonoSingleton<GameplayMgr>.S.Mono).CallWithDelay(() =>
				{
					if(m_EnemyDieEffectList.Contains(obj))
						m_EnemyDieEffectList.Remove(obj);
					RecycleEffect(obj);
				}, 2f);
			});
		}
		
		
		// 根据兵种类型判断前缀
		private string GetSoldierDieEffectPrefabNameBySoldierType(SoldierType st, SoldierCampType campType)
		{
			// For example, our GiantMan gets the giant death effect and any other type of ours
			// gets the soldier one; for an enemy, the road block check runs before the boss check,
			// so a type matching both gets the road block effect.
			if (campType == SoldierCampType.Ours)
			{
				if (st == SoldierType.GiantMan)
				{
					return Define.EFFECT_GIANT_MAN_DIE;
				}
				else
				{
					return Define.EFFECT_OUR_SOLDIER_DIE;
				}
			}
			else
			{
				if (TSingleton<EnemyCampMgr>.S.IsRoadBlockSoldier(st))
				{
					return Define.EFFECT_ROAD_BLOCK_DIE;
				}else if (TSingleton<EnemyCampMgr>.S.IsBossSoldierType(st))
				{
					return Define.EFFECT_BOSS_DIE;
				}
				else
				{
					return Define.EFFECT_ENEMY_SOLDIER_DIE;
				}
				
			}
		}
		
		
		public void SpawnSoldierEffectByCampType(SoldierCampType campType, Vector3 pos)
		{
			// Spawn effects are recycled after 1 second, half the lifetime of death effects.
			SpawnEffect(Define.EFFECT_SPAWN_OUR_SOLDIER, pos, (obj) =>
			{
				(TMonoSingleton<GameplayMgr>.S.Mono).CallWithDelay(() =>
				{
					if(m_DieEffectList.Contains(obj))
						m_DieEffectList.Remove(obj);
					RecycleEffect(obj);
				}, 1f);
			});
		}

		public void SpawnFireworkEffect(Vector3 pos)
		{
		}
		
		public void SpawnSpawnPosEffect(Vector3 pos, Action<GameObject> callback)
		{
		}
		
		//士兵进入敌军领域的生产点
		public void SpawnSoldierEnterEnmeyDomainEffect(Vector3 pos)
		{
			SpawnEffect(Define.EFFECT_ENEMY_SPAWN_POS, pos, (obj) =>
			{
				(TMonoSingleton<GameplayMgr>.S.Mono).CallWithDelay(() =>
				{
					// The spawn-point effect is recycled after 1 second.
					RecycleEffect(obj);
				}, 1f);
			});
		}
		
		
		public void RecycleEffect(GameObject go)
		{
			TMonoSingleton<GameObjectPoolMgr>.S.Recycle(go);
		}
		
		
		private void SpawnEffect(string name, Vector3 pos, Action<GameObject> callback)
		{
			EffectLoader.EffectLoaderItem curEffectLoaderItem = TSingleton<EffectLoader>.S.GetLoaderItem(name);
			// IsValid separates a finished load from one that is still pending and whose handle is
			// still the default.
			if (curEffectLoaderItem != null && curEffectLoaderItem.m_LoadHandler.IsValid())
			{
				var loaderPrefab = curEffectLoaderItem.m_LoadHandler.Result;
				GameObject go = InstantiateEffect(name, loaderPrefab, pos);
				if (callback != null)
				{
					callback(go);
				}
			}
			else
			{
                // The first request for a name starts the load, and the effect appears at pos once
                // the prefab arrives.
                TSingleton<EffectLoader>.S.LoadEffect(name, loaderPrefab =>
				{
					GameObject go = InstantiateEffect(name, loaderPrefab, pos);
					if (callback != null)
					{
						callback(go);
					}
				});
			}
		}
		
	    // 实例化特效
		private GameObject InstantiateEffect(string name, GameObject prefab, Vector3 pos)
        {
	        GameObject result = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(name);
	        // Allocate uses the pool that EffectLoader built for this name; when it returns null,
	        // an error is logged and the prefab is instantiated directly under EntityRoot.
	        if (result == null)
	        {
		        Log.e("Instantiate effect but pool is null： " + name);
		        result = GameObject.Instantiate(prefab, TMonoSingleton<GameplayMgr>.S.EntityRoot);
	        }

	        // The parent and world position are set for both pooled and newly created objects.
	        result.transform.parent = TMonoSingleton<GameplayMgr>.S.EntityRoot;
            result.transform.position = pos;
            return result;
        }

    }
}
