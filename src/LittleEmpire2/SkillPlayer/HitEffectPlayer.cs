/*
 * Spawns a hit effect on a character, placed near a spine-like bone, a head-like bone or the root
 * depending on positionType, shifted by per-warrior offsets from the WarriorComp config. The
 * effect is only positioned once, not parented, and gets a Deleter component.
 */
using UnityEngine;
using System.Collections.Generic;

using config;

namespace LittleEmpire2.SkillPlayer
{
	public class HitEffectPlayer : MonoBehaviour {
	    public Dictionary<string, Transform> boneDic = new Dictionary<string, Transform>();				
		/// <summary>
		/// Returns the first transform, inactive ones included, whose name contains name as a
		/// substring; falls back to this transform when none matches.
		/// </summary>
		public Transform FindTargetBone(string name)
		{
			Transform[] transLists = GetComponentsInChildren<Transform>(true);
			foreach(Transform trans in transLists)
			{
				if(trans.name.IndexOf(name) != -1)
				{
					return trans;
				}
			}
			return this.transform;
		}
		
		public void Execute(string effectName, int positionType)
		{
			if (string.IsNullOrEmpty(effectName))
			{
				return;
			}
			
			// Caches active child transforms by name; when names repeat, the first one found is
			// kept.
			Transform [] tranObjectList = gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform tmp in tranObjectList)
			{
				if(!boneDic.ContainsKey(tmp.name))
				{
					boneDic.Add(tmp.name, tmp);
				}
			}
			
			GameObject effect = Instantiate(App.ResourceMgr.LoadRes(effectName)) as GameObject;
			
			if (effect == null)
			{
				Logger.LogError("effect is null, " + effectName);
				return;
			}
			
			// Requires a WarriorComp on the same object.
			var warriorComps = gameObject.GetComponent<WarriorComp>();
			var itemData = warriorComps.conf;
			if(itemData == null)
			{
				Logger.LogError("warrior conf is null, gid is " + warriorComps.gid);
				return;
			}
			
			var followBone = this.transform;
			// 1 uses the chest offsets at a "Spine" bone; 2 and 5 use the head offsets at a "Head"
			// bone; any other value uses the root position with no offset.
			switch(positionType)
			{
			case 1:
				followBone = FindTargetBone("Spine");
				effect.transform.position = followBone.position + new Vector3(itemData.chestPositionX, itemData.chestPositionY, itemData.chestPositionZ);
				break;
			case 2:
			case 5:
				followBone = FindTargetBone("Head");
				effect.transform.position = followBone.position + new Vector3(itemData.headPositionX, itemData.headPositionY, itemData.headPositionZ);
				break;
			default:
				effect.transform.position = followBone.position;
				break;
			}

			effect.AddComponent<Deleter>();
		}
	}
}
