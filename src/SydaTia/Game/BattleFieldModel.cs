/*
 * Builds the building slot list for one battlefield section from the stage table, using the level
 * and period of the controller passed in.
 */
using UnityEngine;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class BattleFieldModel : IEntityData
    {
        /// <summary>
        /// One building slot: its index, its prefab name and whether it is the enemy's domain.
        /// </summary>
        public class BuildingData
        {
            public int slotIndex = -1;
            public string buildingPrefabName = string.Empty;

            public bool isEnemyDomain = false;

            public BuildingData(int index, string prefabName, bool isEnemyDomain)
            {
                this.slotIndex = index;
                this.buildingPrefabName = prefabName;
                this.isEnemyDomain = isEnemyDomain;
            }
        }
        private BattleFieldController m_Controller;

        private List<BuildingData> m_BuildingDataList = new List<BuildingData>();
        public List<BuildingData> BuildingDataList { get => m_BuildingDataList; set => m_BuildingDataList = value; }

        public BattleFieldModel(BattleFieldController controller)
        {
            m_Controller = controller;
        }

        public void Init()
        {
            string[] prefabNames = TDStageTable.GetBuildingNameList(m_Controller.Level, m_Controller.Period);
            int enemyDomainIndex = TDStageTable.GetEnemyDomainIndex(m_Controller.Level, m_Controller.Period);

            // There are always four slots, so the name array needs at least four entries. Only the
            // slot equal to the table's enemy domain index is flagged; an index outside 0 to 3
            // flags none. Init appends, so calling it twice yields eight entries.
            for (int i = 0; i < 4; i++)
            {
                bool isEnemyDomain = (i == enemyDomainIndex);
                m_BuildingDataList.Add(new BuildingData(i, prefabNames[i], isEnemyDomain));
            }
        }
    }
}
