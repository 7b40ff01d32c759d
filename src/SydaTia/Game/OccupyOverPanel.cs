/*
 * Shows the result after a building is occupied. OnPanelOpen reads a TDStage from the first
 * argument and parses its reward and revenue strings. It then builds the localized title and
 * congratulation lines, logs analytics and fills the texts through UpdateMyUI. The close button
 * stays off for a timer, then pays the base coin reward, while the ad button pays double through
 * the ad reward handler once the rewarded ad finishes. Both paths hide with animation, after which
 * the panel closes itself, releases the mask panel and may show an interstitial ad.
 */
using System.Globalization;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class OccupyOverPanel : AbstractAnimPanel
    {


        [SerializeField]
        private Text m_TitileText;

        [SerializeField]
        private Text m_OccupyBuildingText;

        [SerializeField]
        private Text m_CongratulationText;

        /// <summary>
        /// 产能的
        /// </summary>
        [SerializeField]
        private Text m_EarnNameText;

        [SerializeField]
        private Text m_EarnValueText;

        [SerializeField]
        private Text m_RewardNameText;

        [SerializeField]
        private Text m_RewardValueText;

        [SerializeField]
        private Text m_TapContinueText;

        [SerializeField]
        private Text m_AdText;

        [SerializeField]
        private Image m_UnlockBuidlingImg;

        [SerializeField]
        private Button m_AdButton;

        [SerializeField]
        private Button m_CloseBtn;

        [SerializeField]
        private ParticleSystem m_TitleParticle;

        [SerializeField]
        private ParticleSystem m_ShinnyBackGroundParticle;

        /// <summary>
        /// Coins paid on a plain close, parsed from the stage's reward string.
        /// </summary>
        private double m_RewardMoney;

        /// <summary>
        /// Income per second, shown as "+x/s" and only displayed here.
        /// </summary>
        private double m_RevenueEffect;

        private string m_OccupyBuildingName;

        private string m_OccupyBuildingNumberStr;

        private string m_CongratulationStr;

        /// <summary>
        /// Stage passed as the first open argument. It is kept for the building sprite and for the
        /// interstitial rule in OnClose.
        /// </summary>
        private TDStage m_Stage;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Listeners are added once at UI init, so reopening the panel does not add duplicates.
            m_CloseBtn.onClick.AddListener(OnCloseBtnClick);
            m_AdButton.onClick.AddListener(OnAdBtnClick);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            if (args.Length!=0)
            {
                m_Stage = (TDStage) args[0];
                // Invariant culture makes the parse independent of the device locale, so "1.5"
                // always means one and a half. A malformed string throws here.
                m_RewardMoney = double.Parse(m_Stage.stageReward, CultureInfo.InvariantCulture);
                m_RevenueEffect = double.Parse(m_Stage.revenueEffect, CultureInfo.InvariantCulture);
                // The title number counts six periods per stage: stage 2, period 3 gives (2 - 1) *
                // 6 + 3 = 9.
                m_OccupyBuildingName = TDLanguageTable.Get(m_Stage.occupyBuildingName);

                // 全局关卡顺序
                m_OccupyBuildingNumberStr = string.Format(TDLanguageTable.Get("UI_Occupy_OccupySuccess"),
                    (m_Stage.stageID - 1) * 6 + m_Stage.periodID);

                m_CongratulationStr = string.Format(TDLanguageTable.Get("UI_Occupy_OverPlayer"),m_Stage.fakeRank);
            }

            // Both analytics events use a "stage-period" key, such as "2-3".
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("BuildingOccupy",string.Format("{0}-{1}",m_Stage.stageID,m_Stage.periodID));
            TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_StageUnlock(string.Format("{0}-{1}",m_Stage.stageID,m_Stage.periodID),SatoriEvtDefine.StageUnlockType.Coins);
            UpdateMyUI(0);
            WaitToShowClose();
            
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // The particles must draw above this panel's canvas, so their orders are set each time
            // it opens.
            SetParticleOrlder();
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnClose()
        {
            base.OnClose();
            CloseDependPanel<EngineUI>(EngineUI.MaskPanel);
            // Lets the UI manager move on to the next queued panel once this one closes.
            TSingleton<UIMgrExtend>.S.CheckNextQueue();

            if (m_Stage!=null)
            {
                // The interstitial is skipped only for stage 1, periods 1 and 2. Stage 1 period 3,
                // or any period of a later stage, shows it.
                if (m_Stage.periodID >= 3 || m_Stage.stageID > 1)
                {
                    ADShowControl.S.ShowInterAD("InterFace","Inter0");
                }
            }
        }


        protected override void BeforDestroy()
        {
            base.BeforDestroy();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Every hide path ends here, so the finished hide animation closes the panel.
            CloseSelfPanel();
        }


        private void UpdateMyUI(int key,params object[] param)
        {
            m_EarnValueText.text = string.Format("+{0}/s", StringHelper.MinifyFormat(m_RevenueEffect));
            m_RewardValueText.text = string.Format("+{0}", StringHelper.MinifyFormat(m_RewardMoney));

            m_CongratulationText.text = m_CongratulationStr;
            m_TitileText.text = m_OccupyBuildingNumberStr.ToUpper();
            m_OccupyBuildingText.text = m_OccupyBuildingName;
            m_EarnNameText.text = TDLanguageTable.Get("UI_Occupy_Productivity");
            m_RewardNameText.text = TDLanguageTable.Get("UI_Occupy_OccupyReward");
            m_AdText.text = TDLanguageTable.Get("UI_Common_Get")+ " x2";
            m_TapContinueText.text = TDLanguageTable.Get("UI_Common_TapContinue");

            m_UnlockBuidlingImg.sprite = FindSprite(m_Stage.occupyBuildingNameRes);
            // Native size makes the image match each building sprite's own dimensions.
            m_UnlockBuidlingImg.SetNativeSize();
        }
        private void WaitToShowClose()
        {
            // The close button and its prompt stay off until the Post2Scale callback below runs
            // with a delay of 2, so an immediate tap cannot dismiss the panel.
            m_CloseBtn.enabled = false;
            m_TapContinueText.gameObject.SetActive(false);
            TMonoSingleton<Timer>.S.Post2Scale(delegate (int x)
            {
                m_CloseBtn.enabled = true;
                m_TapContinueText.gameObject.SetActive(true);
            }, 2);
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
            // Food is granted once the open animation completes, whichever button is pressed
            // later.
            TSingleton<OurCampMgr>.S.AddFoodValue(50);
        }

        private void OnCloseBtnClick()
        {
            HideSelfWithAnim();
            // The base reward is paid on a plain close. The ad path pays double instead and does
            // not add this amount as well. A reward of 1000 gives 1000 here and 2000 through the
            // ad.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_RewardMoney);
            TMonoSingleton<EffectControl>.S.PlayMoneyFloatEffect(20, transform, 1);
            TSingleton<SoundMgr>.S.Reset();
        }
        private void OnAdBtnClick()
        {
            // Without a ready ad, the click does nothing.
            if (TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                TSingleton<ADShowControl>.S.ShowIncentiveAD(MyADShowCallBack, "OccupyOverAD");
            }
        }



        private void MyADShowCallBack()
        {
            var cashValue = m_RewardMoney*2;
            TSingleton<AdEffectHandleMgr>.S.Handle(AdType.InstantCoin,cashValue);
            HideSelfWithAnim();

            TSingleton<SoundMgr>.S.Reset();
        }

        private void SetParticleOrlder()
        {
            // Orders stack from 10 above the panel's canvas. With a canvas order of 100, the
            // background particles get 111, the building image 112 and the title particles 113, so
            // the building draws over the shine and under the title.
            var tOrder = transform.GetComponent<Canvas>().sortingOrder + 10;
            m_ShinnyBackGroundParticle.GetComponent<Renderer>().sortingOrder = ++tOrder;
            // Index 1 is the first system below the root, since GetComponentsInChildren also
            // returns the object's own system first.
            m_ShinnyBackGroundParticle.GetComponentsInChildren<ParticleSystem>()[1].GetComponent<Renderer>().sortingOrder = tOrder;
            m_UnlockBuidlingImg.GetComponent<Canvas>().sortingOrder = ++tOrder;
            m_TitleParticle.GetComponent<Renderer>().sortingOrder = ++tOrder;
            m_TitleParticle.GetComponentsInChildren<ParticleSystem>()[1].GetComponent<Renderer>().sortingOrder = tOrder;

        }
    }
}
