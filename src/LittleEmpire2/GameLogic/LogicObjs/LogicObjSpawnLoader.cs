/*
 * Uses the LogicObjSpawn holder prefab and gets its visual object from the scene manager's
 * SpawnBattlePrefab by resource name, instead of instantiating it directly.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public sealed class LogicObjSpawnLoader : LogicObjLoader
	{
		public LogicObjSpawnLoader(long guid, int type)
			: base(guid, type, false)
		{}
		
		public override void Load(LoaderParam param)
		{
			SpawnLoaderParam p = param as SpawnLoaderParam;
			owner.Go = App.Game.LogicSceneMgr.SpawnBattlePrefab(p.resName);
		}

		protected override UnityEngine.Object LoadResObj()
		{
			return Resources.Load("LogicObjSpawn");
		}
	}
}
