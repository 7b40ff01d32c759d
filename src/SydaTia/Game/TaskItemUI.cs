/*
 * Shows one task slot in the task panel. The panel wires it once with Init, then fills it with
 * SetData and Refresh. Pressing collect hides the slot, claims the reward through MainTaskMgr, and
 * asks the panel to refill the slot.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
namespace SydaTia.Game
{
	public class TaskItemUI : MonoBehaviour
	{
		[SerializeField]
		private Text m_TaskNameText;
		[SerializeField]
		private Text m_RewardText;
		[SerializeField]
		private Text m_RewardValueText;
		[SerializeField]
		private Text m_CollectBtnText;
		[SerializeField]
		private Button m_CollectBtn;
		[SerializeField]
		private Image m_ProgressImg;

		private TaskPanel m_Panel;
		private TaskItem m_ItemData;

		public void Init(TaskPanel panel)
		{
			m_Panel = panel;

			m_CollectBtn.onClick.AddListener(delegate
			{
				OnCollected();
			});
		}

		public void SetData(TaskItem item)
		{
			gameObject.SetActive(true);
			m_ItemData = item;
		}

		/// <summary>
		/// SetData must run first, because m_ItemData stays null until then.
		/// </summary>
		public void Refresh()
		{
			m_TaskNameText.text = m_ItemData.JobId.ToString();
			m_ProgressImg.fillAmount = m_ItemData.GetProgressPercent();
		}

		private void OnCollected()
		{
			gameObject.SetActive(false);
			TSingleton<MainTaskMgr>.S.ClaimReward(m_ItemData);
			m_Panel.OnItemCollected(this);
		}
	}
}
