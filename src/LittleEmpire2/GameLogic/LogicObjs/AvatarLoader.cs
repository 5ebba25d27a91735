/*
 * Builds an avatar synchronously from one named resource. Load instantiates it at the origin and
 * gives its skinned materials a flat grey unlit look. It then adds a shadow child and a box
 * collider, reparents the object when a parent is given, and hands it to the owning LogicObj.
 */
using System;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class AvatarLoader : LogicObjLoader
	{
		public AvatarLoader(long guid, int type)
			: base(guid, type, false)
		{}
		
		public override void Load(LoaderParam param)
		{
			SingleObjectLoaderParam p = param as SingleObjectLoaderParam;
			UnityEngine.Object o = App.ResourceMgr.LoadRes(p.resName);
			
			
			GameObject newGo = (GameObject)GameObject.Instantiate(o);
			newGo.transform.position = Vector3.zero;
			
			MaterialModifier.ModifySkinnedMeshMaterial( newGo, material=>{
				material.shader = Shader.Find("Custom/Unlit");
				// 158/255 is about 0.62 in every channel, which gives a uniform mid-grey tint.
				material.color = new Color(158f/255f, 158f/255f, 158f/255f);
			});
			
			InitShadow(newGo);
			AddBoxCollider(newGo, true);
			
			if(p.parent != null)
			{
				newGo.transform.parent = p.parent;
			}
			
			owner.Go = newGo;
		}
		
		void InitShadow(GameObject go)
		{
			GameObject shadowObj = (GameObject)GameObject.Instantiate(App.ResourceMgr.LoadRes("shadow"), go.transform.position, Quaternion.identity);
			
			shadowObj.transform.parent = go.transform;
			shadowObj.transform.localPosition = Vector3.zero;
			
			// With Y flattened to 0.001 and everything multiplied by 4, the shadow gets a local
			// scale of 6 x 0.004 x 6 under the avatar.
			shadowObj.transform.localScale = new Vector3(1.5f, 0.001f, 1.5f) * 4f;
		}
	}
}
