/*
 * Drives one soldier card in the main panel's upgrade list. InitMyItem binds the card to a soldier
 * data wrapper. After that, UpdateMyUI runs ReloadData, CheckMyState and UpdateText in that order
 * whenever a direct call or the soldier-upgrade event asks for a refresh. CheckMyState maps the
 * soldier's lock type and max-level flag to a display state, and StateChangeUpdate restyles the
 * card and picks the button's action only when that state changes. Coin events re-run
 * OnMoneyRefresh, so an upgradable card's button greys out while the price is out of reach.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MainPanelUpgradeItem : MonoBehaviour
    {
        [SerializeField]
        private Text m_levelText;
        [SerializeField]
        private Text m_NameText;
        [SerializeField]
        private Text m_DescriptionText;

        [SerializeField]
        private Text m_UpgradeBtnText;

        [SerializeField]
        private Image m_MainIcon;
        [SerializeField]
        private Image m_StarFillImg;

        [SerializeField]
        private Image m_UpgradeMoneyImg;

        [SerializeField]
        private Image m_UpgradeImgBG;

        [SerializeField]
        private Button m_UpgradeBtn;
        [SerializeField]
        private CanvasRenderer[] m_Stars;

        [SerializeField]
        private OptionalGuide m_OptionGuide;

        [SerializeField]
        private Image m_UpgradeLockImgBG;

        [SerializeField]
        private Image m_UpgradeLockImg;

        [SerializeField]
        private Text m_UpgradeLockText;

        /// <summary>
        /// Cached star count. -1 never equals a real count, so the first UpdateMyStar call always
        /// applies the star objects.
        /// </summary>
        private int m_StarCount = -1;

        private string m_IconResName = "";
        private string m_DescriptionStr = "";
        private string m_levelTextStr;
        private string m_NameTextStr;
        private string m_btnTextStr = "";

        /// <summary>
        /// None is only the reset value set by InitMyItem. CheckMyState never yields it, so the
        /// first refresh after init always counts as a state change.
        /// </summary>
        private enum UpgradeItemState
        {
            None = 0,
            Lock,
            Unlock,
            Using,
            Max,
        }

        /// <summary>
        /// Price of the next level. It is reloaded on every ReloadData and shown on the button only
        /// in the Using state.
        /// </summary>
        private double m_UpPrice;
        /// <summary>
        /// Action run by the single button click handler. StateChangeUpdate sets it per state and
        /// leaves it null for Max, so a click then does nothing.
        /// </summary>
        private Action m_UpBtnCallBackAction;

        OurSoldierDataWrapper m_SoldierInfo;

        private SoldierType m_SoldierType;

        private SoldierLockType m_LockType;

        private int m_id;

        private UpgradeItemState m_UpgradeState;

        /// <summary>
        /// Allocated per card in InitMyItem; every sprite lookup for this card goes through it.
        /// </summary>
        private ResLoader m_Loader;

        /// <summary>
        /// Sets the card up for the soldier at list index ItemId. UpgradeItemCtrl calls it right
        /// after instantiating and parenting the prefab.
        /// </summary>
        public void InitMyItem(int ItemId, OurSoldierDataWrapper ourSoldierDataWrapper)
        {
            // Resetting to None forces the UpdateMyUI call below through StateChangeUpdate, even
            // if the card held a state before.
            m_UpgradeState = UpgradeItemState.None;
            m_id = ItemId;
            m_SoldierInfo = ourSoldierDataWrapper;
            m_SoldierType = ourSoldierDataWrapper.GetSoldierType();
            m_LockType = ourSoldierDataWrapper.GetSoldierLockType();
            m_Loader = ResLoader.Allocate("MainUpgradeItem");
            m_UpPrice = 0;

            // Maps the level onto a ten-step cycle, so the fill starts over every ten levels.
            // Level 23 gives 3 and a fill of 0.3; level 20 gives 10 and a full bar rather than an
            // empty one.
            var level = m_SoldierInfo.GetLevel() % 10 == 0 ? 10 : m_SoldierInfo.GetLevel() % 10;

            // The fill runs 0.1 to 1.0.
            m_StarFillImg.fillAmount = level / 10f;

            // Key 0 with no parameters passes the soldier filter in UpdateMyUI, so this always
            // reloads the data and restyles the card.
            UpdateMyUI(0);
            // Scale and anchored position are reset because the card was just placed under the
            // scroll content by UpgradeItemCtrl.
            transform.localScale = Vector3.one;
            transform.rectTransform().anchoredPosition3D = new Vector3(0,0,0);
            m_IconResName = m_SoldierInfo.GetIconName();

            m_MainIcon.sprite = UIMgrExtend.S.FindSprite(m_Loader, "SoldiePicResSpritesData", m_IconResName);
            // The lock overlay reuses the soldier's portrait sprite.
            m_UpgradeLockImg.sprite = m_MainIcon.sprite;



            // Lock and Max cards get their stars here, since their state styling and UpdateText do
            // not touch them. The cached count makes a repeat call a no-op.
            UpdateMyStar();
        }
        private void OnEnable()
        {
            // Handlers exist only while the card is enabled, and OnDisable removes them, so
            // enabling again does not stack duplicates. The upgrade event runs a full refresh; the
            // coin event only rechecks affordability.
            m_UpgradeBtn.onClick.AddListener(OnUpgradeBtnClick);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnSoldierUpgradeRefresh,UpdateMyUI);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnAddCoinNum,OnMoneyRefresh);
        }

        private void OnDisable()
        {
            // RemoveAllListeners clears every click handler on the button, not just the one added
            // in OnEnable.
            m_UpgradeBtn.onClick.RemoveAllListeners();
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnSoldierUpgradeRefresh,UpdateMyUI);
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnAddCoinNum,OnMoneyRefresh);
        }

        private void ReloadData()
        {
            if (m_SoldierInfo == null)
            {
                return;
            }
            // The level-up event comes before the wrapper recomputes, so recompute here.
            m_SoldierInfo.Refresh();
            // Level 7 shows "LV7". At or above the wrapper's max level, the localized max label
            // replaces it.
            m_levelTextStr = string.Format("LV{0}", m_SoldierInfo.GetLevel());

            if (m_SoldierInfo.GetLevel() >= m_SoldierInfo.GetMaxLevel())
            {
                m_levelTextStr = TDLanguageTable.Get("UI_Common_Max");
            }
            m_NameTextStr = m_SoldierInfo.GetSoldierName();
            m_UpPrice = m_SoldierInfo.GetUpgradeCost();

            // The description line is the soldier's HP in short number form.
            m_DescriptionStr = StringHelper.MinifyFormat(m_SoldierInfo.GetHP());
        }

        private void UpdateMyUI(int key, params object[] param)
        {
            // Events may pass a SoldierType as the first parameter, and a refresh meant for
            // another soldier is ignored. Calls with no parameters refresh every card that
            // receives them.
            if (param.Length != 0 && m_SoldierInfo.GetSoldierType() != (SoldierType)param[0])
            {
                return;
            }

            // Order matters. The state is checked on fresh data, and UpdateText runs last, so the
            // strings StateChangeUpdate may overwrite, such as the max labels, are the ones
            // written to the texts.
            ReloadData();
            CheckMyState();
            UpdateText();
        }

        private void UpdateText()
        {
            // Only an upgradable card needs work on each refresh: the price changes after every
            // level, affordability may flip, and the stars and fill follow the new level. Other
            // states keep the button text StateChangeUpdate chose.
            if (m_UpgradeState == UpgradeItemState.Using)
            {
                m_btnTextStr = StringHelper.MinifyFormat(m_UpPrice);
                // Key 0 only reuses the coin handler, to enable or grey the button against the
                // current balance.
                OnMoneyRefresh(0);
                UpdateMyStar();



                var level = m_SoldierInfo.GetLevel() % 10 == 0 ? 10 : m_SoldierInfo.GetLevel() % 10;

                m_StarFillImg.fillAmount = level / 10f;


            }

            m_levelText.text = m_levelTextStr;
            m_NameText.text = m_NameTextStr;
            m_DescriptionText.text = m_DescriptionStr;
            m_UpgradeBtnText.text = m_btnTextStr;
        }

        private void OnMoneyRefresh(int key, params object[] param)
        {
            // Only a Using card has a price to compare. Locked, unlocked and max cards keep the
            // button state their styling set.
            if (m_UpgradeState == UpgradeItemState.Using)
            {
                // With a price of 1200 and 1000 coins, the button is disabled. Once the balance
                // reaches exactly 1200 it is enabled again, because the test is strictly
                // greater-than.
                if (m_UpPrice > TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum())
                {
                    SetButton(m_UpgradeBtn, false);
                }
                else
                {
                    // The guide is started on every refresh that finds the price affordable, not
                    // only the first.
                    SetButton(m_UpgradeBtn, true);
                    //检查升级按钮引导
                    m_OptionGuide.StartGuide("Guide7",m_UpgradeBtn);
                }
            }
        }

        /// <summary>
        /// Remembers which sprite SetButton last applied, so a sprite lookup happens only when the
        /// enabled state flips. It starts true, so a first disable loads the grey sprite but a
        /// first enable loads nothing.
        /// </summary>
        private bool LastButtonState = true;
        private void SetButton( Button button,bool isenable)
        {
            // Disabling the Button component, not its GameObject, keeps the card visible but stops
            // clicks.
            button.enabled = isenable;

            // The direct sprite writes in StateChangeUpdate skip this cache. They follow a
            // SetButton(true) call, so the cached value is already true when they happen.
            if (LastButtonState != isenable)
            {
                if(isenable)
                {
                    button.image.sprite = UIMgrExtend.S.FindSprite(m_Loader,"MainGamePanelSpritesData","UpgradeBtnGreen");
                }
                else
                {
                    button.image.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeBtnGrey");
                }

                LastButtonState = isenable;
            }
        }

        /// <summary>
        /// Restyles the card for the newly chosen state. Shared elements are reset first (no
        /// action, centred text pivot, hidden coin icon and lock overlay, normal fill sprite), so
        /// each case turns on only what it needs.
        /// </summary>
        private void StateChangeUpdate()
        {

            m_UpBtnCallBackAction = null;
            m_UpgradeBtnText.rectTransform().pivot = new Vector2(0.5f,0.5f);
            m_UpgradeMoneyImg.gameObject.SetActive(false);
            m_UpgradeLockImgBG.gameObject.SetActive(false);
            m_StarFillImg.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeItemFill");

            switch (m_UpgradeState)
            {
                case UpgradeItemState.Lock:
                    {
                        // The true-then-false pair leaves the button disabled with the grey
                        // sprite, whatever LastButtonState held before. The unlock action is
                        // stored, but it cannot be clicked while the button is disabled.
                        SetButton(m_UpgradeBtn, true);
                        m_btnTextStr = TDLanguageTable.Get("UI_Common_Unlock");
                        m_UpBtnCallBackAction = UnlockSoldier;
                        SetButton(m_UpgradeBtn, false);

                        m_UpgradeLockImgBG.gameObject.SetActive(true);
                        // The lock text puts the name of the building to occupy into the localized
                        // template.
                        m_UpgradeLockText.text = string.Format(TDLanguageTable.Get("Need Occupy"), m_SoldierInfo.GetUnlockBuildingName());


                        break;
                    }

                case UpgradeItemState.Unlock:
                    {
                        SetButton(m_UpgradeBtn, true);
                        m_UpgradeBtn.image.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeBtnBlue");

                        m_btnTextStr = TDLanguageTable.Get("UI_Common_Use");
                        m_UpBtnCallBackAction = EquipSolider;
                        UpdateMyStar();
                        // Each clickable state sets its own click sound on the UIButton component.
                        m_UpgradeBtn.GetComponent<UIButton>().m_SoundType = SoundType.Sound_UseSoldier;
                        m_UpgradeImgBG.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeItemBGBlue");

                        break;
                    }
                case UpgradeItemState.Using:
                    {
                        SetButton(m_UpgradeBtn, true);
                        m_UpgradeBtn.image.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeBtnGreen");

                        // UpdateText also rewrites this price text on every refresh while the card
                        // stays in this state.
                        m_btnTextStr = StringHelper.MinifyFormat(m_UpPrice);
                        m_UpBtnCallBackAction = UpgradeLevel;
                        m_UpgradeMoneyImg.gameObject.SetActive(true);
                        // The text pivot moves left of centre while the coin icon shows. The
                        // position reset after the switch then puts the text at x 0 for that
                        // pivot.
                        m_UpgradeBtnText.rectTransform().pivot = new Vector2(0.3f, 0.5f);
                        UpdateMyStar();
                        m_UpgradeBtn.GetComponent<UIButton>().m_SoundType = SoundType.Sound_UpgradeSolider;
                        m_UpgradeImgBG.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeItemBG");

                        break;
                    }
                case UpgradeItemState.Max:
                    {
                        // Max overrides both labels with the max text and shows a full bar with
                        // its own fill sprite. The disabled button can no longer upgrade.
                        m_levelTextStr = TDLanguageTable.Get("UI_Common_Max");
                        m_btnTextStr = TDLanguageTable.Get("UI_Common_Max");
                        SetButton(m_UpgradeBtn, false);
                        m_UpBtnCallBackAction = null;
                        m_StarFillImg.fillAmount = 1;
                        m_StarFillImg.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeItemFillMax");
                        m_UpgradeImgBG.sprite = UIMgrExtend.S.FindSprite(m_Loader, "MainGamePanelSpritesData", "UpgradeItemBG");

                        break;
                    }
            }
            // A pivot change moves the text, so x is set back to 0 for the pivot just chosen while
            // y is kept.
            m_UpgradeBtnText.rectTransform().anchoredPosition = new Vector2(0, m_UpgradeBtnText.rectTransform().anchoredPosition.y);
        }

        private void CheckMyState()
        {
            // Lock is the fallback for any lock type not listed below.
            UpgradeItemState tstate = UpgradeItemState.Lock;
            m_LockType = m_SoldierInfo.GetSoldierLockType();
            switch (m_LockType)
            {
                case SoldierLockType.Lock:
                {
                    tstate = UpgradeItemState.Lock;
                    break;
                }
                case SoldierLockType.Unlock:
                {
                    tstate = UpgradeItemState.Unlock;
                    break;
                }
                case SoldierLockType.Using:
                {
                    tstate = UpgradeItemState.Using;
                    // A soldier in use at max level gets Max instead of Using.
                    if (m_SoldierInfo.IsMaxLevel())
                    {
                        tstate = UpgradeItemState.Max;
                    }
                    break;
                }
            }
            // Restyling runs only on a change; the work done on every refresh happens in
            // UpdateText.
            if (m_UpgradeState != tstate)
            {
                m_UpgradeState = tstate;
                StateChangeUpdate();
            }
        }

        private void UpdateMyStar()
        {
            // With five star slots, a count of 3 shows slots 0 to 2 and hides 3 and 4. A count
            // above the slot count logs an error and leaves the stars as they were. That count is
            // still cached, so the same count is not tried again.
            var starCount = m_SoldierInfo.GetStarLevel();
            if (m_StarCount == starCount)
            {
                return;
            }

            m_StarCount = starCount;
            if (m_StarCount <= m_Stars.Length)
            {
                for (var i = 0; i < m_StarCount; ++i)
                {
                    m_Stars[i].gameObject.SetActive(true);
                }

                if (m_Stars.Length - m_StarCount > 0)
                {
                    for (var i = m_StarCount; i < m_Stars.Length; ++i)
                    {
                        m_Stars[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                Log.e("星数大于预设");
            }

        }

        private void OnUpgradeBtnClick()
        {
            // The button has one listener. What a click does depends on the action the current
            // state stored.
            m_UpBtnCallBackAction?.Invoke();
        }

        private void UnlockSoldier()
        {

        }

        private void UpgradeLevel()
        {
            // Coins are checked again at click time because the balance may have dropped since the
            // button was enabled; the effect plays either way. The price is paid before the level
            // rises, since the level-up reloads m_UpPrice with the next level's price.
            if (m_UpPrice <= TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum())
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(-m_UpPrice);
                m_SoldierInfo.AddLevel(1);
            }

            TMonoSingleton<EffectControl>.S.PlayUIMoneyEffect(m_UpgradeBtn.transform);
        }
        private void EquipSolider()
        {
            // Equipping goes through the soldier manager. The analytics event records the soldier
            // type as its integer value in text.
            TSingleton<OurSoldierDataMgr>.S.EquipSoldier(m_SoldierInfo);

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("SoldierUse",((int)m_SoldierInfo.GetSoldierType()).ToString());
        }

    }

}
