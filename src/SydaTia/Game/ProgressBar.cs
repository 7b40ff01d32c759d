/*
 * Counts down a timed bar. Init gives the bar object its own yellow material. Refresh lowers the
 * material's _Cutoff to the fraction of time left. At zero, the bar asks ProgressBarMgr to recycle
 * it; Reset hides the object and destroys the material.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class ProgressBar 
    {
        private GameObject m_BarObj;
        public GameObject BarObj { get { return m_BarObj; } }
        private float m_Sec;
        private float m_TotalSec;

        private Material m_Mat;

        public void Init(GameObject obj,int sec)
        {
            m_BarObj = obj;
            m_Sec = sec;
            m_TotalSec = sec;
            m_Mat = new Material(Shader.Find("Custom/Progressbar"));
            m_Mat.color = Color.yellow;
            m_BarObj.transform.GetChild(0).GetComponent<SpriteRenderer>().material=m_Mat;
        }

        public void Reset()
        {
            m_BarObj.SetActive(false);
            m_BarObj = null;
            m_Sec = 0;
            m_TotalSec = 0;
            Object.Destroy(m_Mat);
            m_Mat = null;
        }

        /// <summary>
        /// 进度条走完
        /// </summary>
        public void OnFinished()
        {
            TSingleton<ProgressBarMgr>.S.RecycleBar(this);
        }

        /// <summary>
        /// t is subtracted from the time left. For a 10 s bar, Refresh(2.5f) leaves 7.5 s and sets
        /// _Cutoff to 0.75.
        /// </summary>
        public void Refresh(float t)
        {
            m_Sec -= t;
            float per = m_Sec / m_TotalSec;
            m_Mat.SetFloat("_Cutoff", per);
            if (m_Sec <= 0)
            {
                OnFinished();
            }
        }
    }
}
