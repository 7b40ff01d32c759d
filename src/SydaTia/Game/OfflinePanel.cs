/*
 * Reports the coins earned while the player was away. OnPanelOpen takes the amount and the elapsed
 * time as boxed doubles, writes the localized summary and stamps the last offline time. Closing
 * grants the amount as a supply through the ad reward handler, while a watched rewarded ad grants
 * double. Either path hides the panel, which then closes itself.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class OfflinePanel : AbstractAnimPanel
    {

        [SerializeField]
        private Text m_DetailsText;

        [SerializeField]
        private Text m_ADText;

        [SerializeField]
        private Button m_AdClaimBtn;

        [SerializeField]
        private Button m_CLoseBtn;

        [SerializeField]
        private Text m_TitleText;
        /// <summary>
        /// Elapsed offline time, formatted for display by StringHelper.ToLanguageTime.
        /// </summary>
        private double m_OfflineTime;

        private double m_OfflineMoney;
        protected override void OnUIInit()
        {
            base.OnUIInit();

        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            if (args.Length!=0)
            {
                // The arguments must be boxed doubles in this order, money then time. Unboxing any
                // other numeric type throws.
                m_OfflineMoney = (double)args[0];
                m_OfflineTime = (double)args[1];
            }


            UpdateMyUI(0);

            m_TitleText.text = TDLanguageTable.Get("UI_Offine_Title").ToUpper();
            // The last offline time is stamped when the panel opens, not when a reward is claimed.
            TSingleton<GameDataMgr>.S.GetGameData().SetLastOfflineTime();


        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are added on each open and removed in OnClose, so repeated openings do not
            // stack handlers.
            m_CLoseBtn.onClick.AddListener(OnCloseBtnClick);
            m_AdClaimBtn.onClick.AddListener(OnAdClaimBtnClick);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AdSceneOpen("OfflineAD");
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_CLoseBtn.onClick.RemoveAllListeners();
            m_AdClaimBtn.onClick.RemoveAllListeners();
            CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
        }


        protected override void BeforDestroy()
        {
            base.BeforDestroy();

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }




        private void UpdateMyUI(int key,params object[] param)
        {
            m_DetailsText.text = string.Format(TDLanguageTable.Get("UI_Offine_Des"), StringHelper.ToLanguageTime(m_OfflineTime),StringHelper.MinifyFormat(m_OfflineMoney));
            m_ADText.text = TDLanguageTable.Get("UI_Offline_ADBtnText");
        }

        private void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            // An offline amount of 500 grants 500 here and 1000 through the ad callback.
            TSingleton<AdEffectHandleMgr>.S.Handle(AdType.Supply,m_OfflineMoney);
        }

        private void OnAdClaimBtnClick()
        {
            if (TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                ADShowControl.S.ShowIncentiveAD(OnADCallBack, "OfflineAD");
            }
            else
            {
                // Without a ready ad, a floating message shows and the panel stays open.
                FloatMessage1.S.ShowMsg(TDLanguageTable.Get("UI_FloatMassage_AD"));
            }
        }

        private void OnADCallBack()
        {
            HideSelfWithAnim();
            TSingleton<AdEffectHandleMgr>.S.Handle(AdType.Supply, m_OfflineMoney * 2);

        }

    }
}
