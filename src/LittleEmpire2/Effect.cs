/*
 * Wraps one pooled effect GameObject and its particle systems, letting EffectMgr restart, pause,
 * fade out or return it to its pool. After Destroy clears both references, every other method
 * returns early.
 */
using System;
using UnityEngine;

namespace LittleEmpire2
{
	internal class Effect
	{
		private string poolName;
		private GameObject gameObject;
		private ParticleSystem[] particleSystem;

		public Effect(GameObject go, string poolName)
		{
			this.poolName = poolName;
			this.gameObject = go;
			// Passing true also collects particle systems on inactive children.
			this.particleSystem = go.GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Start()
		{
			if (this.gameObject == null || this.particleSystem == null)
				return;
			foreach (ParticleSystem particleSystem in this.particleSystem)
			{
				particleSystem.Clear();
				// Clearing and simulating to time zero before Play makes a reused pooled object
				// start from its first frame, not from its previous state.
				particleSystem.Simulate(0.0f);
				particleSystem.Play();
			}
		}

		public void RemoveSmooth()
		{
			if (this.gameObject == null || this.particleSystem == null)
				return;
			if (this.particleSystem.Length > 0)
			{
				foreach (ParticleSystem particleSystem in this.particleSystem)
				{
					// Only local-space systems are cleared and stopped; world-space ones keep
					// their emitted particles until PoolDeleter acts on the object after one
					// second.
					if (particleSystem.simulationSpace == ParticleSystemSimulationSpace.Local)
					{
						particleSystem.Clear(false);
						particleSystem.Stop(false);
					}
				}
				PoolDeleter.Active(this.gameObject, 1f);
			}
			else
				App.Game.EffectMgr.RemoveEffect(this.gameObject);
		}

		public void Destroy()
		{
			if (null == gameObject)
				return;
			App.Game.LogicSceneMgr.DespawnBattlePrefab(this.gameObject, this.poolName);
			this.gameObject = null;
			this.particleSystem = null;
		}

		public void EnableFreezing(bool enable)
		{
			if (this.gameObject == null || this.particleSystem == null)
				return;
			if (enable)
			{
				foreach (ParticleSystem particleSystem in this.particleSystem)
				{
					if (particleSystem.isPlaying && !particleSystem.name.Equals("lizituowei"))
						particleSystem.Pause(false);
				}
			}
			else
			{
				foreach (ParticleSystem particleSystem in this.particleSystem)
				{
					if (particleSystem.isPaused)
						particleSystem.Play(false);
				}
			}
		}
	}
}
