using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The game's panel helpers: opens its panels with their arguments, shows the occupy and
    /// unlock results one after another, and says whether pop-up ads may show.
    /// </summary>
    public class UIMgrExtend : TSingleton<UIMgrExtend>
    {
        /// <summary>
        /// False while the main panel is hidden or a queued result panel is open: no pop-up ads.
        /// </summary>
        public bool m_IsShowFloatMessage = true;

        private Queue<KeyValuePair<UIID, object>> m_PanelQueue = new Queue<KeyValuePair<UIID, object>>();
        private bool m_IsQueuePanelOpen;
        private bool m_IsMainPanelShow = true;

        public void OpenOccupyOverPanel(TDStage stage)
        {
            AddToQueue(UIID.OccupyOverPanel, stage);
        }

        public void OpenUnlockSoldierPanel(TDSoldierList soldier)
        {
            AddToQueue(UIID.UnlockSoldierPanel, soldier);
        }

        /// <summary>
        /// Opens the next queued panel; the queued panels call it when they close.
        /// </summary>
        public void CheckNextQueue()
        {
            m_IsQueuePanelOpen = m_PanelQueue.Count > 0;
            RefreshShowFloatMessage();
            if (m_IsQueuePanelOpen)
            {
                KeyValuePair<UIID, object> next = m_PanelQueue.Dequeue();
                TMonoSingleton<UIMgr>.S.OpenPanel(next.Key, next.Value);
            }
        }

        public void OpenAdDynamicShowPanel(AdType adType, int placeId, object param)
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.AdDynamicShowPanel, adType, placeId, param);
        }

        public void OpenAdStaticShowPanel(AdType adType)
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.AdStaticShowPanel, adType);
        }

        public void OpenGuideTipsPanel(string[] tips, Action onFinish, Vector3 offset)
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.MyGuideTipsPanel, tips, onFinish, offset);
        }

        /// <summary>
        /// Hides the open ad offer panels (with their animation) so a guide can take the screen.
        /// </summary>
        public void TryAnimeCloseAdPanel()
        {
            HidePanelWithAnim(UIID.AdDynamicShowPanel);
            HidePanelWithAnim(UIID.AdStaticShowPanel);
        }

        /// <summary>
        /// Stops drawing the main panel (its canvas) or draws it again; it keeps running.
        /// </summary>
        public void SetMainPanelShow(bool isShow)
        {
            AbstractPanel panel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.MainGamePanel);
            if (panel != null)
            {
                panel.GetComponent<Canvas>().enabled = isShow;
            }
            m_IsMainPanelShow = isShow;
            RefreshShowFloatMessage();
        }

        /// <summary>
        /// The sprite spriteName of the sprite set spritesDataName.
        /// </summary>
        public Sprite FindSprite(ResLoader loader, string spritesDataName, string spriteName)
        {
            return Resources.Load<Sprite>(spritesDataName + "/" + spriteName);
        }

        private void AddToQueue(UIID uiid, object arg)
        {
            m_PanelQueue.Enqueue(new KeyValuePair<UIID, object>(uiid, arg));
            if (!m_IsQueuePanelOpen)
            {
                CheckNextQueue();
            }
        }

        private void HidePanelWithAnim(UIID uiid)
        {
            AbstractAnimPanel panel = TMonoSingleton<UIMgr>.S.FindPanel(uiid) as AbstractAnimPanel;
            if (panel != null)
            {
                panel.HideSelfWithAnim();
            }
        }

        private void RefreshShowFloatMessage()
        {
            m_IsShowFloatMessage = m_IsMainPanelShow && !m_IsQueuePanelOpen;
        }
    }
}
