/*
 * Holds Inspector-set options for a list of equipment or artifacts. When it wakes, it binds its
 * runtime class name and game object with the CodeUpdateManager singleton.
 */
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact
{
    /// <summary>
    /// 用于装备列表以及神器列表的控制器。
    /// 挂载者请将装备列表或神器列表作为该组件的组件挂载。
    /// </summary>
    public class XDataArtifactListController : MonoBehaviour
    {
        public GameObject ListItemObj;
        public bool ShowAdvanced;
        public bool ShowBasic;
        public bool ShowIngot;
        /// <summary>
        /// Defaults to 1, so a list that is left unconfigured uses one column.
        /// </summary>
        public int ColumnCount = 1;
        public int QualityLowBound;
        public int QualityHighBound;
        public XDataEnhanceInputSelectionContainter selectionContainer;
        public bool HideEquipped;
        public SortModeEnum SortMode;
        // Use this for initialization
        void Awake()
        {
            // GetType() returns the runtime type, so a subclass would bind under its own name.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
    }
}
