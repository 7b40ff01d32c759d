/*
 * Loads three configuration tables (soldiers, soldier upgrade tiers and stages) from byte data
 * into static lookups, and derives numbers and lists from their text columns. Each row type pairs
 * a ReadRow that assigns fields by column position with a GetFieldHeadIndex that names those
 * positions. The matching static table class passes that header map to DataStreamReader, builds
 * one row object per record, stores it by its id key, and then calls Reset to turn string columns
 * into doubles and lists. Parse must run before any lookup, and each Parse clears the previous
 * contents. Upgrade and stage helpers find rows by building keys as major*100 + minor.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Qarth;
namespace SydaTia.Game
{
	/// <summary>
	/// Holds one soldier row; the power and cost multipliers stay as raw strings until Reset turns
	/// them into hpScale and costScale.
	/// </summary>
	public class TDSoldierList 
	{
		private  EInt m_SoldierID = (EInt)0;
		private  string m_WeaponName;
		private  string m_BasePowerMultiplier;
		private  string m_UpgradeCostMultiplier;
		private  EInt m_UnlockRequirement = (EInt)0;
		private  string m_SoldierName;
		private  string m_SoldierPicRes;
    /// <summary>
    /// Reset parses the two multiplier strings with the invariant culture, so "1.25" reads as 1.25
    /// whatever the device locale. It needs ReadRow to have filled both strings first, which
    /// TDSoldierListTable.Parse ensures by calling ReadRow before Reset.
    /// </summary>
    public double hpScale;  public double costScale; public void Reset()  {  hpScale =  double.Parse (basePowerMultiplier, CultureInfo.InvariantCulture);  costScale =  double.Parse (upgradeCostMultiplier, CultureInfo.InvariantCulture);   } 
		public int soldierID { get { return (int)m_SoldierID; }}
		public string weaponName { get { return m_WeaponName; }}
		public string basePowerMultiplier { get { return m_BasePowerMultiplier; }}
		public string upgradeCostMultiplier { get { return m_UpgradeCostMultiplier; }}
		public int unlockRequirement { get { return (int)m_UnlockRequirement; }}
		public string soldierName { get { return m_SoldierName; }}
		public string soldierPicRes { get { return m_SoldierPicRes; }}
		/// <summary>
		/// Reads the cells of the current row. MoreFieldOnRow yields the next column position, or
		/// -1 at the end of the row, and filedIndex turns that position into a case number from
		/// GetFieldHeadIndex, so columns may appear in any order in the file. A position that maps
		/// outside the cases reaches default and assigns nothing, leaving that field at its initial
		/// value.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex) 
		{
			int fieldIndex = 0;
			while(true)
			{
				fieldIndex = dataR.MoreFieldOnRow();
				if(fieldIndex == -1)
					break;
				switch(filedIndex[fieldIndex])
				{
					case 0://SoldierID
						m_SoldierID = (EInt)dataR.ReadInt();
						break;
					case 1://WeaponName
						m_WeaponName = dataR.ReadString();
						break;
					case 2://BasePowerMultiplier
						m_BasePowerMultiplier = dataR.ReadString();
						break;
					case 3://UpgradeCostMultiplier
						m_UpgradeCostMultiplier = dataR.ReadString();
						break;
					case 4://UnlockRequirement
						m_UnlockRequirement = (EInt)dataR.ReadInt();
						break;
					case 5://SoldierName
						m_SoldierName = dataR.ReadString();
						break;
					case 6://SoldierPicRes
						m_SoldierPicRes = dataR.ReadString();
						break;
					default:
						break;
				}
			}
		}
		#region ----------Export Method
		/// <summary>
		/// get the field name like m_MyVariable,  but the name is MyVariable
		/// and the value is the field index.
		/// it can export the head define.
		/// </summary>
		public static Dictionary<string,int> GetFieldHeadIndex ()
		{
			// The keys must equal the column headers exactly and the values must equal the case
			// numbers in ReadRow, so adding a column needs a matching entry in both places. The
			// capacity argument equals the entry count.
			Dictionary<string,int> configHeadVariableDic = new Dictionary<string,int>( 7  );
              configHeadVariableDic.Add("SoldierID", 0);
              configHeadVariableDic.Add("WeaponName", 1);
              configHeadVariableDic.Add("BasePowerMultiplier", 2);
              configHeadVariableDic.Add("UpgradeCostMultiplier", 3);
              configHeadVariableDic.Add("UnlockRequirement", 4);
              configHeadVariableDic.Add("SoldierName", 5);
              configHeadVariableDic.Add("SoldierPicRes", 6);
			return configHeadVariableDic;
		}
		#endregion
	}

	/// <summary>
	/// Static store for soldier rows keyed by soldierID, with the same rows also kept in file order
	/// in m_DataList.
	/// </summary>
	public static class TDSoldierListTable
	{
		private static void CompleteRowAdd(TDSoldierList tdData)
		{
		}
		/// <summary>
		/// Pairs Parse with the table name "SoldierList" so the table can be loaded through the
		/// metadata object.
		/// </summary>
		private  static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "SoldierList");
		#region ----------Visit
		public static TDTableMetaData metaData { get { return m_MetaData; } }
		#endregion
		private static Dictionary<int, TDSoldierList> m_DataCache = new Dictionary<int, TDSoldierList>();
		private static List<TDSoldierList> m_DataList = new List<TDSoldierList>();
		/// <summary>
		/// Clears both collections before reading, so a second call replaces the earlier rows
		/// instead of adding to them. The header map is resolved once and reused for every row. For
		/// each row the order is read, store, then Reset, so Reset sees the filled strings.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDSoldierList.GetFieldHeadIndex ());
			for(int i = 0; i < rowCount; ++i)
			{
				TDSoldierList memberInstance = new TDSoldierList();
				memberInstance.ReadRow(dataR, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDSoldierList"));
		}

		/// <summary>
		/// Keys by soldierID. A repeated id is logged as an error and that row is left out of both
		/// collections, so the first row with a given id is kept and count stays equal to
		/// dataList.Count.
		/// </summary>
		private static void OnAddRow(TDSoldierList memberInstance)
		{
			int key = memberInstance.soldierID;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDSoldierListTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}
		/// <summary>
		/// Delegates to Parse, so it also clears the current rows first.
		/// </summary>
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		#region ----------Visit
		public static int count { get { return  m_DataCache.Count; } }
		/// <summary>
		/// Returns the stored list itself in file order, so changes made by callers alter the
		/// table.
		/// </summary>
		public static  List<TDSoldierList> dataList { get { return  m_DataList; } }
		/// <summary>
		/// Returns null and logs a warning when the key is absent, so callers must check the result
		/// before using it.
		/// </summary>
		public static TDSoldierList GetData(int key)
		{
			if(m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDSoldierList", key));
			return null;
		}
		#endregion
	}
	/// <summary>
	/// Upgrade tier row for one soldier type and star; the table keys on its iD column.
	/// </summary>
	public class TDSoldierUpgrade 
	{
		private  EInt m_ID = (EInt)0;
		private  EInt m_SoldierID = (EInt)0;
		private  EInt m_Star = (EInt)0;
		private  EInt m_GenerateAmount = (EInt)0;
		private  EFloat m_GenerateInterval = (EFloat)0f;
		private  EInt m_StartLevel = (EInt)0;
		private  EInt m_EndLevel = (EInt)0;
		private  EInt m_PeriodLevel = (EInt)0;
		private  string m_StartPower;
		private  string m_GrowPower;
		private  string m_StartUpgradeCost;
		private  string m_GrowUpgradeCost;
    /// <summary>
    /// Reset converts the four text cost and power columns with the invariant culture.
    /// upgradeGrowCost is parsed as a float, which keeps about seven significant digits; the other
    /// three are doubles.
    /// </summary>
    public double startHP;  public double growHP;  public double upgradeStartCost;  public float upgradeGrowCost; public void Reset()  {  startHP =  double.Parse (m_StartPower, CultureInfo.InvariantCulture);  growHP =  double.Parse (m_GrowPower, CultureInfo.InvariantCulture);  upgradeStartCost =  double.Parse (m_StartUpgradeCost, CultureInfo.InvariantCulture);  upgradeGrowCost =  float.Parse (m_GrowUpgradeCost, CultureInfo.InvariantCulture);   } 
		public int iD { get { return (int)m_ID; }}
		public int soldierID { get { return (int)m_SoldierID; }}
		public int star { get { return (int)m_Star; }}
		public int generateAmount { get { return (int)m_GenerateAmount; }}
		public float generateInterval { get { return (float)m_GenerateInterval; }}
		public int startLevel { get { return (int)m_StartLevel; }}
		public int endLevel { get { return (int)m_EndLevel; }}
		public int periodLevel { get { return (int)m_PeriodLevel; }}
		public string startPower { get { return m_StartPower; }}
		public string growPower { get { return m_GrowPower; }}
		public string startUpgradeCost { get { return m_StartUpgradeCost; }}
		public string growUpgradeCost { get { return m_GrowUpgradeCost; }}
		/// <summary>
		/// Uses the same column-to-field dispatch as TDSoldierList.ReadRow, with cases 0 to 11.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex) 
		{
			int fieldIndex = 0;
			while(true)
			{
				fieldIndex = dataR.MoreFieldOnRow();
				if(fieldIndex == -1)
					break;
				switch(filedIndex[fieldIndex])
				{
					case 0://ID
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1://SoldierID
						m_SoldierID = (EInt)dataR.ReadInt();
						break;
					case 2://Star
						m_Star = (EInt)dataR.ReadInt();
						break;
					case 3://GenerateAmount
						m_GenerateAmount = (EInt)dataR.ReadInt();
						break;
					case 4://GenerateInterval
						m_GenerateInterval = (EFloat)dataR.ReadFloat();
						break;
					case 5://StartLevel
						m_StartLevel = (EInt)dataR.ReadInt();
						break;
					case 6://EndLevel
						m_EndLevel = (EInt)dataR.ReadInt();
						break;
					case 7://PeriodLevel
						m_PeriodLevel = (EInt)dataR.ReadInt();
						break;
					case 8://StartPower
						m_StartPower = dataR.ReadString();
						break;
					case 9://GrowPower
						m_GrowPower = dataR.ReadString();
						break;
					case 10://StartUpgradeCost
						m_StartUpgradeCost = dataR.ReadString();
						break;
					case 11://GrowUpgradeCost
						m_GrowUpgradeCost = dataR.ReadString();
						break;
					default:
						break;
				}
			}
		}
		#region ----------Export Method
		/// <summary>
		/// get the field name like m_MyVariable,  but the name is MyVariable
		/// and the value is the field index.
		/// it can export the head define.
		/// </summary>
		public static Dictionary<string,int> GetFieldHeadIndex ()
		{
			// Keys must match the column headers and values must match the cases in ReadRow; the
			// capacity equals the twelve entries.
			Dictionary<string,int> configHeadVariableDic = new Dictionary<string,int>( 12  );
              configHeadVariableDic.Add("ID", 0);
              configHeadVariableDic.Add("SoldierID", 1);
              configHeadVariableDic.Add("Star", 2);
              configHeadVariableDic.Add("GenerateAmount", 3);
              configHeadVariableDic.Add("GenerateInterval", 4);
              configHeadVariableDic.Add("StartLevel", 5);
              configHeadVariableDic.Add("EndLevel", 6);
              configHeadVariableDic.Add("PeriodLevel", 7);
              configHeadVariableDic.Add("StartPower", 8);
              configHeadVariableDic.Add("GrowPower", 9);
              configHeadVariableDic.Add("StartUpgradeCost", 10);
              configHeadVariableDic.Add("GrowUpgradeCost", 11);
			return configHeadVariableDic;
		}
		#endregion
	}

	/// <summary>
	/// Static store of upgrade tiers keyed by iD. The helpers below assume that each iD equals the
	/// soldier type's enum value times 100 plus the star.
	/// </summary>
	public static class TDSoldierUpgradeTable
	{
		private static void CompleteRowAdd(TDSoldierUpgrade tdData)
		{
		}

		//获取生成量接口
		public static int GetGenerateAmount(SoldierType soldierType,int star)
		{
			// Builds the key from the type and star with GetId and returns that tier's generate
			// amount.
			return GetData(GetId(soldierType,star)).generateAmount;
		}

        //获取当前兵种阶段升级结束的等级
        public static int GetEndLevelInThisStarLevel(SoldierType soldierType, int starLevel)
        {
            // Uses the same key as GetGenerateAmount and returns the endLevel column of that tier.
            return GetData(GetId(soldierType, starLevel)).endLevel;
        }

		private static int GetId(SoldierType soldierType,int star)
		{
			// Example: a soldier type whose enum value is 2, at star 3, gives 2*100+3 = 203. Stars
			// from 0 to 99 keep the keys of different types apart.
			return (int)soldierType * 100 + star;		
		}

		//获取士兵初始HP接口
		public static double GetStartPower(SoldierType soldierType)
		{
			// Always reads the star 1 row, key type*100+1, and parses its startPower text again
			// with the invariant culture. The result equals that row's startHP after Reset.
			return double.Parse(GetData((int)soldierType * 100 + 1).startPower, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Registers Parse under the table name "SoldierUpgrade".
		/// </summary>
		private  static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "SoldierUpgrade");
		#region ----------Visit
		public static TDTableMetaData metaData { get { return m_MetaData; } }
		#endregion
		private static Dictionary<int, TDSoldierUpgrade> m_DataCache = new Dictionary<int, TDSoldierUpgrade>();
		private static List<TDSoldierUpgrade> m_DataList = new List<TDSoldierUpgrade>();
		/// <summary>
		/// Same clear, read, store, Reset sequence as the soldier table, using the upgrade header
		/// map.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDSoldierUpgrade.GetFieldHeadIndex ());
			for(int i = 0; i < rowCount; ++i)
			{
				TDSoldierUpgrade memberInstance = new TDSoldierUpgrade();
				memberInstance.ReadRow(dataR, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDSoldierUpgrade"));
		}

		/// <summary>
		/// Keys by iD. The first row with a given id is kept, and later duplicates are logged and
		/// left out.
		/// </summary>
		private static void OnAddRow(TDSoldierUpgrade memberInstance)
		{
			int key = memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDSoldierUpgradeTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		#region ----------Visit
		public static int count { get { return  m_DataCache.Count; } }
		public static  List<TDSoldierUpgrade> dataList { get { return  m_DataList; } }
		/// <summary>
		/// Returns null with a warning on a missing key, such as a star that has no row.
		/// </summary>
		public static TDSoldierUpgrade GetData(int key)
		{
			if(m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDSoldierUpgrade", key));
			return null;
		}
		#endregion
	}
	/// <summary>
	/// One stage row. Reset derives reward and HP values from text columns and splits the boss and
	/// barrier columns into lists.
	/// </summary>
	public class TDStage 
	{
		private  EInt m_ID = (EInt)0;
		private  EInt m_StageID = (EInt)0;
		private  EInt m_PeriodID = (EInt)0;
		private  string m_EnemyPower;
		private  string m_Enemies;
		private  EInt m_EnemyMax = (EInt)0;
		private  EFloat m_EnemyGenerateInterval = (EFloat)0f;
		private  EInt m_EnemyGenerateAmount = (EInt)0;
		private  string m_KillReward;
		private  string m_StageReward;
		private  string m_RevenueEffect;
		private  string m_OccupyValue;
		private  EInt m_UnlockSoldier = (EInt)0;
		private  string m_BuildingName;
		private  EInt m_EnemyDomainIndex = (EInt)0;
		private  EFloat m_FakeRank = (EFloat)0f;
		private  string m_OccupyBuildingName;
		private  string m_BossEnemy;
		private  string m_Barrier;
		private  string m_OccupyBuildingNameRes;
    /// <summary>
    /// Reset parses five numeric text columns with the invariant culture. It then splits bossEnemy
    /// on ';' into entries and each entry on ',' into name, count and HP, keeping only entries with
    /// exactly three parts, so "a,2,100;b,1" yields one BossInfo. Barrier entries need exactly two
    /// parts, name and HP. When either column is empty its list stays null, and the matching ByName
    /// lookup then returns null, as it does when no name matches. The name match is ordinal and
    /// case-sensitive.
    /// </summary>
    public double enemySoldierHP;  public double enemyKillReward;  public double passStageReward;  public double offlineRevenueEffect;  public double enemyCampHP; public List<BossInfo> bossInfoList;public List<BarrierInfo> barrierInfoList; public void Reset()  {  enemySoldierHP =  double.Parse (enemyPower, CultureInfo.InvariantCulture);  enemyKillReward =  double.Parse (killReward, CultureInfo.InvariantCulture);  passStageReward =  double.Parse (stageReward, CultureInfo.InvariantCulture);  offlineRevenueEffect =  double.Parse (revenueEffect, CultureInfo.InvariantCulture);  enemyCampHP =  double.Parse (occupyValue, CultureInfo.InvariantCulture);  if (!string.IsNullOrEmpty(bossEnemy)) {bossInfoList = new List<BossInfo>();string[] totleBossList = bossEnemy.Split(';');for(int i=0;i<totleBossList.Length;i++){if(totleBossList[i]!=null){string[] bossInfo = totleBossList[i].Split(',');if(bossInfo!=null && bossInfo.Length==3){bossInfoList.Add(new BossInfo(bossInfo[0],int.Parse(bossInfo[1]),double.Parse(bossInfo[2], CultureInfo.InvariantCulture)));}}}}  if (!string.IsNullOrEmpty(barrier)) {barrierInfoList = new List<BarrierInfo>();string[] totleBarrierList = barrier.Split(';');for(int i=0;i<totleBarrierList.Length;i++){if(totleBarrierList[i]!=null){string[] barrierInfo = totleBarrierList[i].Split(',');if(barrierInfo!=null && barrierInfo.Length==2){barrierInfoList.Add(new BarrierInfo(barrierInfo[0],double.Parse(barrierInfo[1], CultureInfo.InvariantCulture)));}}}}   } public BossInfo GetBossInfoByBossName(string bossName) {if (bossInfoList != null) {for (int i = 0; i < bossInfoList.Count; i++) {if (bossInfoList[i].BossName.Equals(bossName)) {return bossInfoList[i];}}}return null;} public BarrierInfo GetBarrierInfoByBarrierName(string barrierName) {if (barrierInfoList != null) {for (int i = 0; i < barrierInfoList.Count; i++) {if (barrierInfoList[i].BarrierName.Equals(barrierName)) {return barrierInfoList[i];}}}return null;}
		public int iD { get { return (int)m_ID; }}
		public int stageID { get { return (int)m_StageID; }}
		public int periodID { get { return (int)m_PeriodID; }}
		public string enemyPower { get { return m_EnemyPower; }}
		public string enemies { get { return m_Enemies; }}
		public int enemyMax { get { return (int)m_EnemyMax; }}
		public float enemyGenerateInterval { get { return (float)m_EnemyGenerateInterval; }}
		public int enemyGenerateAmount { get { return (int)m_EnemyGenerateAmount; }}
		public string killReward { get { return m_KillReward; }}
		public string stageReward { get { return m_StageReward; }}
		public string revenueEffect { get { return m_RevenueEffect; }}
		public string occupyValue { get { return m_OccupyValue; }}
		public int unlockSoldier { get { return (int)m_UnlockSoldier; }}
		public string buildingName { get { return m_BuildingName; }}
		public int enemyDomainIndex { get { return (int)m_EnemyDomainIndex; }}
		public float fakeRank { get { return (float)m_FakeRank; }}
		public string occupyBuildingName { get { return m_OccupyBuildingName; }}
		public string bossEnemy { get { return m_BossEnemy; }}
		public string barrier { get { return m_Barrier; }}
		public string occupyBuildingNameRes { get { return m_OccupyBuildingNameRes; }}
		/// <summary>
		/// Same column-to-field dispatch as the other row types, with cases 0 to 19.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex) 
		{
			int fieldIndex = 0;
			while(true)
			{
				fieldIndex = dataR.MoreFieldOnRow();
				if(fieldIndex == -1)
					break;
				switch(filedIndex[fieldIndex])
				{
					case 0://ID
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1://StageID
						m_StageID = (EInt)dataR.ReadInt();
						break;
					case 2://PeriodID
						m_PeriodID = (EInt)dataR.ReadInt();
						break;
					case 3://EnemyPower
						m_EnemyPower = dataR.ReadString();
						break;
					case 4://Enemies
						m_Enemies = dataR.ReadString();
						break;
					case 5://EnemyMax
						m_EnemyMax = (EInt)dataR.ReadInt();
						break;
					case 6://EnemyGenerateInterval
						m_EnemyGenerateInterval = (EFloat)dataR.ReadFloat();
						break;
					case 7://EnemyGenerateAmount
						m_EnemyGenerateAmount = (EInt)dataR.ReadInt();
						break;
					case 8://KillReward
						m_KillReward = dataR.ReadString();
						break;
					case 9://StageReward
						m_StageReward = dataR.ReadString();
						break;
					case 10://RevenueEffect
						m_RevenueEffect = dataR.ReadString();
						break;
					case 11://OccupyValue
						m_OccupyValue = dataR.ReadString();
						break;
					case 12://UnlockSoldier
						m_UnlockSoldier = (EInt)dataR.ReadInt();
						break;
					case 13://BuildingName
						m_BuildingName = dataR.ReadString();
						break;
					case 14://EnemyDomainIndex
						m_EnemyDomainIndex = (EInt)dataR.ReadInt();
						break;
					case 15://FakeRank
						m_FakeRank = (EFloat)dataR.ReadFloat();
						break;
					case 16://OccupyBuildingName
						m_OccupyBuildingName = dataR.ReadString();
						break;
					case 17://BossEnemy
						m_BossEnemy = dataR.ReadString();
						break;
					case 18://Barrier
						m_Barrier = dataR.ReadString();
						break;
					case 19://OccupyBuildingNameRes
						m_OccupyBuildingNameRes = dataR.ReadString();
						break;
					default:
						break;
				}
			}
		}
		#region ----------Export Method
		/// <summary>
		/// get the field name like m_MyVariable,  but the name is MyVariable
		/// and the value is the field index.
		/// it can export the head define.
		/// </summary>
		public static Dictionary<string,int> GetFieldHeadIndex ()
		{
			// Keys must match the column headers and values must match the cases in ReadRow; the
			// capacity equals the twenty entries.
			Dictionary<string,int> configHeadVariableDic = new Dictionary<string,int>( 20  );
              configHeadVariableDic.Add("ID", 0);
              configHeadVariableDic.Add("StageID", 1);
              configHeadVariableDic.Add("PeriodID", 2);
              configHeadVariableDic.Add("EnemyPower", 3);
              configHeadVariableDic.Add("Enemies", 4);
              configHeadVariableDic.Add("EnemyMax", 5);
              configHeadVariableDic.Add("EnemyGenerateInterval", 6);
              configHeadVariableDic.Add("EnemyGenerateAmount", 7);
              configHeadVariableDic.Add("KillReward", 8);
              configHeadVariableDic.Add("StageReward", 9);
              configHeadVariableDic.Add("RevenueEffect", 10);
              configHeadVariableDic.Add("OccupyValue", 11);
              configHeadVariableDic.Add("UnlockSoldier", 12);
              configHeadVariableDic.Add("BuildingName", 13);
              configHeadVariableDic.Add("EnemyDomainIndex", 14);
              configHeadVariableDic.Add("FakeRank", 15);
              configHeadVariableDic.Add("OccupyBuildingName", 16);
              configHeadVariableDic.Add("BossEnemy", 17);
              configHeadVariableDic.Add("Barrier", 18);
              configHeadVariableDic.Add("OccupyBuildingNameRes", 19);
			return configHeadVariableDic;
		}
		#endregion
	}
	/// <summary>
	/// boss信息类
	/// </summary>
	public class BossInfo
	{
		public string BossName;
		public int BossCount;
		public double BossHP;

		/// <summary>
		/// Built by TDStage.Reset from one boss entry, with the count and HP already parsed.
		/// </summary>
		public BossInfo(string BossName, int BossCount, double BossHP)
		{
			this.BossName = BossName;
			this.BossCount = BossCount;
			this.BossHP = BossHP;
		}
	}
	/// <summary>
	/// 障碍信息类
	/// </summary>
	public class BarrierInfo
	{
		public string BarrierName;
        public double BarrierHP;

		/// <summary>
		/// Built by TDStage.Reset from one barrier entry, with the HP already parsed.
		/// </summary>
		public BarrierInfo(string BarrierName, double BarrierHP)
		{
			this.BarrierName = BarrierName;
			this.BarrierHP = BarrierHP;
		}
	}

	/// <summary>
	/// Static store of stage rows keyed by iD. Its helpers address a row as level*100 + period, so
	/// they rely on each iD following that form and on periods staying below 100.
	/// </summary>
	public static class TDStageTable
	{
		private static void CompleteRowAdd(TDStage tdData)
		{
		}

		//是否为当前阶段的最后一个兵营
		public static bool IsLastPeriodInThisLevel(int level,int period)
		{
			// Example: if level 3 has rows 301 to 303, period 3 gives maxPeriod 3 and returns
			// true, while period 2 gives maxPeriod 3 and returns false. If the row for the given
			// period does not exist, maxPeriod is period-1 and the result is true.
			int maxPeriod = GetMaxPeriodInLevel(level,period);
			if (period >= maxPeriod)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Probes keys upward from startPeriod until one is missing and returns the period before
		/// it; the recursion depth grows with the number of periods left in the level. Each call
		/// ends with one missed GetData, which logs a warning.
		/// </summary>
		public static int GetMaxPeriodInLevel(int level,int startPeriod)
		{
			if(GetData(GetId (level,startPeriod)) != null)
			{
				return GetMaxPeriodInLevel(level,startPeriod +1);
			}
			return startPeriod-1;
		}

		//获取兵营所在于面板资源名
		public static string[] GetBuildingNameList(int level,int period)
		{
			// The buildingName column holds comma-separated names, and the array keeps them in
			// column order.
			return GetData(GetId(level,period)).buildingName.Split(',');
		}

		//获取敌人底板资源 Index
		public static int GetEnemyDomainIndex(int level,int period)
		{
			// Returns the row's enemyDomainIndex column unchanged.
			return GetData(GetId(level,period)).enemyDomainIndex;
		}
		
		//获取当前所有加成后的每秒收益
		public static double GetAllIncomePerSec(int level , int period)
		{
			// Sums offlineRevenueEffect over the rows whose composite id is below the current one.
			// It walks dataList in file order and stops at the first id that is not lower, so it
			// needs rows sorted by level and then period. The current stage's own effect is not
			// included. Example: at level 2, period 3, nowID is 203; rows 101, 102, 201 and 202
			// are added, and the loop stops at 203.
			int nowID = GetId (level,period);
			double bonus = 0;
			for (int i = 0; i < m_DataList.Count; i++)
			{
				int id = GetId (m_DataList[i].stageID , m_DataList[i].periodID);
				if (id < nowID)
				{
					bonus += GetData (id).offlineRevenueEffect;
				}
				else
				{
					break;
				}
			}
			return bonus;
		}

		//获取敌人类型
		public static List<SoldierType> GetEnemyTypeList(int level,int period)
		{
			List<SoldierType> soldierTypeList = new List<SoldierType>();
			// The enemies column holds ';'-separated integers, each cast to SoldierType; "1;4"
			// gives two entries in that order.
			string[] enemyList = GetData(GetId(level,period)).enemies.Split(';');
			foreach (var enemy in enemyList) {
				SoldierType soldierType = (SoldierType)(int.Parse (enemy));
				soldierTypeList.Add(soldierType);
			}
			return soldierTypeList;
		}

		#region 私有的工具函数

		private static int GetId(int level,int period)
		{
			// Example: level 5, period 2 gives 5*100+2 = 502.
			return  level * 100  + period;
		}

		#endregion

		/// <summary>
		/// Registers Parse under the table name "Stage".
		/// </summary>
		private  static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Stage");
		#region ----------Visit
		public static TDTableMetaData metaData { get { return m_MetaData; } }
		#endregion
		private static Dictionary<int, TDStage> m_DataCache = new Dictionary<int, TDStage>();
		private static List<TDStage> m_DataList = new List<TDStage>();
		/// <summary>
		/// Clears both collections and rebuilds them. Because Reset runs per row during this loop,
		/// each stage's numeric fields and boss and barrier lists are ready once Parse returns.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDStage.GetFieldHeadIndex ());
			for(int i = 0; i < rowCount; ++i)
			{
				TDStage memberInstance = new TDStage();
				memberInstance.ReadRow(dataR, filedIndex);
				OnAddRow(memberInstance);
                memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDStage"));
		}

		/// <summary>
		/// Keys by iD. The first row with a given id is kept, and later duplicates are logged and
		/// left out.
		/// </summary>
		private static void OnAddRow(TDStage memberInstance)
		{
			int key = memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDStageTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		#region ----------Visit
		public static int count { get { return  m_DataCache.Count; } }
		public static  List<TDStage> dataList { get { return  m_DataList; } }
		/// <summary>
		/// Returns null with a warning on a missing key; GetMaxPeriodInLevel relies on this null to
		/// find the end of a level.
		/// </summary>
		public static TDStage GetData(int key)
		{
			if(m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDStage", key));
			return null;
		}
		#endregion
	}
}
