/*
 * Loads a building's mesh prefab, diffuse texture and lightmap texture through the resource
 * manager, either synchronously or asynchronously, and assembles them once all three have arrived.
 * Each load callback stores its asset, sets its flag and calls ResReadyNotify, which acts only
 * after the last flag is set, so the callbacks may finish in any order. The assembled object gets
 * a lightmapped material and a collider sized from its meshes or the building config. It is placed
 * under the given parent and becomes the owner's Go, and large buildings loaded asynchronously
 * also play a dust effect.
 */
using System;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class BuildingLoader : LogicObjLoader
	{
		/// <summary>
		/// The flag, name and object fields form three sets, one each for the lightmap, the mesh
		/// and the diffuse texture; a flag turns true only when its callback receives a non-null
		/// asset.
		/// </summary>
		bool	lmtexLoaded;
		UnityEngine.Object lmtexObj;
		string	lmtextureName;
		bool	meshLoaded;
		string	meshName;
		UnityEngine.Object	meshObj;
		bool	texLoaded;
		string	textureName;
		UnityEngine.Object	textureObj;
		
		config.PBBuildingConf conf;
		
		private bool playDust = false;

		private Transform parentTransform;

		/// <summary>
		/// The building config is read once here; Load and AddCollider both use its width and
		/// height.
		/// </summary>
		public BuildingLoader(long guid, int type, int buildingType, Transform parentTransform)
			: base(guid, type, false)
		{
			conf = App.Game.ConfigureMgr.GetBuildingConf(buildingType);
			this.parentTransform = parentTransform;
		}
		
		public override void Load(LoaderParam param)
		{
			BuildingLoaderParam p = param as BuildingLoaderParam;
			meshName = p.meshName;
			textureName = p.texName;
			lmtextureName = p.lmtexName;
			
			// Resetting the flags makes a repeated Load wait for all three new assets instead of
			// counting earlier completions.
			meshLoaded = false;
			texLoaded = false;
			lmtexLoaded = false;
			
			// Every GetAsset call below receives width + height as its last argument, e.g. 3 + 4 =
			// 7.
			int size = conf.width + conf.height;

			// Dust is set to play only for asynchronous loads of buildings wider than 3.
			if (param.isAsyncLoad && conf.width > 3)
			{
				playDust = true;
			}

			App.ResourceMgr.GetAsset(meshName + ".prefab", meshName + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty), param.isAsyncLoad, 1, size);
			App.ResourceMgr.GetAsset(textureName + ".png", textureName + "_tex", new ResListener(OnLoadTexture, string.Empty), param.isAsyncLoad, 1, size);
			App.ResourceMgr.GetAsset(lmtextureName + ".png", textureName + "_tex", new ResListener(OnLoadlmTexture, string.Empty), param.isAsyncLoad, 1, size);
		}
		
		void ResReadyNotify()
		{
			// When the owner is null or already destroyed, the call does nothing.
			if(owner== null)
			{
				return;
			}
			if(meshLoaded && texLoaded && lmtexLoaded)
			{
				// Without a parent transform, the owner's LogicObj component is destroyed and no
				// model is built.
				if (parentTransform == null)
				{
					UnityEngine.Object.Destroy(owner);
					return;
				}
				GameObject newGo = (GameObject)GameObject.Instantiate(meshObj);
				Texture tex = textureObj as Texture;
				Texture lmtex = lmtexObj as Texture;
				MeshRenderer render = newGo.GetComponentInChildren<MeshRenderer>();
				if (render != null)
				{
					SetMaterial(render, tex, lmtex);
					AddCollider(newGo, conf);
				}
				// Setting transform.parent keeps world scale, so the local scale is saved and
				// restored to keep the prefab's own scale under the new parent.
				Vector3 originScale = newGo.transform.localScale;
				newGo.transform.parent = parentTransform;
				newGo.transform.localScale = originScale;
				owner.Go = newGo;
				if (playDust)
				{
					// width/2 is integer division, so a building of width 5 passes 2.
					SampleBuildingSelectedState.PlayDustEffect(newGo.transform, conf.width/2);
				}
			}
		}

		static void SetMaterial(MeshRenderer render, Texture tex, Texture lmtex)
		{
			if (render == null)
			{
				return;
			}
			// The shared material is edited, so the change reaches every renderer that uses this
			// material asset, not only this building.
			Material material = render.sharedMaterial;
			material.shader = Shader.Find("Custom/Lightmapped/Diffuse");
			material.SetTexture("_MainTex", tex);
			material.SetTexture("_LightMap", lmtex);
			material.SetColor("_Color", Color.white);
		}
		
		void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
		{
			// A null asset leaves the flag false, so this building is never assembled.
			if(null == Obj)
			{
				return;
			}
			meshObj = Obj;
			meshLoaded = true;
			
			ResReadyNotify();
		}

		void OnLoadTexture(UnityEngine.Object Obj, string param)
		{
			if (null == Obj)
			{
				return;
			}
			
			textureObj = Obj;
			texLoaded = true;
			
			ResReadyNotify();
		}
		
		void OnLoadlmTexture(UnityEngine.Object Obj, string param)
		{
			if (null == Obj)
			{
				return;
			}
			
			lmtexObj = Obj;
			lmtexLoaded = true;
			
			ResReadyNotify();
		}
		
		void AddCollider(GameObject go, config.PBBuildingConf conf)
		{
			var boxCollider = AddBoxCollider(go, true);

			// When the root has no MeshRenderer, the collider is fitted to the combined world
			// bounds of all child renderers, converted into the root's local space.
			if (go.GetComponent<MeshRenderer>() == null)
			{
				var meshRenders = go.GetComponentsInChildren<MeshRenderer>();
				if (meshRenders != null)
				{
					// Because the bounds start at the root position with zero size, the box always
					// includes the root's own position.
					var bounds = new Bounds(go.transform.position, Vector3.zero);
					foreach (var meshRender in meshRenders)
					{
						bounds.Encapsulate(meshRender.bounds);
					}

					var min = go.transform.InverseTransformPoint(bounds.min);
					var max = go.transform.InverseTransformPoint(bounds.max);
					// Absolute values are taken because a negative or rotated root scale can make
					// max smaller than min on an axis.
					var s = max - min;

					boxCollider.center = (min + max) / 2;
					boxCollider.size = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				}
			}
			else
			{
				// Otherwise the automatically sized collider is widened to at least the config's
				// width on X and height on Z, e.g. size (2,1,2) for a 3 x 4 building becomes
				// (3,1,4).
				var size = boxCollider.size;
				boxCollider.size = new Vector3(Math.Max(conf.width, size.x), size.y, Math.Max(conf.height, size.z));
			}
		}
	}
}
