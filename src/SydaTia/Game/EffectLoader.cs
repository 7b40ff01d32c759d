/*
 * Loads effect prefabs through Addressables, keeping one loader item per resource name in a list
 * that EffectMgr searches to reach finished prefabs. When a load completes, the item stores its
 * handle, builds an object pool for that name and only then runs its callback. StartPreload queues
 * a fixed set of effects and counts their completions, then tells AssetPreloaderMgr once every
 * queued effect has arrived.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;
using Qarth;
using Log = Qarth.Log;

namespace SydaTia.Game
{
	public class EffectLoader : TSingleton<EffectLoader>, IAssetPreloader
    {
		//资源名和异步句柄
		public class EffectLoaderItem
		{
			public string m_ResName = null;
			/// <summary>
			/// This stays a default handle until OnLoadDone stores the completed one, which is why
			/// EffectMgr checks IsValid to tell a finished load from a pending one.
			/// </summary>
			public AsyncOperationHandle<GameObject> m_LoadHandler;
			/// <summary>
			/// Only the callback of the request that created this item is kept and called.
			/// </summary>
			private Action<GameObject> m_Callback = null;

			public EffectLoaderItem(string resName, Action<GameObject> callback)
			{
				m_ResName = resName;
				m_Callback = callback;
			}
			/// <summary>
			/// The handle returned by LoadAssetAsync is not kept here; m_LoadHandler is filled only
			/// when Completed fires.
			/// </summary>
			public void StartLoad()
			{
				//开始正式加载和初始化对象池，如果有回调函数则加载完成之后返回回调函数
				UnityEngine.AddressableAssets.Addressables.LoadAssetAsync<GameObject>(m_ResName).Completed +=
					OnLoadDone;
			}
			
			public void Release()
			{
				UnityEngine.AddressableAssets.Addressables.Release(m_LoadHandler);
			}

			private void OnLoadDone(AsyncOperationHandle<GameObject> obj)
			{
				m_LoadHandler = obj;
				// The pool is created before the callback runs, so a callback that allocates from
				// the pool, as EffectMgr's does, finds it ready.
				TSingleton<EffectLoader>.S.InitEffectPool(m_ResName, m_LoadHandler.Result);
				if (m_Callback != null)
				{
					m_Callback(m_LoadHandler.Result);
				}
			}
		}

		/// <summary>
		/// LoadEffect refuses a name that is already listed, so the list holds at most one item per
		/// resource name.
		/// </summary>
		private List<EffectLoaderItem> m_EffectLoaderList = new List<EffectLoaderItem>();
		private List<string> m_PreloadEffectList = new List<string>();
		/// <summary>
		/// Counts finished preloads and is compared with the size of m_PreloadEffectList.
		/// </summary>
		private int m_PreloadEffectCount = 0;
		
        public void Init()
        {
           
        }

        public void OnReset()
        {

        }

		//异步加载特效
		public void LoadEffect(string name, Action<GameObject> callback)
		{
			EffectLoaderItem curEffectLLoaderItem = GetLoaderItem(name);
			// A second request for a name that is already listed only logs a warning, and its
			// callback is never called, even while the first load is still pending.
			if (curEffectLLoaderItem == null)
			{
				curEffectLLoaderItem = new EffectLoaderItem(name, callback);//存储callback方便正式加载完成时返回回调
				curEffectLLoaderItem.StartLoad();
				m_EffectLoaderList.Add(curEffectLLoaderItem);
			}
			else
			{
				Log.w("Effect loader start, but already exist");
			}
		}

		void ReleaseEffect(string name)
		{
			EffectLoaderItem curEffectLLoaderItem = GetLoaderItem(name);
			if (curEffectLLoaderItem != null)
			{
				curEffectLLoaderItem.Release();
				// Removing the item lets a later LoadEffect for the same name start a fresh load.
				m_EffectLoaderList.Remove(curEffectLLoaderItem);
			}
			else
			{
				Log.w("Effect loader need to be released, but not found");
			}
		}

		void ReleaseEffectWhenReset()
		{
			
		}

		/// <summary>
		/// Appends without clearing, so each StartPreload call adds these eight names again.
		/// </summary>
		void InitPreloadList()
		{
			m_PreloadEffectList.Add(Define.EFFECT_OUR_SOLDIER_DIE);
			m_PreloadEffectList.Add(Define.EFFECT_ENEMY_SPAWN_POS);
			m_PreloadEffectList.Add(Define.EFFECT_OUR_SPAWN_POS);
			m_PreloadEffectList.Add(Define.EFFECT_SPAWN_OUR_SOLDIER);
			m_PreloadEffectList.Add(Define.EFFECT_OUR_GIANT_ATTACK);
			m_PreloadEffectList.Add(Define.EFFECT_GIANT_MAN_DIE);
			m_PreloadEffectList.Add(Define.EFFECT_ROAD_BLOCK_DIE);
			m_PreloadEffectList.Add(Define.EFFECT_BOSS_DIE);
		}

		// 获取特效加载条目
		public EffectLoaderItem GetLoaderItem(string name)
		{
			// This is a linear search that returns the first item whose name matches, or null.
			foreach (var item in m_EffectLoaderList)
			{
				if (item.m_ResName == name)
				{
					return item;
				}
			}
			return null;
		}

		
		public void StartPreload()
		{
			Log.i("Effect loader start preload");
			InitPreloadList();
			
			if (m_PreloadEffectList.Count > 0)
			{
				foreach (var resourceName in m_PreloadEffectList)
				{
					// Each completed preload calls OnLoadDone once, which advances the counter.
					LoadEffect(resourceName, OnLoadDone);
				}
			}
			else
			{
				// An empty list still reports completion through one direct call with null, so the
				// preloader manager is not left waiting.
				OnLoadDone(null);
			}
		}

		private void OnLoadDone(GameObject obj)
		{
			// With eight names queued, the manager is notified on the eighth completion, when the
			// counter reaches the list size.
			m_PreloadEffectCount++;
			//全部加载完成，回调
			if (m_PreloadEffectCount >= m_PreloadEffectList.Count)
			{
				Log.i("Effect preload done");
				//回调
				TSingleton<AssetPreloaderMgr>.S.OnLoadDone();
			}
		}
		
		private void InitEffectPool(string name, GameObject prefab)
        {
	        // The pool is keyed by the resource name, the same key EffectMgr later passes to
	        // Allocate.
	        TMonoSingleton<GameObjectPoolMgr>.S.AddPool(name, prefab, 10, 1);
        }
    }
}
