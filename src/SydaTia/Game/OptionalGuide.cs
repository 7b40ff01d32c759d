using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// A pointer that shows a guide over a button once ever (saved under the guide's name); it
    /// hides when the button is clicked or HideGuide is called.
    /// </summary>
    public class OptionalGuide : MonoBehaviour
    {
        private Button m_TargetBtn;

        private void Awake()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns true when the guide shows now, false when it was shown before.
        /// </summary>
        public bool StartGuide(string guideName, Button targetBtn)
        {
            if (PlayerPrefs.GetInt(guideName, 0) != 0)
            {
                return false;
            }
            PlayerPrefs.SetInt(guideName, 1);
            PlayerPrefs.Save();

            m_TargetBtn = targetBtn;
            m_TargetBtn.onClick.AddListener(HideGuide);
            transform.position = m_TargetBtn.transform.position;
            gameObject.SetActive(true);
            return true;
        }

        public void HideGuide()
        {
            if (m_TargetBtn != null)
            {
                m_TargetBtn.onClick.RemoveListener(HideGuide);
                m_TargetBtn = null;
            }
            gameObject.SetActive(false);
        }
    }
}
