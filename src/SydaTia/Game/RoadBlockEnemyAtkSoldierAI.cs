/*
 * Road block AI whose empty Update does nothing each frame.
 */
namespace SydaTia.Game
{
    public class RoadBlockEnemyAtkSoldierAI : SoldierAIBase
    {
        public override void Update()
        {
        }
    }
}
