using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Times the pop-up ads. Each place on the main panel offers its ad types in turn, one every
    /// interval; a watched ad shortens that place's interval, a declined or missed one lengthens
    /// it (AddPositionTime). Place ids are the ones MainGamePanel.CheckPopAd passes.
    /// </summary>
    public class AdTimeControl : TSingleton<AdTimeControl>
    {
        private const int POP_SHOW_TIME = 10;
        private const float START_INTERVAL = 60;

        private class PopPlace
        {
            public int placeId;
            public AdType[] adTypes;
            public float interval = START_INTERVAL;
            public float waitTime = START_INTERVAL;
            public int nextIndex;
        }

        private List<PopPlace> m_Places = new List<PopPlace>
        {
            new PopPlace { placeId = 1, adTypes = new[] { AdType.PowerUp, AdType.SummonPowerUp } },
            new PopPlace { placeId = 2, adTypes = new[] { AdType.SummonGiant, AdType.SummonReinforcements, AdType.Supply } },
        };

        private bool m_IsStarted;

        /// <summary>
        /// Seconds a pop-up ad stays before it times out.
        /// </summary>
        public int ShowPopTime
        {
            get { return POP_SHOW_TIME; }
        }

        public void StartPopAd()
        {
            m_IsStarted = true;
        }

        /// <summary>
        /// Adds time to the place's interval and waits that long from now.
        /// </summary>
        public void AddPositionTime(int placeId, float time)
        {
            foreach (PopPlace place in m_Places)
            {
                if (place.placeId == placeId)
                {
                    place.interval += time;
                    place.waitTime = place.interval;
                }
            }
        }

        /// <summary>
        /// Counts the places down; the first one due gives its next ad type, else null.
        /// </summary>
        public AdType? UpdatePopTime(float deltaTime)
        {
            if (!m_IsStarted)
            {
                return null;
            }
            foreach (PopPlace place in m_Places)
            {
                place.waitTime -= deltaTime;
                if (place.waitTime <= 0)
                {
                    // The next pop waits the interval plus the time this one shows, even if no
                    // answer comes back.
                    place.waitTime = place.interval + POP_SHOW_TIME;
                    AdType adType = place.adTypes[place.nextIndex];
                    place.nextIndex = (place.nextIndex + 1) % place.adTypes.Length;
                    return adType;
                }
            }
            return null;
        }
    }
}
