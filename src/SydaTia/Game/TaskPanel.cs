/*
 * Lists the current main tasks in a fixed set of TaskItemUI slots and keeps them updated while the
 * panel is open. Opening registers the panel as a MainTaskMgr observer and fills the slots by
 * index. A task state change refreshes only the visible slots. A collected slot is refilled with
 * the last task in the list. Hiding unregisters the observer and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using System.Collections.Generic;
namespace SydaTia.Game
{
	public class TaskPanel : AbstractAnimPanel, IMainTaskObserver
	{
		[SerializeField]
		private Button m_CloseBtn;
		[SerializeField]
		private List<TaskItemUI> m_TaskItems;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_CloseBtn.onClick.AddListener(delegate
			{
				HideSelfWithAnim();
			});

			for (int i = 0; i < m_TaskItems.Count; i++)
			{
				m_TaskItems[i].Init(this);
			}
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);

			TSingleton<MainTaskMgr>.S.AddMainTaskObserver(this);

			var taskInfoList = TSingleton<MainTaskMgr>.S.CurTaskList;
			// Slots are filled by index, so CurTaskList must not hold more entries than
			// m_TaskItems; slots left without a task stay hidden.
			for (int i = 0; i < m_TaskItems.Count; i++)
			{
				m_TaskItems[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < taskInfoList.Count; i++)
			{
				m_TaskItems[i].SetData(taskInfoList[i]);
				m_TaskItems[i].Refresh();
			}

		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			// This pairs with the registration in OnPanelOpen, so a closed panel gets no more
			// state callbacks.
			TSingleton<MainTaskMgr>.S.RemoveMainTaskObserver(this);
			CloseSelfPanel();
		}

		public void OnItemCollected(TaskItemUI item)
		{
			// The freed slot takes the list's last entry, so the list must be non-empty after the
			// claim.
			int last = TSingleton<MainTaskMgr>.S.CurTaskList.Count - 1;
			item.SetData(TSingleton<MainTaskMgr>.S.CurTaskList[last]);
			item.Refresh();
		}

		public void OnTaskStateChanged(TaskItem task)
		{
			for (int i = 0; i < m_TaskItems.Count; i++)
			{
				if (m_TaskItems[i].gameObject.activeSelf)
				{
					m_TaskItems[i].Refresh();
				}
			}
		}
	}
}
