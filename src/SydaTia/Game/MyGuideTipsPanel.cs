using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Shows the guide's texts one at a time, shifted by the offset; each tap on the button shows
    /// the next one, and the tap after the last calls the callback.
    /// </summary>
    public class MyGuideTipsPanel : AbstractPanel
    {
        [SerializeField]
        private Text m_TipsText;
        [SerializeField]
        private Button m_NextBtn;

        private string[] m_Tips;
        private Action m_OnFinish;
        private int m_TipsIndex;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_NextBtn.onClick.AddListener(OnNextBtnClick);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_Tips = (string[])args[0];
            m_OnFinish = (Action)args[1];
            m_TipsText.transform.localPosition += (Vector3)args[2];
            m_TipsIndex = 0;
            m_TipsText.text = m_Tips[0];
        }

        private void OnNextBtnClick()
        {
            if (++m_TipsIndex < m_Tips.Length)
            {
                m_TipsText.text = m_Tips[m_TipsIndex];
                return;
            }
            m_OnFinish();
        }
    }
}
