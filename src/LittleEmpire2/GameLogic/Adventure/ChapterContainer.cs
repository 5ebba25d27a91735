/*
 * Holds the chapter map's scene references and recolors that scene between Normal and Elite
 * adventure modes. Awake copies its references from a sibling XDataChapterContainer, then caches
 * per-renderer copies of the sky and earth materials along with the original sky, earth and cloud
 * shaders. SwitchMode changes shared material parameters and shaders for either mode, and on
 * Normal it restores the cached sky and earth shaders. A static handle exposes the current
 * container, and OnDestroy clears it and releases the cached material copies.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Camera;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// The chapter container script. This script should be attached under the object which should be selected for containing the chapter resources.
    /// </summary>
    public class ChapterContainer : MonoBehaviour
    {
        private static ChapterContainer instance = null;

        public static ChapterContainer ActiveContainer
        {
            get { return instance; }
        }

        public ChapterContainer()
        {
            // The handle is set here and again in Start, and cleared in OnDestroy, so it points at
            // the most recently created or started container.
            instance = this;
        }

        public int ActiveChapterIndex
        {
            get
            {
                // Stays -1 when no chapter sprite's object carries the AdventureChapterMap found
                // in the scene. For example, a map on ChapterSprites[2] yields 2.
                int result = -1;

                // Searches the whole scene each time the property is read, and compares only
                // against the first AdventureChapterMap found.
                AdventureChapterMap activeChapterMap =
                    GameObject.FindObjectOfType<AdventureChapterMap>();
                for (int i = 0; i < ChapterSprites.Length; ++i)
                {
                    if (ChapterSprites[i].gameObject == activeChapterMap.gameObject)
                    {
                        result = i;
                        break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// The chapter containers, which should be instantiated into this script's object, if any.
        /// </summary>
        public UISprite[] ChapterSprites;

        /// <summary>
        /// Close object in map levels UI.
        /// </summary>
        public GameObject LevelMapCloseObj;

        /// <summary>
        /// The object of mode switching button.
        /// </summary>
        public GameObject ModeButtonObj;

        /// <summary>
        /// Close object in map chapters UI.
        /// </summary>
        public GameObject ChapterMapCloseObj;

        /// <summary>
        /// The info board displayed when the chest is in some special status.
        /// </summary>
        public GameObject ChestInfoBoard;

        /// <summary>
        /// The parent of button container sets.
        /// </summary>
        public GameObject ChapterButtonSet;

        public GameObject LevelMaskObj;

        public GameObject SkyModelObj;

        public GameObject EarthObj;

        public Material[] ColorDiffuseMaterials;

        public Material[] DiffuseMaterials;

        public Material CloudMaterial;

        public Material WaterMaterial;

        private Material skyMaterial;

        private Material earthMaterial;

        private Shader skyOriginShader;

        private Shader earthOriginShader;

        private Shader cloudOriginShader;

        void Awake()
        {
            XDataChapterContainer baseType = GetComponent<XDataChapterContainer>();
            if (null != baseType)
            {
                // The data component's enabled flag decides whether this component stays enabled.
                this.enabled = baseType.enabled;
                this.ChapterSprites = baseType.ChapterSprites;
                this.LevelMapCloseObj = baseType.LevelMapCloseObj;
                this.ModeButtonObj = baseType.ModeButtonObj;
                this.ChapterMapCloseObj = baseType.ChapterMapCloseObj;
                this.ChestInfoBoard = baseType.ChestInfoBoard;
                this.ChapterButtonSet = baseType.ChapterButtonSet;
                this.LevelMaskObj = baseType.LevelMaskObj;
                this.SkyModelObj = baseType.SkyModelObj;
                this.EarthObj = baseType.EarthObj;
                this.ColorDiffuseMaterials = baseType.ColorDiffuseMaterials;
                this.DiffuseMaterials = baseType.DiffuseMaterials;
                this.CloudMaterial = baseType.CloudMaterial;
                this.WaterMaterial = baseType.WaterMaterial;

            }

            if (null == skyMaterial)
            {
                // Reading Renderer.material gives this renderer its own copy of the material, so
                // changing its shader affects only this object; OnDestroy destroys these copies.
                // The original shader is saved so that Normal mode can restore it.
                skyMaterial = SkyModelObj.GetComponent<Renderer>().material;
                skyOriginShader = skyMaterial.shader;
            }

            if (null == earthMaterial)
            {
                earthMaterial = EarthObj.GetComponent<Renderer>().material;
                earthOriginShader = earthMaterial.shader;
            }

            if (null == cloudOriginShader)
            {
                // Only the cloud shader is saved. CloudMaterial is a shared reference, not a
                // per-renderer copy.
                cloudOriginShader = CloudMaterial.shader;
            }
        }

        // Use this for initialization
        void Start()
        {
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
            if (null != skyMaterial)
            {
                GameObject.Destroy(skyMaterial);
            }
            if (null != earthMaterial)
            {
                GameObject.Destroy(earthMaterial);
            }
        }

        /// <summary>
        /// Switches the mode for static materials.
        /// Materials changing switches the different colors with the same mesh.
        /// </summary>
        /// <param name="mode"></param>
        private void SwitchModeForStaticMaterials(AdventureChapterState.AdventureMode mode)
        {
            // These materials are changed in place, so every renderer using the same Material
            // objects changes with them.
            if (mode == AdventureChapterState.AdventureMode.Elite)
            {
                foreach (Material material in ColorDiffuseMaterials)
                {
                    // Every color-diffuse material gets _Index 1 for Elite; the Normal branch sets
                    // 0.
                    material.SetInt("_Index", 1);
                }
                foreach (Material material in DiffuseMaterials)
                {
                    material.SetColor("_Color", new Color(1f, 0.5f, 0.5f));
                }
                CloudMaterial.shader = Shader.Find("Custom/BatchTransparentColor");
                CloudMaterial.SetColor("_Color", new Color(1f, 0.5f, 0.5f));
                // Byte values are divided by 255 to get 0–1 channels. For example, alpha 0x67/0xFF
                // ≈ 0.404, which both modes share.
                WaterMaterial.SetColor("_horizonColor", new Color(0xDC, 0x39, 0xFF, 0x67) / 0xFF);
            }
            else if (mode == AdventureChapterState.AdventureMode.Normal)
            {
                foreach (Material material in ColorDiffuseMaterials)
                {
                    material.SetInt("_Index", 0);
                }
                foreach (Material material in DiffuseMaterials)
                {
                    material.SetColor("_Color", Color.white);
                }
                CloudMaterial.shader = Shader.Find("Unlit/Transparent");
                // Only the cloud shader is swapped here. The _Color set on the cloud material in
                // Elite mode is not reset in this branch.
                WaterMaterial.SetColor("_horizonColor", new Color(0x00, 0xB5, 0xFF, 0x67) / 0xFF);
            }
        }

        /// <summary>
        /// Switches adventure mode.
        /// </summary>
        /// <param name="mode">Enum value of current mode.</param>
        public void SwitchMode(AdventureChapterState.AdventureMode mode)
        {
            Logger.LogCyan("Chapter container switching mode: " + mode);
            SwitchModeForStaticMaterials(mode);
            // Earth's look is changed on the instanced copy, so other objects sharing the earth's
            // original material are unaffected.
            if (mode == AdventureChapterState.AdventureMode.Elite)
            {
                earthMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
                earthMaterial.SetColor("_Color", Color.red);
                // In Elite mode the chest info board is always hidden.
                ChestInfoBoard.SetActive(false);
            }
            else if (mode == AdventureChapterState.AdventureMode.Normal)
            {
                skyMaterial.shader = skyOriginShader;
                earthMaterial.shader = earthOriginShader;
                AdventureChapterCameraAI cameraAI = App.Game.LogicSceneMgr.Camera.CameraAI as AdventureChapterCameraAI;
                // Back in Normal mode, the chest board reappears only while the camera AI is in
                // its InChapter state; otherwise it keeps its current visibility.
                if ((null != cameraAI) && (cameraAI.State == AdventureChapterCameraAI.CameraState.InChapter))
                {
                    ChestInfoBoard.SetActive(true);
                }
            }
            else
            {
                // Any mode other than Normal or Elite only logs a warning; the static materials
                // were already passed to SwitchModeForStaticMaterials, which ignores such modes.
                Logger.LogWarning("Unspecified adventure mode received in chapter container.");
            }
        }
    }
}
