/*
 * Builds the horizontal list of soldier upgrade cards under the scroll content. InitCtrl loads the
 * card prefab once through its own ResLoader, creates the first cards and subscribes to the
 * soldier-unlock event. That event adds any missing cards and scrolls the list again. Each card is
 * bound to the soldier at the same index in the manager's full soldier list.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UpgradeItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private Transform m_Content;
        [SerializeField]
        private ScrollRect m_ScrollRect;

        private GameObject m_ItemPrefab;

        private List<MainPanelUpgradeItem> m_UpgradeList;

        private ResLoader m_loader;
        public void InitCtrl()
        {
            m_loader = ResLoader.Allocate("MainUpgradeItem");
            m_ItemPrefab = m_loader.LoadSync("MainPanelUpgradeItem") as GameObject;
            RefreshItemCount();
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnSoldierUnlock,OnSoldierUnlockRefresh);
            m_ScrollRect.DoScrollHorizontal(0.9f,0.25f);
        }

        public void RefreshItemCount()
        {
            if (m_UpgradeList == null)
            {
                m_UpgradeList = new List<MainPanelUpgradeItem>();
            }

           // One card beyond the unlocked soldiers is shown, clamped between 4 and
           // Define.SOLDIER_MAX_TYPE. One unlocked soldier gives 2, raised to 4; six unlocked give
           // 7 if the maximum allows it.
           var cardCount = TSingleton<OurSoldierDataMgr>.S.GetRealUnlockSoldierCount()+ 1;

            if (cardCount > Define.SOLDIER_MAX_TYPE)
            {
                cardCount = Define.SOLDIER_MAX_TYPE;
            }
            else if (cardCount <= 4)
            {
                cardCount = 4;
            }

            // Only missing cards are created, so existing ones keep their state and the list never
            // shrinks; the soldier list needs at least cardCount entries.
            for (var i = 0; i < cardCount; i++)
            {
                if (i >= m_UpgradeList.Count)
                {
                    var item = Instantiate(m_ItemPrefab);
                    // SetParent keeps world values by default, which is why InitMyItem resets
                    // scale and anchored position afterwards.
                    item.transform.SetParent(m_Content);
                    var upgradeItem = item.GetComponent<MainPanelUpgradeItem>();
                    m_UpgradeList.Add(upgradeItem);
                    upgradeItem.InitMyItem(i, TSingleton<OurSoldierDataMgr>.S.GetAllSoldierList()[i]);
                }
            }
        }


        private void OnSoldierUnlockRefresh( int key,params object[] param)
        {
            RefreshItemCount();
             m_ScrollRect.DoScrollHorizontal(0.9f,0.25f);
        }

        private void OnDestroy()
        {
            // The unlock handler is released only on destroy, so it stays registered while the
            // object is inactive.
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnSoldierUnlock,OnSoldierUnlockRefresh);
        }

    }


}
