/*
 * Drives the main in-game HUD. It redraws coins, food and the summon button, stage progress and
 * ad-effect timers from the singleton game managers whenever one of its subscribed events fires.
 * OnUIInit wires the buttons and registers seven events with a single HandleEvent dispatcher, and
 * BeforDestroy unregisters the same seven. OnPanelOpen does a full pull through UpdateMyUI, which
 * also fetches the ad-effect handlers that the per-tick timer code reads. Update polls the food
 * countdown every frame, while the timed ad buttons expand and collapse on state changes tracked
 * by two flags. In cheat mode several buttons are rerouted to debug actions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
    /// <summary>
    /// Overrides the AbstractAnimPanel lifecycle hooks: init, open, show and hide completion, and
    /// the pre-destroy cleanup.
    /// </summary>
    public class MainGamePanel : AbstractAnimPanel
    {
        #region UIComponent
        [SerializeField]
        private UpgradeItemCtrl m_UpgradeItemCtrl;
        [SerializeField]
        private Button m_SummonBtn;
        [SerializeField]
        private Text m_SummonText;
        [SerializeField]
        private Text m_SummonBtnNameText;
        [SerializeField]
        private Text m_MoneyText;
        [SerializeField]
        private Text m_MoneyEarnText;
        [SerializeField]
        private Image m_MainOccupyProgressImg;
        [SerializeField]
        private Image m_MainShinnyImg;
        [SerializeField]
        private Image m_MoneyImg;
        /// <summary>
        /// This button, the checkpoint button and m_CheatBtn get listeners only when
        /// GameplayMgr.isCheatingMode is set in OnUIInit, and do nothing otherwise.
        /// </summary>
        [SerializeField]
        private Button m_MoneyBtn;//临时
        [SerializeField]
        private Button m_CheckPoint;//临时
        [SerializeField]
        private Transform m_CurrentProgressSliderBG;
        [SerializeField]
        private Slider m_CurrentProgressSlider;
        [SerializeField]
        private Text m_CurrentProgressText;

        /// <summary>
        /// CheckPopAd addresses fixed slots 0 to 4, one per pop-up ad type, so the array needs at
        /// least five entries in the inspector.
        /// </summary>
        [SerializeField]
        private AdPopItem[] m_PopItem;

        [SerializeField]
        private Image m_FoodCounDownFill;
        [SerializeField]
        private Image m_FoodCounDownFillBG;

        [SerializeField]
        private Image m_FoodPercentFill;
        [SerializeField]
        private Image m_SummonFillBG;

        [SerializeField]
        private Button m_SettingBtn;
        [SerializeField]
        //左
        private Button m_DoubleIncomeAdBtn;
        [SerializeField]
        private Image m_DoubleIncomeAdCountImg;
        [SerializeField]
        private Image m_DoubleIncomeAdAnimeImg;
        [SerializeField]
        private Image m_DoubleIncomeFlashImg;
        [SerializeField]
        private Text m_DoubleIncomeAdCountText;

        //右
        [SerializeField]
        private Button m_DoubleSummonAdBtn;
        [SerializeField]
        private Image m_DoubleSummonAdCountImg;
        [SerializeField]
        private Image m_DoubleSummonAdAnimeImg;
        [SerializeField]
        private Image m_DoubleSummonFlashImg;
        [SerializeField]
        private Text m_DoubleSummonAdCountText;

        [SerializeField]
        private Image m_AdShowTimePowerUpImg;
        [SerializeField]
        private Text m_AdShowTimePowerUpText;

        [SerializeField]
        private Image m_AdShowTimeDoubleSummonImg;
        [SerializeField]
        private Text m_AdShowTimeDoubleSummonText;

        [SerializeField]
        private OptionalGuide m_OptionGuide;
        [SerializeField]
        private OptionalGuide m_PopAdOptionGuide;

        [SerializeField]
        private Button m_CheatBtn;
        #endregion

        private AdType m_Adtype;
        private Vector3 m_CurrentSliderStartPosition;
        private Vector3 m_SummonBtnPosition;

        /// <summary>
        /// Fill amounts for the overall progress image, indexed by period minus one: period 3 gives
        /// index 2, so 0.485. m_ShinnyPosition is read with the same index, so both arrays must
        /// keep the same length (six here).
        /// </summary>
        private float[] m_MainFillprogress = { 0.17f, 0.329f, 0.485f, 0.644f, 0.795f, 1.0f };
        private Vector2[] m_ShinnyPosition = { new Vector2(-157f,18f) , new Vector2(-98f, 18f) , new Vector2(-42f, 18f), new Vector2(14f, 18f), new Vector2(72f, 18f), new Vector2(144f, -18f) };

        /// <summary>
        /// Mirrors whether the countdown ring's parent object is active, so Update calls SetActive
        /// only on a change rather than every frame.
        /// </summary>
        private bool m_IsfoodCircleActive = false;
        /// <summary>
        /// Starts false, so the first OnFoodRefresh with food above zero applies the full active
        /// styling. The inactive styling is applied only when moving from the active state.
        /// </summary>
        private bool IsSummonBtnGreen;
        /// <summary>
        /// Holds the latest punch tween so the next progress update can kill it before snapping the
        /// slider background back to its rest position.
        /// </summary>
        private Tweener m_Tweener = null;

        private bool m_UIIsShow = true;
        /// <summary>
        /// Next preset in cameraInfoList that the cheat-mode settings button will apply; it wraps
        /// to 0 after the last entry.
        /// </summary>
        private int m_CameraViewIndex = 0;
        public List<CameraViewInfo> cameraInfoList;

        /// <summary>
        /// These four handlers are set in InitAdEffecthandler during OnPanelOpen. OnTimeRefresh and
        /// CheckAdGameObject dereference them, so they rely on that having run first.
        /// </summary>
        private PersistentlyAdEffectHandler m_DoubleInCome;
        private PersistentlyAdEffectHandler m_DoubleSummon;
        private PersistentlyAdEffectHandler m_PowerUp;
        private PersistentlyAdEffectHandler m_ClickDoubleSummon;

        /// <summary>
        /// True while the matching ad button is in its expanded state, so each expand or collapse
        /// tween is started once per change rather than on every timer tick.
        /// </summary>
        private bool IsInComeShow = false;
        private bool IsSummonShow = false;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Events are registered here, once per panel instance, and removed in BeforDestroy. A
            // handler added in one place must be removed in the other.
            RegisterEvents();
            m_UpgradeItemCtrl.InitCtrl();
            m_SummonBtn.onClick.AddListener(OnSummonBtnClick);

            m_DoubleIncomeAdBtn.onClick.AddListener(OnDoubleInComeBtnClick);
            m_DoubleSummonAdBtn.onClick.AddListener(OnDoubleSummonBtnClick);
            m_SettingBtn.onClick.AddListener(OnSettingBtnClick);
            // The pop-up ad items stay hidden until CheckPopAd starts one.
            foreach (AdPopItem popItem in m_PopItem)
            {
                popItem.gameObject.SetActive(false);
            }

            if (GameplayMgr.isCheatingMode)
            {
                m_MoneyBtn.onClick.AddListener(OnMoneyBtnClick);
                m_CheckPoint.onClick.AddListener(OnCheckPointerBtnClick);
                m_CheatBtn.onClick.AddListener(OnHideUIBtnClick);
            }

            // Rest positions are cached before any tween moves these transforms, so
            // UpgradeCurrentProgressBar and OnSummonBtnClick can snap them back after a shake.
            m_CurrentSliderStartPosition = m_CurrentProgressSliderBG.transform.localPosition;
            m_SummonBtnPosition = m_SummonBtn.transform.localPosition;
        }

        void OnHideUIBtnClick()
        {
            // Cheat mode only: flips the whole main panel between shown and hidden through
            // UIMgrExtend.
            m_UIIsShow = !m_UIIsShow;
            TSingleton<UIMgrExtend>.S.SetMainPanelShow(m_UIIsShow);
        }

        void OnCheckPointerBtnClick()
        {
            // Cheat mode only: reports the largest possible double as the attack amount to
            // EnemyCampMgr.OnAttacked.
            TSingleton<EnemyCampMgr>.S.OnAttacked(double.MaxValue);
        }
      
        private void OnMoneyBtnClick()
        {
            // Cheat mode only: adds 1e+100 coins to the player data.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(1e+100);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            UpdateMyUI();
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // The panel closes itself once its hide animation has finished, rather than when the
            // hide starts.
            CloseSelfPanel();
        }

        /// <summary>
        /// GetFoodCountDownNow is written straight into fillAmount, so it is used as a 0 to 1
        /// fraction. The ring appears while the countdown is positive and is hidden once food
        /// reaches its maximum. In between, the ring keeps whatever state it last had.
        /// </summary>
        private void Update()
        {
            if (TSingleton<OurCampMgr>.S.GetFoodCountDownNow > 0f)
            {
                m_FoodCounDownFill.fillAmount = TSingleton<OurCampMgr>.S.GetFoodCountDownNow;
                if (!m_IsfoodCircleActive)
                {
                    m_FoodCounDownFill.transform.parent.gameObject.SetActive(true);
                    m_IsfoodCircleActive = true;
                }
            }

            if (m_IsfoodCircleActive && TSingleton<OurCampMgr>.S.GetFoodCurrentValue >= TSingleton<OurCampMgr>.S.GetFoodMaxValue)
            {
                m_FoodCounDownFill.transform.parent.gameObject.SetActive(false);
                m_IsfoodCircleActive = false;
            }
        }

        void RegisterEvents()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnFoodRefresh, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnOccupyProgressRefresh, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnShowPopAdUI, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnOpenOccupyPanelCall, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnSoldierUnlock, HandleEvent);
            TSingleton<EventSystem>.S.Register(EventID.OnTimeRefresh, HandleEvent);
        }

        protected override void BeforDestroy()
        {
            base.BeforDestroy();
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnFoodRefresh, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnOccupyProgressRefresh, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnShowPopAdUI, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnOpenOccupyPanelCall, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnSoldierUnlock, HandleEvent);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnTimeRefresh, HandleEvent);
        }

        /// <summary>
        /// Events that carry a payload act only when param is non-empty. Each cast assumes the
        /// sender put the expected type (TDStage, AdType or TDSoldierList) in the first slot.
        /// </summary>
        private void HandleEvent(int key, params object[] param)
        {
            switch (key)
            {
                case (int)EventID.OnAddCoinNum:
                    RefreshCoinNum();
                    break;
                case (int)EventID.OnFoodRefresh:
                    OnFoodRefresh();
                    break;
                case (int)EventID.OnOccupyProgressRefresh:
                    // The period index is passed as is; UpgradeMainProgressBar converts it to a
                    // zero-based array index.
                    UpgradeMainProgressBar(TSingleton<BattleFieldMgr>.S.GetCurPeriodIndex());
                    UpgradeCurrentProgressBar(TSingleton<EnemyCampMgr>.S.GetOccupiedProgress());
                    
                    if (param.Length != 0)
                    {
                        // The optional guide is checked only when the progress event carries a
                        // stage.
                        CheckOptionGuide((TDStage)param[0]);
                    }
                    break;
                case (int)EventID.OnShowPopAdUI:
                    if (param.Length != 0)
                    {
                        CheckPopAd((AdType)param[0]);
                    }
                    break;
                case (int)EventID.OnOpenOccupyPanelCall:
                    if (param.Length != 0)
                    {
                        OnOccupyOver((TDStage)param[0]);
                    }
                    break;
                case (int)EventID.OnSoldierUnlock:
                    if (param.Length != 0)
                    {
                        OnUnlockNewSoldierOver((TDSoldierList)param[0]);
                    }
                    break;
                case (int)EventID.OnTimeRefresh:
                    OnTimeRefresh();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Has the same parameter shape as an event handler, but the body never reads key or param.
        /// Only OnPanelOpen calls it, with the defaults.
        /// </summary>
        void UpdateMyUI(int key = 0, params object[] param)
        {
            OnFoodRefresh();
            RefreshCoinNum();
            UpgradeMainProgressBar(TSingleton<BattleFieldMgr>.S.GetCurPeriodIndex());
            UpgradeCurrentProgressBar(TSingleton<EnemyCampMgr>.S.GetOccupiedProgress());
            // Fetches the ad handlers here, on each open, so OnTimeRefresh reads the current
            // instances.
            InitAdEffecthandler();

            // Resets the food ring to hidden with zero fill and clears its flag, so Update starts
            // from a known state after opening.
            m_CurrentProgressSlider.transform.parent.gameObject.SetActive(true);
            m_FoodCounDownFill.fillAmount = 0f;
            m_FoodCounDownFill.transform.parent.gameObject.SetActive(false);

            m_IsfoodCircleActive = false;

            m_FoodPercentFill.fillAmount = 1f;
        }

        void OnFoodRefresh()
        {
            // Shows the raw food value on the button, and the bar fill as current over max: 30 of
            // 60 gives 0.5.
            m_SummonText.text = string.Format("{0}", TSingleton<OurCampMgr>.S.GetFoodCurrentValue);
            m_FoodPercentFill.fillAmount = TSingleton<OurCampMgr>.S.GetFoodCurrentValue / TSingleton<OurCampMgr>.S.GetFoodMaxValue;
            // Zero or less counts as out of food, which matches the early return in
            // OnSummonBtnClick. Restyling happens only on a change of IsSummonBtnGreen. It swaps
            // the sprite, the localized label, the button animation (shake when empty, scale when
            // usable) and two background colors.
            if (TSingleton<OurCampMgr>.S.GetFoodCurrentValue <= 0f)
            {
                if (IsSummonBtnGreen)
                {
                    IsSummonBtnGreen = false;
                    m_SummonBtn.image.sprite = FindSprite("SummonBtnGrey");
                    m_SummonBtnNameText.text = TDLanguageTable.Get("NoFood");
                    m_SummonBtn.GetComponent<UIButton>().ChangeBtnAnimeState(ButtonAnimeType.Shake);
                    m_SummonFillBG.color = Helper.String2ColorHex("5F5F5F");
                    m_FoodCounDownFillBG.color= Helper.String2ColorHex("636363");
                }
            }
            else
            {
                if (!IsSummonBtnGreen)
                {
                    IsSummonBtnGreen = true;
                    m_SummonBtn.image.sprite = FindSprite("SummonBtn");
                    m_SummonBtnNameText.text = TDLanguageTable.Get("UI_Common_Click");
                    m_SummonBtn.GetComponent<UIButton>().ChangeBtnAnimeState(ButtonAnimeType.Scale);
                    m_SummonFillBG.color = Helper.String2ColorHex("246C0E");
                    m_FoodCounDownFillBG.color = Helper.String2ColorHex("246C0E");
                }
            }
        }

        void RefreshCoinNum()
        {
            // MinifyFormat shortens large values for display. The income line adds a per-second
            // suffix to the BattleFieldMgr rate.
            m_MoneyText.text = StringHelper.MinifyFormat(TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum());
            m_MoneyEarnText.text = string.Format("{0}/s", StringHelper.MinifyFormat(TSingleton<BattleFieldMgr>.S.GetIncomePerSec()));
        }

        void UpgradeMainProgressBar(int number)
        {
            // number is 1-based. Anything that falls outside the six entries (0, 7 and above, or
            // negatives) returns early and leaves the bar and the shine as they were. Period 1
            // gives fill 0.17 and the first shine position.
            int index = number - 1;
            if (index < 0 || index >= m_MainFillprogress.Length)
            {
                return;
            }

            m_MainOccupyProgressImg.fillAmount = m_MainFillprogress[index];
            m_MainShinnyImg.rectTransform().anchoredPosition3D = m_ShinnyPosition[index];
        }

        void UpgradeCurrentProgressBar(float progress)
        {
            m_CurrentProgressSlider.value = progress;

            if (m_Tweener != null)
            {
                // Kill(false) stops the running tween without completing it, so its OnComplete
                // (the return punch) does not fire for an interrupted shake.
                m_Tweener.Kill(false);
            }
            // Snapping back to the cached start before a new punch keeps repeated updates from
            // leaving the background offset.
            m_CurrentProgressSliderBG.localPosition = m_CurrentSliderStartPosition;
            // Only a positive progress shakes the bar: a 3-unit punch right, then a chained punch
            // left when it completes. A zero progress just sets the value and the label.
            if (progress > 0f)
            {
                m_Tweener = m_CurrentProgressSliderBG.DOPunchPosition(new Vector3(3f, 0f, 0f), 0.1f, 10, 1, false).OnComplete(()=> { 
                    m_CurrentProgressSliderBG.DOPunchPosition(new Vector3(-3f, 0f, 0f), 0.1f, 10, 1, false);
                });

            }

            TDStage tDStage = TSingleton<EnemyCampMgr>.S.GetMyStageNow;

            // The label reads stage, period, then the localized building name: stage 2, period 3
            // gives "2-3 " followed by that name.
            m_CurrentProgressText.text = string.Format("{0}-{1} {2}", tDStage.stageID, tDStage.periodID, TDLanguageTable.Get(tDStage.occupyBuildingName));
        }

        void OnSummonBtnClick()
        {
            // With no food the click only plays the no-food sound, so SummonSoldier is never
            // called with an empty store.
            if(TSingleton<OurCampMgr>.S.GetFoodCurrentValue <= 0f)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(SoundType.Sound_NoFood.ToString());
                return;
            }
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundType.Sound_ClickSummon.ToString());

            TSingleton<OurCampMgr>.S.SummonSoldier();
            TMonoSingleton<EffectControl>.S.PlayUIFoodEffect(m_SummonBtn.transform);

            // After a summon the countdown ring is hidden and its flag cleared. Update shows the
            // ring again once OurCampMgr reports a positive countdown.
            m_FoodCounDownFill.fillAmount = 0f;
            m_FoodCounDownFill.transform.parent.gameObject.SetActive(false);
            m_IsfoodCircleActive = false;
            // Restores the button to the position cached in OnUIInit.
            m_SummonBtn.transform.localPosition = m_SummonBtnPosition;
        }

        void OnSettingBtnClick()
        {
            // In cheat mode this button cycles camera presets instead of opening settings. It
            // applies the current index and then advances, so with three presets the order is 0,
            // 1, 2, 0. A null list makes the click do nothing.
            if (GameplayMgr.isCheatingMode)
            {
                if (cameraInfoList != null)
                {
                    Camera.main.transform.localPosition = cameraInfoList[m_CameraViewIndex].pos;
                    Camera.main.transform.localRotation =  Quaternion.Euler(cameraInfoList[m_CameraViewIndex].rot);
                    Camera.main.fieldOfView = cameraInfoList[m_CameraViewIndex].fieldOfView;

                    m_CameraViewIndex++;
                    if (m_CameraViewIndex >= cameraInfoList.Count)
                    {
                        m_CameraViewIndex = 0;
                    }
                }
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.SettingPanel);
            }
        }

        void CheckPopAd(AdType adType)
        {
            // Each ad type maps to a fixed pop item slot. The extra numbers passed to AdPopStart
            // differ per type; Supply passes the per-second income times 200. adIndex stays 0 for
            // an unmatched type, so the guide below then targets slot 0.
            int adIndex = 0;
            switch (adType)
            {
                case AdType.PowerUp:
                    m_PopItem[0].AdPopStart(adType, TSingleton<AdTimeControl>.S.ShowPopTime, 1);
                    adIndex = 0;
                    break;
                case AdType.SummonGiant:
                    m_PopItem[1].AdPopStart(adType, TSingleton<AdTimeControl>.S.ShowPopTime, 2);
                    adIndex = 1;
                    break;
                case AdType.SummonReinforcements:
                    m_PopItem[2].AdPopStart(adType, TSingleton<AdTimeControl>.S.ShowPopTime, 2, 20);
                    adIndex = 2;
                    break;
                case AdType.Supply:
                    m_PopItem[3].AdPopStart(adType, TSingleton<AdTimeControl>.S.ShowPopTime, 2, TSingleton<BattleFieldMgr>.S.GetIncomePerSec() * 200.0f);
                    adIndex = 3;
                    break;
                case AdType.SummonPowerUp:
                    m_PopItem[4].AdPopStart(adType, TSingleton<AdTimeControl>.S.ShowPopTime, 1);
                    adIndex = 4;
                    break;
                default:
                    break;
            }

            // The guide is offered only when a reward ad is ready. It is hidden 30 seconds later,
            // and only if StartGuide reported that it started.
            if (TSingleton<ADShowControl>.S.IsADRewardReady())
            {
                if (m_PopAdOptionGuide.StartGuide("Guide6", m_PopItem[adIndex].GetComponentInChildren<Button>()))
                {
                    Timer.S.Post2Scale(x => m_PopAdOptionGuide.HideGuide(), 30f);
                }
            }
        }

        void OnOccupyOver(TDStage tDStage)
        {
            // Forwards the stage from the event payload so UIMgrExtend can open the occupy-over
            // panel.
            TSingleton<UIMgrExtend>.S.OpenOccupyOverPanel(tDStage);
        }

        void OnUnlockNewSoldierOver(TDSoldierList tDSoldierList)
        {
            TSingleton<UIMgrExtend>.S.OpenUnlockSoldierPanel(tDSoldierList);
        }

        void CheckOptionGuide(TDStage tDStage)
        {
            // The guide pointing at the double income button is requested only from period 2
            // onward.
            if(tDStage.periodID >= 2)
            {
                m_OptionGuide.StartGuide("Guide5", m_DoubleIncomeAdBtn);
            }
        }

        void InitAdEffecthandler()
        {
            // Each handler is looked up by its ad type and cast with as, so a handler of another
            // class leaves the field null.
            m_DoubleInCome = TSingleton<AdEffectHandleMgr>.S.GetAdHandler(AdType.DoubleIncome) as PersistentlyAdEffectHandler;
            m_DoubleSummon = TSingleton<AdEffectHandleMgr>.S.GetAdHandler(AdType.AutoDoubleSummon) as PersistentlyAdEffectHandler;
            m_PowerUp = TSingleton<AdEffectHandleMgr>.S.GetAdHandler(AdType.PowerUp) as PersistentlyAdEffectHandler;
            m_ClickDoubleSummon = TSingleton<AdEffectHandleMgr>.S.GetAdHandler(AdType.SummonPowerUp) as PersistentlyAdEffectHandler;
        }

        void OnTimeRefresh()
        {
            // Both persistent ad buttons show their remaining time on every time event, whether or
            // not they are expanded.
            m_DoubleIncomeAdCountText.text = StringHelper.FormatTime(m_DoubleInCome.GetLeftTime());
            m_DoubleSummonAdCountText.text = StringHelper.FormatTime(m_DoubleSummon.GetLeftTime());

            CheckAdGameObject();
        }

        void CheckAdGameObject()
        {
            // The small timer badges for power-up and click double summon follow GetIsShowAd
            // directly. Their text updates only while they are visible.
            if (m_PowerUp.GetIsShowAd)
            {
                m_AdShowTimePowerUpImg.gameObject.SetActive(true);
                m_AdShowTimePowerUpText.text = StringHelper.FormatTime(m_PowerUp.GetLeftTime());
            }
            else
            {
                m_AdShowTimePowerUpImg.gameObject.SetActive(false);
            }

            if (m_ClickDoubleSummon.GetIsShowAd)
            {
                m_AdShowTimeDoubleSummonImg.gameObject.SetActive(true);
                m_AdShowTimeDoubleSummonText.text = StringHelper.FormatTime(m_ClickDoubleSummon.GetLeftTime());
            }
            else
            {
                m_AdShowTimeDoubleSummonImg.gameObject.SetActive(false);
            }

            // An ad button expands to width 180 when its time left turns positive and collapses to
            // 72 when it reaches zero, keeping the current height. The flag flips as soon as the
            // tween starts, not when it ends, so the next tick does not start it again.
            if (!IsInComeShow && m_DoubleInCome.GetLeftTime() > 0)
            {
                float height = m_DoubleIncomeAdBtn.rectTransform().sizeDelta.y;

                m_DoubleIncomeAdAnimeImg.gameObject.SetActive(true);
                m_DoubleIncomeAdBtn.rectTransform().DOSizeDelta(new Vector2(180f, height), 0.3f).OnComplete(() =>
                {
                    // The countdown image appears and the flash hides only after the widening
                    // finishes, so the text is not shown in a half-sized button.
                    m_DoubleIncomeAdCountImg.gameObject.SetActive(true);
                    m_DoubleIncomeFlashImg.gameObject.SetActive(false);
                });

                IsInComeShow = true;
            }
            else if (m_DoubleInCome.GetLeftTime() <= 0 && IsInComeShow)
            {
                float height = m_DoubleIncomeAdBtn.rectTransform().sizeDelta.y;

                // On collapse the order reverses: the countdown hides and the flash shows at once,
                // and the animated image is turned off after the shrink completes.
                m_DoubleIncomeAdCountImg.gameObject.SetActive(false);
                m_DoubleIncomeFlashImg.gameObject.SetActive(true);
                m_DoubleIncomeAdBtn.rectTransform().DOSizeDelta(new Vector2(72f, height), 0.3f).OnComplete(() =>
                {
                    m_DoubleIncomeAdAnimeImg.gameObject.SetActive(false);
                });

                IsInComeShow = false;
            }



            // Same expand and collapse rule as the double income button, driven by the auto double
            // summon handler and IsSummonShow.
            if (!IsSummonShow && m_DoubleSummon.GetLeftTime() > 0)
            {
                float height = m_DoubleSummonAdBtn.rectTransform().sizeDelta.y;

                m_DoubleSummonAdAnimeImg.gameObject.SetActive(true);
                m_DoubleSummonAdBtn.rectTransform().DOSizeDelta(new Vector2(180f, height),0.3f).OnComplete(()=> { 
                    m_DoubleSummonAdCountImg.gameObject.SetActive(true);
                    m_DoubleSummonFlashImg.gameObject.SetActive(false);
                });

                IsSummonShow = true;
            }
            else if(m_DoubleSummon.GetLeftTime() <= 0 && IsSummonShow)
            {
                float height = m_DoubleSummonAdBtn.rectTransform().sizeDelta.y;

                m_DoubleSummonAdCountImg.gameObject.SetActive(false);
                m_DoubleSummonFlashImg.gameObject.SetActive(true);
                m_DoubleSummonAdBtn.rectTransform().DOSizeDelta(new Vector2(72f, height), 0.3f).OnComplete(() => {
                    m_DoubleSummonAdAnimeImg.gameObject.SetActive(false);
                });

                IsSummonShow = false;
            }


        }

        void OnDoubleInComeBtnClick()
        {
            if (GameplayMgr.isCheatingMode)
            {
                // In cheat mode this button spawns a giant soldier on the player's side instead of
                // opening the ad panel.
                TSingleton<SoldierMgr>.S.StartSpawnSoldiers(SoldierType.GiantMan, SoldierCampType.Ours);
                return;
            }

            TSingleton<UIMgrExtend>.S.OpenAdStaticShowPanel(AdType.DoubleIncome);
        }

        void OnDoubleSummonBtnClick()
        {
            // Has no cheat branch; it always opens the static ad panel for auto double summon.
            TSingleton<UIMgrExtend>.S.OpenAdStaticShowPanel(AdType.AutoDoubleSummon);
        }

        /// <summary>
        /// Gives code outside the panel read-only access to the coin icon image.
        /// </summary>
        public Image MoneyImage
        {
            get { return m_MoneyImg; }
        }
    }
}
