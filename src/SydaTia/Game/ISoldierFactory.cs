/*
 * Builds a soldier controller from type, camp, view and skin, plus separate creators for an
 * animation controller, camp-based nav agent, AI, target-finding strategy and attack pattern.
 */
using BitBenderGames;
using UnityEngine;

namespace SydaTia.Game
{
    public interface ISoldierFactory
    {
        ISoldierController CreateSoldier(SoldierType type, SoldierCampType campType, SoldierViewBase view, SkinSoldierType skinType);
        IAnimateController CreateAnimateController();
        INavAgent CreateNavAgent(SoldierCampType campType);
        ISoldierAI CreateAI(SoldierType type, SoldierCampType campType);
        IFindTargetStrategy CreateFindTargetStrategy(SoldierType type);
        ISoldierAttackPattern CreateAttackPattern(SoldierType type);
    }
}
