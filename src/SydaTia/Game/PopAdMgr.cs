using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Runs the pop-up ads one at a time: while none shows, AdTimeControl's clock runs; an AdPopItem
    /// reports CompleteAdPop when its ad is taken, times out or cannot show.
    /// </summary>
    public class PopAdMgr : TSingleton<PopAdMgr>
    {
        private bool m_IsPopping;

        public void Update()
        {
            if (!m_IsPopping)
            {
                m_IsPopping = TSingleton<AdTimeControl>.S.UpdatePopTime(Time.deltaTime);
            }
        }

        public void CompleteAdPop()
        {
            m_IsPopping = false;
        }
    }
}
