/*
 * Defines the parameter objects passed to the loaders' Load methods. Each loader casts the base
 * LoaderParam to the subclass it expects, so the kind of param must match the loader. The base
 * class carries only the asynchronous-load flag, which BuildingLoader reads.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public abstract class LoaderParam
	{
		/// <summary>
		/// Defaults to false and is set after construction, because no constructor takes it.
		/// </summary>
		public bool 			isAsyncLoad = false;
	}

	public class SingleObjectLoaderParam : LoaderParam
	{
		public string 		resName = string.Empty;
		public Transform 	parent = null;
		
		public SingleObjectLoaderParam(string name, Transform parent)
		{
			this.resName = name;
			this.parent = parent;
		}
	}

	public class SpawnLoaderParam : LoaderParam
	{
		public string 		resName = string.Empty;

		public SpawnLoaderParam(string name)
		{
			this.resName = name;
		}
	}
	
	/// <summary>
	/// Carries a GameObject that already exists; LogicObjFakeLoader hands it to its owner without
	/// loading anything.
	/// </summary>
	public class SingleObjectFakeLoaderParam : LoaderParam
	{
		public GameObject obj = null;
		public SingleObjectFakeLoaderParam(GameObject res)
		{
			this.obj = res;
		}
	}
	
	public class CharacterLoaderParam : LoaderParam
	{
		// resources path
		public string	meshName = string.Empty;
		public string   texName	= string.Empty;
		// visual effect param
		public float scale = 1f;
		public float shadowX, shadowY;
		/// <summary>
		/// Neither constructor sets localPosition, so it stays Vector3.zero unless it is assigned
		/// afterwards.
		/// </summary>
		public Vector3 localPosition;
		public Transform parent = null;

		/// <summary>
		/// Always a fresh list; Initiate copies the caller's entries into it, so later edits to the
		/// caller's list don't reach this param.
		/// </summary>
		public System.Collections.Generic.List<config.PBSkillEffectDetailConf> effectDetailList = new System.Collections.Generic.List<config.PBSkillEffectDetailConf>();

		public CharacterLoaderParam(config.PBWarriorItemConf conf, UnityEngine.Transform parent = null)
		{
			// The category number is turned into text and parsed case-insensitively as a
			// WarriorCategory; heroes are drawn at 0.7 scale and all others at 1.
			var warriorCat = (LBE.WarriorCategory)System.Enum.Parse(typeof (LBE.WarriorCategory),conf.category.ToString(), true);

			float scale = warriorCat == LBE.WarriorCategory.HERO ? 0.7f : 1f;
			this.Initiate(conf.model, conf.texture, scale, conf.shadowX, conf.shadowY, conf.effectDetailList, parent);
		}

		public CharacterLoaderParam(string mesh, string tex, float scale, float shadowX, float shadowY, System.Collections.Generic.List<config.PBSkillEffectDetailConf> effectDetailList = null, UnityEngine.Transform parent = null)
		{
			this.Initiate(mesh, tex, scale, shadowX, shadowY, effectDetailList, parent);
		}

		private void Initiate(string mesh, string tex, float scale, float shadowX, float shadowY, System.Collections.Generic.List<config.PBSkillEffectDetailConf> effectDetailList, UnityEngine.Transform parent)
		{
			this.meshName = mesh;
			this.texName = tex;
			this.scale = scale;

			this.shadowX = shadowX;
			this.shadowY = shadowY;

			this.parent = parent;

			if(effectDetailList != null)
			{
				this.effectDetailList.AddRange(effectDetailList);
			}
		}
	}
	
	public class BuildingLoaderParam : LoaderParam
	{
		public string meshName = string.Empty;
		public string	texName	= string.Empty;
		public string lmtexName = string.Empty;

		public bool RemoteBuilding;
		
		public BuildingLoaderParam(string mesh, string tex, string lmtex, bool RemoteBuilding)
		{
			this.meshName	= mesh;
			this.texName	= tex;
			lmtexName	= lmtex;
			this.RemoteBuilding = RemoteBuilding;
		}
	}
	
	public class AvatarLoaderParam : LoaderParam
	{
		public string boneName = string.Empty;
		public string[] avatars;
		
		public AvatarLoaderParam(string boneName, string[] avatars)
		{
			this.boneName = boneName;
			this.avatars = avatars;
		}
	}

	/// <summary>
	/// Wraps an existing terrain object and exposes it read-only through TerrainGameObject.
	/// </summary>
	public class TerrainLoaderParam : LoaderParam
	{
		public TerrainLoaderParam(GameObject TerrainGameObj)
		{
			this.Go = TerrainGameObj;
		}
		GameObject Go;
		public GameObject TerrainGameObject
		{
			get
			{
				return Go;
			}
		}
	}
}
