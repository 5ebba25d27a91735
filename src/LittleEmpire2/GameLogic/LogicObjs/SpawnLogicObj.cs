/*
 * Its DestoryGameObject override passes go to the effect manager's RemoveEffect instead of
 * destroying it here.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class SpawnLogicObj : LogicObj
	{
		protected override void DestoryGameObject ()
		{
			App.Game.EffectMgr.RemoveEffect(go);
		}
	}
}
