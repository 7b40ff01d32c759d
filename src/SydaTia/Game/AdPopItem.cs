/*
 * Drives a temporary pop-up button that offers a dynamic ad for a limited time. AdPopStart either
 * gives the slot back to PopAdMgr at once, or shows the button bobbing and starts an expiry timer.
 * Tapping opens AdDynamicShowPanel. Both the tap and the expiry end in AdPopOver, which stops the
 * animation and reports completion to PopAdMgr.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class AdPopItem : MonoBehaviour
    {
        private Button m_Button;
        private AdType m_AdType;
        private int m_Timer=-1;
        private Tweener m_Tweener;
        private object m_Param;
        private Transform m_PopTrs;
        private int m_placeId;
        private void Awake()
        {
            // The Button is looked up on this object or its children; its transform is the one
            // that bobs.
            m_Button = transform.GetComponentInChildren<Button>();
            m_PopTrs = m_Button.transform;
            m_Button.onClick.AddListener(OnClickOpenADPopPanel);
        }

        public void AdPopStart(AdType adType,int Poptime, int adplaceid, object param=null)
        {
            m_AdType = adType;
            m_placeId = adplaceid;
            m_Param = param;
            // The && limits the double unbox to Supply, whose parameter must be a boxed double. A
            // Supply value of zero or less skips the pop and adds 0 to the placement time.
            if(adType==AdType.Supply && (double)m_Param<=0)
            {
                TSingleton<PopAdMgr>.S.CompleteAdPop();
                TSingleton<AdTimeControl>.S.AddPositionTime(m_placeId, 0);
                return;
            }
            if (!TSingleton<ADShowControl>.S.IsADRewardReady() || !TSingleton<UIMgrExtend>.S.m_IsShowFloatMessage)
            {
                TSingleton<PopAdMgr>.S.CompleteAdPop();
                TSingleton<AdTimeControl>.S.AddPositionTime(m_placeId, 0);
                return;
            }
            transform.gameObject.SetActive(true);

            // Moves 30 units left and back without end, easing OutBack, with each leg taking 0.5
            // seconds.
            m_Tweener = m_PopTrs.DOBlendableLocalMoveBy(new Vector3(-30, 0f, 0), 0.5f).SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.OutBack);
            m_Timer = TMonoSingleton<Timer>.S.Post2Scale((x) => {
                AdPopOver();
                
                TSingleton<AdTimeControl>.S.AddPositionTime(m_placeId, 5);
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("DynamicAdOutOfTime", m_AdType.ToString());
            }, Poptime);

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("DynamicAdPopOut", m_AdType.ToString());
        }
        private void AdPopOver()
        {
            m_Tweener.Kill();
            transform.gameObject.SetActive(false);
            if (m_PopTrs == null)
            {
                m_PopTrs = m_Button.transform;
            }
            // The tween moves the button relative to its position, so it is put back at zero for
            // the next pop.
            m_PopTrs.localPosition = Vector3.zero;
            TSingleton<PopAdMgr>.S.CompleteAdPop();
        }

        private void OnClickOpenADPopPanel()
        {
            // Arguments follow AdDynamicShowPanel's order: type, placement id, parameter.
            TSingleton<UIMgrExtend>.S.OpenAdDynamicShowPanel(m_AdType, m_placeId, m_Param);
            // Cancelling first keeps the expiry callback from also firing and adding 5 to the
            // placement time.
            TMonoSingleton<Timer>.S.Cancel(m_Timer);
            AdPopOver();

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("DynamicAdTap", m_AdType.ToString());
        }
    }
}
