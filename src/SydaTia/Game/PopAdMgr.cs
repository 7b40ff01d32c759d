using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Runs the pop-up ads one at a time: while none shows, AdTimeControl's clock runs and the ad
    /// it gives is sent (OnShowPopAdUI); an AdPopItem reports CompleteAdPop when its ad is taken,
    /// times out or cannot show.
    /// </summary>
    public class PopAdMgr : TSingleton<PopAdMgr>
    {
        private bool m_IsPopping;

        public void Update()
        {
            if (m_IsPopping)
            {
                return;
            }
            AdType? adType = TSingleton<AdTimeControl>.S.UpdatePopTime(Time.deltaTime);
            if (adType.HasValue)
            {
                // Set before the send: an item that cannot show reports CompleteAdPop at once.
                m_IsPopping = true;
                TSingleton<EventSystem>.S.Send(EventID.OnShowPopAdUI, adType.Value);
            }
        }

        public void CompleteAdPop()
        {
            m_IsPopping = false;
        }
    }
}
