/*
 * Builds characters from a mesh prefab and a texture that are requested through the resource
 * manager. Each callback records its asset and calls ResReadyNotify, which assembles the character
 * only once both the mesh and the texture are present. It assigns a Mobile/Diffuse material and
 * runs the Initiated hook for subclasses. It then adds the shadow and equipment effects, applies
 * the parent, scale and position, gives the object to the owner and drops its references.
 * CopyAnimation and InitShadow are static helpers that other code can call directly.
 */
using System;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class CharacterLoader : LogicObjLoader
	{
		/// <summary>
		/// Kept from Load until assembly, because ResReadyNotify reads the shadow, effects, parent,
		/// scale and position from it; it is nulled afterwards.
		/// </summary>
		CharacterLoaderParam param;
		
		bool		aniLoaded;
		bool		meshLoaded;
		bool		texLoaded;
		UnityEngine.Object		aniObj;
		UnityEngine.Object		meshObj;
		UnityEngine.Object 	textureObj;
		
		public CharacterLoader(long guid, int type, bool addImm=false)
			: base(guid, type, addImm)
		{}
		
		public override void Load(LoaderParam p)
		{
			param = p as CharacterLoaderParam;
			string tname   = param.texName;
			string mesh   = param.meshName;
			// In BuildingLoader the fifth GetAsset argument carries isAsyncLoad; here it is false,
			// so the mesh and texture are requested without the async flag whatever the param
			// says.
			App.ResourceMgr.GetAsset(mesh + ".prefab", mesh + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty),  false, 0, 0);	
			
			
			// The first 13 characters of the texture name form its second GetAsset argument, so
			// texName must be at least 13 characters long or Substring throws.
			var idx = tname.Substring(0, 13);
			
			App.ResourceMgr.GetAsset(tname + ".png", idx + "_tex", new ResListener(OnLoadTexture, string.Empty),  false, 0, 0);
		}

		/// <summary>
		/// Runs after the material is set and before the shadow and effects are added; the base
		/// does nothing and MonsterLoader overrides it.
		/// </summary>
		protected virtual void Initiated(GameObject go)
		{
		}


		void ResReadyNotify()
		{
			if(meshLoaded && texLoaded)
			{
				if(owner == null)
				{
					return;
				}
				
				GameObject newGo = (GameObject)GameObject.Instantiate(meshObj);
				
				// Textures whose names start with "h_" in any letter case go through
				// MaterialModifier, which works on per-renderer material instances; other textures
				// are written straight into the shared materials.
				if (textureObj.name.StartsWith("h_", StringComparison.OrdinalIgnoreCase))
				{
					MaterialModifier.ModifySkinnedMeshMaterial( newGo, material=>{
						material.shader = Shader.Find("Mobile/Diffuse");
						material.mainTexture = textureObj as Texture;
					});
				}
				else
				{
					var skinMeshRendes = newGo.GetComponentsInChildren<SkinnedMeshRenderer>();
					foreach(var skinMeshRender in skinMeshRendes)
					{
						skinMeshRender.sharedMaterial.shader = Shader.Find("Mobile/Diffuse");
						skinMeshRender.sharedMaterial.mainTexture = textureObj as Texture;
					}

					// Skinned renderers take precedence, and plain MeshRenderers are changed only
					// when the model has no skinned ones.
					if (skinMeshRendes.Length == 0)
					{
						var meshRenders = newGo.GetComponentsInChildren<MeshRenderer>();
						foreach(var meshRender in meshRenders)
						{
							meshRender.sharedMaterial.shader = Shader.Find("Mobile/Diffuse");
							meshRender.sharedMaterial.mainTexture = textureObj as Texture;
						}
					}
				}

				// init controller
				Initiated(newGo);
				
				// init shadow
				InitShadow(newGo, param.shadowX, param.shadowY);

				//equipEffects
				LogicObjFactory.SuitWarriorEffect(newGo, param.effectDetailList);
				
				if(param.parent != null)
				{
					newGo.transform.parent = param.parent;
				}
				
				float scale = param.scale;
				// Scale and local position are applied after reparenting, so they are relative to
				// param.parent when one is given.
				newGo.transform.localScale = new Vector3(scale, scale, scale);
				newGo.transform.localPosition = param.localPosition;
				
				owner.Go = newGo;
				
				meshObj = null;
				aniObj = null;
				textureObj = null;
				param = null;
			}
		}
		
		/// <summary>
		/// Makes sure go has an Animation component and copies every clip from the Animation on
		/// aniObj into it. When playAni is given, that clip loops from a random point, so several
		/// characters don't move in step. With a null aniObj it only returns the component, which
		/// may be new; a non-null aniObj must be a GameObject.
		/// </summary>
		public static Animation CopyAnimation(GameObject go, UnityEngine.Object aniObj, string playAni="idle")
		{
			Animation ani = go.GetComponent<Animation>();
			if(ani == null)
			{
				ani = go.AddComponent<Animation>();
			}
			if(null == aniObj)
			{
				return ani;
			}
			GameObject aniGo = aniObj as GameObject;
			Animation srcAni = aniGo.GetComponent<Animation>();
			
			if(srcAni != null)
			{
				foreach(AnimationState srcClip in srcAni)
				{
					var clip = srcClip.clip;
					ani.AddClip(clip, clip.name);
				}
				
				ani.playAutomatically = true;
				if(playAni!=null)
				{
					// A missing clip is logged with the object's name, and nothing is played.
					if (ani[playAni] == null)
					{
						Logger.Log("Missing ani: " + go.name);
					}
					else
					{
						ani[playAni].wrapMode = WrapMode.Loop;
						ani[playAni].normalizedTime = UnityEngine.Random.Range(0f, 1f);
						ani.Play(playAni);
					}
				}
			}
			return ani;
		}
		
		void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
		{
			if(null == Obj)
			{
				return;
			}
			meshObj = Obj;
			meshLoaded = true;
			
			ResReadyNotify();
		}

		void OnLoadAniPrefab(UnityEngine.Object Obj, string param)
		{
			if(null == Obj)
			{
				return;
			}
			aniObj = Obj;
			aniLoaded = true;
			
			ResReadyNotify();
		}
		void OnLoadTexture(UnityEngine.Object Obj, string param)
		{
			if(null == Obj)
			{
				return;
			}
			textureObj = Obj;
			texLoaded = true;
			
			ResReadyNotify();
		}

		public static void InitShadow(GameObject go, float shadowX, float shadowY)
		{
			// A zero shadowX or shadowY means the character gets no shadow.
			if(shadowX == 0 || shadowY == 0 || null == go)
			{
				return;
			}
			GameObject shadowObj = (GameObject)GameObject.Instantiate(App.ResourceMgr.LoadRes("shadow"), go.transform.position, Quaternion.identity);
			
			shadowObj.transform.parent = go.transform;
			shadowObj.transform.localPosition = Vector3.zero;
			
			// Both sizes are multiplied by 4 and Y is flattened, e.g. shadowX 1 and shadowY 0.8
			// give a scale of 4 x 0.004 x 3.2.
			shadowObj.transform.localScale = new Vector3(shadowX, 0.001f, shadowY) * 4f;
		}
	}


}
