/*
 * Holds the inspector settings of the chapter map's buttons: chapter title anchors and sprites,
 * the level, experience and stamina labels with their progress bars and full lengths, the button
 * alpha values, and the camera and level anchors. Awake passes the game object to
 * CodeUpdateManager.bind under the runtime type name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// The prefab-side half of ChapterModelButtons: holds its fields, and binds ChapterModelButtons to the object.
    /// </summary>
    public class XDataChapterModelButtons : MonoBehaviour
    {
        public Transform[] ChapterTitleAnchors;
        public UISprite[] ChapterTitles;
        public GameObject ChapterButtonObj;
        public GameObject LevelButtonObj;
        public Transform ChapterButtonSetTrans;
        public UILabel LevelLabel;
        public UILabel EXLabel;
        public UISprite EXProgress;
        public int EXProgressFullLength;
        public UILabel StaminaLabel;
        public UISprite StaminaProgress;
        public int StaminaProgressFullLength;
        public float ButtonAlphaThreshold;
        public float ButtonAlphaRegressionRate;
        public List<Transform> CameraAnchors;
        public List<List<Transform>> LevelAnchors;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}
