	/*
	 * Runs our camp's soldier production and the food that pays for manual summons. Init registers
	 * event handlers and reads the base spawn interval from the upgrade table. Each Update in
	 * which the battlefield allows spawning spawns an opening giant once per level or period,
	 * produces the using soldiers on a timer and refills food on a second timer. A manual summon
	 * spends one food and pauses both timers: production for the manual summon interval, and
	 * refilling for 2 seconds or until food hits zero. OnSoldierSpawned places each new soldier,
	 * adds its spawn effect and starts its AI.
	 */
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using Qarth;
	using Random = UnityEngine.Random;
	
	namespace SydaTia.Game
	{
	    public class OurCampMgr : TSingleton<OurCampMgr>, IMgr
	    {
	        /// <summary>
	        /// Each soldier is placed within 0.5 of this point on x and z.
	        /// </summary>
	        private Vector3 m_SoldierSpawnPos = new Vector3(0, 0, -5F);
			private float m_FoodCurrentValue;
			/// <summary>
			/// The cap is 30, raised to 45 while the summon count ad boost is active.
			/// </summary>
			private float m_FoodMaxValue = 30;
	        /// <summary>
	        /// This adds 10 food every 4 seconds, or 15 when boosted, so empty food reaches the cap
	        /// of 30 after three refills, about 12 seconds.
	        /// </summary>
	        private float m_FoodIncreaseValue = 10.0f;
	        private float m_FoodIncreaseInterval = 4;
			private float m_FoodUpdateTime;
			private bool m_CanIncreaseFood = true;
	        private float m_CantIncreaseFoodTime;
	        
	        //是否在召唤兵种
			private float m_SpawnSoldierInitInterval = 5.0f;
			private float m_SpawnSoldierTime;
	        /// <summary>
	        /// The interval in use is chosen again after each production cycle, so a change in the
	        /// speed boost applies from the next cycle.
	        /// </summary>
	        private float m_SpawnSoldierInterval;
	        
	        //是否处于请求生产的保护模式
	        private float m_ManualSummonModeInterval = 1.0f;
	        /// <summary>
	        /// While this is true, automatic production is paused; Update clears it once
	        /// m_ManualSummonModeInterval, which Init sets to 2 seconds, has passed.
	        /// </summary>
	        private bool m_IsInManualSummonMode;
	        private float m_ManualSummonModePersistTime;

	        public Vector3 SoldierSpawnPos
	        {
		        set { m_SoldierSpawnPos = value; }
		        get { return m_SoldierSpawnPos; }
	        }
	        
	        /// <summary>
	        /// Level and period events reset this so the opening giant spawns once per level or
	        /// period.
	        /// </summary>
	        private bool isInitSpawnSoldier;//该局是否已经生产过士兵
	       

	        public void Init()
	        {
		        //加上事件监听
		        TSingleton<EventSystem>.S.Register(EventID.OnLevelPassed, OnHandleEvent);
		        TSingleton<EventSystem>.S.Register(EventID.OnPeriodPassed, OnHandleEvent);
		        TSingleton<EventSystem>.S.Register(EventID.OnPowerEnhance, OnHandleEvent);
		        
		        //读数据
		        TDSoldierUpgrade tdSoldierUpgrade = GetSoldierUpgradeInfo();
		        // Row 101 of the table supplies the base interval, and without it the 5-second
		        // default is used.
		        if (tdSoldierUpgrade != null)
		        {
			        m_SpawnSoldierInitInterval = tdSoldierUpgrade.generateInterval;
		        }
		        else
		        {
			        m_SpawnSoldierInitInterval = 5.0f;
		        }

		        m_FoodCurrentValue = m_FoodMaxValue;
		        m_SpawnSoldierInterval = m_SpawnSoldierInitInterval;
		        m_ManualSummonModeInterval = 2.0f;
	        }
			
	        
	        private TDSoldierUpgrade GetSoldierUpgradeInfo()
	        {
		        return TDSoldierUpgradeTable.GetData(101);
	        }
	        
	        private void OnHandleEvent(int key, params object[] param)
	        {
		        switch ((EventID) key)
		        {
				    case EventID.OnLevelPassed:
				    case EventID.OnPeriodPassed:
			        {
				        // Both events fall through to the same reset.
				        isInitSpawnSoldier = false;
				        break;
			        }
				    case EventID.OnPowerEnhance:
				    {
					    OnPowerEnhanceMethod(key, param);
					    break;
				    }
		        }
	        }

	        private void OnPowerEnhanceMethod(int key, params object[] param)
	        {
		        // An event without arguments is ignored; otherwise the first argument must be a
		        // bool, or the cast throws.
		        if (param.Length == 0)
		        {
			        return;
		        }
		        
		        bool isOpen = (bool) param[0];
		        if (isOpen)
		        {
			        TSingleton<SoldierMgr>.S.ShowHelmet();
		        }
		        else
		        {
			        TSingleton<SoldierMgr>.S.HiddenHelmet();
		        }
	        }
	        
			public void Update()
			{
				//测试异能兵种代码
				if (Input.GetKeyDown(KeyCode.P))
				{
					// Keys P and O spawn units before the battlefield check, so they work even
					// while spawning is blocked.
					TSingleton<SoldierMgr>.S.StartSpawnSoldiers(SoldierType.Soldier2, SoldierCampType.Ours,
						SkinSoldierType.OurReinforcement, 1, true);
				}

				//生成巨人代码
				if (Input.GetKeyDown(KeyCode.O))
				{
					TSingleton<SoldierMgr>.S.StartSpawnSoldiers(SoldierType.GiantMan, SoldierCampType.Ours, 
						SkinSoldierType.None, 1, false);
				}


				// Everything below, timers included, stops advancing while spawning is not
				// allowed.
				if (!TSingleton<BattleFieldMgr>.S.IsCanSpawnSoldier) return;
				if (!isInitSpawnSoldier)
				{
					// The flag is set before spawning so the giant spawns only once until the next
					// level or period event.
					isInitSpawnSoldier = true; 
					InitSpawnSoldier();
				}

				if (!m_IsInManualSummonMode)
				{
					//更新生产军队事件
					UpdateSpawnSoldier();
				}
				else
				{
					// Production resumes about 2 seconds after a summon, and m_SpawnSoldierTime
					// keeps its old value, so an automatic spawn can follow right away.
					m_ManualSummonModePersistTime += Time.deltaTime;
					if (m_ManualSummonModePersistTime > m_ManualSummonModeInterval)
					{
						m_ManualSummonModePersistTime = 0;
						m_IsInManualSummonMode = false;
					}
				}

				//召唤次数
				if (m_CanIncreaseFood)
				{
					UpdateFoodValue();
				}
				else
				{
					m_CantIncreaseFoodTime += Time.deltaTime;
					// Refilling resumes after 2 seconds without a summon, or at once when food is
					// empty, and m_FoodUpdateTime is reset so the next refill needs a full
					// interval.
					if (m_CantIncreaseFoodTime > 2 || m_FoodCurrentValue == 0)
					{
						m_FoodUpdateTime = 0;
						m_CantIncreaseFoodTime = 0;
						m_CanIncreaseFood = true;
					}
				}
			}

			//游戏初始化生产1个巨人
	        private void InitSpawnSoldier()
	        {
		        TSingleton<SoldierMgr>.S.InitSpawnGiantManSoldier();
	        }

	        /// <summary>
	        /// 士兵生成后回调
	        /// </summary>
	        public void OnSoldierSpawned(ISoldierController soldier, bool isSpawnInGatherPos)
	        {
		        soldier.GetView().gameObject.layer = LayerMask.NameToLayer("Our");
		        if (AdEffectParams.isInHPAdEnhance)
		        {
			        soldier.GetView().ShowHelmet();
		        }
		        else
		        {
			        soldier.GetView().HiddenHelmet();
		        }

		        // The random offset keeps soldiers spawned together from stacking on one point.
		        soldier.GetView().transform.position = SoldierSpawnPos +
		                                               new Vector3(Random.Range(-0.5f, 0.5f), 0,
			                                                                Random.Range(-0.5f, 0.5f));
				
				TSingleton<EffectMgr>.S.SpawnSoldierEffectByCampType(SoldierCampType.Ours, 
					soldier.GetView().transform.position + new Vector3(0, 0.2F, 0));
		        // The AI starts last, after the soldier's layer, helmet and position are set.
		        soldier.GetSoldierAI().Start();
	        }

	        public float GetFoodCurrentValue => m_FoodCurrentValue;

			public float GetFoodMaxValue => m_FoodMaxValue;

			/// <summary>
			/// This is the part of the refill interval already passed, so 2 seconds into a 4-second
			/// interval gives 0.5; it reads 0 while refilling is paused or food is full.
			/// </summary>
			public float GetFoodCountDownNow => m_CanIncreaseFood && (m_FoodCurrentValue != GetFoodMaxValue) ?m_FoodUpdateTime / m_FoodIncreaseInterval : 0F;
			
			//增加
			public void AddFoodValue(float addcount = -1F)
			{
				// The default of -1 spends one food, the result is clamped to the range 0 to the
				// cap, and the refresh event is always sent.
				m_FoodCurrentValue += addcount;
				if (m_FoodCurrentValue >= GetFoodMaxValue)
				{
					m_FoodCurrentValue = GetFoodMaxValue;
				}

				if (m_FoodCurrentValue <= 0)
				{
					m_FoodCurrentValue = 0;
				}
				
				TSingleton<EventSystem>.S.Send(EventID.OnFoodRefresh);
			}
			
			//手动召唤
			public void SummonSoldier()
			{
				m_IsInManualSummonMode = true;
				m_ManualSummonModePersistTime = 0F;
				
				m_CanIncreaseFood = false;
				m_CantIncreaseFoodTime = 0;
				
				// Refill progress is dropped, so after the pause the next refill needs a full
				// interval.
				m_FoodUpdateTime = 0;
				SoldierType nextGenerateType = TSingleton<OurSoldierDataMgr>.S.GetGenerateType();
				if (nextGenerateType != SoldierType.None)
				{
					TSingleton<SoldierMgr>.S.StartSpawnSoldiers(nextGenerateType, SoldierCampType.Ours, 
						SkinSoldierType.OurNormal, 1, false);
					// Food is not checked first, so a summon at 0 food still spawns a soldier and
					// food stays at 0 after clamping.
					AddFoodValue(-1);
				}
				else
				{
					Log.e("Summon soldier, but soldier type is None");
				}
			}
			
			// 广告效果，召唤次数上限增强
			public void UpdateSummonPower()
			{
				if (AdEffectParams.isInSummonCountAdEnhance)
				{
					// Turning the boost on raises the cap and the refill amount but leaves current
					// food unchanged.
					m_FoodMaxValue = 45F;
					m_FoodIncreaseValue = 15;
				}
				else
				{
					m_FoodMaxValue = 30F;
					m_FoodIncreaseValue = 10;
					// When the boost ends, food above the lower cap is cut down, so 40 of 45
					// becomes 30.
					m_FoodCurrentValue = Mathf.Min(m_FoodCurrentValue, m_FoodMaxValue);
				}

				// 更新召唤次数
				TSingleton<EventSystem>.S.Send(EventID.OnFoodRefresh);
			}
			

	        //定时自动生产我方士兵
			private void UpdateSpawnSoldier()
			{
				m_SpawnSoldierTime += Time.deltaTime;
                // The timer must pass the interval, so with 5 seconds the first batch comes on the
                // first frame after 5 seconds.
                if (m_SpawnSoldierTime > m_SpawnSoldierInterval)
                {
	                if (AdEffectParams.isInSpawnSpeedAdEnhance)
	                {
		                // With the speed boost, a 5-second base interval becomes 2.5 seconds.
		                m_SpawnSoldierInterval = m_SpawnSoldierInitInterval / 2;
	                }
	                else
	                {
		                m_SpawnSoldierInterval = m_SpawnSoldierInitInterval;
	                }
	                
					m_SpawnSoldierTime = 0;
					//生产使用中的士兵  

					List<OurSoldierDataWrapper> usingSoldierData = TSingleton<OurSoldierDataMgr>.S.GetUsingSoldierList();
					int cnt = usingSoldierData.Count;
					for (int i = 0; i < cnt; i++)
					{
						// Each using soldier adds as many units as the table gives for its type
						// and star level, doubled in cheating mode, and they are spawned one per
						// call.
						int spawnAmount = TDSoldierUpgradeTable.GetGenerateAmount(usingSoldierData[i].GetSoldierType(),
							usingSoldierData[i].GetStarLevel());	
						if (GameplayMgr.isCheatingMode)
						{
							spawnAmount *= 2;
						}
						for (int j = 0; j < spawnAmount; j++)
						{
							TSingleton<SoldierMgr>.S.StartSpawnSoldiers(usingSoldierData[i].GetSoldierType(),
								SoldierCampType.Ours, SkinSoldierType.OurNormal, 1, false);
						}
					}
				}
			}

			private void UpdateFoodValue()
			{
				m_FoodUpdateTime += Time.deltaTime;
				// The time past the interval is dropped when the timer resets, so each refill
				// needs a full interval.
				if (m_FoodUpdateTime > m_FoodIncreaseInterval)
				{
					//增加Food
					m_FoodUpdateTime = 0;

					m_FoodCurrentValue += m_FoodIncreaseValue;
					// The cap is applied after adding, so 25 food plus 10 becomes 30, not 35.
					if (m_FoodCurrentValue > m_FoodMaxValue)
					{
						m_FoodCurrentValue = m_FoodMaxValue;
					}

					TSingleton<EventSystem>.S.Send(EventID.OnFoodRefresh);
				}
			}
	    }
	}
