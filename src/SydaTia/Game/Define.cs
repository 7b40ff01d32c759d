/*
 * Holds the game's compile-time constants: starting currencies, sound, effect and prefab names,
 * Resources material paths, offline-earnings settings, animation indices and battle sizes. Every
 * member is const, so its value is copied into each caller at compile time. Code in another
 * assembly keeps the old value until it is rebuilt.
 */
namespace SydaTia.Game
{
    /// <summary>
    /// Has only const members, so nothing needs an instance of it.
    /// </summary>
    public class Define
    {
        //玩家初始金币
        public const int DEFAULT_COIN_NUM = 0;      
        //玩家初始钻石
        public const int DEFAULT_DIAMOND_NUM = 0;

        /// <summary>
        /// The constant names and their values differ, e.g. SOUND_BLOCK_UPGRADE holds
        /// "Sound_LevelUp" and SOUND_PANEL_CLOSE holds "Sound_Close", so match assets by the value.
        /// </summary>
        public const string SOUND_BUTTON_CLICK = "Sound_ButtonClick";
        public const string SOUND_BLOCK_UPGRADE = "Sound_LevelUp";
        public const string SOUND_PANEL_CLOSE = "Sound_Close";
        public const string SOUND_POSITIVE_EFFECT = "Sound_Positive";
        public const string SOUND_EVOLVE = "Sound_Evolve";

        /// <summary>
        /// Prefix for fully qualified type names in this namespace, e.g. NAME_SPACE_PREFIX +
        /// "GameData" gives "SydaTia.Game.GameData".
        /// </summary>
        public const string NAME_SPACE_PREFIX = "SydaTia.Game.";


        #region 离线收益相关

        /// <summary>
        /// 离线收益时间最大值（分钟）
        /// 2小时
        /// </summary>
        public const int OFFLINE_MAX_TIME = 2 * 60;

        /// <summary>
        /// 离线收益时间最小值（分钟）
        /// 2小时
        /// </summary>
        public const int OFFLINE_MIN_TIME = 2 * 60;

        /// <summary>
        /// 离线收益倍率最小值
        /// </summary>
        public const int OFFLINE_RATE_MIN = 2;

        /// <summary>
        /// 离线收益倍率最大值
        /// </summary>
        public const int OFFLINE_RATE_MAX = 6;

        public const int OFFLINE_MONEY_RATE = 1;

        public const int OFFLINE_EXP_RATE = 30;

        /// <summary>
        /// 提升离线收益的钻石花费
        /// </summary>
        public const int OFFLINE_DIAMOND_COST = 100; 

        public const string RATE_RECORD = "rate"; 

        #endregion



        //战斗地图
        public const string BATTLE_FIELD_PREFAB = "BattleField";
        //进度条
        public const string PROGRESS_BAR = "ProgressBar";  

        //顾客类型Id最开始值（店员customerId是0）
        public const int CUSTOMER_START_ID = 101;

        //顾客类型数量
        public const int CUSTOMER_COUNT = 12;

        //剑士预设名
        public const string SWORDMAN_PREFAB = "OurOneHandSoldier";   
        //盾牌兵预设名
        public const string SHIELDMAN_PREFAB = "OurOneHandSoldier";

        /// <summary>
        /// DrawGizmos does not use this value; it draws ranges from each soldier's GetAtkRange()
        /// plus its body size.
        /// </summary>
        public const float ATTACK_RANGE = 0.5f;

        #region OUR_SOLDIER_PREFAB
        /// <summary>
        /// Thirty player soldier prefab names, OUR_SOLDIER_1 to OUR_SOLDIER_30. Each value is the
        /// number followed by a weapon suffix, and the count matches SOLDIER_MAX_TYPE below.
        /// </summary>
        public const string OUR_SOLDIER_1 = "OurSoldier1_Bat";
        public const string OUR_SOLDIER_2 = "OurSoldier2_Baton";
        public const string OUR_SOLDIER_3 = "OurSoldier3_ChainSaw";
        public const string OUR_SOLDIER_4 = "OurSoldier4_Cleaver";
        public const string OUR_SOLDIER_5 = "OurSoldier5_CrowBar";
        public const string OUR_SOLDIER_6 = "OurSoldier6_FireAxe";
        public const string OUR_SOLDIER_7 = "OurSoldier7_FryPan";
        public const string OUR_SOLDIER_8 = "OurSoldier8_GolfClub";
        public const string OUR_SOLDIER_9 = "OurSoldier9_Hammer";

        public const string OUR_SOLDIER_10 = "OurSoldier10_Knife";
        public const string OUR_SOLDIER_11 = "OurSoldier11_Machete";
        public const string OUR_SOLDIER_12 = "OurSoldier12_MetalPipe";
        public const string OUR_SOLDIER_13 = "OurSoldier13_Plunger";
        public const string OUR_SOLDIER_14 = "OurSoldier14_ScrewDriver";
        public const string OUR_SOLDIER_15 = "OurSoldier15_SledgeHammer";
        public const string OUR_SOLDIER_16 = "OurSoldier16_Spade";
        public const string OUR_SOLDIER_17 = "OurSoldier17_Spanner";
        public const string OUR_SOLDIER_18 = "OurSoldier18_Spatula";
        public const string OUR_SOLDIER_19 = "OurSoldier19_Sword";

        public const string OUR_SOLDIER_20 = "OurSoldier20_Weight";
        public const string OUR_SOLDIER_21 = "OurSoldier21_Wrench";
        public const string OUR_SOLDIER_22 = "OurSoldier22_Knife2";
        public const string OUR_SOLDIER_23 = "OurSoldier23_Lamp";
        public const string OUR_SOLDIER_24 = "OurSoldier24_RoadCone";
        public const string OUR_SOLDIER_25 = "OurSoldier25_WarningSign";
        public const string OUR_SOLDIER_26 = "OurSoldier26_BrokenBottle";
        public const string OUR_SOLDIER_27 = "OurSoldier27_Rake";
        public const string OUR_SOLDIER_28 = "OurSoldier28_Chair";
        public const string OUR_SOLDIER_29 = "OurSoldier29_FireExtinguisher";
        public const string OUR_SOLDIER_30 = "OurSoldier30_Guitar";
        #endregion

        #region ENEMY_SOLDIER_PREFAB

        /// <summary>
        /// Enemy soldiers come in one-hand and two-hand variants, mirrored for our side by
        /// OUR_ONE_HAND_SOLDIER and OUR_TWO_HAND_SOLDIER below.
        /// </summary>
        public const string ENEMY_ONE_HAND_SOLDIER = "EnemyOneHandSoldier";
        public const string ENEMY_TWO_HAND_SOLDIER = "EnemyTwoHandSoldier";

        #endregion

        /// <summary>
        /// Holds the same string as SWORDMAN_PREFAB and SHIELDMAN_PREFAB, so all three constants
        /// name one prefab.
        /// </summary>
        public const string OUR_ONE_HAND_SOLDIER = "OurOneHandSoldier";
        public const string OUR_TWO_HAND_SOLDIER = "OurTwoHandSoldier";

        /// <summary>
        /// Six boss prefab names, EnemyBoss1 to EnemyBoss6; GameData keeps boss hit points per
        /// instance in BossInfoList.
        /// </summary>
        public const string ENEMY_BOSS1_SOLDIER = "EnemyBoss1";
        public const string ENEMY_BOSS2_SOLDIER = "EnemyBoss2";
        public const string ENEMY_BOSS3_SOLDIER = "EnemyBoss3";
        public const string ENEMY_BOSS4_SOLDIER = "EnemyBoss4";
        public const string ENEMY_BOSS5_SOLDIER = "EnemyBoss5";
        public const string ENEMY_BOSS6_SOLDIER = "EnemyBoss6";

        /// <summary>
        /// Three road-block enemy prefabs; GameData keeps their hit points per instance in
        /// RoadBlockInfoList.
        /// </summary>
        public const string ENEMY_ROAD_BLOCK_1_SOLDIER = "RoadBlock1EnemySoldier";
        public const string ENEMY_ROAD_BLOCK_2_SOLDIER = "RoadBlock2EnemySoldier";
        public const string ENEMY_ROAD_BLOCK_3_SOLDIER = "RoadBlock3EnemySoldier";

        /// <summary>
        /// Equals both the number of OUR_SOLDIER_n constants and SOLDIER_MAX_LEVEL, which are all
        /// 30.
        /// </summary>
        public const int SOLDIER_MAX_TYPE = 30;                   //士兵类型
        public const string GIANTMAN_PREFAB = "GiantMan";

        public const float SEND_ENEMY_OCCUPIED_DELAY = 3f;     //占领失败，敌兵会立刻出发。设置延迟让我方士兵说话

        public const string CAMP_SWORDMAN_DEFAULT_STARVIEW_PREFAB = "CampSwordManStarView0";
        public const string CAMP_SWORDMAN_PREFAB = "CampSwordMan";  //兵营的预制件剑士的名称

        public const int CAMP_MAX_STAR_LEVEL = 7;                 //兵营共有7个等阶，1、2、3、4、5、6、7
        public const int SOLDIER_MAX_LEVEL = 30;                  //士兵最大等级
        public const int CAMP_DEFAULT_LEVEL = 50;                 //兵营默认等级
        public const int CUSTOMER_TYPE_MAX_COUNT = 12;            //顾客类型数量
        /// <summary>
        /// Soldiers have 3 star levels, fewer than the camp's 7 in CAMP_MAX_STAR_LEVEL.
        /// </summary>
        public const int SOLDIER_MAX_STAR_LEVEL = 3;
        public const int MAIN_TASK_MAX_COUNT = 50;                //主线单元格数
        public const int PLAY_COUNT = 3;                          //主线关卡的一半，用于关卡名称三位数保存

        /// <summary>
        /// Animation indices run from 0 to 5. Moving and move-attacking each have two variants,
        /// numbered 1 and 3 for the first and 4 and 5 for the second, so the values are not grouped
        /// by kind.
        /// </summary>
        public const int ANIM_IDLE = 0;
        public const int ANIM_MOVE_1 = 1;
        public const int ANIM_CHEER = 2;
        public const int ANIM_MOVE_ATTACK_1 = 3;
        public const int ANIM_MOVE_2 = 4;
        public const int ANIM_MOVE_ATTACK_2 = 5;

        /// <summary>
        /// With BATTLE_SLOT_COUNT of 4 per side, a battle has 4 + 4 = 8 chosen characters, of which
        /// SHOW_BATTLE_COUNT limits the top display to 3.
        /// </summary>
        public const int SHOW_BATTLE_COUNT = 3;    //显示战场上方仅3个兵
        public const int BATTLE_FIELD_SIZE = 12; //战场长度12
        public const int BATTLE_SLOT_COUNT = 4; //每一方选4个角色

        //手动召唤爆兵时间
        public const float MANUAL_SUMMON_TIME = 2f;

        /// <summary>
        /// Type of food production every 2 seconds
        /// </summary>
        public const float FOOD_INCREASE_DELAY_TIME = 2f; 

        /// <summary>
        /// Ad placement names; note that AD_BONUS_REWARD holds "MainReward".
        /// </summary>
        public const string AD_MAIN_INTER = "MainInter";
        public const string AD_BONUS_REWARD = "MainReward";
        /// <summary>
        /// 3 × 60 × 60 = 10800, so this value is in seconds.
        /// </summary>
        public const float AD_MAX_TIME = 10800f;//game time 3 hour

        /// <summary>
        /// Effect prefab names; the die effects for our and enemy soldiers are blue and red
        /// variants of one cube-break effect.
        /// </summary>
        public const string EFFECT_FIREWORK = "EffectFirwork";
        public const string EFFECT_OUR_SOLDIER_DIE = "Par_CubeBreak-blue Variant";
        public const string EFFECT_ENEMY_SPAWN_POS = "EffectEnemySoldierSpawnPos";
        public const string EFFECT_ENEMY_SOLDIER_DIE = "Par_CubeBreak-red Variant";
        public const string EFFECT_OUR_SPAWN_POS = "EffectOurSoldierSpawnPos";
        public const string EFFECT_SPAWN_OUR_SOLDIER = "SpawnSoldierEffect";
        public const string EFFECT_OUR_GIANT_ATTACK = "GiantManAttackEffect";
        public const string EFFECT_GIANT_MAN_DIE = "GiantManDieEffect";
        public const string EFFECT_ROAD_BLOCK_DIE = "RoadBlockDieEffect";
        public const string EFFECT_BOSS_DIE = "BossDieEffect";
        public const string PLAYER_SHADOW_MATERIAL = "GameObj/PlayerShadowMat/PlayerShadowMat";

        /// <summary>
        /// From here on, values are folder paths under GameObj rather than bare names.
        /// Resources.Load takes such paths relative to a Resources folder and without a file
        /// extension.
        /// </summary>
        public const string WEAPON_MAT1 = "GameObj/WeaponMat/SimpleItems";
        public const string WEAPON_MAT2 = "GameObj/WeaponMat/SimpleApocalypse";
        public const string WEAPON_MAT3 = "GameObj/WeaponMat/SimpleInteriorsHouses";
        public const string WEAPON_MAT4 = "GameObj/WeaponMat/SimpleShopInteriors";

        /// <summary>
        /// ENEMY_MAT and OUR_MAT are different paths from MAT_ENEMY_NORMAL and MAT_OUR_NORMAL,
        /// which BlackBox loads.
        /// </summary>
        public const string BUILDING_MAT = "GameObj/BuildingMat/BuildingMat2";
        public const string OUR_CAMP_MAT = "GameObj/BuildingMat/OurCamp";
        public const string ENEMY_MAT = "GameObj/SoldierMat/EnemySoldierAniInstacingMat";
        public const string OUR_MAT = "GameObj/SoldierMat/OurSoldierAniInstacingMat";

        /// <summary>
        /// BlackBox loads its cached materials from these paths.
        /// </summary>
        public const string MAT_ENEMY_NORMAL = "GameObj/SoldierMat/EnemySoldierMat";
        public const string MAT_OUR_NORMAL = "GameObj/SoldierMat/OurSoldierMat";
        public const string MAT_OUR_REINFORCEMENTS = "GameObj/SoldierMat/ReinforcementsMat";
        /// <summary>
        /// BlackBox has no getter for this path; its four getters use the enemy, our,
        /// reinforcements and helmet paths.
        /// </summary>
        public const string MAT_ROAD_BLOCK_PATH = "GameObj/RoadBlockMat/RoadBlockMat";
        public const string MAT_HELMET = "GameObj/HelmetMat/HelmetMat";

        #region SOUND
        /// <summary>
        /// Most of these values lack the "Sound_" prefix used above; OCCUPY_SUCCESS_SOUND has it.
        /// </summary>
        public const string DEFAULT_SOUND = "default_UIBtn";
        public const string OUR_SOLDIER_ENTER_BUILDING_SOUND = "EnterBuilding";
        public const string YOU_COME_OVER = "YouComeOver";
        public const string OCCUPY_SUCCESS_SOUND = "Sound_OccupySuccess";
        #endregion
    }
}
