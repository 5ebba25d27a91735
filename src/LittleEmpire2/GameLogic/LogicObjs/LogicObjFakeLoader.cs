/*
 * Makes an object that already exists in the scene the Go of a LogicObj: Load just passes the
 * GameObject from a SingleObjectFakeLoaderParam to the owner.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public sealed class LogicObjFakeLoader : LogicObjLoader
	{
		public LogicObjFakeLoader(long guid, int type)
			: base(guid, type, false)
		{}
		
		public override void Load(LoaderParam param)
		{
			SingleObjectFakeLoaderParam p = param as SingleObjectFakeLoaderParam;
			owner.Go = p.obj;
		}
		
	}
}
