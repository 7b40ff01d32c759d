/*
 * Configures table loading. InitPreLoadTableMetaData fills TableConfig.preLoadTableArray with the
 * metadata of fifteen tables, and OnTableLoadFinish sets up TDConstTable arrays from ConstType and
 * logs.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class TableModule : AbstractTableModule
    {
        protected override void OnTableLoadFinish()
        {
            TDConstTable.InitArrays(typeof(ConstType));
            Log.i("Load table finished");
        }

        protected override void InitPreLoadTableMetaData()
        {
            // The array is replaced rather than appended to, so a table left out here is not in
            // this preload list. The language table supplies its metadata through
            // GetLanguageMetaData instead of a metaData property.
            TableConfig.preLoadTableArray = new TDTableMetaData[] {
                    TDConstTable.metaData,
                    TDLanguageTable.GetLanguageMetaData(),
                    TDGuideTable.metaData,
                    TDGuideStepTable.metaData,
                    TDSocialAdapterTable.metaData,
                    TDAdConfigTable.metaData,
                    TDAdPlacementTable.metaData,
                    TDAppConfigTable.metaData,
                    TDRemoteConfigTable.metaData,
                    TDPurchaseTable.metaData,
                    TDMainTaskTable.metaData,
	                TDSoldierListTable.metaData,
	                TDSoldierUpgradeTable.metaData,
                    TDStageTable.metaData,
                    TDAdTypesListTable.metaData
	
            };
        }

    }



}
