/*
 * Giant man AI: OurAtkSoldierAI behavior with a half-second check interval.
 */
namespace SydaTia.Game
{
    public class GiantManAtkSoldierAI :OurAtkSoldierAI
    {
        public GiantManAtkSoldierAI()
        {
            m_CheckInterval = 0.5f;
        }
    }
}
