/*
 * Announces a newly unlocked soldier. Opening takes the soldier record from args, plays the unlock
 * sound, and fills the texts and picture from the data and language tables. It also stacks the
 * particle and image sorting orders above the panel canvas. Opening shows the mask panel, and
 * closing removes it and asks UIMgrExtend to show the next queued panel. The like button hides the
 * panel with animation, and the panel closes once the hide completes.
 */
using UnityEngine;
using Qarth;
using UnityEngine.UI;
using DG.Tweening;
using System;
namespace SydaTia.Game
{
	public class UnlockSoldierPanel : AbstractAnimPanel
	{
		[SerializeField]
		private Text m_TitleText;
		[SerializeField]
		private Text m_SoldierNameText;
		[SerializeField]
		private Text m_SoldierPowerText;
		[SerializeField]
		private Text m_SoldierValueText;
		[SerializeField]
		private Text m_LikeText;

		[SerializeField]
		private Image m_SoldierImg;

		[SerializeField]
		private Button m_LikeButton;

		[SerializeField]
		private ParticleSystem m_TitleParticle;
		[SerializeField]
		private ParticleSystem m_ShinnyBackGroundParticle;

		private TDSoldierList m_SoldierData;

		private string m_SoldierName;
		private string m_SoldierPicRes;
		private string m_SoldierSoldierPowerStr;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_LikeButton.onClick.AddListener(OnLikeBtnLick);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			// With no argument, the previous soldier record, if any, is reused.
			if (args.Length > 0)
				m_SoldierData = (TDSoldierList)args[0];

			TMonoSingleton<AudioMgr>.S.PlaySound(SoundType.Sound_UnlockNewSoldier.ToString());
			UpdateMyUI(0);
			SetParticleOrlder();
		}

		protected override void OnOpen()
		{
			base.OnOpen();

			//用这个界面打开的时候，打开黑色半透明 MaskPanel
			this.OpenDependPanel(EngineUI.MaskPanel);
		}

		protected override void OnClose()
		{
			base.OnClose();

			this.CloseDependPanel(EngineUI.MaskPanel);
			
			TSingleton<UIMgrExtend>.S.CheckNextQueue();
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

		void UpdateMyUI(int key, params object[] param)
		{
			LoadTDData();

			m_SoldierNameText.text = m_SoldierName;
			m_SoldierImg.sprite = FindSprite(m_SoldierPicRes);
			m_SoldierImg.SetNativeSize();

			m_SoldierValueText.text = m_SoldierSoldierPowerStr;

			m_TitleText.text = TDLanguageTable.Get("UI_Soldier_UnlockNew").ToUpper();
			m_SoldierPowerText.text = TDLanguageTable.Get("UI_Soldier_Power");
			m_LikeText.text = TDLanguageTable.Get("UI_Soldier_LikeIt");
		}

		/// <summary>
		/// With no soldier record set, the cached name, picture and power strings keep their
		/// earlier values.
		/// </summary>
		void LoadTDData()
		{
			if (m_SoldierData != null)
			{
				m_SoldierName = TDLanguageTable.Get(m_SoldierData.soldierName);
				m_SoldierPicRes = m_SoldierData.soldierPicRes;
				m_SoldierSoldierPowerStr = StringHelper.MinifyFormat(TDSoldierUpgradeTable.GetStartPower((SoldierType)m_SoldierData.soldierID));
			}
		}

		void OnLikeBtnLick()
		{
			HideSelfWithAnim();
		}

		void SetParticleOrlder()
		{
			// For example, with the panel canvas at order 5, the background particle and its
			// second particle get 16, the soldier image canvas gets 17, and the title particle and
			// its second particle get 18, so each draws above the one before.
			int sortingOrder = transform.GetComponent<Canvas>().sortingOrder + 10;

			m_ShinnyBackGroundParticle.GetComponent<Renderer>().sortingOrder = ++sortingOrder;
			// Index 1 is used because GetComponentsInChildren puts the root particle system itself
			// at index 0.
			m_ShinnyBackGroundParticle.GetComponentsInChildren<ParticleSystem>()[1].GetComponent<Renderer>().sortingOrder = sortingOrder;

			m_SoldierImg.GetComponent<Canvas>().sortingOrder = ++sortingOrder;

			m_TitleParticle.GetComponent<Renderer>().sortingOrder = ++sortingOrder;
			m_TitleParticle.GetComponentsInChildren<ParticleSystem>()[1].GetComponent<Renderer>().sortingOrder = sortingOrder;
		}
	}

}
