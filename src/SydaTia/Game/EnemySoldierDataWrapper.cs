/*
 * Computes enemy soldier stats from the current stage row. Road blocks and bosses take HP from
 * their named entries in that row, and other soldiers take the stage's common enemy HP. All of
 * them share fixed range and speed values plus the stage kill reward.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class EnemySoldierDataWrapper : SoldierDataWrapperBase
    {
        public EnemySoldierDataWrapper(SoldierType type) : base(type)
        {
            // 敌方士兵的属性随关卡、时期、第几个敌人变化 在refresh中拿
            Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();

            int curLevel = TSingleton<GameDataMgr>.S.GetStageData().GetCurLevel();
            int curPeriod = TSingleton<GameDataMgr>.S.GetStageData().GetCurPeriod();
            // The stage key packs level and period: level 3, period 2 reads row 302.
            TDStage stageData = TDStageTable.GetData(curLevel * 100 + curPeriod);

            // 路障属性计算
            if (TSingleton<EnemyCampMgr>.S.IsRoadBlockSoldier(m_SoldierType))
            {
                BarrierInfo info= stageData.GetBarrierInfoByBarrierName(m_SoldierType.ToString());
                if (info != null)
                {
                    m_SoldierProperty.hp = info.BarrierHP;
                }
                else
                {
                    Debug.Log("未找到障碍物数据：" + m_SoldierType.ToString());
                    // A road block with no matching barrier entry falls back to 50 HP.
                    m_SoldierProperty.hp = 50;
                }

            }

            else if (TSingleton<EnemyCampMgr>.S.IsBossSoldierType(m_SoldierType))
            {
                // boss属性计算
                BossInfo bossInfo = stageData.GetBossInfoByBossName(m_SoldierType.ToString());
                if (bossInfo != null)
                {
                    m_SoldierProperty.hp = bossInfo.BossHP;
                }
                else
                {
                    // A boss with no entry keeps whatever hp it held before this refresh.
                    Debug.Log("未找到boss信息：" + m_SoldierType.ToString());
                }
            }
            else
            {

                m_SoldierProperty.hp = stageData.enemySoldierHP;
            }
            m_SoldierProperty.atkRange = Define.ATTACK_RANGE;
            m_SoldierProperty.moveSpeed = 1.0f;
            m_SoldierProperty.upgradeCost = 0;

            m_SoldierProperty.killReward = stageData.enemyKillReward;

            // Rush speed is 1.5 times move speed, so 1.5 here.
            m_SoldierProperty.rushSpeed = m_SoldierProperty.moveSpeed * 1.5f;
        }
    }
}
