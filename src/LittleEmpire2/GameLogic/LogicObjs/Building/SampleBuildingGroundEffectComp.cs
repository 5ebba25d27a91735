/*
 * Draws a ground overlay under a building, sized from its footprint, and switches its texture to
 * show placement feedback. LoadChildGo builds the overlay and applies any flag set before loading.
 * SetTexFlag swaps between the shared default material and a per-instance material carrying the
 * transform or forbidden texture. OnDestroy frees the instance material and unloads the lazily
 * loaded textures.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    using Assets.Scripts.GameLogic.LogicObjs;
    using System;
    using UnityEngine;

    public class SampleBuildingGroundEffectComp : ChildLogicObjComp
    {
        private Texture2D texDefault;
        private Texture2D texForbiden;
        private Texture2D texTranform;
        /// <summary>
        /// -1 means no flag applied. It is stored even while there is no child object, so
        /// LoadChildGo can apply the pending flag later.
        /// </summary>
        private int texFlag = -1;
        /// <summary>
        /// Per-instance copy from Renderer.material, so textures set on it affect only this
        /// building; it is destroyed and set back to null to return to the shared one.
        /// </summary>
        private Material material;
        private Material sharedMaterial;
        /// <summary>
        /// Holds Width by Height, so the feedback texture repeats Width times across and Height
        /// times along the overlay.
        /// </summary>
        private Vector2 textureScale;        

        public override int ID
        {
            get
            {
                return LogicObjCompID.COMPID_BUILDGROUNDEFFECT;
            }
        }

        private Texture2D TexDefault
        {
            get
            {
                if (this.texDefault == null)
                {
                    this.texDefault = App.ResourceMgr.LoadRes("buildingEdit") as Texture2D;
                }
                return this.texDefault;
            }
        }

        private Texture2D TexForbiden
        {
            get
            {
                if (this.texForbiden == null)
                {
                    this.texForbiden = App.ResourceMgr.LoadRes("buildingforbiden") as Texture2D;
                }
                return this.texForbiden;
            }
        }

        private Texture2D TexTranform
        {
            get
            {
                if (this.texTranform == null)
                {
                    this.texTranform = App.ResourceMgr.LoadRes("buildingtransform") as Texture2D;
                }
                return this.texTranform;
            }
        }

        private void OnDestroy()
        {
            if (this.material != null)
            {
                UnityEngine.Object.Destroy(this.material);
                this.material = null;
            }
            if (this.texDefault != null)
            {
                Resources.UnloadAsset(this.texDefault);
            }
            if (this.texForbiden != null)
            {
                Resources.UnloadAsset(this.texForbiden);
            }
            if (this.texTranform != null)
            {
                Resources.UnloadAsset(this.texTranform);
            }
        }

        public void SetTexFlag(int texFlag)
        {
            // Repeating the current flag does nothing, which keeps the same texture from being set
            // again.
            if ((this.childGo != null) && (this.texFlag != texFlag))
            {
                switch (texFlag)
                {
                    case 0:
                        // Flag 0 drops the instance material and puts back the shared one showing
                        // the default texture.
                        if (this.material != null)
                        {
                            UnityEngine.Object.Destroy(this.material);
                            this.material = null;
                            this.childGo.GetComponent<Renderer>().material = this.sharedMaterial;
                        }
                        break;

                    case 1:
                        // The instance material is taken once, and its tiling is set then; later
                        // flags only swap the texture.
                        if (this.material == null)
                        {
                            this.material = this.childGo.GetComponent<Renderer>().material;
                            this.material.SetTextureScale("_MainTex", this.textureScale);
                        }
                        this.material.SetTexture("_MainTex", this.TexTranform);
                        break;

                    default:
                        if (this.material == null)
                        {
                            this.material = this.childGo.GetComponent<Renderer>().material;
                            this.material.SetTextureScale("_MainTex", this.textureScale);
                        }
                        this.material.SetTexture("_MainTex", this.TexForbiden);
                        break;
                }
            }
            this.texFlag = texFlag;
        }

        protected override GameObject LoadChildGo(GameObject parentGo)
        {
            this.childGo = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("BuildingGroundPrefab")) as GameObject;
            SampleBuildingDataComp comp = base.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            // Dividing by 10 turns the footprint into scale: Width 4 and Height 6 give a scale of
            // 0.4 by 0.6.
            float z = comp.Height / 10f;
            float x = comp.Width / 10f;
            this.childGo.transform.localScale = new Vector3(x, 1f, z);
            this.textureScale = new Vector2(comp.Width, comp.Height);
            this.sharedMaterial = this.childGo.GetComponent<Renderer>().sharedMaterial;
            // Writes to the shared material, so the default texture at tiling 1 applies to every
            // renderer sharing it.
            this.sharedMaterial.SetTexture("_MainTex", this.TexDefault);
            this.sharedMaterial.SetTextureScale("_MainTex", new Vector2(1f, 1f));
            this.childGo.transform.parent = base.Owner.Go.transform;
            Vector3 position = base.Owner.Go.transform.position;
            // Raised 0.05 above the building's pivot.
            this.childGo.transform.position = position + new Vector3(0f, 0.05f, 0f);
            if (this.texFlag >= 0)
            {
                int pendingFlag = this.texFlag;
                // Reset to -1 first because SetTexFlag skips a flag equal to the stored one, and
                // the stored one was recorded before the child existed.
                this.texFlag = -1;
                this.SetTexFlag(pendingFlag);
            }
            return this.childGo;
        }
    }
}
