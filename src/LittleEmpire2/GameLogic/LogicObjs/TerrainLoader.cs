/*
 * Takes an existing terrain GameObject from a TerrainLoaderParam; Load adds a box collider, with a
 * kinematic Rigidbody when the collider is new, and assigns the terrain as the owner's Go without
 * loading anything.
 */
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class TerrainLoader : LogicObjLoader
	{
		public TerrainLoader(long guid, int type)
			: base(guid, type, false)
		{
		}
		
		public override void Load(LoaderParam param)
		{
			GameObject newGo	= ((TerrainLoaderParam)param).TerrainGameObject;
			AddBoxCollider(newGo, true);
			
			owner.Go = newGo;
		}
	}
}
