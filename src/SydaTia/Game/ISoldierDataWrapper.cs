/*
 * Read access to a soldier type's stats: HP, upgrade cost, ranges, speeds, body size, weapon and
 * kill reward.
 */
namespace SydaTia.Game
{
    public interface ISoldierDataWrapper
    {
        SoldierType GetSoldierType();
        double GetHP();
        double GetUpgradeCost();
        float GetAtkRange();
        float GetMoveSpeed();
        float GetRushSpeed();
        float GetBodySize();
        WeaponType GetWeaponType();
        double GetKillReward();
    }
}
