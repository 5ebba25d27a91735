/*
 * Loads a warrior's mesh prefab and main texture through App.ResourceMgr, plus an animation prefab
 * and a normal-map texture when asked, then builds the character GameObject once the requested
 * assets have arrived. Make starts the loads. Each load callback stores its object, sets its flag
 * and calls ResReadyNotify. ResReadyNotify instantiates the mesh only while making is set and all
 * four flags are true. Make presets the flags of assets it will not request, so those never block
 * the build. Clear destroys the built character and stops waiting for a pending build.
 */
using UnityEngine;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;


namespace LittleEmpire2.SkillPlayer{
	public class CharMaker {
		private bool aniLoaded = false;
		private Object aniObj;
		private OnResLoaded callback;
		private bool async;
		private PBWarriorItemConf conf;
		private bool meshLoaded = false;
		private Object meshObj;
		private bool texLoaded = false;
		private Object textureObj;
        private bool nmlTexLoaded = false;
        private Object nmlTextureObj;

        private bool enableNormalTex = false;
		private bool loadAni = false;

		private GameObject charGo;
		private bool making = false;
		
		/// <summary>
		/// Defaults: no normal map, synchronous loading, animation loaded.
		/// </summary>
		public CharMaker(PBWarriorItemConf conf, OnResLoaded callback = null) : this(conf, false, false, true, callback){
			
		}

        public CharMaker(PBWarriorItemConf conf, bool enableNormalTex, bool async, OnResLoaded callback = null)
            :this(conf, enableNormalTex, async, true, callback){

		}

        public CharMaker(PBWarriorItemConf conf, bool enableNormalTex, bool async, bool loadAni, OnResLoaded callback = null){
			this.conf = conf;
			this.callback = callback;
			this.async = async;
			this.loadAni = loadAni;
            this.enableNormalTex = enableNormalTex;
		}
		
		public void Make(){
			making = true;

            // Assets that will not be requested start as loaded, so the all-loaded check in
            // ResReadyNotify does not wait for them.
            nmlTexLoaded = !enableNormalTex;
			aniLoaded = !loadAni;

			// The texture cache key is the first 13 characters of conf.texture; a shorter name
			// makes Substring throw.
			string baseTexUrl = conf.texture.Substring(0, 13);
			// The animation path drops everything from the last underscore of the model name, so
			// "abc_01" gives "abc_ani.prefab"; a model name without an underscore makes Substring
			// throw.
			string baseUrl = conf.model.Substring(0, conf.model.LastIndexOf("_"));
			App.ResourceMgr.GetAsset (conf.model + ".prefab", 
			                                          conf.model + ".prefab",
			                                          new LittleEmpire2.Base.ResMgr.ResListener(OnLoadMeshPrefab), async);
			
			App.ResourceMgr.GetAsset (conf.texture + ".png", baseTexUrl + "_tex",
			                                          new LittleEmpire2.Base.ResMgr.ResListener(OnLoadTexture), async);
			
			if (loadAni) {
				App.ResourceMgr.GetAsset (baseUrl + "_ani.prefab", 
			                                          baseUrl + "_ani.prefab",
			                                          new LittleEmpire2.Base.ResMgr.ResListener(OnLoadAniPrefab), async);
			}

            if (enableNormalTex)
            {
                App.ResourceMgr.GetAsset(conf.texture + "_n.tga", baseTexUrl + "_tex",
                    new LittleEmpire2.Base.ResMgr.ResListener(OnLoadNormalTexture), async);
            }
		}

		private void OnLoadMeshPrefab(UnityEngine.Object Obj, string path) {
			// A null mesh only logs and returns without setting meshLoaded, so no character is
			// built for this Make call.
			if (null == Obj){
                Logger.LogError("create mesh failed");
				return;
			}
			this.meshObj = Obj;
			this.meshLoaded = true;
			ResReadyNotify();
		}

		private void OnLoadAniPrefab(UnityEngine.Object Obj, string path) {
			if (null == Obj){
                Logger.LogError("create ani failed");
				return;
			}
			this.aniObj = Obj;
			this.aniLoaded = true;
			ResReadyNotify();
		}

        private void OnLoadNormalTexture(UnityEngine.Object Obj, string path)
        {
            // Unlike the other callbacks, a null normal map still counts as loaded, and
            // ResReadyNotify then falls back to the diffuse shader.
            if (Obj != null)
            {
                Logger.Log("create normal text success " + conf.model);
            }
            nmlTextureObj = Obj;
            nmlTexLoaded = true;
            ResReadyNotify();
        }

		private void OnLoadTexture(UnityEngine.Object Obj, string path) {
			if (null == Obj){
                Logger.LogError("create normal failed");
				return;
			}
			this.textureObj = Obj;
			this.texLoaded = true;
			ResReadyNotify();
		}

		private void ResReadyNotify(){
			// Callbacks that arrive after a build has finished, or after Clear, are ignored.
			if (!making) return;
            if (meshLoaded && texLoaded && aniLoaded && nmlTexLoaded)
            {

                // With a normal map, every skinned mesh material gets the bumped specular shader
                // and both textures; otherwise it gets the mobile diffuse shader with the main
                // texture only. The callback's second argument reports which of these was used.
                charGo = Object.Instantiate( meshObj, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				if (loadAni) {
					CharacterLoader.CopyAnimation(charGo, aniObj, "idle");
                }
                Texture tex = textureObj as Texture;
                Texture normalTex = nmlTextureObj as Texture;
                MaterialModifier.ModifySkinnedMeshMaterial(charGo, delegate(Material material)
                {
                    if (normalTex != null)
                    {
                        material.shader = Shader.Find("Custom/Bumped Specular");
                        material.mainTexture = tex;
                        material.SetTexture("_MainTex2", normalTex);
                    }
                    else
                    {
                        material.shader = Shader.Find("Mobile/Diffuse");
                        material.mainTexture = tex;
                    }
                });
                if (callback != null)
                {
                    callback(charGo, normalTex != null);
                }
				// The flags and references are reset only after the callback runs. nmlTexLoaded is
				// left as it is, because Make sets it again on the next call.
				meshLoaded = false;
				texLoaded = false;
                aniLoaded = false;
				meshObj = null;
				aniObj = null;

				textureObj = null;
				nmlTextureObj = null;
				making = false;
			}
		}

		/// <summary>
		/// Loads that are already requested still finish and set their flags, but ResReadyNotify
		/// builds nothing while making is false.
		/// </summary>
		public void Clear(){
			if (charGo != null){
				Object.Destroy(charGo);
				charGo = null;
			}
			making = false;
		}

		public delegate void OnResLoaded(GameObject go, bool hasNormalMap);
	}
}
