/*
 * Soldier skin categories; None, value 0, is the default.
 */
namespace SydaTia.Game
{
    public enum SkinSoldierType
    {
        None,
        EnmeyNormal,        //野外敌人
        OurNormal,          //基地敌人
        OurReinforcement,   //援军
    }
}
