/*
 * Exposes the chapter map's sprites, objects and materials as inspector fields, and on Awake
 * passes its game object to CodeUpdateManager.bind along with this component's runtime type name.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// The prefab-side half of ChapterContainer: holds its fields, and binds ChapterContainer to the object.
    /// </summary>
    public class XDataChapterContainer : MonoBehaviour
    {
        public UISprite[] ChapterSprites;
        public GameObject LevelMapCloseObj;
        public GameObject ModeButtonObj;
        public GameObject ChapterMapCloseObj;
        public GameObject ChestInfoBoard;
        public GameObject ChapterButtonSet;
        public GameObject LevelMaskObj;
        public GameObject SkyModelObj;
        public GameObject EarthObj;
        public Material[] ColorDiffuseMaterials;
        public Material[] DiffuseMaterials;
        public Material CloudMaterial;
        public Material WaterMaterial;

        void Awake()
        {
            // GetType().Name is the runtime class name, so a subclass would register under its own
            // name.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}
