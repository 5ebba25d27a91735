/*
 * Spawns a skill's start effect after a configured delay, at a named bone or the root, restarts
 * its particle systems, and can parent it to that bone. The effect is removed after its survival
 * time by destroying this component, whose OnDestroy destroys the effect. As a result, the effect
 * lives exactly as long as this component.
 */
using UnityEngine;
using config;

namespace LittleEmpire2.SkillPlayer
{
	public class StartEffectPlayer : MonoBehaviour {

		private PBSkillEffectDetailConf data;
		
		private GameObject effect;
		
		public void Execute(PBSkillEffectDetailConf data)
		{
			// Nothing is scheduled without a start effect name; data keeps only the latest config,
			// so pending StartEffect calls read whatever the last Execute stored.
			if(string.IsNullOrEmpty(data.startEffectName))
			{
				return;
			}
			
			this.data = data;
			
			Invoke("StartEffect", data.startDelay);
		}
		
		private void StartEffect()
		{
			Transform boneTrans = null;
			if(!string.IsNullOrEmpty(data.boneName))
			{
				// Looks for an exact name match among active children and falls back to the root.
				Transform [] tranObjectList = gameObject.GetComponentsInChildren<Transform>();
				foreach(Transform tmp in tranObjectList)
				{
					if(tmp.name == data.boneName)
					{
						boneTrans = tmp;
						break;
					}
				}
			}
			
			if(boneTrans == null)
			{
				boneTrans = transform;
			}
			
			if(App.ResourceMgr.LoadRes(data.startEffectName) == null)
			{
				Logger.LogError("effect is null, " + data.startEffectName);
				return;
			}
			
			effect = Instantiate(App.ResourceMgr.LoadRes(data.startEffectName)) as GameObject;
			
			// Config axes are remapped: config Z becomes world X, Y stays, and negated config X
			// becomes world Z.
			effect.transform.position = boneTrans.position + new Vector3(data.startPositionZ, data.startPositionY, -data.startPositionX);
			effect.transform.rotation = transform.rotation;
			
			var particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
			
			foreach(var comp in particleSystem)
			{
				// Clear, Simulate(0) and Play restart each particle system from its beginning.
				comp.Clear();
				comp.Simulate(0);
				comp.Play();
			}
			
			if(data.followPoint)
			{
				effect.transform.parent = boneTrans;
			}
			
			Invoke("DestoryEffect", data.survivalTime);
		}

		public void DestoryEffect()
		{
			// Destroys this component only, not its GameObject; OnDestroy then removes the effect.
			Destroy(this);
		}
		
		public void OnDestroy()
		{
			if(effect != null)
			{
				Destroy(effect);
			}
		}
	}
}
