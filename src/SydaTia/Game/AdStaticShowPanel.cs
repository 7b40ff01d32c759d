/*
 * Offers a rewarded ad for a lasting effect and shows how long that effect has left. OnPanelOpen
 * reads the AdType and optional parameter, fills the texts and image through DealAdByADType, and
 * draws the remaining time at once. While the panel is open, each OnTimeRefresh event redraws the
 * time through UpdateMyUI. A successful ad applies the chosen AdEffectHandleMgr effect and hides
 * the panel. The close button hides it and adds 5 to the placement time, and OnPanelHideComplete
 * then closes the panel.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class AdStaticShowPanel : AbstractAnimPanel
	{
		[SerializeField] private Text m_AdTitleNameText = default;

		[SerializeField] private Text m_AdDescriptionText = default;

		[SerializeField] private Text m_AdBtnText = default;
		[SerializeField] private Text m_AdLeftTimeText = default;

		[SerializeField] private Image m_AdImg = default;

		[SerializeField] private Transform m_FillSliderBG;

		[SerializeField] private Slider m_FillSlider;

		[SerializeField] private Button m_CloseBtn;

		[SerializeField] private Button m_ADBtn;

		private AdType m_AdType = default;
		private object m_Param = default;

		private string m_TitleName = string.Empty;
		private string m_Description = string.Empty;
		private string m_PictureResName = string.Empty;

		private string m_ADButtonName = string.Empty;

		private Action m_ClickCalLBack;
		private TDAdTypesList m_TDAdType;

		private bool IsNeedTime;
		/// <summary>
		/// Never set from args in this panel, so closing adds time to placement 1.
		/// </summary>
		private int m_PlaceId = 1;
		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_ADBtn.onClick.AddListener(OnAdBtnClick);
			m_CloseBtn.onClick.AddListener(OnCloseBtnClick);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);

			// The args order is [0] AdType, [1] parameter; there is no placement id argument.
			m_Param = "";
			if (args.Length > 0)
			{
				m_AdType = (AdType)args[0];
				m_TDAdType = TDAdTypesListTable.GetData(m_AdType.ToString());
				m_TitleName = TDLanguageTable.Get(m_TDAdType.adShowName);
				m_PictureResName = m_TDAdType.adPictureRes;
				m_ADButtonName = TDLanguageTable.Get(m_TDAdType.adButtonName);
			}
			if (args.Length > 1)
			{
				m_Param = args[1];
			}
			TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AdSceneOpen(m_AdType.ToString());

			m_Description = TDLanguageTable.Get(m_TDAdType.adDescription);
			DealAdByADType();

			// Fills the time text and bar at open instead of waiting for the first OnTimeRefresh
			// event.
			UpdateMyUI(0);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			TSingleton<EventSystem>.S.Register(EventID.OnTimeRefresh, UpdateMyUI);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
		}

		protected override void OnClose()
		{
			base.OnClose();
			// Pairs with the registration in OnOpen, so a closed panel no longer updates on
			// refresh events.
			TSingleton<EventSystem>.S.UnRegister(EventID.OnTimeRefresh, UpdateMyUI);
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

		private void UpdateMyUI(int key, params object[] param)
		{
			// The cast requires the handler for this AdType to be a PersistentlyAdEffectHandler.
			// The left time is truncated to an int for the text, while the slider gets the
			// unrounded value.
			float leftTime = ((PersistentlyAdEffectHandler)TSingleton<AdEffectHandleMgr>.S.GetAdHandler(m_AdType)).GetLeftTime();
			m_AdLeftTimeText.text = StringHelper.FormatTime((int)leftTime);
			UpdateSlider(leftTime);
		}
		private void UpdateSlider(float leftTime)
		{
			// The bar is full at AD_MAX_TIME (10800) left. For example, 5400 gives 0.5. Larger values give a
			// rate above 1, which the Slider clamps to its range.
			float rate = leftTime / Define.AD_MAX_TIME;
			m_FillSlider.value = rate;
		}

		//点击关闭
		private void OnCloseBtnClick()
		{
			HideSelfWithAnim();
			TSingleton<AdTimeControl>.S.AddPositionTime(m_PlaceId, 5);
		}

		private void DealAdByADType()
		{
			switch (m_AdType)
			{
				// Only these two types get a reward callback here.
				case AdType.AutoDoubleSummon:
					m_ClickCalLBack = OnAutoDoubleSummonCall;
					break;
				case AdType.DoubleIncome:
					m_ClickCalLBack = OnDoubleInComeCall;
					break;
				default:
					break;
			}
			m_AdTitleNameText.text = m_TitleName.ToUpper();

			m_AdDescriptionText.text = m_Description;
			m_AdImg.sprite = FindSprite(m_PictureResName);
			m_AdImg.SetNativeSize();
			m_AdBtnText.text = m_ADButtonName;
		}

		private void OnAdBtnClick()
		{
			if (TSingleton<ADShowControl>.S.IsADRewardReady())
			{
				TSingleton<ADShowControl>.S.ShowIncentiveAD(AdSuccessCallBack, "AdDynamicShowPanel_" + m_AdType.ToString(), null, "Reward0");
				TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AdShow(m_AdType.ToString());
			}
			else
			{
				TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("No Ad"));
			}
		}

		private void AdSuccessCallBack()
		{
			// Unlike the dynamic panel, success changes no placement time; it only applies the
			// effect and hides the panel.
			m_ClickCalLBack?.Invoke();
			HideSelfWithAnim();
		}

		private void OnDoubleInComeCall()
		{
			TSingleton<AdEffectHandleMgr>.S.Handle(AdType.DoubleIncome);
		}

		private void OnAutoDoubleSummonCall()
		{
			TSingleton<AdEffectHandleMgr>.S.Handle(AdType.AutoDoubleSummon);
		}
	}
}
