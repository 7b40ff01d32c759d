/*
 * Starts and ticks the game world. Init sets the ready flag and initialises the world managers in
 * a fixed order. Update is called by GameplayMgr each frame once the game has started, and it
 * steps the managers in another fixed order with SoldierMgr first.
 */
using UnityEngine;
using System;
using Qarth;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class WorldMgr : TSingleton<WorldMgr>, IMgr, IResetHandler
    {
        private bool m_IsInited;
        public void Init()
        {
            Log.i("--------------World init--------------");

            // Set before the managers are initialised; Update does nothing until this is true.
            m_IsInited = true;

            TSingleton<OfflineRewardMgr>.S.Init();
            TSingleton<TimeUpdateMgr>.S.Start();
            TSingleton<SoldierMgr>.S.Init();
            TSingleton<AdEffectHandleMgr>.S.Init();
            TSingleton<BattleFieldMgr>.S.Init();
            TSingleton<EnemyCampMgr>.S.Init();
            TSingleton<OurCampMgr>.S.Init();
            TSingleton<MainTaskMgr>.S.Init();

            TSingleton<SoundMgr>.S.Init();
        }

        public void Update()
        {
            if (!m_IsInited)
            {
                return;
            }
            // R resets the game data, soldier data and soldier managers, and 0 deals
            // Double.MaxValue damage to the enemy camp.
            if (Input.GetKeyDown(KeyCode.R))
            {
                OnReset();
            }
            if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                TSingleton<EnemyCampMgr>.S.OnAttacked(Double.MaxValue);
            }
            // SoldierMgr runs first, so the camp and battlefield managers see this frame's soldier
            // updates and camp entries.
            TSingleton<SoldierMgr>.S.Update();

            TSingleton<PopAdMgr>.S.Update();

            TSingleton<EnemyCampMgr>.S.Update();
            TSingleton<OurCampMgr>.S.Update();

            TSingleton<BattleFieldMgr>.S.Update();

            TSingleton<SoundMgr>.S.Update();
        }

        public void OnReset()
        {
            TSingleton<GameDataMgr>.S.OnReset();
            TSingleton<OurSoldierDataMgr>.S.OnReset();
            TSingleton<SoldierMgr>.S.OnReset();
        }

        private void RegisterEvents()
        {

        }

        private void UnregisterEvents()
        {

        }

        private void HandleEvent(int key, params object[] param)
        {

        }
    }

}
