/*
 * Central soldier contract, attackable and with entity lifecycle, exposing model, view,
 * navigation, animation, state, camp, opposing camp and AI, plus move and attack commands.
 */
using System;
using UnityEngine;

namespace SydaTia.Game
{
	public interface ISoldierController : IAttackableObj, IEntityController
	{
		SoldierModel GetModel();
		SoldierViewBase GetView();
		INavAgent GetNavAgent();
		IAnimateController GetAnimCtr();
		SoldierStateCtr GetSoldierStateCtr();
		SoldierCampType GetSoldierCampType();
		SoldierCampType OppositionCampType();
		ISoldierAI GetSoldierAI();

		void StartMove(Vector3 pos, Action callback);
		void StopMove();
		void StartAttack();
	}
}
