/*
 * Shows a rewarded-ad offer for one AdType and grants its reward when the ad succeeds. OnPanelOpen
 * reads the type, placement id and an optional parameter and loads the type's row from
 * TDAdTypesListTable. DealAdByADType then picks the reward callback and fills the texts and image.
 * OnAdBtnClick plays the ad: success runs that callback and lowers the placement's time by 5,
 * while a failed ad or the close button raises it by 5. Every exit hides the panel with animation,
 * and OnPanelHideComplete then closes it.
 */
using System;
using System.Collections;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class AdDynamicShowPanel : AbstractAnimPanel
	{
		[SerializeField] private Text m_AdTitleNameText = default;

		[SerializeField] private Text m_AdDescriptionText = default;

		[SerializeField] private Text m_AdBtnText = default;

		[SerializeField] private Image m_AdImg = default;

		[SerializeField] private Image m_BG1;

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

		/// <summary>
		/// Kept across openings: when args has no second element, the id from the previous opening
		/// is used, or 1 on the first opening.
		/// </summary>
		private bool IsNeedTime;
		private int m_PlaceId=1;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_ADBtn.onClick.AddListener(OnAdBtnClick);
			m_CloseBtn.onClick.AddListener(OnCloseBtnClick);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);

			// Reset on every opening so a parameter from an earlier offer is not reused. The args
			// order is [0] AdType, [1] placement id as a boxed int, [2] reward parameter.
			m_Param = "";
			if (args.Length>0)
			{
				m_AdType = (AdType)args[0];
				m_TDAdType = TDAdTypesListTable.GetData(m_AdType.ToString());
				m_TitleName = TDLanguageTable.Get(m_TDAdType.adShowName);
				m_PictureResName = m_TDAdType.adPictureRes;
				m_ADButtonName = TDLanguageTable.Get(m_TDAdType.adButtonName);
			}
			if (args.Length>1)
			{
				m_PlaceId = (int)args[1];
			}
			if (args.Length > 2)
			{
				m_Param = args[2];
			}
			
			TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AdSceneOpen(m_AdType.ToString());
			// Set here for every type; DealAdByADType overwrites it with a formatted version for
			// SummonReinforcements and Supply before it is shown.
			m_Description = TDLanguageTable.Get(m_TDAdType.adDescription);
			DealAdByADType();
		}

		protected override void OnOpen()
		{
			base.OnOpen();

			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
		}

		protected override void OnClose()
		{
			base.OnClose();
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
		}
		
		//点击关闭
		private void OnCloseBtnClick()
		{
			HideSelfWithAnim();
			// Closing without watching adds 5 to this placement's time through AdTimeControl, the
			// same amount as a failed ad.
			TSingleton<AdTimeControl>.S.AddPositionTime(m_PlaceId, 5);
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("DynamicAdCancel", m_AdType.ToString());
		}

		private void DealAdByADType()
		{
			switch (m_AdType)
			{
				case AdType.PowerUp:
					m_ClickCalLBack = OnPowerUpCallBack;
					break;
				case AdType.SummonGiant:
					m_ClickCalLBack = OnSummonGiantCallBack;
					break;
				case AdType.SummonReinforcements:
					m_ClickCalLBack = OnSummonReinforcementsCallBack;
					// Fills the description template with the parameter, so it must run before the
					// description text is assigned below.
					OnSummonReinforcementsParamProcess();
					break;
				case AdType.Supply:
					m_ClickCalLBack = OnSupplyCallBack;
					OnSupplyProcess();
					break;
				case AdType.SummonPowerUp:
					m_ClickCalLBack = OnSummonPowerUpCallBack;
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
			// When no rewarded ad is ready, the panel stays open and only a localized message is
			// shown.
			if (TSingleton<ADShowControl>.S.IsADRewardReady())
			{
				TSingleton<ADShowControl>.S.ShowIncentiveAD(AdSuccessCallBack, "AdDynamicShowPanel_" + m_AdType.ToString(), AdFailCallBack, "Reward0");
				TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_AdShow(m_AdType.ToString());
			}
			else
			{
				TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("No Ad"));
			}
		}

		private void AdSuccessCallBack()
		{
			// Runs the reward chosen in DealAdByADType before the panel hides.
			m_ClickCalLBack?.Invoke();
			// A watched ad subtracts 5 from the placement's time, where closing or failing adds 5.
			TSingleton<AdTimeControl>.S.AddPositionTime(m_PlaceId, -5);
			HideSelfWithAnim();
		}

		private void AdFailCallBack()
		{
			TSingleton<AdTimeControl>.S.AddPositionTime(m_PlaceId, 5);
			HideSelfWithAnim();
		}

		private void CheckBGShow()
		{
			// The background and the slider background are shown or hidden together, following
			// IsNeedTime.
			if (IsNeedTime)
			{
				m_BG1.gameObject.SetActive(true);
				m_FillSliderBG.gameObject.SetActive(true);
			}
			else
			{
				m_BG1.gameObject.SetActive(false);
				m_FillSliderBG.gameObject.SetActive(false);
			}
		}
		//更改参数配置表给玩家增加士兵数量信息
		private void OnSummonReinforcementsParamProcess()
		{
			// The unbox needs m_Param to hold exactly an int; the count fills the first format
			// placeholder of the localized template.
			m_Description = string.Format(TDLanguageTable.Get(m_TDAdType.adDescription), (int)m_Param);
		}
		//更改参数配置表给玩家增加免费炮台信息
		private void OnSupplyProcess()
		{
			// Supply needs a boxed double, which StringHelper.MinifyFormat turns into text before
			// formatting.
			m_Description = string.Format(TDLanguageTable.Get(m_TDAdType.adDescription), StringHelper.MinifyFormat((double)m_Param));
		}
		//PowerUp
		private void OnPowerUpCallBack()
		{
			TSingleton<AdEffectHandleMgr>.S.Handle(AdType.PowerUp);
			TMonoSingleton<AudioMgr>.S.PlaySound(SoundType.Sound_PowerUp.ToString());
		}
		//SummonGiantMan
		private void OnSummonGiantCallBack()
		{
			TSingleton<SoldierMgr>.S.StartSpawnSoldiers(SoldierType.GiantMan, SoldierCampType.Ours);
		}

		//增援士兵
		private void OnSummonReinforcementsCallBack()
		{
			// Runs on GameplayMgr: the panel closes (and its coroutines stop) right after the reward.
			TMonoSingleton<GameplayMgr>.S.Mono.StartCoroutine(SummonReinforcements((int)m_Param));
		}

		//Supply
		private void OnSupplyCallBack()
		{
			TSingleton<AdEffectHandleMgr>.S.Handle(AdType.Supply, m_Param);
		}

		//召唤一次英雄及附带Power
		private void OnSummonPowerUpCallBack()
		{
			TSingleton<AdEffectHandleMgr>.S.Handle(AdType.SummonPowerUp);
		}
		//连续召唤增援单位
		private IEnumerator SummonReinforcements(int summoncount)
		{
			// Spawns one unit per frame, because yield return 1 resumes on the next frame. With
			// summoncount 3 this takes three frames. An iteration whose GetGenerateType returns
			// None spawns nothing but still uses its frame.
			for (int i = 0; i < summoncount; i++)
			{
				SoldierType soldierType = TSingleton<OurSoldierDataMgr>.S.GetGenerateType();
				if (soldierType != SoldierType.None)
				{
					TSingleton<SoldierMgr>.S.StartSpawnSoldiers(soldierType, SoldierCampType.Ours, SkinSoldierType.OurReinforcement);
				}
				yield return 1;
			}
		}
	}
}
